/*
 * Checks how animals fly, die, crowd the dead list and change time scale and vignette on a freshly
 * built scene. The constructor builds the scene, runs one frame and keeps the global
 * configuration, so a test can change tuning values before it spawns anything. Tests act through
 * scene.Spawn and scene.Shoot and move time on with Engine.Run or Engine.Frame. Then they read
 * back transforms, rigidbodies, the sound source, particle systems, Time.timeScale and vignette
 * alphas.
 */
using Gameplay;
using Gameplay.Animals;
using GameUI;
using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest
{
	GlobalConfigurationBehaviour config;

	public AnimalTests ()
	{
		Start ();
		config = Get<GlobalConfigurationBehaviour> ();
	}

	/// <summary>
	/// Passes when actual lies within 0.01 of expected, both ends included: Near(1, 0.995f) passes,
	/// Near(1, 0.98f) fails.
	/// </summary>
	static void Near (float expected, float actual) => Assert.InRange (actual, expected - 0.01f, expected + 0.01f);

	/// <summary>
	/// Looked up on each call, so a read after Shoot sees the velocity and flags the shot set.
	/// </summary>
	Rigidbody Body (string kind) => scene.animals [kind].GetComponent<Rigidbody> ();

	[Fact]
	public void Flight_FollowsItsPath_SlowerClimbingAndFasterDiving_ThenDespawnsCountingAnimalsOnScreen ()
	{
		// With the base speed pinned to 10, the one-second checks expect 8 units climbed (duck y 8
		// to 16) and 12 units dived (powerup y 110 to 98), each within 0.3.
		config.animalBaseSpeedMin = config.animalBaseSpeedMax = 10;
		config.animalUpSpeedMultiplier = config.animalDownSpeedMultiplier = 4;
		Straighten ("duck", new Vector3 (0, 8, 40), new Vector3 (0, 18, 40));
		Straighten ("powerup", new Vector3 (5, 110, 40), new Vector3 (5, 10, 40));
		scene.Spawn ("duck");
		scene.Spawn ("powerup");
		Assert.Equal (2, SessionInfo.animalsOnScreen);

		Engine.Run (1);
		Assert.InRange (Vector3.Distance (new Vector3 (0, 16, 40), scene.animals ["duck"].transform.position), 0, 0.3f);
		Assert.InRange (Vector3.Distance (new Vector3 (5, 98, 40), scene.animals ["powerup"].transform.position), 0, 0.3f);

		// Twenty seconds is well past the end of both paths, 10 and 100 units long.
		Engine.Run (20);
		Assert.False (scene.animals ["duck"].gameObject.activeSelf || scene.animals ["powerup"].gameObject.activeSelf);
		Assert.Equal (0, SessionInfo.animalsOnScreen);
	}

	/// <summary>
	/// Drops the third path point and moves the first two to start and end, so the path becomes a
	/// single straight span; it needs at least three points, and RecalculateCurves rebuilds the
	/// path from the edited points.
	/// </summary>
	void Straighten (string kind, Vector3 start, Vector3 end)
	{
		var path = scene.paths [kind];
		path.pathPoints.RemoveAt (2);
		path.pathPoints [0].position = start;
		path.pathPoints [1].position = end;
		path.RecalculateCurves ();
	}

	[Fact]
	public void Shot_Ragdolls_WithParticlesAndSound_ThenLandsUprightOnTheTerrain ()
	{
		var duck = scene.animals ["duck"];
		// The next test names a chance of 1 as a failed roll, so this value is the one under which
		// the die sound is expected to play.
		config.animalDieSoundRandomChance = -1;
		scene.Spawn ("duck");
		// Half a second of flight so the duck is off its spawn point when shot.
		Engine.Run (0.5f);

		scene.Shoot ("duck");

		Assert.True (Body ("duck").useGravity && !Body ("duck").isKinematic && !duck.colliders [0].enabled);
		Assert.InRange (Body ("duck").velocity.magnitude, config.animalBlowPowerFrom - 0.1f, 100);
		Assert.Equal (0, SessionInfo.animalsOnScreen);
		var particles = GameObject.Find ("bloodParticles").GetComponent<ParticleSystem> ();
		// Vector3 == here allows a gap below 1e-5.
		Assert.True (particles.isPlaying && particles.transform.position == duck.transform.position);
		var sound = Get<Audio.SoundsManagerBehaviour> ().GetComponent<AudioSource> ();
		float distance = Vector3.Distance (duck.transform.position, Camera.main.transform.position);
		Assert.Equal (duck.dieSoundConfig.clip, sound.clip);
		// Expected volume falls linearly with distance: at 20 units with a 100 maximum it is 1 -
		// 0.2 = 0.8; pan is x over distance, so x 5 at 20 units gives 0.25.
		Near (1 - distance / config.animalDieSoundLinearMaxDistance, sound.volume);
		Near (duck.transform.position.x / distance, sound.panStereo);

		Engine.Run (8);
		Near (0, duck.transform.position.y);
		// Yaw is zeroed in the expected vector so any heading passes; Assert.Equal uses Equals,
		// not the tolerant ==, so pitch and roll must be exactly 0.
		Assert.Equal (new Vector3 (0, 0, 0), new Vector3 (duck.transform.eulerAngles.x, 0, duck.transform.eulerAngles.z));
		Assert.False (duck.GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void Shot_TooNearTheCamera_SpawnsNoParticles_AndAFailedRollPlaysNoSound ()
	{
		// A minimum distance of 1000 makes any shot in the scene count as too near.
		config.animalParticlesMinDistanceFromPlayer = 1000;
		config.animalDieSoundRandomChance = 1;
		scene.Spawn ("duck");
		scene.Shoot ("duck");

		Assert.False (GameObject.Find ("hitDuckParticles").GetComponent<ParticleSystem> ().isPlaying);
		Assert.False (Get<Audio.SoundsManagerBehaviour> ().GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void DeadAnimals_AreCappedOldestFirst_AndDespawnAllForgetsThem ()
	{
		// With a cap of 1, shooting the powerup after the duck must hide the duck, the older dead
		// one.
		config.maxDeadAnimals = 1;
		scene.Spawn ("duck");
		scene.Spawn ("powerup");
		scene.Shoot ("duck");
		scene.Shoot ("powerup");
		Assert.False (scene.animals ["duck"].gameObject.activeSelf);

		Get<DeadAnimalsControllerBehaviour> ().DespawnAll ();
		Assert.False (scene.animals ["powerup"].gameObject.activeSelf);

		// If DespawnAll had kept the old powerup on the dead list, the new dead duck would push
		// past the cap and hide the powerup that is flying again.
		scene.Spawn ("powerup");
		scene.Spawn ("duck");
		scene.Shoot ("duck");
		Engine.Run (3);
		Assert.True (scene.animals ["powerup"].enabled && scene.animals ["powerup"].gameObject.activeSelf);
	}

	[Fact]
	public void AngryAnimal_EndsAtThePlayer_SlowsTimeWhenNear_AndKillsThePlayer ()
	{
		var angry = scene.animals ["angry"];
		var player = Get<Gameplay.Player.PlayerBehaviour> ();
		scene.Spawn ("angry");
		// A distance of 999 is taken as past the path's end, so this checks the path ends at the
		// player's destination.
		Assert.True (scene.paths ["angry"].GetPositionByDistance (999) == player.angryAnimalsDestinationPosition);

		float slowest = 1, opacity = 0, distanceWhenSlowed = -1;
		// Capped at 1800 frames and stops as soon as the player dies.
		for (int frame = 0; frame < 1800 && player.isAlive; frame++) {
			Engine.Frame ();
			// Keeps only the distance at the first frame that slows time.
			if (Time.timeScale < 1 && distanceWhenSlowed < 0) {
				distanceWhenSlowed = Vector3.Distance (angry.transform.position, Camera.main.transform.position);
			}
			slowest = System.Math.Min (slowest, Time.timeScale);
			opacity = System.Math.Max (opacity, Get<VignettingControllerBehaviour> ().vignetteImages [0].color.a);
		}

		Assert.False (player.isAlive || angry.gameObject.activeSelf);
		Assert.InRange (distanceWhenSlowed, 0, config.angryAnimalsDistanceToSlowMo);
		Near (config.angryAnimalsTimeMultiplierConfiguration.timeScale, slowest);
		Near (1, opacity);
	}

	[Fact]
	public void AngryAnimal_ShotInSlowMotion_EasesItOut_AndIsHitOneAndAHalfTimesHarder ()
	{
		// Power fixed at 10 with base 0, so the expected speeds are 10 for the duck and 1.5 × 10 =
		// 15 for the angry animal.
		config.animalBlowPowerFrom = config.animalBlowPowerTo = 10;
		config.animalBlowPowerBase = 0;
		scene.Spawn ("angry");
		// Waits until the slow motion has reached at least half speed before shooting.
		while (Time.timeScale > 0.5f) {
			Engine.Frame ();
		}
		scene.Spawn ("duck");

		scene.Shoot ("duck");
		scene.Shoot ("angry");

		Near (10, Body ("duck").velocity.magnitude);
		Near (15, Body ("angry").velocity.magnitude);
		Near (0.5451f, Get<VignettingControllerBehaviour> ().vignetteImages [1].color.a);
		Engine.Run (0.6f);
		// Exact comparison: the time scale must be fully back to 1.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PowerupAnimal_IsOutlinedInItsColour_AndAShotClearsItAndStartsSlowMotionBelowTheAngryOnes ()
	{
		scene.Spawn ("powerup");
		var material = scene.animals ["powerup"].GetComponent<Renderer> ().material;
		Assert.Equal (Get<PowerupsManagerBehaviour> ().powerupColors [0], material.colors ["_OutlineColor"]);
		Assert.Equal (config.powerupOutlineWidth, material.floats ["_Outline"]);

		scene.Shoot ("powerup");
		Engine.Run (1);

		Assert.Equal (0, material.floats ["_Outline"]);
		Near (0.5f, Time.timeScale);
		// A copy of the angry multiplier, set to priority 2; the test expects 0.2 half a second
		// after adding it, down from the powerup's 0.5.
		var angryMultiplier = config.angryAnimalsTimeMultiplierConfiguration.ShallowCopyWithBaseParameters ();
		angryMultiplier.priority = 2;
		Get<TimeManagerBehaviour> ().AddTimeScaleMultiplier (angryMultiplier);
		Engine.Run (0.5f);
		Near (0.2f, Time.timeScale);
	}

	[Fact]
	public void RandomMaterial_IsOneOfTheChoices_AndVignetteColourAndOpacityAreSetApart ()
	{
		var duck = scene.animals ["duck"];
		scene.Spawn ("duck");
		Assert.Contains (duck.GetComponent<Renderer> ().material, duck.GetComponent<RandomMaterialBehaviour> ().materialsToChooseFrom);

		var vignetting = Get<VignettingControllerBehaviour> ();
		// SetColor keeps the normal opacity and SetOpacity changes only alpha, so colour and
		// opacity are set apart.
		vignetting.SetColor (new Color (1, 0, 0));
		Assert.Equal (new Color (1, 0, 0, VignettingControllerBehaviour.OPACITY_NORMAL), vignetting.vignetteImages [1].color);
		vignetting.SetOpacity (0.9f);
		Assert.Equal (new Color (1, 0, 0, 0.9f), vignetting.vignetteImages [1].color);
	}
}
