// Stand-in for Unity's Animation, AnimationState, AnimationClip and AnimationCurve (engine not available): named clips with lengths that play out over time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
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
	}

	public class Animation : Behaviour
	{
		List<AnimationState> _states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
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
		public bool IsPlaying(string name) => this[name]?._playing == true;
		public void Stop() { foreach (var s in _states) { s._playing = false; s.time = 0f; } }

		internal static void AdvanceAll(IEnumerable<Behaviour> live, float dt)
		{
			foreach (var b in live)
			{
				if (!(b is Animation a) || IsNull(a) || !a.isActiveAndEnabled) continue;
				foreach (var s in a._states)
				{
					if (!s._playing) continue;
					s.time += dt * s.speed;
					if (s.time >= s.length) { s._playing = false; s.time = 0f; }
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] _keys;
		public AnimationCurve() { _keys = new Keyframe[0]; }

		public Keyframe[] keys { get => (Keyframe[])_keys.Clone(); set => _keys = value.OrderBy(k => k.time).ToArray(); }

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
