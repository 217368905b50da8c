// Stand-in for the Unity engine's clocks, input, screen, application, warnings and PlayerPrefs.
// PlayerPrefs keeps int values in PlayerPrefs.txt in the working folder, so they last between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float time, deltaTime, realtimeSinceStartup, unscaledDeltaTime;

		internal static void Advance (float realSeconds)
		{
			realtimeSinceStartup += unscaledDeltaTime = realSeconds;
			time += deltaTime = realSeconds * timeScale;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static HashSet<KeyCode> released = new HashSet<KeyCode> (), releasedLastFrame = new HashSet<KeyCode> ();

		// The stand-in's own call: GetKeyUp is true for that key in the next frame.
		public static void ReleaseKey (KeyCode key) => released.Add (key);
		public static bool GetKeyUp (KeyCode key) => releasedLastFrame.Contains (key);
	}

	public enum ScreenOrientation
	{
		Portrait,
		AutoRotation
	}

	public static class Screen
	{
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform;

		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
	}

	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists (FILE)
			? File.ReadAllLines (FILE).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => Values.GetValueOrDefault (key, defaultValue);

		/// <summary>
		/// Rewrites the whole file on every call, where Unity saves on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (FILE, Values.Select (pair => pair.Key + "=" + pair.Value));
		}

		internal static void DeleteAll ()
		{
			values = new Dictionary<string, int> ();
			File.Delete (FILE);
		}
	}
}
