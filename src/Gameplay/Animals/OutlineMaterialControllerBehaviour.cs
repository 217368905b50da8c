/*
 * Sets the outline colour and width on this object's renderer material, using the _OutlineColor
 * and _Outline shader properties.
 */
using UnityEngine;

namespace Gameplay.Animals
{
	public class OutlineMaterialControllerBehaviour : MonoBehaviour
	{
		public void SetOutline (Color color, float width)
		{
			Renderer renderer = GetComponent<Renderer> ();
			renderer.material.SetColor ("_OutlineColor", color);
			renderer.material.SetFloat ("_Outline", width);
		}
	}
}
