// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, a parent/child hierarchy
// with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent => _parent;

		/// <summary>
		/// Only direct children are matched by name here; Unity's Find also follows slash-separated
		/// paths through descendants.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void SetSiblingIndex(int index)
		{
			if (_parent == null)
				return;
			_parent.children.Remove(this);
			_parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
		}

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			var local = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var local = (_parent == null ? point : _parent.InverseTransformPoint(point)) - localPosition;
			local = Quaternion.Inverse(localRotation) * local;
			return new Vector3(Divide(local.x, localScale.x), Divide(local.y, localScale.y), Divide(local.z, localScale.z));
		}

		private static float Divide(float value, float scale) => scale == 0f ? 0f : value / scale;

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var wasActive = gameObject.activeInHierarchy;
			SetParentSilently(newParent, worldPositionStays);
			gameObject.OnActivationChanged(wasActive);
		}

		internal void SetParentSilently(Transform newParent, bool worldPositionStays)
		{
			var worldPosition = position;
			var worldRotation = rotation;
			_parent?.children.Remove(this);
			_parent = newParent;
			_parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta;

		/// <summary>
		/// Here anchoredPosition is simply localPosition's x and y; Unity measures it from the
		/// anchor reference point, so the two agree only for some anchor setups.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				sizeDelta.x = size;
			else
				sizeDelta.y = size;
		}

		internal RectTransform Clone() => new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale, sizeDelta = sizeDelta };
	}
}
