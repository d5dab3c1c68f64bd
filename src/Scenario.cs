using UnityEngine;

/// <summary>
/// Plays the ScenarioNode of each direct child in child order, one at a time; a node whose
/// EnterCondition fails is skipped.
/// </summary>
public class Scenario : MonoBehaviour
{
    private int currentNode = -1;

    public void Execute()
    {
        currentNode = -1;
        ExecuteNext();
    }

    public bool EndCondition()
    {
        // At most one node ends per poll, so one OK press can't end two talk nodes.
        if (currentNode < transform.childCount && GetNode(currentNode).EndCondition())
        {
            ExecuteNext();
        }
        return currentNode >= transform.childCount;
    }

    void ExecuteNext()
    {
        for (currentNode++; currentNode < transform.childCount; currentNode++)
        {
            ScenarioNode node = GetNode(currentNode);
            if (node.EnterCondition())
            {
                node.Execute();
                return;
            }
        }
    }

    ScenarioNode GetNode(int index)
    {
        return transform.GetChild(index).GetComponent<ScenarioNode>();
    }
}
