/*
 * Scenario step that plays the named sound once and finishes at once.
 */
using UnityEngine;

public class PlaySoundNode : ScenarioNode
{
    public string soundName = string.Empty;

    public override void Execute()
    {
        MonoBehaviourSingleton<AudioManager>.get.PlaySound(soundName);
    }

    public override bool EndCondition()
    {
        return true;
    }
}
