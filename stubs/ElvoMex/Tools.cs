// Stand-in for the ElvoMex framework's behaviour tools (org.ElvoMex.Tools, org.ElvoMex.Tools.Lists):
// MonoBehaviourTool (lifecycle callbacks added from constructors), Binder (model events bound at Start,
// unbound on destroy) and ItemsListPoolReactive (pooled list items rebuilt from a model field).
using System;
using System.Collections.Generic;
using org.ElvoMex.Core.Path;
using org.ElvoMex.Core.Settings;
using UnityEngine;

namespace org.ElvoMex.Tools
{
	public class MonoBehaviourTool : MonoBehaviourPath
	{
		private Action _awake;
		private Action _start;
		private Action _enable;
		private Action _disable;
		private Action _update;
		private Action _destroy;

		protected void AddAwake(Action action) => _awake += action;
		protected void AddStart(Action action) => _start += action;
		protected void AddEnable(Action action) => _enable += action;
		protected void AddDisable(Action action) => _disable += action;
		protected void AddUpdate(Action action) => _update += action;
		protected void AddDestroy(Action action) => _destroy += action;

		private void Awake() => _awake?.Invoke();
		private void Start() => _start?.Invoke();
		private void OnEnable() => _enable?.Invoke();
		private void OnDisable() => _disable?.Invoke();
		private void Update() => _update?.Invoke();
		private void OnDestroy() => _destroy?.Invoke();
	}

	public class Binder : MonoBehaviourTool
	{
		private readonly List<(string Name, Delegate Handler)> _bindings = new List<(string, Delegate)>();

		public Binder()
		{
			AddStart(BindOnStart);
			AddDestroy(UnBindAll);
		}

		protected virtual void BindOnStart()
		{
		}

		public void AutoBind(string name, Action handler) => Bind(name, handler);
		public void AutoBind<T>(string name, Action<T> handler) => Bind(name, handler);
		public void AutoBind<T1, T2, T3>(string name, Action<T1, T2, T3> handler) => Bind(name, handler);
		public void AutoBind<T1, T2, T3, T4>(string name, Action<T1, T2, T3, T4> handler) => Bind(name, handler);

		private void Bind(string name, Delegate handler)
		{
			Model.EventManager.Add(name, handler);
			_bindings.Add((name, handler));
		}

		private void UnBindAll()
		{
			foreach (var (name, handler) in _bindings)
				Model.EventManager.Remove(name, handler);
			_bindings.Clear();
		}
	}
}

namespace org.ElvoMex.Tools.Lists
{
	public abstract class AListItem<TData> : MonoBehaviourTool
	{
		public GameObject GameObject => gameObject;

		public abstract void SetData(TData data);
	}

	public abstract class ItemsListPoolReactive<TItem, TData> : Binder where TItem : AListItem<TData>
	{
		[SerializeField] private TItem _itemPrefab;
		[SerializeField] private Transform _container;

		protected abstract string Field { get; }

		protected List<TItem> GetListUI { get; } = new List<TItem>();

		protected ItemsListPoolReactive()
		{
			AddStart(StartThis);
		}

		protected virtual void StartThis()
		{
			AutoBind(Constants.OnChanged(Field), UpdateList);
		}

		protected virtual void UpdateList()
		{
			RefreshList(Model.Get<List<TData>>(Field) ?? new List<TData>());
		}

		protected void RefreshList(List<TData> data)
		{
			while (GetListUI.Count < data.Count)
				GetListUI.Add(Instantiate(_itemPrefab, _container));
			for (var i = 0; i < GetListUI.Count; i++)
			{
				GetListUI[i].gameObject.SetActive(i < data.Count);
				if (i < data.Count)
					GetListUI[i].SetData(data[i]);
			}
		}
	}
}
