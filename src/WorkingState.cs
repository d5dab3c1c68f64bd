using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// StartState spawns the physics simulation and its UI, and each click on the work button pushes
/// the Head body. HeadAtWork reports table hits through TouchedTable. After timeLimit seconds,
/// UpdateState returns to activity choice, and FinishState removes both spawned objects.
/// forceTowardsRight switches between random pushes that earn coins and a straight rightward push
/// that trains intelligence.
/// </summary>
public class WorkingState : State
{
	public GameObject simulationPrefab;
	public GameObject uiPrefab;

	public float timeLimit = 3f;
	public float workForce = 200f;
	public bool forceTowardsRight = false;

	private GameObject spawnedSimulation;
	private GameObject spawnedUi;

	private float startTime;

	private Text timerText;
	private Rigidbody2D headBody;
	private Button workButton;

	private float audioPlayTime = 0f;

	public override void StartState()
	{
		spawnedSimulation = Instantiate<GameObject>(simulationPrefab);

		spawnedUi = Instantiate<GameObject>(uiPrefab);
		spawnedUi.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
		// Same ordering as the sleep panel: the canvas child that was last stays above this UI.
		spawnedUi.transform.SetSiblingIndex(spawnedUi.transform.parent.childCount - 2);

		startTime = Time.time;
		timerText = spawnedUi.transform.FindChild("Timer").GetComponentInChildren<Text>();
		workButton = spawnedUi.GetComponentInChildren<Button>();

		headBody = spawnedSimulation.transform.FindChild("Head").GetComponent<Rigidbody2D>();

		timerText.text = timeLimit.ToString();

		workButton.onClick.AddListener(OnClickWork);

		// The single voice line is scheduled 1.5 to 4 seconds after the start.
		audioPlayTime = Time.time + Random.Range(1.5f, 4f);
	}

	public override void UpdateState()
	{
		// Whole seconds left, rounded down: with timeLimit 3 and 0.4 s elapsed it shows 2.
		timerText.text = Mathf.FloorToInt(timeLimit - (Time.time - startTime)).ToString();

		if(Time.time > startTime + timeLimit)
		{
			MonoBehaviourSingleton<FlowManager>.get.SetScreen(MonoBehaviourSingleton<FlowManager>.get.activityChoiceScreen);
		}

		if(Time.time > audioPlayTime)
		{
			// Rounding Random.Range(1f,3f) picks suffix 1, 2 or 3, with 2 covering the middle half
			// of the range, since 1.5 and 2.5 both round to 2.
			MonoBehaviourSingleton<AudioManager>.get.PlaySound("mini-game vo" + Mathf.RoundToInt(Random.Range(1f,3f)), false);
			// MaxValue keeps the line from playing again while this state lasts.
			audioPlayTime = float.MaxValue;
		}
	}

	void OnClickWork()
	{
		Vector2 force = Vector2.zero;

		if(!forceTowardsRight)
		{
			force = Random.insideUnitCircle.normalized * workForce;

			// x becomes its absolute value and y its negative absolute value, so the push points
			// right and down with length workForce.
			force.x = Mathf.Max(force.x, -force.x);
			force.y = Mathf.Min(force.y, -force.y);
		}
		else
		{
			force = Vector2.right * workForce;
		}

		headBody.AddForce(force, ForceMode2D.Impulse);
		Debug.Log("added force: " + force);
	}

	public override void FinishState()
	{
		Object.Destroy(spawnedSimulation);
		Object.Destroy(spawnedUi);
	}

	public void TouchedTable()
	{
		// The same flag that sets the push direction picks the reward: random pushes earn coins,
		// and rightward ones add intelligence.
		if(!forceTowardsRight)
		{
			MonoBehaviourSingleton<PlayerData>.get.AddCoinsFromWork();
		}
		else
		{
			MonoBehaviourSingleton<StatsController>.get.AddIntFromTraining();
		}
	}
}
