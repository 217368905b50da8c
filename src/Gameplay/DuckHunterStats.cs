/*
 * Keeps a lasting count in PlayerPrefs, starting from 0 when none is stored and adding one for
 * each call.
 */
using UnityEngine;

namespace Gameplay
{
	public class DuckHunterStats : MonoBehaviourSingleton<DuckHunterStats>
	{
		const string PLAYER_PREFS_SEE_OTHER_GAMES_CLICKS = "seeOtherGamesClicks";

		public void SeeOtherGamesClicked ()
		{
			PlayerPrefs.SetInt (PLAYER_PREFS_SEE_OTHER_GAMES_CLICKS, PlayerPrefs.GetInt (PLAYER_PREFS_SEE_OTHER_GAMES_CLICKS, 0) + 1);
		}
	}
}
