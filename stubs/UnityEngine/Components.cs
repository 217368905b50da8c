// Stand-in for the Unity engine's camera, animator, renderer and material, audio and particles:
// each keeps what was set or played, and draws and sounds nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Gives any camera here, whatever its tag, whereas Unity gives the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera> ();
	}

	public class Animator : Behaviour
	{
		public readonly HashSet<string> triggers = new HashSet<string> ();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		/// <summary>
		/// Triggers stay set until ResetTrigger here, whereas Unity's transitions consume them.
		/// </summary>
		public void SetTrigger (string name) => triggers.Add (name);
		public void ResetTrigger (string name) => triggers.Remove (name);
		public void SetFloat (string name, float value) => floats [name] = value;
	}

	public class Material : Object
	{
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetColor (string name, Color value) => colors [name] = value;
		public void SetFloat (string name, float value) => floats [name] = value;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, panStereo;
		public bool isPlaying;

		public void Play () => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play () => isPlaying = true;
	}
}
