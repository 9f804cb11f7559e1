/*
 * Builds a per-type index of achievement definitions and advances the saved progress of the
 * player's six achievement slots. AchievementDataCreate reads the "achievement" scriptable object
 * once and groups its elements by achievement_type into _achievement_dic, which GetAchievement_Dic
 * hands out by reference. AddAchievementCount runs on gameplay events: it compares the event type
 * with each slot's type in SavedData.Inst._game_stat and either adds to that slot's counters or
 * raises NewCheckManager.Inst.IsNewAchievement. Both SavedData.Inst and NewCheckManager.Inst must
 * already exist when it is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Guards AchievementDataCreate so the dictionary is filled only on the first call; later calls
    /// return without adding duplicate entries.
    /// </summary>
    private bool Once = false;
    public static AchievementManager Inst { get; private set; }

    /// <summary>
    /// Keyed by achievement type, and each list keeps its elements in source-array order. Callers
    /// of GetAchievement_Dic receive this same instance, not a copy.
    /// </summary>
    public Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> _achievement_dic = 
        new Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>>();

    void Awake()
    {
        // Singleton handle; if several instances wake, the one that woke last is the one kept.
        Inst = this;
    }

    public void AchievementDataCreate()
    {
        if (Once == false)
        {
            Scriptable_Achievement ach = (MainGame.Inst.GetScriptableObject("achievement") as Scriptable_Achievement);

            Scriptable_Achievement_Element[] list = ach.GetArray();
            for (int i = 0 ; i < list.Length ; i++)
            {
                // The first element of a type creates that type's list, and later elements of the
                // same type append to it.
                if (_achievement_dic.ContainsKey(list[i].achievement_type) == true)
                {
                    _achievement_dic[list[i].achievement_type].Add(list[i]);
                }
                else
                {
                    List<Scriptable_Achievement_Element> ele_list = new List<Scriptable_Achievement_Element>();

                    ele_list.Add(list[i]);

                    _achievement_dic.Add(list[i].achievement_type, ele_list);
                }
            }

            Once = true;
        }
    }

    /// <summary>
    /// Each of the six slots is tested on its own, so a type held by several slots advances all of
    /// them in one call.
    /// </summary>
    public void AddAchievementCount(MISSION_TYPE mission_type, int count = 1)
    {
        //업적
        if (SavedData.Inst._game_stat.achievement_1_type == mission_type)
        {
            // The bound is checked before adding. With cur 4 and total 5, a call raises cur to 5
            // without setting the flag; the next matching call finds 5 not below 5 and sets the
            // new-achievement flag instead.
            if (SavedData.Inst._game_stat.achievement_1_cur_count < SavedData.Inst._game_stat.achievement_1_total_count)
            {
                // cur_count and numeric_count always rise together by the same count.
                SavedData.Inst._game_stat.achievement_1_cur_count += count;
                SavedData.Inst._game_stat.achievement_1_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_1_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }

        // Slot 2 follows the same rule as slot 1, and slots 3 to 6 below repeat it.
        if (SavedData.Inst._game_stat.achievement_2_type == mission_type)
        {
            if (SavedData.Inst._game_stat.achievement_2_cur_count < SavedData.Inst._game_stat.achievement_2_total_count)
            {
                SavedData.Inst._game_stat.achievement_2_cur_count += count;
                SavedData.Inst._game_stat.achievement_2_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_2_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }

        if (SavedData.Inst._game_stat.achievement_3_type == mission_type)
        {
            if (SavedData.Inst._game_stat.achievement_3_cur_count < SavedData.Inst._game_stat.achievement_3_total_count)
            {
                SavedData.Inst._game_stat.achievement_3_cur_count += count;
                SavedData.Inst._game_stat.achievement_3_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_3_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }

        if (SavedData.Inst._game_stat.achievement_4_type == mission_type)
        {
            if (SavedData.Inst._game_stat.achievement_4_cur_count < SavedData.Inst._game_stat.achievement_4_total_count)
            {
                SavedData.Inst._game_stat.achievement_4_cur_count += count;
                SavedData.Inst._game_stat.achievement_4_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_4_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }

        if (SavedData.Inst._game_stat.achievement_5_type == mission_type)
        {
            if (SavedData.Inst._game_stat.achievement_5_cur_count < SavedData.Inst._game_stat.achievement_5_total_count)
            {
                SavedData.Inst._game_stat.achievement_5_cur_count += count;
                SavedData.Inst._game_stat.achievement_5_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_5_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }

        if (SavedData.Inst._game_stat.achievement_6_type == mission_type)
        {
            if (SavedData.Inst._game_stat.achievement_6_cur_count < SavedData.Inst._game_stat.achievement_6_total_count)
            {
                SavedData.Inst._game_stat.achievement_6_cur_count += count;
                SavedData.Inst._game_stat.achievement_6_numeric_count += count;
            }
            else
            {
                Debug.Log("achievement_6_type new");
                NewCheckManager.Inst.IsNewAchievement = true;
            }
        }
    }

    public Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> GetAchievement_Dic()
    {
        return _achievement_dic;
    }
}
