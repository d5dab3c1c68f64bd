/*
 * Plays scenarios in array order, one per call to SpawnAppropriateScenario. Each fixed step checks
 * the running scenario's end condition. When that holds, the scenario is destroyed and the flow
 * returns to the activity choice screen.
 */
using UnityEngine;

public class ScenariosManager : MonoBehaviourSingleton<ScenariosManager>
{
	public Scenario[] scenarios;

	private Scenario playingScenario = null;
	private int scenariosPlayed = 0;

	public void SpawnAppropriateScenario()
	{
		Scenario prefab = GetPrefab();

		playingScenario = Instantiate(prefab.gameObject).GetComponent<Scenario>();
		playingScenario.Execute();

		scenariosPlayed++;
	}

	Scenario GetPrefab()
	{
		return scenarios[scenariosPlayed];
	}

	void FixedUpdate()
	{
		if(playingScenario != null && playingScenario.EndCondition())
		{
			Object.Destroy(playingScenario.gameObject);
			playingScenario = null;

			MonoBehaviourSingleton<FlowManager>.get.SetScreen(MonoBehaviourSingleton<FlowManager>.get.activityChoiceScreen);
		}
	}

	public void RewindToLast()
	{
		// The next spawn then plays the final scenario.
		scenariosPlayed = scenarios.Length -1;
	}
}
