using System.Collections.Generic;
using RocketGame.UI.State;
using UnityEngine;
using Xunit;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketFootball.Tests
{
	public class StateViewBinderTests
	{
		private class PhaseCapture : StateViewBinder
		{
			public readonly List<string> Texts = new List<string>();

			protected override void SetTextStatus(string text, PEventGameState status) => Texts.Add($"{status}: {text}");
		}

		[Fact]
		public void EachNewPhaseHandsItsTextToTheHook()
		{
			var screen = new TestScreen();
			var go = new GameObject("PhaseCapture");
			go.transform.SetParent(screen.Host.Screen.Root.transform);
			var capture = go.AddComponent<PhaseCapture>();

			screen.Run("wait 0.1\nstate Bet 100 12\nstate Bet 100 11\nstate Play 150\nstate Win 310 5\nstate Bet 100 2000");

			Assert.Equal(new[] { "Bet: PLACE YOUR BETS 00:12", "Play: GAME IN PROGRESS", "Win: ROUND OVER 00:05", "Bet: PLACE YOUR BETS " }, capture.Texts);
		}
	}
}
