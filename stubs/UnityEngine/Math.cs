// Stand-in for the Unity engine's math types: Vector2, Vector3, Color, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3 (0, 0, 0), up = new Vector3 (0, 1, 0), down = new Vector3 (0, -1, 0);

		/// <summary>
		/// Any axis other than 0 or 1 reads z here, where Unity throws IndexOutOfRangeException for
		/// an index outside 0 to 2.
		/// </summary>
		public float this [int axis] => axis == 0 ? x : axis == 1 ? y : z;
		public float magnitude => MathF.Sqrt (Dot (this, this));
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		// In degrees; 90 for a zero vector.
		public static float Angle (Vector3 from, Vector3 to) => MathF.Acos (Math.Clamp (Dot (from.normalized, to.normalized), -1f, 1f)) * 180f / MathF.PI;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Clamp01 (float value) => Math.Clamp (value, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// Never reaches 1 or max here, unlike Unity, whose float value and Range include both
		/// ends.
		/// </summary>
		public static float value => (float)random.NextDouble ();
		public static float Range (float min, float max) => min + (max - min) * value;

		// max is exclusive for whole numbers.
		public static int Range (int min, int max) => random.Next (min, max);
	}
}
