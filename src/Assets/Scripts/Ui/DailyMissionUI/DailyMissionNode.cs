/*
 * Drives one row of a daily-mission or achievement list: it finds the row's labels, gauge sprite,
 * reward icon and receive button, then fills them from scriptable data and the saved game stats.
 * The four-argument constructor sets up a daily-mission row and calls Refresh, which picks today's
 * mission set and one of four saved mission slots by index. The five-argument constructor sets up
 * an achievement row and calls RefreshAchievement, which reads the achievement list for the row's
 * type. SetNextAchievement advances that row and writes the new target into one of six saved slots
 * chosen by type, while ClearAchievement redraws the gauge and the reward/complete markers from a
 * given maximum.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DevelopeCommon;


public class DailyMissionNode
{
    /// <summary>
    /// Only the achievement constructor assigns this; it selects both the achievement list and the
    /// numbered saved-stat slot in every achievement method.
    /// </summary>
    MISSION_TYPE _achievement_type;
    //UI
    UILabel _lb_title;
    UISprite _sb_bar_gauge;
    UILabel _lb_gauge;
    UILabel _lb_reward;
    UISprite _sp_reward;
    UIButton _btn_receive;
    GameObject _reward;
    GameObject _complete;
    /// <summary>
    /// Public mirrors of the row's progress, filled by Refresh or RefreshAchievement and then used
    /// to draw the gauge text and fill amount.
    /// </summary>
    public MISSION_TYPE mission_type;
    public int mission_total_count;
    public int mission_cur_count;
    /// <summary>
    /// Set to true by ClearAchievement in both of its branches; nothing else here resets it.
    /// </summary>
    public bool is_show_node = false;
    /// <summary>
    /// Set by ClearAchievement and read by RefreshAchievement to choose between the reward label
    /// and the completed marker.
    /// </summary>
    public bool _clear = false;

    /// <summary>
    /// Both constructors overwrite this value. For daily rows it is a slot number from 0 to 3; for
    /// achievement rows it is a 1-based position, so list lookups use _index - 1.
    /// </summary>
    private int _index = -2;
    
    /// <summary>
    /// Builds a daily-mission row; index picks the saved mission slot (0 to 3) and also numbers the
    /// renamed "item" child.
    /// </summary>
    public DailyMissionNode(Transform _transform, int index)
    {
        _index = index;
		
        _lb_title = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_title").GetComponent<UILabel>();
        _sb_bar_gauge = DevCommon.FindHierachyTmByNameEquals(_transform, "sb_bar_gauge").GetComponent<UISprite>();
        // Both this path and the Find("item") below must run before the rename, because once
        // "item" becomes, for example, "item1", those relative paths no longer resolve.
        _sp_reward = _transform.Find("item/Item/Sprite").GetComponent<UISprite>();
        _lb_reward = _sp_reward.transform.Find("Label").GetComponent<UILabel>();
        _lb_gauge = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_gauge").GetComponent<UILabel>();
        _btn_receive = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_receive").GetComponent<UIButton>();

        GameObject game_object = _transform.Find("item").gameObject;
        // Appends a 1-based number to the child's name, so index 0 renames "item" to "item1".
        game_object.name += (index + 1);

        _reward = _btn_receive.transform.Find("Label").gameObject;
        _complete = _btn_receive.transform.Find("compleate").gameObject;

        // The receive button starts disabled; this class never enables it.
        _btn_receive.isEnabled = false;

        Refresh();
    }

    /// <summary>
    /// Builds an achievement row. Here index only numbers the renamed "item" child, while
    /// achievement_idx becomes _index and is read as 1-based, so achievement_idx 1 shows the first
    /// element of the type's list.
    /// </summary>
    public DailyMissionNode(Transform _transform, int index, MISSION_TYPE achievement_type, int achievement_idx)
    {
        _index = achievement_idx;
		
        _achievement_type = achievement_type;

        _lb_title = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_title").GetComponent<UILabel>();
        _sb_bar_gauge = DevCommon.FindHierachyTmByNameEquals(_transform, "sb_bar_gauge").GetComponent<UISprite>();
        _sp_reward = _transform.Find("item/Item/Sprite").GetComponent<UISprite>();
        _lb_reward = _sp_reward.transform.Find("Label").GetComponent<UILabel>();
        _lb_gauge = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_gauge").GetComponent<UILabel>();
        _btn_receive = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_receive").GetComponent<UIButton>();

        GameObject game_object = _transform.Find("item").gameObject;
        game_object.name += (index + 1);

        _reward = _btn_receive.transform.Find("Label").gameObject;
        _complete = _btn_receive.transform.Find("compleate").gameObject;

        _btn_receive.isEnabled = false;

        RefreshAchievement();
    }

    /// <summary>
    /// Maps a reward id from the mission or achievement data to a sprite name; any id not listed
    /// gives an empty string.
    /// </summary>
    private string GetRewardIcon(string id)
    {
        string icon = string.Empty;

        switch (id)
        {
            case "REFINE_KIT_1":
                icon = "icon_refine_kit";
                break;
            case "GRINDER_1":
                icon = "icon_grinder";
                break;
            case "SOUL_AMPLIFICATION_1":
                icon = "icon_soul_amplication";
                break;
            case "SPIRIT_1":
                icon = "btn_soul";
                break;
            case "STIGMA_1":
                icon = "icon_stigma";
                break;
            case "HEART_1":
                icon = "btn_heart";
                break;
            case "Daily_CROWN_1":
                icon = "btn_crown";
                break;
        }

        return icon;
    }


    public MISSION_TYPE GetAchievement_Type()
    {
        return _achievement_type;
    }

    /// <summary>
    /// Moves this row to its next achievement and returns the new index. With _index 1 it becomes 2
    /// and reads list element 1. The element's condition becomes the saved total, its formatted
    /// name the saved name, and the current count is reset to 0. Only the six types in the switch
    /// write a slot, but SaveAll runs for any type. The row's labels are not redrawn here, and an
    /// index past the list's end makes the list lookup throw.
    /// </summary>
    public int SetNextAchievement()
    {
        ++_index;
        Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> test = AchievementManager.Inst.GetAchievement_Dic();
        // The lookup uses the index already incremented above, so the 1-based rule holds for the
        // new value too.
        Scriptable_Achievement_Element temp = test[_achievement_type][_index - 1];
        switch (_achievement_type)
        {
            case MISSION_TYPE.MONSTER_KILL:
                {
                    SavedData.Inst._game_stat.achievement_1_index = _index;
                    // The stored name is the localized format string with the condition filled in,
                    // matching the title that RefreshAchievement builds.
                    SavedData.Inst._game_stat.achievement_1_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_1_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_1_total_count = temp.condition;
                    SavedData.Inst._game_stat.achievement_1_cur_count = 0;
                    break;
                }

            case MISSION_TYPE.CONSUME_ITEM_USE:
                {
                    SavedData.Inst._game_stat.achievement_2_index = _index;
                    SavedData.Inst._game_stat.achievement_2_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_2_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_2_total_count =  temp.condition;
                    SavedData.Inst._game_stat.achievement_2_cur_count = 0;
                    break;
                }

            case MISSION_TYPE.GOLD_BOX_OPEN:
                {
                    SavedData.Inst._game_stat.achievement_3_index = _index;
                    SavedData.Inst._game_stat.achievement_3_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_3_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_3_total_count = temp.condition;
                    SavedData.Inst._game_stat.achievement_3_cur_count = 0;
                    break;
                }

            case MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL:
                {
                    SavedData.Inst._game_stat.achievement_4_index = _index;
                    SavedData.Inst._game_stat.achievement_4_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_4_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_4_total_count = temp.condition;
                    SavedData.Inst._game_stat.achievement_4_cur_count = 0;
                    break;
                }

            case MISSION_TYPE.SPIRIT_GET:
                {
                    SavedData.Inst._game_stat.achievement_5_index = _index;
                    SavedData.Inst._game_stat.achievement_5_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_5_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_5_total_count = temp.condition;
                    SavedData.Inst._game_stat.achievement_5_cur_count = 0;
                    break;
                }

            case MISSION_TYPE.PVP_WIN:
                {
                    SavedData.Inst._game_stat.achievement_6_index = _index;
                    SavedData.Inst._game_stat.achievement_6_name = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
                    SavedData.Inst._game_stat.achievement_6_type = _achievement_type;
                    SavedData.Inst._game_stat.achievement_6_total_count = temp.condition;
                    SavedData.Inst._game_stat.achievement_6_cur_count = 0;
                    break;
                }
        }

        // Persists the updated slot at once, so the new target survives even if the UI is never
        // refreshed.
        SavedData.Inst.SaveAll();
        return _index;
    }

    /// <summary>
    /// Redraws the gauge against max_count and records clear in _clear for later RefreshAchievement
    /// calls. When clear is true the gauge shows "max / max" and is full, whatever the saved
    /// progress.
    /// </summary>
    public void ClearAchievement(int max_count, bool clear)
    {
        _clear = clear;

        if(clear == true)
        {
            _lb_gauge.text = string.Format("{0} / {1}", max_count, max_count);
            _sb_bar_gauge.fillAmount = 1;

            _reward.SetActive(false);
            _complete.SetActive(true);
        }
        else
        {
            // For an uncleared row, progress comes from the type's saved numeric count; a type
            // outside the switch keeps 0. For example numeric 3 and max_count 10 give "3 / 10" and
            // a fill of 0.3.
            int numeric = 0;

            switch (_achievement_type)
            {
                case MISSION_TYPE.MONSTER_KILL:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_1_numeric_count;
                        break;
                    }

                case MISSION_TYPE.CONSUME_ITEM_USE:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_2_numeric_count;
                        break;
                    }

                case MISSION_TYPE.GOLD_BOX_OPEN:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_3_numeric_count;
                        break;
                    }

                case MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_4_numeric_count;
                        break;
                    }

                case MISSION_TYPE.SPIRIT_GET:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_5_numeric_count;
                        break;
                    }

                case MISSION_TYPE.PVP_WIN:
                    {
                        numeric = SavedData.Inst._game_stat.achievement_6_numeric_count;
                        break;
                    }
            }

            _lb_gauge.text = string.Format("{0} / {1}", numeric, max_count);
            // The division is done in float, so a max_count of 0 gives NaN or infinity instead of
            // throwing.
            _sb_bar_gauge.fillAmount = ((float)numeric / (float)max_count);

            _reward.SetActive(true);
            _complete.SetActive(false);
        }

        is_show_node = true;
    }

    /// <summary>
    /// Reloads an achievement row from the achievement list at _index - 1 and from the saved slot
    /// for its type, then sets the title, reward icon, reward count, gauge and markers.
    /// </summary>
    public void RefreshAchievement()
    {
        Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> test = AchievementManager.Inst.GetAchievement_Dic();
        // The list element gives the target (condition), name and reward; the saved slot gives
        // only the type and the progress.
        Scriptable_Achievement_Element temp = test[_achievement_type][_index - 1];
        Scriptable_Item _scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        switch (_achievement_type)
        {
            case MISSION_TYPE.MONSTER_KILL:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_1_type;
                    mission_total_count = temp.condition;
                    // The chained assignment copies the saved numeric count into the saved current
                    // count as well as into mission_cur_count. That saved value changes in memory
                    // only, since this method does not call SaveAll.
                    mission_cur_count = SavedData.Inst._game_stat.achievement_1_cur_count = SavedData.Inst._game_stat.achievement_1_numeric_count;
                    break;
                }

            case MISSION_TYPE.CONSUME_ITEM_USE:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_2_type;
                    mission_total_count = temp.condition;
                    mission_cur_count = SavedData.Inst._game_stat.achievement_2_cur_count = SavedData.Inst._game_stat.achievement_2_numeric_count;
                    break;
                }

            case MISSION_TYPE.GOLD_BOX_OPEN:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_3_type;
                    mission_total_count = temp.condition;
                    mission_cur_count = SavedData.Inst._game_stat.achievement_3_cur_count = SavedData.Inst._game_stat.achievement_3_numeric_count;
                    break;
                }

            case MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_4_type;
                    mission_total_count = temp.condition;
                    mission_cur_count = SavedData.Inst._game_stat.achievement_4_cur_count = SavedData.Inst._game_stat.achievement_4_numeric_count;
                    break;
                }

            case MISSION_TYPE.SPIRIT_GET:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_5_type;
                    mission_total_count = temp.condition;
                    mission_cur_count = SavedData.Inst._game_stat.achievement_5_cur_count = SavedData.Inst._game_stat.achievement_5_numeric_count;
                    break;
                }

            case MISSION_TYPE.PVP_WIN:
                {
                    mission_type = SavedData.Inst._game_stat.achievement_6_type;
                    mission_total_count = temp.condition;
                    mission_cur_count = SavedData.Inst._game_stat.achievement_6_cur_count = SavedData.Inst._game_stat.achievement_6_numeric_count;
                    break;
                }
        }

        _lb_title.text = string.Format(HelperClass.GetText(temp.achievement_name), temp.condition);
        // The reward id is looked up in the item table to get a localized name; only the icon and
        // count below are shown.
        String reward = HelperClass.GetText(_scriptable_item.GetElement(temp.reward).name_key);
        _sp_reward.spriteName = GetRewardIcon(temp.reward);
        // A reward count of 5 is shown as "X5".
        _lb_reward.text = "X" + temp.reward_count.ToString();

        _lb_gauge.text = string.Format("{0} / {1}", mission_cur_count, mission_total_count);
        // With 7 of 20 done this fills 0.35 and the label reads "7 / 20"; progress above the
        // target gives a fill above 1.
        _sb_bar_gauge.fillAmount = ((float)mission_cur_count / (float)mission_total_count);

        // Uses the flag last set by ClearAchievement, which is false until that method is called.
        if (_clear == false)
        {
            _reward.SetActive(true);
            _complete.SetActive(false);
        }
        else
        {
            _reward.SetActive(false);
            _complete.SetActive(true);
        }
    }
    /// <summary>
    /// Reloads a daily-mission row. Today's mission set is chosen by the weekday name from local
    /// time, such as "Monday", and _index 0 to 3 picks the numbered fields. Any other index leaves
    /// the labels and markers as they were but still redraws the gauge from the current public
    /// fields.
    /// </summary>
    public void Refresh()
    {
        Scriptable_DailyMission mission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
        Scriptable_DailyMission_Element _element = mission.GetElement(DateTime.Now.DayOfWeek.ToString());
        Scriptable_Item _scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        // The title and reward come from today's scriptable element, while the type, target and
        // progress come from the saved stats, so the title count and the gauge total can differ.
        if (_index == 0)
        {
            mission_type = SavedData.Inst._game_stat.mission_1_type;
            mission_total_count = SavedData.Inst._game_stat.mission_1_total_count;
            mission_cur_count = SavedData.Inst._game_stat.mission_1_cur_count;

            _lb_title.text = string.Format(HelperClass.GetText(_element.mission_1_name), _element.mission_1_count);
            String reward = HelperClass.GetText(_scriptable_item.GetElement(_element.mission_1_reward_id).name_key);
            _sp_reward.spriteName = GetRewardIcon(_element.mission_1_reward_id);
            _lb_reward.text = "X" + _element.mission_1_reward_count.ToString();

            // The saved completion flag for this slot chooses between the reward label and the
            // completed marker; _clear is not used for daily rows.
            if (SavedData.Inst._game_stat.is_mission_1_completed == false)
            {
                _reward.SetActive(true);
                _complete.SetActive(false);
            }
            else
            {
                _reward.SetActive(false);
                _complete.SetActive(true);
            }
        }
        else if (_index == 1)
        {
            mission_type = SavedData.Inst._game_stat.mission_2_type;
            mission_total_count = SavedData.Inst._game_stat.mission_2_total_count;
            mission_cur_count = SavedData.Inst._game_stat.mission_2_cur_count;

            _lb_title.text = string.Format(HelperClass.GetText(_element.mission_2_name), _element.mission_2_count);
            String reward = HelperClass.GetText(_scriptable_item.GetElement(_element.mission_2_reward_id).name_key);
            _sp_reward.spriteName = GetRewardIcon(_element.mission_2_reward_id);
            _lb_reward.text = "X" + _element.mission_2_reward_count.ToString();

            if (SavedData.Inst._game_stat.is_mission_2_completed == false)
            {
                _reward.SetActive(true);
                _complete.SetActive(false);
            }
            else
            {
                _reward.SetActive(false);
                _complete.SetActive(true);
            }
        }
        else if (_index == 2)
        {
            mission_type = SavedData.Inst._game_stat.mission_3_type;
            mission_total_count = SavedData.Inst._game_stat.mission_3_total_count;
            mission_cur_count = SavedData.Inst._game_stat.mission_3_cur_count;

            _lb_title.text = string.Format(HelperClass.GetText(_element.mission_3_name), _element.mission_3_count);
            String reward = HelperClass.GetText(_scriptable_item.GetElement(_element.mission_3_reward_id).name_key);
            _sp_reward.spriteName = GetRewardIcon(_element.mission_3_reward_id);
            _lb_reward.text = "X" + _element.mission_3_reward_count.ToString();

            if (SavedData.Inst._game_stat.is_mission_3_completed == false)
            {
                _reward.SetActive(true);
                _complete.SetActive(false);
            }
            else
            {
                _reward.SetActive(false);
                _complete.SetActive(true);
            }
        }
        else if (_index == 3)
        {
            mission_type = SavedData.Inst._game_stat.mission_4_type;
            mission_total_count = SavedData.Inst._game_stat.mission_4_total_count;
            mission_cur_count = SavedData.Inst._game_stat.mission_4_cur_count;

            _lb_title.text = string.Format(HelperClass.GetText(_element.mission_4_name), _element.mission_4_count);
            String reward = HelperClass.GetText(_scriptable_item.GetElement(_element.mission_4_reward_id).name_key);
            _sp_reward.spriteName = GetRewardIcon(_element.mission_4_reward_id);
            _lb_reward.text = "X" + _element.mission_4_reward_count.ToString();

            if (SavedData.Inst._game_stat.is_mission_4_completed == false)
            {
                _reward.SetActive(true);
                _complete.SetActive(false);
            }
            else
            {
                _reward.SetActive(false);
                _complete.SetActive(true);
            }
        }

        // Shared by all branches. A total of 0 makes the float fill NaN or infinity, for example a
        // default row before any slot is loaded.
        _lb_gauge.text = string.Format("{0} / {1}", mission_cur_count, mission_total_count);
        _sb_bar_gauge.fillAmount = ((float)mission_cur_count / (float)mission_total_count);
    }
}
