/*
 * Scenario step that raises or lowers the woman's health one step, depending on positive, and ends
 * immediately.
 */
using UnityEngine;

public class HealthChangeNode : ScenarioNode
{
    public bool positive = true;

    public override void Execute()
    {
        if (positive)
        {
            MonoBehaviourSingleton<WomanBarsController>.get.HealthUp();
        }
        else
        {
            MonoBehaviourSingleton<WomanBarsController>.get.HealthDown();
        }
    }

    public override bool EndCondition()
    {
        return true;
    }
}
