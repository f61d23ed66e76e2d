/*
 * Drives the central multiplier readout of a round. Values are in hundredths with 100 as the
 * floor, since RocketGrab pays Bet * value / 100, and every change is published to the model as
 * MainKfView. In normal play each new server KfValue is eased toward over the tick time. When
 * hyper speed switches on, a per-frame turbo curve takes over and races to the state's KfValue so
 * it lands as the state's remaining time runs out. Bet status resets the readout and lose status
 * snaps it to the final value.
 */
using System;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Core.Translation;
using org.ElvoMex.Tools.Anims.AnimCore;
using RocketGame.Tools;
using SolreTec.Common.Internal.Middleware;
using ZalmeNo.Internal.Proto.Stellar;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RocketGame.UI.State
{
	public class MainKf : ARocketStateBehaviour
	{
		[SerializeField] private TMP_Text _tbKf;

		[SerializeField] private AxAnim _changePosWithStatus;
		[SerializeField] private AxAnim _openKf;
		[SerializeField] private AxAnim _kfBackAnim;
		
		[SerializeField]
		private float _mSpaceRate = 0.66f;
		private float _tickTime = 0.1f;
		private long _currentTargetValue = 100;
		private bool _posChanged = false;
		private long _currentValue = 100;
		private bool _turbo;
		private float _turboStartTime;
		private float _turboCurrentTime;
		private float _turboEndTime;
		private long _turboTargetKf;
		private float _turboRate;

		private long CurrentValue
		{
			get => _currentValue;
			set
			{
				_currentValue = value;
				// Every write is mirrored to the model key MainKfView, whose change event
				// RocketGrab listens to.
				Model.Set("MainKfView", value);
			}
		}

		public MainKf()
		{
			AddAwake(AwakeThis);
			AddStart(StartInit);
			AddEnable(EnableThis);
			AddUpdate(UpdateThis);
		}

		protected void StartInit()
		{
			SetTextKf("");
			// Set to zero rather than the initial 100 so the first TickIntervals call is never
			// skipped, even when its target is 100.
			_currentTargetValue = 0;
			AutoBind(nameof(OnTickTimeChanged), OnTickTimeChanged);
			AutoBind(nameof(OnHyperSpeedStateChanged), OnHyperSpeedStateChanged);
			AutoBind(nameof(OnNeedMainKfOffsetChanged), OnNeedMainKfOffsetChanged);
		}

		private void AwakeThis()
		{
			_changePosWithStatus.ResetThis();
		}

		private void EnableThis()
		{
			// Checks the offset flag on each enable, so a flag set before enabling still moves the
			// readout.
			OnNeedMainKfOffsetChanged();
		}

		private void UpdateThis()
		{
			if (_turbo)
			{
				// Path is cleared every frame so no easing from TickIntervals stays assigned while
				// the turbo curve drives the value.
				Path = null;
				// Elapsed time is stretched by _turboRate. With currentKfTime 2000 ms, rate 2 and
				// 3 s elapsed, CalcKf sees 2 + 6 = 8 s and yields 260.
				var time = _turboCurrentTime + (Time.time - _turboCurrentTime) * _turboRate;

				var kf = Math.Max((long)CalcKf(time, _turboStartTime), 100);
				// Clamps at the target and ends turbo, so the value never passes the server's
				// KfValue.
				if (kf >= _turboTargetKf)
				{
					_turbo = false;
					kf = _turboTargetKf;
				}

				CurrentValue = kf;
				SetTextKf(Text.Get("app.values.format.kf", new TextFormatValue(CurrentValue)));
			}
		}

		private void OnNeedMainKfOffsetChanged()
		{
			// The offset animation plays once per round; SetBetStatus clears _posChanged.
			if (_posChanged) return;
			var needOffset = Model.GetBool("NeedMainKfOffset");
			if (needOffset)
			{
				_posChanged = true;
				_changePosWithStatus.Play();
			}
		}

		public void OnTickTimeChanged()
		{
			// TickTime is in milliseconds; the default 200 gives a 0.2 s easing.
			_tickTime = Model.GetLong("TickTime", 200L) / 1000f;
		}

		protected override void ApplyState(MwGameState state)
		{
			base.ApplyState(state);
			Model.Set("IsPlayState", state.Status == PEventGameState.Play);
			// Easing runs only for non-turbo play states; turbo leaves the value to UpdateThis.
			if (state.Status == PEventGameState.Play && !state.IsTurbo)
				TickIntervals(state.KfValue);
		}

		protected override void SetBetStatus()
		{
			CurrentValue = 100;
			Path = null;
			SetTextKf("");
			_posChanged = false;
			_changePosWithStatus.ResetThis();
			_openKf.ResetThis();
			_kfBackAnim.ResetThis();
		}

		protected override void SetPlayStatus()
		{
			CurrentValue = Math.Max(CurrentValue, 100);
			SetTextKf(Text.Get("app.values.format.kf", new TextFormatValue(CurrentValue)));
			Model.Set("IsPlayState", true);
			_openKf.Play();
			_kfBackAnim.Play();
		}

		protected override void SetLoseStatus()
		{
			_turbo = false;
			// Reuses a running Path so the final KfValue is applied after anything already queued
			// on it.
			Path ??= CPath.Create();
			Path.Action(() =>
			{
				SetTextKf(Text.Get("app.values.format.kf", new TextFormatValue(StateCurrent.KfValue)));
				CurrentValue = StateCurrent.KfValue;
			});
		}

		private void TickIntervals(long targetValue)
		{
			// A repeated state with the same target doesn't restart the easing.
			if (_currentTargetValue == targetValue) return;
			_currentTargetValue = targetValue;
			var startValue = CurrentValue;
			Path = CPath.Create()
				.EasingLinear(_tickTime, startValue, targetValue, f =>
				{
					CurrentValue = Math.Max((long)f, 100);
					SetTextKf(Text.Get("app.values.format.kf", new TextFormatValue(CurrentValue)));
				});
		}

		private void SetTextKf(string text)
		{
			var visible = !string.IsNullOrEmpty(text);
			_tbKf.gameObject.SetActive(visible);

			if (!visible) return;

			// Closes the monospace block around each dot so the digits share width fontSize *
			// _mSpaceRate while the point keeps its own width: "1.25" becomes
			// "<mspace=X>1</mspace>.<mspace=X>25</mspace>".
			text = text.Replace(".",
				$"</mspace>.<mspace={_tbKf.fontSize * _mSpaceRate}>");
			text = $"<mspace={_tbKf.fontSize * _mSpaceRate}>{text}</mspace>";

			_tbKf.text = text;
		}

		private void OnHyperSpeedStateChanged()
		{
			var state = Model.GetBool("HyperSpeedState");
			if (state)
			{
				if (_turbo) return;

				var mwState = StateModel;
				
				// Remaining state time in milliseconds, as the / 1000f below implies.
				var currentStateTime = mwState.EndTime - mwState.CurrentTime;
				var targetKfTime = CalcTimeFromKf(mwState.KfValue);
				var currentKfTime = CalcTimeFromKf(CurrentValue);

				var kfTimeDiff = targetKfTime - currentKfTime;
				// Curve milliseconds still to cover per millisecond left. Current 110 (2000 ms),
				// target 260 (8000 ms) and 3000 ms left give rate 2.
				_turboRate = (float)kfTimeDiff / currentStateTime;

				// Backdates the curve origin so CalcKf at this moment returns CurrentValue, and
				// turbo starts without a jump.
				_turboStartTime = Time.time - CalcTimeFromKf(CurrentValue) / 1000f;
				_turboCurrentTime = Time.time;

				_turboEndTime = _turboCurrentTime + currentStateTime / 1000f;

				_turboTargetKf = mwState.KfValue;
				_turbo = true;
			}
			else
				_turbo = false;
		}

		private ulong CalcKf(float time, float startTime)
		{
			var currentTime = time - startTime;
			// kf = 2.5 * t² + 100 with t in seconds; t = 2 gives 110.
			return (ulong)((25f / 10f) * currentTime * currentTime + 100d);
		}

		private ulong CalcTimeFromKf(long kf)
		{
			// Inverse of CalcKf, in milliseconds: kf 260 gives sqrt(64) * 1000 = 8000.
			return (ulong)(Math.Sqrt((kf - 100d) / 2.5) * 1000);
		}
	}
}
