/*
 * Runs the game screen with no engine, taking the server's and the devices' part from text
 * commands. The constructor resets the engine loop and seeds the shared Model with the player
 * count and indexes. It then builds a GameScreen, wires each player panel, records every
 * transform's built position and runs one frame. Execute parses a line and routes it to Model.Set,
 * the event manager, screen components or the frame loop; "show" prints what differs from
 * defaults. Invoke marks its argument array so that OnEventInvoked, which sees every Model event,
 * skips the host's own call and prints what the project sends in response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using org.ElvoMex.Core;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools.Anims;
using org.ElvoMex.Tools.Anims.AnimCore;
using RocketFootball.Animations;
using RocketGame;
using SolreTec;
using SolreTec.Common.Device;
using SolreTec.Common.Internal.Middleware;
using SolreTec.Common.Tools.Indexing;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketFootball.Example
{
	// Does Unity's part (the screen and its frames) and the cabinet's (devices, indexes, borders), and takes
	// the game server's part from commands, one a line; "show" prints the screen.
	public class ScreenHost
	{
		private const float FrameTime = 1f / 60f;

		private readonly TextWriter _out;
		private readonly Dictionary<Transform, Vector3> _builtPositions = new Dictionary<Transform, Vector3>();
		private object[] _hostArgs;

		public ScreenHost(int playersCount, TextWriter output, bool rocket = false)
		{
			// Invariant culture makes double.Parse in wait and state read a dot as the decimal
			// mark, whatever the machine's locale.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			_out = output;
			// Reset has to come before the screen is built: it clears the static behaviour list
			// and time, so behaviours from an earlier host stop getting frames.
			EngineLoop.Reset();
			Log.Output = output;
			Model.EventManager.Invoked += OnEventInvoked;
			Model.Set("PlayersCount", (long)playersCount);
			// Player numbers are 1-based: with 3 players this is [1, 2, 3], and the panel at
			// Players[i - 1] gets device and index i.
			Model.Set("ActivePlayerIndexes", Enumerable.Range(1, playersCount).ToList());
			Screen = new GameScreen(playersCount, rocket);
			for (var i = 1; i <= playersCount; i++)
			{
				var player = Screen.Players[i - 1];
				foreach (var subscriber in player.GetComponentsInChildren<IPlayerDeviceSubscriber>(true))
					subscriber.PlayerDeviceUpdate(new CabinetDevice(i));
				foreach (var indexed in player.GetComponentsInChildren<IIndexed>(true))
					indexed.Index = i;
				player.SetBorderSettings(playersCount, i - 1);
			}
			// Positions are taken before any frame runs, so show prints pos only for moves made
			// afterwards.
			foreach (var transform in Screen.Root.GetComponentsInChildren<Transform>(true))
				_builtPositions[transform] = transform.localPosition;
			RunFrames(1);
		}

		public GameScreen Screen { get; }

		public void Run(string script)
		{
			foreach (var line in script.Split('\n'))
				Execute(line);
		}

		public void Execute(string line)
		{
			// Text after # is dropped and runs of spaces collapse: "set Name 5  # note" gives
			// [set, Name, 5], and a blank line does nothing.
			var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			// Malformed arguments, such as an unknown enum name or a missing word, print bad
			// command; any other exception is logged and the host goes on.
			try
			{
				Execute(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				_out.WriteLine($"bad command: {line.Trim()} ({e.Message})");
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		private void Execute(string[] words)
		{
			switch (words[0])
			{
				case "state":
					var now = (long)(Time.time * 1000);
					// Times are Time.time in milliseconds: "state Play 250 3.5 turbo
					// freestyle=900" sets KfValue 250, EndTime now + 3500, IsTurbo and
					// FreestyleFinalValue 900. Any other extra word must parse as seconds, and the
					// last one wins.
					var state = new MwGameState { Status = Enum.Parse<PEventGameState>(words[1]), KfValue = long.Parse(words[2]), CurrentTime = now, EndTime = now };
					foreach (var word in words.Skip(3))
					{
						if (word == "turbo")
							state.IsTurbo = true;
						else if (word.StartsWith("freestyle="))
							state.Freestyle = new MwFreestyle { FreestyleFinalValue = long.Parse(word.Substring(10)) };
						else
							state.EndTime = now + (long)(double.Parse(word) * 1000);
					}
					Model.Set("GameState", state);
					break;
				case "set":
					Model.Set(words[1], ParseValue(string.Join(" ", words.Skip(2))));
					break;
				case "event":
					Invoke(words[1], words.Skip(2).Select(ParseValue).ToArray());
					break;
				case "bet":
					// Words are player, status, bet, kf and win, stored under that player's
					// PilotBet field.
					Model.Set(CommonUtils.Field(int.Parse(words[1]), "PilotBet"), new MwBet
					{
						Status = Enum.Parse<MwBetStatus>(words[2]), Bet = long.Parse(words[3]), Kf = long.Parse(words[4]), Win = long.Parse(words[5])
					});
					break;
				case "button":
					Invoke(CommonUtils.Event(int.Parse(words[1]), "DeviceBtn"), Enum.Parse<ECustomInputCode>(words[2]), true);
					break;
				case "popup":
					// Takes the panel's first FootballJackpotPopup, inactive ones included; a
					// panel without one fails as a bad command.
					Screen.Players[int.Parse(words[1]) - 1].GetComponentsInChildren<FootballJackpotPopup>(true)[0].Show(words[2], words[3], int.Parse(words[1]));
					break;
				case "send":
					// The path is written as show prints it; no match throws
					// InvalidOperationException, which is logged rather than reported as a bad
					// command.
					Screen.Root.GetComponentsInChildren<Transform>(true).First(t => PathOf(t) == words[1]).gameObject.SendMessage(words[2]);
					break;
				case "anim":
					Screen.Footballer.Play(words[1]);
					break;
				case "jackpots":
					Model.Set("Jackpots", words.Skip(1).Select(ParseJackpot).ToList());
					break;
				case "jackpot-win":
					var jackpot = new PEventJackpot { JackpotId = ulong.Parse(words[1]) };
					var amount = long.Parse(words[2]);
					// "jackpot-win 7 5000 global Shop" raises a global jackpot win with an
					// optional shop name; without global it is a local jackpot win.
					Invoke("OnGameEvent", words.Length > 3 && words[3] == "global"
						? new PGameEvent { GlobalJackpot = new PGameEventGlobalJackpot { Jackpot = jackpot, Amount = amount, ShopName = words.ElementAtOrDefault(4) ?? "" } }
						: new PGameEvent { Jackpot = new PGameEventJackpot { Jackpot = jackpot, Amount = amount } });
					break;
				case "wait":
					// Seconds become whole frames: 0.5 gives 30 and 0.008 gives none.
					RunFrames((int)Math.Round(double.Parse(words[1]) / FrameTime));
					break;
				case "show":
					foreach (var transform in Screen.Root.GetComponentsInChildren<Transform>(false))
					{
						var parts = Describe(transform);
						if (parts.Count > 0)
							_out.WriteLine($"{PathOf(transform)}: {string.Join(" ", parts)}");
					}
					break;
				default:
					_out.WriteLine($"unknown command: {words[0]}");
					break;
			}
		}

		/// <summary>
		/// Types are tried in order: "true" becomes a bool, "5" a long, a state name an
		/// EPilotPlayerStateType, "1,2,3" a List&lt;int&gt;, and anything else stays a string; a
		/// lone "1" is a long, not a list.
		/// </summary>
		private static object ParseValue(string text)
		{
			if (bool.TryParse(text, out var flag))
				return flag;
			if (long.TryParse(text, out var number))
				return number;
			if (Enum.TryParse<EPilotPlayerStateType>(text, out var status))
				return status;
			if (text.Contains(',') && text.Split(',').All(p => int.TryParse(p, out _)))
				return text.Split(',').Select(int.Parse).ToList();
			return text;
		}

		private static PEventJackpot ParseJackpot(string text)
		{
			// The format is id:name:order:type:minBet with an optional :accumulate that defaults
			// to 0; a colon inside the name shifts the fields.
			var parts = text.Split(':');
			return new PEventJackpot
			{
				JackpotId = ulong.Parse(parts[0]), JackpotName = parts[1], Order = uint.Parse(parts[2]),
				JpType = Enum.Parse<PEventJackpotType>(parts[3]), MinBet = ulong.Parse(parts[4]), Accumulate = parts.Length > 5 ? ulong.Parse(parts[5]) : 0UL
			};
		}

		private void Invoke(string name, params object[] args)
		{
			// The array reference is remembered so OnEventInvoked can tell this call from those
			// the project makes while handling it; each call passes a fresh array.
			_hostArgs = args;
			Model.EventManager.Invoke(name, args);
		}

		// what the project sends to parts outside it (sounds, balance stats, effects) is printed; the host's own
		// invocation comes first and is skipped once
		private void OnEventInvoked(string name, object[] args)
		{
			if (ReferenceEquals(args, _hostArgs))
			{
				_hostArgs = null;
				return;
			}
			if (name.EndsWith("Changed"))
				return;
			_out.WriteLine(name == "OnSoundManagerPlay" ? $"sound {args[0]}" : $"event {string.Join(" ", args.Prepend(name))}");
		}

		// as Unity does, an exception that a callback throws is logged and the next frame runs
		private void RunFrames(int count)
		{
			for (var i = 0; i < count; i++)
			{
				try
				{
					EngineLoop.RunFrame(FrameTime);
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}
		}

		private void LogException(Exception e) => _out.WriteLine($"log exception: {e.GetType().Name}: {e.Message}");

		/// <summary>
		/// The root gives an empty path and is left out of the others: Root/Panel/Label prints as
		/// Panel/Label.
		/// </summary>
		private string PathOf(Transform transform) =>
			transform.parent == null ? "" : transform.parent.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;

		private List<string> Describe(Transform transform)
		{
			var parts = new List<string>();
			var go = transform.gameObject;
			var components = go.GetComponents<Component>();
			var built = _builtPositions.TryGetValue(transform, out var position);
			// A transform recorded at build is compared with its built position; a newer one is
			// compared with zero and is printed only if it has more than one component.
			if (!Equals(transform.localPosition, built ? position : Vector3.zero) && (built || components.Length > 1))
				parts.Add($"pos={transform.localPosition}");
			if (!Equals(transform.localScale, Vector3.one))
				parts.Add($"scale={transform.localScale}");
			if (transform is RectTransform rect && !Equals(rect.sizeDelta, Vector2.zero))
				parts.Add($"size={rect.sizeDelta}");
			foreach (var component in components)
			{
				// Each component adds a part only for its first matching case; the Graphic check
				// below runs as well, so an Image also gets color, sprite and material values.
				switch (component)
				{
					case TMP_Text text when text.text != "":
						parts.Add($"\"{text.text}\"");
						break;
					case Image:
						parts.Add("image");
						break;
					case SkeletonGraphic skeleton when skeleton.AnimationState.GetCurrent(0) != null:
						parts.Add($"spine={skeleton.AnimationState.GetCurrent(0).Animation.Name}");
						break;
					case CanvasGroup group:
						parts.Add($"alpha={group.alpha:0.##}");
						break;
					case AxAnim anim when anim.IsPlaying:
						parts.Add($"anim={anim.Progress:0.##}");
						break;
					case AxScriptableAnim anim when anim.Path is { IsPlaying: true }:
						parts.Add($"anim={anim.Progress:0.##}");
						break;
					case Animator animator when animator.parameterValues.Count > 0 || animator.currentState != null:
						// Parameters follow "animator" as key=value, then the current state;
						// TrimEnd drops the trailing space left when there is no state.
						parts.Add(string.Join(" ", animator.parameterValues.Select(p => $"{p.Key}={p.Value}").Prepend("animator").Append(animator.currentState)).TrimEnd());
						break;
					case ParticleSystem particles when particles.isPlaying:
						parts.Add($"particles={particles.playCount}");
						break;
				}
				if (component is Graphic graphic)
				{
					if (!Equals(graphic.color, Color.white))
						parts.Add($"color={graphic.color}");
					if (graphic is Image image && image.sprite != null)
						parts.Add($"sprite={image.sprite.name}");
					parts.AddRange(graphic.material.floats.Select(f => $"{f.Key}={f.Value:0.##}"));
				}
			}
			return parts;
		}

		private class CabinetDevice : APlayerDevice
		{
			public CabinetDevice(int playerIndex)
			{
				PlayerIndex = playerIndex;
			}
		}
	}
}
