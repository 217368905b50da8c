/*
 * Holds the loading screen until an interstitial or video ad is ready, or a time limit passes, and
 * then asks for the title screen. StartState starts a fetch for each ad type that is not yet
 * available and hooks a listener that records the last state reported for it. UpdateState checks
 * availability and elapsed real time every frame and, in developer mode, shows the recorded flags.
 * FinishState unhooks both listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

namespace GameUI.States
{
	public class LoadingScreenStateBehaviour : StateBehaviour
	{
		public Text debugText;
		
		/// <summary>
		/// Last state string each listener received; it is used only in the developer text.
		/// </summary>
		string debugLastIntState = String.Empty;
		string debugLastVidState = String.Empty;
		float startTime;
		bool debugInterstitialDone = false;
		bool debugVideoDone = false;
	
		public override void StartState ()
		{
			debugText.gameObject.SetActive (false);
			
			// An ad that is already available needs no fetch or listener and is marked done at
			// once.
			if (HZInterstitialAd.IsAvailable ()) {
				debugInterstitialDone = true;
			} else {
				HZInterstitialAd.SetDisplayListener (InterstitialAdListener);
				HZInterstitialAd.Fetch ();
			}

			if (HZVideoAd.IsAvailable ()) {
				debugVideoDone = true;
			} else {
				HZVideoAd.SetDisplayListener (VideoAdListener);
				HZVideoAd.Fetch ();
			}
				
			// Real time since startup, so the timeout runs regardless of the game's time scale.
			startTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Marks the interstitial done on an available, failed or fetch_failed report; any other
		/// state is only recorded.
		/// </summary>
		void InterstitialAdListener(string adState, string tag) {
			if (adState == "available" || adState == "failed" || adState == "fetch_failed")
				debugInterstitialDone = true;
			debugLastIntState = adState;
		}

		void VideoAdListener(string adState, string tag) {
			if (adState == "available" || adState == "failed" || adState == "fetch_failed")
				debugVideoDone = true;
			debugLastVidState = adState;
		}
		
		public override void UpdateState ()
		{
			// For example, with a start at 10 s and a limit of 5 s, this becomes true after 15 s
			// of real time.
			bool waitedEnough = Time.realtimeSinceStartup
				> startTime + MonoBehaviourSingleton<Gameplay.GlobalConfigurationBehaviour>.get.tooMuchTimeOnAdsDownload;

			if (HZInterstitialAd.IsAvailable () || HZVideoAd.IsAvailable ()
			    || waitedEnough) {
				
				// This only queues the change; the state machine switches on its next Update,
				// before this method runs again.
				MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Title Screen");
			}

			if (MonoBehaviourSingleton<DeveloperModeBehaviour>.get.isDeveloper) {
				debugText.gameObject.SetActive (true);
				debugText.text = "Interstitials downloaded: " + debugInterstitialDone + " [" + debugLastIntState + "]";
				debugText.text += "\n" + "Videos downloaded: " + debugVideoDone + " [" + debugLastVidState + "]";
				debugText.text += "\n" + HZInterstitialAd.IsAvailable() + " " + HZVideoAd.IsAvailable();
			}
		}
		
		public override void FinishState ()
		{
			HZInterstitialAd.SetDisplayListener (null);
			HZVideoAd.SetDisplayListener (null);
		}
	}
}
