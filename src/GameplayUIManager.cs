/*
 * Controls the shared gameplay UI: it shows or hides the container, swaps the background, and
 * drives the woman's animator and blood emitter. The visible setter keeps the animator's enabled
 * flag in step with the container.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayUIManager : MonoBehaviourSingleton<GameplayUIManager>
{
	public GameObject container;
	public Image background;
	public Animator woman;
	public UIParticlesEmitter bloodEmitter;

	void Awake()
	{
		visible = false;
	}

	/// <summary>
	/// Awake only hides the UI, so this stays true until the first time it is shown. That first
	/// showing skips the stand-up animation, and every later one plays it.
	/// </summary>
	bool firstActivation = true;
	public bool visible
	{
		get
		{
			return container.activeSelf;
		}
		set
		{
			// enable/disable animator, to hide standing woman
			woman.enabled = value;

			container.SetActive(value);

			if(value)
			{
				if(firstActivation)
				{
					firstActivation = false;
				}
				else
				{
					StandUp();
				}
			}
		}
	}

	public void ChangeBackgroundSprite(Sprite sprite)
	{
		background.sprite = sprite;
	}

	public void SetWomanState(int state)
	{
		woman.SetInteger("state", state);
	}

	public void SwapWomanTalking()
	{
		woman.SetBool("talking", !woman.GetBool("talking"));
	}

	public void StandUp()
	{
		woman.SetBool("stand up", true);
	}

	public void HideWoman()
	{
		woman.gameObject.SetActive(false);
	}

	public void SetWomanBleedingMode(int mode)
	{
		// 0 - no blood
		// 1 - med blood
		// 2 - much blood

		bloodEmitter.spawningEnabled = (mode != 0);
		// Mode 1 only shortens the spawn delay to under a millisecond, so the emitter spawns on
		// nearly every fixed step.
		if(mode == 1)
		{
			bloodEmitter.delayFrom = 0.0005f;
			bloodEmitter.delayTo = 0.001f;
		}
		else if(mode == 2)
		{
			// Mode 2 changes the emitter additively, so each further call widens the horizontal
			// speed range by another 20 on each side.
			bloodEmitter.particlesAtOnce = 10;
			bloodEmitter.speedFrom.x -= 20f;
			bloodEmitter.speedTo.x += 20f;
			bloodEmitter.speedTo.y = 1000f;

			// spawn her into dead anim very soon
			MonoBehaviourSingleton<WomanBarsController>.get.health = 0.1f;
			// 0.1 is below 0.33, so SetHealth picks woman state 3.
			MonoBehaviourSingleton<WomanBarsController>.get.SetHealth(0.1f);
		}
	}
}
