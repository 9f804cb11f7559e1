// Stand-in for Unity's Transform (engine not available): the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 _local_position = Vector3.zero;
		internal Quaternion _local_rotation = Quaternion.identity;
		internal Vector3 _local_scale = Vector3.one;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		protected Transform() { }

		/// Not Unity API: view args `Transform(layer=name;position=x,y,z)` give the object's layer and local position.
		protected internal override void OnViewArgs(string args)
		{
			foreach (string pair in args.Split(';'))
			{
				string[] kv = pair.Split('=');
				string value = kv.Length > 1 ? kv[1].Trim() : "";
				if (kv[0].Trim() == "layer") gameObject.layer = LayerMask.NameToLayer(value);
				else if (kv[0].Trim() == "position")
				{
					float[] p = System.Array.ConvertAll(value.Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
					_local_position = new Vector3(p[0], p[1], p[2]);
				}
			}
		}

		// ---- hierarchy ----
		public Transform parent { get => _parent; set => SetParent(value, true); }
		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];
		public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, null) || Object.IsNull(parent)) parent = null;
			if (parent == _parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			var go = gameObject;
			bool was_active = go.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				_local_scale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (go._in_scene && was_active != go.activeInHierarchy) go.ActiveInHierarchyChanged();
		}
		internal void SetParentRaw(Transform parent)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = parent;
			if (parent != null) parent._children.Add(this);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				Transform found = null;
				foreach (var c in t._children)
					if (c.name == part && !Object.IsNull(c)) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		// ---- space ----
		public Vector3 localPosition { get => _local_position; set => _local_position = value; }
		public Quaternion localRotation { get => _local_rotation; set => _local_rotation = value; }
		public Vector3 localScale { get => _local_scale; set => _local_scale = value; }

		public Vector3 position
		{
			get => _parent == null ? _local_position : _parent.TransformPoint(_local_position);
			set => _local_position = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? _local_rotation : _parent.rotation * _local_rotation;
			set => _local_rotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 lossyScale => _parent == null ? _local_scale : Vector3.Scale(_parent.lossyScale, _local_scale);

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;
	}
}
