// Stand-in for Unity's engine (UnityEngine): Transform and RectTransform, the hierarchy and local/world placement.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal virtual void CopyLocal(Transform other)
		{
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var position = this.position;
			var rotation = this.rotation;
			var scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
				var parentScale = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
			gameObject.Changed(wasActive);
		}

		internal void SetParentRaw(Transform parent)
		{
			_parent?._children.Remove(this);
			_parent = parent;
			_parent?._children.Add(this);
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null)
				{
					localPosition = value;
					return;
				}
				var local = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				var scale = _parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public void SetSiblingIndex(int index)
		{
			// A transform with no parent keeps its place, unlike Unity, where root objects are
			// reordered too.
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
			}
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		internal override void CopyLocal(Transform other)
		{
			base.CopyLocal(other);
			if (other is RectTransform rect)
			{
				sizeDelta = rect.sizeDelta;
			}
		}

		public Rect rect
		{
			// The rect is always centred, with sizeDelta as its size, unlike Unity, which places
			// it by pivot and anchors.
			get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
		}
	}
}
