/*
 * Advances the saved progress of the first daily mission, where the event that counts depends on
 * the local weekday. DailyMission_1_Count maps each day to one mission type. It counts an event
 * only when both the saved mission_1_type and the incoming type equal that day's type, and it
 * stops counting once the total is reached. It then saves all data through SavedData.Inst.SaveAll.
 */
using System;
using UnityEngine;

public class MissionCountManager : MonoBehaviour
{
    public static MissionCountManager Inst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    public void DailyMission_1_Count(MISSION_TYPE mission_type, int count)
    {
        // Local time: the device clock at the moment of the call decides which weekday, and so
        // which mission type, is accepted.
        DateTime c = System.DateTime.Now;

        switch (c.DayOfWeek)
        {
            case DayOfWeek.Monday:
                {
                    // Example: on Monday with mission_1_type MIDDLE_BOSS_MONSTER_KILL, cur 2 and
                    // total 3, a boss kill raises cur to 3, and further kills leave it at 3. Any
                    // other incoming type, or a saved type that is not Monday's, changes nothing.
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL && mission_type == MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
            case DayOfWeek.Tuesday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.ELEMENTAL_GET && mission_type == MISSION_TYPE.ELEMENTAL_GET)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
            case DayOfWeek.Wednesday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.PVP_WIN && mission_type == MISSION_TYPE.PVP_WIN)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
            case DayOfWeek.Thursday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.GAWI_BAWI_BO_PLAY && mission_type == MISSION_TYPE.GAWI_BAWI_BO_PLAY)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
            case DayOfWeek.Friday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.SPIRIT_GET && mission_type == MISSION_TYPE.SPIRIT_GET)
                    {
                        // Friday is the only case that adds the passed count; every other day adds
                        // 1 whatever count is.
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += count;
                    }
                    break;
                }
            case DayOfWeek.Saturday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.HEART_USE && mission_type == MISSION_TYPE.HEART_USE)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
            case DayOfWeek.Sunday:
                {
                    if (SavedData.Inst._game_stat.mission_1_type == MISSION_TYPE.MONSTER_KILL && mission_type == MISSION_TYPE.MONSTER_KILL)
                    {
                        if (SavedData.Inst._game_stat.mission_1_total_count > SavedData.Inst._game_stat.mission_1_cur_count)
                            SavedData.Inst._game_stat.mission_1_cur_count += 1;
                    }
                    break;
                }
        }

        // Runs on every call, including calls where no counter changed.
        SavedData.Inst.SaveAll();
    }
}
