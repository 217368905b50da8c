/*
 * Creates the game objects the game expects, with the fields its inspector would set, and keeps
 * each pooled animal and its path under one kind name: duck, angry or powerup. Add names and
 * parents an object, AddState registers a hidden state under the state machine, and AddAnimal
 * builds a path and an inactive animal. Spawn, Shoot and Click then act for the example's
 * commands.
 */
using System.Collections.Generic;
using Audio;
using GameUI;
using GameUI.States;
using Gameplay;
using Gameplay.Animals;
using Gameplay.Player;
using Gameplay.Spawners.PathCalculators;
using Locations;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene as the engine would load it, with the fields the inspector sets. The camera
// stands at the player, looking along +z.
public class Scene
{
	/// <summary>
	/// Both dictionaries share the same kind keys, filled together by AddAnimal. Program checks
	/// animals before it calls Spawn or Shoot.
	/// </summary>
	public readonly Dictionary<string, AnimalBehaviour> animals = new Dictionary<string, AnimalBehaviour> ();
	public readonly Dictionary<string, BezierPathCalculator> paths = new Dictionary<string, BezierPathCalculator> ();

	public static Scene Build (bool developer)
	{
		var scene = new Scene ();
		var camera = Add<Camera> ("Main Camera");
		// The player is placed here too, so the camera, which SoundConfig treats as the listener,
		// stands at the player.
		camera.transform.position = new Vector3 (0, 1.5f, 0);

		Add<DeveloperModeBehaviour> ("Developer Mode").isDeveloper = developer;
		Add<RealtimeDelayDelegator> ("Realtime Delay Delegator");
		Add<GlobalConfigurationBehaviour> ("Global Configuration");
		Add<DuckHunterStats> ("Stats");
		Add<TimeManagerBehaviour> ("Time Manager");
		// PlaySound looks up the AudioSource on its own object, so the source must sit beside the
		// manager.
		Add<SoundsManagerBehaviour> ("Sounds").gameObject.AddComponent<AudioSource> ();
		Add<DeadAnimalsControllerBehaviour> ("Dead Animals");

		var blackBackground = Add<BlackBackgroundControllerBehaviour> ("Black Background Controller");
		blackBackground.blackBackground = Add<Image> ("Black Background").gameObject;
		blackBackground.blackBackground.SetActive (false);

		var vignetting = Add<VignettingControllerBehaviour> ("Vignetting");
		vignetting.vignetteImages = new[] { Add<Image> ("Vignette Left", vignetting), Add<Image> ("Vignette Right", vignetting) };

		// SpawnParticles finds a system by its object's name, so these are the names that callers
		// must pass.
		Add<ParticlesSpawnerBehaviour> ("Particles").particleSystems = new[] { Add<ParticleSystem> ("hitDuckParticles"), Add<ParticleSystem> ("bloodParticles") };

		var powerups = Add<PowerupsManagerBehaviour> ("Powerups");
		// Indexed by PowerupType, so there is one colour per member, and SlowMotion is 0.
		powerups.powerupColors = new[] { new Color (0.2f, 0.6f, 1f) };
		// Eases time to half speed over 0.5 s of real time, holds it for 3 s and returns over 1 s,
		// 4.5 s in all. At 0.25 s in, the power is 0.5 and the scale is 0.75.
		powerups.slowMotionTimeMultiplierConfiguration = new TimeManagerBehaviour.TimeScaleMultiplierInfo () {
			timeScale = 0.5f, easeInDuration = 0.5f, stayDuration = 3f, easeOutDuration = 1f
		};

		Add<LocationLoaderBehaviour> ("Locations").locations = new[] { new GameObject ("Lake"), new GameObject ("Forest") };

		var player = Add<PlayerBehaviour> ("Player");
		player.transform.position = camera.transform.position;
		player.angryAnimalsDestination = new GameObject ("Angry Animals Destination").transform;
		player.angryAnimalsDestination.position = new Vector3 (0, 1.5f, 1);

		var terrain = Add<BoxCollider> ("Terrain");
		terrain.gameObject.layer = LayerMask.NameToLayer ("Terrain");
		terrain.transform.position = new Vector3 (0, -1, 0);
		// The box spans y from -2 to 0, so its top is ground at y = 0, reaching 500 m each way
		// from the origin.
		terrain.size = new Vector3 (1000, 2, 1000);

		// Points are relative to the path's transform. The duck crosses from left to right through
		// (0, 14, 45).
		scene.AddAnimal<AnimalBehaviour> ("duck", new Vector3 (-40, 8, 40), new Vector3 (0, 14, 45), new Vector3 (40, 8, 40));
		scene.AddAnimal<AngryAnimalBehaviour> ("angry", new Vector3 (20, 20, 70), new Vector3 (5, 10, 35), Vector3.zero);
		var powerupAnimal = scene.AddAnimal<PowerupAnimalBehaviour> ("powerup", new Vector3 (40, 10, 35), new Vector3 (0, 16, 40), new Vector3 (-40, 10, 35));
		powerupAnimal.outlineController = powerupAnimal.gameObject.AddComponent<OutlineMaterialControllerBehaviour> ();

		var stateMachine = Add<StateMachine> ("State Machine");
		stateMachine.googleAnalitycs = Add<GoogleAnalyticsV3> ("Analytics");
		// Must match a name given to AddState, as must every name passed to ChangeStateTo, such as
		// "Pause".
		stateMachine.startingStateName = "Loading Screen";

		var loading = AddState<LoadingScreenStateBehaviour> (stateMachine, "Loading Screen");
		// Program reports this text by finding the object "Debug Text".
		loading.debugText = Add<Text> ("Debug Text", loading);

		var title = AddState<TitleScreenStateBehaviour> (stateMachine, "Title Screen");
		title.seeOtherGamesURLAndroid = "market://search?q=pub:Example";
		title.seeOtherGamesURLiOS = "itms-apps://itunes.apple.com/developer/example";
		title.bestScoreText = Add<Text> ("Best Score", title);
		title.goToDisableWhenNoBest = title.bestScoreText.gameObject;
		title.startButton = Add<Button> ("Start Button", title);
		title.seeOtherGamesButton = Add<Button> ("See Other Games Button", title);
		title.debugAdsButton = Add<Button> ("Debug Ads Button", title);
		title.titleRect = Add<RectTransform> ("Title", title);
		title.titleRectWithoutBestY = -40;
		title.titleRectWithBestY = 40;
		title.windowAnimatorToShowOnStart = Add<Animator> ("Title Window", title);
		title.crosspromoPivot = Add<RectTransform> ("Crosspromo Pivot", title);

		var gameplay = AddState<GameplayStateBehaviour> (stateMachine, "Gameplay");
		// GameplayStateBehaviour.Awake hooks this button to a change to "Pause", so "click Pause
		// Button" pauses while gameplay is active.
		gameplay.pauseButton = Add<Button> ("Pause Button", gameplay);

		var tutorial = AddState<TutorialStateBehaviour> (stateMachine, "Tutorial");
		tutorial.okButton = Add<Button> ("OK Button", tutorial);
		tutorial.windowAnimatorToShowOnStart = Add<Animator> ("Tutorial Window", tutorial);

		var pause = AddState<PauseStateBehaviour> (stateMachine, "Pause");
		pause.returnButton = Add<Button> ("Return Button", pause);
		pause.windowAnimatorToShowOnStart = Add<Animator> ("Pause Window", pause);

		return scene;
	}

