/*
 * Runs one monster attack slot (ATTACK_1 or ATTACK_2) as a state. DoInit copies that slot's
 * timings, effect, projectile, magic and status-effect settings from the monster table. DoEnter
 * faces the target and schedules each timed step as a delay node. DoProcess advances those nodes
 * by animation-speed-scaled time while pinning the monster to its entry position plus an optional
 * curve offset. DoExit releases the nodes and closes the hit window, the span in which
 * Is_Attack_Possible is true.
 */
using UnityEngine;
using DevelopeCommon;


/// <summary>
/// Besides being a state, it implements IStatusEffectSender: the hero receives this object when the
/// hit window opens and reads the status-effect property loaded for the current slot.
/// </summary>
public class MonsterStateAttack : MonsterStateBase, IStatusEffectSender {

    protected string stat_graph_key = string.Empty;

    // 공격 시작시점 설정
    protected float _attack_start_time;

    // 공격 종료시점 설정
    protected float _attack_end_time;

    // ani_curve_translate사용
    protected bool _is_ani_curve;
    
    // fx 관련
    protected string _animation_curve_ani_key = string.Empty;    
    /// <summary>
    /// Effect fetched from FxEffectManager on entry; when it is empty, no effect is fetched.
    /// </summary>
    protected string _effect_name = string.Empty;
    protected float _effect_offset;
    protected float _effect_delay;

    // 누구를 공격하는냐
    protected string _projectile_id = string.Empty;
    /// <summary>
    /// Delay before the projectile fires, in scaled seconds from entry; DoEnter asserts it is
    /// shorter than the animation length minus 0.1.
    /// </summary>
    protected float _projectile_delay_time;
    protected BONE_TYPE _projectile_bone_type;

    // 마법 공격 관련
    protected Vector3 _magic_attack_pos = Vector3.zero;
    /// <summary>
    /// Half-width of the random horizontal offset from the target where the magic lands; a radius
    /// of 3 gives an x offset anywhere in [-3, 3].
    /// </summary>
    protected float _magic_random_radius;
    protected string _magic_signal_fx = string.Empty;
    /// <summary>
    /// A non-empty value selects the magic branch, which also changes when the monster returns to
    /// STAND.
    /// </summary>
    protected string _magic_fx = string.Empty;
    protected float _magic_delay_time;
    protected float _magic_damage_delay_time;
    /// <summary>
    /// Hit radius around the landing point, compared squared against the target's distance at
    /// damage time.
    /// </summary>
    protected float _magic_damage_range;

    protected FxMakerController _fx_maker_controller;
    
    // 공격 시작 시간 누적 시키기 위함
    protected float _time_accum;
    protected Vector3 _curve_pos = Vector3.zero;
    /// <summary>
    /// Each node is created in DoEnter, advanced only by DoProcess, and released and nulled in
    /// DoExit; a null field means that step is not scheduled.
    /// </summary>
    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_projectile;
    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_magic_attack_fx;
    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_magic_attack_damage;

    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_back_to_idle_state;

    // 시작시간
    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_start_time;

    protected DevelopeCommon.DelayFunCallTimeChangeNode delay_attack_end_time;



    /// <summary>
    /// When non-empty, its property is looked up and sent to the hero as the hit window opens.
    /// </summary>
    protected string _id_status_effect = string.Empty;
    protected Scriptable_StatusEffect_Property_Element _status_effect_property;




    /// <summary>
    /// Copied from the slot's knock-back flag, and false for any state other than the two attack
    /// slots.
    /// </summary>
    public bool Is_Knock_Back { get; protected set; }


    public string GetName() {
        return _monster_base.name;
    }

    /// <summary>
    /// A null element is ignored and the stored property stays. Otherwise the element is kept and
    /// its parent object type is overwritten.
    /// </summary>
    public void SetStatusEffectSenderProperty(Scriptable_StatusEffect_Property_Element element, OBJECT_TYPE parent_object_type) {
        if(element == null) {
            return;
        }

        _status_effect_property = element;
        _status_effect_property._parent_object_type = parent_object_type;
    }

    public Scriptable_StatusEffect_Property_Element GetStatusEffectSenderProperty() {
        return _status_effect_property;
    }

    public Transform GetTransform() {
        return _monster_base.TransformRef;
    }



