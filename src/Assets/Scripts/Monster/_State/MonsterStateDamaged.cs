/*
 * Brief hit reaction: the monster turns toward its target, and after more than 0.2 seconds of
 * unscaled frame time a 0.3 second delayed callback returns it to MOVE if it is still in this
 * state and its HP is above zero.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterStateDamaged : MonsterStateBase {

    protected float _time_accum;
    protected float _time_back_ani;
    protected bool _is_wating;
    protected const float TIME_WAITING = 0.3f;


    protected override void DoInit(string obj_id) {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        _time_back_ani = 0.2f;
    }


    protected override void DoEnter() {        
        Vector3 pos = _monster_base.TargetTm.position;

        if(pos.x > _transform.position.x) {
            _transform.forward = Vector3.right;
        } else {
            _transform.forward = Vector3.left;
        }

        _time_accum = 0.0f;
        _is_wating = false;
    }

    protected override void DoProcess() {
        if(_is_wating) {
            return;
        }

        _time_accum += Time.deltaTime;

        // The flag makes this fire once per entry; afterwards DoProcess returns early.
        if(_time_accum > _time_back_ani) {
            _is_wating = true;
            DelayFunCallScale.Inst.CallBack(Delayed_Waitng_End, TIME_WAITING);
        }
    }

    protected void Delayed_Waitng_End(DelayParam obj) {
        // The callback does nothing if the monster's current state is no longer this one.
        if(_monster_state_enum != _monster_base.GetMonsterStateEnum()) {
            return;
        }

        IStatCommon stat_common = _monster_base;

        if( stat_common.GetFloatStat(STAT_TYPE.HP) > 0.0f) {
            _monster_base.ChangeState(MONSTER_STATE.MOVE);
        }        
    }

    protected override void DoExit() {
    }
}
