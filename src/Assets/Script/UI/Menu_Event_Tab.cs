/*
 * Wraps one tab button and the panel it controls. The button's click is forwarded to the callback
 * given at construction. Select swaps the button sprite and shows or hides the linked panel. The
 * constructor needs a UIButton on parent.
 */
using UnityEngine;
using System;

public class Menu_Event_Tab {

	private GameObject _tab = null;
	private GameObject _link_tab_object = null;
	private UIButton _btn = null;

	private Action<GameObject> _OnTabClick = null;


	public Menu_Event_Tab(Transform parent,Transform link_tab_object_tm, Action<GameObject> OnTabClick)
	{
		_tab = parent.gameObject;
		_link_tab_object = link_tab_object_tm.gameObject;
		_btn = parent.GetComponent<UIButton>();
		_btn.Custom_OnClick = OnBtnClick;
		_OnTabClick = OnTabClick;

	}

	void OnBtnClick(GameObject obj)
	{
		if(_OnTabClick != null)
			_OnTabClick(obj);

	}

	public void Select(bool is_select)
	{
		if(is_select)
		{
			DevelopeCommon.DevCommon.ChangeNguiButtonSprite(_btn,"Popup_Store_01_tap");
			_link_tab_object.SetActive(true);
		}
		else 
		{
			DevelopeCommon.DevCommon.ChangeNguiButtonSprite(_btn,"Popup_Store_01_tap_alpha");
			_link_tab_object.SetActive(false);
		}
	}

	public GameObject GetGameObject()
	{
		return _tab;
	}
}
