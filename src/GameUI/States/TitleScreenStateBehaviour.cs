/*
 * Title screen state. On entry it shows the stored best score, or hides that part and moves the
 * title, and places a cross-promotion icon. After a real-time delay of 1 s it plays the window
 * animation, then tries an ad 0.6625 s later. Start clears the session and queues Gameplay, then
 * loads a location and may queue the tutorial on top. Other buttons open the store page of other
 * games or the ad test suite, and that test button is visible only in developer mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.States
{
	public class TitleScreenStateBehaviour : StateBehaviour
	{
		const string PLAYER_PREFS_SESSIONS_PLAYED_BEFORE_TUTORIAL = "sessionsPlayedBeforeTutorial";
		const string PLAYER_PREFS_BEST_SCORE = "bestScore";

		public string seeOtherGamesURLAndroid;
		public string seeOtherGamesURLiOS;
		/// <summary>
		/// Number of game starts that are followed by the tutorial; with 3, the first three starts
		/// show it.
		/// </summary>
		public uint howManyTimesNeedsToShowTutorial = 3;
		public GameObject goToDisableWhenNoBest;
		public Text bestScoreText;
		public Button startButton;
		public Button seeOtherGamesButton;
		public Button debugAdsButton;
		public RectTransform titleRect;
		public float titleRectWithoutBestY;
		public float titleRectWithBestY;
		public Animator windowAnimatorToShowOnStart;
		public RectTransform crosspromoPivot;

		void Awake ()
		{
			startButton.onClick.AddListener (OnClickStart);
			seeOtherGamesButton.onClick.AddListener (OnClickSeeOther);
			debugAdsButton.onClick.AddListener (OnClickDebugAds);
		}
		
		public override void StartState ()
		{
			LoadScoreAndSetItsDependencies ();

			// The delayed calls check active because the player may leave the title screen before
			// they fire.
			MonoBehaviourSingleton<RealtimeDelayDelegator>.get.Plan(1f, ShowWindow);

			Common.Managers.Manager.Get<Common.Crosspromo.CrosspromoManager>().TryToShowIconAt(crosspromoPivot);
		}

		void ShowWindow()
		{
			if (active) {
				windowAnimatorToShowOnStart.SetTrigger("Show");

				MonoBehaviourSingleton<RealtimeDelayDelegator>.get.Plan(0.6625f, ShowAd);
			}
		}

		void ShowAd()
		{
			if (active) {
				HeyzapHelper.TryToShowAdOnState("title.screen");
			}
		}

		void LoadScoreAndSetItsDependencies ()
		{
			int bestScore = PlayerPrefs.GetInt (PLAYER_PREFS_BEST_SCORE, 0);
			
			// A stored best of 0, which is also the default when none is saved, counts as no best
			// score, and the title is moved to the layout without it.
			if (bestScore != 0) {
				bestScoreText.text = bestScore.ToString ();
	
				titleRect.anchoredPosition = new Vector2 (titleRect.anchoredPosition.x, titleRectWithBestY);

				goToDisableWhenNoBest.SetActive (true);

			} else {
				titleRect.anchoredPosition = new Vector2 (titleRect.anchoredPosition.x, titleRectWithoutBestY);

				goToDisableWhenNoBest.SetActive (false);
			}			
		}

		public override void UpdateState ()
		{

		}
		
		public override void FinishState ()
		{
		}

		void OnClickStart ()
		{
			if (active) {
	
				Gameplay.SessionInfo.Clear ();
				
				// The callback runs once Gameplay has started. Any Tutorial change it queues is
				// applied in the same Update, so the tutorial is shown over the freshly loaded
				// location.
				MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Gameplay", () => {
						
					MonoBehaviourSingleton<Locations.LocationLoaderBehaviour>.get.LoadRandomLocationAndInitialize ();
					
					if (NeedsToShowTutorialScreen()) {
						MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Tutorial");
					}
				});

				Common.Managers.Manager.Get<Common.Crosspromo.CrosspromoManager>().DisposeRunningInstance();
			}
		}

		bool NeedsToShowTutorialScreen ()
		{
			int timesPlayed = PlayerPrefs.GetInt (PLAYER_PREFS_SESSIONS_PLAYED_BEFORE_TUTORIAL, 0);

			// The counter rises by one on each start that shows the tutorial. With a limit of 3,
			// stored values 0, 1 and 2 return true, and from 3 on it returns false and stops
			// counting.
			if (timesPlayed < howManyTimesNeedsToShowTutorial) {
				PlayerPrefs.SetInt(PLAYER_PREFS_SESSIONS_PLAYED_BEFORE_TUTORIAL, timesPlayed + 1);
				return true;	
			} else {
				return false;
			}
		}

		void OnClickSeeOther ()
		{
			if (active) {
				// Opens the iOS URL on iOS and the Android one elsewhere.
				Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? seeOtherGamesURLiOS : seeOtherGamesURLAndroid);
				MonoBehaviourSingleton<Gameplay.DuckHunterStats>.get.SeeOtherGamesClicked ();
			}
		}

		void OnClickDebugAds ()
		{
			Heyzap.HeyzapAds.ShowMediationTestSuite ();
		}
		
		void FixedUpdate ()
		{
			// The button is toggled only when its visibility differs from the developer flag,
			// keeping it in step each physics step.
			if (debugAdsButton.gameObject.activeSelf != MonoBehaviourSingleton<DeveloperModeBehaviour>.get.isDeveloper) {
				debugAdsButton.gameObject.SetActive (MonoBehaviourSingleton<DeveloperModeBehaviour>.get.isDeveloper);
			}
		}
	}
}
