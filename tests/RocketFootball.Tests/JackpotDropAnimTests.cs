/*
 * Plays scripted commands on a TestScreen and checks the jackpot bar, the bot, player and ball
 * drops, the footballer's moving events and the colour and glow animations. Each test builds its
 * own screen and keeps calling Run on it, so state carries over from one call to the next, and
 * wait takes seconds. Checks read three things: the text Run returns (sounds, events, logs), the
 * show dump filtered by a path part through Lines and Texts, and values read from Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.ElvoMex.Core.Settings;
using Xunit;

namespace RocketFootball.Tests
{
	public class JackpotDropAnimTests
	{
		/// <summary>
		/// With several live drops of one kind, each has its own line under the same path, so Lines
		/// can count them.
		/// </summary>
		private const string Bots = "Drops/BotDrops/BotDrop(Clone)";
		private const string Cup = "Drops/PlayerDrops/PlayerDrop(Clone)";
		private const string Ball = "Drops/PlayerDrops/BallDrop(Clone)";

		// the show lines that contain the part, in screen order (clones share their names)
		private static List<string> Lines(TestScreen screen, string part) =>
			screen.Run("show").Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains(part)).ToList();

		/// <summary>
		/// Keeps only what follows the first ": " on each matching line, so a name line yields the
		/// quoted name, such as "Mini" with its quotes.
		/// </summary>
		private static List<string> Texts(TestScreen screen, string part) =>
			Lines(screen, part).Select(l => l.Substring(l.IndexOf(": ", StringComparison.Ordinal) + 2)).ToList();

		[Fact]
		public void BarOrdersItemsPutsGlobalInTheMiddleAndShowsAGlobalWin()
		{
			var screen = new TestScreen();
			// Items are ordered by their third field, except the Global one, which goes in the
			// middle: 2 Mini and 3 Minor, then 1 Mega, then 4 Major and 5 Grand.
			screen.Run("jackpots 4:Major:4:Default:0:2500 1:Mega:1:Global:0 5:Grand:5:Remote:0 2:Mini:2:Default:500 3:Minor:3:Default:0\nwait 0.1");
			Assert.Equal(new[] { "\"Mini\"", "\"Minor\"", "\"Mega\"", "\"Major\"", "\"Grand\"" }, Texts(screen, "Jackpot(Clone)/Name: "));
			Assert.True(Model.GetBool("MinBetPanelActive"));

			// The win names item 3, Minor, by its first field. Amounts are in hundredths, so 12345
			// shows as "123.45" on Minor, just as Major's sixth field of 2500 shows as "25.00".
			var output = screen.Run("jackpot-win 3 12345 global Shop1\nwait 0.1");
			Assert.Contains("sound jackpot_global", output);
			// The star event carries its start point (0, 450, 0), the item id as text, the shop
			// name, one more token and the amount.
			Assert.Matches(@"event OnJackpotStarNeedFly \(0, 450, 0\) .*""3"".* Shop1 \S+ 12345", output);
			Assert.Equal(new[] { "\"0.00\"", "\"123.45\"", "\"0.00\"", "\"25.00\"", "\"0.00\"" }, Texts(screen, "Jackpot(Clone)/Value: "));
		}

		[Fact]
		public void EmptyListHidesTheBarAndANewListShowsItAgain()
		{
			var screen = new TestScreen();
			// After the empty jackpots command, the panel flag is false and no line under
			// JackpotBar/ is left in the dump.
			screen.Run("jackpots 1:Mini:0:Default:100 2:Major:0:Default:0 3:Grand:0:Default:0 4:Mega:0:Default:0\nwait 0.1\njackpots\nwait 0.1");
			Assert.False(Model.GetBool("JackpotPanelActive", true));
			Assert.Empty(Lines(screen, "JackpotBar/"));

			// The output keeps Gamma before Alpha and puts Beta, the Global item, in the middle
			// slot of three.
			screen.Run("jackpots 9:Gamma:0:Default:0 8:Beta:0:Global:0 7:Alpha:0:Default:0\nwait 0.1");
			Assert.True(Model.GetBool("JackpotPanelActive"));
			Assert.False(Model.GetBool("MinBetPanelActive", true));
			Assert.Equal(new[] { "\"Gamma\"", "\"Beta\"", "\"Alpha\"" }, Texts(screen, "Jackpot(Clone)/Name: "));
		}

		[Fact]
		public void UnknownWinIdLogsAnErrorAndLeavesTheBarOpenToUpdates()
		{
			var screen = new TestScreen();
			screen.Run("jackpots 1:Mini:0:Default:0 2:Major:0:Default:0\nwait 0.1");
			// Id 9 matches no item, so the win only logs an error; the next list must still
			// rebuild the bar.
			Assert.Contains("log error: Jackpot with index 9 not found", screen.Run("jackpot-win 9 100\nwait 0.1"));

			screen.Run("jackpots 1:Mini:0:Default:0 2:Grand:0:Default:0\nwait 0.1");
			Assert.Equal(new[] { "\"Mini\"", "\"Grand\"" }, Texts(screen, "Jackpot(Clone)/Name: "));
			// A win on a Default item plays no sound, unlike the global win of the first test, and
			// 700 shows as "7.00" on Grand.
			Assert.DoesNotContain("sound", screen.Run("jackpot-win 2 700\nwait 0.1"));
			Assert.Equal(new[] { "\"0.00\"", "\"7.00\"" }, Texts(screen, "Jackpot(Clone)/Value: "));
		}

		[Fact]
		public void GlowRunsOverTheActiveItemsOneAfterAnotherAndBack()
		{
			var screen = new TestScreen();
			// First three items, then two: Grand stays in the pool as a hidden item, and the glow
			// run has to skip it.
			screen.Run("jackpots 1:Mini:0:Default:0 2:Major:0:Default:0 3:Grand:0:Default:0\njackpots 1:Mini:0:Default:0 2:Major:0:Default:0");
			var starts = new List<(int Frame, int Item)>();
			// Holds one flag per item made by the first list. A start is the frame in which an
			// item's glow line gains anim= after lacking it.
			var playing = new bool[3];
			// 240 frames of 0.016 s cover about 3.84 s.
			for (var frame = 0; frame < 240; frame++)
			{
				var glows = Lines(screen, "/Glow: ");
				for (var i = 0; i < glows.Count; i++)
				{
					var on = glows[i].Contains("anim=");
					if (on && !playing[i])
						starts.Add((frame, i));
					playing[i] = on;
				}
				screen.Run("wait 0.016");
			}
			// back from the last active item, a pause, then there and back; Grand is hidden and skipped
			Assert.Equal(new[] { 1, 0, 0, 1, 1, 0 }, starts.Select(s => s.Item));
			// Gaps between starts are measured in units of six frames, about 0.096 s each. So 3
			// units is about 0.29 s from one item to the next, and 13 units is a pause of about
			// 1.25 s.
			Assert.Equal(new[] { 3, 13, 3, 6, 3 }, starts.Zip(starts.Skip(1), (a, b) => (int)Math.Round((b.Frame - a.Frame) / 6.0)));
		}

		[Fact]
		public void BotDropsSpawnOneByOneAtTheBallAndFlyToTheOtherDropsAnchor()
		{
			var screen = new TestScreen();
			screen.Run("state Play 100\nwait 0.1");
			// Only one cup_silver sounds for the two events, and only the first drop is out yet,
			// at (216, 0, 0), showing 500 as "5.00 EUR".
			var output = screen.Run("event OnManDropEvent 500 EUR x\nevent OnManDropEvent 700 EUR x");
			Assert.Single(output.Split('\n'), l => l == "sound cup_silver");
			Assert.Equal("pos=(216, 0, 0)", screen.Show(Bots));
			Assert.Equal("\"5.00 EUR\"", screen.Show(Bots + "/Value"));

			// At 0.25 s the second drop is still waiting. By 0.6 s it is out, while the first has
			// flown to (16.62, 461.54, 0). At 0.7 s only the 7.00 drop remains, and by 1.0 s both
			// are gone.
			screen.Run("wait 0.25");
			Assert.Single(Lines(screen, "BotDrop(Clone)/Value: "));
			screen.Run("wait 0.35");
			Assert.Contains(Bots + ": pos=(16.62, 461.54, 0)", Lines(screen, Bots));
			Assert.Equal(2, Lines(screen, "BotDrop(Clone)/Value: ").Count);
			screen.Run("wait 0.1");
			Assert.Equal(new[] { "\"7.00 EUR\"" }, Texts(screen, "BotDrop(Clone)/Value: "));
			screen.Run("wait 0.3");
			Assert.Empty(Lines(screen, "Drops/"));
		}

		[Fact]
		public void DropsWaitOutsidePlayAndBetClearsTheQueue()
		{
			var screen = new TestScreen();
			screen.Run("state Bet 100\nwait 0.1");
			// In Bet state a drop event prints nothing: no sound and no drop.
			Assert.Equal("", screen.Run("event OnManDropEvent 500 EUR x\nwait 0.1"));

			// Once Play starts, the drop held back during Bet appears first, and the new 700
			// follows within 0.35 s.
			screen.Run("state Play 100\nwait 0.1\nevent OnManDropEvent 700 EUR x");
			Assert.Equal(new[] { "\"5.00 EUR\"" }, Texts(screen, "BotDrop(Clone)/Value: "));
			screen.Run("wait 0.35");
			Assert.Contains("\"7.00 EUR\"", Texts(screen, "BotDrop(Clone)/Value: "));

			// A drop during Win prints no sound, and the Bet that follows discards it, so the next
			// round shows only the new 1.00 drop.
			screen.Run("wait 1\nstate Win 150\nwait 0.1");
			Assert.DoesNotContain("sound", screen.Run("event OnManDropEvent 900 EUR x\nwait 0.1"));
			screen.Run("state Bet 100\nwait 0.1\nstate Play 100\nwait 0.1\nevent OnManDropEvent 100 EUR x\nwait 0.5");
			Assert.Equal(new[] { "\"1.00 EUR\"" }, Texts(screen, "BotDrop(Clone)/Value: "));

			// a Bet within the spawn delay stops the delay's path: drops still spawn in the next round
			screen.Run("event OnManDropEvent 200 EUR x\nwait 0.1\nstate Bet 100\nwait 0.5\nstate Play 100\nwait 0.1");
			Assert.Contains("sound cup_silver", screen.Run("event OnManDropEvent 300 EUR x"));
		}

		[Fact]
		public void PlayerCupFliesToThePlayersAnchorCountsDownAndReturns()
		{
			var screen = new TestScreen();
			screen.Run("state Play 100\nwait 0.1");
			// player 7 has no anchor on a two players screen: no cup for it
			Assert.Equal("sound cup_gold", screen.Run("event OnManDropPlayer 900 x EUR 1\nevent OnManDropPlayer 900 x EUR 7").Trim());
			Assert.Equal(new[] { "pos=(216, 0, 0)" }, Texts(screen, "PlayerDrop(Clone): "));
			Assert.Equal("image sprite=player_1", screen.Show(Cup + "/Cup/Icon"));

			screen.Run("wait 0.1");
			Assert.Equal("\"9.00 EUR\"", screen.Show(Cup + "/Cup/Win"));
			// By 1.1 s the cup is at player 1's anchor (-200, -300, 0), the coin sound has played
			// and the coin particles have started once, while the amount still reads 9.00.
			Assert.Contains("sound cup_gold_coins", screen.Run("wait 1"));
			Assert.Equal("pos=(-200, -300, 0)", screen.Show(Cup));
			Assert.Equal("particles=1", screen.Show(Cup + "/Cup/Coins"));
			Assert.Equal("\"9.00 EUR\"", screen.Show(Cup + "/Cup/Win"));

			// At 3.0 s the count is down to 0.00, at 3.5 s the cup has shrunk below scale 1, and
			// by 6.2 s the drop is gone.
			screen.Run("wait 1.9");
			Assert.Equal("\"0.00 EUR\"", screen.Show(Cup + "/Cup/Win"));
			screen.Run("wait 0.5");
			Assert.Matches(@"^scale=\(0\.\d+, ", screen.Show(Cup + "/Cup"));
			screen.Run("wait 2.7");
			Assert.Empty(Lines(screen, "Drops/"));
		}

		[Fact]
		public void BallFliesToThePlayersAnchorScaledByPlayersCount()
		{
			var screen = new TestScreen();
			// With PlayersCount 8 the ball is scaled to 0.8. It starts at (216, 0, -10), passes
			// (207.58, -157.89, -4.74) at 0.5 s and is gone by 1.0 s.
			screen.Run("set PlayersCount 8\nstate Play 100\nwait 0.1");
			Assert.Equal("sound ball_kick", screen.Run("event OnBallDrop 2").Trim());
			Assert.Equal("pos=(216, 0, -10) scale=(0.8, 0.8, 0.8)", screen.Show(Ball));
			screen.Run("wait 0.5");
			Assert.Equal("pos=(207.58, -157.89, -4.74) scale=(0.8, 0.8, 0.8)", screen.Show(Ball));
			screen.Run("wait 0.5");
			Assert.Empty(Lines(screen, "Drops/"));
			// player 9 has no anchor: no ball and no kick
			Assert.Equal("", screen.Run("event OnBallDrop 9\nwait 0.1"));
			Assert.Empty(Lines(screen, "Drops/"));
		}

		[Fact]
		public void FootballerStatesSendTheMovingEvents()
		{
			var screen = new TestScreen();
			screen.Run("event OnStartTrickTime");
			// After OnStartTrickTime, the Run state sends the start event, Idle sends the stop
			// event and Kick sends nothing.
			Assert.Equal("event OnRocketFootballCharStartMoving", screen.Run("anim Run").Trim());
			Assert.Equal("event OnRocketFootballCharStopMoving", screen.Run("anim Idle").Trim());
			Assert.Equal("", screen.Run("anim Kick"));
		}

		[Fact]
		public void GradientsColourTheBounceTheKfBackgroundAndTheGlow()
		{
			var screen = new TestScreen();
			screen.Run("state Play 100\nwait 0.1\nevent OnBallBounce\nwait 0.1");
			// 0.1 s after the bounce, both gradients are at anim=0.25 and the bounce effect is at
			// half alpha. At 0.2 s it reaches anim=0.5 and full alpha, and by 0.45 s both have
			// ended at alpha 0.
			Assert.Equal("image color=RGBA(0.2, 0.8, 1, 0.5) anim=0.25", screen.Show("FootballKf/BounceEffect"));
			Assert.Equal("color=RGBA(1, 0.85, 0.4, 0.75) anim=0.25", screen.Show("FootballKf/KfBackground"));
			screen.Run("wait 0.1");
			Assert.Equal("image color=RGBA(0.2, 0.8, 1, 1) anim=0.5", screen.Show("FootballKf/BounceEffect"));
			screen.Run("wait 0.25");
			Assert.Equal("image color=RGBA(0.2, 0.8, 1, 0)", screen.Show("FootballKf/BounceEffect"));
			Assert.Equal("color=RGBA(1, 1, 1, 0)", screen.Show("FootballKf/KfBackground"));
			screen.Run("state Win 150\nwait 0.2");
			// In Win state the same bounce effect takes a red colour at anim=0.5.
			Assert.Equal("image color=RGBA(1, 0.2, 0.2, 1) anim=0.5", screen.Show("FootballKf/BounceEffect"));

			screen.Run("jackpots 1:Mini:0:Default:0");
			var glow = "";
			// Steps one frame at a time, at most 120 frames, until the item's glow reaches
			// anim=0.5. The wait's own output is put before the show text, so the equality below
			// also requires that waiting prints nothing.
			for (var frame = 0; frame < 120 && !glow.EndsWith("anim=0.5"); frame++)
				glow = screen.Run("wait 0.016") + screen.Show("JackpotBar/Items/Jackpot(Clone)/Glow");
			Assert.Equal("image color=RGBA(1, 0.8, 0.2, 0.5) anim=0.5", glow);
			screen.Run("wait 0.3");
			// 0.3 s later the glow is back to white at alpha 0.5, with no anim.
			Assert.Equal("image color=RGBA(1, 1, 1, 0.5)", screen.Show("JackpotBar/Items/Jackpot(Clone)/Glow"));
		}

		[Fact]
		public void PitchGlowPowerRunsAlongTheCurveOverAndOver()
		{
			var screen = new TestScreen();
			// The glow power runs 0.21 at 0 s, 0.61 at 0.5 s, 1 at about 0.98 s and 0.2 at about
			// 1.98 s. Reading 0.61 again at 2.5 s shows the curve starting over.
			Assert.Equal("image _GlowPower=0.21", screen.Show("PitchGlow"));
			screen.Run("wait 0.5");
			Assert.Equal("image _GlowPower=0.61", screen.Show("PitchGlow"));
			screen.Run("wait 0.4833");
			Assert.Equal("image _GlowPower=1", screen.Show("PitchGlow"));
			screen.Run("wait 1");
			Assert.Equal("image _GlowPower=0.2", screen.Show("PitchGlow"));
			screen.Run("wait 0.5167");
			Assert.Equal("image _GlowPower=0.61", screen.Show("PitchGlow"));

			// a copy shares the image's material, as a prefab's copies do; each animates its own
			var glow = screen.Host.Screen.Root.transform.Find("PitchGlow");
			// The copy is made 2.5 s in. 0.4833 s later the original is back at 1, while the copy,
			// counting from its own creation, shows 0.59, just short of the 0.61 the original had
			// at 0.5 s.
			UnityEngine.Object.Instantiate(glow.gameObject, glow.parent);
			screen.Run("wait 0.4833");
			Assert.Equal("image _GlowPower=1", screen.Show("PitchGlow"));
			Assert.Equal("image _GlowPower=0.59", screen.Show("PitchGlow(Clone)"));
		}
	}
}
