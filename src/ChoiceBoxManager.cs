/*
 * Three-way choice box. ShowChoice fills and reveals the buttons, and a click hides everything and
 * records the picked index in choosenOption, where ChoiceNode polls it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChoiceBoxManager : MonoBehaviourSingleton<ChoiceBoxManager>
{
	public GameObject backgroundGO;
	public Button choice0Button;
	public Button choice1Button;
	public Button choice2Button;
	public int choosenOption { get; private set; }

	private bool choiceAvaible;

	void Awake ()
	{
		choice0Button.onClick.AddListener (OnClickChoice0);
		choice1Button.onClick.AddListener (OnClickChoice1);
		choice2Button.onClick.AddListener (OnClickChoice2);
		HideAll ();
		// -1 means no choice yet. A clicked index stays readable until the next ShowChoice resets
		// it.
		choosenOption = -1;
	}

	public void ShowChoice (string choice0, string choice1, string choice2)
	{
		choice0Button.GetComponentInChildren<Text> ().text = choice0;
		choice1Button.GetComponentInChildren<Text> ().text = choice1;
		choice2Button.GetComponentInChildren<Text> ().text = choice2;
		ShowAll ();
		// An empty option has no branch to play, so its button stays hidden.
		choice0Button.gameObject.SetActive (!string.IsNullOrEmpty (choice0));
		choice1Button.gameObject.SetActive (!string.IsNullOrEmpty (choice1));
		choice2Button.gameObject.SetActive (!string.IsNullOrEmpty (choice2));
		// Resetting here means a choice left over from an earlier box cannot be read as an answer
		// to this one.
		choosenOption = -1;
	}

	void HideAll ()
	{
		backgroundGO.SetActive (false);
		choice0Button.gameObject.SetActive (false);
		choice1Button.gameObject.SetActive (false);
		choice2Button.gameObject.SetActive (false);
		choiceAvaible = false;
	}

	void ShowAll ()
	{
		backgroundGO.SetActive (true);
		choice0Button.gameObject.SetActive (true);
		choice1Button.gameObject.SetActive (true);
		choice2Button.gameObject.SetActive (true);
		choiceAvaible = true;
	}

	void OnClickChoice0 ()
	{
		HideAll ();
		// Hide first, so the box cannot take a second click before the poller reads the index.
		choosenOption = 0;
	}

	void OnClickChoice1 ()
	{
		HideAll ();
		choosenOption = 1;
	}

	void OnClickChoice2 ()
	{
		HideAll ();
		choosenOption = 2;
	}
}