	/// <summary>
	/// Makes an object of that name under parent's transform, or at the root when no parent is
	/// given, and adds a T to it.
	/// </summary>
	static T Add<T> (string name, Component parent = null) where T : Component, new()
	{
		var gameObject = new GameObject (name);
		gameObject.transform.parent = parent?.transform;
		return gameObject.AddComponent<T> ();
	}

	/// <summary>
	/// Each state is a child of the machine, named by stateName, starts inactive, and is appended
	/// to states in call order.
	/// </summary>
	static T AddState<T> (StateMachine stateMachine, string stateName) where T : StateBehaviour, new()
	{
		var state = Add<T> (stateName, stateMachine);
		state.stateName = stateName;
		state.gameObject.SetActive (false);
		stateMachine.states.Add (state);
		return state;
	}

	// A pooled animal, inactive until spawned, and its path.
	T AddAnimal<T> (string kind, params Vector3[] pathPoints) where T : AnimalBehaviour, new()
	{
		var path = Add<BezierPathCalculator> (kind + " path");
		foreach (var point in pathPoints) {
			path.pathPoints.Add (new BezierPathCalculator.PathPoint () { position = point });
		}

		var animal = Add<T> (kind);
		animal.gameObject.AddComponent<Animator> ();
		animal.gameObject.AddComponent<Rigidbody> ();
		animal.gameObject.AddComponent<Renderer> ();
		animal.gameObject.AddComponent<RandomMaterialBehaviour> ().materialsToChooseFrom = new[] {
			new Material () { name = "Brown" }, new Material () { name = "Grey" }, new Material () { name = "White" }
		};
		// Shoot tests colliders[0], so this single box collider decides whether the animal can be
		// hit.
		animal.colliders = new Collider[] { animal.gameObject.AddComponent<BoxCollider> () };
		animal.dieSoundConfig = new SoundConfig () { clip = new AudioClip () { name = kind + " dies" } };
		// An inactive animal is free in its pool, and Spawn takes it only in this state.
		animal.gameObject.SetActive (false);

		animals [kind] = animal;
		paths [kind] = path;
		return animal;
	}

	// What the game's spawner does, for an animal free in its pool.
	public bool Spawn (string kind)
	{
		var animal = animals [kind];
		if (animal.gameObject.activeSelf) {
			return false;
		}
		animal.gameObject.SetActive (true);
		animal.Initialize (paths [kind]);
		return true;
	}

	// What the game's gun does on a hit, for an animal that can be hit.
	public bool Shoot (string kind)
	{
		var animal = animals [kind];
		// An inactive animal, or one whose first collider is disabled, cannot be shot.
		if (!animal.gameObject.activeInHierarchy || !animal.colliders [0].enabled) {
			return false;
		}
		// The hit point is the animal's own position.
		animal.GotShot (new RaycastHit () { point = animal.transform.position });
		return true;
	}

	public static bool Click (string name)
	{
		var gameObject = GameObject.Find (name);
		var button = gameObject == null ? null : gameObject.GetComponent<Button> ();
		if (button == null) {
			return false;
		}
		button.onClick.Invoke ();
		return true;
	}
}
