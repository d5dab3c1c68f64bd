/*
 * Scenario step that offers up to three options and then plays the child Scenario whose index
 * matches the clicked button. The node only starts the branch, and its EndCondition waits for that
 * branch to finish.
 */
using UnityEngine;

public class ChoiceNode : ScenarioNode
{
    public string option0 = string.Empty;
    public string option1 = string.Empty;
    public string option2 = string.Empty;

    //result
    private int choosenOption = -1;
    bool waitingForChoice;
    Scenario playingScenario;

    public override void Execute()
    {
        waitingForChoice = true;
        choosenOption = -1;
        playingScenario = null;
        MonoBehaviourSingleton<ChoiceBoxManager>.get.ShowChoice(option0, option1, option2);
    }

    void OnValidate()
    {
        ValidateChild(0, option0);
        ValidateChild(1, option1);
        ValidateChild(2, option2);
    }

    /// <summary>
    /// Editor-side upkeep for a non-empty option: it reuses the child at that index or appends a
    /// new child carrying a Scenario, then names the child after the option text.
    /// </summary>
    private void ValidateChild(int childIndex, string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            Transform child = null;
            if (childIndex < transform.childCount)
            {
                child = transform.GetChild(childIndex);
            }
            else
            {
                GameObject newChild = new GameObject();
                child = newChild.transform;
                child.SetParent(transform, false);
                newChild.AddComponent<Scenario>();
            }
            child.name = name;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs every frame whether or not this node is current. waitingForChoice limits it
        // to nodes that have been executed, and choosenOption == -1 makes the branch start only
        // once.
        if (waitingForChoice && choosenOption == -1 && MonoBehaviourSingleton<ChoiceBoxManager>.get.choosenOption > -1)
        {
            choosenOption = MonoBehaviourSingleton<ChoiceBoxManager>.get.choosenOption;
            // The clicked index selects the child by position, so option N must match child N.
            playingScenario = transform.GetChild(choosenOption).GetComponent<Scenario>();

            Debug.Log("from choosenode: " + name + " choosen scenarioNo: " + choosenOption + " playing scenario: " + playingScenario.name);
            playingScenario.Execute();
        }
    }

    public override bool EndCondition()
    {
        // Stays false until a branch has been chosen and that Scenario reports its own end.
        return choosenOption != -1 && playingScenario != null && playingScenario.EndCondition();
    }
}
