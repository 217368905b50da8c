/*
 * Shows or hides the black background by activating or deactivating its object.
 */
using UnityEngine;

namespace GameUI
{
	public class BlackBackgroundControllerBehaviour : MonoBehaviourSingleton<BlackBackgroundControllerBehaviour>
	{
		public GameObject blackBackground;

		public void Show ()
		{
			blackBackground.SetActive (true);
		}

		public void Hide ()
		{
			blackBackground.SetActive (false);
		}
	}
}
