/*
 * Checks each player's panel: bet, balance, win sequence, timer skins, filling panels, borders,
 * errors and the grab value. Commands address players by number ("set P1Bet", "bet 1 …", "button 2
 * …"), and assertions read printed lines under Players/Pn/. Money is in hundredths, so 250 with
 * EUR prints "2.50 EUR" and 250 without a currency prints "2.50". Several tests time status
 * changes, because the panels switch with a delay and hold balances until a count-up finishes.
 */
using Xunit;

namespace RocketFootball.Tests
{
	public class PlayerPanelTests
	{
		private const string P1 = "Players/P1/";
		private const string P2 = "Players/P2/";

		[Fact]
		public void ShowsTheBetAndPassesTheStatusToTheTimerAndTheButtonToItsPlayer()
		{
			var screen = new TestScreen();
			// Only P1 has a currency, so only its amounts carry "EUR". The Bet button press goes
			// to player 2 alone.
			screen.Run("set P1Currency EUR\nset P1Bet 250\nset P2Bet 150\nset P1Status Play\nset P2Status Ready\nbutton 2 Bet\nwait 0.1");
			Assert.Equal("\"2.50 EUR\"", screen.Show(P1 + "Bet"));
			Assert.Equal("\"1.50\"", screen.Show(P2 + "Bet"));
			Assert.NotNull(screen.Show(P1 + "Timer/PlaySkin"));
			Assert.Null(screen.Show(P1 + "Timer/ReadySkin"));
			Assert.NotNull(screen.Show(P2 + "Timer/ReadySkin"));
			Assert.Equal("anim=0.33", screen.Show(P2 + "InputAnim"));
			Assert.Null(screen.Show(P1 + "InputAnim"));
		}

		[Fact]
		public void WinPlaysTheSequenceThenCountsTheHeldBalanceUp()
		{
			var screen = new TestScreen();
			// The bet gives stake 200, coefficient 250 and win 500. The new balance of 1500 is set
			// after the status, but the balance text stays at the old 10.00 until the count-up.
			var output = screen.Run("set P1Currency EUR\nset P1Balance 1000\nbet 1 Win 200 250 500\nset P1Status Win\nset P1Balance 1500\nwait 0.1");
			Assert.Contains("sound you_win", output);
			Assert.Equal("\"2.50x\"", screen.Show(P1 + "Kf"));
			Assert.Equal("\"5.00 EUR\"", screen.Show(P1 + "Win"));
			Assert.Equal("\"10.00 EUR\"", screen.Show(P1 + "Balance/Text"));
			Assert.Null(screen.Show(P1 + "WinRings"));

			// The win rings appear only after a further 0.1 s. The Win skin is still shown at 1.1
			// s and replaced at 1.15 s, when the win filling panel opens at full alpha.
			screen.Run("wait 0.1");
			Assert.Equal("animator Show=True", screen.Show(P1 + "WinRings"));
			screen.Run("wait 0.9");
			Assert.NotNull(screen.Show(P1 + "Timer/WinSkin"));
			screen.Run("wait 0.05");
			Assert.Null(screen.Show(P1 + "Timer/WinSkin"));
			Assert.NotNull(screen.Show(P1 + "Filling/WinPanel/Fill"));
			Assert.Equal("alpha=1", screen.Show(P1 + "Filling"));

			// At 3.1 s the count-up is partway, showing 12.33. It reaches 15.00 and fires
			// OnLocalBalanceChange with player 1 and 1500 by 3.75 s, when the rings hide.
			Assert.DoesNotContain("OnLocalBalanceChange", screen.Run("wait 1.95"));
			Assert.Contains("\"12.33 EUR\"", screen.Show(P1 + "Balance/Text"));
			Assert.Contains("event OnLocalBalanceChange 1 1500", screen.Run("wait 0.65"));
			Assert.Equal("\"15.00 EUR\"", screen.Show(P1 + "Balance/Text"));
			Assert.Equal("animator Show=False", screen.Show(P1 + "WinRings"));
		}

		[Fact]
		public void WinStatusWithoutAWinningBetLogsAndGoesReady()
		{
			var screen = new TestScreen();
			// Player 2's bet is a losing one. A Win status then logs an error naming that status,
			// plays no win sound and falls back to the Ready skin and filling.
			screen.Run("bet 2 Lose 100 0 0\nset P2Status Play\nwait 0.6");
			var output = screen.Run("set P2Status Win\nwait 0.6");
			Assert.Contains("log error: Player 2 win event fail. NULL=False, Status=Lose", output);
			Assert.DoesNotContain("you_win", output);
			Assert.NotNull(screen.Show(P2 + "Timer/ReadySkin"));
			Assert.NotNull(screen.Show(P2 + "Filling/ReadyPanel/Fill"));
			Assert.Null(screen.Show(P2 + "Win"));
		}

