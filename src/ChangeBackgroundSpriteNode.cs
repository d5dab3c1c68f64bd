/*
 * Scenario step that swaps the gameplay background to the assigned sprite and ends immediately.
 */
using UnityEngine;

public class ChangeBackgroundSpriteNode : ScenarioNode
{
    public Sprite sprite;

    public override void Execute()
    {
        MonoBehaviourSingleton<GameplayUIManager>.get.ChangeBackgroundSprite(sprite);
    }

    public override bool EndCondition()
    {
        return true;
    }
}
