/*
 * Runs one hero skill from start to finish. On entry it plays the skill animation and schedules
 * timed callbacks: return to move, two checks for queued skill input, effect playback, the attack
 * flag turning on and off, and delayed status effects. Each frame it advances those timers by
 * animation-scaled time, launches a projectile or self effect once, and pins the hero to its entry
 * position plus an animation-curve offset. SetSkill_NewInfo must have set _skill_element before
 * DoEnter, because DoEnter and DoProcess read it without a null check. DoExit releases every
 * scheduled node and resets the hero flags, so the next entry starts clean.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;

public class HeroStateSkill : HeroStateBase , IStatusEffectSender
{
	/// <summary>
	/// Set in DoInit from the hero's per-slot curve flag. When true, DoProcess moves the hero along
	/// curve data keyed by _animation_curve_ani_key.
	/// </summary>
	bool is_attack_curve = false;
	string _animation_curve_ani_key = string.Empty;
	/// <summary>
	/// Offset from _cur_pos sampled from the curve each frame. It is reset to zero on entry and
	/// stays zero when is_attack_curve is false, so the hero then holds still at _cur_pos.
	/// </summary>
	Vector3 _curve_pos = Vector3.zero;

	FxMakerController _fx_start_controller = null;
	FxMakerController _fx_end_controller = null;

	float _ani_time = 0.0f;
	/// <summary>
	/// Animation-scaled seconds since DoEnter. It drives both the projectile start time and the
	/// curve sampling.
	/// </summary>
	float _time_accum = 0.0f;

	const float BOSS_ATTACK_BACK_STEP_DISTANCEE = 0.7f;

	FxMakerController fx_loop_controller;

	/// <summary>
	/// Makes the projectile or self action happen once per entry into the state.
	/// </summary>
	bool _is_skill_used = false;


	Scriptable_HeroSkill_Element _skill_element;
	Scriptable_StatusEffect_Property_Element _status_effect_property;
	string IStatusEffectSender.GetName() { return _parent_hero.name; }
	/// <summary>
	/// A null element leaves any previously stored property in place. Otherwise the element is kept
	/// and its owner type is written onto it, so receivers reading it see the sender's object type.
	/// </summary>
	void IStatusEffectSender.SetStatusEffectSenderProperty( Scriptable_StatusEffect_Property_Element element , OBJECT_TYPE parent_object_type ) 
	{
		if( element == null ) { return; }
		this._status_effect_property = element;
		_status_effect_property._parent_object_type = parent_object_type;
	}
	Scriptable_StatusEffect_Property_Element IStatusEffectSender.GetStatusEffectSenderProperty() { return _status_effect_property; }
	Transform IStatusEffectSender.GetTransform() { return _parent_hero.TransformRef; }
	/// <summary>
	/// Timer nodes are created in DoEnter, advanced only through DoProcess, and released and nulled
	/// in DoExit.
	/// </summary>
	DevelopeCommon.DelayFunCallTimeChangeNode delay_skill_btn_input_chechk_1 = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_skill_btn_input_chechk_2 = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_back_to_idle_sate = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_fx_start = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_fx_end = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_on = null;
	DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_off = null;
	/// <summary>
	/// The first two delayed status callbacks go in these two fields, and any further ones go in
	/// delay_status_extra; see setDelayStatusEffect.
	/// </summary>
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_status_1 = null;
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_status_2 = null;
	List<DevelopeCommon.DelayFunCallTimeChangeNode> delay_status_extra = new List<DevelopeCommon.DelayFunCallTimeChangeNode>();

	/// <summary>
	/// Picks the skill for slot 1 to 5 from the hero stat; any other number leaves _skill_element
	/// as it was. It then registers the skill's status effect property and preloads the start and
	/// end effects, but preloads them only when that property exists.
	/// </summary>
	public void SetSkill_NewInfo( HeroStat cur_sel_hero_stat , int skill_num )
	{
		Scriptable_HeroSkill scriptable_hero_skill = MainGame.Inst.GetScriptableObject("hero_skill") as Scriptable_HeroSkill;
		if( skill_num == 1 ) {
			this._skill_element = scriptable_hero_skill.GetElement( cur_sel_hero_stat.hero_skill_1 );
		} else if( skill_num == 2 ) {
			this._skill_element = scriptable_hero_skill.GetElement( cur_sel_hero_stat.hero_skill_2 );
		} else if( skill_num == 3 ) {
			this._skill_element = scriptable_hero_skill.GetElement( cur_sel_hero_stat.hero_skill_3 );
		} else if( skill_num == 4 ) {
			this._skill_element = scriptable_hero_skill.GetElement( cur_sel_hero_stat.hero_skill_4 );
		} else if( skill_num == 5 ) {
			this._skill_element = scriptable_hero_skill.GetElement( cur_sel_hero_stat.hero_skill_5 );
		}

		Scriptable_StatusEffect_Property scriptable_status_effect_property = MainGame.Inst.GetScriptableObject("status_effect_property") as Scriptable_StatusEffect_Property;
		Scriptable_StatusEffect_Property_Element stat_effect_property_element = scriptable_status_effect_property.GetElement(this._skill_element.id_status_effect);
		// The sender setter is implemented explicitly, so it can only be reached through the
		// interface.
		IStatusEffectSender iStatus_object = this;
		iStatus_object.SetStatusEffectSenderProperty(stat_effect_property_element , OBJECT_TYPE.HERO);
		if( stat_effect_property_element != null ) {
			if( !string.IsNullOrEmpty(_skill_element.effect_start_name))
				MainGame.Inst.LoadFx( _skill_element.effect_start_name , null );
			if( !string.IsNullOrEmpty(_skill_element.effect_end_name) )
				MainGame.Inst.LoadFx( _skill_element.effect_end_name , null );
		}		
	}

	/// <summary>
	/// Caches per-state data: the animation length, whether this skill slot moves the hero along a
	/// curve, and the curve key. It also clears the timer fields except the status timers.
	/// </summary>
	protected override void DoInit(string obj_id)
	{
		_ani_time = _parent_hero.GetAniLength(_default_animation_type_enum);

		Scriptable_Hero scriptalbe_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
		if(scriptalbe_hero == null)
		{
			Debug.LogError("scriptable_monster is null");
		}
		Scriptable_Hero_Element hero_element = scriptalbe_hero.GetElement(obj_id);

		if (_hero_state_enum == HERO_STATE.SKILL_1)
		{
			is_attack_curve = hero_element.is_skill1_curve;
		}
		else if( _hero_state_enum == HERO_STATE.SKILL_2 )
		{
			is_attack_curve = hero_element.is_skill2_curve;
		}
		else if( _hero_state_enum == HERO_STATE.SKILL_3 )
		{
			is_attack_curve = hero_element.is_skill3_curve;
		}
		else if( _hero_state_enum == HERO_STATE.SKILL_4 )
		{
			is_attack_curve = hero_element.is_skill4_curve;
		}
		else if( _hero_state_enum == HERO_STATE.SKILL_5 )
		{
			is_attack_curve = hero_element.is_skill5_curve;
		}

		// The curve key is the name of this state's default animation, and DoProcess queries
		// AnimationCurveData with that name.
		if( is_attack_curve )
		{
			_animation_curve_ani_key = _parent_hero.GetAnimationName( this._default_animation_type_enum );
		}
		this.delay_skill_btn_input_chechk_1 = null;
		this.delay_skill_btn_input_chechk_2 = null;
		this.delay_back_to_idle_sate = null;
		this.delay_fx_start = null;
		this.delay_fx_end = null;
		this.delay_attack_flag_on = null;
		this.delay_attack_flag_off = null;

	}

	/// <summary>
	/// Order matters here. The animation starts first, then the anchor position and per-entry
	/// counters are reset, then timers are scheduled, and finally status effects are applied and
	/// scheduled.
	/// </summary>
	protected override void DoEnter()
	{
		this._parent_hero.Is_Hero_skill = true;
		this._parent_hero.ChangeAni(this._default_animation_type_enum);
		// This anchor is reapplied every frame in DoProcess, so the skill never drifts from where
		// it began except by the curve offset.
		this._cur_pos = this._parent_hero.TransformRef.position;
		this._curve_pos = Vector3.zero;
		this._time_accum = 0.0f;
		this._is_skill_used = false;

		float ani_fly_time = this._parent_hero.GetAniLength( this._default_animation_type_enum );

		// Returns to MOVE 0.05 s before the animation ends, but only while the game is running and
		// the hero is not auto-controlled. For example, a 1.5 s animation switches at 1.45 s.
		this.delay_back_to_idle_sate = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( ani_fly_time - 0.05f , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
		{
			if( !StaticClass_InGame.IS_GAME_OVER == true && _parent_hero.IsAutoControl() == false ) {
				this._parent_hero.ChangeState( HERO_STATE.MOVE );
			}
		});

		// The queued-input checks run at 40% and 80% of (length minus 0.1). For a 1.1 s animation
		// that is 0.4 s and 0.8 s, which lets a queued skill press start the next skill during
		// this one.
		this.delay_skill_btn_input_chechk_1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( (ani_fly_time - 0.1f) * 0.4f , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
		{
			if( !StaticClass_InGame.IS_GAME_OVER ) {
				check_Skill_Btn_Input();
			}
		});
		this.delay_skill_btn_input_chechk_2 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( (ani_fly_time - 0.1f) * 0.8f , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
		{
			if( !StaticClass_InGame.IS_GAME_OVER ) {
				check_Skill_Btn_Input();
			}
		});

		// SELF skills play their effect through process_Skill_Self instead, which attaches a
		// looping effect to the hero.
		if( this._skill_element.skill_action_type != SKILL_ACTION_TYPE.SELF ) {
			this.skill_Effect();
		}

		// The attack flag turns on at a fixed 0.2 s and off at length minus 0.5 s. For a 1.5 s
		// animation the hero counts as attacking from 0.2 s to 1.0 s.
		this.delay_attack_flag_on = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( 0.2f , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
		{
			this._parent_hero.IsAttack = true;
		});

		this.delay_attack_flag_off = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( ani_fly_time - 0.5f , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
		{
			this._parent_hero.IsAttack = false;
		});

		// Effects whose delay is exactly 0 apply now; those with a positive delay get their own
		// timer.
		this.ApplyStatusEffect_Instant();
		this.ApplyStatusEffect_Delay();

	}

	/// <summary>
	/// Applies the skill's status effect to the casting hero itself with delay 0, then sweeps for
	/// area targets of any effect kind whose delay is 0.
	/// </summary>
	void ApplyStatusEffect_Instant()
	{
		IStatusEffectReceiver iStatusEffectReceiver = this._parent_hero;
		if( iStatusEffectReceiver != null ) {
			iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , 0.0f );
		}
		CheckRangeStatusEffectToMonster( 0.0f );
	}
	/// <summary>
	/// For each of seven effect kinds, a target sweep runs only when that kind has a positive range
	/// and its delay equals delay_time exactly. Exact float equality holds because callers pass
	/// back the same stored delay value. If two kinds qualify, targets in both ranges receive
	/// ApplyStatusEffect twice.
	/// </summary>
	void CheckRangeStatusEffectToMonster( float delay_time )
	{
		if( this._status_effect_property == null ) { return; }
		if( this._status_effect_property.stiff_range > 0.0f && this._status_effect_property.stiff_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.stiff_range );
		}
		if( this._status_effect_property.stun_range > 0.0f && this._status_effect_property.stun_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.stun_range );
		}
		if( this._status_effect_property.slow_range > 0.0f && this._status_effect_property.slow_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.slow_range );
		}
		if( this._status_effect_property.poison_range > 0.0f && this._status_effect_property.poison_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.poison_range );
		}
		if( this._status_effect_property.hold_range > 0.0f && this._status_effect_property.hold_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.hold_range );
		}
		if( this._status_effect_property.disarm_range > 0.0f && this._status_effect_property.disarm_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.disarm_range );
		}
		if( this._status_effect_property.knock_back_range > 0.0f && this._status_effect_property.knock_back_delay == delay_time ) {
			this.ApplyRangeStausEffectToMonsters( this._status_effect_property.knock_back_range );
		}

	}

	/// <summary>
	/// Targets are chosen by x only, within [hero x minus range, hero x plus range] inclusive; for
	/// example, hero x 3 with range 2 hits x from 1 to 5. The target list depends on the mode:
	/// stage and boss raid use MonsterSpawnManager, infinite uses InfiniteSpawnManager, and any
	/// other mode checks only the opposing hero.
	/// </summary>
	void ApplyRangeStausEffectToMonsters( float range )
	{

		if( MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID ) {
			for(int i = 0; i < MonsterSpawnManager.Inst.CurSpawnedList.Count; i++)
			{
				MonsterBase monster = MonsterSpawnManager.Inst.CurSpawnedList[i];
				if (monster.TransformRef.position.x >= this._parent_hero.TransformRef.position.x - range &&
					monster.TransformRef.position.x <= this._parent_hero.TransformRef.position.x + range )
				{
					IStatusEffectReceiver iStatusEffectReceiver = monster as IStatusEffectReceiver;
					if( iStatusEffectReceiver != null && iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , 0.0f ) ) {
					}
				}
			}
		}
		else if( MainGame.Inst.Game_Mode == GAME_MODE.INFINITE ) {
			for(int i = 0; i < InfiniteSpawnManager.Inst.CurSpawnedList.Count; i++)
			{
				MonsterBase monster = InfiniteSpawnManager.Inst.CurSpawnedList[i];
				if (monster.TransformRef.position.x >= this._parent_hero.TransformRef.position.x - range &&
					monster.TransformRef.position.x <= this._parent_hero.TransformRef.position.x + range )
				{
					IStatusEffectReceiver iStatusEffectReceiver = monster as IStatusEffectReceiver;
					if( iStatusEffectReceiver != null && iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , 0.0f ) ) {
					}
				}
			}			
		}
		else {
			StateGame state_game = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
			Hero hero = state_game.GetOppositeHero(this._parent_hero);
			if( hero.TransformRef.position.x >= this._parent_hero.TransformRef.position.x - range &&
				hero.TransformRef.position.x <= this._parent_hero.TransformRef.position.x + range )
			{
				IStatusEffectReceiver iStatusEffectReceiver = hero;
				if( iStatusEffectReceiver != null && iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , 0.0f ) ) {
				}
			}
		}
	}
	/// <summary>
	/// Schedules one timer per effect kind with a positive delay. Two kinds with equal delays
	/// therefore schedule two timers, and each one runs the full sweep for that delay.
	/// </summary>
	void ApplyStatusEffect_Delay()
	{
		if( this._status_effect_property == null ) { return; }

		if( this._status_effect_property.stiff_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.stiff_delay );
		}
		if( this._status_effect_property.stun_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.stun_delay);
		}
		if( this._status_effect_property.slow_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.slow_delay);
		}
		if( this._status_effect_property.poison_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.poison_delay);
		}
		if( this._status_effect_property.hold_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.hold_delay);
		}
		if( this._status_effect_property.disarm_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.disarm_delay);
		}
		if( this._status_effect_property.knock_back_delay > 0.0f ) {
			this.setDelayStatusEffect( this._status_effect_property.knock_back_delay);
		}
	}

	/// <summary>
	/// When the timer fires it applies the effect to the hero with delay_time as the trigger time,
	/// then sweeps area targets whose kind uses that same delay. Because the node is stored in a
	/// field or list, DoProcess advances it and DoExit releases it.
	/// </summary>
	void setDelayStatusEffect( float delay_time )
	{
		if( this.delay_status_1 == null ) {
			this.delay_status_1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( delay_time , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
			{
				IStatusEffectReceiver iStatusEffectReceiver = this._parent_hero;
				if( iStatusEffectReceiver != null ) {
					iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , delay_time );
				}
				this.CheckRangeStatusEffectToMonster( delay_time );
			});
		}
		else {
			DevelopeCommon.DelayFunCallTimeChangeNode delay_status_node = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( delay_time , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
			{
				IStatusEffectReceiver iStatusEffectReceiver = this._parent_hero;
				if( iStatusEffectReceiver != null ) {
					iStatusEffectReceiver.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.ALWAYSE , delay_time );
				}
				this.CheckRangeStatusEffectToMonster( delay_time );
			});
			if( this.delay_status_2 == null ) { this.delay_status_2 = delay_status_node; } else { this.delay_status_extra.Add( delay_status_node ); }
		}
	}

	/// <summary>
	/// The controllers are fetched at entry but played only when their timers fire. The bone
	/// position is read at fire time, so the effect appears where the bone is at that moment.
	/// </summary>
	void skill_Effect()
	{
		if( !string.IsNullOrEmpty(_skill_element.effect_start_name)) {
			this._fx_start_controller = FxEffectManager.Inst.GetFx( _skill_element.effect_start_name );
			this.delay_fx_start = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( this._skill_element.effect_start_time , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
			{
				this._fx_start_controller.Play(DevCommon.GetBoneTransform( _parent_hero.TransformRef , _skill_element.effect_start_attach_bone ).position);
			});
		}
		if( !string.IsNullOrEmpty( _skill_element.effect_end_name ) ) {
			this._fx_end_controller = FxEffectManager.Inst.GetFx( _skill_element.effect_end_name );
			this.delay_fx_end = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( this._skill_element.effect_end_time , new DevelopeCommon.DelayParam() ,  ( DelayParam param ) => 
			{
				this._fx_end_controller.Play( DevCommon.GetBoneTransform( this._parent_hero.TransformRef , this._skill_element.effect_end_attach_bone).position );
			});
		}
	}


	/// <summary>
	/// If a skill press is queued, it dequeues one and hands it to the hero to play, returning
	/// true; with nothing queued it returns false.
	/// </summary>
	bool check_Skill_Btn_Input()
	{
		if( this._parent_hero.Is_Skill_Input() ) {
			SKILL_BTN_TYPE skill_btn_type = this._parent_hero.Deque_SkillI_Input();
			this._parent_hero.PlaySkill( skill_btn_type );
			return true;
		}
		return false;
	}


	/// <summary>
	/// Time is scaled by _ani_speed so every timer follows animation speed rather than wall time.
	/// For example, at speed 2 a 1.0 s timer fires after 0.5 real seconds.
	/// </summary>
	protected override void DoProcess()
	{
		float delta_dime = UnityEngine.Time.deltaTime * this._ani_speed;
		this._time_accum += delta_dime;

		if( this.delay_back_to_idle_sate != null ) this.delay_back_to_idle_sate.Process( delta_dime );
		if( this.delay_skill_btn_input_chechk_1 != null ) this.delay_skill_btn_input_chechk_1.Process( delta_dime );
		if( this.delay_skill_btn_input_chechk_2 != null ) this.delay_skill_btn_input_chechk_2.Process( delta_dime );
		if( this.delay_fx_start != null ) this.delay_fx_start.Process( delta_dime );
		if( this.delay_fx_end != null ) this.delay_fx_end.Process( delta_dime );
		if( this.delay_attack_flag_on != null ) this.delay_attack_flag_on .Process( delta_dime );
		if( this.delay_attack_flag_off != null ) this.delay_attack_flag_off .Process( delta_dime );
		if( this.delay_status_1 != null ) this.delay_status_1 .Process( delta_dime );
		if( this.delay_status_2 != null ) this.delay_status_2 .Process( delta_dime );
		for( int i = 0; i < this.delay_status_extra.Count; i++ ) this.delay_status_extra[i].Process( delta_dime );
		
		// Each branch runs until _is_skill_used is set. SELF sets it on the first frame, while
		// PROJECTILE sets it once its start time passes.
		if( this._skill_element.skill_action_type == SKILL_ACTION_TYPE.PROJECTILE && this._is_skill_used == false ) {
			this.process_Skill_Projectile();
		}
		else if( this._skill_element.skill_action_type == SKILL_ACTION_TYPE.SELF && this._is_skill_used == false ) {
			this.process_Skill_Self();
		}


		// Position is rebuilt from the anchor each frame. The curve offset is added when the hero
		// faces right and subtracted when it faces left, so a positive curve x always moves the
		// hero forward. Facing is tested with Unity's Vector3 equality.
		_parent_hero.TransformRef.position = _cur_pos;
		if( is_attack_curve)
		{
			_curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key , _time_accum);
			_curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key , _time_accum);
		}

		Vector3 vCurPos = Vector3.zero;

		if (_parent_hero.TransformRef.forward == Vector3.right)
			vCurPos = _cur_pos + _curve_pos;
		else if (_parent_hero.TransformRef.forward == Vector3.left)
			vCurPos = _cur_pos - _curve_pos;
		
		this._parent_hero.TransformRef.position = vCurPos;
	}
	/// <summary>
	/// Fetches the looping effect named by effect_start_name and attaches it to the hero; DoExit
	/// recycles it. One named effect is placed 2 units lower and yawed by +90 or -90 degrees to
	/// match facing, while all others attach with no offset.
	/// </summary>
	void process_Skill_Self()
	{
		if (this._is_skill_used == false) {
			this._is_skill_used = true;

			this.fx_loop_controller = FxEffectManager.Inst.GetFx( this._skill_element.effect_start_name );
			DevCommon.DevDebug.LogDevice("HeroStateSkill FX : {0}" , this._skill_element.effect_start_name );
			if( this._skill_element.effect_start_name.Equals("fxgumpc_skill001_dmg01") == true ) {
				this.fx_loop_controller.Play( this._parent_hero.TransformRef , new Vector3(0.0f , -2.0f , 0.0f));
				if( this._parent_hero.Dir_Just_Left_Right == DIR.RIGHT ) {
					this.fx_loop_controller.Rotation( new Vector3(0.0f , 90 , 0.0f));
				}
				else {
					this.fx_loop_controller.Rotation( new Vector3(0.0f , -90 , 0.0f));
				}
			}
			else {
				this.fx_loop_controller.Play( this._parent_hero.TransformRef , Vector3.zero);
			}
		}
	}
	/// <summary>
	/// Fires once, after _time_accum strictly exceeds projectile_start_time. The launch vector is
	/// (±1, 1) times velocity, for example (5, 5, 0) facing right at velocity 5. Its y part is
	/// zeroed when the projectile is not a parabola, and gravity is 9.8 for parabolas and 0
	/// otherwise. Facing is read from _transform rather than the hero transform.
	/// </summary>
	void process_Skill_Projectile()
	{
		if (this._is_skill_used == false && _time_accum > this._skill_element.projectile_start_time ) 
		{
			this._is_skill_used = true;
			Projectile projectile = HelperClass.GetStatusEffectProjectile(this._parent_hero, this._skill_element.id_projectile , OBJECT_TYPE.HERO );
			Vector3 start_pos = DevCommon.GetBoneTransform( _parent_hero.TransformRef , _skill_element.projectile_attach_bone).position;
			Vector3 dir = Vector3.zero;
			if( _transform.forward == Vector3.right ) {
				dir = new Vector3(1.0f , 1.0f , 0) * projectile.Velocity;
			}
			else {
				dir = new Vector3(-1.0f , 1.0f , 0) * projectile.Velocity;
			}
			if( !projectile.Is_Parabola ) {
				dir.y = 0.0f;
			}
			projectile.PlayToTarget( this._parent_hero.GameObjectRef , OBJECT_TYPE.HERO , OBJECT_TYPE.MONSTER , start_pos , dir , !projectile.Is_Parabola ? 0.0f : 9.8f );
		}
	}
	/// <summary>
	/// Every pending timer is released and nulled so none fire after the state is left. Then the
	/// attack, trail and skill flags are cleared and the looping self effect is recycled.
	/// </summary>
	protected override void DoExit()
	{
		if( this.delay_back_to_idle_sate != null ) {
			this.delay_back_to_idle_sate.ReleaseLock();
			this.delay_back_to_idle_sate = null;
		}
		if( this.delay_skill_btn_input_chechk_1 != null ) {
			this.delay_skill_btn_input_chechk_1.ReleaseLock();
			this.delay_skill_btn_input_chechk_1 = null;
		}
		if( this.delay_skill_btn_input_chechk_2 != null ) {
			this.delay_skill_btn_input_chechk_2.ReleaseLock();
			this.delay_skill_btn_input_chechk_2 = null;
		}

		if( this.delay_fx_start != null ) {
			this.delay_fx_start.ReleaseLock();
			this.delay_fx_start = null;
		}
		if( this.delay_fx_end != null ) {
			this.delay_fx_end.ReleaseLock();
			this.delay_fx_end = null;
		}
		if( this.delay_attack_flag_on != null ) {
			this.delay_attack_flag_on.ReleaseLock();
			this.delay_attack_flag_on = null;
		}
		if( this.delay_attack_flag_off != null ) {
			this.delay_attack_flag_off.ReleaseLock();
			this.delay_attack_flag_off = null;
		}
		if( this.delay_status_1 != null ) {
			this.delay_status_1.ReleaseLock();
			this.delay_status_1 = null;
		}
		if( this.delay_status_2 != null ) {
			this.delay_status_2.ReleaseLock();
			this.delay_status_2 = null;
		}
		for( int i = 0; i < this.delay_status_extra.Count; i++ ) this.delay_status_extra[i].ReleaseLock();
		this.delay_status_extra.Clear();

		this._parent_hero.IsAttack = false;
		this._parent_hero.ActivateTrail( false );
		this._parent_hero.Is_Hero_skill = false;


		if (this.fx_loop_controller != null) {
			this.fx_loop_controller.Recycle(false);
		}
	}

	/// <summary>
	/// The skill state reports a zero attack multiplier.
	/// </summary>
	protected override float DoGetAttackMultiplyRatio()
	{
		return 0.0f;
	}

	public SKILL_ACTION_TYPE GetSkillActionType()
	{
		return _skill_element.skill_action_type;
	}

	/// <summary>
	/// Hits detected by collision use the COLLIDER trigger with no delay, unlike the ALWAYSE
	/// trigger used by the timed applications.
	/// </summary>
	public void ApplyStatusEffectToByCollision( IStatusEffectReceiver monster )
	{
		monster.ApplyStatusEffect( this , STATUS_EFFECT_TRIGGER.COLLIDER , 0.0f );
	}

	/// <summary>
	/// Stops all three effect controllers without recycling them; pending timers are left
	/// untouched.
	/// </summary>
	protected override void DoOnScriptDisable()
	{
		if (this.fx_loop_controller != null) {
			this.fx_loop_controller.Stop(false);
		}
		
		if( this._fx_start_controller != null ) {
			this._fx_start_controller.Stop(false);
		}
		if( this._fx_end_controller != null ) {
			this._fx_end_controller.Stop(false);
		}

	}

	
}
