// Stand-in for the SolreTec cabinet framework: the per-player key names (SolreTec), the middleware's game
// state and bets (SolreTec.Common.Internal.Middleware), the player devices (SolreTec.Common.Device),
// indexed parts (SolreTec.Common.Tools.Indexing), player colours and the player popup base.
using System.Collections.Generic;
using org.ElvoMex.Tools;
using SolreTec.Common.Internal.Middleware;
using TMPro;
using UnityEngine;
using ZalmeNo.Internal.Proto.Stellar;

namespace SolreTec
{
	public static class CommonUtils
	{
		public static string Field(this int playerIndex, string name) => "P" + playerIndex + name;

		public static string Event(int playerIndex, string name) => "On" + Field(playerIndex, name);
	}
}

namespace SolreTec.Common.Internal.Middleware
{
	public enum MwBetStatus
	{
		None,
		Play,
		Win,
		Lose
	}

	public class MwBet
	{
		public MwBetStatus Status { get; set; }
		public long Bet { get; set; }
		public long Kf { get; set; }
		public long Win { get; set; }

		public override string ToString() => $"{{Status={Status}, Bet={Bet}, Kf={Kf}, Win={Win}}}";
	}

	public class MwFreestyle
	{
		public long FreestyleFinalValue { get; set; }
	}

	public class MwGameState
	{
		public PEventGameState Status { get; set; }
		public long KfValue { get; set; }
		public long EndTime { get; set; }
		public long CurrentTime { get; set; }
		public bool IsTurbo { get; set; }
		public MwFreestyle Freestyle { get; set; }
	}
}

namespace SolreTec.Common.Device
{
	public enum ECustomInputCode
	{
		None,
		Bet,
		Take
	}

	public abstract class APlayerDevice
	{
		public int PlayerIndex { get; protected set; }
	}

	public interface IPlayerDeviceSubscriber
	{
		void PlayerDeviceUpdate(APlayerDevice device);
	}
}

namespace SolreTec.Common.Tools.Indexing
{
	public interface IIndexed
	{
		int Index { get; set; }
	}

	public abstract class AIndexedBinder : Binder, IIndexed
	{
		private int _index = -1;
		private bool _bound;

		public int Index
		{
			get => _index;
			set
			{
				if (_bound && _index == value)
					return;
				if (_bound)
					Unbind();
				_index = value;
				Bind();
				_bound = true;
			}
		}

		protected abstract void Bind();

		protected abstract void Unbind();
	}
}

namespace SolreTec.Common.GameComponents.Colors
{
	public class PlayerColorSpriteCollection : ScriptableObject
	{
		public List<Sprite> sprites = new List<Sprite>();

		public Sprite GetSprite(int playerIndex) => sprites[(playerIndex - 1) % sprites.Count];
	}
}

namespace SolreTec.Common.GameComponents.GameEvent.Popup
{
	public abstract class APlayerPopup : MonoBehaviourTool
	{
		[SerializeField] protected TMP_Text _title;
		[SerializeField] protected TMP_Text _value;

		public virtual void Show(string title, string value, int playerIndex)
		{
			_title.text = title;
			_value.text = value;
			gameObject.SetActive(true);
		}
	}
}
