/*
 * Shows the amount a player would take at the current multiplier, only while the seat's state is
 * Play and a pilot bet exists. It recomputes on MainKfView changes published by MainKf, on state
 * pushes from ARocketPlayer and on seat changes from the device.
 */
using System;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Translation;
using org.ElvoMex.Tools;
using RocketGame.Game;
using RocketGame.PilotCommon.UI;
using SolreTec;
using SolreTec.Common.Device;
using SolreTec.Common.Internal.Middleware;
using SolreTec.Common.Tools.Indexing;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class RocketGrab : MonoBehaviourTool, IPlayerStateSubscriber, IPlayerDeviceSubscriber
	{
		[SerializeField]
		private TextAutoSizer _textAutoSizer;
		
		private int _index = 0;
		private EPilotPlayerStateType _stateCurrent;
		private MwBet PilotBet => Model.Get<MwBet>(CommonUtils.Field(_index, "PilotBet"));

		public RocketGrab()
		{
			AddEnable(OnEnableThis);
			AddDisable(OnDisableThis);
		}

		private void OnEnableThis()
		{
			Model.EventManager.Bind(Constants.OnChanged("MainKfView"), RefreshThis);
			Model.EventManager.Bind(Constants.OnChanged("PlayersCountActive"), RefreshInNextFrame);
			RefreshThis();
		}
		
		private void OnDisableThis()
		{
			Model.EventManager.UnBind(Constants.OnChanged("MainKfView"), RefreshThis);
			Model.EventManager.UnBind(Constants.OnChanged("PlayersCountActive"), RefreshInNextFrame);
		}

		private void RefreshThis()
		{
			if (_stateCurrent != EPilotPlayerStateType.Play || PilotBet == null) return;
			var asKf = Math.Max(100L, Model.GetLong("MainKfView", 100L));
			// MainKfView is in hundredths and floored at 100: bet 500 at 250 gives 1250.
			var grab = GameUtils.FormatValue((PilotBet.Bet * asKf) / 100);
			// Monospace width is 0.66 of the sizer's preferred size, matching MainKf's default
			// _mSpaceRate.
			_textAutoSizer.SetText(Text.Get("app.game.grab", GameUtils.FormatMonospace(grab, (int)(_textAutoSizer.PreferredSize * 0.66f))));
		}

		private void RefreshInNextFrame()
		{
			// Runs RefreshThis from a new Path rather than inside the PlayersCountActive
			// notification.
			Path = CPath.Create().Action(RefreshThis);
		}

		public void SetState(EPilotPlayerStateType state)
		{
			_stateCurrent = state;
			RefreshThis();
		}

		public void PlayerDeviceUpdate(APlayerDevice device)
		{
			// A null device leaves the index at -1.
			_index = device?.PlayerIndex ?? -1;
			RefreshThis();
		}
	}
}
