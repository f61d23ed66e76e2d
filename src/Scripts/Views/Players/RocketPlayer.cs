/*
 * Concrete seat panel built on ARocketPlayer. It adds device button events to the base bindings,
 * shows win rings between StartWinAnim and EndWinAnim, reskins the timer on each state and
 * forwards border layout. The seat index comes from the player device, and when it changes the
 * model subscriptions move to the new index.
 */
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Core.Settings;
using RocketGame.Tools;
using SolreTec;
using SolreTec.Common.Device;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class RocketPlayer : ARocketPlayer, IPlayerDeviceSubscriber
	{
		[SerializeField]
		private RocketPlayerTimer timer;
		[SerializeField]
		private RocketPlayerInputAnim inputAnim;
		
		[SerializeField]
		private Animator winAnimRings;
		
		/// <summary>
		/// Animator parameter hash computed once and shared by all instances.
		/// </summary>
		private static readonly int Show = Animator.StringToHash("Show");

		[SerializeField]
		private RocketPlayerBorders _playerBorders;

		protected override void Bind()
		{
			base.Bind();
			Model.EventManager.Bind<ECustomInputCode, bool>(CommonUtils.Event(Index, "DeviceBtn"), OnDeviceEvent);
		}

		protected override void UnBind()
		{
			base.UnBind();
			Model.EventManager.UnBind<ECustomInputCode, bool>(CommonUtils.Event(Index, "DeviceBtn"), OnDeviceEvent);
		}

		protected override void StartWinAnim()
		{
			winAnimRings.SetBool(Show, true);
		}

		protected override void EndWinAnim()
		{
			base.EndWinAnim();
			winAnimRings.SetBool(Show, false);
		}

		public void SetBorderSettings(int playerAll, int indexThis)
		{
			_playerBorders.SetBorderSettings(playerAll, indexThis);
		}

		protected void OnDeviceEvent(ECustomInputCode code, bool down)
		{
			// The button direction is ignored; every event replays the input animation.
			ClickEvent(code);
		}

		private void ClickEvent(ECustomInputCode code)
		{
			if(inputAnim != null)
				inputAnim.Show();
		}

		protected override void ApplyNewPlayerState(EPilotPlayerStateType playerState)
		{
			timer.SetSkin(playerState);
		}

		public void PlayerDeviceUpdate(APlayerDevice device)
		{
			// Only a real index change rebinds, so repeated device updates don't add duplicate
			// subscriptions.
			if (Index != device.PlayerIndex)
			{
				if (Index > 0) UnBind();
				Index = device.PlayerIndex;
				Bind();
			}
		}
	}
}
