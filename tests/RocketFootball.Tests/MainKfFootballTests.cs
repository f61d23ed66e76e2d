/*
 * Checks the football coefficient display by driving a TestScreen with text commands ("state",
 * "event", "wait") and reading back the line printed for each object path. Coefficients are passed
 * as hundredths: Play 150 is shown as 1.50, split into mspace-tagged digit groups. The tests cover
 * how the main coefficient ticks up, how a trick shows its added value, and how bounce effects
 * follow the game state.
 */
using Xunit;

namespace RocketFootball.Tests
{
	public class MainKfFootballTests
	{
		private const string Kf = "FootballKf/Kf";

		[Fact]
		public void TrickTicksUpToTheFreestyleKfAndShowsTheAddedValue()
		{
			var screen = new TestScreen();
			// Bet state first, then Play 150. The 0.3 s wait is long enough for the shown value to
			// reach 1.50.
			screen.Run("state Bet 100\nstate Play 150\nwait 0.3");
			Assert.Contains(">1</mspace>.<mspace=22.32>50<", screen.Show(Kf));

			screen.Run("event OnStartTrickTime\nwait 0.1");
			Assert.Contains(">1</mspace>.<mspace=22.32>50<", screen.Show("FootballKf/TrickKf"));
			// The freestyle value of 320 is what the trick ticks the main coefficient up to. The
			// added value shown is 320 - 150 = 170, which prints as +1.70.
			screen.Run("state Play 200 5 freestyle=320\nwait 0.1\nevent OnStopTrickTime true\nwait 0.1");
			Assert.StartsWith("anim=", screen.Show("FootballKf/TrickSuccess"));
			Assert.Contains("\"+<mspace=22.32>1</mspace>.<mspace=22.32>70<", screen.Show("FootballKf/TrickAddedKf"));
			screen.Run("wait 0.5");
			// By 0.5 s after the trick succeeds, the main coefficient has reached the freestyle
			// 3.20 and the trick coefficient is no longer printed.
			Assert.Contains(">3</mspace>.<mspace=22.32>20<", screen.Show(Kf));
			Assert.Null(screen.Show("FootballKf/TrickKf"));
		}

		[Fact]
		public void FailedTrickHidesAtOnceAndALowerKfNeverTicksDown()
		{
			var screen = new TestScreen();
			screen.Run("state Play 250\nwait 0.3\nevent OnStartTrickTime\nwait 0.1\nevent OnStopTrickTime false\nwait 0.1");
			Assert.Null(screen.Show("FootballKf/TrickKf"));
			Assert.Null(screen.Show("FootballKf/TrickAddedKf"));

			// Play 180 comes after 2.50 is already shown. The display stays at 2.50 rather than
			// falling to 1.80.
			screen.Run("state Play 180\nwait 0.3");
			Assert.Contains(">2</mspace>.<mspace=22.32>50<", screen.Show(Kf));
		}

		[Fact]
		public void BouncesPlayOnlyInPlayAndWinTurnsTheEffectToTheLoseColour()
		{
			var screen = new TestScreen();
			// with no state yet the bounce throws; the screen logs it and goes on
			Assert.StartsWith("log exception: NullReferenceException", screen.Run("event OnBallBounce"));
			screen.Run("state Bet 100\nevent OnBallBounce\nwait 0.1");
			Assert.Equal("image color=RGBA(0.2, 0.8, 1, 0)", screen.Show("FootballKf/BounceEffect"));

			screen.Run("state Play 120\nevent OnBallBounce\nwait 0.1");
			Assert.StartsWith("image color=RGBA(0.2, 0.8, 1, 0.5) anim=0.25", screen.Show("FootballKf/BounceEffect"));

			screen.Run("wait 0.5\nstate Win 130\nwait 0.1");
			Assert.StartsWith("image color=RGBA(1, 0.2, 0.2, 0.5) anim=", screen.Show("FootballKf/BounceEffect"));
			Assert.Contains(">1</mspace>.<mspace=22.32>30<", screen.Show("FootballKf/LoseKf"));
		}
	}
}
