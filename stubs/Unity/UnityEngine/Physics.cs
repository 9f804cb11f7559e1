// Stand-in for Unity's Collider, Rigidbody and Physics (engine not available): boxes that raise trigger messages when they overlap,
// unless their layers are set to ignore each other (the project's layer collision matrix); no physics simulation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		public bool enabled { get => _enabled; set => _enabled = value; }
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }
		internal virtual Vector3 LocalSize => Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = LocalSize;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}

		// each frame: enabled colliders on active objects that overlap, one being a trigger
		internal static void CheckTriggers()
		{
			var live = GameObject.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g._components.OfType<Collider>()).Where(c => c._enabled && !IsNull(c)).ToList();
			var bounds = live.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && bounds[i].Intersects(bounds[j])
						&& !Physics.GetIgnoreLayerCollision(live[i].gameObject.layer, live[j].gameObject.layer))
					{
						var pair = live[i].GetInstanceID() < live[j].GetInstanceID() ? (live[i], live[j]) : (live[j], live[i]);
						now.Add(pair);
						Notify(pair, s_touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
					}
			foreach (var pair in s_touching)
				if (!now.Contains(pair) && !IsNull(pair.Item1) && !IsNull(pair.Item2)) Notify(pair, "OnTriggerExit");
			s_touching = now;
		}
		static void Notify((Collider a, Collider b) pair, string message)
		{
			Send(pair.a, pair.b, message);
			Send(pair.b, pair.a, message);
		}
		static void Send(Collider to, Collider other, string message)
		{
			if (IsNull(to)) return;
			foreach (var c in to.gameObject._components.ToArray())
				if (c is MonoBehaviour mb && mb._awoken && !IsNull(mb)) EngineLoop.Call(mb, message, other);
		}
		internal static void ResetTriggers() => s_touching.Clear();
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalSize => size;

		// view args: x,y,z or x,y,z,trigger
		protected internal override void OnViewArgs(string args)
		{
			var p = args.Split(',').Select(s => s.Trim()).ToArray();
			size = new Vector3(F(p[0]), F(p[1]), F(p[2]));
			isTrigger = p.Length > 3 && p[3] == "trigger";
		}
		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static class Physics
	{
		static readonly HashSet<(int, int)> s_ignored = new HashSet<(int, int)>();
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var pair = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
			if (ignore) s_ignored.Add(pair); else s_ignored.Remove(pair);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_ignored.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		// a force applied over one physics step (0.02 s)
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}
}
