/*
 * Keeps one State screen alive at a time. SetScreen finishes and destroys the current one,
 * instantiates the given prefab, moves its State under the scene's Canvas and starts it, and
 * Update drives the current State every frame. Start opens the talking room first, after caching
 * the Canvas that SetScreen needs.
 */
using UnityEngine;

public class FlowManager : MonoBehaviourSingleton<FlowManager>
{
	public GameObject activityChoiceScreen;
	public GameObject talkingRoomScreen;
	public GameObject trainingIntScreen;
	public GameObject trainingCharScreen;
	public GameObject workingScreen;
	public GameObject shoppingScreen;
	public GameObject sleepingScreen;

	private State currentScreen = null;
	private GameObject currentScreenRoot = null;
	private Canvas foundCanvas;

	void Start ()
	{
		foundCanvas = Object.FindObjectOfType<Canvas>();

		SetScreen(talkingRoomScreen);
	}

	void Update()
	{
		if(currentScreen != null)
		{
			currentScreen.UpdateState();
		}
	}

	public void SetScreen(GameObject prefab)
	{
		// destroy current screen
		if(currentScreen != null)
		{
			currentScreen.FinishState();
			Object.Destroy(currentScreen.gameObject);
			// The instantiated root too, where the State sat on a child of it.
			Object.Destroy(currentScreenRoot);
		}

		// spawn new screen
		GameObject newScreenObj = Instantiate(prefab);
		currentScreenRoot = newScreenObj;
		// The prefab must hold a State on its root or on a child, since it is used straight away.
		currentScreen = newScreenObj.GetComponentInChildren<State>();
		// Reparented without keeping world position, so it lays out in canvas space and no longer
		// sits under the instantiated root.
		currentScreen.transform.SetParent(foundCanvas.transform, false);
		// As the first sibling it is drawn beneath every other canvas child.
		currentScreen.transform.SetAsFirstSibling();

		currentScreen.StartState();
	}
}
