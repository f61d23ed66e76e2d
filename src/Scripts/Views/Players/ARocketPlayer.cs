/*
 * Base for a player seat panel that reads its bet, pilot bet, currency and status from model
 * fields keyed by Index. It turns status changes into a local state, which is pushed to each
 * IPlayerStateSubscriber among its children and then to ApplyNewPlayerState. A Win status starts a
 * timed sequence that shows the payout and hands the balance count-up to PlayerBalance. While a
 * jackpot is shown, incoming statuses are held and restored afterwards. Bind is not called here:
 * subclasses call it once Index is set, and UnBind runs on destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Translation;
using org.ElvoMex.Tools;
using org.ElvoMex.Tools.Anims.AnimCore;
using RocketGame.Game;
using RocketGame.Tools;
using SolreTec;
using SolreTec.Common.Internal.Middleware;
using TMPro;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public abstract class ARocketPlayer : UI.State.ARocketStateBehaviour
	{
		[SerializeField]
		protected TMP_Text tBet;

		[SerializeField]
		protected TMP_Text tKf;

		[SerializeField]
		protected TMP_Text tWin;

		[SerializeField]
		protected PlayerBalance _playerBalance;

		[SerializeField]
		protected AxAnim _animBetBack;

		private EPilotPlayerStateType _pilotStatus;
		private EPilotPlayerStateType _cacheStatus;
		private bool _isCachingStatus = false;
		/// <summary>
		/// Filled in Awake, before the first SetState iterates it.
		/// </summary>
		private List<IPlayerStateSubscriber> _playerStateSubscribers;

		public virtual int Index { get; protected set; }
		/// <summary>
		/// These are read from the model on every access, so they follow Index changes.
		/// </summary>
		protected int Bet => Model.GetInt(CommonUtils.Field(Index, "Bet"));
		protected MwBet PilotBet => Model.Get<MwBet>(CommonUtils.Field(Index, "PilotBet"));
		protected string Currency => Model.GetString(CommonUtils.Field(Index, "Currency"));

		public ARocketPlayer()
		{
			AddAwake(AwakeThis);
			AddStart(StartThis);
			AddDestroy(UnBind);
		}

		private void AwakeThis()
		{
			// Includes inactive children so hidden subscribers still receive each state.
			_playerStateSubscribers = GetComponentsInChildren<IPlayerStateSubscriber>(true).ToList();
			OnPlayerStatusChanged();
		}

		protected virtual void StartThis()
		{
			OnBetChanged();
			AutoBind(nameof(OnFormatRefresh), OnFormatRefresh);
		}

		protected virtual void Bind()
		{
			Model.EventManager.Bind(Constants.OnChanged(CommonUtils.Field(Index, "Status")), OnPlayerStatusChanged);
			Model.EventManager.Bind(Constants.OnChanged(CommonUtils.Field(Index, "PilotBet")), OnPilotBetChanged);
			Model.EventManager.Bind(Constants.OnChanged(CommonUtils.Field(Index, "Bet")), OnBetChanged);
			Model.EventManager.Bind<bool>(Constants.OnChanged(CommonUtils.Field(Index, "JackpotShow")),
				OnJackpotShowChanged);
			Model.EventManager.Bind(CommonUtils.Field(Index, "OnBetAnim"), OnBetAnim);
			Model.EventManager.Bind(CommonUtils.Event(Index, "BalanceUpAnim"), OnBalanceUpAnim);
		}

		protected virtual void UnBind()
		{
			Model.EventManager.UnBind(Constants.OnChanged(CommonUtils.Field(Index, "Status")), OnPlayerStatusChanged);
			Model.EventManager.UnBind(Constants.OnChanged(CommonUtils.Field(Index, "PilotBet")), OnPilotBetChanged);
			Model.EventManager.UnBind(Constants.OnChanged(CommonUtils.Field(Index, "Bet")), OnBetChanged);
			Model.EventManager.UnBind<bool>(Constants.OnChanged(CommonUtils.Field(Index, "JackpotShow")),
				OnJackpotShowChanged);
			Model.EventManager.UnBind(CommonUtils.Field(Index, "OnBetAnim"), OnBetAnim);
			Model.EventManager.UnBind(CommonUtils.Event(Index, "BalanceUpAnim"), OnBalanceUpAnim);
		}

		private void OnBalanceUpAnim()
		{
			var status = _pilotStatus;
			// In win and jackpot states the win sequence drives the balance counter itself, so the
			// generic balance-up animation is skipped.
			if (status == EPilotPlayerStateType.Win ||
			    status == EPilotPlayerStateType.WinInfo ||
			    status == EPilotPlayerStateType.Jp)
				return;
			_playerBalance.OnBalanceUpAnim();
		}

		protected virtual void ApplyNewPlayerState(EPilotPlayerStateType playerState)
		{
		}

		protected virtual void ShowWinAnim()
		{
			var pilotBet = PilotBet;
			// Only a bet in Win status can be shown. Anything else, null included, falls back to
			// Ready and logs.
			if (pilotBet is not {Status: MwBetStatus.Win})
			{
				SetState(EPilotPlayerStateType.Ready);
				Log.Error(
					$"Player {Index} win event fail. NULL={pilotBet == null}, Status={pilotBet?.Status}");
				return;
			}

			Model.EventManager.Invoke("OnSoundManagerPlay", "you_win");
			SetState(EPilotPlayerStateType.Win);
			// Holds the balance text at its old value until AnimCounterBalance counts up and
			// releases the block.
			_playerBalance.SetLocalBalanceBlock(true);

			tKf.text = Text.Get("app.values.format.kf", new TextFormatValue(pilotBet.Kf));
			tWin.text = GameUtils.GetFormattedValueString(pilotBet.Win, Currency);

			var timeTextAnim = RocketCfg.GetTimeCounterFromValue(pilotBet.Win);
			// StartWinAnim runs at 0.25 s and WinInfo is written to the model at 1.25 s, returning
			// through OnPlayerStatusChanged as SetState. The balance counter starts at 2.75 s and
			// EndWinAnim runs at 2.75 s plus the counter time.
			Path = CPath.Create()
				.Wait(0.25f)
				.Action(StartWinAnim)
				.Wait(1f)
				.Action(() => { Model.Set(CommonUtils.Field(Index, "Status"), EPilotPlayerStateType.WinInfo); })
				.Wait(1.5f)
				.Action(() => { _playerBalance.AnimCounterBalance(timeTextAnim); })
				.Wait(timeTextAnim)
				.Action(EndWinAnim);
		}

		protected virtual void StartWinAnim()
		{
		}

		protected virtual void EndWinAnim()
		{
		}

		protected void SetState(EPilotPlayerStateType playerState, bool hard = false)
		{
			// hard re-broadcasts an unchanged state to subscribers and ApplyNewPlayerState.
			if (_pilotStatus == playerState && !hard)
				return;
			_pilotStatus = playerState;
			_playerStateSubscribers.ForEach(p => { p.SetState(_pilotStatus); });
			ApplyNewPlayerState(playerState);
		}

		protected override void SetBetStatus()
		{
		}

		protected override void SetPlayStatus()
		{
		}

		protected override void SetLoseStatus()
		{
		}

		private void OnPlayerStatusChanged()
		{
			var status = Model.Get(CommonUtils.Field(Index, "Status"), EPilotPlayerStateType.Empty);

			// While a jackpot is shown only the latest status is kept; OnJackpotShowChanged
			// applies it when the jackpot hides.
			if (_isCachingStatus)
			{
				_cacheStatus = status;
				return;
			}

			switch (status)
			{
				case EPilotPlayerStateType.Ready:
					// Ready is forced so subscribers refresh even if the seat is already Ready.
					SetState(status, true);
					break;
				case EPilotPlayerStateType.Win:
					// ShowWinAnim sets Win itself, so a repeated Win status doesn't replay the
					// sequence.
					if (_pilotStatus != EPilotPlayerStateType.Win)
						ShowWinAnim();
					break;
				default:
					SetState(status);
					break;
			}
		}

		private void OnPilotBetChanged()
		{
			if (PilotBet != null)
				Log.Info($"player {Index} BET={PilotBet}");
		}

		private void OnJackpotShowChanged(bool show)
		{
			// Set before the state change so statuses arriving during the jackpot go to
			// _cacheStatus.
			_isCachingStatus = show;
			if (show)
			{
				_cacheStatus = _pilotStatus;
				SetState(EPilotPlayerStateType.Jp);
			}
			else
			{
				// Restores the latest cached status through SetState, so a cached Win is applied
				// as a plain state without ShowWinAnim.
				SetState(_cacheStatus);
			}
		}

		private void OnBetChanged()
		{
			tBet.text = GameUtils.GetFormattedValueString(Bet, Currency);
		}

		private void OnFormatRefresh()
		{
			Model.Refresh(CommonUtils.Field(Index, "BetIndex"));
		}

		private void OnBetAnim()
		{
			_animBetBack.Play();
		}
	}
}
