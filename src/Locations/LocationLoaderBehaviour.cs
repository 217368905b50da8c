using UnityEngine;

namespace Locations
{
	public class LocationLoaderBehaviour : MonoBehaviourSingleton<LocationLoaderBehaviour>
	{
		public GameObject[] locations;

		/// <summary>
		/// Activates one location at random and deactivates the others, then makes the player alive
		/// again for the new session.
		/// </summary>
		public void LoadRandomLocationAndInitialize ()
		{
			int chosen = Random.Range (0, locations.Length);

			for (int i = 0; i < locations.Length; i++) {
				locations [i].SetActive (i == chosen);
			}

			MonoBehaviourSingleton<Gameplay.Player.PlayerBehaviour>.get.isAlive = true;
		}
	}
}
