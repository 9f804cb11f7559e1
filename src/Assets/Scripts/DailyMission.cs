/*
 * Tracks progress on four daily mission slots kept in SavedData's game stats and pays out their
 * rewards. Gameplay code reports events through AddMissionCount. A later CheckMissionSuccess call
 * completes each slot that has reached its total, grants that slot's reward, saves once, and
 * returns the names of the newly finished missions.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyMission
{
    /// <summary>
    /// Scratch list reused across calls and cleared at the start of each check, so it holds only
    /// that call's results.
    /// </summary>
    private List<string> _list_mission_type = new List<string>();

    public DailyMission()
    {
        // Each construction overwrites the static instance, so Inst returns the most recently
        // created object.
        Inst = this;
    }

    public static DailyMission Inst { get; private set; }

    public void AddMissionCount(MISSION_TYPE mission_type, int count = 1)
    {
        // Slot 1 is not incremented here: its progress goes through MissionCountManager, while
        // slots 2 to 4 are updated directly below.
        MissionCountManager.Inst.DailyMission_1_Count(mission_type, count);

        // The checks are independent, so two slots with the same type both gain the count; counts
        // also keep rising after a slot completes.
        if (SavedData.Inst._game_stat.mission_2_type == mission_type)
        {
            SavedData.Inst._game_stat.mission_2_cur_count += count;
        }
        if (SavedData.Inst._game_stat.mission_3_type == mission_type)
        {
            SavedData.Inst._game_stat.mission_3_cur_count += count;
        }
        if (SavedData.Inst._game_stat.mission_4_type == mission_type)
        {
            SavedData.Inst._game_stat.mission_4_cur_count += count;
        }
    }

    public string[] CheckMissionSuccess()
    {
        _list_mission_type.Clear();

        // The flag is set before rewarding and completed slots are skipped later, so 5 of 5
        // rewards once and a later 7 of 5 does nothing.
        if (SavedData.Inst._game_stat.is_mission_1_completed == false)
        {
            if (SavedData.Inst._game_stat.mission_1_cur_count >= SavedData.Inst._game_stat.mission_1_total_count)
            {
                SavedData.Inst._game_stat.is_mission_1_completed = true;

                _list_mission_type.Add(SavedData.Inst._game_stat.mission_1_name);

                RewardDailyMission(1);
            }
        }
        if (SavedData.Inst._game_stat.is_mission_2_completed == false)
        {
            if (SavedData.Inst._game_stat.mission_2_cur_count >= SavedData.Inst._game_stat.mission_2_total_count)
            {
                SavedData.Inst._game_stat.is_mission_2_completed = true;

                _list_mission_type.Add(SavedData.Inst._game_stat.mission_2_name);

                RewardDailyMission(2);
            }
        }
        if (SavedData.Inst._game_stat.is_mission_3_completed == false)
        {
            if (SavedData.Inst._game_stat.mission_3_cur_count >= SavedData.Inst._game_stat.mission_3_total_count)
            {
                SavedData.Inst._game_stat.is_mission_3_completed = true;

                _list_mission_type.Add(SavedData.Inst._game_stat.mission_3_name);

                RewardDailyMission(3);
            }
        }
        if (SavedData.Inst._game_stat.is_mission_4_completed == false)
        {
            if (SavedData.Inst._game_stat.mission_4_cur_count >= SavedData.Inst._game_stat.mission_4_total_count)
            {
                SavedData.Inst._game_stat.is_mission_4_completed = true;

                _list_mission_type.Add(SavedData.Inst._game_stat.mission_4_name);

                RewardDailyMission(4);
            }
        }

        // Saves only when at least one slot completed, so the new flags and rewards persist
        // together.
        if (_list_mission_type.Count > 0)
        {
            SavedData.Inst.SaveAll();
        }

        // ToArray returns a new array, so a later Clear does not empty what callers hold; names
        // come in slot order 1 to 4.
        return _list_mission_type.ToArray();
    }

    private void RewardDailyMission(int mission_num)
    {
        Scriptable_DailyMission scriptable_DailyMission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
        // The reward row is chosen by today's weekday name, such as Saturday, at check time rather
        // than when progress was made.
        Scriptable_DailyMission_Element element = scriptable_DailyMission.GetElement(System.DateTime.Now.DayOfWeek.ToString());
        Scriptable_Item scriptable_Item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        ITEM_TYPE item_type = ITEM_TYPE.NONE;
        int item_count = 0;

        if (mission_num == 1)
        {
            item_type = scriptable_Item.GetElement(element.mission_1_reward_id).item_type;
            item_count = element.mission_1_reward_count;
        }
        else if (mission_num == 2)
        {
            item_type = scriptable_Item.GetElement(element.mission_2_reward_id).item_type;
            item_count = element.mission_2_reward_count;
        }
        else if (mission_num == 3)
        {
            item_type = scriptable_Item.GetElement(element.mission_3_reward_id).item_type;
            item_count = element.mission_3_reward_count;
        }
        else if (mission_num == 4)
        {
            item_type = scriptable_Item.GetElement(element.mission_4_reward_id).item_type;
            item_count = element.mission_4_reward_count;
        }

        // A mission_num outside 1 to 4 would add ITEM_TYPE.NONE with count 0.
        SavedData.Inst.AddItem(item_type, item_count);
    }
}
