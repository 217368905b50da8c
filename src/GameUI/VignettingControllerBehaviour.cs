/*
 * Recolours or refades every vignette image together, always using the first image as the source
 * of the part that is kept.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class VignettingControllerBehaviour : MonoBehaviourSingleton<VignettingControllerBehaviour>
	{
		public const float OPACITY_NORMAL = 0.6f;
		public Image[] vignetteImages;

		/// <summary>
		/// The first image must exist, since both setters read vignetteImages[0].
		/// </summary>
		void Awake ()
		{
			SetOpacity(OPACITY_NORMAL);
		}

		public void SetColor (Color color)
		{
			// Only RGB changes; the alpha is taken from the first image. SetOpacity does the
			// reverse and keeps the first image's RGB.
			Color newColor = new Color (color.r, color.g, color.b, vignetteImages [0].color.a);

			foreach (var image in vignetteImages) {
				image.color = newColor;
			}
		}

		public void SetOpacity (float value)
		{
			Color color = vignetteImages [0].color;

			Color newColor = new Color (color.r, color.g, color.b, value);

			foreach (var image in vignetteImages) {
				image.color = newColor;
			}
		}
	}
}