    /// <summary>
    /// Picks the slot from _monster_state_enum, so SetEnum must run first. For any other state the
    /// slot fields keep their current values, which on a fresh instance are empty strings and
    /// zeros.
    /// </summary>
    protected override void DoInit(string obj_id) {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
        
        Is_Knock_Back = false;
        stat_graph_key = scriptable_monster_element.stat_graph_key;

        if(_monster_state_enum == MONSTER_STATE.ATTACK_1) {
            _attack_start_time = scriptable_monster_element.ani_attack_1_start_time;
            _attack_end_time = scriptable_monster_element.ani_attack_1_end_time;
            _is_ani_curve = scriptable_monster_element.is_attack1_curve;            
            _effect_name = scriptable_monster_element.attack_1_effect_name;
            _effect_offset = scriptable_monster_element.attack_1_effect_offset;
            _effect_delay = scriptable_monster_element.attack_1_effect_delay_time;
            Is_Knock_Back = scriptable_monster_element.is_knock_back_1;
            _projectile_id = scriptable_monster_element.projectile_1;
            _projectile_delay_time = scriptable_monster_element.projectile_1_delay_time;
            _projectile_bone_type = scriptable_monster_element.projectile_1_bone_type;

            _magic_signal_fx = scriptable_monster_element.magic_1_signal_fx;
            _magic_fx = scriptable_monster_element.magic_1_fx;
            _magic_random_radius = scriptable_monster_element.magic_1_random_radius;
            _magic_delay_time = scriptable_monster_element.magic_1_delay_time;
            _magic_damage_delay_time = scriptable_monster_element.magic_1_damage_delay_time;
            _magic_damage_range = scriptable_monster_element.magic_1_damage_range;

            _id_status_effect = scriptable_monster_element.id_status_1_effect;
        } else if(_monster_state_enum == MONSTER_STATE.ATTACK_2) {
            _attack_start_time = scriptable_monster_element.ani_attack_2_start_time;
            _attack_end_time = scriptable_monster_element.ani_attack_2_end_time;
            _is_ani_curve = scriptable_monster_element.is_attack2_curve;           
            _effect_name = scriptable_monster_element.attack_2_effect_name;
            _effect_offset = scriptable_monster_element.attack_2_effect_offset;
            _effect_delay = scriptable_monster_element.attack_2_effect_delay_time;
            Is_Knock_Back = scriptable_monster_element.is_knock_back_2;
            _projectile_id = scriptable_monster_element.projectile_2;
            _projectile_delay_time = scriptable_monster_element.projectile_2_delay_time;
            _projectile_bone_type = scriptable_monster_element.projectile_2_bone_type;

            _magic_signal_fx = scriptable_monster_element.magic_2_signal_fx;
            _magic_fx = scriptable_monster_element.magic_2_fx;
            _magic_random_radius = scriptable_monster_element.magic_2_random_radius;
            _magic_delay_time = scriptable_monster_element.magic_2_delay_time;
            _magic_damage_delay_time = scriptable_monster_element.magic_2_damage_delay_time;
            _magic_damage_range = scriptable_monster_element.magic_2_damage_range;

            _id_status_effect = scriptable_monster_element.id_status_2_effect;
        }

        if(_is_ani_curve) {
            // The curve is keyed by the name of this state's default animation, the same one
            // DoEnter plays.
            _animation_curve_ani_key = _monster_base.GetAnimationName(_default_animation_type_enum);
        }

        delay_projectile = null;
        delay_magic_attack_fx = null;
        delay_magic_attack_damage = null;
        delay_back_to_idle_state = null;
        delay_attack_start_time = null;
        delay_attack_end_time = null;        
    }


