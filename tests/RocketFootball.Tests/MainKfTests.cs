/*
 * Checks the rocket coefficient display, built with rocket: true, through scripted state changes
 * and settings. Values are hundredths shown with an "x" suffix, so Play 250 prints as 2.50x. The
 * tests cover ticking towards the server value, the TickTime setting, hyper speed and the
 * once-per-round offset animation.
 */
using Xunit;

namespace RocketFootball.Tests
{
	public class MainKfTests
	{
		private const string Kf = "RocketKf/Kf";

		[Fact]
		public void TicksToTheServerKfInPlayAndShowsTheWinKf()
		{
			var screen = new TestScreen(rocket: true);
			// In the Bet state no coefficient line is printed at all.
			screen.Run("state Bet 100 10\nwait 0.1");
			Assert.Null(screen.Show(Kf));

			screen.Run("state Play 100\nwait 0.1");
			Assert.Equal("\"<mspace=23.76>1</mspace>.<mspace=23.76>00x</mspace>\"", screen.Show(Kf));
			screen.Run("state Play 250\nwait 0.5");
			Assert.Equal("\"<mspace=23.76>2</mspace>.<mspace=23.76>50x</mspace>\"", screen.Show(Kf));

			screen.Run("state Win 310\nwait 0.1");
			Assert.Contains(">3</mspace>.<mspace=23.76>10x", screen.Show(Kf));
		}

		[Fact]
		public void KfUnderOneShowsOneAndTickTimeSetsTheTickLength()
		{
			var screen = new TestScreen(rocket: true);
			// With TickTime 1000 the tick from 1.00 to 3.00 is halfway done after 0.5 s, so 2.00
			// is shown.
			screen.Run("set TickTime 1000\nstate Play 100\nwait 0.1\nstate Play 300\nwait 0.5");
			Assert.Contains(">2</mspace>.<mspace=23.76>00x", screen.Show(Kf));

			// By now 3.00 has been reached. Play 80 then brings the display down to 1.00, not
			// 0.80.
			screen.Run("wait 0.6\nstate Play 80\nwait 1.1");
			Assert.Contains(">1</mspace>.<mspace=23.76>00x", screen.Show(Kf));
		}

		[Fact]
		public void HyperSpeedRunsTowardsTheModelKfWithinTheStateTime()
		{
			var screen = new TestScreen(rocket: true);
			// The second Play argument, 4, bounds the hyper speed run. After 1 s the value is only
			// at 1.18, and by 4.5 s it has reached the model value of 4.00.
			screen.Run("state Play 400 4\nset HyperSpeedState true\nwait 1");
			Assert.Contains(">1</mspace>.<mspace=23.76>18x", screen.Show(Kf));
			screen.Run("wait 3.5");
			Assert.Contains(">4</mspace>.<mspace=23.76>00x", screen.Show(Kf));
		}

		[Fact]
		public void OffsetAnimPlaysOnceARound()
		{
			var screen = new TestScreen(rocket: true);
			screen.Run("state Play 150\nset NeedMainKfOffset true\nwait 0.1");
			Assert.StartsWith("anim=", screen.Show("RocketKf/OffsetAnim"));
			// Turning the offset flag off and on again in the same round does not replay the
			// animation.
			screen.Run("wait 0.5\nset NeedMainKfOffset false\nset NeedMainKfOffset true\nwait 0.1");
			Assert.Null(screen.Show("RocketKf/OffsetAnim"));

			// A new Bet state starts a new round, so the same toggle plays the animation again.
			screen.Run("state Bet 100\nset NeedMainKfOffset false\nset NeedMainKfOffset true\nwait 0.1");
			Assert.StartsWith("anim=", screen.Show("RocketKf/OffsetAnim"));
		}
	}
}
