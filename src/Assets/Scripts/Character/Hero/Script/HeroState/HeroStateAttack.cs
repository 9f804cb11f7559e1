/*
 * Runs one of four attack moves, chosen by the state enum and loaded from the hero data in DoInit.
 * DoEnter schedules timer nodes for returning to MOVE, two skill-input checks, the effect and up
 * to two hit windows that toggle IsAttack. DoProcess advances every pending node by the
 * animation-scaled frame time and, for curve attacks, offsets the hero from its entry position
 * along an animation curve. DoExit releases and drops every node so DoProcess stops advancing
 * them, then clears IsAttack. The shared game-over flag suppresses the MOVE and skill-check
 * callbacks.
 */
using UnityEngine;

public class HeroStateAttack : HeroStateBase
{
    /// <summary>
    /// When true, DoProcess moves the hero along the curve stored under _animation_curve_ani_key;
    /// otherwise the curve offset stays zero and the hero is held at its entry position.
    /// </summary>
    private bool is_attack_curve = false;
    private float _effect_delay;
    private FxMakerController _fx_maker_controller;
    private string _animation_curve_ani_key = string.Empty;
    private string _effect_name = string.Empty;
    /// <summary>
    /// Start and end of the two hit windows, in animation-scaled seconds after entry; a
    /// second-window value of -1 means that edge is not scheduled.
    /// </summary>
    private float _attack_start_time1;
    private float _attack_end_time1;
    private float _attack_start_time2;
    private float _attack_end_time2;
    private float _ani_time;
    /// <summary>
    /// Animation-scaled time since entry; it is advanced only for curve attacks and is read by
    /// IsAttackAniAlmostEnd.
    /// </summary>
    private float _time_accum = 0f;
    private Vector3 _curve_pos = Vector3.zero;
    private const float BOSS_ATTACK_BACK_STEP_DISTANCEE = 1f;
    /// <summary>
    /// Fraction of the animation length after which IsAttackAniAlmostEnd reports true.
    /// </summary>
    private const float ATTACK_ALMOST_END_RATION = 0.6f;
    /// <summary>
    /// Pending timer nodes for the current entry; DoProcess advances each non-null one and DoExit
    /// releases and clears them.
    /// </summary>
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_skill_btn_input_chechk_1 = null;
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_skill_btn_input_chechk_2 = null;
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_back_to_idle_state = null;
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_effect = null;
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_on1 = null; 
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_off1 = null; 
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_on2 = null; 
    private DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_off2 = null;

    /// <summary>
    /// Wall-clock entry time and shortened animation length, used by the fallback switch to MOVE in
    /// DoProcess.
    /// </summary>
    private float state_enter_time;
    private float state_end_time;

    public HeroStateAttack()
	{
	}
	
