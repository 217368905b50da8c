// Stand-in for the Unity engine's player loop, with the stand-in's own calls for the example and
// the tests. A frame is 1/60 s of real time: Awake for what became active, FixedUpdate and the
// bodies' physics every fixedDeltaTime of scaled time, then Update, then coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Component> components = new List<Component> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		static float fixedTimeOwed;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		// A fresh scene: destroys every object, restarts the clocks and clears PlayerPrefs.
		public static void Reset ()
		{
			components.ForEach (component => component.destroyed = component.gameObject.destroyed = true);
			components.Clear ();
			routines.Clear ();
			fixedTimeOwed = 0;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.released.Clear ();
			Input.releasedLastFrame.Clear ();
			PlayerPrefs.DeleteAll ();
			Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.platform = RuntimePlatform.Android;
		}

		public static void Run (float realSeconds)
		{
			for (int frames = (int)Math.Round (realSeconds * 60); frames > 0; frames--) {
				Frame ();
			}
		}

		public static void Frame ()
		{
			Input.releasedLastFrame = Input.released;
			Input.released = new HashSet<KeyCode> ();
			Time.Advance (1f / 60);
			Awake (null);

			for (fixedTimeOwed += Time.deltaTime; fixedTimeOwed >= Time.fixedDeltaTime; fixedTimeOwed -= Time.fixedDeltaTime) {
				Send ("FixedUpdate");
				Live<Rigidbody> ().ForEach (body => body.Step (Time.fixedDeltaTime));
			}
			Send ("Update");

			foreach (var routine in routines.ToArray ()) {
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy || (Time.time >= routine.resumeAt && !Step (routine))) {
					routines.Remove (routine);
				}
			}
			components.RemoveAll (component => component.destroyed);
		}

		internal static List<T> Live<T> () where T : Component
			=> components.OfType<T> ().Where (component => !component.destroyed && component.gameObject.activeInHierarchy).ToList ();

		// Calls Awake once on each behaviour now active below root (anywhere for null), in creation order.
		internal static void Awake (GameObject root)
		{
			foreach (var behaviour in Live<MonoBehaviour> ()) {
				if (!behaviour.awoken && (root == null || behaviour.gameObject.IsUnder (root))) {
					behaviour.awoken = true;
					Call (behaviour, "Awake");
				}
			}
		}

		static void Send (string message)
		{
			foreach (var behaviour in Live<MonoBehaviour> ()) {
				if (behaviour.awoken && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
					Call (behaviour, message);
				}
			}
		}

		// Finds the message method by name, private or not, in the most derived class first.
		static void Call (MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType (), message);
			MethodInfo method;
			if (!messages.TryGetValue (key, out method)) {
				for (var type = key.Item1; method == null && type != typeof (MonoBehaviour); type = type.BaseType) {
					method = type.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
						| BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages [key] = method;
			}
			method?.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine () { owner = owner, steps = steps };
			if (Step (routine)) {
				routines.Add (routine);
			}
		}

		static bool Step (Routine routine)
		{
			if (!routine.steps.MoveNext ()) {
				return false;
			}
			var wait = routine.steps.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
