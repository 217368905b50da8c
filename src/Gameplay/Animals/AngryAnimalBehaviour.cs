/*
 * Animal whose path always ends at the player's destination point. On its first approach within a
 * configured distance it adds a priority-2 slow-motion time multiplier and then darkens the
 * vignette as the multiplier's replace power grows. Shooting it during slow motion rewinds the
 * effect to its ease-out and adds half again to the blow power. Getting within the death distance
 * kills a living player and despawns the animal.
 */
using UnityEngine;

namespace Gameplay.Animals
{
	public class AngryAnimalBehaviour : AnimalBehaviour
	{
		TimeManagerBehaviour.TimeScaleMultiplierInfo timeScaleMultiplierInfo;
		bool slowModedAlready = false;
	
		public override void Initialize (Spawners.PathCalculators.IPathCalculator path, bool revertPath = false)
		{
			base.Initialize (path, revertPath);

			// The last bezier point is moved to the player's destination, stored relative to the
			// path's transform, and the curves are rebuilt so the animal flies at the player.
			AssureLastPathPointPositionIsCorrect ();

			// Both flags are reset because the same object can be initialized again.
			slowModedAlready = false;
			timeScaleMultiplierInfo = null;
		}

		void AssureLastPathPointPositionIsCorrect ()
		{
			if (this.path is Spawners.PathCalculators.BezierPathCalculator) {
				var path = this.path as Spawners.PathCalculators.BezierPathCalculator;

				var lastPathPoint = path.pathPoints [path.pathPoints.Count - 1];

				Vector3 intendedPosition = MonoBehaviourSingleton<Player.PlayerBehaviour>.get.angryAnimalsDestinationPosition; 

				if (lastPathPoint.position != intendedPosition) {
					lastPathPoint.position = intendedPosition - path.transform.position;
					path.RecalculateCurves ();
				}
			}
		}

		protected override void FixedUpdate ()
		{
			base.FixedUpdate ();

			var distanceFromThisAnimalToPlayer 
				= Vector3.Distance (this.transform.position, Camera.main.transform.position);

			// The slow motion is added once per initialization. The multiplier is a shallow copy
			// of the configured one, so this animal's instance can be rewound alone.
			if (!slowModedAlready) {
				if (distanceFromThisAnimalToPlayer < MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.angryAnimalsDistanceToSlowMo) {
					timeScaleMultiplierInfo = MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.angryAnimalsTimeMultiplierConfiguration.ShallowCopyWithBaseParameters ();
					timeScaleMultiplierInfo.priority = 2;
					MonoBehaviourSingleton<TimeManagerBehaviour>.get.AddTimeScaleMultiplier (timeScaleMultiplierInfo);

					slowModedAlready = true;
				}
			} else {
				if (timeScaleMultiplierInfo != null) {
					float replacePower = timeScaleMultiplierInfo.currentReplacePower;

					const float stayingOpacity = GameUI.VignettingControllerBehaviour.OPACITY_NORMAL;
					// Opacity runs from 0.6 to 1 with replace power; for example, a power of 0.5
					// gives 0.6 + 0.4 × 0.5 = 0.8.
					float differenceOpacityOfNormal = (1f - stayingOpacity);

					MonoBehaviourSingleton<GameUI.VignettingControllerBehaviour>.get.SetOpacity (stayingOpacity + differenceOpacityOfNormal * replacePower);
				}
			}

			// This check runs whether or not the slow motion has started.
			if (MonoBehaviourSingleton<Player.PlayerBehaviour>.get.isAlive
			    && distanceFromThisAnimalToPlayer < MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.angryAnimalsDistanceToDie) {

				MonoBehaviourSingleton<Player.PlayerBehaviour>.get.Die ();
				Despawn ();

			}
		}

		public override void GotShot (RaycastHit hitInfo, float powerMultiplier = 1)
		{
			if (timeScaleMultiplierInfo != null) {
				timeScaleMultiplierInfo.RewindToEaseOut ();

				MonoBehaviourSingleton<GameUI.VignettingControllerBehaviour>.get.SetOpacity (0.5451f);

				// Shots during the slow motion push the body 1.5 times harder than the base power
				// range.
				powerMultiplier *= 1.5f;
			}

			base.GotShot (hitInfo, powerMultiplier);
		}
	}
}
