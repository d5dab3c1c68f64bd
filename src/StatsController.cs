/*
 * Keeps stamina and intelligence counts and writes them, plus the PlayerData coin count, into the
 * stats window texts. A button slides that window between two anchored Y positions. Other screens
 * change the counts through UseStamina, ReplenishStamina and AddIntFromTraining.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviourSingleton<StatsController> {
	public RectTransform statsWindowRect;
	public Button showHideButton;
	public Text staminaText;
	public Text inteligenceText;
	public Text charismaText;
	public int statsWindowPosYShown;
	public int statsWindowPosYHidden;

	private bool shown = false;

	private int stamina = 10;
	private int inteligence = 0;
	private int charisma = 0;

	void Awake()
	{
		showHideButton.onClick.AddListener(OnClickShowHide);

		// set values

		stamina = 6;

		// Stamina starts at 6 of 10. The coin value set below is replaced on the first fixed step
		// by the PlayerData amount.
		SetStamina(6, 10);
		SetInteligence(0, 10);
		SetCoins(10);
	}

	void FixedUpdate () {
		SetCoins(MonoBehaviourSingleton<PlayerData>.get.GetCoins());
	}

	void OnClickShowHide()
	{
		// The label shows < while the window is open and > while closed. Only Y moves, and the
		// current X is kept.
		shown = !shown;

		int anchoredY = 0;
		if(shown)
		{
			anchoredY = statsWindowPosYShown;
			showHideButton.GetComponentInChildren<Text>().text = "<";
		}
		else
		{
			anchoredY = statsWindowPosYHidden;
			showHideButton.GetComponentInChildren<Text>().text = ">";
		}

		statsWindowRect.anchoredPosition = new Vector2(statsWindowRect.anchoredPosition.x,
			anchoredY);
	}

	public void SetStamina(int stamina, int max)
	{
		// Always shown against the max passed in, e.g. UseStamina(2) from 6 shows 4/10.
		staminaText.text = stamina + "/" + max;
	}

	public void SetInteligence(int value, int max)
	{
		inteligenceText.text = value.ToString();
	}

	public void SetCoins(int value)
	{
		charismaText.text = value + "$";
	}

	public void AddIntFromTraining()
	{
		inteligence++;
		SetInteligence(inteligence, 10);
	}

	public void ReplenishStamina()
	{
		stamina = 10;
		SetStamina(10, 10);
	}

	public int GetStamina()
	{
		return stamina;
	}

	public void UseStamina(int value)
	{
		stamina -= value;
		SetStamina(stamina, 10);
	}
}
