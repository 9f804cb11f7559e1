// Stand-in for Unity's Object (engine not available): names, destroyed-reads-as-null, Destroy, Instantiate (a copy of the hierarchy with its components' fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string _name = "";
		[NonSerialized] internal bool _destroyed;
		[NonSerialized] internal bool _destroy_pending;
		[NonSerialized] readonly int _id = ++s_next_id;
		static int s_next_id;

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => _id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
		public override int GetHashCode() => _id;

		// ---- destruction ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			if (t > 0f) { EngineLoop.ScheduleDestroy(obj, Time.time + t); return; }
			if (obj._destroy_pending) return;
			obj._destroy_pending = true;
			EngineLoop.ScheduleDestroy(obj, -1f);
		}

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyObject();
			else if (obj is Component c) c.DestroyComponent();
			else obj._destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) { }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) => InstantiateAt(original, null, false);
		public static Object Instantiate(Object original, Transform parent) => InstantiateAt(original, parent, false);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => InstantiateAt(original, parent, instantiateInWorldSpace);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);

		static Object InstantiateAt(Object original, Transform parent, bool world_stays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			if (original is GameObject || original is Component)
			{
				GameObject src_go = original is GameObject g ? g : ((Component)original).gameObject;
				GameObject copy = CopyHierarchy(src_go, map);
				foreach (var pair in map)
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
				Transform t = copy.transform;
				if (!ReferenceEquals(parent, null)) t.SetParent(parent, world_stays);
				copy.EnterScene();
				return map[original];
			}
			var clone = (Object)Activator.CreateInstance(original.GetType(), true);
			map[original] = clone;
			CopyFields(original, clone, map);
			clone._name = original._name;
			return clone;
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go._active_self = src._active_self;
			go._layer = src._layer;
			go._tag = src._tag;
			map[src] = go;
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			dt._local_position = st._local_position;
			dt._local_rotation = st._local_rotation;
			dt._local_scale = st._local_scale;
			foreach (var c in src._components)
			{
				if (c is Transform || IsNull(c)) continue;
				map[c] = go.AttachComponent(c.GetType());
			}
			foreach (var child in st._children)
			{
				var cc = CopyHierarchy(child.gameObject, map);
				cc.transform.SetParent(dt, false);
			}
			return go;
		}

		// copies the fields a saved prefab would carry: the game's public and [SerializeField] fields (Unity's rule);
		// for the stand-ins of this assembly every field but the engine's own bookkeeping ([NonSerialized])
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool all = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !all || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (TryCopyValue(f.GetValue(src), f.FieldType, map, 0, all, out object nv)) f.SetValue(dst, nv);
				}
			}
		}

		static bool TryCopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, bool all, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
			if (v is Delegate) return all;
			if (depth > 8) return false;
			Type type = v.GetType();
			if (v is Array arr)
			{
				var na = Array.CreateInstance(type.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) { TryCopyValue(arr.GetValue(i), null, map, depth + 1, all, out var e); na.SetValue(e, i); }
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) { TryCopyValue(e, null, map, depth + 1, all, out var ne); nl.Add(ne); }
				result = nl;
				return true;
			}
			if (type.Namespace != null && type.Namespace.StartsWith("System")) return false;
			if (!(type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(SerializableAttribute), false)) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return all || declared == null;
			object copy = Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && TryCopyValue(f.GetValue(v), f.FieldType, map, depth + 1, all || type.Assembly == typeof(Object).Assembly, out var fv)) f.SetValue(copy, fv);
			result = copy;
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)] public abstract class PropertyAttribute : Attribute { }
}