    /// <summary>
    /// time_filler starts as the animation length; the non-magic branch returns to STAND 0.1 before
    /// it ends, so a 1.5 second animation returns at 1.4 scaled seconds.
    /// </summary>
    protected override void DoEnter() {
        float time_filler;
        time_filler = _monster_base.GetAniLength(_default_animation_type_enum);        

        DevelopeCommon.DevDebug.Assert(_projectile_delay_time < time_filler - 0.1f, "{0}, 발사체 발사 지연시간보다 애니메이션 길이가 짧다", _monster_base.name);

        // A nonzero ChangeTimeValue on a changer entry for this state replaces that length; if
        // several entries match, the last one wins.
        if(_monster_base.gameObject.GetComponent<AnimationTimeChanger>() != null) {
            AnimationTimeChanger animation_time_changer = _monster_base.gameObject.GetComponent<AnimationTimeChanger>();
            animation_time_changer.CurAccumTime = 0.0f;

            for(int i = 0; i < animation_time_changer.change_time_info.Length; i += 1) {
                if(_monster_state_enum == animation_time_changer.change_time_info[i].state) {
                    animation_time_changer.CurState = _monster_state_enum;

                    if(animation_time_changer.change_time_info[i].ChangeTimeValue != 0.0f) {
                        time_filler = animation_time_changer.change_time_info[i].ChangeTimeValue;
                    }

                }
            }
        }

        _monster_base.ChangeAni(_default_animation_type_enum, false);        
        // Entry position anchor; DoProcess writes it back every frame so the monster does not
        // drift.
        _cur_pos = _monster_base.TransformRef.position;
        
        _curve_pos = Vector3.zero;
        _time_accum = 0.0f;

        if(string.IsNullOrEmpty(_effect_name) == false) {
            if(FxEffectManager.Inst == null) {
                Debug.LogError("FxEffectManager.Inst is null");
            }
            _fx_maker_controller = FxEffectManager.Inst.GetFx(_effect_name);
        }

        TowardTarget();

        if(_projectile_id.Length > 0) {
            // The projectile is launched diagonally upward toward the facing side; with Velocity 5
            // facing left the power is (-5, 5, 0). A non-parabolic projectile drops the vertical
            // part and gets zero gravity.
            delay_projectile = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_projectile_delay_time, default(DelayParam), delegate(DelayParam param) {
                Projectile projectile = HelperClass.GetStatusEffectProjectile(_monster_base, _projectile_id, OBJECT_TYPE.HERO);
                Vector3 fire_start_point = DevCommon.GetBoneTransform(_transform, _projectile_bone_type).position;
                
                Vector3 projectile_power = Vector3.zero;

                if(_transform.forward == Vector3.right) {
                    projectile_power = new Vector3(1.0f, 1.0f, 0.0f) * projectile.Velocity;
                } else {
                    projectile_power = new Vector3(-1.0f, 1.0f, 0.0f) * projectile.Velocity;
                }

                if(!projectile.Is_Parabola) {
                    projectile_power.y = 0.0f;
                }

                projectile.PlayToTarget(_monster_base.GameObjectRef, OBJECT_TYPE.MONSTER, OBJECT_TYPE.HERO, fire_start_point, projectile_power, (projectile.Is_Parabola == false) ? 0.0f : 9.8f);
            });
        }



        // The warning effect plays now near the target, the main effect after _magic_delay_time,
        // the damage check after _magic_damage_delay_time, and STAND follows 0.5 seconds after the
        // damage check, regardless of animation length.
        if(_magic_fx.Length > 0) {
            FxMakerController fx1 = FxEffectManager.Inst.GetFx(_magic_signal_fx);
            _magic_attack_pos = _monster_base.TargetTm.position + new Vector3(UnityEngine.Random.Range(-_magic_random_radius, _magic_random_radius), 0.0f, 0.0f);
            fx1.Play(_magic_attack_pos);


            delay_magic_attack_fx = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_magic_delay_time, default(DelayParam), delegate(DelayParam param) {
                FxMakerController fx = FxEffectManager.Inst.GetFx(_magic_fx);
                fx.Play(_magic_attack_pos);
            });

