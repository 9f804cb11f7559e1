// Stand-in for NGUI's UIButtonColor, UIButton (with the game's local Custom_OnClick), UIEventListener and UIToggle (NGUI not available): Click() plays a tap.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	State _state = State.Normal;
	public State state { get => _state; set { _state = value; OnStateChanged(); } }

	protected virtual void OnStateChanged() { }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// the game's change to NGUI: a plain callback run on click with the button's object
	public Action<GameObject> Custom_OnClick;

	string _normal_sprite, _hover_sprite, _pressed_sprite, _disabled_sprite;
	public Sprite normalSprite2D, hoverSprite2D, pressedSprite2D, disabledSprite2D;
	bool _collider_enabled = true;

	public string normalSprite { get => _normal_sprite; set { _normal_sprite = value; OnStateChanged(); } }
	public string hoverSprite { get => _hover_sprite; set { _hover_sprite = value; OnStateChanged(); } }
	public string pressedSprite { get => _pressed_sprite; set { _pressed_sprite = value; OnStateChanged(); } }
	public string disabledSprite { get => _disabled_sprite; set { _disabled_sprite = value; OnStateChanged(); } }

	/// a disabled button ignores clicks (NGUI turns its collider off) and shows its disabled state
	public bool isEnabled
	{
		get => enabled && _collider_enabled;
		set
		{
			_collider_enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	// the sprite on the button's object shows the sprite named for the current state
	protected override void OnStateChanged()
	{
		string name = state == State.Disabled ? _disabled_sprite : state == State.Pressed ? _pressed_sprite : state == State.Hover ? _hover_sprite : _normal_sprite;
		var sprite = GetComponent<UISprite>();
		if (!string.IsNullOrEmpty(name) && sprite != null) sprite.spriteName = name;
	}

	/// Not NGUI API: a tap on the button, as NGUI's camera would deliver it.
	public void Click()
	{
		if (!isEnabled || !gameObject.activeInHierarchy) return;
		var toggle = GetComponent<UIToggle>();
		if (toggle != null && toggle.enabled) toggle.isChecked = !toggle.isChecked;
		EventDelegate.Execute(onClick);
		Custom_OnClick?.Invoke(gameObject);
		var listener = GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null) listener.onClick(gameObject);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		var listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class UIToggle : MonoBehaviour
{
	public bool isChecked;

	protected internal override void OnViewArgs(string args) => isChecked = bool.Parse(args.Trim());
}
