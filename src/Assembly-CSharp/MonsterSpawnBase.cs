/*
 * Base for monster spawners: each public entry point forwards to a protected virtual hook that
 * does nothing by default, so subclasses override only the phases they need. MonsterSpawnManager
 * calls Parse, SetTarget and SpawnMonsters in that order, then Process and LateProcess every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterSpawnBase
{
    protected Transform _target_tm = null;

    public void Parse(Scriptable_Stage_Element s_stage_element)
    {
        DoParse(s_stage_element);
    }

    public void SetTarget(Transform target_tm)
    {
        // The field is set before the hook runs, so an override of DoSetTarget can read the new
        // target.
        this._target_tm = target_tm;
        DoSetTarget();
    }

    public void SpawnMonsters()
    {
        DoSpawnMonsters();
    }

    public void Reset_InGame_Exit()
    {
        DoReset_InGame_Exit();
    }

    public void Process()
    {
        DoProcess();
    }

    public void LateProcess()
    {
        DoLateProcess();
    }

    public void MonsterDead(MonsterBase dead_monster)
    {
        DoMonsterDead(dead_monster);
    }

    protected virtual void DoParse(Scriptable_Stage_Element s_stage_element) { }
    protected virtual void DoSetTarget() { }
    protected virtual void DoSpawnMonsters() { }
    protected virtual void DoReset_InGame_Exit() { }
    protected virtual void DoProcess() { }
    protected virtual void DoLateProcess() { }
    protected virtual void DoMonsterDead(MonsterBase dead_monster) { }
}
