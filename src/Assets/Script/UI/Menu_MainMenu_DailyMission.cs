/*
 * Runs a two-tab popup for daily missions and achievements. DoAwake builds the four daily-mission
 * rows and the achievement rows. After that, taps arrive in DoOnButtonUp, which switches tabs,
 * closes the popup or claims rewards; a claim writes counters in SavedData, saves and broadcasts a
 * UI refresh. Achievement rows are destroyed and rebuilt from the saved tier indices after claims,
 * on switching to that tab, and on showing while on that tab. _tab_type, shared by Refresh, DoShow
 * and DoUpdate, decides which tab's rows are refreshed and which tab button is lit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DevelopeCommon;

public class Menu_MainMenu_DailyMission : Menu
{
    /// <summary>
    /// Row for daily mission 1, taken directly from the mission tab; missions 2 to 4 live in
    /// _list_daily_mission_node.
    /// </summary>
    Transform _first_item;
    DailyMissionNode _first_item_node;

    GameObject _tab_mission;
    GameObject _tab_achievement;
    GameObject _all_get;

    UIScrollView _scroll_all_mission;
    UIScrollView _Scroll_all_achievement;

    UISprite _btn_mission;
    UISprite _btn_achievements;

    Mission_Tab _tab_type;

    /// <summary>
    /// Holds the cloned rows for missions 2, 3 and 4 in that order, so btn_mission reaches mission
    /// n at element n - 2.
    /// </summary>
    List<DailyMissionNode> _list_daily_mission_node = new List<DailyMissionNode>();
    List<DailyMissionNode> _list_achievement_node = new List<DailyMissionNode>();

    /// <summary>
    /// Keeps the transforms of the achievement rows so achivement_node_reset can destroy them
    /// before rebuilding; it is filled and cleared together with _list_achievement_node, so the
    /// same position refers to the same row in both.
    /// </summary>
    private List<Transform> achivement_obj_list = new List<Transform>();
    /// <summary>
    /// refreshTime and Is_all_reward_enable throttle the claim-all button: a claim disables it and
    /// DoUpdate re-enables it once 0.7 seconds of Time.time have passed since refreshTime.
    /// </summary>
    private float refreshTime;
    private bool Is_all_reward_enable = true;
    /// <summary>
    /// Mission is the first member and so the enum default, which means the popup starts on the
    /// mission tab without _tab_type being assigned.
    /// </summary>
    enum Mission_Tab
    {
        Mission,
        Achievements
    }
    protected override void DoAwake()
    {
        // Achievement data is created first because achivement_node_reset, called at the end of
        // DoAwake, reads it through GetAchievement_Dic.
        AchievementManager.Inst.AchievementDataCreate();
        _tab_mission = this.transform.Find("tab_mission").gameObject;
        _tab_achievement = this.transform.Find("tab_achievements").gameObject;

        _scroll_all_mission = DevCommon.FindHierachyTmByNameEquals(this._transform, "scroll_view_mission").GetComponent<UIScrollView>();
        _Scroll_all_achievement = DevCommon.FindHierachyTmByNameEquals(this._transform, "scroll_view_achievements").GetComponent<UIScrollView>();

        _btn_mission = DevCommon.FindHierachyTmByNameEquals(this._transform, "btn_mission").GetComponent<UISprite>();
        _btn_achievements = DevCommon.FindHierachyTmByNameEquals(this._transform, "btn_achievements").GetComponent<UISprite>();
        _all_get = DevCommon.FindHierachyTmByNameEquals(this._transform, "all_get").gameObject;

        // Mission 1's row is used as it is; the scroll view's own item_root found below serves
        // only as the template for missions 2 to 4.
        _first_item = this.transform.Find("tab_mission/item_root");

        Transform scroll_all_item = DevCommon.FindHierachyTmByNameEquals(_scroll_all_mission.transform, "item_root");

        _first_item_node = new DailyMissionNode(_first_item, 0);
        // Clones the template three times as scroll_all_item1 to scroll_all_item3 under the
        // template's parent, giving row indices 1 to 3 after the first row's 0.
        for (int i = 1; i < 4; i++)
        {
            Transform tm = DevCommon.InstantiateFromMemory(scroll_all_item, string.Format("scroll_all_item{0}", i), Vector3.zero, Quaternion.identity, scroll_all_item.parent);
            DailyMissionNode node = new DailyMissionNode(tm, i);
            _list_daily_mission_node.Add(node);
        }

        // The template is hidden after cloning so it doesn't show alongside its clones.
        scroll_all_item.gameObject.SetActive(false);

        // Rows are built without the deferred scroll reset; Tab_Mission on the next line schedules
        // the reset for the mission list.
        achivement_node_reset(false);

        Tab_Mission();

    }

    /// <summary>
    /// Destroys and recreates every achievement row from AchievementManager data and the saved
    /// per-type tier indices. For each dictionary entry (seq_num 1, 2, ...) with more than one
    /// tier, one row is cloned per tier: the row at the saved tier is live and claimable, earlier
    /// tiers are drawn cleared and later ones as not reached. index counts rows across all types,
    /// so row names and _list_achievement_node positions run on without restarting per type. With b
    /// true the achievement list is also reset to the top after 0.02 seconds.
    /// </summary>
    void achivement_node_reset(bool b)
    {
        Transform item_root = DevCommon.FindHierachyTmByNameEquals(_Scroll_all_achievement.transform, "item_root");

        // The template is enabled while clones are made and hidden again at the end, so between
        // calls only the clones are visible.
        item_root.gameObject.SetActive(true);

        int leng = achivement_obj_list.Count;
        if (leng > 0)
        {
            // Destroys the stored rows back to front, then empties both lists so no stale nodes
            // survive into the rebuild.
            for (int i = leng - 1; i > -1; i--)
            {
                UnityEngine.MonoBehaviour.Destroy(achivement_obj_list[i].gameObject);
            }

            _list_achievement_node.Clear();
            achivement_obj_list.Clear();
        }

        int index = 0;
        int seq_num = 1;
        // seq_num follows this dictionary's enumeration order, while btn_achievement maps seq_num
        // back to a fixed MISSION_TYPE, so that order has to match its cases 1 to 6.
        Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic_achievement = AchievementManager.Inst.GetAchievement_Dic();
        foreach (KeyValuePair<MISSION_TYPE, List<Scriptable_Achievement_Element>> kvp in dic_achievement)
        {
            var achievement_list_count = kvp.Value.Count;

            int current_index = 0;
            // Reads the saved 1-based current tier for this entry; entries past the sixth keep 0,
            // which matches no tier, so none of their rows is live.
            switch (seq_num)
            {
                case 1:
                    current_index = (int)SavedData.Inst._game_stat.achievement_1_index;
                    break;
                case 2:
                    current_index = (int)SavedData.Inst._game_stat.achievement_2_index;
                    break;
                case 3:
                    current_index = (int)SavedData.Inst._game_stat.achievement_3_index;
                    break;
                case 4:
                    current_index = (int)SavedData.Inst._game_stat.achievement_4_index;
                    break;
                case 5:
                    current_index = (int)SavedData.Inst._game_stat.achievement_5_index;
                    break;
                case 6:
                    current_index = (int)SavedData.Inst._game_stat.achievement_6_index;
                    break;
            }
            // Entries with zero or one tier create no rows but still advance seq_num. Example: 3
            // tiers with saved index 2 give a cleared row for tier 1, the live row for tier 2 and
            // a not-reached row for tier 3, and index grows by 3.
            if (achievement_list_count > 1)
            {
                // i is the 1-based tier, so its element is kvp.Value[i - 1].
                for (int i = 1; i < achievement_list_count + 1; i++)
                {
                    if (i == current_index)
                    {
                        Transform obj = DevCommon.InstantiateFromMemory(item_root, string.Format("scroll_all_item{0}", index),
Vector3.zero, Quaternion.identity, item_root.parent);

                        // Only the live row gets a ButtonNumber carrying seq_num; btn_achievement
                        // returns without granting anything when the tapped button's parent has
                        // none.
                        if (obj.gameObject.GetComponent<ButtonNumber>() == null)
                        {
                            obj.gameObject.AddComponent<ButtonNumber>();
                        }
                        obj.gameObject.GetComponent<ButtonNumber>().Btn_Num = seq_num;
                        var allUIButton = obj.gameObject.GetComponentsInChildren<UIButton>();
                        foreach (UIButton uiBtn in allUIButton)
                        {
                            // Every UIButton in the row gets an NGUI EventDelegate that calls this
                            // menu's OnButtonUp, with the button's own GameObject as its single
                            // parameter.
                            EventDelegate ed = new EventDelegate(this, "OnButtonUp");
                            ed.parameters[0] = new EventDelegate.Parameter(uiBtn.gameObject);
                            EventDelegate.Add(uiBtn.onClick, ed);
                        }
                        DailyMissionNode node = new DailyMissionNode(obj, index, kvp.Value[i - 1].achievement_type, i);
                        node.RefreshAchievement();
                        _list_achievement_node.Add(node);
                        achivement_obj_list.Add(obj);
                        // Position and scale are reset to the parent's origin and unit scale after
                        // cloning.
                        obj.localPosition = new Vector3(0f, 0f, 0f);
                        obj.localScale = new Vector3(1f, 1f, 1f);
                        index++;
                    }
                    else
                    {
                        Transform obj = DevCommon.InstantiateFromMemory(item_root, string.Format("scroll_all_item{0}", index),
Vector3.zero, Quaternion.identity, item_root.parent);

                        var allUIButton2 = obj.gameObject.GetComponentsInChildren<UIButton>();
                        foreach (UIButton uiBtn2 in allUIButton2)
                        {
                            EventDelegate ed = new EventDelegate(this, "OnButtonUp");
                            ed.parameters[0] = new EventDelegate.Parameter(uiBtn2.gameObject);
                            EventDelegate.Add(uiBtn2.onClick, ed);
                        }
                        DailyMissionNode node = new DailyMissionNode(obj, index, kvp.Value[i - 1].achievement_type, i);
                        // Rows before the current tier are passed true and rows after it false,
                        // together with that tier's condition; the current tier never reaches this
                        // branch.
                        if (i > current_index)
                        {
                            node.ClearAchievement(kvp.Value[i - 1].condition, false);
                        }
                        else if (i < current_index)
                        {
                            node.ClearAchievement(kvp.Value[i - 1].condition, true);
                        }

                        _list_achievement_node.Add(node);
                        achivement_obj_list.Add(obj);
                        obj.localPosition = new Vector3(0f, 0f, 0f);
                        obj.localScale = new Vector3(1f, 1f, 1f);
                        index++;
                    }
                }
            }
            seq_num++;
        }

        item_root.gameObject.SetActive(false);
        if (b)
        {
            // Waits 0.02 seconds through DelayFunCallScale, then snaps the achievement list to the
            // top and enables its UIGrid.
            DelayFunCallScale.Inst.CallBack(0.02f, new DelayParam(), delegate (DelayParam param)
            {
                _Scroll_all_achievement.SetDragAmount(0f, 0f, false);
                _Scroll_all_achievement.transform.Find("grid").gameObject.GetComponent<UIGrid>().enabled = true;
            });
        }
    }

    /// <summary>
    /// Schedules, after 0.02 seconds, a snap to the top of the mission list and the enabling of its
    /// UIGrid; no rows are rebuilt here.
    /// </summary>
    void Tab_Mission()
    {
        DelayFunCallScale.Inst.CallBack(0.02f, new DelayParam(), delegate (DelayParam param)
        {
            _scroll_all_mission.SetDragAmount(0f, 0f, false);
            _scroll_all_mission.transform.Find("grid").gameObject.GetComponent<UIGrid>().enabled = true;
        });
    }

    /// <summary>
    /// Rebuilds the achievement rows first, then schedules the same snap-to-top and grid enable for
    /// the achievement list.
    /// </summary>
    void Tab_Achievement()
    {
        achivement_node_reset(false);
        DelayFunCallScale.Inst.CallBack(0.02f, new DelayParam(), delegate (DelayParam param)
        {
            _Scroll_all_achievement.SetDragAmount(0f, 0f, false);
            _Scroll_all_achievement.transform.Find("grid").gameObject.GetComponent<UIGrid>().enabled = true;
        });
    }


    /// <summary>
    /// Forces the mission tab visible and hides the claim-all button, matching the default
    /// _tab_type.
    /// </summary>
    protected override void DoStart()
    {
        _tab_mission.SetActive(true);
        _tab_achievement.SetActive(false);
        _all_get.SetActive(false);
        Tab_Mission();
    }

    /// <summary>
    /// Updates only the current tab's rows in place: the four mission rows through Refresh, or each
    /// achievement row through RefreshAchievement. No rows are created or destroyed.
    /// </summary>
    private void Refresh()
    {
        if (_tab_type == Mission_Tab.Mission)
        {
            _first_item_node.Refresh();
            for (int i = 0; i < _list_daily_mission_node.Count; i++)
            {
                _list_daily_mission_node[i].Refresh();
            }
        }
        else if (_tab_type == Mission_Tab.Achievements)
        {
            for (int i = 0; i < _list_achievement_node.Count; i++)
            {
                _list_achievement_node[i].RefreshAchievement();
            }
        }
    }

    /// <summary>
    /// On the mission tab the rows are refreshed in place; on the achievements tab they are
    /// destroyed and rebuilt, followed by the deferred scroll reset.
    /// </summary>
    protected override void DoShow()
    {
        if (_tab_type == Mission_Tab.Mission)
        {
            Refresh();
        }
        else
        {
            achivement_node_reset(true);
        }
    }

    protected override void DoUpdate()
    {
        // Tab button sprites are reapplied every frame from _tab_type.
        if (_tab_type == Mission_Tab.Mission)
        {
            _btn_mission.spriteName = "Popup_Store_01_tap";
            _btn_achievements.spriteName = "Popup_Store_01_tap_alpha";
        }
        else
        {
            _btn_mission.spriteName = "Popup_Store_01_tap_alpha";
            _btn_achievements.spriteName = "Popup_Store_01_tap";
        }

		// Example: a claim-all at Time.time 10.0 blocks further claim-all taps until Time.time
		// passes 10.7.
		if (refreshTime + 0.7f < Time.time && Is_all_reward_enable == false)
			Is_all_reward_enable = true;
		
    }

    /// <summary>
    /// Dispatches taps by GameObject name. The exact names are tested before the catch-all
    /// Contains("item"), so the tab, close and claim-all buttons are handled first; any other name
    /// containing item is treated as a reward claim on the current tab.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        #region Tap
        if (go.name.Equals("btn_mission"))
        {
            _tab_type = Mission_Tab.Mission;
			_btn_mission.spriteName = "Popup_Store_01_tap";
			_btn_achievements.spriteName = "Popup_Store_01_tap_alpha";
			_tab_mission.SetActive(true);
			_tab_achievement.SetActive(false);
			Tab_Mission();
            Refresh();
            _all_get.SetActive(false);
        }
        else if (go.name.Equals("btn_achievements"))
        {
            _tab_type = Mission_Tab.Achievements;
			_btn_mission.spriteName = "Popup_Store_01_tap_alpha";
			_btn_achievements.spriteName = "Popup_Store_01_tap";
			_tab_mission.SetActive(false);
			_tab_achievement.SetActive(true);
			// Switching to achievements rebuilds the rows through Tab_Achievement, and Refresh
			// then updates each new node once more.
			Tab_Achievement();
            Refresh();
            _all_get.SetActive(true);
        }
        #endregion

        else if (go.name.Equals("btn_close"))
        {
                MainGame.Inst.RemovePopup();
                this.Show(false, 0.3f);
        }
        else if (go.name.Equals("all_get"))
        {
			btn_all_achievement_reward();
        }
        else if (go.name.Contains("item"))
        {
            // _obj_type stays NONE unless a reward was granted, so a failed claim sends no
            // broadcast.
            var _obj_type = ITEM_TYPE.NONE;
            if (_tab_type == Mission_Tab.Mission)
            {
                btn_mission(go, out _obj_type);
                // Saved after every item tap, whether or not a reward was granted.
                SavedData.Inst.SaveAll();
            }
            else if (_tab_type == Mission_Tab.Achievements)
            {
                bool _achievement_b = btn_achievement(go, out _obj_type);
                SavedData.Inst.SaveAll();
                if (_achievement_b)
                {
                    // Only a successful achievement claim rebuilds the rows and shows the
                    // completion toast.
                    achivement_node_reset(true);
                    ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_achievment_complete), true);
                }
            }

            // A refresh event is sent only for crown, spirit or heart rewards; other item types
            // broadcast nothing here.
            if (_obj_type == ITEM_TYPE.CROWN)
                Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
            else if (_obj_type == ITEM_TYPE.SPIRIT)
                Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
            else if (_obj_type == ITEM_TYPE.HEART)
                Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.HEART);
        }
    }


    /// <summary>
    /// Claims every qualifying achievement at once. A node qualifies when is_show_node is false and
    /// its current count has reached its total; it is advanced with SetNextAchievement and
    /// refreshed, then its reward is looked up and added. The rebuild, toast, save and broadcast
    /// after the loop run whether or not any node qualified. Taps within 0.7 seconds of the
    /// previous claim-all are ignored.
    /// </summary>
    private void btn_all_achievement_reward() 
    {
		if (!Is_all_reward_enable)
		{
			return;
		}
		
		Is_all_reward_enable = false;
		refreshTime = Time.time;
		
		int count = _list_achievement_node.Count;
		Debug.Log("achievement list count " + count);
        for (int i = 0; i < _list_achievement_node.Count; i++)
        {
            if (!_list_achievement_node[i].is_show_node)
            {
                if (_list_achievement_node[i].mission_cur_count >= _list_achievement_node[i].mission_total_count)
                {

					// next_index - 2 turns the returned value into a zero-based position in this
					// type's list; for example, a return of 3 reads element 1, whose reward is
					// paid here.
					int next_index = _list_achievement_node[i].SetNextAchievement();
					_list_achievement_node[i].RefreshAchievement();

					MISSION_TYPE type = _list_achievement_node[i].GetAchievement_Type();
					Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
					Scriptable_Achievement_Element achievement_element = dic[type][next_index-2];

					Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
					// The achievement's reward id selects an item element; its item_type and the
					// achievement's reward_count are added to the saved items.
					Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

					ITEM_TYPE _len = item_element.item_type;
					SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    Debug.Log("reward achievement node  " + i );
                }
            }
        }
        achivement_node_reset(true);
        ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_achievment_complete), true);
        SavedData.Inst.SaveAll();
        // Broadcast with an empty argument rather than one item type, since several kinds may have
        // been granted.
        Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);
    }

    /// <summary>
    /// Claims the live achievement row that the tapped button belongs to. The parent's ButtonNumber
    /// gives seq_num, which selects the saved counters and the MISSION_TYPE key. The digits of the
    /// button name, minus one, index _list_achievement_node. When the saved count has reached the
    /// total, the node advances, the reward at element next_index - 2 is added, o receives its item
    /// type and true is returned; otherwise o is NONE and false is returned.
    /// </summary>
    private bool btn_achievement(GameObject go, out ITEM_TYPE o)
    {
        bool _isGetObj = false;
        if (go.transform.parent.gameObject.GetComponent<ButtonNumber>() == null)
        {
            o = ITEM_TYPE.NONE;
            return _isGetObj;
        }
        ITEM_TYPE _len = ITEM_TYPE.NONE;
        int seqnum = go.transform.parent.gameObject.GetComponent<ButtonNumber>().Btn_Num;
        // Example: a button name whose digits parse to 3 selects node 2.
        int item_index = DevCommon.ParseDigit(go.name) - 1;

        // Cases 1 to 6 map to MONSTER_KILL, CONSUME_ITEM_USE, GOLD_BOX_OPEN,
        // MIDDLE_BOSS_MONSTER_KILL, SPIRIT_GET and PVP_WIN; any other seqnum grants nothing and
        // returns false.
        switch (seqnum)
        {
            case 1:
                if (SavedData.Inst._game_stat.achievement_1_cur_count >= SavedData.Inst._game_stat.achievement_1_total_count)
                {
                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.MONSTER_KILL][next_index-2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;
            case 2:
                if (SavedData.Inst._game_stat.achievement_2_cur_count >= SavedData.Inst._game_stat.achievement_2_total_count)
                {

                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.CONSUME_ITEM_USE][next_index - 2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;
            case 3:
                if (SavedData.Inst._game_stat.achievement_3_cur_count >= SavedData.Inst._game_stat.achievement_3_total_count)
                {
                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.GOLD_BOX_OPEN][next_index - 2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;
            case 4:
                if (SavedData.Inst._game_stat.achievement_4_cur_count >= SavedData.Inst._game_stat.achievement_4_total_count)
                {
                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL][next_index - 2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;
            case 5:
                if (SavedData.Inst._game_stat.achievement_5_cur_count >= SavedData.Inst._game_stat.achievement_5_total_count)
                {
                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.SPIRIT_GET][next_index - 2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;
            case 6:
                if (SavedData.Inst._game_stat.achievement_6_cur_count >= SavedData.Inst._game_stat.achievement_6_total_count)
                {
                    int next_index = _list_achievement_node[item_index].SetNextAchievement();
                    _list_achievement_node[item_index].RefreshAchievement();
                    Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> dic = AchievementManager.Inst.GetAchievement_Dic();
                    Scriptable_Achievement_Element achievement_element = dic[MISSION_TYPE.PVP_WIN][next_index - 2];

                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(achievement_element.reward);

                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, achievement_element.reward_count);
                    _isGetObj = true;
                }
                break;


        }
        o = _len;
        return _isGetObj;
      
    }

    /// <summary>
    /// Claims daily mission n, where n is the number parsed from the button name (1 to 4). A
    /// mission pays once: it must not be flagged completed and its current count must have reached
    /// its total. The flag is set before the reward, the mission's row is refreshed, and the reward
    /// id and count come from today's Scriptable_DailyMission element. o gets the reward's item
    /// type, or NONE when nothing is paid or the number is outside 1 to 4.
    /// </summary>
    private void btn_mission(GameObject go, out ITEM_TYPE o)
    {
        ITEM_TYPE _len = ITEM_TYPE.NONE;
        switch (DevCommon.ParseDigit(go.name))
        {
            case 1:
                if (!SavedData.Inst._game_stat.is_mission_1_completed
                    && SavedData.Inst._game_stat.mission_1_cur_count >= SavedData.Inst._game_stat.mission_1_total_count)
                {
                    // Setting the flag first means a repeated tap fails the check above and pays
                    // nothing.
                    SavedData.Inst._game_stat.is_mission_1_completed = true;
                    _first_item_node.Refresh();
                    Scriptable_DailyMission mission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
                    // The element is keyed by DayOfWeek.ToString() on the local clock, for example
                    // "Monday", so each weekday reads its own rewards.
                    Scriptable_DailyMission_Element mission_element = mission.GetElement(System.DateTime.Now.DayOfWeek.ToString());
                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(mission_element.mission_1_reward_id);
                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, mission_element.mission_1_reward_count);
                }
                break;
            case 2:
                if (!SavedData.Inst._game_stat.is_mission_2_completed
                     && SavedData.Inst._game_stat.mission_2_cur_count >= SavedData.Inst._game_stat.mission_2_total_count)
                {
                    SavedData.Inst._game_stat.is_mission_2_completed = true;
                    // Mission 2 is the first cloned row, so its node is at index 0; missions 3 and
                    // 4 use 1 and 2.
                    _list_daily_mission_node[0].Refresh();
                    Scriptable_DailyMission mission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
                    Scriptable_DailyMission_Element mission_element = mission.GetElement(System.DateTime.Now.DayOfWeek.ToString());
                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(mission_element.mission_2_reward_id);
                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, mission_element.mission_2_reward_count);
                }
                break;
            case 3:
                if (!SavedData.Inst._game_stat.is_mission_3_completed
                     && SavedData.Inst._game_stat.mission_3_cur_count >= SavedData.Inst._game_stat.mission_3_total_count)
                {
                    SavedData.Inst._game_stat.is_mission_3_completed = true;
                    _list_daily_mission_node[1].Refresh();
                    Scriptable_DailyMission mission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
                    Scriptable_DailyMission_Element mission_element = mission.GetElement(System.DateTime.Now.DayOfWeek.ToString());
                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(mission_element.mission_3_reward_id);
                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, mission_element.mission_3_reward_count);
                }
                break;
            case 4:
                if (!SavedData.Inst._game_stat.is_mission_4_completed
                     && SavedData.Inst._game_stat.mission_4_cur_count >= SavedData.Inst._game_stat.mission_4_total_count)
                {
                    SavedData.Inst._game_stat.is_mission_4_completed = true;
                    _list_daily_mission_node[2].Refresh();
                    Scriptable_DailyMission mission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
                    Scriptable_DailyMission_Element mission_element = mission.GetElement(System.DateTime.Now.DayOfWeek.ToString());
                    Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element item_element = scriptable_item.GetElement(mission_element.mission_4_reward_id);
                    _len = item_element.item_type;
                    SavedData.Inst.AddItem(item_element.item_type, mission_element.mission_4_reward_count);
                }
                break;
        }
        o = _len;
    }

}
