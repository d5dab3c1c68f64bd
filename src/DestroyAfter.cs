/*
 * Destroys its own GameObject once more than afterDuration seconds have passed since Start,
 * checking on each fixed step.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
	public float afterDuration = 1f;

	private float startTime;

	void Start()
	{
		startTime = Time.time;
	}

	void FixedUpdate()
	{
		if(Time.time > startTime + afterDuration)
		{
			Object.Destroy(gameObject);
		}
	}
}
