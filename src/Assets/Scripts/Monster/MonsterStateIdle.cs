/*
 * Holds a monster in place for a random 2.5 to 3 seconds, then switches it to ESCAPE. The position
 * captured on entry, or the one given through DoSetPos, is written back to the transform every
 * frame.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterStateIdle : MonsterStateBase
{
    // Use this for initialization
    protected override void DoInit(string obj_id)
    {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
    }

    protected override void DoEnter()
    {
        _monster_base.ChangeAni(_default_animation_type_enum, false);
        _cur_pos = _monster_base.TransformRef.position;

        // Random.Range with floats can return any value from 2.5 to 3.0.
        float idle_time = Random.Range(2.5f, 3.0f);

        DelayFunCallScale.Inst.CallBack(idle_time, default(DelayParam), (param) => 
        {
            // 죽었을 경우를 체크
            if (_monster_state_enum != _monster_base.GetMonsterStateEnum())
                return;

            _monster_base.ChangeState(MONSTER_STATE.ESCAPE);
        });
    }

    protected override void DoSetPos(Vector3 pos)
    {
        _cur_pos = pos;
    }

    // Update is called once per frame
    protected override void DoProcess()
    {
        _transform.position = _cur_pos;
    }

    protected override void DoExit()
    {
        
    }
}
