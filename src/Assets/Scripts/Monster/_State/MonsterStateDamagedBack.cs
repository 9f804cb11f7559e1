/*
 * Knock-back hit reaction: on entry it plays HIT unless the monster is stunned or stiff and faces
 * the target, and every frame it pushes the monster backward along its facing at _power units per
 * second. After _time_back_ani seconds a 0.3 second delayed callback returns to MOVE if the state
 * is unchanged, HP is above zero and no stun or stiff is active.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterStateDamagedBack : MonsterStateBase {

    protected float _time_accum;
    protected float _time_back_ani;
    protected bool _is_wating;
    protected const float TIME_WAITING = 0.3f;

    protected Transform _target_tm;
    protected float _power = 10.0f;


    protected override void DoInit(string obj_id) {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        _time_back_ani = 0.2f;
    }


    protected override void DoEnter() {        
        if(!isActionDiableStatusEffect()) {
            _monster_base.ChangeAni(MONSTER_ANIMATION_TYPE.HIT, false);
        }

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

        if(_time_accum > _time_back_ani) {
            _is_wating = true;
            DelayFunCallScale.Inst.CallBack(TIME_WAITING, default(DelayParam), delegate (DelayParam param) {
                if(_monster_state_enum != _monster_base.GetMonsterStateEnum()) {
                    return;
                }

                IStatCommon stat_common = _monster_base;

                if (stat_common.GetFloatStat(STAT_TYPE.HP) > 0.0f && !isActionDiableStatusEffect()) {
                    _monster_base.ChangeState(MONSTER_STATE.MOVE);
                }

            });
        }

        // The push continues while waiting for the callback; with power 10 at 60 frames per second
        // each frame moves about 0.17 units.
        _transform.position += -_transform.forward * Time.deltaTime * _power;
    }

    protected override void DoExit() {
    }

    public void SetPower(float power) {
        _power = power;
    }

    /// <summary>
    /// Overrides the DoInit default of 0.2 seconds and the initial power of 10; the values persist
    /// until changed again.
    /// </summary>
    public void SetInfos(Transform target_tm, float power, float time_back_ani) {
        _target_tm = target_tm;
        _power = power;
        _time_back_ani = time_back_ani;
    }

    protected bool isActionDiableStatusEffect() {
        if(_monster_base.IsStatusEffect(STATUS_EFFECT_PROPERTY.STUN) || _monster_base.IsStatusEffect(STATUS_EFFECT_PROPERTY.STIFF)) {
            return true;
        }

        return false;
    }
}
