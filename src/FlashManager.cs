/*
 * ShowFlash sets the flash image to opaque white and cancels any fade. HideFlash starts a fade to
 * transparent white, and Update advances that fade each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashManager : MonoBehaviourSingleton<FlashManager>
{
	public Image flashImage;

	private bool fadeOut = false;
	private float fadeOutStartTime;
	private float fadeOutDuration = 0f;

	public void ShowFlash()
	{
		fadeOut = false;
		flashImage.color = Color.white;
	}

	public void HideFlash(float hideDuration)
	{
		fadeOut = true;
		fadeOutStartTime = Time.time;
		fadeOutDuration = hideDuration;
	}

	void Update()
	{
		if(fadeOut)
		{
			if(flashImage.color.a > 0f)
			{
				// Fraction of hideDuration elapsed. Color.Lerp clamps it, so past 1 the alpha
				// stays 0 and the alpha check stops further work; e.g. 0.25 s into a 0.5 s fade
				// gives alpha 0.5.
				float progress = (Time.time - fadeOutStartTime)/fadeOutDuration;
				flashImage.color = Color.Lerp(Color.white, new Color(1,1,1,0), progress);
			}
		}
	}
}
