/*
 * Holds the game's tuning values as fields with defaults, read through the singleton's get.
 */
namespace Gameplay
{
	/// <summary>
	/// The game's tuning, set in the inspector. Distances are in meters, times in seconds.
	/// </summary>
	public class GlobalConfigurationBehaviour : MonoBehaviourSingleton<GlobalConfigurationBehaviour>
	{
		public float tooMuchTimeOnAdsDownload = 5f;

		public float animalBaseSpeedMin = 8f;
		public float animalBaseSpeedMax = 12f;
		public float animalUpSpeedMultiplier = 2f;
		public float animalDownSpeedMultiplier = 4f;
		public float animalBlowPowerFrom = 5f;
		public float animalBlowPowerTo = 10f;
		public float animalBlowPowerBase = 0.5f;
		public float animalParticlesMinDistanceFromPlayer = 5f;
		public float animalDieSoundRandomChance = 0.5f;
		public float animalDieSoundLinearMaxDistance = 100f;
		public float animalDieDelay = 0.3f;
		public int maxDeadAnimals = 10;

		public float angryAnimalsDistanceToSlowMo = 15f;
		public float angryAnimalsDistanceToDie = 2f;
		/// <summary>
		/// With these values, time slows to a fifth over 0.3 s, holds for 1.5 s and recovers over
		/// 0.5 s, 2.3 s of real time in all.
		/// </summary>
		public TimeManagerBehaviour.TimeScaleMultiplierInfo angryAnimalsTimeMultiplierConfiguration
			= new TimeManagerBehaviour.TimeScaleMultiplierInfo () {
			timeScale = 0.2f,
			easeInDuration = 0.3f,
			stayDuration = 1.5f,
			easeOutDuration = 0.5f
		};

		public float powerupOutlineWidth = 0.02f;
	}
}
