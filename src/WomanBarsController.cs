/*
 * Holds the woman's health and love as values from 0 to 1 and draws them as mask-scaled bars.
 * Health also picks her animator state through GameplayUIManager. Once ActivateHealth shows the
 * health bar, each fixed step drains health by normalDamageSpeed per second.
 */
using UnityEngine;

public class WomanBarsController : MonoBehaviourSingleton<WomanBarsController>
{
	public GameObject healthBarGO;

	public RectTransform healthBarMask;
	public RectTransform healthBarFront;

	public RectTransform loveBarMask;
	public RectTransform loveBarFront;

	public float normalDamageSpeed = 0.05f;

	public float health;
	public float love;

	private float lastTime;

	void Awake()
	{
		healthBarGO.SetActive(false);

		health = 1f;
		love = 0f;
		// SetHealth already sets the animator state through GameplayUIManager, so that singleton
		// must be reachable during Awake.
		SetHealth(health);
		SetLove(love);

		lastTime = Time.time;
	}

	public void ActivateHealth()
	{
		healthBarGO.SetActive(true);
	}

	void FixedUpdate()
	{
		float deltaTime = Time.time - lastTime;
		// lastTime is refreshed on every step, even while the bar is hidden, so activating it does
		// not subtract the hidden time.
		lastTime = Time.time;

		if(healthBarGO.activeSelf)
		{
			// With the default 0.05, a full bar empties in 20 seconds.
			float newValue = health - deltaTime * GetHealthDecreasingSpeed();
			SetHealth(newValue);
		}
	}

	float GetHealthDecreasingSpeed()
	{
		return normalDamageSpeed;
	}

	public void SetHealth(float value)
	{
		// Every change of health ends here, so HealthDown at 0.05 stores 0 and HealthUp at 0.95
		// stores 1.
		value = Mathf.Clamp(value, 0f, 1f);
		health = value;
		healthBarMask.localScale = new Vector3(1f, value, 1f);
		// Front gets the inverse scale so its image stays full size inside the mask, e.g. 0.5
		// gives 2; an empty mask hides it, so it keeps scale 1 there.
		healthBarFront.localScale = new Vector3(1f, value > 0f ? 1/value : 1f, 1f);

		// animator variations
		if(value == 1f)
		{
			// Exactly 1 gives state 0, above 0.66 state 1, above 0.33 state 2, and anything lower
			// down to 0 state 3; e.g. 0.5 gives 2.
			MonoBehaviourSingleton<GameplayUIManager>.get.SetWomanState(0);
		}
		else if(value > 0.66f)
		{
			MonoBehaviourSingleton<GameplayUIManager>.get.SetWomanState(1);
		}
		else if(value > 0.33f)
		{
			MonoBehaviourSingleton<GameplayUIManager>.get.SetWomanState(2);
		}
		else
		{
			MonoBehaviourSingleton<GameplayUIManager>.get.SetWomanState(3);
		}
	}

	public void SetLove(float value)
	{
		// LoveUp and LoveDown also pass through here, so love never leaves 0 to 1 and repeated
		// LoveDown at 0 stays 0.
		value = Mathf.Clamp(value, 0f, 1f);
		love = value;
		loveBarMask.localScale = new Vector3(value, 1f, 1f);
		// Same inverse scaling as health, scale 1 at 0.
		loveBarFront.localScale = new Vector3(value > 0f ? 1/value : 1f, 1f, 1f);
	}

	public float GetLove()
	{
		return love;
	}

	public void LoveUp(float lovePoints = 0.1f)
	{
		love += lovePoints;
		SetLove(love);
	}

	public void LoveDown()
	{
		love -= 0.1f;
		SetLove(love);
	}

	public void HealthUp()
	{
		health += 0.1f;
		SetHealth(health);
	}

	public void HealthDown()
	{
		health -= 0.1f;
		SetHealth(health);
	}
}
