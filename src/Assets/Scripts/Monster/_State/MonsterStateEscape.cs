/*
 * Flee state: the monster walks in _dir at 1.5 times its walk speed, scaled by the animation
 * speed, until a delayed callback 1.2 to 2.5 seconds after entry sends it to IDLE. A gimmick
 * monster picks its flee point on entry; other monsters keep whatever _dir was last set.
 */
using UnityEngine;
using DevelopeCommon;
using System;

public class MonsterStateEscape : MonsterStateBase {

    protected DIR _dir;
    protected DIR _old_move_dir;

    protected const float MIN_CHANGE_ACTION_TIME = 1.0f;
    protected const float MAX_CHANGE_ACTION_TIME = 2.0f;

    protected const float SHORT_ATTACK_DISTANCE = 2.0f;

    protected float _time_accum_next_action;

    protected float _time_accum_dir_to_hero;
    protected float _time_dir_to_hero_random;

    protected float _move_speed = 1.0f;
    protected float _attack_range = 1.0f;

    protected bool _is_first_attack;


    protected override void DoInit(string obj_id) {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        _move_speed = scriptable_monster_element.ani_walk_speed * 1.5f;
    }


    protected override void DoEnter() {

        _monster_base.ChangeAni(_default_animation_type_enum, false);

        if(_monster_base.Is_Gimmick_Monster) { //기믹 몬스터 등장과 동시에 도망치게 하기 위한 코드
            Vector3 _monster_pos = MainGame.Inst.HeroMain.TransformRef.localPosition;
            // The TargetTm transform itself is moved 5 to 7 whole units left or right of the hero;
            // with the hero at x 10 and an offset of -6 the target x is 4, so a monster at x 8
            // runs left.
            int memory = UnityEngine.Random.Range(5, 8);
            int random_sign = UnityEngine.Random.Range(0, 2);

            if (random_sign == 0)
            {
                memory = -memory;
            }
            _monster_pos.x += memory;

            _monster_base.TargetTm.position = _monster_pos;
            moveToTarget();
        }

        float delay_time = UnityEngine.Random.Range(1.2f, 2.5f);

        // A monster that has meanwhile entered DAMAGED_BACK is still sent to IDLE; in any other
        // changed state the callback does nothing.
        DelayFunCallScale.Inst.CallBack(delay_time, default(DelayParam), delegate (DelayParam param) {
            if(_monster_state_enum != _monster_base.GetMonsterStateEnum()) {
                if(_monster_base.GetMonsterStateEnum() == MONSTER_STATE.DAMAGED_BACK) {
                    _monster_base.ChangeState(MONSTER_STATE.IDLE);
                }

                return;
            }

            _monster_base.ChangeState(MONSTER_STATE.IDLE);
        });
    }

    /// <summary>
    /// Moves both the anchor and the transform, since DoProcess advances from _cur_pos.
    /// </summary>
    protected override void DoSetPos(Vector3 pos) {
        _cur_pos = pos;
        _transform.position = _cur_pos;
    }

    public void SetTargetPos(Vector3 pos)
    {
        targetpos = pos;
    }

    protected void moveToTarget()
    {
        Vector3 mypos = _transform.position;

        // Equal x counts as the target being to the left.
        if (mypos.x >= _monster_base.TargetTm.position.x)
        {
            _dir = DIR.LEFT;
        }
        else
        {
            _dir = DIR.RIGHT;
        }
    }
    private Vector3 targetpos;

    protected override void DoProcess() {
        float delta_time = Time.deltaTime * _ani_speed;

        if(_dir == DIR.LEFT) {
            _cur_pos += Vector3.left * delta_time * _move_speed;
            _transform.forward = Vector3.left;
        } else if(_dir == DIR.RIGHT) {
            _cur_pos += Vector3.right * delta_time * _move_speed;
            _transform.forward = Vector3.right;
        }

        _transform.position = _cur_pos;
    }


    protected override void DoExit() {

    }
}
