using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Spawners.PathCalculators
{
	/// <summary>
	/// A smooth path through pathPoints, one cubic Bezier curve between each two points. The curves
	/// are sampled and measured, so a position is found by the distance travelled.
	/// </summary>
	public class BezierPathCalculator : MonoBehaviour, IPathCalculator
	{
		const int SAMPLES_PER_CURVE = 20;

		[Serializable]
		public class PathPoint
		{
			/// <summary>
			/// Relative to the path's transform.
			/// </summary>
			public Vector3 position;
		}

		public List<PathPoint> pathPoints = new List<PathPoint> ();

		readonly List<Vector3> samples = new List<Vector3> ();
		readonly List<float> distancesAtSamples = new List<float> ();

		public float distance { get; private set; }

		void Awake ()
		{
			RecalculateCurves ();
		}

		/// <summary>
		/// Each curve's control points follow the direction from the point before to the point
		/// after, so neighbouring curves meet without a corner.
		/// </summary>
		public void RecalculateCurves ()
		{
			samples.Clear ();
			distancesAtSamples.Clear ();
			samples.Add (PointAt (0));
			distancesAtSamples.Add (0);

			for (int i = 0; i + 1 < pathPoints.Count; i++) {
				Vector3 start = PointAt (i);
				Vector3 end = PointAt (i + 1);
				Vector3 startControl = start + (end - PointAt (i - 1)) / 6f;
				Vector3 endControl = end - (PointAt (i + 2) - start) / 6f;

				for (int step = 1; step <= SAMPLES_PER_CURVE; step++) {
					float t = step / (float)SAMPLES_PER_CURVE, u = 1 - t;
					Vector3 sample = u * u * u * start + 3 * u * u * t * startControl + 3 * u * t * t * endControl + t * t * t * end;

					distancesAtSamples.Add (distancesAtSamples [samples.Count - 1] + Vector3.Distance (samples [samples.Count - 1], sample));
					samples.Add (sample);
				}
			}

			distance = distancesAtSamples [samples.Count - 1];
		}

		Vector3 PointAt (int index)
		{
			return pathPoints [Math.Clamp (index, 0, pathPoints.Count - 1)].position;
		}

		/// <summary>
		/// Distances beyond either end give that end.
		/// </summary>
		public Vector3 GetPositionByDistance (float meters)
		{
			int i = 1;
			while (i < samples.Count - 1 && distancesAtSamples [i] < meters) {
				i++;
			}

			float length = distancesAtSamples [i] - distancesAtSamples [i - 1];
			float along = length > 0 ? Mathf.Clamp01 ((meters - distancesAtSamples [i - 1]) / length) : 1;

			return transform.position + samples [i - 1] + (samples [i] - samples [i - 1]) * along;
		}
	}
}
