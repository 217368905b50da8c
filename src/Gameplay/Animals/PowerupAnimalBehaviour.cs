/*
 * Animal that carries a random powerup, shown by an outline in that powerup's colour. Shooting it
 * clears the outline and starts the powerup before the normal death handling.
 */
using System;
using UnityEngine;

namespace Gameplay.Animals
{
	public class PowerupAnimalBehaviour : AnimalBehaviour
	{
		public OutlineMaterialControllerBehaviour outlineController;

		PowerupsManagerBehaviour.PowerupType powerupType;

		public override void Initialize (Spawners.PathCalculators.IPathCalculator path, bool revertPath = false)
		{
			base.Initialize (path, revertPath);

			// Random.Range with ints excludes the upper bound, so each enum value can be picked,
			// provided the values run from 0 without gaps.
			powerupType  = (PowerupsManagerBehaviour.PowerupType) UnityEngine.Random.Range(0, Enum.GetValues(typeof(PowerupsManagerBehaviour.PowerupType)).Length);

			var color = MonoBehaviourSingleton<PowerupsManagerBehaviour>.get.GetPowerupColorForPowerup (powerupType);

			outlineController.SetOutline (color, MonoBehaviourSingleton<GlobalConfigurationBehaviour>.get.powerupOutlineWidth);
		}

		public override void GotShot (RaycastHit hitInfo, float powerMultiplier = 1)
		{
			var color = MonoBehaviourSingleton<PowerupsManagerBehaviour>.get.GetPowerupColorForPowerup (powerupType);
			
			// A width of 0 hides the outline on the corpse.
			outlineController.SetOutline (color, 0);
			MonoBehaviourSingleton<PowerupsManagerBehaviour>.get.StartPowerup (powerupType);

			base.GotShot (hitInfo, powerMultiplier);
		}
	}
}
