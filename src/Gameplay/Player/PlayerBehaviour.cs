using UnityEngine;

namespace Gameplay.Player
{
	public class PlayerBehaviour : MonoBehaviourSingleton<PlayerBehaviour>
	{
		public bool isAlive = true;
		public Transform angryAnimalsDestination;

		/// <summary>
		/// Where the angry animals' paths end, in world space.
		/// </summary>
		public Vector3 angryAnimalsDestinationPosition {
			get { return angryAnimalsDestination.position; }
		}

		public void Die ()
		{
			isAlive = false;
		}
	}
}