            delay_magic_attack_damage = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_magic_damage_delay_time, default(DelayParam), delegate(DelayParam param) {
                // With a range of 2 the limit is 4, so a target 1.5 away (2.25) is hit and one
                // exactly 2 away is not.
                if((_monster_base.TargetTm.position - _magic_attack_pos).sqrMagnitude < _magic_damage_range* _magic_damage_range) {
                    // Damage comes from the stat graph for this monster's key at the current stage
                    // index.
                    float value = StatGraphData.Inst.GetGraphValue(stat_graph_key, STAT_TYPE.ATTACK, StaticClass_InGame.STAGE_INDEX, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE);

                    IHero target_hero = _monster_base.TargetTm.GetComponent<IHero>();
                    target_hero.DamagedByValue(value, false);
                }
            });

            delay_back_to_idle_state = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(_magic_damage_delay_time + 0.5f, default(DelayParam), delegate(DelayParam param) {
                _monster_base.ChangeState(MONSTER_STATE.STAND);
            });
        } else {
            delay_back_to_idle_state = DevelopeCommon.DelayFunCallTimeChange.Inst.CallBack(time_filler - 0.1f, default(DelayParam), delegate(DelayParam param) {
                _monster_base.ChangeState(MONSTER_STATE.STAND);

            });
        }


        // The window is closed on entry; if _attack_start_time is zero or less no start callback
        // exists, so it never opens in this state.
        _monster_base.Is_Attack_Possible = false;

        if(_attack_start_time > 0.0f) {
            // Opening the window clears AvoidHash, then, if the slot has a status effect, loads
            // its property with HERO as parent type and has the hero apply it with the COLLIDER
            // trigger.
            delay_attack_start_time = DelayFunCallTimeChange.Inst.CallBack(_attack_start_time, default(DelayParam), delegate(DelayParam p) {
                _monster_base.SetColor(Color.black);
                _monster_base.Is_Attack_Possible = true;

                _monster_base.AvoidHash.Clear();

                if(!string.IsNullOrEmpty(_id_status_effect)) {
                    Scriptable_StatusEffect_Property scriptable_status_effect_property = MainGame.Inst.GetScriptableObject("status_effect_property") as Scriptable_StatusEffect_Property;
                    IStatusEffectSender is_status_effect_sender = this;
                    Scriptable_StatusEffect_Property_Element scriptable_status_effect_property_element = scriptable_status_effect_property.GetElement(_id_status_effect);
                    is_status_effect_sender.SetStatusEffectSenderProperty(scriptable_status_effect_property_element, OBJECT_TYPE.HERO);
                    MainGame.Inst.HeroMain.ApplyMonsterAttackProperty(this, STATUS_EFFECT_TRIGGER.COLLIDER, 0.0f);
                }
            });
        }

        // With zero or less the window stays open until DoExit. Both times count from entry in
        // scaled time: start 0.3 and end 0.6 at speed 2 span 0.15 to 0.3 real seconds.
        if(_attack_end_time > 0.0f) {
            delay_attack_end_time = DelayFunCallTimeChange.Inst.CallBack(_attack_end_time, default(DelayParam), delegate(DelayParam p) {
                _monster_base.Is_Attack_Possible = false;
                _monster_base.SetColor(Color.black);
            });
        }
    }


    /// <summary>
    /// Every node advances by Time.deltaTime times _ani_speed, so all scheduled steps speed up or
    /// slow down with the animation.
    /// </summary>
    protected override void DoProcess() {
        _monster_base.TransformRef.position = _cur_pos;

        if(delay_projectile != null) {
            delay_projectile.Process(Time.deltaTime * _ani_speed);
        }

        if(delay_magic_attack_fx != null) {
            delay_magic_attack_fx.Process(Time.deltaTime * _ani_speed);
        }

        if(delay_magic_attack_damage != null) {
            delay_magic_attack_damage.Process(Time.deltaTime * _ani_speed);
        }

        if(delay_back_to_idle_state != null) {
            delay_back_to_idle_state.Process(Time.deltaTime * _ani_speed);
        }

        if(delay_attack_start_time != null) {
            delay_attack_start_time.Process(Time.deltaTime * _ani_speed);
        }

        if(delay_attack_end_time != null) {
            delay_attack_end_time.Process(Time.deltaTime * _ani_speed);
        }

        // The offset is added when facing right and subtracted as a whole when facing left; with
        // any other facing the position stays at the anchor.
        if(_is_ani_curve) {
            _time_accum += Time.deltaTime * _ani_speed;

            _curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key, _time_accum);
            _curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key, _time_accum);

            if(_monster_base.TransformRef.forward == Vector3.right) {
                _monster_base.TransformRef.position = _cur_pos + _curve_pos;
            } else if(_monster_base.TransformRef.forward == Vector3.left) {
                _monster_base.TransformRef.position = _cur_pos - _curve_pos;
            }
        }



        // Unlike the delay nodes, the time changer accumulates unscaled frame time.
        if(_monster_base.gameObject.GetComponent<AnimationTimeChanger>() != null) {
            AnimationTimeChanger animation_time_changer = _monster_base.gameObject.GetComponent<AnimationTimeChanger>();
            animation_time_changer.CurAccumTime += Time.deltaTime;
        }
    }


    /// <summary>
    /// Clearing the fields lets the next DoEnter schedule fresh nodes; resetting the flag and color
    /// closes the hit window even when the state is left before the end callback.
    /// </summary>
    protected override void DoExit() {

        if(delay_projectile != null) {
            delay_projectile.ReleaseLock();
            delay_projectile = null;
        }

        if(delay_magic_attack_fx != null) {
            delay_magic_attack_fx.ReleaseLock();
            delay_magic_attack_fx = null;
        }

        if(delay_magic_attack_damage != null) {
            delay_magic_attack_damage.ReleaseLock();
            delay_magic_attack_damage = null;
        }

        if(delay_back_to_idle_state != null) {
            delay_back_to_idle_state.ReleaseLock();
            delay_back_to_idle_state = null;
        }

        if(delay_attack_start_time != null) {
            delay_attack_start_time.ReleaseLock();
            delay_attack_start_time = null;
        }

        if(delay_attack_end_time != null) {
            delay_attack_end_time.ReleaseLock();
            delay_attack_end_time = null;
        }



        _monster_base.SetColor(Color.black);
        _monster_base.Is_Attack_Possible = false;
    }
}
