/*
 * Writes the status text it is handed into its TMP text.
 */
using TMPro;
using UnityEngine;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketGame.UI.State
{
	public class StateViewTextBinder : StateViewBinder
	{
		[SerializeField] private TMP_Text _text;

		protected override void SetTextStatus(string text, PEventGameState status)
		{
			_text.text = text;
		}
	}
}
