/*
 * Scenario step that loads the "intro" scene and reports done at once.
 */
using UnityEngine;

public class GoToTitleNode : ScenarioNode
{
    public override void Execute()
    {
        Application.LoadLevel("intro");
    }

    public override bool EndCondition()
    {
        return true;
    }
}
