/*
 * Starts and stops the AudioSource on this GameObject, which must have one.
 */
using UnityEngine;

public class MusicManager : MonoBehaviourSingleton<MusicManager>
{
	public void PlayMusic()
	{
		GetComponent<AudioSource>().Play();
	}

	public void StopMusic()
	{
		GetComponent<AudioSource>().Stop();
	}
}
