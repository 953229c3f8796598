// Stand-in for the game engine's Transform: a parent chain of position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				// Local scale is left unchanged, whereas Unity's parent setter also adjusts it to
				// keep the world scale.
				localPosition = _parent ? _parent.InverseTransformPoint(p) : p;
				localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * r : r;
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (_parent) _parent.children.Remove(this);
			else Host.roots.Remove(gameObject);
			_parent = value;
			if (_parent) _parent.children.Add(this);
			else if (gameObject.live) Host.roots.Add(gameObject);
		}

		public Transform root { get { return _parent ? _parent.root : this; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>This transform first, then every descendant, depth first.</summary>
		internal List<Transform> Descendants()
		{
			var l = new List<Transform> { this };
			for (int i = 0; i < l.Count; i++) l.AddRange(l[i].children);
			return l;
		}

		public Vector3 position
		{
			get { return _parent ? _parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
		}
		/// <summary>
		/// Read-only here; Unity's rotation can be set too.
		/// </summary>
		public Quaternion rotation { get { return _parent ? _parent.rotation * localRotation : localRotation; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent ? _parent.TransformPoint(l) : l;
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 l = _parent ? _parent.InverseTransformPoint(w) : w;
			Vector3 v = Quaternion.Inverse(localRotation) * (l - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
	}
}
