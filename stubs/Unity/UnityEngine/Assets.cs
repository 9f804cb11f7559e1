// Stand-in for Unity's AssetBundle and asset types (engine not available): prefabs built from view files, tables read as text, art as named placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static string RootPath = Path.Combine(AppContext.BaseDirectory, "AssetBundles");
		string _dir;
		readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		public static AssetBundle LoadFromFile(string bundle_name)
		{
			string dir = Path.Combine(RootPath, bundle_name);
			if (!Directory.Exists(dir)) { Debug.LogError("Unable to open archive file: " + dir); return null; }
			return new AssetBundle { _name = bundle_name, _dir = dir };
		}

		string FileOf(string name, params string[] exts) => exts.Select(e => Path.Combine(_dir, name + e)).FirstOrDefault(File.Exists);
		public bool Contains(string name) => FileOf(name, ".view", ".json", ".txt") != null;

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string file = FileOf(name, ".json", ".txt");
				return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!_prefabs.TryGetValue(name, out var go))
				{
					string file = FileOf(name, ".view");
					if (file == null) return null;
					_prefabs[name] = go = ParseView(File.ReadAllLines(file), file);
				}
				return type == typeof(GameObject) ? go : go.GetComponent(type);
			}
			return null;
		}


		// ---- view files: one line per object, 2 spaces per depth, "[!]name [: Comp Comp(args) ...]" ----
		internal static GameObject ParseView(IEnumerable<string> lines, string source)
		{
			GameObject root = null;
			var stack = new List<GameObject>();
			s_pending.Clear();
			foreach (var raw in lines)
			{
				string line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				int depth = (line.Length - line.TrimStart(' ').Length) / 2;
				line = line.Trim();
				int colon = line.IndexOf(" : ", StringComparison.Ordinal);
				string name = colon < 0 ? line : line.Substring(0, colon).Trim();
				bool inactive = name.StartsWith("!");
				var go = new GameObject(inactive ? name.Substring(1) : name, false);
				go._active_self = !inactive;
				if (depth == 0 || root == null) { if (root != null) throw new FormatException(source + ": more than one root"); root = go; }
				else go.transform.SetParentRaw(stack[Math.Min(depth, stack.Count) - 1].transform);
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				if (colon >= 0) AddViewComponents(go, line.Substring(colon + 3), source);
			}
			foreach (var (c, a) in s_pending) SetFields(c, a, root);
			s_pending.Clear();
			return root;
		}

		static readonly List<(Component, string)> s_pending = new List<(Component, string)>();
		static void SetFields(Component c, string args, GameObject root)
		{
			foreach (var part in args.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				int eq = part.IndexOf('=');
				string fname = part.Substring(0, eq).Trim(), val = part.Substring(eq + 1).Trim();
				System.Reflection.FieldInfo f = null;
				for (var t = c.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(fname, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f == null) { Debug.LogError("view: no field " + fname + " on " + c.GetType().Name); continue; }
				Type ft = f.FieldType;
				if (ft.IsArray)
				{
					var items = val.Split('|');
					var arr = Array.CreateInstance(ft.GetElementType(), items.Length);
					for (int i = 0; i < items.Length; i++) arr.SetValue(Conv(ft.GetElementType(), items[i].Trim(), root), i);
					f.SetValue(c, arr);
				}
				else f.SetValue(c, Conv(ft, val, root));
			}
		}
		static object Conv(Type t, string v, GameObject root)
		{
			if (t == typeof(string)) return v;
			if (t.IsEnum) return Enum.Parse(t, v);
			if (t.IsPrimitive) return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
			var tm = root.transform.FindDeep(v);
			if (tm == null) { Debug.LogError("view: no object " + v); return null; }
			if (t == typeof(GameObject)) return tm.gameObject;
			return tm.gameObject.GetComponent(t);
		}

		static void AddViewComponents(GameObject go, string spec, string source)
		{
			int i = 0;
			while (i < spec.Length)
			{
				if (char.IsWhiteSpace(spec[i])) { i++; continue; }
				int start = i;
				while (i < spec.Length && !char.IsWhiteSpace(spec[i]) && spec[i] != '(') i++;
				string type_name = spec.Substring(start, i - start);
				string args = null;
				if (i < spec.Length && spec[i] == '(')
				{
					var sb = new StringBuilder();
					int depth = 1;
					for (i++; i < spec.Length; i++)
					{
						if (spec[i] == '(') depth++;
						else if (spec[i] == ')' && --depth == 0) { i++; break; }
						sb.Append(spec[i]);
					}
					args = sb.ToString();
				}
				var type = FindComponentType(type_name);
				if (type == null) { Debug.LogError(source + ": no component type " + type_name); continue; }
				var c = type == typeof(Transform) ? go.transform : go.AttachComponent(type);
				if (args != null && type.Assembly != typeof(AssetBundle).Assembly) s_pending.Add((c, args));
				else if (args != null) c.OnViewArgs(args);
			}
		}

		static Type FindComponentType(string name)
		{
			lock (s_types)
			{
				if (s_types.TryGetValue(name, out var t) && t != null) return t;
				t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
					.SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
					.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
				return s_types[name] = t;
			}
		}
	}

	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text; }
		public string text => _text;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect, _name = texture?.name ?? "" };
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { _name = name };
	}
	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; _name = shader?.name ?? ""; }
		public Shader shader { get; set; }
		public void SetColor(string name, Color value) { }
		public void SetFloat(string name, float value) { }
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		[NonSerialized] Material[] _materials;
		public bool enabled { get => _enabled; set => _enabled = value; }
		public Material[] materials
		{
			get => _materials ??= new[] { new Material(Shader.Find("Standard")) { name = gameObject.name } };
			set => _materials = value;
		}
		public Material material { get => materials.Length > 0 ? materials[0] : null; set => materials = new[] { value }; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// the enabled camera tagged "MainCamera" on an active object
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.SceneObjects())
					if (go._tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		// a plain orthographic mapping: orthographicSize world units above the camera reach the top of the screen
		float PixelsPerUnit => Screen.height / (2f * orthographicSize);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
		}
	}

	/// A download: a file:// URL reads the file; anything else fails with "no network".
	public class WWW
	{
		readonly int _frame;
		byte[] _bytes;
		public string url { get; }
		public string error { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			_frame = Time.frameCount;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = new Uri(url).LocalPath;
				if (File.Exists(path)) _bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
			}
			else error = "no network";
		}
		public bool isDone => Time.frameCount > _frame;
		public byte[] bytes => isDone ? _bytes ?? new byte[0] : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) };
	}
}
namespace UnityEngine
{
	static class ViewFind
	{
		public static Transform FindDeep(this Transform tm, string name)
		{
			if (tm.name == name) return tm;
			foreach (Transform c in tm) { var f = c.FindDeep(name); if (f != null) return f; }
			return null;
		}
	}
}
