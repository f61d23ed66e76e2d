/*
 * Checks the popups under each player's PopupSlots: moving between status containers, the cashier
 * and promo-bonus popups, the promo spine, the jackpot popup and ball drops. Tests drive the
 * screen with script commands and read printed lines, formatting slot paths per player with At.
 * SetField changes a serialized private field before a run to mimic scene setup. Timings are
 * checked just before and just after each transition.
 */
using System.Reflection;
using RocketFootball.Animations;
using UnityEngine;
using Xunit;

namespace RocketFootball.Tests
{
	public class PlayerPopupTests
	{
		private const string Ready = "Players/P{0}/PopupSlots/Ready/Popup";
		private const string NewBall = "Players/P{0}/PopupSlots/NewBall/Popup";

		/// <summary>
		/// Fills the player number into the path's {0} placeholder, then appends the child part.
		/// </summary>
		private static string At(string path, int player, string part = "") => string.Format(path, player) + part;

		// a serialized value as the scene could have set it
		private static void SetField<T>(TestScreen screen, int player, string field, object value) where T : Component
		{
			// Players are numbered from 1, so player n is at index n - 1. The search includes
			// inactive children and takes the first component of type T.
			var component = screen.Host.Screen.Players[player - 1].GetComponentsInChildren<T>(true)[0];
			// Writes a private instance field by reflection. A wrong field name makes GetField
			// return null, and the SetValue call then throws.
			typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
		}

		[Fact]
		public void PopupMovesUnderTheStatusContainerAndEasesToItsCentre()
		{
			var screen = new TestScreen();
			// The NewBall status moves player 2's popup to the NewBall slot, where it is still
			// partway through its move after 0.2 s.
			screen.Run("set P2Status NewBall\nwait 0.2");
			Assert.Equal("pos=(0, -60, 0)", screen.Show(At(NewBall, 2)));

			// After the move ends, the popup prints no position line. The cashier shows under
			// player 2's NewBall slot and under player 1's unmoved Ready slot.
			screen.Run("wait 0.2\nset P1NewBallShow true\nset P2NewBallShow true");
			Assert.Null(screen.Show(At(NewBall, 2)));
			Assert.StartsWith("scale=", screen.Show(At(NewBall, 2, "/Cashier")));
			Assert.StartsWith("scale=", screen.Show(At(Ready, 1, "/Cashier")));
		}

		[Fact]
		public void ANewContainerMidMoveStopsTheFirstMove()
		{
			var screen = new TestScreen();
			// Switching to Ready 0.2 s into the move to NewBall stops that move. Only the move to
			// Ready is printed.
			screen.Run("set P1Status NewBall\nwait 0.2\nset P1Status Ready\nwait 0.2");
			Assert.Equal("pos=(0, 30, 0)", screen.Show(At(Ready, 1)));
		}

		[Fact]
		public void StatusesWithNoOrTheSameContainerLeaveThePopupAndItsMove()
		{
			var screen = new TestScreen();
			// Play has no container and NewBall repeats the current one, so the first move carries
			// on to -30.
			screen.Run("set P2Status NewBall\nwait 0.2\nset P2Status Play\nset P2Status NewBall\nwait 0.1");
			Assert.Equal("pos=(0, -30, 0)", screen.Show(At(NewBall, 2)));

			// WinInfo leaves the popup in the NewBall slot, where the cashier then shows.
			screen.Run("set P2Status WinInfo\nwait 0.4\nset P2NewBallShow true");
			Assert.StartsWith("scale=", screen.Show(At(NewBall, 2, "/Cashier")));
		}

		[Fact]
		public void CashierShowsScaledForThePlayersAndHidesAfterItsTime()
		{
			var screen = new TestScreen(8);
			screen.Run("set P3NewBallShow true");
			// With eight players the cashier shows at scale 0.69.
			Assert.Equal("scale=(0.69, 0.69, 0.69) animator Show=True", screen.Show(At(Ready, 3, "/Cashier")));
			Assert.Equal("\"CASHIER\"", screen.Show(At(Ready, 3, "/Cashier/Title")));

			// Hiding prints only the close sound. The animator is still set to hide at 0.45 s, and
			// the cashier is gone by 0.55 s.
			Assert.Equal("sound cashier_close\n", screen.Run("set P3NewBallShow false\nwait 0.45").Replace("\r", ""));
			Assert.EndsWith("animator Show=False", screen.Show(At(Ready, 3, "/Cashier")));
			screen.Run("wait 0.1");
			Assert.Null(screen.Show(At(Ready, 3, "/Cashier")));

			// Showing again 0.2 s into the hide leaves the cashier shown.
			screen.Run("set P3NewBallShow true\nset P3NewBallShow false\nwait 0.2\nset P3NewBallShow true\nwait 0.5");
			Assert.Equal("scale=(0.69, 0.69, 0.69) animator Show=True", screen.Show(At(Ready, 3, "/Cashier")));
		}

