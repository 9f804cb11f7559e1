/*
 * Walks a monster toward its target on the x axis and switches it to one of two attack states once
 * it is within range. DoInit copies walk speed and attack settings from the monster's data row;
 * DoEnter decides which attack this patrol ends in and sets up timers. DoProcess moves the monster
 * each frame, re-aims it toward the target after a random 1 to 2 seconds, and checks the attack
 * distance. moveToTarget is the single place that sets the walking direction.
 */
using UnityEngine;

public class MonsterStatePatrol : MonsterStateBase 
{
    protected DIR _dir;
    protected DIR _old_move_dir;

    protected float _move_speed = 1.0f;
    protected float _attack_range = 1.0f;
    protected float _attack_1_range = 1.0f;
    protected float _attack_2_range = 1.0f;

    protected bool _is_first_attack = false;
    protected MONSTER_STATE _next_attack_state_1;
    protected float _next_attack_probability_1;
    protected MONSTER_STATE _next_attack_state_2;
    protected float _next_attack_probability_2;

    protected const float MIN_CHANGE_ACTION_TIME = 1.0f;
    protected const float MAX_CHANGE_ACTION_TIME = 2.0f;
    protected const float SHORT_ATTACK_DISTANCE = 2.0f;


    /// <summary>
    /// Set on entry to a random 1 to 2 seconds.
    /// </summary>
    protected float _time_accum_next_action = 0.0f;
    /// <summary>
    /// Scaled time since the last re-aim toward the target.
    /// </summary>
    protected float _time_accum_dir_to_hero = 0.0f;
    /// <summary>
    /// Re-aim interval, drawn once per entry.
    /// </summary>
    protected float _time_dir_to_hero_random = 0.0f;

    // Use this for initialization
    protected override void DoInit(string obj_id)
    {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        IStatCommon i_stat_common = _monster_base;

        _move_speed = scriptable_monster_element.ani_walk_speed;
        _next_attack_state_1 = scriptable_monster_element.attack_1_state;
        _next_attack_probability_1 = scriptable_monster_element.attack_1_probability;
        _attack_1_range = scriptable_monster_element.attack_1_range;
        _next_attack_state_2 = scriptable_monster_element.attack_2_state;
        // Stored cumulatively, so with probabilities 30 and 50 this field holds 80.
        _next_attack_probability_2 = scriptable_monster_element.attack_2_probability + _next_attack_probability_1;
        _attack_2_range = scriptable_monster_element.attack_2_range;

        
    }

    protected override void DoEnter()
    {
        // Random.Range with ints excludes the upper bound, giving 0 to 99; with
        // attack_1_probability 30, values 0 to 29 pick attack 1, a 30 percent chance.
        _is_first_attack = (Random.Range(0, 100) < _next_attack_probability_1) ? true : false;

        if (_is_first_attack)
        {
            _attack_range = _attack_1_range;
        }
        else
        {
            _attack_range = _attack_2_range;
        }

        // The attack choice is fixed for the whole patrol, and its range becomes the distance that
        // ends it.
        _monster_base.ChangeAni(_default_animation_type_enum, false);

        _time_accum_next_action = UnityEngine.Random.Range(MIN_CHANGE_ACTION_TIME, MAX_CHANGE_ACTION_TIME);
        _time_accum_dir_to_hero = 0.0f;
        _time_dir_to_hero_random = Random.Range(1.0f, 2.0f);
        // Direction is first set 0.05 seconds after entry; until then _dir keeps its previous
        // value.
        DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.05f, default(DevelopeCommon.DelayParam), (param) =>
        {
            moveToTarget();
        });
    }

    protected override void DoSetPos(Vector3 pos)
    {
        _cur_pos = pos;
        _transform.position = _cur_pos;
    }

    /// <summary>
    /// May run from a delayed callback, so each reference is checked before use; a missing target
    /// leaves _dir unchanged.
    /// </summary>
    protected void moveToTarget()
    {
        if (_monster_base == null)
            return;

        if (_transform == null)
            return;

        if (_monster_base.TargetTm == null)
            return;

        // A monster exactly level with its target on x turns left.
        if (_transform.position.x >= _monster_base.TargetTm.position.x)
        {
            _dir = DIR.LEFT;
        }
        else
        {
            _dir = DIR.RIGHT;
        }
    }

    // Update is called once per frame
    protected override void DoProcess()
    {
        float time_delta = Time.deltaTime * _ani_speed;

        _time_accum_dir_to_hero += time_delta;

        // Re-aiming only every few seconds lets a monster walk past a moving target for a moment
        // before turning back.
        if(_time_accum_dir_to_hero > _time_dir_to_hero_random)
        {
            _time_accum_dir_to_hero = 0.0f;
            moveToTarget();
        }

        if (_dir == DIR.LEFT)
        {
            _cur_pos += Vector3.left * time_delta * _move_speed;
            _transform.forward = Vector3.left;
        }
        else if (_dir == DIR.RIGHT)
        {
            _cur_pos += Vector3.right * time_delta * _move_speed;
            _transform.forward = Vector3.right;
        }

        _transform.position = _cur_pos;

        if (_monster_base.TargetTm == null)
            return;

        // if attack
        if (Mathf.Abs(_transform.position.x - _monster_base.TargetTm.position.x) <= _attack_range)
        {
            if (_is_first_attack)
            {
                // The target state is ATTACK_1 or ATTACK_2 directly, not the attack states read
                // from data.
                _monster_base.ChangeState(MONSTER_STATE.ATTACK_1);
            }
            else
            {
                _monster_base.ChangeState(MONSTER_STATE.ATTACK_2);
            }
        }
    }

    protected override void DoExit()
    {
        
    }
}
