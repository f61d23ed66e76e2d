/*
 * Sizes and shows a seat's side borders and end glows from the player count and the seat's
 * position.
 */
using System;
using UnityEngine;

namespace RocketGame.UI.Players
{
	[Serializable]
	public class RocketPlayerBorders
	{
		[SerializeField] 
		private float _borderNormalSize = 12.2f;
		[SerializeField]
		private GameObject _glowLeft;
		[SerializeField]
		private GameObject _glowRight;

		[SerializeField]
		private RectTransform _borderLeft;
		[SerializeField]
		private RectTransform _borderRight;

		public void SetBorderSettings(int playersAll, int indexThis)
		{
			var isFirst = indexThis == 0;
			var isLast = indexThis == playersAll - 1;
			// With five or more seats the outer edges lose their glow and border, and widths
			// shrink: 8 players give 12.2 * 5/8 = 7.625, while up to five keep 12.2.
			var isShrink = playersAll >= 5;
			
			// size = baseSize * 5/x
			var size = _borderNormalSize * (5f / Mathf.Max(5f, playersAll));

			_glowLeft.SetActive(isFirst && !isShrink);
			_glowRight.SetActive(isLast && !isShrink);

			// A border is hidden only on an outer edge, and only when shrinking.
			_borderLeft.gameObject.SetActive(!isShrink || !isFirst);
			_borderRight.gameObject.SetActive(!isShrink || !isLast);
			
			_borderLeft.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
			_borderRight.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
		}
	}
}
