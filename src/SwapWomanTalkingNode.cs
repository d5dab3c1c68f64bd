/*
 * Scenario step that toggles the woman's talking pose and ends at once.
 */
using UnityEngine;

public class SwapWomanTalkingNode : ScenarioNode
{
    public Sprite sprite;

    public override void Execute()
    {
        MonoBehaviourSingleton<GameplayUIManager>.get.SwapWomanTalking();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
