/*
 * Base for views that follow the Model's GameState. On start it binds to the state's change notice
 * and applies any state already stored. A hook runs on the first state and then only when Status
 * changes. Bet, Play and Win call the bet, play and lose hooks; other statuses are recorded and
 * call none.
 */
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools;
using SolreTec.Common.Internal.Middleware;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketGame.UI.State
{
	public abstract class ARocketStateBehaviour : Binder
	{
		protected MwGameState StateCurrent { get; private set; }
		protected MwGameState StateModel => Model.Get<MwGameState>("GameState");

		protected override void BindOnStart()
		{
			base.BindOnStart();
			AutoBind<MwGameState>(Constants.OnChanged("GameState"), ApplyState);
			if (StateModel != null)
				ApplyState(StateModel);
		}

		protected virtual void ApplyState(MwGameState state)
		{
			var last = StateCurrent;
			StateCurrent = state;
			if (last != null && last.Status == state.Status)
				return;

			switch (state.Status)
			{
				case PEventGameState.Bet:
					SetBetStatus();
					break;
				case PEventGameState.Play:
					SetPlayStatus();
					break;
				case PEventGameState.Win:
					SetLoseStatus();
					break;
			}
		}

		protected abstract void SetBetStatus();

		protected abstract void SetPlayStatus();

		protected abstract void SetLoseStatus();
	}
}
