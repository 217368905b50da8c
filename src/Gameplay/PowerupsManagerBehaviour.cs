using UnityEngine;

namespace Gameplay
{
	public class PowerupsManagerBehaviour : MonoBehaviourSingleton<PowerupsManagerBehaviour>
	{
		public enum PowerupType
		{
			SlowMotion
		}

		/// <summary>
		/// One colour for each PowerupType, in its order.
		/// </summary>
		public Color[] powerupColors;
		public TimeManagerBehaviour.TimeScaleMultiplierInfo slowMotionTimeMultiplierConfiguration;

		public Color GetPowerupColorForPowerup (PowerupType type)
		{
			return powerupColors [(int)type];
		}

		/// <summary>
		/// Slow motion runs at priority 1, below the angry animals' 2, so theirs takes over.
		/// </summary>
		public void StartPowerup (PowerupType type)
		{
			if (type == PowerupType.SlowMotion) {
				var info = slowMotionTimeMultiplierConfiguration.ShallowCopyWithBaseParameters ();
				info.priority = 1;
				MonoBehaviourSingleton<TimeManagerBehaviour>.get.AddTimeScaleMultiplier (info);
			}
		}
	}
}
