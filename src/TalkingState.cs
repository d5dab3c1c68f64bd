using UnityEngine;

public class TalkingState : State
{
	public override void StartState()
	{
		// Money is reset before the scenario spawns, so each talk starts from a fresh count.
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
