/*
 * Drives a monster's exit: on entry it turns away from its target and walks off at triple walk
 * speed, and once it is more than 40 units from the hero on x, an active gimmick monster is set
 * inactive. DoInit reads the monster's data row once, and DoEnter resets the per-run fields and
 * picks a direction that DoProcess then follows every frame.
 */
using UnityEngine;

public class MonsterStateExit : MonsterStateBase 
{
    protected DIR _dir;
    protected float _move_speed = 1.0f;

    /// <summary>
    /// Filled only when the monster's data enables the dead-animation curve.
    /// </summary>
    protected string _animation_curve_ani_key = string.Empty;
    protected Vector3 _curve_pos = Vector3.zero;

    protected bool _is_ani_curve = false;
    protected float _time_accum = 0.0f;

    protected bool _is_cut_off = false;
    protected float _cut_off = 0.0f;


    /// <summary>
    /// Reset on each entry.
    /// </summary>
    protected Vector3 _stumble_curve_pos_to_delete = Vector3.zero;

    protected Scriptable_Monster_Element scriptable_monster_element;

    // Use this for initialization
    protected override void DoInit(string obj_id) 
    {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
     	scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        // When this flag is set, the default animation's name is cached for later use.
        _is_ani_curve = scriptable_monster_element.is_dead_ani_curve;

        if (_is_ani_curve)
        {
            _animation_curve_ani_key = _monster_base.GetAnimationName(_default_animation_type_enum);
        }
    }

    protected override void DoEnter()
    {
        // Exit runs at three times the configured walk speed, e.g. a walk speed of 2 gives 6 units
        // per second at an animation speed of 1.
        _move_speed = scriptable_monster_element.ani_walk_speed * 3.0f;
        _monster_base.ChangeAni(MONSTER_ANIMATION_TYPE.WALK, false);

        _stumble_curve_pos_to_delete = Vector3.zero;
        _is_cut_off = false;
        _cut_off = 0.0f;
        _time_accum = 0.0f;
        _curve_pos = Vector3.zero;

        Vector3 target_pos = _monster_base.TargetTm.position;

        // Direction is chosen once per entry, away from the target; with the target to the left
        // the monster faces and walks right.
        if (target_pos.x < _transform.position.x)
        {
            _transform.forward = Vector3.right;
            _dir = DIR.RIGHT;
        }
        else
        {
            _transform.forward = Vector3.left;
            _dir = DIR.LEFT;
        }
    }

    // Update is called once per frame
    protected override void DoProcess() 
    {
        // Scaling by _ani_speed makes slowed or sped-up animation slow or speed the walk too.
        float time_delta = Time.deltaTime * _ani_speed;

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

        // _cur_pos is not reset in DoEnter, so movement continues from whatever position the base
        // class last held.
        _transform.position = _cur_pos;

        // 현재 몬스터의 x 포지션 - 영웅의 포지션
        if (Mathf.Abs(_transform.position.x - MainGame.Inst.HeroMain.TransformRef.localPosition.x) > 40.0f)
        {
            // for pool
            if (_monster_base.Is_Gimmick_Monster && _monster_base.GetInstanceStatus() == INSTANCE_STATUS.ACTIVE)
                _monster_base.SetInstanceStaus(INSTANCE_STATUS.INACTIVE);
        }
       
    }


}
