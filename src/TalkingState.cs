using UnityEngine;

public class TalkingState : State
{
	public override void StartState()
	{
		// Brings the item list's counts, money included, up to date before the scenario spawns.
		MonoBehaviourSingleton<MessageBoxManager>.get.ResetMoney();
		MonoBehaviourSingleton<ScenariosManager>.get.SpawnAppropriateScenario();
		// Hidden again in FinishState, so the talking UI shows only during this state.
		MonoBehaviourSingleton<GameplayUIManager>.get.visible = true;
	}

	public override void UpdateState()
	{
	}

	public override void FinishState()
	{
		MonoBehaviourSingleton<GameplayUIManager>.get.visible = false;
	}
}
