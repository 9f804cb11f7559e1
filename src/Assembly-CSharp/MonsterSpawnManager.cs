/*
 * Scene singleton that holds the active spawner and forwards Unity's Update and LateUpdate to it
 * while one is set. Play_Stage looks up a stage element in the "stage" scriptable object and takes
 * the wave spawner through parse, target and spawn. Reset_InGame_Exit tears the spawner down, and
 * monster deaths are routed by game mode.
 */
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

public class MonsterSpawnManager : MonoBehaviour
{
    public MonsterSpawnBase _cur_spawn_base;
    public MonsterSpawnWave _spawn_wave = new MonsterSpawnWave();

    public Vector3 NearestMonsterPos { get; set; }

    public MonsterBase NearestMonster { get; set; }

    public List<MonsterBase> CurSpawnedList { get; set; }

    public static MonsterSpawnManager Inst { get; private set; }

    private void Awake()
    {
        // The most recently awakened instance becomes Inst.
        Inst = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (_cur_spawn_base != null)
        {
            _cur_spawn_base.Process();
        }
    }

    private void LateUpdate()
    {
        if (_cur_spawn_base != null)
        {
            _cur_spawn_base.LateProcess();
        }
    }

    public void Reset_InGame_Exit()
    {
        if (_cur_spawn_base != null)
        {
            _cur_spawn_base.Reset_InGame_Exit();
        }
        // Cleared after the hook, so later frames skip processing until Play_Stage runs again.
        _cur_spawn_base = null;
        NearestMonster = null;
        if (CurSpawnedList != null)
        {
            CurSpawnedList.Clear();
        }
    }

    public void MonsterDead(MonsterBase dead_monster)
    {
        // A death in any mode other than STAGE or BOSS_RAID is ignored.
        if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE)
        {
            _cur_spawn_base.MonsterDead(dead_monster);
        }
        else if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
        {
            BossSpawnManager.Inst.MonsterDead(dead_monster);
        }
    }

    public void Play_Stage(string stage_id)
    {
        Scriptable_Stage s_stage = MainGame.Inst.GetScriptableObject("stage") as Scriptable_Stage;
        Scriptable_Stage_Element stage_element = s_stage.GetElement(stage_id);
        // The same MonsterSpawnWave object is reused for every stage, so earlier stage state stays
        // in it unless its Parse replaces that state.
        _cur_spawn_base = _spawn_wave;
        _cur_spawn_base.Parse(stage_element);
        // The target is set after Parse and before spawning, so spawn logic can use both the stage
        // data and the hero transform.
        _cur_spawn_base.SetTarget(MainGame.Inst.HeroMain.TransformRef);
        _cur_spawn_base.SpawnMonsters();
    }

    public void AllMonsterDead()
    {
        for (int i = 0; i < CurSpawnedList.Count; i++)
        {
            // Only monsters with HP above zero are switched to DEAD, so monsters already dead are
            // not sent into that state again.
            if (CurSpawnedList[i].GetFloatStat(STAT_TYPE.HP) > 0f)
            {
                CurSpawnedList[i].ChangeState(MONSTER_STATE.DEAD);
            }
        }
    }
}
