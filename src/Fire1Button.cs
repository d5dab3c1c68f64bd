/*
 * Clicks on the child Button confirm the message box while it is still displaying, and otherwise
 * fake an OK press.
 */
using UnityEngine;

public class Fire1Button : MonoBehaviour
{
	void Start()
	{
		GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		if(!MonoBehaviourSingleton<MessageBoxManager>.get.endedDisplaying)
		{
			MonoBehaviourSingleton<MessageBoxManager>.get.OKClicked();
		}
		else
		{
			GameInput.FakePressOK();
		}
	}
}
