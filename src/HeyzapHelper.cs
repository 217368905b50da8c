using Heyzap;

public static class HeyzapHelper
{
	public static void Initialize ()
	{
		HeyzapAds.Start ();
	}

	/// <summary>
	/// Shows an interstitial tagged with the state, only when one is ready.
	/// </summary>
	public static void TryToShowAdOnState (string state)
	{
		if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show (state);
		}
	}
}
