/*
 * Base for a balance readout whose value, currency and outer block flag come from subclasses.
 * _balance tracks the latest value. _balanceDisplayed and the stats callback follow it only when
 * the text isn't blocked. AnimCounterBalance then counts the display from the displayed value up
 * to the latest one, lifts the local block and reports the new balance. The block is the OR of the
 * subclass flag and a local flag set during win and balance-up animations.
 */
using System;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Tools;
using org.ElvoMex.Tools.Anims.AnimCore;
using RocketGame.Tools;
using SolreTec;
using SolreTec.Common.Device;
using SolreTec.Common.Tools.Indexing;
using TMPro;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public abstract class PlayerBalance : Binder
	{
		[SerializeField]
		protected TextMPCacheSetter _tBalance;
		[SerializeField]
		protected RocketTextAnimCounterMP _tBalanceAnim;
		[SerializeField]
		protected AxAnim _animBalanceBack;

		private long _balance;
		private bool _localBalanceUpdateBlock;
		private long _balanceDisplayed;

		protected abstract string Currency { get; }
		protected abstract long Balance { get; }
		protected abstract bool OuterBalanceUpdateBlock { get; }

		private bool BalanceUpdateBlock => OuterBalanceUpdateBlock || _localBalanceUpdateBlock;

		protected override void BindOnStart()
		{
			base.BindOnStart();
			AutoBind("OnFormatRefresh", OnBalanceChanged);
			OnBalanceChanged();
		}

		protected void OnBalanceChanged()
		{
			var balance = Balance;
			_balance = balance;
			// While blocked, the displayed and reported balance stay put so the counter animation
			// can start from them.
			if (!_tBalance.BlockSetText)
			{
				_balanceDisplayed = balance;
				SendStatsChangeBalance(balance);
			}
			// Negative balances display as zero, and zero or below is dimmed to 80% alpha.
			_tBalance.SetText(GameUtils.GetFormattedValueString(Math.Max(0L, balance), Currency));
			_tBalance.SetColor(balance > 0 ? Color.white : Color.white.SetA(0.8f));
		}

		protected void OnBalanceUpdateBlock()
		{
			_tBalance.BlockSetText = BalanceUpdateBlock;
		}

		public void SetLocalBalanceBlock(bool block)
		{
			_localBalanceUpdateBlock = block;
			OnBalanceUpdateBlock();
		}

		public void AnimCounterBalance(float timeTextAnim)
		{
			if (_animBalanceBack != null)
				_animBalanceBack.Play();
				
			_tBalanceAnim.SetHardText(_balanceDisplayed);
			_tBalanceAnim.SetTextAnim(timeTextAnim, Math.Max(0L, _balance), Currency);
			_tBalanceAnim.ColorAnim(timeTextAnim);
			_tBalanceAnim.ScaleAnim(timeTextAnim * 0.2f, timeTextAnim * 0.2f, timeTextAnim * 0.6f, 1.1f);

			// When the count ends, the display is marked current, the local block lifts and the
			// final balance is reported.
			Path = CPath.Create().Wait(timeTextAnim).Action(() =>
			{
				_balanceDisplayed = _balance;
				SetLocalBalanceBlock(false);
				SendStatsChangeBalance(_balance);
			});
		}

		public void OnBalanceUpAnim()
		{
			var timeTextAnim = 0.5f;
			// Sets the local block before counting, as the win sequence does.
			SetLocalBalanceBlock(true);
			AnimCounterBalance(timeTextAnim);
		}
		protected virtual void SendStatsChangeBalance(long newBalance) { }

		protected virtual void Bind() { }

		protected virtual void UnBind() { }
	}
}
