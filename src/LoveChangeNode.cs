/*
 * Scenario step that raises or lowers love and finishes immediately.
 */
using UnityEngine;

public class LoveChangeNode : ScenarioNode
{
    public bool positive = true;

    public override void Execute()
    {
        if (positive)
        {
            // Raising uses a fixed 0.1, while lowering uses the controller's own step.
            MonoBehaviourSingleton<WomanBarsController>.get.LoveUp(0.1f);
        }
        else
        {
            MonoBehaviourSingleton<WomanBarsController>.get.LoveDown();
        }
    }

    public override bool EndCondition()
    {
        return true;
    }
}
