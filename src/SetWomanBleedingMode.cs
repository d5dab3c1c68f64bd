/*
 * Scenario step that passes its mode number to the woman's bleeding display and ends at once.
 */
using UnityEngine;

public class SetWomanBleedingMode : ScenarioNode
{
    public int mode;

    public override void Execute()
    {
        MonoBehaviourSingleton<GameplayUIManager>.get.SetWomanBleedingMode(mode);
    }

    public override bool EndCondition()
    {
        return true;
    }
}
