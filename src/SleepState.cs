/*
 * On start it spawns its UI panel on the canvas and plays a snoring sound. After sleepDuration
 * seconds it returns to activity choice with stamina refilled. Leaving the screen runs
 * FinishState, which removes the panel.
 */
using UnityEngine;

public class SleepState : State
{
	public GameObject uiPrefab;

	private GameObject spawnedUI;

	public float sleepDuration = 3f;
	private float startTime;

	public override void StartState()
	{
		spawnedUI = Object.Instantiate(uiPrefab);
		spawnedUI.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
		// Puts the panel just under the canvas child that was last, keeping that child drawn on top.
		spawnedUI.transform.SetSiblingIndex(spawnedUI.transform.parent.childCount - 2);

		startTime = Time.time;

		MonoBehaviourSingleton<AudioManager>.get.PlaySound("snoring1", false);
	}

	public override void UpdateState()
	{
		// SetScreen runs FinishState and schedules this object's destruction, but the rest of this
		// call still runs, so stamina is refilled in the same frame.
		if(Time.time > startTime + sleepDuration)
		{
			MonoBehaviourSingleton<FlowManager>.get.SetScreen(MonoBehaviourSingleton<FlowManager>.get.activityChoiceScreen);
			MonoBehaviourSingleton<StatsController>.get.ReplenishStamina();
		}
	}

	public override void FinishState()
	{
		Object.Destroy(spawnedUI);
	}
}