	/// <summary>
	/// Runs from the base Init after the hero references are set, so SetEnum must already have
	/// chosen the attack number; an enum other than ATTACK_1 to ATTACK_4 keeps the previous values,
	/// which on a fresh instance are false, empty and zero.
	/// </summary>
	protected override void	DoInit(string obj_id)
	{
        _ani_time = _parent_hero.GetAniLength(_default_animation_type_enum);

        Scriptable_Hero scriptable_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;

        
        if (scriptable_hero == null)
        {
            Debug.LogError( "scriptable_monster is null" );
        }
        Scriptable_Hero_Element hero_element = scriptable_hero.GetElement( obj_id );

        if (_hero_state_enum == HERO_STATE.ATTACK_1)
        {
            is_attack_curve = hero_element.is_attack1_curve;
            _effect_name = hero_element.attack_1_effect_name;
            _effect_delay = hero_element.attack_1_effect_delay_time;
            _attack_start_time1 = hero_element.ani_attack_start_1_1;
            _attack_end_time1 = hero_element.ani_attack_end_1_1;
            _attack_start_time2 = hero_element.ani_attack_start_1_2;
            _attack_end_time2 = hero_element.ani_attack_end_1_2;      
        }            
        else if (_hero_state_enum == HERO_STATE.ATTACK_2)
        {
            is_attack_curve = hero_element.is_attack2_curve;
            _effect_name = hero_element.attack_2_effect_name;
            _effect_delay = hero_element.attack_2_effect_delay_time;
            _attack_start_time1 = hero_element.ani_attack_start_2_1;
            _attack_end_time1 = hero_element.ani_attack_end_2_1;
            _attack_start_time2 = hero_element.ani_attack_start_2_2;
            _attack_end_time2 = hero_element.ani_attack_end_2_2;      
        }
        else if (_hero_state_enum == HERO_STATE.ATTACK_3)
        {
            is_attack_curve = hero_element.is_attack3_curve;
            _effect_name = hero_element.attack_3_effect_name;
            _effect_delay = hero_element.attack_3_effect_delay_time;
            _attack_start_time1 = hero_element.ani_attack_start_3_1;
            _attack_end_time1 = hero_element.ani_attack_end_3_1;
            _attack_start_time2 = hero_element.ani_attack_start_3_2;
            _attack_end_time2 = hero_element.ani_attack_end_3_2;
        }
        else if (_hero_state_enum == HERO_STATE.ATTACK_4)
        {
            is_attack_curve = hero_element.is_attack4_curve;
            _effect_name = hero_element.attack_4_effect_name;
            _effect_delay = hero_element.attack_4_effect_delay_time;
            _attack_start_time1 = hero_element.ani_attack_start_4_1;
            _attack_end_time1 = hero_element.ani_attack_end_4_1;
            _attack_start_time2 = hero_element.ani_attack_start_4_2;
            _attack_end_time2 = hero_element.ani_attack_end_4_2;
        }

        // The curve data is keyed by the animation name, so the name is looked up once here.
        if (is_attack_curve)
        {
            _animation_curve_ani_key = _parent_hero.GetAnimationName(_default_animation_type_enum);
        }
        
        // Start with no pending nodes so DoProcess advances nothing before the first entry.
        delay_skill_btn_input_chechk_1 = null;
        delay_skill_btn_input_chechk_2 = null;
        delay_back_to_idle_state = null;
        delay_effect = null;
        delay_attack_flag_on1 = null;
        delay_attack_flag_off1 = null;
        delay_attack_flag_on2 = null;
        delay_attack_flag_off2 = null;
    }

