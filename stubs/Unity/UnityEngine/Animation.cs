// Stand-in for Unity's Animation, AnimationState, AnimationClip and AnimationCurve (engine not available): named clips with lengths that play out over time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	[Serializable]
	public class AnimationState
	{
		internal bool _playing;
		public AnimationClip clip { get; internal set; }
		public string name => clip.name;
		public float length => clip.length;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> _states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name] => _states.FirstOrDefault(s => s.name == name);

		void AddClip(string name, float length)
		{
			var c = new AnimationClip { name = name, length = length };
			_states.RemoveAll(s => s.name == name);
			_states.Add(new AnimationState { clip = c });
			if (clip == null) clip = c;
		}

		// view args: clip=length,clip=length,...
		protected internal override void OnViewArgs(string args)
		{
			foreach (var part in args.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var kv = part.Split('=');
				AddClip(kv[0].Trim(), kv.Length > 1 ? float.Parse(kv[1], CultureInfo.InvariantCulture) : 1f);
			}
		}

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			var st = this[animation];
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var s in _states) s._playing = false;
			st._playing = true;
			st.time = 0f;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public bool IsPlaying(string name) => this[name]?._playing == true;
		public void Stop() { foreach (var s in _states) { s._playing = false; s.time = 0f; } }
		public void Stop(string name) { var s = this[name]; if (s != null) { s._playing = false; s.time = 0f; } }

		internal static void AdvanceAll(IEnumerable<Behaviour> live, float dt)
		{
			foreach (var b in live)
			{
				if (!(b is Animation a) || IsNull(a) || !a.isActiveAndEnabled) continue;
				foreach (var s in a._states)
				{
					if (!s._playing) continue;
					s.time += dt * s.speed;
					WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
					if (s.time >= s.length && mode != WrapMode.Loop && mode != WrapMode.PingPong && mode != WrapMode.ClampForever) { s._playing = false; s.time = 0f; }
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] _keys;
		readonly HashSet<float> _auto = new HashSet<float>();
		public AnimationCurve() { _keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys { get => (Keyframe[])_keys.Clone(); set => _keys = value.OrderBy(k => k.time).ToArray(); }
		public int length => _keys.Length;
		public Keyframe this[int index] => _keys[index];

		/// adds a key whose tangents, like those of the other keys added this way, follow the neighbouring keys
		public int AddKey(float time, float value)
		{
			int i = AddKey(new Keyframe(time, value));
			if (i < 0) return i;
			_auto.Add(time);
			for (int k = 0; k < _keys.Length; k++)
			{
				if (!_auto.Contains(_keys[k].time) || _keys.Length < 2) continue;
				Keyframe a = _keys[Math.Max(0, k - 1)], b = _keys[Math.Min(_keys.Length - 1, k + 1)];
				_keys[k].inTangent = _keys[k].outTangent = (b.value - a.value) / (b.time - a.time);
			}
			return i;
		}
		int AddKey(Keyframe key)
		{
			var list = _keys.ToList();
			if (list.Any(k => k.time == key.time)) return -1;
			list.Add(key);
			_keys = list.OrderBy(k => k.time).ToArray();
			return Array.FindIndex(_keys, k => k.time == key.time);
		}

		// cubic Hermite between the keys around time (clamped outside the keys)
		public float Evaluate(float time)
		{
			if (_keys.Length == 0) return 0f;
			if (time <= _keys[0].time) return _keys[0].value;
			if (time >= _keys[_keys.Length - 1].time) return _keys[_keys.Length - 1].value;
			int i = 0;
			while (_keys[i + 1].time < time) i++;
			Keyframe k0 = _keys[i], k1 = _keys[i + 1];
			float dt = k1.time - k0.time, t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * k0.value + (t3 - 2 * t2 + t) * dt * k0.outTangent + (-2 * t3 + 3 * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
		}
	}
}
