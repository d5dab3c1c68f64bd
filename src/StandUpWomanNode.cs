/*
 * Scenario step that makes the woman stand up and ends immediately.
 */
using UnityEngine;

public class StandUpWomanNode : ScenarioNode
{
    public Sprite sprite;

    public override void Execute()
    {
        MonoBehaviourSingleton<GameplayUIManager>.get.StandUp();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
