using UnityEngine;

namespace Gameplay
{
	public static class PoolExtensions
	{
		/// <summary>
		/// Returns the object to its pool by deactivating it; spawning activates it again.
		/// </summary>
		public static void Despawn (this GameObject gameObject)
		{
			gameObject.SetActive (false);
		}
	}
}
