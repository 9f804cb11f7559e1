// Stand-in for Unity's player loop (engine not available): one fixed-step frame per Tick, messages found by reflection, coroutines, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// Not Unity API: the frame loop the start program (and tests) drive.
	public static class EngineLoop
	{
		public static float FrameTime = 1f / 30f;
		public static bool IsQuitRequested { get; private set; }
		static bool s_quit_sent;
		internal static bool s_in_frame;

		static readonly List<Behaviour> s_live = new List<Behaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> s_next_frame = new List<Action>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// ---- frames ----
		public static void Tick()
		{
			if (s_quit_sent) return; // the player has quit: no more frames
			s_in_frame = true;
			Input.BeginFrame();
			var answers = s_next_frame.ToArray();
			s_next_frame.Clear();
			foreach (var answer in answers) try { answer(); } catch (Exception ex) { Debug.LogException(ex); }
			foreach (var b in Snapshot())
				if (!b._started && b.isActiveAndEnabled && !Object.IsNull(b)) { b._started = true; Call(b, "Start"); }
			RunMessage("Update");
			StepCoroutines(Coroutine.Phase.Frame);
			Animation.AdvanceAll(Snapshot(), Time.deltaTime);
			RunMessage("LateUpdate");
			GUILayout.BeginFrame();
			RunMessage("OnGUI");
			Collider.CheckTriggers();
			StepCoroutines(Coroutine.Phase.Fixed);
			StepCoroutines(Coroutine.Phase.EndOfFrame);
			RunDestroys();
			if (IsQuitRequested) SendQuit();
			Time.Advance();
			s_in_frame = false;
		}

		// Application.Quit: OnApplicationQuit goes out at the end of the frame (at once when called between frames)
		internal static void RequestQuit()
		{
			IsQuitRequested = true;
			if (!s_in_frame) SendQuit();
		}
		static void SendQuit()
		{
			if (s_quit_sent) return;
			s_quit_sent = true;
			foreach (var b in Snapshot()) Call(b, "OnApplicationQuit");
		}
		/// a service's answer, given at the start of the next frame
		internal static void NextFrame(Action answer) => s_next_frame.Add(answer);

		public static void RunFrames(int n) { for (int i = 0; i < n && !IsQuitRequested; i++) Tick(); }
		public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f));

		public static void Reset()
		{
			GameObject.ResetScene();
			s_live.Clear();
			s_coroutines.Clear();
			s_destroy.Clear();
			s_next_frame.Clear();
			IsQuitRequested = s_quit_sent = s_in_frame = false;
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
			PlayerPrefs.Reset();
			Collider.ResetTriggers();
			GUILayout.Reset();
			Application.Reset();
			Social.Reset();
			GameServices.Reset();
		}

		static Behaviour[] Snapshot() => s_live.ToArray();
		static void RunMessage(string message)
		{
			foreach (var b in Snapshot())
				if (b._started && !Object.IsNull(b) && b.isActiveAndEnabled && !b.gameObject._destroy_pending) Call(b, message); // an object destroyed this frame updates no more
		}

		internal static void Register(Behaviour b) => s_live.Add(b);
		internal static void Unregister(Behaviour b) => s_live.Remove(b);

		internal static void ScheduleDestroy(Object o, float at) => s_destroy.Add(new KeyValuePair<Object, float>(o, at));
		static void RunDestroys()
		{
			var due = s_destroy.Where(p => p.Value <= Time.time).ToList();
			s_destroy.RemoveAll(p => p.Value <= Time.time);
			foreach (var p in due) Object.DestroyNow(p.Key);
		}

		// ---- messages ----
		/// the most derived instance method of that name (any access) taking no argument, or (when one_arg) preferably one
		internal static MethodInfo FindMethod(Type type, string name, bool one_arg = true)
		{
			if (!s_methods.TryGetValue(type, out var table)) s_methods[type] = table = new Dictionary<string, MethodInfo>();
			string key = one_arg ? name + "/1" : name;
			if (table.TryGetValue(key, out var m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= (one_arg ? 1 : 0))
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return table[key] = m;
		}

		/// calls a message on a behaviour if its class defines it; a returned IEnumerator runs as a coroutine
		internal static bool Call(Behaviour b, string message) => Invoke(b, FindMethod(b.GetType(), message, false), null);
		internal static bool Call(Behaviour b, string message, object arg) => Invoke(b, FindMethod(b.GetType(), message), arg);
		static bool Invoke(Behaviour b, MethodInfo m, object arg)
		{
			if (m == null) return false;
			try
			{
				var ret = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (ret is IEnumerator e && b is MonoBehaviour mb && !Object.IsNull(mb) && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			c.Step();
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var c in s_coroutines)
				if (c.Owner == (object)owner && match(c)) c.Done = true;
			s_coroutines.RemoveAll(c => c.Done);
		}
		static void StepCoroutines(Coroutine.Phase phase)
		{
			foreach (var c in s_coroutines.ToArray())
				if (!c.Done && c.Ready(phase)) c.Step();
			s_coroutines.RemoveAll(c => c.Done);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Frame, Fixed, EndOfFrame }
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Root;
		internal bool Done;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		double _until;
		int _resume_frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner; Root = routine;
			_stack.Push(routine);
		}

		internal bool Ready(Phase phase)
		{
			switch (_wait)
			{
				case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
				case WaitForFixedUpdate _: return phase == Phase.Fixed;
				case WaitForSeconds _: return phase == Phase.Frame && Time.s_time + 1e-5 >= _until;
				case Coroutine c: return phase == Phase.Frame && c.Done;
				case WWW w: return phase == Phase.Frame && w.isDone;
				default: return phase == Phase.Frame && Time.frameCount >= _resume_frame;
			}
		}

		internal void Step()
		{
			while (!Done)
			{
				if (Object.IsNull(Owner)) { Done = true; return; }
				var top = _stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Done = true; return; }
				if (!moved)
				{
					_stack.Pop();
					if (_stack.Count == 0) { Done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { _stack.Push(nested); continue; }
				_wait = y;
				_resume_frame = EngineLoop.s_in_frame ? Time.frameCount + 1 : Time.frameCount;
				if (y is WaitForSeconds ws) _until = Time.s_time + ws._seconds;
				return;
			}
		}
	}

	public static class Time
	{
		internal static double s_time, s_real;
		static float s_scale = 1f;
		public static float deltaTime => EngineLoop.FrameTime * s_scale;
		public static float unscaledDeltaTime => EngineLoop.FrameTime;
		public static float time => (float)s_time;
		public static float realtimeSinceStartup => (float)s_real;
		public static float timeScale { get => s_scale; set => s_scale = Math.Max(0f, value); }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			s_time += deltaTime;
			s_real += EngineLoop.FrameTime;
			frameCount++;
		}
		internal static void Reset() { s_time = s_real = 0; s_scale = 1f; frameCount = 0; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();

		/// Not Unity API: the key is pressed on the next frame and released on the frame after.
		public static void SetKeyDown(KeyCode key) => s_pending.Add(key);

		public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
		public static bool GetKey(KeyCode key) => s_held.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

		internal static void BeginFrame()
		{
			s_up.Clear();
			foreach (var k in s_held) if (!s_pending.Contains(k)) s_up.Add(k);
			s_down.Clear();
			s_down.UnionWith(s_pending);
			s_held = new HashSet<KeyCode>(s_pending);
			s_pending.Clear();
		}
		internal static void Reset() { s_pending.Clear(); s_down.Clear(); s_up.Clear(); s_held.Clear(); }
	}

	public enum KeyCode
	{
		Space = 32, Escape = 27, Alpha1 = 49,
		A = 97, D = 100, F = 102, J = 106, L = 108, S = 115, Z = 122,
		Keypad1 = 257, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F9 = 290,
		LeftControl = 306,
	}
}
