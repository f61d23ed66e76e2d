/*
 * Shows a money value in a TMP text and animates it. SetTextAnim replaces the main Path with a
 * linear count from the last shown value, after a delay, ending on the exact value. SetHardText
 * cancels that count and shows the value at once. Color and scale flashes run on their own paths,
 * each restarting its previous one.
 */
using org.ElvoMex.Core.Path;
using org.ElvoMex.Tools;
using TMPro;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class RocketTextAnimCounterMP : MonoBehaviourTool
	{
		[SerializeField] private TMP_Text _text;
		[SerializeField] private Color _animColor = Color.white;

		private long _value;
		private string _currency;
		private Color _textColor;
		private CPath _colorPath;
		private CPath _scalePath;

		public void SetHardText(long value)
		{
			Path = null;
			ShowValue(value);
		}

		public void SetTextAnim(float time, long value, string currency, float delay = 0f)
		{
			_currency = currency ?? _currency;
			Path = CPath.Create()
				.Wait(delay)
				.EasingLinear(time, _value, value, f => ShowValue((long)f))
				.Action(() => ShowValue(value));
		}

		public void ColorAnim(float time)
		{
			// The resting color is captured only when no flash is running, so a flash restarted
			// midway fades back to the original color.
			if (_colorPath is not { IsPlaying: true })
				_textColor = _text.color;
			_colorPath?.StopPath();
			_colorPath = CreateNewPath().EasingLinear(time, 0f, 1f, f => _text.color = Color.Lerp(_animColor, _textColor, f));
		}

		public void ScaleAnim(float timeUp, float timeStay, float timeDown, float scale)
		{
			_scalePath?.StopPath();
			_scalePath = CreateNewPath()
				.EasingLinear(timeUp, 1f, scale, SetScale)
				.Wait(timeStay)
				.EasingLinear(timeDown, scale, 1f, SetScale);
		}

		private void SetScale(float scale)
		{
			transform.localScale = new Vector3(scale, scale, scale);
		}

		private void ShowValue(long value)
		{
			_value = value;
			_text.text = GameUtils.GetFormattedValueString(value, _currency);
		}
	}
}