		[Fact]
		public void JackpotShowHoldsLaterStatusesUntilFalse()
		{
			var screen = new TestScreen();
			// While JackpotShow is true, the Jp skin and panel stay on even after the status
			// changes to Play. The held Play status appears once the flag is cleared.
			screen.Run("set P1Status Ready\nset P1JackpotShow true\nwait 0.6");
			Assert.NotNull(screen.Show(P1 + "Timer/JpSkin"));
			Assert.NotNull(screen.Show(P1 + "Filling/JpPanel/Fill"));

			screen.Run("set P1Status Play\nwait 0.6");
			Assert.NotNull(screen.Show(P1 + "Timer/JpSkin"));
			Assert.Null(screen.Show(P1 + "Timer/PlaySkin"));

			screen.Run("set P1JackpotShow false\nwait 0.6");
			Assert.NotNull(screen.Show(P1 + "Timer/PlaySkin"));
			Assert.NotNull(screen.Show(P1 + "Filling/PlayPanel/Fill"));
		}

		[Fact]
		public void BordersGlowAtTheEdgesAndShrinkFromFivePlayers()
		{
			// With two players only the outer edges glow: P1 on the left, P2 on the right. Both
			// outer borders are 12.2 wide.
			var two = new TestScreen(2);
			Assert.NotNull(two.Show(P1 + "GlowLeft"));
			Assert.Null(two.Show(P1 + "GlowRight"));
			Assert.NotNull(two.Show(P2 + "GlowRight"));
			Assert.Equal("size=(12.2, 0, 0)", two.Show(P1 + "BorderLeft"));
			Assert.Equal("size=(12.2, 0, 0)", two.Show(P2 + "BorderRight"));

			// With six players there is no glow and no outer border at either end, and the inner
			// borders are 10.17 wide.
			var six = new TestScreen(6);
			Assert.Null(six.Show(P1 + "GlowLeft"));
			Assert.Null(six.Show("Players/P6/GlowRight"));
			Assert.Null(six.Show(P1 + "BorderLeft"));
			Assert.Equal("size=(10.17, 0, 0)", six.Show(P1 + "BorderRight"));
			Assert.Equal("size=(10.17, 0, 0)", six.Show("Players/P3/BorderLeft"));
			Assert.Null(six.Show("Players/P6/BorderRight"));
		}

		[Fact]
		public void BalanceDimsAtZeroHoldsWhileBlockedAndCountsUpOnTheEvent()
		{
			var screen = new TestScreen();
			// A zero balance is printed dimmed at alpha 0.8. A negative balance prints the same as
			// zero.
			screen.Run("set P1Currency EUR\nset P1Balance 1000\nset P2Balance 0\nwait 0.1");
			Assert.Equal("\"10.00 EUR\"", screen.Show(P1 + "Balance/Text"));
			Assert.Equal("\"0.00\" color=RGBA(1, 1, 1, 0.8)", screen.Show(P2 + "Balance/Text"));
			screen.Run("set P2Balance -500\nwait 0.1");
			Assert.Equal("\"0.00\" color=RGBA(1, 1, 1, 0.8)", screen.Show(P2 + "Balance/Text"));

			// While blocked, a new balance neither changes the text nor raises
			// OnLocalBalanceChange.
			Assert.DoesNotContain("OnLocalBalanceChange", screen.Run("set P1BalanceUpdateBlock true\nset P1Balance 3000\nwait 0.1"));
			Assert.Equal("\"10.00 EUR\"", screen.Show(P1 + "Balance/Text"));

			// The up-anim event counts from 10.00 to 30.00. At 0.25 s it shows the midpoint 20.00,
			// and by 0.55 s it raises the change event with 3000.
			Assert.DoesNotContain("OnLocalBalanceChange", screen.Run("event OnP1BalanceUpAnim\nwait 0.25"));
			Assert.Contains("\"20.00 EUR\"", screen.Show(P1 + "Balance/Text"));
			Assert.Contains("event OnLocalBalanceChange 1 3000", screen.Run("wait 0.3"));
			Assert.Equal("\"30.00 EUR\"", screen.Show(P1 + "Balance/Text"));

			// a count-up that starts while the last one still tints the text fades back to the text's own colour
			screen.Run("set P1Balance 4000\nevent OnP1BalanceUpAnim\nwait 0.1\nset P1Balance 5000\nevent OnP1BalanceUpAnim\nwait 1");
			Assert.Equal("\"50.00 EUR\"", screen.Show(P1 + "Balance/Text"));
		}

