/*
 * While spawningEnabled, it spawns particlesAtOnce copies of particlePrefab after each random
 * delay, each with a random velocity and lifetime. Every fixed step it moves live particles under
 * gravity in anchored UI units and destroys expired ones. A list of ParticleInfo records holds
 * each instance, its RectTransform and its motion.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParticlesEmitter : MonoBehaviour
{
	public GameObject particlePrefab;

	public Vector2 speedFrom = -Vector2.one;
	public Vector2 speedTo = Vector2.one;
	public float gravityPower = 2f;

	public float lifeTimeFrom = 1f;
	public float lifeTimeTo = 2f;

	public int particlesAtOnce = 1;

	public float delayFrom;
	public float delayTo;
	private float nextSpawnTime;

	public bool randomDirection;

	public bool spawningEnabled;

	void Start()
	{
		PrepareForNextSpawn();
	}

	void PrepareForNextSpawn()
	{
		nextSpawnTime = Time.time + Random.Range(delayFrom, delayTo);
	}

	void FixedUpdate()
	{
		// Checked once per fixed step, so a delay shorter than the step still spawns at most one
		// batch per step.
		if(spawningEnabled && Time.time > nextSpawnTime)
		{
			Spawn();

			PrepareForNextSpawn();
		}

		int i = 0;
		ParticleInfo info;
		// The index only advances when nothing was removed, because RemoveAt shifts the next entry
		// into slot i. Particles spawned above are already moved in this same step.
		while(i < particles.Count)
		{
			info = particles[i];
			if(Time.time > info.dieTime)
			{
				Object.Destroy(info.go);
				particles.RemoveAt(i);
				continue;
			}
			else
			{
				UpdateParticleInfo(info);
			}
			++i;
		}
	}

	public class ParticleInfo
	{
		public GameObject go;
		public RectTransform rect;
		public Vector2 velocity;
		public Vector2 acceleration;
		public float dieTime;
	}

	List<ParticleInfo> particles = new List<ParticleInfo>();

	void Spawn()
	{
		for(int i = 0; i < particlesAtOnce; i++)
		{
			// prepare particle
			GameObject go = Object.Instantiate(particlePrefab);
			// The anchored position is zeroed next, so each particle starts at the emitter's
			// pivot.
			go.transform.SetParent(this.transform);
			go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			if(randomDirection)
			{
				// The int overload of Random.Range gives whole degrees from 0 to 359.
				go.transform.eulerAngles = Vector3.forward * Random.Range(0, 360);
			}
			else
			{
				go.transform.eulerAngles = Vector3.zero;
			}

			ParticleInfo newInfo = new ParticleInfo();
			newInfo.go = go;
			newInfo.rect = go.GetComponent<RectTransform>();
			newInfo.velocity = new Vector2(Random.Range(speedFrom.x, speedTo.x), Random.Range(speedFrom.y, speedTo.y));
			newInfo.acceleration = Vector2.zero;
			newInfo.dieTime = Time.time + Random.Range(lifeTimeFrom, lifeTimeTo);

			particles.Add(newInfo);
		}
	}

	void UpdateParticleInfo(ParticleInfo info)
	{
		// Gravity adds to the acceleration itself each step, so the downward pull grows over time.
		// With gravityPower 2 and a 0.02 s step, acceleration is -0.04 after one step and -0.4
		// after ten.
		info.acceleration += Vector2.down * gravityPower * Time.fixedDeltaTime;
		info.velocity += info.acceleration * Time.fixedDeltaTime;

		info.rect.anchoredPosition += new Vector2(info.velocity.x * Time.fixedDeltaTime,
			info.velocity.y * Time.fixedDeltaTime);
	}
}
