/*
 * Runs one boss skill as a monster state. DoInit picks the skill row, curve flag and status-effect
 * property from the boss table for whichever SKILL_n state this is, and preloads its effects.
 * DoEnter faces the target, plays the animation and schedules timed callbacks. DoProcess advances
 * those callbacks by frame time scaled by _ani_speed, moves the boss along an animation curve and
 * fires a projectile once. DoExit releases the pending callbacks and stops attached effects. The
 * global Is_Boss_Skill flag is raised on enter and cleared on exit, and the state passes itself as
 * sender to receivers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterStateSkill : MonsterStateBase, IStatusEffectSender
{
	// 일정시간 누적해두는 변수..
	protected float _time_accum = 0;

	// Animation Curve를 적용할 것인지?
	protected bool _is_ani_curve = false;
	/// <summary>
	/// Default animation name, used as the key into AnimationCurveData; it is only filled when the
	/// curve flag is on.
	/// </summary>
	protected string _animation_curve_ani_key = string.Empty;
	/// <summary>
	/// Offset sampled from the curve each frame and applied to _cur_pos, not accumulated.
	/// </summary>
	protected Vector3 _curve_pos = Vector3.zero;

	// 시작시 이펙트	
	protected FxMakerController _fx_start_controller = null;
	// 종료시 이펙트	
	protected FxMakerController _fx_end_controller = null;
	// 루프 이펙트	
	protected FxMakerController fx_loop_controller = null;

	/// <summary>
	/// Guards the projectile so it fires once per entry; DoEnter resets it.
	/// </summary>
	protected bool _is_skill_used = false;

	protected Scriptable_BossSkill_Element _skill_element = null;

	protected Scriptable_StatusEffect_Property_Element _status_effect_property = null;	// Skill 로부터 적용될 StatusEffectProperty.  

	/// <summary>
	/// Each delay node is created in DoEnter or skill_Effect, advanced only in DoProcess, and
	/// released and nulled in DoExit.
	/// </summary>
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_back_to_idle_sate = null;
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_fx_start = null;
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_fx_end = null;
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_on = null;
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_flag_off = null;


	public string GetName()
	{
		// Receivers see the monster's name as the sender name.
		return _monster_base.name;		// 마찬가지. 몬스터의 이름을 리턴한다.
	}
	//------------------------------------------------------------------
	// IStatusEffectSender 인터페이스
	public void SetStatusEffectSenderProperty( Scriptable_StatusEffect_Property_Element element, OBJECT_TYPE parent_object_type )
	{
		// A null element keeps whatever property was stored before.
		if ( element == null )
			return;

		_status_effect_property = element;
		// Records which side sent the effect; DoInit passes MONSTER.
		_status_effect_property._parent_object_type = parent_object_type;
	}

	public Scriptable_StatusEffect_Property_Element GetStatusEffectSenderProperty()
	{
		return _status_effect_property;
	}
	public Transform GetTransform()
	{
		return _monster_base.TransformRef;
	}


	protected override void DoInit(string obj_id)
	{
		Scriptable_Boss so_monster = MainGame.Inst.GetScriptableObject( "boss" ) as Scriptable_Boss;
		Scriptable_Boss_Element element_mon = so_monster.GetElement(obj_id);

		Scriptable_BossSkill so_skill = MainGame.Inst.GetScriptableObject( "boss_skill" ) as Scriptable_BossSkill;

		// At most one branch matches. For any other state value, _skill_element stays null and
		// _is_ani_curve keeps its earlier value.
		if (_monster_state_enum == MONSTER_STATE.SKILL_1) {
			_is_ani_curve = element_mon.is_ani_skill_1_curve;
			_skill_element = so_skill.GetElement( element_mon.skill_1 );
		}

		if (_monster_state_enum == MONSTER_STATE.SKILL_2) {
			_is_ani_curve = element_mon.is_ani_skill_2_curve;
			_skill_element = so_skill.GetElement( element_mon.skill_2 );
		}

		if (_monster_state_enum == MONSTER_STATE.SKILL_3) {
			_is_ani_curve = element_mon.is_ani_skill_3_curve;
			_skill_element = so_skill.GetElement( element_mon.skill_3 );
		}

		if (_monster_state_enum == MONSTER_STATE.SKILL_4) {
			_is_ani_curve = element_mon.is_ani_skill_4_curve;
			_skill_element = so_skill.GetElement( element_mon.skill_4 );
		}

		if (_monster_state_enum == MONSTER_STATE.SKILL_5) {
			_is_ani_curve = element_mon.is_ani_skill_5_curve;
			_skill_element = so_skill.GetElement( element_mon.skill_5 );
		}

		Scriptable_StatusEffect_Property so_sep = MainGame.Inst.GetScriptableObject( "status_effect_property" ) as Scriptable_StatusEffect_Property;
		// If either table is missing, no status effect is stored and the curve key stays empty,
		// even with the curve flag on.
		if( so_sep != null && _skill_element != null ) {
			Scriptable_StatusEffect_Property_Element sep_element = so_sep.GetElement( _skill_element.id_status_effect );
			SetStatusEffectSenderProperty( sep_element, OBJECT_TYPE.MONSTER );

			if( _is_ani_curve ) {
				_animation_curve_ani_key = _monster_base.GetAnimationName( _default_animation_type_enum );
			}
		}

		// Etc 초기화.
		if( _skill_element != null ) {
			// Start Effect
			if( !string.IsNullOrEmpty(_skill_element.effect_start_name) ) {
				// Loads the effect by name at init; skill_Effect later fetches it with GetFx under
				// the same name.
				MainGame.Inst.LoadFx( _skill_element.effect_start_name, null );
			}

			// End Effect
			if( !string.IsNullOrEmpty(_skill_element.effect_end_name) ) {
				MainGame.Inst.LoadFx( _skill_element.effect_end_name, null );
			}
		}

		// Drops any held delay handles so a re-initialised state starts with nothing pending.
		delay_back_to_idle_sate = null;
		delay_fx_start = null;
		delay_fx_end = null;
		delay_attack_flag_on = null;
		delay_attack_flag_off = null;
		delay_status_1 = null;
		delay_status_2 = null;
	}

	protected override void DoEnter()
	{
		// Global flag, cleared again in DoExit.
		MainGame.Inst.Boss_Monster_Ref.Is_Boss_Skill = true;

		TowardTarget();

		_monster_base.ChangeAni( _default_animation_type_enum, false );

		// Anchor for the curve. Each frame the position is set to this point plus or minus the
		// sampled offset.
		_cur_pos = _monster_base.TransformRef.position;
		_curve_pos = Vector3.zero;

		_time_accum = 0;

		_is_skill_used = false;

		float duration_time = _monster_base.GetAniLength(_default_animation_type_enum);
		// Switches to MOVE 0.05 s before the animation ends. For example, a 2.0 s clip switches at
		// 1.95 s of the time DoProcess feeds the node, which is already scaled by _ani_speed.
		delay_back_to_idle_sate = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(duration_time - 0.05f, new DevelopeCommon.DelayParam(), (param) => {
			_monster_base.ChangeState( MONSTER_STATE.MOVE );
		});

		// SELF skills spawn no start or end effect.
		if (_skill_element.skill_action_type != SKILL_ACTION_TYPE.SELF)
		{
			skill_Effect();
		}

		// After 0.2 s, attacks are enabled unless the property is range damage; range damage is
		// handled by the distance check instead.
		delay_attack_flag_on = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(0.2f, new DevelopeCommon.DelayParam(), (param) => {
			// 현재 Range 는 단일 대미지.
			if(_status_effect_property != null && _status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE ) {
				_monster_base.Is_Attack_Possible = false;
				
			}
			else {
				_monster_base.Is_Attack_Possible = true;
			}
		});

		// Closes the attack window 0.5 s before the clip ends. For example, a 2.0 s clip gives an
		// attack window from 0.2 s to 1.5 s.
		delay_attack_flag_off = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(duration_time - 0.5f, new DevelopeCommon.DelayParam(), (param) => {
			_monster_base.Is_Attack_Possible = false;
		});

		// Effects with a zero delay are applied now; positive delays are scheduled.
		ApplyStatusEffect_Instant();
		ApplyStatusEffect_Delay();
	}

	/// <summary>
	/// Applies the property to the boss itself with delay 0, then checks which ranged effects with
	/// delay 0 reach the hero.
	/// </summary>
	private void ApplyStatusEffect_Instant()
	{
		if (_status_effect_property == null)
			return;

		IStatusEffectReceiver receiver = _monster_base as IStatusEffectReceiver;
		if (receiver != null) {
			receiver.ApplyStatusEffect (this, STATUS_EFFECT_TRIGGER.ALWAYSE, 0);		// in Script Directing..
		}

		CheckRangeStatusEffectToHero (0.0f);
	}

	/// <summary>
	/// For each effect type with a positive range whose delay exactly equals delay_time, tries the
	/// hero at that range. The scheduled callbacks pass the same stored delay values, so the
	/// comparison matches. For example, stun_delay 0.5 is scheduled at 0.5 and checked with 0.5.
	/// </summary>
	void CheckRangeStatusEffectToHero(float delay_time)
	{
		if (_status_effect_property == null)
			return;

		if (_status_effect_property.stiff_range > 0 && _status_effect_property.stiff_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.stiff_range );
		}
		if (_status_effect_property.stun_range > 0 && _status_effect_property.stun_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.stun_range );
		}
		if (_status_effect_property.slow_range > 0 && _status_effect_property.slow_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.slow_range );
		}
		if (_status_effect_property.poison_range > 0 && _status_effect_property.poison_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.poison_range );
		}
		if (_status_effect_property.hold_range > 0 && _status_effect_property.hold_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.hold_range );
		}
		if (_status_effect_property.disarm_range > 0 && _status_effect_property.disarm_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.disarm_range );
		}
		if (_status_effect_property.knock_back_range > 0 && _status_effect_property.knock_back_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.knock_back_range );
		}
		if (_status_effect_property.range_damage_radius > 0 && _status_effect_property.range_damage_delay == delay_time) {
			ApplyRangeStausEffectToHero( _status_effect_property.range_damage_radius );
		}
	}

	/// <summary>
	/// Only the x distance counts. The hero is hit when |monster.x - hero.x| &lt;= range. With
	/// range 3 and the monster at x=10, a hero at x=12 is hit and a hero at x=14 is not. The
	/// receiver gets the whole property, not just the matching effect.
	/// </summary>
	void ApplyRangeStausEffectToHero( float range )
	{
		Hero hero = MainGame.Inst.HeroMain;

		Vector3 this_obj_pos = this._monster_base.TransformRef.position;
		if (this_obj_pos.x >= hero.TransformRef.position.x - range) {
			if (this_obj_pos.x <= hero.TransformRef.position.x + range) {
				IStatusEffectReceiver receiver = hero as IStatusEffectReceiver;
				if (receiver != null && receiver.ApplyStatusEffect (this, STATUS_EFFECT_TRIGGER.ALWAYSE, 0)) {
					// Apply 성공.
				}
			}
		}
	}

	/// <summary>
	/// Schedules one callback for each effect type that has a positive delay.
	/// </summary>
	void ApplyStatusEffect_Delay()
	{
		if (_status_effect_property == null)
			return;

		if (_status_effect_property.stiff_delay > 0) {
			setDelayStatusEffect( _status_effect_property.stiff_delay );
		}
		
		if (_status_effect_property.stun_delay > 0) {
			setDelayStatusEffect( _status_effect_property.stun_delay );
		}
		
		if (_status_effect_property.slow_delay > 0) {
			setDelayStatusEffect( _status_effect_property.slow_delay );
		}	
		
		if (_status_effect_property.poison_delay > 0) {
			setDelayStatusEffect( _status_effect_property.poison_delay );
		}
		
		if (_status_effect_property.hold_delay > 0) {
			setDelayStatusEffect( _status_effect_property.hold_delay );
		}
		
		if (_status_effect_property.disarm_delay > 0) {
			setDelayStatusEffect( _status_effect_property.disarm_delay );
		}


		if (_status_effect_property.knock_back_delay > 0) {
			setDelayStatusEffect( _status_effect_property.knock_back_delay );
		}
		
		if (_status_effect_property.range_damage_delay > 0) {
			setDelayStatusEffect( _status_effect_property.range_damage_delay );
		}
	}
		
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_status_1 = null;
	/// <summary>
	/// The first call fills delay_status_1. Each later call fills delay_status_2 and first moves
	/// the previous node into delay_status_extra, so that node is still advanced and released.
	/// </summary>
	void setDelayStatusEffect(float delay_time)
	{
		if (delay_status_1 == null) {
			delay_status_1 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( delay_time, new DevelopeCommon.DelayParam(), (param) => {
				IStatusEffectReceiver receiver = _monster_base as IStatusEffectReceiver;
				if (receiver != null) {
					// The delay_time captured here lets the receiver and the range check choose
					// the effects tied to this delay.
					receiver.ApplyStatusEffect (this, STATUS_EFFECT_TRIGGER.ALWAYSE, delay_time);		// in Script Directing..
				}
				
				CheckRangeStatusEffectToHero (delay_time);
			});

		} else {
			if (delay_status_2 != null) {
				delay_status_extra.Add( delay_status_2 );
			}
			delay_status_2 = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack( delay_time, new DevelopeCommon.DelayParam(), (param) => {
				IStatusEffectReceiver receiver = _monster_base as IStatusEffectReceiver;
				if (receiver != null) {
					receiver.ApplyStatusEffect (this, STATUS_EFFECT_TRIGGER.ALWAYSE, delay_time);		// in Script Directing..
				}
				
				CheckRangeStatusEffectToHero (delay_time);
			});
		}
	}
	protected DevelopeCommon.DelayFunCallTimeChangeNode delay_status_2 = null;
	/// <summary>
	/// Earlier second-slot nodes; DoProcess advances them and DoExit releases and clears them.
	/// </summary>
	private List<DevelopeCommon.DelayFunCallTimeChangeNode> delay_status_extra = new List<DevelopeCommon.DelayFunCallTimeChangeNode>();

	/// <summary>
	/// Fetches the effect controllers now but plays each one only when its start or end time
	/// elapses.
	/// </summary>
	void skill_Effect(){
		// Start Effect
		if (!string.IsNullOrEmpty (_skill_element.effect_start_name)) {
			_fx_start_controller = FxEffectManager.Inst.GetFx (_skill_element.effect_start_name);

			delay_fx_start = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack (_skill_element.effect_start_time, new DevelopeCommon.DelayParam (), (param) => {
				// The offset is rotated by the boss's current rotation, so it mirrors with facing
				// when the callback fires.
				Vector3 start_pos_offset = _monster_base.TransformRef.rotation * _skill_element.effect_start_offset;

				if (_skill_element.is_Effect_Start_Attatched) {
					// Attached effects play on the boss transform with no offset. Detached ones
					// play at the bone's position plus the offset.
					_fx_start_controller.Play (_monster_base.TransformRef, Vector3.zero);
				} else {
					_fx_start_controller.Play (DevelopeCommon.DevCommon.GetBoneTransform (_monster_base.TransformRef, _skill_element.effect_start_attach_bone).position +
					start_pos_offset);
				}
				// Points the effect along the boss's facing at play time.
				_fx_start_controller.RoationForward (_monster_base.TransformRef.forward);
			});
		}

		// End Effect
		if (!string.IsNullOrEmpty (_skill_element.effect_end_name)) {
			_fx_end_controller = FxEffectManager.Inst.GetFx (_skill_element.effect_end_name);

			delay_fx_end = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack (_skill_element.effect_end_time, new DevelopeCommon.DelayParam (), (param) => {
				Vector3 end_pos_offset = _monster_base.TransformRef.rotation * _skill_element.effect_end_offset;

				if (_skill_element.is_Effect_End_Attatched) {
					_fx_end_controller.Play (_monster_base.TransformRef, Vector3.zero);
				} else {
					_fx_end_controller.Play (DevelopeCommon.DevCommon.GetBoneTransform (_monster_base.TransformRef, _skill_element.effect_end_attach_bone).position + end_pos_offset);
				}
				_fx_end_controller.RoationForward (_monster_base.TransformRef.forward);
			});
		}
	}

	protected override void DoProcess()
	{
		// Scaling by _ani_speed keeps every timer and the curve in step with animation speed.
		float delta_time = Time.deltaTime * _ani_speed;
		_time_accum += delta_time;


		if( delay_back_to_idle_sate != null ) {
			delay_back_to_idle_sate.Process(delta_time);
		}
		
		if( delay_fx_start != null ) {
			delay_fx_start.Process(delta_time);
		}

		if( delay_fx_end != null ) {
			delay_fx_end.Process(delta_time);
		}

		if( delay_attack_flag_on != null ) {
			delay_attack_flag_on.Process(delta_time);
		}

		if( delay_attack_flag_off != null ) {
			delay_attack_flag_off.Process(delta_time);
		}

		if( delay_status_1 != null ) {
			delay_status_1.Process(delta_time);
		}

		if( delay_status_2 != null ) {
			delay_status_2.Process(delta_time);
		}

		for( int i = 0; i < delay_status_extra.Count; ++i ) {
			delay_status_extra[i].Process(delta_time);
		}

		// Animation Curve Apply.
		if( _is_ani_curve ) {
			_curve_pos.x = AnimationCurveData.Inst.GetX( _animation_curve_ani_key, _time_accum );
			_curve_pos.y = AnimationCurveData.Inst.GetY( _animation_curve_ani_key, _time_accum );
			
			// The curve is applied only when facing exactly right or exactly left. Facing left
			// negates both x and y, so a curve value of (1, 0.5) places the boss at _cur_pos - (1,
			// 0.5).
			if( _monster_base.TransformRef.forward == Vector3.right) {
				_monster_base.TransformRef.position = _cur_pos + _curve_pos;
			}
			else if( _monster_base.TransformRef.forward == Vector3.left ) {
				_monster_base.TransformRef.position = _cur_pos - _curve_pos;
			}
		}

		// Only PROJECTILE skills fire, and only until the first shot.
		if( _skill_element.skill_action_type == SKILL_ACTION_TYPE.PROJECTILE && !_is_skill_used ) {
			process_Skill_Projectile();
		}


	}

	void process_Skill_Projectile()
	{
		// Fires on the first frame after the scaled time passes projectile_start_time. With a
		// start time of 0.6 s, it fires on the frame that takes _time_accum above 0.6.
		if( !_is_skill_used && _time_accum > _skill_element.projectile_start_time ) {
			_is_skill_used = true;
			
			Projectile projectile = HelperClass.GetStatusEffectProjectile(_monster_base, _skill_element.id_projectile, OBJECT_TYPE.HERO);
			
			Vector3 attach_bone_pos = DevelopeCommon.DevCommon.GetBoneTransform(_monster_base.TransformRef, _skill_element.projectile_attach_bone).position;
			
			Vector3 dest = Vector3.zero;
			if( _transform.forward == Vector3.right ) {
				// Launches diagonally up and forward, scaled by velocity. Non-parabola shots lose
				// the y part and fly level.
				dest = new Vector3(1.0f, 1.0f, 0.0f) * projectile.Velocity;
			}
			else {
				dest = new Vector3(-1.0f, 1.0f, 0.0f) * projectile.Velocity;
			}
			
			if( !projectile.Is_Parabola ) {
				dest.y = 0;
			}

			// 타겟 방향으로 발사.
			projectile.PlayToTarget(_monster_base.GameObjectRef, OBJECT_TYPE.MONSTER, OBJECT_TYPE.HERO, attach_bone_pos, dest, (projectile.Is_Parabola?9.8f:0.0f) );	// 타겟을 향해서 발사.
		}
	}

	/// <summary>
	/// Releases every delay node so no callback fires after the state ends. Only attached effects
	/// are stopped; detached ones are left to finish.
	/// </summary>
	protected override void DoExit()
	{
		if (delay_back_to_idle_sate != null) {
			delay_back_to_idle_sate.ReleaseLock ();
			delay_back_to_idle_sate = null;
		}

		if (delay_fx_start != null) {
			delay_fx_start.ReleaseLock ();
			delay_fx_start = null;
		}

		if (delay_fx_end != null) {
			delay_fx_end.ReleaseLock ();
			delay_fx_end = null;
		}

		if (delay_attack_flag_on != null) {
			delay_attack_flag_on.ReleaseLock ();
			delay_attack_flag_on = null;
		}

		if (delay_attack_flag_off != null) {
			delay_attack_flag_off.ReleaseLock ();
			delay_attack_flag_off = null;
		}

		if (delay_status_1 != null) {
			delay_status_1.ReleaseLock ();
			delay_status_1 = null;
		}

		if (delay_status_2 != null) {
			delay_status_2.ReleaseLock ();
			delay_status_2 = null;
		}

		for (int i = 0; i < delay_status_extra.Count; ++i) {
			delay_status_extra[i].ReleaseLock ();
		}
		// Clearing after release stops the list from carrying nodes into the next entry.
		delay_status_extra.Clear ();

		// Etc
		if( _fx_start_controller != null && _skill_element.is_Effect_Start_Attatched ) {
			_fx_start_controller.Stop(false);
		}
		
		if( _fx_end_controller != null && _skill_element.is_Effect_End_Attatched ) {
			_fx_end_controller.Stop(false);
		}
		// Loop FX
		if( fx_loop_controller != null ) {
			fx_loop_controller.Stop(false);
		}

		// Pairs with the flag set in DoEnter.
		MainGame.Inst.Boss_Monster_Ref.Is_Boss_Skill = false;
	}

	public SKILL_ACTION_TYPE GetSkillActionType()
	{
		return _skill_element.skill_action_type;
	}

	/// <summary>
	/// Position requests from the base are ignored while the skill runs; movement comes from the
	/// curve only.
	/// </summary>
	protected override void DoSetPos(Vector3 pos)
	{
	}


	//----------------------
	public void ApplyStatusEffectToByCollision( IStatusEffectReceiver hero )
	{
		if (_status_effect_property == null)
			return;

		// Apply to WeaponBase.
		if (hero.ApplyStatusEffect (this, STATUS_EFFECT_TRIGGER.COLLIDER, 0)) {	// Collider by Weapon.
			// Weapon에 collider이 충돌했다는 결과를 리턴.
		}
	}
}
