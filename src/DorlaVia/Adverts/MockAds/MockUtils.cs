/*
 * Builds a full-screen tint that swallows UI input: a screen-space overlay Canvas with a
 * GraphicRaycaster and a stretched Image child of the given colour. The caller owns the returned
 * root and destroys it to lift the block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorlaVia.Adverts.MockAds
{
	public static class MockUtils
	{
		public static GameObject ShowBlockingOverlay(Color backgroundColor)
		{
			// Create screen blocker
			var screenBlocker = new GameObject("ScreenBlocker", typeof(Canvas));
			screenBlocker.AddComponent<GraphicRaycaster>();
			var canvas = screenBlocker.GetComponent<Canvas>();
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;

			// Create Image with canvasGroup
			var overlayImg = new GameObject("Image", typeof(Image));
			overlayImg.transform.parent = screenBlocker.transform;
			var image = overlayImg.GetComponent<Image>();
			image.color = backgroundColor;
			var canvasGroup = overlayImg.AddComponent<CanvasGroup>();
			// This raycast-blocking image across the whole canvas keeps clicks from reaching UI
			// drawn beneath it.
			canvasGroup.blocksRaycasts = true;
			canvasGroup.interactable = true;

			// Full screen stretch
			var imgRect = overlayImg.GetComponent<RectTransform>();
			// Anchors at 0 and 1 with zero offsets stretch the image to the canvas edges.
			imgRect.anchorMin = Vector2.zero;
			imgRect.anchorMax = Vector2.one;
			imgRect.offsetMin = Vector2.zero;
			imgRect.offsetMax = Vector2.zero;
			return screenBlocker;
		}
	}
}
