// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not available): lookups, enable state, lifecycle and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject _game_object;

		public GameObject gameObject => _game_object;
		public Transform transform => _game_object.transform;
		public override string name { get => _game_object.name; set => _game_object.name = value; }

		public T GetComponent<T>() => _game_object.GetComponent<T>();
		public T[] GetComponents<T>() => _game_object.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => _game_object.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _game_object.GetComponentsInChildren<T>(includeInactive);

		/// Not Unity API: receives the arguments written after the component's name in a view file.
		protected internal virtual void OnViewArgs(string args) { }

		internal virtual void DestroyComponent()
		{
			if (_destroyed) return;
			_destroyed = true;
			_game_object._components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool _awoken, _enable_called, _started;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!_awoken || IsNull(this) || !gameObject.activeInHierarchy) return;
				if (value) CallEnable(); else CallDisable();
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

		internal virtual void OnBecameActive()
		{
			if (!_awoken)
			{
				_awoken = true;
				EngineLoop.Register(this);
				EngineLoop.Call(this, "Awake");
				if (IsNull(this) || !gameObject.activeInHierarchy) return;
			}
			if (_enabled) CallEnable();
		}
		internal virtual void OnBecameInactive() => CallDisable();

		void CallEnable()
		{
			if (_enable_called) return;
			_enable_called = true;
			EngineLoop.Call(this, "OnEnable");
		}
		void CallDisable()
		{
			if (!_enable_called) return;
			_enable_called = false;
			EngineLoop.Call(this, "OnDisable");
		}

		internal void CallDestroy()
		{
			if (_destroyed) return;
			CallDisable();
			if (this is MonoBehaviour mb) mb.StopAllCoroutines();
			if (_awoken) EngineLoop.Call(this, "OnDestroy");
			EngineLoop.Unregister(this);
		}

		internal override void DestroyComponent()
		{
			if (_destroyed) return;
			CallDestroy();
			base.DestroyComponent();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (IsNull(this) || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine);
		}
		public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => c.Root == routine);
		public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

		internal override void OnBecameInactive()
		{
			base.OnBecameInactive();
			StopAllCoroutines();
		}
	}
}
