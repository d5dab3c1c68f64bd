/*
 * Scenario step that stops the music and finishes at once.
 */
using UnityEngine;

public class StopMusicNode : ScenarioNode
{
    public override void Execute()
    {
        MonoBehaviourSingleton<MusicManager>.get.StopMusic();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
