/*
 * Sets a TMP text and shrinks the font in proportion once the visible characters, tags stripped,
 * exceed the limit: 24 characters with limit 12 and size 40 give 20.
 */
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

namespace RocketGame.PilotCommon.UI
{
	public class TextAutoSizer : MonoBehaviour
	{
		[SerializeField] private TMP_Text _text;
		[SerializeField] private float _preferredSize = 40f;
		[SerializeField] private int _maxChars = 12;

		public float PreferredSize => _preferredSize;

		public void SetText(string text)
		{
			_text.text = text;
			var visibleChars = Regex.Replace(text, "<[^>]*>", "").Length;
			_text.fontSize = visibleChars > _maxChars ? _preferredSize * _maxChars / visibleChars : _preferredSize;
		}
	}
}
