/*
 * Plays the hit-loop animation and clears queued skill input on entry. When the hero data marks it
 * as a curve, each frame places the hero at its entry position offset by the curve sampled at
 * animation-scaled time. Independent of animation speed, it switches to MOVE 0.7 s of wall-clock
 * time after the animation length has elapsed.
 */
using UnityEngine;
using DevelopeCommon;

public class HeroStateHitLoop : HeroStateBase
{
    private bool is_attack_curve = false;
    private string _animation_curve_ani_key = string.Empty;
    private Vector3 _curve_pos = Vector3.zero;
    private float _time_accum = 0f;

    private float state_enter_time;
    private float state_end_time;

    public HeroStateHitLoop()
	{
	}
	
	protected override void	DoInit(string obj_id)
	{
        Scriptable_Hero scriptable_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element hero_element = scriptable_hero.GetElement(obj_id);

        is_attack_curve = hero_element.is_hit_loop_curve;
        if (is_attack_curve)
        {
            _animation_curve_ani_key = _parent_hero.GetAnimationName(_default_animation_type_enum);
        }
    }

	protected override void	DoEnter()
	{
        _parent_hero.ChangeAni(_default_animation_type_enum);
        _cur_pos = _parent_hero.TransformRef.position;

        _parent_hero.Reset_Skill_Input();
        _curve_pos = Vector3.zero;
        _time_accum = 0f;

        float animation_end_time = _parent_hero.GetAniLength(_default_animation_type_enum);
        state_end_time = animation_end_time;
        state_enter_time = Time.time;
    }

    protected override void DoProcess()
    {
        float ani_delta = Time.deltaTime * _ani_speed;

        if (is_attack_curve)
        {
            _time_accum += ani_delta;
            _curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key, _time_accum);
            _curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key, _time_accum);

            Vector3 test_pos = Vector3.zero;
            if (_parent_hero.TransformRef.forward == Vector3.right)
            {
                // The mirroring differs from the attack state: facing right subtracts curve x and
                // z and adds y, facing left adds all three; for example, curve (0.5, 0.2) from (3,
                // 0) gives (2.5, 0.2) facing right and (3.5, 0.2) facing left.
                test_pos = new Vector3(_cur_pos.x - _curve_pos.x, _cur_pos.y + _curve_pos.y, _cur_pos.z - _curve_pos.z);
            }
            else if (_parent_hero.TransformRef.forward == Vector3.left)
            {
                test_pos = _cur_pos + _curve_pos;
            }

            _parent_hero.TransformRef.position = test_pos;
        }

        // For a 1.0 s animation this fires about 1.7 s after entry.
        if (state_enter_time + state_end_time + 0.7f < Time.time)
        {
            _parent_hero.ChangeState(HERO_STATE.MOVE);
        }
    }

    protected override void DoExit()
	{
	}
}
