/*
 * Scenario step that turns on the woman's health display and finishes at once.
 */
using UnityEngine;

public class ActivateHealthNode : ScenarioNode
{
    public override void Execute()
    {
        MonoBehaviourSingleton<WomanBarsController>.get.ActivateHealth();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
