using System;
using System.IO;
using GameUI.States;
using Gameplay;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts on a fresh scene, with no ad ready, and reads what the game printed.
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter ();
	protected Scene scene;

	protected SceneTest ()
	{
		Engine.Reset ();
		HZInterstitialAd.available = HZVideoAd.available = false;
		SessionInfo.Clear ();
		Console.SetOut (printed);
	}

	public void Dispose () => Console.SetOut (console);

	protected string Printed => printed.ToString ();
	protected static T Get<T> () where T : MonoBehaviour => MonoBehaviourSingleton<T>.get;
	protected static string State => Get<StateMachine> ().currentState.stateName;

	protected void Start (bool developer = false)
	{
		scene = Scene.Build (developer);
		Engine.Frame ();
	}

	// With an ad ready, the loading screen leaves for the title screen at once.
	protected TitleScreenStateBehaviour StartAtTitle (bool developer = false)
	{
		HZInterstitialAd.available = true;
		Start (developer);
		Engine.Run (2 / 60f);
		return Get<StateMachine> ().GetCurrentStateAs<TitleScreenStateBehaviour> ();
	}

	protected static void Click (string buttonName)
	{
		Assert.True (Scene.Click (buttonName), buttonName);
		Engine.Frame ();
	}
}
