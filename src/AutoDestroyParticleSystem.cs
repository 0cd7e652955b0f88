/*
 * Destroys its GameObject once the attached ParticleSystem has no live particles; without one it
 * does nothing.
 */
using UnityEngine;

public class AutoDestroyParticleSystem : MonoBehaviour 
{
	ParticleSystem particles;

	void Start()
	{
		particles = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if(particles != null)
		{
			if(!particles.IsAlive())
			{
				Destroy(gameObject);
			}
		}
	}
}