		[Fact]
		public void CashierScaleFollowsTheSmallestPlayerCount()
		{
			var screen = new TestScreen(8);
			// With six active players of eight the scale is 0.77, and setting PlayersCount to 5
			// gives 0.81.
			screen.Run("set P1NewBallShow true\nset ActivePlayerIndexes 1,2,3,4,5,6");
			Assert.StartsWith("scale=(0.77, 0.77, 0.77)", screen.Show(At(Ready, 1, "/Cashier")));

			screen.Run("set PlayersCount 5\nset P2NewBallShow true");
			Assert.StartsWith("scale=(0.81, 0.81, 0.81)", screen.Show(At(Ready, 2, "/Cashier")));
		}

		[Fact]
		public void CashierWithNoCloseSoundHidesSilently()
		{
			var screen = new TestScreen();
			// With the stop sound field emptied, the only sound printed is promo_open.
			SetField<FootballPlayerBallPopupAnimator>(screen, 2, "_soundOnStop", "");
			Assert.Equal("sound promo_open\n", screen.Run("set P2NewBallShow true\nset P2NewBallShow false\nwait 0.55").Replace("\r", ""));
			Assert.Null(screen.Show(At(Ready, 2, "/Cashier")));
		}

		[Fact]
		public void PromoBonusShowsOnNewBallAndHidesOnlyOnItsHideEvent()
		{
			var screen = new TestScreen();
			screen.Run("set P1NewBallShow true\nset P2NewBallShow true");
			// The promo bonus opens with a trigger, at scale 0.81 for two players.
			Assert.Equal("scale=(0.81, 0.81, 0.81) animator Show=trigger", screen.Show(At(Ready, 1, "/PromoBonus")));
			Assert.Equal("\"PROMO BONUS\"", screen.Show(At(Ready, 1, "/PromoBonus/Title")));

			// Turning NewBallShow off does not hide the promo bonus. Only an OnHide message sent
			// to it does.
			screen.Run("set P1NewBallShow false\nwait 1");
			Assert.NotNull(screen.Show(At(Ready, 1, "/PromoBonus")));

			// OnHide plays the close sound. The popup is still printed at 0.45 s and gone by 0.55
			// s, while player 2's promo bonus stays.
			Assert.Equal("sound promo_bonus_close\n", screen.Run($"send {At(Ready, 1, "/PromoBonus")} OnHide\nwait 0.45").Replace("\r", ""));
			Assert.NotNull(screen.Show(At(Ready, 1, "/PromoBonus")));
			screen.Run("wait 0.1");
			Assert.Null(screen.Show(At(Ready, 1, "/PromoBonus")));
			Assert.NotNull(screen.Show(At(Ready, 2, "/PromoBonus")));

			// A new show 0.2 s after player 2's OnHide keeps its promo bonus on screen.
			screen.Run($"send {At(Ready, 2, "/PromoBonus")} OnHide\nwait 0.2\nset P2NewBallShow false\nset P2NewBallShow true\nwait 0.5");
			Assert.NotNull(screen.Show(At(Ready, 2, "/PromoBonus")));
		}

		[Fact]
		public void PromoSpinePlaysOpenIdleCloseWithItsSoundsThenHides()
		{
			var screen = new TestScreen(8);
			const string Skeleton = "Players/P2/PopupSlots/Ready/Popup/PromoSpine";
			// Six active players give the spine a scale of 0.93. It plays open with its sound,
			// then idle from 0.55 s.
			Assert.Equal("sound promo_open\n", screen.Run("set ActivePlayerIndexes 1,2,3,4,5,6\nset P2NewBallShow true\nwait 0.45").Replace("\r", ""));
			Assert.Equal("scale=(0.93, 0.93, 0.93) spine=open", screen.Show(Skeleton));
			screen.Run("wait 0.1");
			Assert.EndsWith("spine=idle", screen.Show(Skeleton));

			// Idle runs silently until 2.05 s, when the close sound plays. Close lasts until 2.35
			// s, and the spine is gone by 2.45 s.
			Assert.Equal("", screen.Run("wait 1.4"));
			Assert.EndsWith("spine=idle", screen.Show(Skeleton));
			Assert.Equal("sound promo_close\n", screen.Run("wait 0.1").Replace("\r", ""));
			Assert.EndsWith("spine=close", screen.Show(Skeleton));
			screen.Run("wait 0.3");
			Assert.EndsWith("spine=close", screen.Show(Skeleton));
			screen.Run("wait 0.1");
			Assert.Null(screen.Show(Skeleton));
		}

