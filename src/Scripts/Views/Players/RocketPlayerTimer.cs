using System;
using System.Collections.Generic;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class RocketPlayerTimer : MonoBehaviour
	{
		[Serializable]
		private class TimerSkin
		{
			public EPilotPlayerStateType State;
			public GameObject Skin;
		}

		[SerializeField] private List<TimerSkin> _skins;

		public void SetSkin(EPilotPlayerStateType state)
		{
			// Only skins whose State matches stay active, and a state with no entry hides them
			// all. A null Skin throws.
			foreach (var skin in _skins)
				skin.Skin.SetActive(skin.State == state);
		}
	}
}
