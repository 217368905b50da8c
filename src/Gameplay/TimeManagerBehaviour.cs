using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Sets Time.timeScale each frame from the multiplier of highest priority, blended by its replace
	/// power, or to 1 when none runs. Multipliers advance in real time.
	/// </summary>
	public class TimeManagerBehaviour : MonoBehaviourSingleton<TimeManagerBehaviour>
	{
		[Serializable]
		public class TimeScaleMultiplierInfo
		{
			public float timeScale;
			public float easeInDuration;
			public float stayDuration;
			public float easeOutDuration;

			[HideInInspector]
			public int priority;
			internal float secondsElapsed;

			/// <summary>
			/// Rises from 0 to 1 over the ease-in, stays at 1, then falls back to 0 over the ease-out.
			/// </summary>
			public float currentReplacePower {
				get {
					if (secondsElapsed < easeInDuration) {
						return secondsElapsed / easeInDuration;
					}
					float secondsIntoEaseOut = secondsElapsed - easeInDuration - stayDuration;
					return secondsIntoEaseOut <= 0 ? 1 : Mathf.Clamp01 (1 - secondsIntoEaseOut / easeOutDuration);
				}
			}

			/// <summary>
			/// A fresh copy with the base parameters only: no priority, not started.
			/// </summary>
			public TimeScaleMultiplierInfo ShallowCopyWithBaseParameters ()
			{
				var copy = (TimeScaleMultiplierInfo)MemberwiseClone ();
				copy.priority = 0;
				copy.secondsElapsed = 0;
				return copy;
			}

			/// <summary>
			/// Moves into the ease-out at the point where the power is the current one.
			/// </summary>
			public void RewindToEaseOut ()
			{
				secondsElapsed = easeInDuration + stayDuration + (1 - currentReplacePower) * easeOutDuration;
			}
		}

		readonly List<TimeScaleMultiplierInfo> multipliers = new List<TimeScaleMultiplierInfo> ();

		public void AddTimeScaleMultiplier (TimeScaleMultiplierInfo info)
		{
			multipliers.Add (info);
		}

		void Update ()
		{
			foreach (var multiplier in multipliers) {
				multiplier.secondsElapsed += Time.unscaledDeltaTime;
			}
			multipliers.RemoveAll (multiplier => multiplier.secondsElapsed >= multiplier.easeInDuration + multiplier.stayDuration + multiplier.easeOutDuration);

			TimeScaleMultiplierInfo strongest = null;
			foreach (var multiplier in multipliers) {
				if (strongest == null || multiplier.priority > strongest.priority) {
					strongest = multiplier;
				}
			}

			Time.timeScale = strongest == null ? 1f : Mathf.Lerp (1f, strongest.timeScale, strongest.currentReplacePower);
		}
	}
}
