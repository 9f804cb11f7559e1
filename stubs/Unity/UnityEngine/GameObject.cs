// Stand-in for Unity's GameObject (engine not available): components, activation and the scene's object list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _active_self = true;
		internal bool _in_scene;
		internal int _layer;
		internal string _tag = "Untagged";
		Transform _transform;

		static readonly List<GameObject> s_scene = new List<GameObject>();

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool in_scene)
		{
			_name = name;
			_transform = (Transform)AttachComponent(typeof(Transform));
			if (in_scene) { _in_scene = true; s_scene.Add(this); }
		}

		public GameObject gameObject => this;
		public Transform transform => _transform;
		public int layer { get => _layer; set => _layer = value; }
		public string tag { get => _tag; set => _tag = value; }
		public bool activeSelf => _active_self;
		public bool activeInHierarchy => _active_self && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);

		// ---- scene ----
		internal static IEnumerable<GameObject> SceneObjects() => s_scene.ToArray();
		public static IEnumerable<GameObject> AllRoots() => s_scene.Where(g => g._transform._parent == null).ToArray();

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string root = slash < 0 ? path : path.Substring(0, slash);
				foreach (var r in AllRoots())
				{
					if (r.name != root || !r.activeInHierarchy) continue;
					if (slash < 0) return r;
					var t = r.transform.Find(path.Substring(slash + 1));
					if (t != null) return t.gameObject; // a path reaches inactive children below an active root
				}
				return null;
			}
			foreach (var g in s_scene)
				if (g.name == name && !IsNull(g) && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (var g in s_scene)
				if (g._tag == tag && !IsNull(g) && g.activeInHierarchy) return g;
			return null;
		}

		// puts this hierarchy (built outside the scene: a prefab copy) into the scene and runs its lifecycle
		internal void EnterScene()
		{
			MarkInScene(this);
			if (activeInHierarchy) Activate(this);
		}
		static void MarkInScene(GameObject g)
		{
			if (!g._in_scene) { g._in_scene = true; s_scene.Add(g); }
			foreach (var c in g._transform._children) MarkInScene(c.gameObject);
		}

		// ---- activation ----
		public void SetActive(bool value)
		{
			if (_active_self == value) return;
			bool parent_active = _transform._parent == null || _transform._parent.gameObject.activeInHierarchy;
			_active_self = value;
			if (!_in_scene || !parent_active) return;
			if (value) Activate(this); else Deactivate(this);
		}

		internal void ActiveInHierarchyChanged()
		{
			if (activeInHierarchy) Activate(this); else Deactivate(this);
		}
		static void Activate(GameObject g)
		{
			if (!g._active_self || IsNull(g)) return;
			foreach (var c in g._components.ToArray())
				if (c is Behaviour b && !IsNull(b) && g.activeInHierarchy) b.OnBecameActive();
			foreach (var child in g._transform._children.ToArray())
				if (g.activeInHierarchy) Activate(child.gameObject);
		}
		static void Deactivate(GameObject g)
		{
			foreach (var c in g._components.ToArray())
				if (c is Behaviour b && !IsNull(b)) b.OnBecameInactive();
			foreach (var child in g._transform._children.ToArray())
				if (child.gameObject._active_self) Deactivate(child.gameObject);
		}

		// ---- components ----
		internal Component AttachComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (type.Assembly != typeof(GameObject).Assembly) SerializedDefaults(c, 0);
			c._game_object = this;
			_components.Add(c);
			return c;
		}

		// Unity's serializer never leaves a serialized field of a scene component null: strings are empty,
		// arrays and lists empty, and [Serializable] classes constructed.
		static void SerializedDefaults(object target, int depth)
		{
			if (depth > 6) return;
			for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(target) != null || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					var ft = f.FieldType;
					object value = null;
					if (ft == typeof(string)) value = "";
					else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
					else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(ft);
						SerializedDefaults(value, depth + 1);
					}
					if (value != null) f.SetValue(target, value);
				}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = AttachComponent(type);
			if (_in_scene && c is Behaviour b && activeInHierarchy) b.OnBecameActive();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in _components)
				if (type.IsInstanceOfType(c) && !IsNull(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() => _components.Where(c => c is T && !IsNull(c)).Cast<T>().ToArray();

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool include_inactive, List<T> list)
		{
			if (!include_inactive && !g.activeInHierarchy) return;
			foreach (var c in g._components)
				if (c is T t && !IsNull(c)) list.Add(t);
			foreach (var child in g._transform._children) Collect(child.gameObject, include_inactive, list);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour mb && !IsNull(mb)) received |= EngineLoop.Call(mb, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- destruction ----
		internal void DestroyObject()
		{
			if (_destroyed) return;
			bool was_active = _in_scene && activeInHierarchy;
			if (was_active) Deactivate(this);
			DestroyTree(this);
			_transform.SetParentRaw(null);
		}
		static void DestroyTree(GameObject g)
		{
			foreach (var c in g._components.ToArray())
				if (c is Behaviour b) b.CallDestroy();
			foreach (var child in g._transform._children.ToArray()) DestroyTree(child.gameObject);
			foreach (var c in g._components) c._destroyed = true;
			g._destroyed = true;
			s_scene.Remove(g);
		}

		internal static void ResetScene()
		{
			foreach (var g in s_scene.ToArray())
				if (!IsNull(g) && g._transform._parent == null) g.DestroyObject();
			s_scene.Clear();
		}
	}
}
