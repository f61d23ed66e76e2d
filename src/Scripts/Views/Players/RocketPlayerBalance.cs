/*
 * PlayerBalance for one seat. It reads Balance, Currency and BalanceUpdateBlock from model fields
 * keyed by Index and reports display changes as OnLocalBalanceChange with the index. Setting Index
 * moves the subscriptions: the old index is unbound if one was set, then the new one is bound.
 */
using System;
using org.ElvoMex.Core.Utils;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools;
using RocketGame.Tools;
using SolreTec;
using SolreTec.Common.Device;
using SolreTec.Common.Tools.Indexing;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class RocketPlayerBalance : PlayerBalance, IIndexed
	{
		public int Index
		{
			get => _index;
			set
			{
				if (_index == value) return;
				if (_index >= 0) UnBind();
				_index = value;
				Bind();
			}
		}

		protected override long Balance => Model.GetLong(CommonUtils.Field(Index, "Balance"));
		protected override string Currency => Model.GetString(CommonUtils.Field(Index, "Currency"));
		protected override bool OuterBalanceUpdateBlock => Model.GetBool(CommonUtils.Field(Index, "BalanceUpdateBlock"));
		/// <summary>
		/// -1 marks no index yet, so the first assignment binds without unbinding.
		/// </summary>
		private int _index = -1;

		protected override void SendStatsChangeBalance(long newBalance)
		{
			base.SendStatsChangeBalance(newBalance);
			Model.EventManager.Invoke("OnLocalBalanceChange", Index, newBalance);
		}

		protected override void Bind()
		{
			base.Bind();
			Model.EventManager.Bind(Constants.OnChanged(CommonUtils.Field(Index, "Balance")), OnBalanceChanged);
			// Changes to the outer block flag recompute BlockSetText through OnBalanceUpdateBlock.
			Model.EventManager.Bind(Constants.OnChanged(CommonUtils.Field(Index, "BalanceUpdateBlock")), OnBalanceUpdateBlock);
		}

		protected override void UnBind()
		{
			base.UnBind();
			Model.EventManager.UnBind(Constants.OnChanged(CommonUtils.Field(Index, "Balance")), OnBalanceChanged);
			Model.EventManager.UnBind(Constants.OnChanged(CommonUtils.Field(Index, "BalanceUpdateBlock")), OnBalanceUpdateBlock);
		}
	}
}
