/*
 * Checks the screen flow from start-up through loading, title, tutorial, gameplay and pause, and
 * how the back key is handled. Scenes come from the base class; buttons are pressed by name and
 * simulated time is run forward. Most checks read the state name or the console text that
 * analytics, ad, URL and warning calls print. PlayerPrefs values set before the scene starts, such
 * as bestScore and sessionsPlayedBeforeTutorial, steer what the screens show.
 */
using GameUI;
using GameUI.States;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	[Fact]
	public void StartUp_StartsAtLoadingScreen_WithAnalyticsAndAdsInLandscapeOnly ()
	{
		// No ad is ready here, so the game stays on the loading screen.
		Start ();

		Assert.Equal ("Loading Screen", State);
		Assert.Contains ("Analytics: session started", Printed);
		Assert.Contains ("Heyzap: started", Printed);
		Assert.Contains ("Analytics: screen Loading Screen", Printed);
		Assert.True (Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight && Screen.orientation == ScreenOrientation.AutoRotation);
		Assert.False (Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
	}

	[Fact]
	public void LoadingScreen_LeavesAfterTheTimeout_AndShowsDebugTextInDeveloperMode ()
	{
		Start (developer: true);
		// The timeout is set to 2 s after start-up, so the screen is still loading at 1.9 s and
		// has left it at 2.1 s.
		Get<Gameplay.GlobalConfigurationBehaviour> ().tooMuchTimeOnAdsDownload = 2;
		var loading = Get<StateMachine> ().GetCurrentStateAs<LoadingScreenStateBehaviour> ();

		Engine.Run (1.9f);
		Assert.Equal ("Loading Screen", State);
		Assert.True (loading.debugText.gameObject.activeSelf);
		Assert.StartsWith ("Interstitials downloaded: True [fetch_failed]\nVideos downloaded: True [fetch_failed]", loading.debugText.text);

		Engine.Run (0.2f);
		Assert.Equal ("Title Screen", State);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (42)]
	public void TitleScreen_ShowsTheBestScoreIfAny_ThenTheWindowAfterOneRealSecond_ThenAnAd (int bestScore)
	{
		// A best score of 0 counts as none: the best block is hidden, the text stays null and the
		// title takes the without-best height.
		PlayerPrefs.SetInt ("bestScore", bestScore);
		var title = StartAtTitle ();

		Assert.Equal (bestScore != 0, title.goToDisableWhenNoBest.activeSelf);
		Assert.Equal (bestScore != 0 ? "42" : null, title.bestScoreText.text);
		Assert.Equal (bestScore != 0 ? title.titleRectWithBestY : title.titleRectWithoutBestY, title.titleRect.anchoredPosition.y);
		Assert.Contains ("Crosspromo: no campaign to show at Crosspromo Pivot", Printed);

		// Running totals are 0.95, 1.05, 1.65 and 1.75 s, so the window shows between 0.95 and
		// 1.05 s and the ad between 1.65 and 1.75 s.
		Engine.Run (0.95f);
		Assert.Empty (title.windowAnimatorToShowOnStart.triggers);
		Engine.Run (0.1f);
		Assert.Contains ("Show", title.windowAnimatorToShowOnStart.triggers);
		Engine.Run (0.6f);
		Assert.DoesNotContain ("title.screen", Printed);
		Engine.Run (0.1f);
		Assert.Contains ("Heyzap: interstitial shown, tag title.screen", Printed);
	}

	[Fact]
	public void Start_BeginsASessionInGameplay_OnOneLocation_WithTutorialForTheFirstThreeSessions ()
	{
		StartAtTitle ();
		var locations = Get<Locations.LocationLoaderBehaviour> ().locations;

		// Each round kills the player and sets three animals on screen first, so the checks below
		// prove that Start resets both; rounds 1 to 3 expect Tutorial and round 4 Gameplay.
		for (int session = 1; session <= 4; session++) {
			Gameplay.SessionInfo.animalsOnScreen = 3;
			Get<Gameplay.Player.PlayerBehaviour> ().Die ();

			Click ("Start Button");

			Assert.Equal (session <= 3 ? "Tutorial" : "Gameplay", State);
			Assert.Single (locations, location => location.activeSelf);
			Assert.Equal (0, Gameplay.SessionInfo.animalsOnScreen);
			Assert.True (Get<Gameplay.Player.PlayerBehaviour> ().isAlive);
			Engine.Run (2);
			// Two seconds of play must not bring up the title-screen ad.
			Assert.DoesNotContain ("title.screen", Printed);
			Get<StateMachine> ().ChangeStateTo ("Title Screen");
			Engine.Frame ();
		}
	}

	[Theory]
	[InlineData (RuntimePlatform.Android, "market://")]
	[InlineData (RuntimePlatform.IPhonePlayer, "itms-apps://")]
	public void SeeOtherGames_OpensThePlatformsUrl_AndCountsTheClick (RuntimePlatform platform, string url)
	{
		StartAtTitle ();
		// Set after start-up to show the platform is read at click time.
		Application.platform = platform;

		Click ("See Other Games Button");
		Click ("See Other Games Button");

		Assert.Contains ("OpenURL: " + url, Printed);
		// Two clicks give a count of 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("seeOtherGamesClicks", 0));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void DebugAdsButton_IsShownOnlyInDeveloperMode_AndOpensTheTestSuite (bool developer)
	{
		var title = StartAtTitle (developer);

		Assert.Equal (developer, title.debugAdsButton.gameObject.activeSelf);
		// Scene.Click reports false when the button is hidden outside developer mode.
		Assert.Equal (developer, Scene.Click ("Debug Ads Button"));
		Assert.Equal (developer, Printed.Contains ("Heyzap: mediation test suite shown"));
	}

	[Fact]
	public void Tutorial_OkGoesBackToGameplay_WithTheBlackBackgroundShownThenHidden ()
	{
		StartAtTitle ();
		var blackBackground = Get<BlackBackgroundControllerBehaviour> ().blackBackground;

		Click ("Start Button");
		Assert.Equal ("Tutorial", State);
		Assert.True (blackBackground.activeSelf);
		Assert.Contains ("Show", GameObject.Find ("Tutorial Window").GetComponent<Animator> ().triggers);

		Click ("OK Button");
		Assert.Equal ("Gameplay", State);
		Assert.False (blackBackground.activeSelf);
	}

	[Fact]
	public void Pause_FromGameplay_ShowsAnAd_AndReturnGoesBack ()
	{
		// Three sessions already played, so Start goes straight to gameplay with no tutorial.
		PlayerPrefs.SetInt ("sessionsPlayedBeforeTutorial", 3);
		StartAtTitle ();
		var blackBackground = Get<BlackBackgroundControllerBehaviour> ().blackBackground;
		Click ("Start Button");

		Click ("Pause Button");
		Assert.Equal ("Pause", State);
		Assert.True (blackBackground.activeSelf);
		Assert.Contains ("Heyzap: interstitial shown, tag pause", Printed);

		Click ("Return Button");
		Assert.Equal ("Gameplay", State);
		Assert.False (blackBackground.activeSelf);
	}

	[Fact]
	public void BackKey_GoesToTheAdNetwork_AndAnUnknownStateIsLoggedAndIgnored ()
	{
		Start ();
		var stateMachine = Get<StateMachine> ();

		// The release is only seen by the Engine.Frame below, so nothing is printed yet.
		Input.ReleaseKey (KeyCode.Escape);
		Assert.DoesNotContain ("Heyzap: back pressed", Printed);
		stateMachine.ChangeStateTo ("Nowhere");
		Engine.Frame ();

		Assert.Contains ("Heyzap: back pressed", Printed);
		Assert.Contains ("Warning: State Nowhere isn't defined!", Printed);
		Assert.Equal ("Loading Screen", State);
		// A different state gives false from CurrentStateIs and null from GetCurrentStateAs.
		Assert.True (stateMachine.CurrentStateIs<LoadingScreenStateBehaviour> () && !stateMachine.CurrentStateIs<PauseStateBehaviour> ());
		Assert.Null (stateMachine.GetCurrentStateAs<PauseStateBehaviour> ());
	}
}
