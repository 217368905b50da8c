/*
 * Keeps track of shot animals until they land on the terrain and limits how many corpses exist.
 * Corpses stay in a falling list until their start time has passed, then are checked each physics
 * step against the terrain below. Once a corpse has sunk under the terrain surface, it is snapped
 * onto it, frozen upright and moved to the landed list. Half a second later its animator is turned
 * off. Registering past the configured maximum despawns the oldest landed corpses first, then the
 * oldest falling ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Animals
{
	public class DeadAnimalsControllerBehaviour : MonoBehaviourSingleton<DeadAnimalsControllerBehaviour>
	{
		public struct DeadAnimalInfo
		{
			public Animator animator;
			public Rigidbody body;

			public float startFallingAtTime;
		}

		List<DeadAnimalInfo> fallingAnimals = new List<DeadAnimalInfo> ();
		List<GameObject> deadAnimals = new List<GameObject> ();

		const int HEIGHT_ABOVE_TERRAIN = 999;
		int terrainLayerMask;
		Vector3 aboveTerrainVector;

		public void RegisterDeadAnimal (DeadAnimalInfo info)
		{
			fallingAnimals.Add (info);
			
			// For example, with a maximum of 10, 6 landed and 4 falling, one more registration
			// makes 11, and the oldest landed corpse is removed.
			while (fallingAnimals.Count + deadAnimals.Count > MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.maxDeadAnimals) {
				
				// Landed corpses are evicted before falling ones, oldest first, since items are
				// added to the end of each list.
				if (deadAnimals.Count > 0) {

					if (deadAnimals [0] != null) {
						deadAnimals [0].Despawn ();
					}

					deadAnimals.RemoveAt (0);

				} else if (fallingAnimals.Count > 0) {

					if (fallingAnimals [0].animator != null) {
						if (fallingAnimals [0].animator.gameObject != null) {
							fallingAnimals [0].animator.gameObject.Despawn ();
						}
					}

					fallingAnimals.RemoveAt (0);
				}
			}
		}

		/// <summary>
		/// Despawns every corpse and empties both lists, so none is landed or despawned again.
		/// </summary>
		public void DespawnAll ()
		{
			foreach (var fallingAnimal in fallingAnimals) {
				fallingAnimal.animator.gameObject.Despawn ();
			}	

			foreach (var deadAnimal in deadAnimals) {
				deadAnimal.Despawn ();
			}

			fallingAnimals.Clear ();
			deadAnimals.Clear ();
		}

		void Awake ()
		{
			terrainLayerMask = LayerMask.GetMask ("Terrain");
			aboveTerrainVector = Vector3.up * HEIGHT_ABOVE_TERRAIN;
		}

		void FixedUpdate ()
		{
			int i = 0;

			while (i < fallingAnimals.Count) {
				var animalInfo = fallingAnimals [i];

				// Corpses still in their death delay are skipped, and their physics fall
				// continues.
				if (Time.time < animalInfo.startFallingAtTime) {
					i++;
					continue;
				}

				var position = animalInfo.animator.transform.position;
				
				var positionAboveTerrain = aboveTerrainVector + position;
				
				RaycastHit hitInfo;
				// The ray starts 999 units above the corpse and is 1998 units long, so it finds
				// Terrain-layer ground within that range above or below.
				bool didHit = Physics.Raycast (positionAboveTerrain, Vector3.down, out hitInfo, HEIGHT_ABOVE_TERRAIN * 2f, terrainLayerMask);
				
				if (didHit) {

					// Landing is triggered once the terrain point is above the corpse, which means
					// it has fallen through the surface.
					if (hitInfo.point.y > position.y) {

						animalInfo.body.MovePosition (new Vector3 (position.x, hitInfo.point.y, position.z));

						animalInfo.body.useGravity = false;
						animalInfo.body.isKinematic = true;
		
						// Only the yaw is kept, so the corpse lies level on the ground.
						animalInfo.animator.transform.eulerAngles = new Vector3 (0, animalInfo.animator.transform.eulerAngles.y, 0);

						StartCoroutine (StopAnimatorAfter (animalInfo.animator, 0.5f));


						deadAnimals.Add (animalInfo.animator.gameObject);

						// The index does not advance after a removal, because the next item has
						// shifted into slot i.
						fallingAnimals.RemoveAt (i);
					} else {
						i++;
					}

				} else if (MonoBehaviourSingleton<Player.PlayerBehaviour>.get.transform.position.y > transform.position.y) {

					// When no terrain lies under the corpse and the player is higher than this
					// controller, the corpse is destroyed outright instead of despawned.
					Destroy (animalInfo.animator.gameObject);
					fallingAnimals.RemoveAt (i);
				} else {
					i++;
				}
			}
		}

		IEnumerator StopAnimatorAfter (Animator animator, float duration)
		{
			yield return new WaitForSeconds (duration);

			// The check skips animators whose objects were evicted or cleared from the landed list
			// during the wait.
			if (animator != null && deadAnimals.Contains (animator.gameObject)) {
				animator.enabled = false;
			}
		}
	}
}
