/*
 * Scenario step that shows one line of dialogue and optionally plays a voice clip. It ends on an
 * OK press once the text is fully shown; an earlier press only completes the reveal.
 */
using UnityEngine;

public class TalkNode : ScenarioNode
{
    public string talkerName = string.Empty;
    [Multiline]
    public string message = string.Empty;
    [Range(0,3)]
    public int speed = 2;
    public string clipName = string.Empty;

    public override void Execute()
    {
        // This overwrites the field itself, so the default sticks for later runs.
        if (string.IsNullOrEmpty(talkerName))
            talkerName = "Betty";
        MonoBehaviourSingleton<MessageBoxManager>.get.ShowMessage(talkerName, message, speed);
        if (!string.IsNullOrEmpty(clipName))
        {
            MonoBehaviourSingleton<AudioManager>.get.PlaySound(clipName);
        }
    }

    public override bool EndCondition()
    {
        // Each poll consumes the OK input, including a pending fake press.
        if (GameInput.OKPressed())
        {
            // Slow text needs two presses, one to finish and one to close. Speed 3 closes on the
            // first.
            if (!MonoBehaviourSingleton<MessageBoxManager>.get.endedDisplaying)
            {
                MonoBehaviourSingleton<MessageBoxManager>.get.OKClicked();
                return false;
            }
            else
            {
                MonoBehaviourSingleton<MessageBoxManager>.get.HideMessage();
                return true;
            }
        }
        else
        {
            return false;
        }
    }
}
