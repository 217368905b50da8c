// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. It keeps the scene in memory and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HideInInspectorAttribute : Attribute
	{
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aIsNull = (object)a == null || a.destroyed, bIsNull = (object)b == null || b.destroyed;
			return aIsNull || bIsNull ? aIsNull == bIsNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// Marks the object and everything under it destroyed at once, where Unity waits until the
		/// end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			foreach (var component in Engine.components) {
				if (obj is GameObject && component.gameObject.IsUnder ((GameObject)obj)) {
					component.destroyed = component.gameObject.destroyed = true;
				}
			}
			obj.destroyed = true;
		}

		public static T FindObjectOfType<T> () where T : Component => Engine.Live<T> ().Find (component => true);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Activating wakes the behaviours below at once, as for objects that start inactive.
		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value) {
				Engine.Awake (this);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T () { gameObject = this };
			components.Add (component);
			Engine.components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class => components.Find (component => component is T && !component.destroyed) as T;

		public static GameObject Find (string name) => Engine.Live<Transform> ().Find (transform => transform.gameObject.name == name)?.gameObject;

		internal bool IsUnder (GameObject root) => ReferenceEquals (this, root) || (transform.parent != null && transform.parent.gameObject.IsUnder (root));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it calls nothing, unlike Unity, where enabling and
		/// disabling run OnEnable and OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	// Position is in world space, eulerAngles in degrees; roll is not kept.
	public class Transform : Component
	{
		const float DEGREES = MathF.PI / 180;
		public Vector3 position;
		public Vector3 eulerAngles;
		/// <summary>
		/// Setting or moving the parent leaves position unchanged, unlike Unity, where a child
		/// moves with its parent.
		/// </summary>
		public Transform parent;

		public Vector3 forward {
			get {
				float pitch = eulerAngles.x * DEGREES, yaw = eulerAngles.y * DEGREES;
				return new Vector3 (MathF.Cos (pitch) * MathF.Sin (yaw), -MathF.Sin (pitch), MathF.Cos (pitch) * MathF.Cos (yaw));
			}
		}

		public Vector3 right => new Vector3 (MathF.Cos (eulerAngles.y * DEGREES), 0, -MathF.Sin (eulerAngles.y * DEGREES));

		public void LookAt (Vector3 point, Vector3 up)
		{
			var direction = (point - position).normalized;
			if (direction.magnitude > 0) {
				eulerAngles = new Vector3 (-MathF.Asin (direction.y) / DEGREES, MathF.Atan2 (direction.x, direction.z) / DEGREES, 0);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
