using System;
using System.Globalization;
using Gameplay;
using GameUI.States;
using UnityEngine;

// Plays the engine's part: builds the scene, runs the frame loop and takes typed commands.
public static class Program
{
	const string USAGE = "commands: wait SECONDS | click NAME | key escape | spawn duck|angry|powerup | shoot duck|angry|powerup";

	public static void Main (string[] args)
	{
		// The developer flag is on when "--developer" appears anywhere among the arguments.
		var scene = Scene.Build (Array.IndexOf (args, "--developer") >= 0);
		Console.WriteLine (USAGE);
		Engine.Frame ();

		// Last value printed for each of the four slots that Report uses, indexed 0 to 3.
		var shown = new string[4];
		while (true) {
			Console.WriteLine ("state: " + MonoBehaviourSingleton<StateMachine>.get.currentState.stateName);
			Report (shown, 0, "time scale", Time.timeScale.ToString ("0.##", CultureInfo.InvariantCulture));
			Report (shown, 1, "animals on screen", SessionInfo.animalsOnScreen.ToString ());
			Report (shown, 2, "player alive", MonoBehaviourSingleton<Gameplay.Player.PlayerBehaviour>.get.isAlive.ToString ());
			var debugText = GameObject.Find ("Debug Text");
			Report (shown, 3, "debug text", debugText == null ? null : debugText.GetComponent<UnityEngine.UI.Text> ().text);

			// Null means the input has ended, which ends the program.
			string line = Console.ReadLine ();
			if (line == null) {
				break;
			}
			// Splits into at most two parts, so "click Start Button" keeps "Start Button" whole as
			// the argument.
			string[] words = line.Trim ().Split (' ', 2);
			string argument = words.Length > 1 ? words [1].Trim () : "";
			bool done = true;
			float seconds;

			if (words [0] == "wait" && float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				// Runs round(seconds × 60) frames, e.g. 0.5 gives 30, and the continue skips the
				// single frame at the end of the loop.
				Engine.Run (seconds);
				continue;
			} else if (words [0] == "click") {
				done = Scene.Click (argument);
			} else if (words [0] == "key" && argument == "escape") {
				Input.ReleaseKey (KeyCode.Escape);
			} else if (words [0] == "spawn" && scene.animals.ContainsKey (argument)) {
				done = scene.Spawn (argument);
			} else if (words [0] == "shoot" && scene.animals.ContainsKey (argument)) {
				done = scene.Shoot (argument);
			} else {
				Console.WriteLine (USAGE);
				continue;
			}
			// Done is false when the scene had nothing to act on, yet a frame still runs below.
			if (!done) {
				Console.WriteLine ("nothing to " + line.Trim () + " now");
			}
			Engine.Frame ();
		}
	}

	// Prints a value, if any, when it differs from the one shown before.
	static void Report (string[] shown, int index, string label, string value)
	{
		// A null never overwrites the stored value, so a value that vanishes and returns unchanged
		// is not printed again.
		if (shown [index] != value && value != null) {
			Console.WriteLine (label + ": " + value);
			shown [index] = value;
		}
	}
}
