// Stand-in for the Unity engine's physics: bodies that move by their velocity and fall under
// gravity, axis-aligned box colliders, layers and raycasts. There are no collisions.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse
	}

	// Mass is 1, so an impulse adds its force straight to the velocity.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;

		public Vector3 position {
			get => transform.position;
			set => transform.position = value;
		}

		public void MovePosition (Vector3 position) => this.position = position;
		public void AddForce (Vector3 force, ForceMode mode) => velocity += force;

		internal void Step (float seconds)
		{
			if (!isKinematic) {
				velocity += Vector3.down * (useGravity ? 9.81f * seconds : 0);
				position += velocity * seconds;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// An axis-aligned box of the given size around the transform's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class LayerMask
	{
		static readonly string[] layerNames = { "Default", "Terrain" };

		public static int NameToLayer (string layerName) => Array.IndexOf (layerNames, layerName);

		public static int GetMask (params string[] names) => names.Sum (name => 1 << NameToLayer (name));
	}

	public static class Physics
	{
		// Hits the nearest enabled box of an active object on a layer in the mask.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.PositiveInfinity;
			foreach (var box in Engine.Live<BoxCollider> ()) {
				float enter = 0, exit = (layerMask & (1 << box.gameObject.layer)) != 0 && box.enabled ? maxDistance : -1;
				for (int axis = 0; axis < 3; axis++) {
					float low = (box.transform.position [axis] - box.size [axis] / 2 - origin [axis]) / direction [axis];
					float high = (box.transform.position [axis] + box.size [axis] / 2 - origin [axis]) / direction [axis];
					enter = Math.Max (enter, Math.Min (low, high));
					exit = Math.Min (exit, Math.Max (low, high));
				}
				if (enter <= exit && enter < nearest) {
					nearest = enter;
					hitInfo.point = origin + direction * enter;
				}
			}
			return nearest < float.PositiveInfinity;
		}
	}
}
