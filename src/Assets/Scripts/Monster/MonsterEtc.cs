/*
 * Drives a monster that roams near the hero, takes status effects and shows head UI labels. Its
 * stats, nickname and animation clip names come from the "monster" scriptable data, looked up by
 * _obj_id. Nine state objects are registered in both _list_monster_state and _dic_monster_state,
 * which ChangeState, animation speed changes and disabling all work through. ApplyStatusEffect
 * sets bits in _cur_status_effect_property and starts effect objects, and DoUpdate runs those
 * effects each frame. OnStatusEffectExit clears the bits again and restores state or animation
 * speed. The monster starts in IDLE and moves to EXIT ten seconds after initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;
using System;
using System.Linq;

public class MonsterEtc : MonsterBase 
							,IStatusEffectReceiver
{
	/// <summary>
	/// Monster data key. DoInit sets it before initialize, which reads it; DoOnEnable and DoUpdate
	/// also use it to fetch the scriptable element.
	/// </summary>
	protected string _obj_id = string.Empty;

	MonsterStatePatrol 		_state_patrol 		= new MonsterStatePatrol();
	MonsterStateDead 		_state_dead 		= new MonsterStateDead();
	MonsterStateDamagedBack _state_damaged_back = new MonsterStateDamagedBack();
	MonsterStateDamaged 	_state_damaged 		= new MonsterStateDamaged();
	MonsterStateStun 		_state_stun 		= new MonsterStateStun();
	MonsterStateHit 		_state_hit 			= new MonsterStateHit();
	MonsterStateStand 		_state_stand 		= new MonsterStateStand();
	MonsterStateEscape 		_state_escape 		= new MonsterStateEscape();
	MonsterStateIdle		_state_idle			= new MonsterStateIdle();
	MonsterStateExit		_state_exit			= new MonsterStateExit();
	/// <summary>
	/// A second MonsterStateEscape instance, separate from _state_escape, registered under
	/// MONSTER_STATE.MOVE. Stun and stiffness exits switch to it.
	/// </summary>
	MonsterStateEscape		_state_move			= new MonsterStateEscape();

	/// <summary>
	/// Filled in DoInit with the nine effect objects below. DoUpdate calls Process only on those
	/// whose Is_Operation is set.
	/// </summary>
	protected List<StatusEffectBase> 				_list_status_effect = new List<StatusEffectBase>();
	protected StatusEffectAttackPowerUp				_status_effect_damage		=new StatusEffectAttackPowerUp();
	protected StatusEffectPoison					_status_effect_poison		=new StatusEffectPoison();
	protected StatusEffectStun						_status_effect_stun			= new StatusEffectStun();
	protected StatusEffectStiff						_status_effect_stiff		= new StatusEffectStiff();
	protected StatusEffectSilence					_status_effect_silence		= new StatusEffectSilence();
	protected StatusEffectHold						_status_effect_hold			= new StatusEffectHold();
	protected StatusEffectSlow						_status_effect_slow			= new StatusEffectSlow();
	protected StatusEffectKnockback					_status_effect_knockback	= new StatusEffectKnockback();
	protected StatusEffectRangeDamage				_status_rannge_damage		= new StatusEffectRangeDamage();

	/// <summary>
	/// Buffs are accepted only from this monster itself: the sender's transform must be this
	/// monster's own _transform.
	/// </summary>
	public bool IsBuff_Possible(IStatusEffectSender sender)
	{
		if(sender.GetTransform() == _transform)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Debuffs are refused while SELF_INVINCIBILITY is active and also when the sender is this
	/// monster itself, the opposite of IsBuff_Possible.
	/// </summary>
	public bool IsDebuff_Possible(IStatusEffectSender sender)
	{
		if(IsStatusEffect(STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY))
			return false;
			
		if(sender.GetTransform() == _transform)
			return false;
			
		return true;
	}
	
	/// <summary>
	/// Returns false when the monster is dead or the sender has no property. Otherwise it returns
	/// true, even if no effect started. Each debuff block needs four things: the flag is set in the
	/// property, a debuff is allowed, the property's trigger for that effect equals the trigger
	/// argument, and that effect is not already running. A running debuff is therefore never
	/// refreshed. Blocks are checked one by one, so a single call can start several effects.
	/// </summary>
	bool IStatusEffectReceiver.ApplyStatusEffect(IStatusEffectSender i_status_effect_sender,STATUS_EFFECT_TRIGGER trigger,float delay_time)
	{
		if(_cur_hp <= 0.0f)
			return false;
			
		Scriptable_StatusEffect_Property_Element sender_status_effect_property = i_status_effect_sender.GetStatusEffectSenderProperty();
		
		if(sender_status_effect_property == null)
			return false;
		
		if(sender_status_effect_property.knock_back == STATUS_EFFECT_PROPERTY.KNOCK_BACK &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.knock_back_trigger == trigger &&
			!_status_effect_knockback.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.KNOCK_BACK;
			_status_effect_knockback.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		if(sender_status_effect_property.poison == STATUS_EFFECT_PROPERTY.POISON &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.poison_trigger == trigger &&
			!_status_effect_poison.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.POISON;
			_status_effect_poison.SetSender(i_status_effect_sender);
			_status_effect_poison.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		if(sender_status_effect_property.stun == STATUS_EFFECT_PROPERTY.STUN &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.stun_trigger == trigger &&
			!_status_effect_stun.Is_Operation)
		{
			// The state switches to STUN before the flag bit is set and the stun effect starts.
			ChangeState(MONSTER_STATE.STUN);
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STUN;
			_status_effect_stun.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		if(sender_status_effect_property.stiff == STATUS_EFFECT_PROPERTY.STIFF &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.stiff_trigger == trigger &&
			!_status_effect_stiff.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.STIFF;
			_status_effect_stiff.Affect(_transform, this, this, sender_status_effect_property);

			//if damaged_back state just change animation slow
			if(_cur_monster_state_enum == MONSTER_STATE.DAMAGED_BACK)
			{
				float hit_length = GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
				// The ratio stretches the hit clip over the stiffness time. For example, a 0.6 s
				// hit clip and 1.2 s stiffness give a ratio of 0.5, applied to every registered
				// state.
				setAllAnimationSpeedByRatio(hit_length/sender_status_effect_property.stiff_time);
			}
			else
			{
				ChangeState(MONSTER_STATE.HIT);
				float hit_length = GetAniLength(MONSTER_ANIMATION_TYPE.HIT);
				setAllAnimationSpeedByRatio(hit_length/sender_status_effect_property.stiff_time);
			}
		}

		if(sender_status_effect_property.disarm == STATUS_EFFECT_PROPERTY.DISARM &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.disarm_trigger == trigger &&
			!_status_effect_silence.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.DISARM;
			_status_effect_silence.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		if(sender_status_effect_property.hold == STATUS_EFFECT_PROPERTY.HOLD &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.hold_trigger == trigger &&
			!_status_effect_hold.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.HOLD;
			_status_effect_hold.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		if(sender_status_effect_property.slow == STATUS_EFFECT_PROPERTY.SLOW &&
			IsDebuff_Possible(i_status_effect_sender) &&
			sender_status_effect_property.slow_trigger == trigger &&
			!_status_effect_slow.Is_Operation)
		{
			_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.SLOW;
			// slow_value is passed straight in as the animation speed ratio for all states. The
			// effect object then handles the duration.
			setAllAnimationSpeedByRatio(sender_status_effect_property.slow_value);
			_status_effect_slow.Affect(_transform, this, this, sender_status_effect_property);
		}
		
		// Attack power up has no trigger check. It is applied after damage_delay through a delayed
		// callback, so it lands later than the debuffs above.
		if(sender_status_effect_property.ack_pow == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP &&
		   IsBuff_Possible(i_status_effect_sender))
		{
			DevelopeCommon.DelayFunCallScale.Inst.CallBack(sender_status_effect_property.damage_delay, new DelayParam(), (param) => 
			{
				if(_status_effect_damage.Is_Operation != true)
				{
					_cur_status_effect_property |= STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
					_status_effect_damage.Affect(_transform, this, this, sender_status_effect_property);
				}
				else
				{
					// Unlike the debuffs, a running power-up is reset and applied again, which
					// restarts it with the new sender's property.
					_status_effect_damage.Reset();
					_status_effect_damage.Affect(_transform, this, this, sender_status_effect_property);
				}
			});

			
		}

		// Range damage needs the delay_time argument to equal range_damage_delay exactly, as well
		// as a self-sent property and a matching trigger.
		if(sender_status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE &&
			IsBuff_Possible(i_status_effect_sender)&&
			sender_status_effect_property.range_damage_trigger == trigger &&
		   sender_status_effect_property.range_damage_delay == delay_time)
		{
			_status_rannge_damage.Affect(_transform, this, this, sender_status_effect_property);
		}
		return true;
	}
	
	Transform IStatusEffectReceiver.GetBoneTm(BONE_TYPE bone_type)
	{
		return DevelopeCommon.DevCommon.GetBoneTransform(_transform,bone_type);
	}
	
	Transform IStatusEffectReceiver.GetTm()
	{
		return _transform;
	}
	
	/// <summary>
	/// Each exit clears its bit with XOR. That clears the bit only when it was set, so every exit
	/// must follow a matching ApplyStatusEffect that set it.
	/// </summary>
	void IStatusEffectReceiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY status_effect_property)
	{
		if(status_effect_property == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.POISON)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.POISON;
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.STUN)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.STUN;
			// Ending a stun or a stiffness returns the monster to MOVE. Ending stiffness also
			// resets the animation speed that ApplyStatusEffect scaled.
			ChangeState(MONSTER_STATE.MOVE);
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.STIFF)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.STIFF;
			setAllDefaultAnimationSpeed();
			ChangeState(MONSTER_STATE.MOVE);
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.DISARM)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.DISARM;
		}
		
		// A slow that ends during ATTACK_1, ATTACK_2 or ATTACK_CHAIN is ignored. The SLOW bit and
		// the scaled animation speed then remain.
		if(status_effect_property == STATUS_EFFECT_PROPERTY.SLOW && IsAttackState() == false)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.SLOW;	
			setAllDefaultAnimationSpeed();
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.HOLD)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.HOLD;
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.RANGE_DAMAGE;
		}
		
		if(status_effect_property == STATUS_EFFECT_PROPERTY.HEAL)
		{
			_cur_status_effect_property ^= STATUS_EFFECT_PROPERTY.HEAL;
		}
	}
	
	/// <summary>
	/// Applies the ratio to every registered state, not just the current one, so states entered
	/// later also play at the scaled speed.
	/// </summary>
	protected void setAllAnimationSpeedByRatio(float ani_speed_ratio)
	{
		for(int i=0;i<_list_monster_state.Count;i++)
		{
			_list_monster_state[i].ApplyAnimationSpeedByRatio(ani_speed_ratio);
		}
	}
	
	protected void setAllDefaultAnimationSpeed()
	{
		for(int i=0;i<_list_monster_state.Count;i++)
		{
			_list_monster_state[i].ApplyDefaultAnimationSpeed();
		}
	}
	
	/// <summary>
	/// Returns false when no state is current yet. Otherwise it checks only the three attack state
	/// values.
	/// </summary>
	public bool IsAttackState()
	{
		if(_cur_state == null)
			return false;
		
		if(_cur_monster_state_enum == MONSTER_STATE.ATTACK_1 ||
			_cur_monster_state_enum == MONSTER_STATE.ATTACK_2 ||
			_cur_monster_state_enum == MONSTER_STATE.ATTACK_CHAIN)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// _obj_id must be stored before initialize runs, because initialize loads the monster element
	/// with it. The effect list is filled here and not in initialize.
	/// </summary>
	protected override void DoInit(string obj_id)
	{
	    _obj_id = obj_id;
		initialize();
		_head_tm 	= DevCommon.GetHeadTransform(_transform);
		_pelvis_tm	= DevCommon.GetPelvisTransform(_transform);
		
		_list_status_effect.Add(_status_effect_damage);
		_list_status_effect.Add(_status_effect_poison);
		_list_status_effect.Add(_status_effect_stun);	
		_list_status_effect.Add(_status_effect_stiff);	
		_list_status_effect.Add(_status_effect_silence);	
		_list_status_effect.Add(_status_effect_hold);
		_list_status_effect.Add(_status_effect_slow);
		_list_status_effect.Add(_status_effect_knockback);
		_list_status_effect.Add(_status_rannge_damage);
	}
	
	/// <summary>
	/// On ACTIVE, this resets which hero state last damaged the monster, shows the labels and
	/// refills the HP gauge to full. In any other status the status, HP and damage labels are
	/// hidden.
	/// </summary>
	protected override void DoSetInstanceStaus()
	{
		if(_instance_status == INSTANCE_STATUS.ACTIVE)
		{
			_damaged_by_hero_attack_enum = HERO_STATE.NONE;
			_head_ui_obj_status.SetLabelActive(true);
			if(_head_ui_obj_hp != null)
			{
				_head_ui_obj_hp.SetLabelActive(true);
				_head_ui_obj_hp.SetFillAmount(1.0f);
				_head_ui_obj_hp.SetGaugeActive(true);
				_head_ui_obj_hp.SetAddedDepth(0);
			}
			_head_ui_obj_damaged.SetLabelActive(true);
		}
		else
		{
			_head_ui_obj_status.SetLabelActive(false);
			if(_head_ui_obj_hp != null)
			{
				_head_ui_obj_hp.SetLabelActive(false);
			}
			_head_ui_obj_damaged.SetLabelActive(false);
		}
	}
	
	/// <summary>
	/// Builds the monster from data. It loads stats for the current stage, acquires head UI
	/// objects, maps animation types to clip names and registers states. It then places the monster
	/// near the hero, enters IDLE and schedules EXIT after 10 seconds.
	/// </summary>
	void initialize()
	{
		Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster")
													as Scriptable_Monster;

													
		Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(_obj_id);
		

		// HP is cast to int before it is stored, so a graph value of 152.7 is stored as 152. The
		// other stats keep their float value, and HP is the only call passed true.
		i_stat_common_me.SetFloatStat(STAT_TYPE.HP,(int)StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											 STAT_TYPE.HP,
											 StaticClass_InGame.STAGE_INDEX,
											 CREATURE_TYPE.MONSTER,
											 ATTDEF_TYPE.NONE),
											  true);

		i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_RATIO,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.CRITICAL_RATIO,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY,
			StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
			STAT_TYPE.CRITICAL_PROBABILITY,
			StaticClass_InGame.STAGE_INDEX,
			CREATURE_TYPE.MONSTER,
			ATTDEF_TYPE.NONE),
			false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.AVOID,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.AVOID,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.DEFENCE,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.DEFENCE,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.ATTACK,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.ATTACK,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.ACCURACY,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.ACCURACY,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);

		i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO,
										StatGraphData.Inst.GetGraphValue(scriptable_monster_element.stat_graph_key,
											STAT_TYPE.CRITICAL_DEFENCE_RATIO,
											StaticClass_InGame.STAGE_INDEX,
											CREATURE_TYPE.MONSTER,
											ATTDEF_TYPE.NONE),
											false);
		
		// Each head UI object gets its own vertical offset: status 1.0, HP gauge -0.3 and damage
		// 2.0.
		_head_ui_obj_status = HeadUI.Inst.GetAvailable(DevCommon.GetHeadTransform(_transform),HeadUI_Type.status);
		_head_ui_obj_status.HeadUI_Offset = 1.0f;
		
		if(_head_ui_obj_hp != null)
		{
			_head_ui_obj_hp = HeadUI.Inst.GetAvailable(_transform,HeadUI_Type.hp);
			_head_ui_obj_hp.HeadUI_Offset = -0.3f;
			_head_ui_obj_hp.SetFillAmount(1.0f);
		}
		
		_head_ui_obj_damaged = HeadUI.Inst.GetAvailable(_transform,HeadUI_Type.damage);
		_head_ui_obj_damaged.HeadUI_Offset = 2.0f;
		_head_ui_obj_damaged.SetGaugeActive(false);

		if(_head_ui_obj_status != null)
		{
			if(string.IsNullOrEmpty(scriptable_monster_element.nick_name) == false)
			{
				_head_ui_obj_status.SetText(HelperClass.GetText(scriptable_monster_element.nick_name),HeadUI_Type.nickname);
			}
		}

		// Both dictionaries are cleared first because Dictionary.Add throws on a key that already
		// exists. initialize runs again when DoOnEnable finds a state set.
		_dic_animation_name.Clear();

		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_1,	    scriptable_monster_element.ani_idle_1);
		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_2,	    scriptable_monster_element.ani_idle_2);
		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.HIT, 		scriptable_monster_element.ani_hit);
		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.WALK, 		scriptable_monster_element.ani_walk);
		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.DEAD, 	    scriptable_monster_element.ani_dead);
		_dic_animation_name.Add(MONSTER_ANIMATION_TYPE.STUN, 		scriptable_monster_element.ani_stun);
		
		_list_monster_state.Clear();
		_dic_monster_state.Clear();
		
		// Only these nine states are registered. ChangeState to any other value, such as an attack
		// state, falls into the catch block in DoChangeState.
		addState(MONSTER_STATE.DEAD, 			MONSTER_ANIMATION_TYPE.DEAD, 		_state_dead);
		addState(MONSTER_STATE.DAMAGED,			MONSTER_ANIMATION_TYPE.HIT,			_state_damaged);
		addState(MONSTER_STATE.HIT,				MONSTER_ANIMATION_TYPE.HIT,			_state_hit);
		addState(MONSTER_STATE.STAND,			MONSTER_ANIMATION_TYPE.IDLE_1,		_state_stand);
		addState(MONSTER_STATE.ESCAPE,			MONSTER_ANIMATION_TYPE.WALK,		_state_escape);
		addState(MONSTER_STATE.IDLE,			MONSTER_ANIMATION_TYPE.IDLE_2,		_state_idle);
		addState(MONSTER_STATE.EXIT,			MONSTER_ANIMATION_TYPE.WALK,		_state_exit);
		addState(MONSTER_STATE.MOVE,			MONSTER_ANIMATION_TYPE.WALK,		_state_move);
		addState(MONSTER_STATE.STUN,			MONSTER_ANIMATION_TYPE.STUN,		_state_stun);

        if (MainGame.Inst != null)
        {
            TargetTm = MainGame.Inst.HeroMain.TransformRef;
            var pos = TargetTm.position;
			
            // The integer Random.Range excludes its upper bound, so the offset is 5 to 9 units.
            // The second call picks 0 or 1 to flip the side. For a hero at x=3 with offset 7 and
            // dir 0, the monster is placed at (-4, 0, 0). y and z are always set to zero.
            var x = UnityEngine.Random.Range(5, 10);
            var dir = UnityEngine.Random.Range(0, (int)2);
            if (dir == 0)
                x *= -1;

            pos.x = pos.x + x;
            _transform.position = new Vector3(pos.x,0,0);
        }

        // States are initialized only after all have been registered and before the first
        // ChangeState, which calls Enter on the IDLE state.
        for (int i=0;i<_list_monster_state.Count;i++)
		{
            _list_monster_state[i].Init(this.gameObject,_obj_id);
		}
		
		ChangeState(MONSTER_STATE.IDLE);
		
		// The timer is started by every initialize call, so each re-enable schedules a new switch
		// to EXIT ten seconds later.
		DevelopeCommon.DelayFunCallScale.Inst.CallBack(10.0f, new DelayParam(), (param) => 
		{
			ChangeState(MONSTER_STATE.EXIT);
		});
    }

	/// <summary>
	/// Position changes go through the current state, so this needs a current state to exist.
	/// </summary>
	protected override void DoSetPos(Vector3 pos)
	{
		_cur_state.SetPos(pos);
	}
	
	void addState(MONSTER_STATE monster_state_enum,MONSTER_ANIMATION_TYPE default_animation_type,MonsterStateBase state)
	{
		state.SetEnum(monster_state_enum,default_animation_type);
		_list_monster_state.Add(state);
		_dic_monster_state.Add(monster_state_enum,state);
	}
	
	protected override void DoAwake()
	{}
	
	protected override void DoStart()
	{
   
	}
	
	protected override void DoOnEnable()
	{
		// _cur_state is first set by initialize, so this re-runs initialize only on enables after
		// the monster was first initialized.
		if(_cur_state != null)
		{
			initialize();
		}

		Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster")
													as Scriptable_Monster;

		Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(_obj_id);

		if(scriptable_monster_element != null &&
			string.IsNullOrEmpty(scriptable_monster_element.nick_name) == false)
		{
			_head_ui_obj_status.SetText(HelperClass.GetText(scriptable_monster_element.nick_name),HeadUI_Type.nickname);
		}
	}

	protected override void DoUpdate()
	{
		// The current state runs first, then every status effect whose Is_Operation is set.
		if(_cur_state != null)
		{
			_cur_state.Process();
			
			if(_head_ui_obj_status != null)
			{
				
			}
		}
		
		for(int i=0;i<_list_status_effect.Count;i++)
		{
			if(_list_status_effect[i].Is_Operation)
            	_list_status_effect[i].Process();
		}
		
		
		Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster")
													as Scriptable_Monster;
													
		Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(_obj_id);
		
		if(scriptable_monster_element != null)
		{
			// The nickname label is hidden while the status UI object is not in use. It is shown
			// again when the object is in use, a nickname exists and the label is hidden.
			if(_head_ui_obj_status.IsUsing() == false)
			{
				if(_head_ui_obj_status.IsLabelVisible() == true)
				{
					_head_ui_obj_status.SetLabelVisible(false);
				}
			}
			else
			{
				if(string.IsNullOrEmpty(scriptable_monster_element.nick_name) == false &&
					_head_ui_obj_status.IsLabelVisible() != true)
				{
					_head_ui_obj_status.SetLabelVisible(true);
				}
			}
		}
	}

	public void SetFailTime(float failtime)
	{

    }
	
	/// <summary>
	/// The old state's Exit runs before the lookup. If the new state is not registered, the error
	/// is logged and _cur_state still refers to the exited state.
	/// </summary>
	protected override void DoChangeState(MONSTER_STATE monster_state)
	{
		if(_cur_state != null)
		{
			_cur_state.Exit();
		}

		// A request for DAMAGED_BACK adds 5 to the stage's SPIRIT_COUNT and spawns 5 coins at the
		// monster. The monster then enters ESCAPE instead, because DAMAGED_BACK has no registered
		// state.
		if (monster_state == MONSTER_STATE.DAMAGED_BACK)
		{
            int sprit_count = 5;
            StaticClass_InGame.SPIRIT_COUNT += sprit_count;
            CoinCreator.Inst.SpawnCoin(TransformRef.position, sprit_count, true, 1.45f);
            monster_state = MONSTER_STATE.ESCAPE;
            
        }


        try
		{
			_cur_state = _dic_monster_state[monster_state];
		}
		catch(Exception)
		{
			Debug.LogError("MonsterNormal DoChangeState Exception : " + monster_state);
			return;
		}
		
		_cur_state.Enter();
	}
	
	/// <summary>
	/// The dictionary indexer throws for animation types that initialize did not map. Only IDLE_1,
	/// IDLE_2, HIT, WALK, DEAD and STUN are mapped.
	/// </summary>
	protected override void DoChangeAni(MONSTER_ANIMATION_TYPE animation_type, bool is_force_play)
	{
		string animation_name = _dic_animation_name[animation_type];
		
		DevelopeCommon.DevDebug.Assert(!string.IsNullOrEmpty(animation_name),"{0} : animation_name is null or empty",this.name);
		
		// A forced play, or a clip that is already playing, is stopped and restarted from its
		// start. Otherwise the clip is cross-faded in from the current one.
		if(is_force_play)
		{
			_animation.Stop();
			_animation.Play(animation_name);
		}
		else if(_animation.IsPlaying(animation_name))
		{
			_animation.Stop();
			_animation.Play(animation_name);
		}
		else
		{
			_animation.CrossFade(animation_name);
		}
	}
	
	protected override void DoDamaged(float damage_value)
	{
		Hero hero = MainGame.Inst.HeroMain;
		
		// HP is clamped at zero before the gauge is updated, so the fill is never negative. For
		// example, 30 of 120 HP gives a fill of 0.25.
		_cur_hp = Mathf.Max(_cur_hp,0.0f);
		
		if(_head_ui_obj_hp != null)
		{
			_head_ui_obj_hp.SetFillAmount((float)_cur_hp / (float)_hp);
		}

		// The damage number is wrapped in a color markup tag. Bosses use font size 100 and other
		// monsters use 50 before the fade-out.
		_head_ui_obj_damaged.SetText(String.Format("[ffffff]{0}[-]",damage_value),HeadUI_Type.damage);
		if(Is_Boss == true)
		{
       		_head_ui_obj_damaged.SetFontSize(100);
		}
		else
		{
			_head_ui_obj_damaged.SetFontSize(50);
		}
		
		_head_ui_obj_damaged.Fadeout();
		
		// After 1.5 s the damage text is cleared. If the monster is dead by then, all of its head
		// UI objects are recycled.
		DelayFunCallScale.Inst.CallBack(1.5f,new DelayParam(),(param) =>
		{
			_head_ui_obj_damaged.SetText(string.Empty,HeadUI_Type.damage);
			
			if(_cur_hp <= 0.0f)
			{
				if(_head_ui_obj_hp != null)
				{
					_head_ui_obj_hp.Recycle();
				}

				_head_ui_obj_damaged.Recycle();
				_head_ui_obj_status.Recycle();
			}
		});
	}
	
	/// <summary>
	/// Each registered state is told that the script is being disabled, whether or not it is
	/// current.
	/// </summary>
	protected override void DoOnDisable()
	{
		for(int i=0;i<_list_monster_state.Count;i++)
		{
			_list_monster_state[i].OnScriptDisable();
		}
	}
}