		[Fact]
		public void BalanceUpEventIsIgnoredWhileTheJackpotShows()
		{
			var screen = new TestScreen();
			// JackpotShow is turned on after the blocked balance is set. The up-anim event then
			// does nothing: no count-up, no back animation, no change event.
			screen.Run("set P1Balance 1000\nset P1BalanceUpdateBlock true\nset P1Balance 3000\nset P1JackpotShow true");
			Assert.DoesNotContain("OnLocalBalanceChange", screen.Run("event OnP1BalanceUpAnim\nwait 0.6"));
			Assert.Equal("\"10.00\"", screen.Show(P1 + "Balance/Text"));
			Assert.Null(screen.Show(P1 + "Balance/BackAnim"));
		}

		[Fact]
		public void ErrorShowsItsTextWhileVisible()
		{
			var screen = new TestScreen();
			// Only P1's error is visible, so only P1 prints error text. The shown text is not the
			// raw value that was set.
			screen.Run("set P1ErrorVisible true\nset P1Error PILOT NOT READY\nset P2Error PILOT NOT READY\nwait 0.1");
			Assert.Equal("\"ROCKET NOT READY\"", screen.Show(P1 + "Error/Box/Text"));
			Assert.Null(screen.Show(P2 + "Error/Box/Text"));

			screen.Run("set P1ErrorVisible false\nwait 0.1");
			Assert.Null(screen.Show(P1 + "Error/Box/Text"));
		}

		[Fact]
		public void GrabShowsTheBetTimesTheKfInPlayOnlyWithABet()
		{
			var screen = new TestScreen();
			// Only player 1 has a bet. Grab is 200 × 1.50 = 3.00, and player 2 shows the fill
			// without a Grab line.
			screen.Run("bet 1 Play 200 0 0\nset P1Status Play\nset P2Status Play\nstate Play 150\nwait 0.6");
			Assert.Equal("\"GRAB <mspace=26>3.00</mspace>\"", screen.Show(P1 + "Filling/PlayPanel/Grab"));
			Assert.NotNull(screen.Show(P2 + "Filling/PlayPanel/Fill"));
			Assert.Null(screen.Show(P2 + "Filling/PlayPanel/Grab"));

			// After Play 300 has had time to tick, Grab shows 200 × 3.00 = 6.00.
			screen.Run("state Play 300\nwait 1.2");
			Assert.Equal("\"GRAB <mspace=26>6.00</mspace>\"", screen.Show(P1 + "Filling/PlayPanel/Grab"));
		}

		[Fact]
		public void FillingOpensThePanelOfTheStatusWithAlphaCurvesAndNewBallHoldsIt()
		{
			var screen = new TestScreen();
			// NewBallRingShow keeps the orange NewBall panel filled over Play, while the timer
			// already uses the Play skin.
			screen.Run("set P1Status Ready\nwait 0.6\nset P1NewBallRingShow true\nset P1Status Play\nwait 0.6");
			Assert.Equal("image color=RGBA(1, 0.5, 0, 1)", screen.Show(P1 + "Filling/NewBallPanel/Fill"));
			Assert.Null(screen.Show(P1 + "Filling/PlayPanel/Fill"));
			Assert.NotNull(screen.Show(P1 + "Timer/PlaySkin"));

			screen.Run("set P1NewBallRingShow false\nwait 0.6");
			Assert.Null(screen.Show(P1 + "Filling/NewBallPanel/Fill"));
			Assert.Equal("image color=RGBA(0.2, 1, 0.4, 1)", screen.Show(P1 + "Filling/PlayPanel/Fill"));

			// Going to Ready, the filling alpha is 0.6 at 0.1 s with the Play fill still shown. By
			// 0.45 s it is 0.8 and the blue Ready fill has taken over.
			screen.Run("set P1Status Ready\nwait 0.1");
			Assert.Equal("alpha=0.6", screen.Show(P1 + "Filling"));
			Assert.NotNull(screen.Show(P1 + "Filling/PlayPanel/Fill"));
			screen.Run("wait 0.35");
			Assert.Equal("alpha=0.8", screen.Show(P1 + "Filling"));
			Assert.Null(screen.Show(P1 + "Filling/PlayPanel/Fill"));
			Assert.Equal("image color=RGBA(0.2, 0.4, 1, 1)", screen.Show(P1 + "Filling/ReadyPanel/Fill"));
		}
	}
}
