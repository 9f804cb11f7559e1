/*
 * Defines small wrappers that find NGUI sprites and buttons by child name and switch their lock,
 * tint and highlight, plus the infinity-mode map selection menu built from six of them. On show,
 * the menu unlocks maps up to a tier derived from the saved infinity stage and highlights the
 * saved selected map. Pressing a map button writes its index to the shared in-game settings and
 * save data, sets the starting round from that index, opens the infinity start popup and redraws
 * the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;

[Serializable]
public struct StageNode
{
	public UISprite _sp_btn;

	public UISprite _sp_black;

	public UISprite _sp_halo;

	public UISprite _sp_target;

	public UISprite _sp_lock;

	public UISprite _sp_lock2;

	public GameObject _go_title;

	/// <summary>
	/// Root transform last given to Set; Get returns it unchanged.
	/// </summary>
	private Transform _t;
	//==========================================================================================
	public Transform Get()
	{
		return _t;
	}

	//==========================================================================================
	public void Set(Transform t)
	{
		// Looks up every part under t by child name, so the node's prefab must contain all of
		// these names or the GetComponent chain fails.
		_t = t;
		_sp_btn = DevCommon.FindHierachyTmByNameContains(t, "btn_normal_stage").GetComponent<UISprite>();
		_sp_black = DevCommon.FindHierachyTmByNameEquals(t, "sp_black").GetComponent<UISprite>();
		_sp_halo = DevCommon.FindHierachyTmByNameEquals(t, "sp_halo").GetComponent<UISprite>();
		_sp_target = DevCommon.FindHierachyTmByNameEquals(t, "sp_target").GetComponent<UISprite>();
		_sp_lock = DevCommon.FindHierachyTmByNameEquals(t, "sp_lock").GetComponent<UISprite>();
		_sp_lock2 = DevCommon.FindHierachyTmByNameEquals(t, "lock_Sprite").GetComponent<UISprite>();
		_go_title = _sp_btn.transform.Find("lb_title").gameObject;
	}
}

[Serializable]
public struct DifficultyBtn
{
	public UISprite _sp_btn;

	public UIButton _btn;

	public UISprite _sp_halo;

	public UISprite _sp_lock;

	//==========================================================================================
	public DifficultyBtn(Transform t, int difficulty)
	{
		_sp_btn = null;
		// difficulty must be 0, 1 or 2; any other value leaves _sp_btn null when the next lines
		// use it.
		if (0 == difficulty)
		{
			_sp_btn = DevCommon.FindHierachyTmByNameEquals(t, "btn_difficulty_normal").GetComponent<UISprite>();
		}
		else if (1 == difficulty)
		{
			_sp_btn = DevCommon.FindHierachyTmByNameEquals(t, "btn_difficulty_hard").GetComponent<UISprite>();
		}
		else if (2 == difficulty)
		{
			_sp_btn = DevCommon.FindHierachyTmByNameEquals(t, "btn_difficulty_hell").GetComponent<UISprite>();
		}

		_btn = _sp_btn.GetComponent<UIButton>();
		_sp_halo = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_halo").GetComponent<UISprite>();
		_sp_lock = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_lock").GetComponent<UISprite>();
	}

	//==========================================================================================
	public void UnLock()
	{
		// Unlocked means white tint, hidden lock icon and a clickable button; Lock sets the
		// opposite three values.
		_sp_btn.color = Color.white;
		_sp_lock.enabled = false;
		_btn.isEnabled = true;
	}

	//==========================================================================================
	public void Lock()
	{
		_sp_btn.color = Color.gray;
		_sp_lock.enabled = true;
		_btn.isEnabled = false;
	}

	//==========================================================================================
	public void Select(bool is_select)
	{
		// Only the halo sprite shows selection; lock state is untouched.
		if (is_select)
		{
			_sp_halo.enabled = true;
		}
		else
		{
			_sp_halo.enabled = false;
		}
	}

}

[Serializable]
public struct MapBtn
{
	public UISprite _sp_btn;

	public UIButton _btn;

	public UISprite _sp_map_black;

	public UISprite _sp_lock;

	public UISprite _sp_difficulty_icon;

	public GameObject _sp_halo;

	/// <summary>
	/// Static, so one halo reference is shared by every MapBtn in the game, and selecting a button
	/// in any menu hides the one lit before it.
	/// </summary>
	public static GameObject _prev_glow;

	private bool _is_selected;

	//==========================================================================================
	public MapBtn(Transform t, int difficulty)
	{
		// difficulty is zero-based while the object names are one-based, e.g. 0 finds
		// "btn_short_cut_1".
		string btn_name = string.Format("btn_short_cut_{0}", difficulty + 1);

		_sp_btn = DevCommon.FindHierachyTmByNameEquals(t, btn_name).GetComponent<UISprite>();
		_btn = _sp_btn.GetComponent<UIButton>();
		_sp_map_black = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_black").GetComponent<UISprite>();
		_sp_lock = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_lock").GetComponent<UISprite>();
		_sp_difficulty_icon = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_icon_difficulty").GetComponent<UISprite>();
		_sp_halo = _sp_btn.transform.Find("sp_halo").gameObject;

		_is_selected = false;
	}

	//==========================================================================================
	public MapBtn(Transform t, int difficulty, bool infinity)
	{
		string btn_name = string.Format("btn_short_cut_{0}", difficulty + 1);

		_sp_btn = DevCommon.FindHierachyTmByNameEquals(t, btn_name).GetComponent<UISprite>();
		_btn = _sp_btn.GetComponent<UIButton>();
		_sp_map_black = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_black").GetComponent<UISprite>();
		_sp_lock = DevCommon.FindHierachyTmByNameEquals(_sp_btn.transform, "sp_lock").GetComponent<UISprite>();
		_sp_halo = _sp_btn.transform.Find("sp_halo").gameObject;

		_is_selected = false;

		// Buttons built with this constructor have no difficulty icon, so Lock and UnLock must be
		// called with is_infinity true to skip the icon code.
		_sp_difficulty_icon = null;
	}

	//==========================================================================================
	public void UnLock(bool is_infinity = false)
	{
		_sp_btn.color = Color.white;
		_sp_lock.enabled = false;
		_btn.isEnabled = true;

		if (is_infinity == true)
		{
			return;
		}

		_sp_difficulty_icon.enabled = true;
		// Values other than 0, 1 or 2 leave the icon showing whatever sprite it had before.
		switch (StaticClass_InGame.DIFFICULTY_INDEX)
		{
			case 0:
				_sp_difficulty_icon.spriteName = "difficult_1";
				break;
			case 1:
				_sp_difficulty_icon.spriteName = "difficult_2";
				break;
			case 2:
				_sp_difficulty_icon.spriteName = "difficult_3";
				break;
		}
	}

	//==========================================================================================
	public void Lock(bool is_infinity = false)
	{
		_sp_btn.color = Color.gray;
		_sp_lock.enabled = true;
		_btn.isEnabled = false;

		// Infinity buttons stop here since their icon is null.
		if (is_infinity == true)
		{
			return;
		}

		_sp_difficulty_icon.enabled = false;
	}

	//==========================================================================================
	public void Select(bool is_select)
	{
		// MapBtn is a struct, so this flag changes only the copy it is called on; the halo
		// GameObject is a shared reference, so the visible highlight still changes.
		_is_selected = is_select;

		if (is_select)
		{
			_sp_halo.SetActive(true);

			// turn off prev glow
			if (_prev_glow != null && _prev_glow != _sp_halo)
			{
				// Lets selecting a new button hide the previous halo without the caller tracking
				// which one was lit.
				_prev_glow.SetActive(false);
			}

			// Recorded even when it is the same halo, so the next selection compares against it.
			_prev_glow = _sp_halo;
		}
		else
		{
			_sp_halo.SetActive(false);
		}
	}

}

public class Menu_MainMenu_SelectInfinity : Menu
{
	private StateMainMenu _state_main_menu;

	private MapBtn _btn_map_1;

	private MapBtn _btn_map_2;

	private MapBtn _btn_map_3;

	private MapBtn _btn_map_4;

	private MapBtn _btn_map_5;

	private MapBtn _btn_map_6;

	/// <summary>
	/// Holds the highest unlocked map index after check_MapBtns_Lock, then the clicked map's index
	/// after a button press.
	/// </summary>
	private int _map_index;	

	/// <summary>
	/// Holds copies of the six structs in order, so list position i matches map index i and the
	/// saved ui_map_selected value.
	/// </summary>
	private List<MapBtn> _list_map_btn = new List<MapBtn>();

	//========================================================================================
	protected override void DoAwake()
	{
		//------------
		// 버튼들

		_btn_map_1 = new MapBtn(_transform, 0, true);
		// The third argument picks the constructor without a difficulty icon.
		_list_map_btn.Add(_btn_map_1);

		_btn_map_2 = new MapBtn(_transform, 1, true);
		_list_map_btn.Add(_btn_map_2);

		_btn_map_3 = new MapBtn(_transform, 2, true);
		_list_map_btn.Add(_btn_map_3);

		_btn_map_4 = new MapBtn(_transform, 3, true);
		_list_map_btn.Add(_btn_map_4);

		_btn_map_5 = new MapBtn(_transform, 4, true);
		_list_map_btn.Add(_btn_map_5);

		_btn_map_6 = new MapBtn(_transform, 5, true);
		_list_map_btn.Add(_btn_map_6);
	}

	//========================================================================================
	protected override void DoLinkStateToMenu()
	{
		_state_main_menu = _parent_state as StateMainMenu;
	}

	//==========================================================================================
	void check_MapBtns_Select()
	{
		// A saved index outside 0 to 5 matches no button, leaving every halo off.
		int select_btn_index = SavedData.Inst._game_stat.ui_map_selected;

		for (int i = 0; i < _list_map_btn.Count; ++i)
		{
			MapBtn btn = _list_map_btn[i];
			if (i == select_btn_index)
			{
				btn.Select(true);
			}
			else
			{
				btn.Select(false);
			}
		}
	}


	//========================================================================================
	void check_MapBtns_Lock()
	{
		// Each 20 stages of saved progress opens one more map, e.g. stage 45 gives index 2, so
		// maps 0 to 2 unlock and 3 to 5 lock.
		if (SavedData.Inst._game_stat.infinity_stage < 20)
		{
			_map_index = 0;
		}
		else if (SavedData.Inst._game_stat.infinity_stage < 40)
		{
			_map_index = 1;
		}
		else if (SavedData.Inst._game_stat.infinity_stage < 60)
		{
			_map_index = 2;
		}
		else if (SavedData.Inst._game_stat.infinity_stage < 80)
		{
			_map_index = 3;
		}
		else if (SavedData.Inst._game_stat.infinity_stage < 100)
		{
			_map_index = 4;
		}
		else if (SavedData.Inst._game_stat.infinity_stage < 120)
		{
			_map_index = 5;
		}
		else
		{
			// Stage 100 and above all give the last map, index 5.
			_map_index = 5;
		}

		// Buttons up to and including _map_index unlock; the flag true skips the difficulty icon
		// these buttons lack.
		for (int i = 0; i < _list_map_btn.Count; ++i)
		{
			MapBtn btn = _list_map_btn[i];

			if (i <= _map_index)
				btn.UnLock(true);
			else
				btn.Lock(true);
		}
	}

	//==========================================================================================
	protected override void DoShow()
	{
		refreshUI();
	}

	//==========================================================================================
	void refreshUI()
	{
		//------------
		check_MapBtns_Lock();

		//------------
		// 맵 선택된거 표시 하기 

		check_MapBtns_Select();
	}

	//==========================================================================================
	protected override void DoOnButtonUp(GameObject go)
	{
		// The close branch also hides this menu with a 0.3 second transition; it does not return,
		// so the map check below still runs, but close-button names do not contain
		// "btn_short_cut_".
		if (go.name.Equals("btn_close_normal_stage"))
		{
			MainGame.Inst.RemovePopup();
			Show(false, 0.3f);
		}

		if (go.name.Contains("btn_short_cut_"))
		{
			// stage_num is the one-based button number matched in the switch below; the map index
			// is one less.
			int stage_num = DevCommon.ParseDigit(go.name);
			_map_index = stage_num - 1;
			// MAP_INDEX has to be set before selectMapBtn, which reads it to choose the start
			// round.
			StaticClass_InGame.MAP_INDEX = _map_index;

			MainGame.Inst._state_main_menu.InfinityStartPopup();

			// 현재 선택된 맵 저장 하기 
			SavedData.Inst._game_stat.ui_map_selected = _map_index;
			// The selection is saved immediately so that refreshUI below, and later showings,
			// highlight the map just chosen.
			SavedData.Inst.AddVersionUp();
			SavedData.Inst.SaveAll();

			// Numbers outside 1 to 6 skip the highlight and start-round update, though the index
			// has already been stored.
			switch (stage_num)
			{
				case 1:
					selectMapBtn(_btn_map_1);
					break;
				case 2:
					selectMapBtn(_btn_map_2);
					break;
				case 3:
					selectMapBtn(_btn_map_3);
					break;
				case 4:
					selectMapBtn(_btn_map_4);
					break;
				case 5:
					selectMapBtn(_btn_map_5);
					break;
				case 6:
					selectMapBtn(_btn_map_6);
					break;
			}

			// Runs after the save so check_MapBtns_Select reads the new ui_map_selected; it also
			// recomputes _map_index from saved progress, replacing the clicked index.
			refreshUI();

			HelperClass.PlayUIFx(go, "fx_situation_dark_dot");
		}
	}

	void selectMapBtn(MapBtn selected_map_btn)
	{
		// The start round is 20 times the map index, e.g. map index 2 starts at round 40; indexes
		// outside 0 to 5 leave the previous value.
		switch (StaticClass_InGame.MAP_INDEX)
		{
			case 0:
				StaticClass_InGame.INFINITY_START_ROUND = 0;
				break;
			case 1:
				StaticClass_InGame.INFINITY_START_ROUND = 20;
				break;
			case 2:
				StaticClass_InGame.INFINITY_START_ROUND = 40;
				break;
			case 3:
				StaticClass_InGame.INFINITY_START_ROUND = 60;
				break;
			case 4:
				StaticClass_InGame.INFINITY_START_ROUND = 80;
				break;
			case 5:
				StaticClass_InGame.INFINITY_START_ROUND = 100;
				break;
		}

		// Clearing every halo first leaves the chosen button as the only one lit.
		for (int i = 0; i < _list_map_btn.Count; ++i)
		{
			_list_map_btn[i].Select(false);
		}

		selected_map_btn.Select(true);
	}
}