    protected override void	DoEnter()
	{
        // Face the input direction; with any other direction the current facing is kept.
        if (_parent_hero.Move_Dir == DIR.LEFT)
        {
            _transform.forward = Vector3.left;
        }
        else if (_parent_hero.Move_Dir == DIR.RIGHT)
        {
            _transform.forward = Vector3.right;
        }
        _parent_hero.ChangeAni( _default_animation_type_enum );
        // The entry position is the origin for the curve offsets applied in DoProcess.
        _cur_pos = _parent_hero.TransformRef.position;
        _curve_pos = Vector3.zero;
        _time_accum = 0f;

        float time = _parent_hero.GetAniLength(_default_animation_type_enum);

		// Ends 0.05 s early: for a 1.0 s animation the MOVE callback is due at 0.95 s, and the
		// skill checks below at (0.95 - 0.1) * 0.4 = 0.34 s and (0.95 - 0.1) * 0.8 = 0.68 s.
		time = time - 0.05f;
        state_end_time = time;
        state_enter_time = Time.time;
		// 일정 시간 후 이동 상태로 전환
        delay_back_to_idle_state = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBackHero(time,
                        default(DevelopeCommon.DelayParam),
                        (param) =>
                        {
                            // Under auto control, or after game over, this callback does nothing;
                            // the wall-clock fallback in DoProcess then still switches to MOVE
                            // unless something else changes state first.
                            if (!StaticClass_InGame.IS_GAME_OVER && !_parent_hero.IsAutoControl())
                            {
                                _parent_hero.ChangeState( HERO_STATE.MOVE );
                                
                            }
                        }
                  );

        // 스킬 체크까지 어느 정도 시간이 걸리는지 계산하기
        delay_skill_btn_input_chechk_1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack((time - 0.1f) * 0.4f,
                        default(DevelopeCommon.DelayParam),
                        (param) =>
                        {
                            if (!StaticClass_InGame.IS_GAME_OVER)
                            {
                                // Two checks let a queued skill start partway through the attack,
                                // at 40% and 80% of the shortened length.
                                check_Skill_Btn_Input();
                            }
                        }
                  );

        delay_skill_btn_input_chechk_2 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack((time - 0.1f) * 0.8f,
                default(DevelopeCommon.DelayParam),
                (param) =>
                {
                    if (!StaticClass_InGame.IS_GAME_OVER)
                    {
                        check_Skill_Btn_Input();
                    }
                }
              );

        // The effect controller is fetched on every entry; with no effect name it is never
        // assigned, so no effect node is scheduled.
        if (string.IsNullOrEmpty(_effect_name) == false)
        {
            if (FxEffectManager.Inst == null)
            {
                Debug.LogError("FxEffectManager.Inst is null");
            }

            _fx_maker_controller = FxEffectManager.Inst.GetFx(_effect_name);


        }

        if (_fx_maker_controller != null)
        {
            delay_effect = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_effect_delay,
                               default(DevelopeCommon.DelayParam),
                               (param) =>
                               {
                                   // Plays at the hero with an offset of 1.5 units along its
                                   // facing.
                                   _fx_maker_controller.Play(_parent_hero.TransformRef, _parent_hero.TransformRef.forward * 1.5f); 
                               }
                         );
        }
        // attack flag on 1
        delay_attack_flag_on1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_attack_start_time1,
                        default(DevelopeCommon.DelayParam),
                        (param) =>
                        {
                            _parent_hero.IsAttack = true;
                        }
                  );

        // attack flag off 1
        delay_attack_flag_off1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_attack_end_time1,
                        default(DevelopeCommon.DelayParam),
                        (param) =>
                        {
                            // The AvoidHash set is emptied each time a hit window closes, before
                            // the flag goes off.
                            _parent_hero.AvoidHash.Clear();
                            _parent_hero.IsAttack = false;
                        }
                  );


        // attack flag on 2
        if (_attack_start_time2 != -1f)
        {
            delay_attack_flag_on2 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_attack_start_time2,
                            default(DevelopeCommon.DelayParam),
                            (param) =>
                            {
                                _parent_hero.IsAttack = true;
                            }
                      );
        }

        // attack flag off 2
        if (_attack_end_time2 != -1f)
        {
            delay_attack_flag_off2 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_attack_end_time2,
                            default(DevelopeCommon.DelayParam),
                            (param) =>
                            {
                                _parent_hero.AvoidHash.Clear();
                                _parent_hero.IsAttack = false;
                            }
                      );
        }

        // ATTACK_4 alone shows the line-render effect, which DoExit turns off again.
        if (_hero_state_enum == HERO_STATE.ATTACK_4)
        {
            _parent_hero.SetLineRenderEffectActive(true);
        }
    }

    /// <summary>
    /// Starts at most one queued skill, taking it off the hero's input queue; returns true when one
    /// was played.
    /// </summary>
    private bool check_Skill_Btn_Input()
    {
        // 스킬 버튼 입력 체크를 한다.
		if( _parent_hero.Is_Skill_Input() )
		{
            SKILL_BTN_TYPE	type = _parent_hero.Deque_SkillI_Input();
			_parent_hero.PlaySkill( type );

			return true;
		}

        return false;
    }

	protected override void	DoProcess()
	{
        // Scaling by _ani_speed keeps every timer in step with the animation: at speed 0.5 a node
        // due at 0.34 s fires after 0.68 s of real time.
        float ani_delta = Time.deltaTime * _ani_speed;

        if (delay_skill_btn_input_chechk_1 != null)
        {
            delay_skill_btn_input_chechk_1.Process(ani_delta);
        }

        if (delay_skill_btn_input_chechk_2 != null)
        {
            delay_skill_btn_input_chechk_2.Process(ani_delta);
        }
        if (delay_back_to_idle_state != null)
        {
            delay_back_to_idle_state.Process(ani_delta);
        }

        if (delay_effect != null)
        {
            delay_effect.Process(ani_delta);
        }

        if (delay_attack_flag_on1 != null)
        {
            delay_attack_flag_on1.Process(ani_delta);
        }

        if (delay_attack_flag_off1 != null)
        {
            delay_attack_flag_off1.Process(ani_delta);
        }

        if (delay_attack_flag_on2 != null)
        {
            delay_attack_flag_on2.Process(ani_delta);
        }

        if (delay_attack_flag_off2 != null)
        {
            delay_attack_flag_off2.Process(ani_delta);
        }
        
        _parent_hero.TransformRef.position = _cur_pos;

        if (is_attack_curve)
        {
            _time_accum += ani_delta;
            _curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key, _time_accum);
            _curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key, _time_accum);           
        }

        Vector3 test_pos = Vector3.zero;
        // Curve x and y are added when facing right and subtracted when facing left; for example,
        // curve (0.5, 0.2) from entry (3, 0) gives (3.5, 0.2) facing right and (2.5, -0.2) facing
        // left.
        if (_parent_hero.TransformRef.forward == Vector3.right)
        {
            test_pos = _cur_pos + _curve_pos;
        }
        else if (_parent_hero.TransformRef.forward == Vector3.left)
        {
            test_pos = _cur_pos - _curve_pos;
        }

        _parent_hero.TransformRef.position = test_pos;

        // Wall-clock fallback: 0.7 s past the shortened length, for example 0.95 + 0.7 = 1.65 s
        // after entry, the state switches to MOVE regardless of animation speed or auto control.
        if (state_enter_time + state_end_time + 0.7f < Time.time)
        {
            _parent_hero.ChangeState(HERO_STATE.MOVE);
        }
    }

    protected override void	DoExit()
	{
        // Releasing and nulling each node stops DoProcess from advancing it once the attack has
        // ended early.
        if(delay_back_to_idle_state!=null )
        {
            delay_back_to_idle_state.ReleaseLock();
            delay_back_to_idle_state = null;
        }

        if(delay_skill_btn_input_chechk_1!=null )
        {
            delay_skill_btn_input_chechk_1.ReleaseLock();
            delay_skill_btn_input_chechk_1 = null;
        }

        if (delay_skill_btn_input_chechk_2 != null)
        {
            delay_skill_btn_input_chechk_2.ReleaseLock();
            delay_skill_btn_input_chechk_2 = null;
        }

        if (delay_effect != null)
        {
            delay_effect.ReleaseLock();
            delay_effect = null;
        }

        if (delay_attack_flag_on1 != null)
        {
            delay_attack_flag_on1.ReleaseLock();
            delay_attack_flag_on1 = null;
        }

        if (delay_attack_flag_off1 != null)
        {
            delay_attack_flag_off1.ReleaseLock();
            delay_attack_flag_off1 = null;
        }

        if (delay_attack_flag_on2 != null)
        {
            delay_attack_flag_on2.ReleaseLock();
            delay_attack_flag_on2 = null;
        }

        if (delay_attack_flag_off2 != null)
        {
            delay_attack_flag_off2.ReleaseLock();
            delay_attack_flag_off2 = null;
        }
        
        // 일부 버그 방지를 위해 Exit 시 마다 attack 해제
        _parent_hero.IsAttack = false;

        if (_hero_state_enum == HERO_STATE.ATTACK_4)
        {
            _parent_hero.SetLineRenderEffectActive(false);
        }

        // The trail is turned off on every exit, whatever turned it on.
        _parent_hero.ActivateTrail(false);
    }

    /// <summary>
    /// Compares curve-advanced time with 60% of the animation length: for a 1.0 s animation it
    /// turns true once more than 0.6 s has accumulated, while for non-curve attacks _time_accum
    /// stays 0 and this returns false.
    /// </summary>
    public bool IsAttackAniAlmostEnd()
    {
        if (_time_accum > _ani_time * ATTACK_ALMOST_END_RATION)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stops the last fetched effect when the owning script is disabled.
    /// </summary>
    protected override void DoOnScriptDisable()
    {
        if (_fx_maker_controller != null)
        {
            _fx_maker_controller.Stop(false);
        }
    }
}
