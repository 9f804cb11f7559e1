/*
 * Base class for NGUI pages. Awake caches components and calls DoAwake. It then routes every child
 * UIButton's click to OnButtonUp, collects the scale and position tweens, and listens for
 * REFRESH_UI_ALL until OnDestroy. Show sets the visibility target and a fade time, and Update
 * fades the UIPanel alpha toward it. Subclasses plug in through the Do* hooks. With manual tween
 * control, enabling the object does nothing, and the subclass starts the fade through
 * ManualEnable.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;

public class Menu : MonoBehaviour {

	private UIPanel _local_ui_panel = null;

	protected GameObject _gameobject = null;
	protected Transform _transform;

	protected State _parent_state;

	private bool _is_show = true;
	private float _alpha = 1.0f;
	private float _show_time;

	private bool _is_enabled;

	private List<UITweener> _list_tween = new List<UITweener>();

	protected bool _is_menu_tween_manual_control = false;
	private bool _is_menu_manual_show = false;

	void Awake()
	{
		_gameobject = this.gameObject;
		_transform = this.transform;

		_local_ui_panel = this.GetComponent<UIPanel>();

		DoAwake();

		// DoAwake runs first, so buttons a subclass sets up there are hooked too.
		var buttons = _transform.GetComponentsInChildren<UIButton>();
		foreach( var btn in buttons )
		{
			// The delegate names the method as a string, so renaming OnButtonUp silently breaks
			// every button; parameters[0] carries the clicked button.
			EventDelegate ed = new EventDelegate(this, "OnButtonUp");
			ed.parameters[0] = new EventDelegate.Parameter(btn.gameObject);
			EventDelegate.Add(btn.onClick, ed );
		}

		TweenScale tween_scale = this.GetComponent<TweenScale>();
		if( null != tween_scale )
			_list_tween.Add( tween_scale );

		TweenPosition tween_position = this.GetComponent<TweenPosition>();
		if( null != tween_position )
			_list_tween.Add( tween_position );


		Broadcaster<string>.EnableListener(GAME_EVENT.REFRESH_UI_ALL, OnRefreshUIAll);
		
	}

	void OnDestroy()
	{
		Broadcaster<string>.DisableListener(GAME_EVENT.REFRESH_UI_ALL, OnRefreshUIAll);
	}

	private void OnRefreshUIAll( string event_name)
	{
		RefreshUI(event_name);
	}

	void Start()
	{
		DoStart();
	}

	void Update()
	{
		DoUpdate();

		if( _is_enabled == false )
			return;

		// A fade time of 0 means an instant show or hide, which Show already applied, so no fading
		// runs.
		if( _show_time == 0 )
			return;

		if( _is_menu_tween_manual_control == true )
		{
			if( _is_menu_manual_show == true )
				setMenuAlpha();
		}else{
			setMenuAlpha();
		}
	}

	private void setMenuAlpha()
	{
		if( _is_show == true )
		{
			// Example: with a fade time of 0.3 s at 60 fps, each frame adds about 0.056, so a
			// fade-in takes about 18 frames.
			_alpha += Time.deltaTime/_show_time;
			_alpha = Mathf.Min(_alpha , 1.0f);	
		}else{
			_alpha -= Time.deltaTime/_show_time;
			// Fading out from 1 at 0.3 s per unit reaches -0.1 after about 0.33 s; only then is
			// the object deactivated.
			if( _alpha < -0.1f )
			{
				_gameobject.SetActive(false);

				// Clearing this means a manually controlled menu needs another ManualEnable call
				// before it fades again.
				_is_menu_manual_show = false;
			}
		}

		if( null != _local_ui_panel )
		{
			_local_ui_panel.alpha  = _alpha;
		}
	}

	void OnEnable()
	{
		if( _is_menu_tween_manual_control )
			return;

		setEnable();
	}

	protected void ManualEnable()
	{
		_is_menu_manual_show = true;
		setEnable();
	}

	private void setEnable()
	{
		_is_enabled = true;
		// Starts transparent when a fade time is set, so Update fades it in from 0.
		if( _show_time == 0 )
			_alpha = 1.0f;
		else
			_alpha = 0f;

		for( int i = 0 ; i < _list_tween.Count ; ++i )
		{
			UITweener obj = _list_tween[i];
			// Tweens restart from their beginning on every enable rather than resuming.
			obj.ResetToBeginning();
			obj.PlayForward();
		}	
	}

	public void LinkStateToMenu(State parent_state)
	{
		_parent_state = parent_state;
		DoLinkStateToMenu();
	}

	public void RefreshUI(string event_name = "")
	{
		DoRefreshUI(event_name);
	}

	public void Show( bool is_show , float time = 0f )
	{
		// The fade time is stored before SetActive, so the OnEnable that follows already sees it
		// and starts the alpha at 0.
		_is_show = is_show;
		_show_time = time;

		if( _is_show )
		{
			_gameobject.SetActive(is_show);
			DoShow();
		}else{
			if( time == 0 )
			{
				_alpha = 0f;	
				_gameobject.SetActive(is_show);
			}else{
				// A timed hide keeps the object active at full alpha and leaves the fade-out and
				// deactivation to Update.
				_alpha = 1f;	
			}
		}

		if( null != _local_ui_panel )
		{
			_local_ui_panel.alpha  = _alpha;
		}
	}

	public void OnButtonUp( GameObject go )
	{
		if( null != MainGame.Inst )
			MainGame.Inst.OnButtonUp(go);

		DoOnButtonUp(go);
	}

	public void OnInputSubmit( GameObject go )
	{
		UIInput lb = go.GetComponent<UIInput>();

		if( null != MainGame.Inst )
			MainGame.Inst.OnInputSubmit(go, lb.value );
	}

	public void OnInputChanged( GameObject go )
	{
		if( null != MainGame.Inst )
			MainGame.Inst.OnInputChanged(go);
	}


	//Menu Func
	protected virtual void DoAwake(){}
	protected virtual void DoStart(){}
	protected virtual void DoShow(){}
	protected virtual void DoUpdate(){}
	protected virtual void DoOnButtonUp( GameObject go ){}
	protected virtual void DoLinkStateToMenu(){}
	protected virtual void DoRefreshUI(string event_name){}
}
