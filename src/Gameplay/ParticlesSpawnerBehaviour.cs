/*
 * Moves the particle system whose object name matches to the given transform's position and plays
 * it there.
 */
using System;
using UnityEngine;

namespace Gameplay
{
	public class ParticlesSpawnerBehaviour : MonoBehaviourSingleton<ParticlesSpawnerBehaviour>
	{
		public ParticleSystem[] particleSystems;

		public void SpawnParticles (string name, Transform at)
		{
			var particles = Array.Find (particleSystems, system => system.gameObject.name == name);

			particles.transform.position = at.position;
			particles.Play ();
		}
	}
}
