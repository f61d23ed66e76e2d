/*
 * Checks the phase text shown for each game state, with its time as mm:ss. A repeated state does
 * not change the text, and a Bet time of 2000 shows no time.
 */
using Xunit;

namespace RocketFootball.Tests
{
	public class StateViewBinderTests
	{
		[Fact]
		public void EachNewPhaseShowsItsText()
		{
			var screen = new TestScreen();
			// The second Bet with 11 is the same phase, so the text keeps 00:12.
			screen.Run("wait 0.1\nstate Bet 100 12\nstate Bet 100 11");
			Assert.Equal("\"PLACE YOUR BETS 00:12\"", screen.Show("Phase/Text"));
			screen.Run("state Play 150");
			Assert.Equal("\"GAME IN PROGRESS\"", screen.Show("Phase/Text"));
			screen.Run("state Win 310 5");
			Assert.Equal("\"ROUND OVER 00:05\"", screen.Show("Phase/Text"));
			screen.Run("state Bet 100 2000");
			Assert.Equal("\"PLACE YOUR BETS \"", screen.Show("Phase/Text"));
		}
	}
}
