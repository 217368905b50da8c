// Stand-in for the Heyzap ad SDK. There is no ad network here: a fetch tells the display listener
// "fetch_failed" and no ad is ever available, unless a test's own call sets one available.
using System;

namespace Heyzap
{
	public delegate void AdDisplayListener (string adState, string tag);

	// One ad format; each derived class keeps its own state.
	public class HZAdFormat<T>
	{
		public static bool available;
		static AdDisplayListener listener;

		public static bool IsAvailable () => available;
		public static void SetDisplayListener (AdDisplayListener displayListener) => listener = displayListener;
		public static void Fetch () => listener?.Invoke ("fetch_failed", null);
	}

	public class HZInterstitialAd : HZAdFormat<HZInterstitialAd>
	{
		public static void Show (string tag) => Console.WriteLine ("Heyzap: interstitial shown, tag " + tag);
	}

	public class HZVideoAd : HZAdFormat<HZVideoAd>
	{
	}

	public static class HeyzapAds
	{
		public static void Start () => Console.WriteLine ("Heyzap: started");
		public static void OnBackPressed () => Console.WriteLine ("Heyzap: back pressed");
		public static void ShowMediationTestSuite () => Console.WriteLine ("Heyzap: mediation test suite shown");
	}
}
