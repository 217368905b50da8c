/*
 * Plays a sound by copying a SoundConfig's clip, volume and pan onto the AudioSource on the
 * manager's own object.
 */
using UnityEngine;

namespace Audio
{
	public class SoundsManagerBehaviour : MonoBehaviourSingleton<SoundsManagerBehaviour>
	{
		public void PlaySound (SoundConfig config)
		{
			var source = GetComponent<AudioSource> ();

			source.clip = config.clip;
			source.volume = config.volume;
			source.panStereo = config.pan;
			source.Play ();
		}
	}
}
