/*
 * Moves an animal along a path while it is alive and turns it into a physics body when shot.
 * Initialize picks a random speed and resets the body, animator and colliders. Each FixedUpdate
 * then advances the distance travelled, places the body at that point on the path and faces it
 * along the motion. Climbing slows the animal and descending speeds it up. GotShot hands the body
 * to physics and fires particles and an occasional sound. It then passes the corpse to
 * DeadAnimalsControllerBehaviour. SessionInfo.animalsOnScreen rises on Initialize and falls on
 * GotShot or Despawn.
 */
using System;
using UnityEngine;
using Audio;

namespace Gameplay.Animals
{
	public class AnimalBehaviour : MonoBehaviour
	{
		[HideInInspector]
		protected Spawners.PathCalculators.IPathCalculator path;

		bool revertPath;
		float speed;
		float upSpeedModifier;
		float downSpeedModifier;
		float metersTraveled;
		float currentSpeed;
		Animator animator;
		Rigidbody body;

		public Collider[] colliders;
		public SoundConfig dieSoundConfig;


		void Awake ()
		{
			animator = GetComponent<Animator> ();
			body = GetComponent<Rigidbody> ();
		}

		public virtual void Initialize (Spawners.PathCalculators.IPathCalculator path, bool revertPath = false)
		{
			speed = UnityEngine.Random.Range (MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalBaseSpeedMin,
				MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalBaseSpeedMax);
			upSpeedModifier = MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalUpSpeedMultiplier;
			downSpeedModifier = MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalDownSpeedMultiplier;
			
			this.path = path;
			this.revertPath = revertPath;
			
			// While the animal is alive the body is kinematic and moved only through MovePosition;
			// GotShot switches gravity and physics on.
			body.useGravity = false;
			body.isKinematic = true;
			body.velocity = Vector3.zero;

			metersTraveled = 0;
			currentSpeed = speed;

			animator.enabled = true;
			animator.ResetTrigger ("Die");
			animator.SetTrigger ("Restart");
			// Re-enabling is needed because GotShot disables this component to stop path movement.
			this.enabled = true;

			foreach (var collider in colliders) {
				collider.enabled = true;
			}

			SessionInfo.animalsOnScreen++;
		}
		
		protected virtual void FixedUpdate ()
		{
			UpdateMovement ();
		}

		void UpdateMovement ()
		{
			// Distance is accumulated rather than derived from time, so speed changes from
			// climbing or diving carry forward.
			metersTraveled += currentSpeed * Time.fixedDeltaTime;

			var oldPosition = body.position;

			Vector3 newPosition;

			if (revertPath) {
				// A reversed path is walked from its far end; for example, with a 100 m path and
				// 30 m travelled, the point at 70 m is used.
				newPosition = path.GetPositionByDistance (path.distance - metersTraveled);
			} else {
				newPosition = path.GetPositionByDistance (metersTraveled);
			}

			var velocity = newPosition - oldPosition;

			// This faces the body along this step's motion, computed from the position before the
			// move.
			this.transform.LookAt (body.position + velocity, Vector3.up);
			body.MovePosition (newPosition);

			float angle = Vector3.Angle (Vector3.up, velocity);

			// The angle from straight up maps to 0 when climbing vertically, 0.5 when level and 1
			// when diving.
			animator.SetFloat ("Flying Upward", angle / 180f);

			/*
			 * 45 (0.25) (1 - angle / 90) -> 0.5
			 * 135 (0.75) (angle - 90) / 90 -> 0.5
			 * 
			 * 0.25 * 2 = 0.5 
			 * (1 - angle / 90) * 2 -> 1
			 * 
			 * 0.75 * 2 = 1.5
			 * ((angle - 90) / 90) * 2 -> 1
			 * 
			 */

			if (angle < 90f) {
				// For example, at 45° the factor is 0.5, so speed drops by fixedDeltaTime ×
				// upSpeedModifier × 0.5. At 135° the else branch gives the same 0.5 factor with
				// downSpeedModifier and increases speed.
				float normalized = 1 - (angle / 90);

				currentSpeed -= Time.fixedDeltaTime * Mathf.Lerp (0, upSpeedModifier, normalized);

			} else {
				float normalized = (angle - 90) / 90;

				currentSpeed += Time.fixedDeltaTime * Mathf.Lerp (0, downSpeedModifier, normalized);
			}

			// The path ends once the full distance is covered, in either direction.
			if (metersTraveled >= path.distance) {
				Despawn ();
			}
		}

		public virtual void GotShot (RaycastHit hitInfo, float powerMultiplier = 1)
		{
			body.useGravity = true;
			body.isKinematic = false;

			// Disabled colliders keep the corpse from being hit again.
			foreach (var collider in colliders) {
				collider.enabled = false;
			}

			Vector3 direction = (hitInfo.point - Camera.main.transform.position).normalized;
			
			// if shot is going backwards, make shoot go towards camera direction
			if (Vector3.Dot (direction, Camera.main.transform.forward) <= 0) {
				direction = Camera.main.transform.forward;
			}
			
			float power = UnityEngine.Random.Range (MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalBlowPowerFrom,
				MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalBlowPowerTo);

			power *= powerMultiplier;

			// The body first keeps some forward motion in proportion to its current flight speed,
			// and the random impulse is then added along the shot direction.
			body.velocity = currentSpeed * transform.forward * MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalBlowPowerBase;
			body.AddForce (direction * power, ForceMode.Impulse);

			// Particles appear only beyond a minimum distance from the camera.
			if (Vector3.Distance (this.transform.position, Camera.main.transform.position) > MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalParticlesMinDistanceFromPlayer) {
				MonoBehaviourSingleton<ParticlesSpawnerBehaviour>.get.SpawnParticles ("hitDuckParticles", this.transform);
				MonoBehaviourSingleton<ParticlesSpawnerBehaviour>.get.SpawnParticles ("bloodParticles", this.transform);
			}
			
			animator.SetTrigger ("Die");

			// Random.value lies between 0 and 1, so the sound plays with a probability of 1 minus
			// the configured chance.
			if (UnityEngine.Random.value > MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalDieSoundRandomChance) {
				dieSoundConfig.CalculateVolumeFromDistanceLinear (
					this.transform.position,
					MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalDieSoundLinearMaxDistance);
				dieSoundConfig.CalculatePanStereoFromPosition (this.transform.position);
				MonoBehaviourSingleton<SoundsManagerBehaviour>.get.PlaySound (dieSoundConfig);
			}
	
			MonoBehaviourSingleton<DeadAnimalsControllerBehaviour>.get.RegisterDeadAnimal (new DeadAnimalsControllerBehaviour.DeadAnimalInfo () {
				animator = this.animator,
				body = this.body,
				startFallingAtTime = Time.time + MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.animalDieDelay
			});

			SessionInfo.animalsOnScreen--;

			// Disabling stops FixedUpdate, so the path no longer moves the falling body.
			this.enabled = false;
		}

		protected void Despawn ()
		{
			this.gameObject.Despawn ();
			// Despawn also lowers the on-screen count, so it balances the increment from
			// Initialize for animals that are never shot.
			SessionInfo.animalsOnScreen--;
		}
	}
}
