/*
 * When the head hits an object named Table hard enough, it tells the current WorkingState. It then
 * throws each configured prefab from the contact point and plays the hit sounds.
 */
using UnityEngine;

public class HeadAtWork : MonoBehaviour
{
	public GameObject[] spawnOnCollision;
	public string[] hitSounds;
	public float randomItemForce = 10f;

	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.collider.name == "Table")
		{
			// Only impacts faster than 5 units per second relative to the table count.
			if(col.relativeVelocity.magnitude > 5f)
			{
				WorkingState working = Object.FindObjectOfType<WorkingState>();
				// Hits while no WorkingState exists do nothing.
				if(working != null)
				{
					// earn
					working.TouchedTable();

					if(spawnOnCollision != null && spawnOnCollision.Length > 0)
					{
						GameObject go;
						foreach(GameObject prefab in spawnOnCollision)
						{
							go = Instantiate<GameObject>(prefab);
							go.transform.parent = this.transform.parent;
							go.transform.position = col.contacts[0].point;

							var randomForce = Random.insideUnitCircle.normalized * randomItemForce;
							// y becomes its absolute value, so every item is pushed upward or
							// sideways with strength randomItemForce.
							randomForce.y = Mathf.Max(randomForce.y, -randomForce.y);
							go.GetComponent<Rigidbody2D>().AddForce(randomForce, ForceMode2D.Impulse);
						}

						// Sounds play only when there are items to spawn.
						foreach(string sound in hitSounds)
						{
							MonoBehaviourSingleton<AudioManager>.get.PlaySound(sound, false);
						}
					}
				}
			}
		}
	}
}
