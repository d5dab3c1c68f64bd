/*
 * Scenario step that starts the music and ends immediately.
 */
using UnityEngine;

public class PlayMusicNode : ScenarioNode
{
    public override void Execute()
    {
        MonoBehaviourSingleton<MusicManager>.get.PlayMusic();
    }

    public override bool EndCondition()
    {
        return true;
    }
}
