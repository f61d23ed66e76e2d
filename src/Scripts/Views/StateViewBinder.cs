/*
 * Turns the current round state into a status line: play shows no time, bet shows mm:ss while
 * under 1000 s remain, and lose always shows mm:ss. Subclasses display the text by overriding
 * SetTextStatus.
 */
using org.ElvoMex.Core.Translation;
using SolreTec.Common.Internal.Middleware;
using ZalmeNo.Internal.Proto.Stellar;
using TMPro;

namespace RocketGame.UI.State
{
	public class StateViewBinder : ARocketStateBehaviour
	{
		/// <summary>
		/// Seconds left, from millisecond timestamps.
		/// </summary>
		protected long StatusTime => (StateCurrent.EndTime - StateCurrent.CurrentTime) / 1000L;

		protected override void SetPlayStatus()
		{
			SetTextStatus(Text.Get("app.game.phase_play", new TextFormatTime("")), StateCurrent.Status);
		}

		protected override void SetBetStatus()
		{
			// 75 s gives "01:15"; 1000 s or more shows no time.
			SetTextStatus(StatusTime < 1000
					? Text.Get("app.game.phase_bet", new TextFormatTime($"{StatusTime / 60:D2}:{StatusTime % 60:D2}"))
					: Text.Get("app.game.phase_bet", new TextFormatTime("")),
				StateCurrent.Status);
		}

		protected override void SetLoseStatus()
		{
			SetTextStatus(Text.Get("app.game.phase_win", new TextFormatTime($"{StatusTime / 60:D2}:{StatusTime % 60:D2}")),
				StateCurrent.Status);
		}

		protected virtual void SetTextStatus(string text, PEventGameState status)
		{

		}
	}
}
