/*
 * Shows an error panel for one player seat, following the Error and ErrorVisible model fields of
 * its Index. Setting Index unbinds the old index's events when one was bound, then binds the new
 * one; -1 means nothing bound yet.
 */
using org.ElvoMex.Core;
using org.ElvoMex.Core.Settings;
using org.ElvoMex.Tools;
using SolreTec;
using SolreTec.Common.Tools.Indexing;
using TMPro;
using UnityEngine;

namespace RocketGame.UI.Players
{
	public class PlayerError : Binder, IIndexed
	{
		[SerializeField] protected TMP_Text _errorText;
		[SerializeField] protected GameObject _errorContainer;

		public int Index
		{
			get => _index;
			set
			{
				if(_index == value) return;
				if(_index >= 0) UnBind();
				_index = value;
				Bind();
			}
		}

		private int _index = -1;

		public PlayerError()
		{
			AddAwake(AwakeThis);
		}

		private void AwakeThis()
		{
			OnErrorVisibleChanged(false);
		}

		private void Bind()
		{
			Model.EventManager.Bind<string>(Constants.OnChanged(CommonUtils.Field(Index, "Error")),
				OnErrorChanged);
			Model.EventManager.Bind<bool>(Constants.OnChanged(CommonUtils.Field(Index, "ErrorVisible")),
				OnErrorVisibleChanged);
		}

		private void UnBind()
		{
			Model.EventManager.UnBind<string>(Constants.OnChanged(CommonUtils.Field(Index, "Error")),
				OnErrorChanged);
			Model.EventManager.UnBind<bool>(Constants.OnChanged(CommonUtils.Field(Index, "ErrorVisible")),
				OnErrorVisibleChanged);
		}

		private void OnErrorVisibleChanged(bool errorVisible)
		{
			// Visibility is read from the model rather than the argument, so the Awake call with
			// false still reflects the stored flag.
			_errorContainer.SetActive(Model.GetBool($"P{Index}ErrorVisible"));
		}

		private void OnErrorChanged(string text)
		{
			// Replaces the word PILOT with ROCKET in each incoming message.
			_errorText.text = text.Replace("PILOT", "ROCKET");
		}
	}
}
