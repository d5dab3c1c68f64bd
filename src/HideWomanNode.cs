/*
 * Scenario step that hides the woman sprite and ends at once.
 */
using UnityEngine;

public class HideWomanNode : ScenarioNode
{
    public bool positive = true;

    public override void Execute()
    {
        MonoBehaviourSingleton<GameplayUIManager>.get.HideWoman();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
