using System;
using UnityEngine;

namespace Audio
{
	[Serializable]
	public class SoundConfig
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pan;

		/// <summary>
		/// 1 at the listener (the main camera), falling linearly to 0 at maxDistance and beyond.
		/// </summary>
		public void CalculateVolumeFromDistanceLinear (Vector3 position, float maxDistance)
		{
			volume = Mathf.Clamp01 (1f - Vector3.Distance (position, Camera.main.transform.position) / maxDistance);
		}

		/// <summary>
		/// -1 left of the camera, 1 right of it, 0 straight ahead or behind.
		/// </summary>
		public void CalculatePanStereoFromPosition (Vector3 position)
		{
			var listener = Camera.main.transform;

			pan = Vector3.Dot ((position - listener.position).normalized, listener.right);
		}
	}
}
