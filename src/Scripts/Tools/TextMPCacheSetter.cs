/*
 * Keeps the latest text and color for a TMP text and writes them only while unblocked. Unblocking
 * writes what arrived during the block, and values never set are left alone.
 */
using TMPro;
using UnityEngine;

namespace RocketGame.Tools
{
	public class TextMPCacheSetter : MonoBehaviour
	{
		[SerializeField] private TMP_Text _text;

		private string _cachedText;
		private Color? _cachedColor;
		private bool _blockSetText;

		public bool BlockSetText
		{
			get => _blockSetText;
			set
			{
				_blockSetText = value;
				if (!value)
					Apply();
			}
		}

		public void SetText(string text)
		{
			_cachedText = text;
			if (!_blockSetText)
				Apply();
		}

		public void SetColor(Color color)
		{
			_cachedColor = color;
			if (!_blockSetText)
				Apply();
		}

		private void Apply()
		{
			if (_cachedText != null)
				_text.text = _cachedText;
			if (_cachedColor.HasValue)
				_text.color = _cachedColor.Value;
		}
	}
}