		[Fact]
		public void PromoSpineIgnoresNewBallOffAndRestartsOnANewShow()
		{
			var screen = new TestScreen();
			const string Skeleton = "Players/P1/PopupSlots/Ready/Popup/PromoSpine";
			// Turning NewBallShow off leaves the spine in idle.
			screen.Run("set P1NewBallShow true\nwait 1\nset P1NewBallShow false\nwait 0.1");
			Assert.Equal("spine=idle", screen.Show(Skeleton));

			// A new show restarts the spine at open with the open sound. A second later it is in
			// idle again without another sound.
			Assert.Equal("sound promo_open\n", screen.Run("set P1NewBallShow true").Replace("\r", ""));
			Assert.Equal("spine=open", screen.Show(Skeleton));
			Assert.Equal("", screen.Run("wait 1"));
			Assert.Equal("spine=idle", screen.Show(Skeleton));
		}

		[Fact]
		public void JackpotPopupShowsTheJpPanelThenFadesBackToTheHeldStatus()
		{
			var screen = new TestScreen();
			// The jackpot popup for player 2 prints its title and value, puts the Jp skin and fill
			// on that player, and leaves player 1 on Ready.
			screen.Run("set P1Status Ready\nset P2Status Ready\nwait 0.5\npopup 2 MEGA 1234.56\nwait 0.5");
			Assert.Equal("\"MEGA\"", screen.Show("Players/P2/JackpotPopup/Title"));
			Assert.Equal("\"1234.56\"", screen.Show("Players/P2/JackpotPopup/Value"));
			Assert.Equal("alpha=1", screen.Show("Players/P2/JackpotPopup"));
			Assert.Equal("image", screen.Show("Players/P2/Timer/JpSkin"));
			Assert.NotNull(screen.Show("Players/P2/Filling/JpPanel/Fill"));
			Assert.Equal("image", screen.Show("Players/P1/Timer/ReadySkin"));

			// Play set during the popup is held: at 2.95 s after the popup the Jp skin is still
			// shown.
			screen.Run("set P2Status Play\nwait 2.45");
			Assert.Equal("image", screen.Show("Players/P2/Timer/JpSkin"));
			Assert.Null(screen.Show("Players/P2/Timer/PlaySkin"));

			// By 3.05 s the popup is fading with its close animation, and the held Play skin has
			// replaced the Jp skin.
			screen.Run("wait 0.1");
			Assert.StartsWith("alpha=0.9", screen.Show("Players/P2/JackpotPopup"));
			Assert.StartsWith("anim=", screen.Show("Players/P2/JackpotPopup/Close"));
			Assert.Equal("image", screen.Show("Players/P2/Timer/PlaySkin"));
			Assert.Null(screen.Show("Players/P2/Timer/JpSkin"));

			// Alpha reaches 0 by 3.9 s, and the popup is removed by 4.05 s.
			screen.Run("wait 0.85");
			Assert.Equal("alpha=0", screen.Show("Players/P2/JackpotPopup"));
			screen.Run("wait 0.15");
			Assert.Null(screen.Show("Players/P2/JackpotPopup"));
		}

		[Fact]
		public void ASecondJackpotWhileShownRestartsItsTimeAndKeepsTheHeldStatus()
		{
			var screen = new TestScreen();
			// A second popup 2 s after the first replaces the title and restarts the time. At 4 s
			// the Jp skin is still shown, and the Ready skin returns by 5.1 s.
			screen.Run("set P1Status Ready\npopup 1 MEGA 1\nwait 2\npopup 1 MINI 2\nwait 2");
			Assert.Equal("\"MINI\"", screen.Show("Players/P1/JackpotPopup/Title"));
			Assert.Equal("image", screen.Show("Players/P1/Timer/JpSkin"));

			screen.Run("wait 1.1");
			Assert.Equal("image", screen.Show("Players/P1/Timer/ReadySkin"));
		}

		[Fact]
		public void EachBallLandsAtItsOwnAnchorAndNoneFliesForAPlayerWithout()
		{
			var screen = new TestScreen(3);
			// With three players, a drop for player 4 makes no ball. Players 1 and 2 each get one
			// clone at their own anchor, so exactly two are printed.
			var shown = screen.Run("event OnBallDrop 1\nevent OnBallDrop 4\nevent OnBallDrop 2\nwait 0.95\nshow").Replace("\r", "");
			Assert.Contains("Drops/PlayerDrops/BallDrop(Clone): pos=(-400, -300, ", shown);
			Assert.Contains("Drops/PlayerDrops/BallDrop(Clone): pos=(0, -300, ", shown);
			Assert.Equal(2, shown.Split("BallDrop(Clone):").Length - 1);
		}
	}
}
