/*
 * Gives each instance a random material from the list when it awakes; it does nothing if there is
 * no renderer or the list is empty.
 */
using UnityEngine;

namespace Gameplay.Animals
{
	public class RandomMaterialBehaviour : MonoBehaviour
	{
		public Material[] materialsToChooseFrom;

		void Awake ()
		{
			Renderer renderer = GetComponent<Renderer>();
			
			if (renderer != null && materialsToChooseFrom.Length > 0) {
				renderer.material = materialsToChooseFrom [UnityEngine.Random.Range (0, materialsToChooseFrom.Length)];
			}
		}
	}
}
