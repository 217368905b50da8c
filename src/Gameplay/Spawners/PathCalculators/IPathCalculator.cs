using UnityEngine;

namespace Gameplay.Spawners.PathCalculators
{
	public interface IPathCalculator
	{
		float distance { get; }

		/// <summary>
		/// In world space, meters from the path's start.
		/// </summary>
		Vector3 GetPositionByDistance (float meters);
	}
}
