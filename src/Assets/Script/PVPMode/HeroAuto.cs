/*
 * Drives one hero that fights on its own in PVP mode. Init loads the hero's data, animation names,
 * effects and materials. It then builds five state objects, and Update runs one of them at a time,
 * switched through ChangeState. SetInit places the hero and picks its side, SetTargetHero passes
 * the opponent's transform to every state, and StartToMove starts the approach that ends in
 * attacks. Contact with the other hero takes HP in steps of 10, flashes the materials and may
 * switch to HIT or DIE. A death is broadcast so the survivor goes idle and the match result events
 * are sent. The states call back into ChangeAni, which schedules sounds, plays the clip and
 * records Cur_Animation_Enum for the opponent to read.
 */
using DevelopeCommon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroAuto : MonoBehaviour, IHero, IStatCommon
{
    /// <summary>
    /// The one active state. It stays null until Init reaches ChangeState(IDLE), so Update skips
    /// processing before then, and GetAutoStateEnum would throw a NullReferenceException if called
    /// that early.
    /// </summary>
    HeroAutoStateBase _cur_state;

    Transform _transform;
    public Transform TransformRef { get { return _transform; } }

    Animation _animation;

    Xft.XWeaponTrail _local_weapon_trail;
    GameObject _local_weapon_trail_obj;


    /// <summary>
    /// Each state object is created once per hero and reused, so ChangeState switches between these
    /// instances instead of making new ones.
    /// </summary>
    HeroAutoStateMoveToTarget _state_move_to_target = new HeroAutoStateMoveToTarget();
    HeroAutoStateAttack _state_attack = new HeroAutoStateAttack();
    HeroAutoStateDie _state_die = new HeroAutoStateDie();
    HeroAutoStateIdle _state_idle = new HeroAutoStateIdle();
    HeroAutoStateHit _state_hit = new HeroAutoStateHit();


    /// <summary>
    /// Filled by addState during Init. The list lets Init and SetTargetHero reach every state, and
    /// the dictionary lets ChangeState find a state by its enum. Adding the same enum twice throws
    /// an ArgumentException.
    /// </summary>
    protected List<HeroAutoStateBase> _list_hero_state = new List<HeroAutoStateBase>();                //  각 상태
    protected Dictionary<HERO_AUTO_STATE, HeroAutoStateBase> _dic_hero_state = new Dictionary<HERO_AUTO_STATE, HeroAutoStateBase>();       //  각 상태에 해당하는 번호와 매핑

    /// <summary>
    /// Maps each animation type to its clip name from the hero's data row. Only MOVE, ATTACK_1 to
    /// ATTACK_3, DIE, IDLE and HIT are added, and GetAnimationName throws KeyNotFoundException for
    /// any other type.
    /// </summary>
    Dictionary<HERO_ANIMATION_TYPE, string> _dic_animation_name = new Dictionary<HERO_ANIMATION_TYPE, string>();     // 애니메이션 이름들

    /// <summary>
    /// Lazy cache that GetAniLength fills the first time the length of a type is requested.
    /// </summary>
    Dictionary<HERO_ANIMATION_TYPE, AnimationState> _dic_animation_state = new Dictionary<HERO_ANIMATION_TYPE, AnimationState>();   //  애니메이션

    /// <summary>
    /// Set by ChangeAni. The opponent's CollisionOtherAutoHero reads it: only ATTACK_1 sends the
    /// hero that was hit into HIT.
    /// </summary>
    public HERO_ANIMATION_TYPE Cur_Animation_Enum { get; protected set; }

    public OBJECT_TYPE Object_type { get; private set; }
    public HERO_TYPE HeroType { get; set; }

    /// <summary>
    /// Side of this hero, set by SetInit. It is sent in the death event, and OnAutoHeroDead
    /// compares it to tell the dead hero from the survivor.
    /// </summary>
    AUTO_HERO _auto_hero_enum;

    /// <summary>
    /// Kept by SetTargetHero. Each state also holds its own copy, which is the one movement reads.
    /// </summary>
    Transform _target_hero_tm;
    #region IStatCommon
    public CREATURE_TYPE GetCreatureType()
    {
        return CREATURE_TYPE.HERO;

    }

    string IStatCommon.GetName()
    {
        return base.name;
    }

    public void SetIntStat(STAT_TYPE stat_type, int val, bool is_first_set = false)
    {
    }

    /// <summary>
    /// Only HP is stored, into _cur_hp. Every other stat type is ignored, and so is is_first_set.
    /// </summary>
    public void SetFloatStat(STAT_TYPE stat_type, float val, bool is_first_set = false)
    {
        if (stat_type == STAT_TYPE.HP)
        {
            _cur_hp = val;
        }
    }

    public void AddFloatStat(STAT_TYPE stat_type, float val)
    {
    }

    public int GetIntStat(STAT_TYPE stat_type)
    {
        return 0;
    }

    /// <summary>
    /// Returns the current HP for STAT_TYPE.HP and 0 for any other stat.
    /// </summary>
    public float GetFloatStat(STAT_TYPE stat_type)
    {
        if (stat_type == STAT_TYPE.HP)
        {
            return _cur_hp;
        }
        return 0;
    }

    OBJECT_TYPE IStatCommon.GetObjectType()
    {
        return Object_type;
    }

    float IStatCommon.GetAttackMultiplyRatio()
    {
        return 0;
    }

    public bool SetDamage(float damage)
    {
        return true;
    }

    public Transform GetTransform()
    {
        return _transform;
    }

    void IHero.CollisionMonsterWeapon(MonsterBase monster_base)
    {
    }


    /// <summary>
    /// Runs on contact with the other auto hero. It is ignored once the game is over or this hero's
    /// HP is already 0. Each accepted contact costs 10 HP, so starting from the 1000 set in Init,
    /// the hundredth contact brings HP to 0. That contact switches to DIE and broadcasts
    /// AUTO_HERO_DEAD with this hero's side.
    /// </summary>
    void IHero.CollisionOtherAutoHero(HeroAuto other_hero_auto)
    {
        if (StaticClass_InGame.IS_GAME_OVER == true)
        {
            return;
        }

        if (_cur_hp <= 0)
        {
            return;
        }

        // Tints every cached material red as a hit flash. The scaled-time callback below sets them
        // back to black 0.05 s later, whether or not the hero died.
        SetColor(new Color(255, 0, 0));

        _cur_hp -= 10;
        if (_cur_hp <= 0)
        {
            ChangeState(HERO_AUTO_STATE.DIE);

            AutoHeroDeadInfo auto_hero_dead_info = new AutoHeroDeadInfo()
            {
                auto_hero = this._auto_hero_enum,
                hero_count = 1
            };
            Broadcaster<AutoHeroDeadInfo>.SendEvent(GAME_EVENT.AUTO_HERO_DEAD, auto_hero_dead_info);
        }

        DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.05f, default(DelayParam), (DelayParam param) =>
        {
            SetColor(new Color(0, 0, 0));
        });

        // A hero that survives only enters HIT when the other hero is in its ATTACK_1 animation.
        // ATTACK_2 and ATTACK_3 contacts still cost HP but leave the current state as it is.
        if (_cur_hp > 0 && other_hero_auto.Cur_Animation_Enum == HERO_ANIMATION_TYPE.ATTACK_1)
        {
            ChangeState(HERO_AUTO_STATE.HIT);
        }

    }

    void IHero.CollisionBoss(Collider collider)
    {

    }

    void IHero.CollisionGimmick(GimmickBase gimmick_base)
    {

    }

    void IHero.DamagedByValue(float damage, bool is_critical)
    {

    }

    public bool IsAttacking()
    {
        return false;
    }

    public bool IsHitting()
    {
        return false;
    }

    HERO_AUTO_STATE IHero.GetCurrentAutoState()
    {
        return _cur_state.GetAutoStateEnum();
    }

    #endregion

    /// <summary>
    /// Listener for PVP_TAB_ME, registered in Awake. The hero type argument is not checked, so each
    /// hero that receives the event goes to IDLE.
    /// </summary>
    private void OnGameHeroTabMe(HERO_TYPE hero_type)
    {
        this.ChangeState(HERO_AUTO_STATE.IDLE);
    }

    #region UNITY
    /// <summary>
    /// Runs before Init. It caches the transform and Animation, faces right by default and
    /// activates the weapon trail when a child named X-WeaponTrail exists. It subscribes only to
    /// PVP_TAB_ME here; the AUTO_HERO_DEAD listener is added at the end of Init.
    /// </summary>
    private void Awake()
    {
        _transform = new System.WeakReference(base.transform).Target as Transform;

        _animation = new System.WeakReference(base.GetComponent<Animation>()).Target as Animation;
        _transform.forward = Vector3.right;
        Transform weapon_trail_tm = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "X-WeaponTrail");
        _local_weapon_trail_obj = weapon_trail_tm != null ? weapon_trail_tm.gameObject : null;
        if (_local_weapon_trail_obj != null)
        {
            _local_weapon_trail = new System.WeakReference(_local_weapon_trail_obj.GetComponent<Xft.XWeaponTrail>()).Target as Xft.XWeaponTrail;
            if (_local_weapon_trail != null)
            {
                _local_weapon_trail.Activate();
            }
        }
            
        DevelopeCommon.DevCommon.ResetSahder(base.gameObject);

        DevelopeCommon.Broadcaster<HERO_TYPE>.EnableListener(GAME_EVENT.PVP_TAB_ME, this.OnGameHeroTabMe);

    }

    /// <summary>
    /// Unsubscribes from both events this hero listens to, the one added in Awake and the one added
    /// in Init.
    /// </summary>
    private void OnDestroy()
    {
        Broadcaster<AutoHeroDeadInfo>.DisableListener(GAME_EVENT.AUTO_HERO_DEAD, this.OnAutoHeroDead);
        Broadcaster<HERO_TYPE>.DisableListener(GAME_EVENT.PVP_TAB_ME, this.OnGameHeroTabMe);


        if (HeadUI.Inst != null)
        {
        }

    }
    private void Start()
    {

    }
    #endregion


    /// <summary>
    /// Materials from every child renderer, gathered near the end of Init. SetColor and SetCutoff
    /// write only to these, so both do nothing before Init gets that far.
    /// </summary>
    List<Material> _list_material = new List<Material>();
    /// <summary>
    /// Coroutine that must run once, through StartCoroutine, before the hero is used. A second run
    /// would add duplicate dictionary keys and throw. The optional callback fires only after the
    /// effects have loaded, the state is IDLE and the death listener is active.
    /// </summary>
    public IEnumerator Init(string obj_id, System.Action call_back_hero_auto_init = null)
    {

        Scriptable_Hero scriptable_data = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element scriptable_data_element = scriptable_data.GetElement(obj_id);
        _scriptable_data_element = scriptable_data_element;

        (this as IStatCommon).SetFloatStat(STAT_TYPE.HP, 1000);
        _hp = (this as IStatCommon).GetFloatStat(STAT_TYPE.HP);

        _dic_animation_name.Add(HERO_ANIMATION_TYPE.MOVE, scriptable_data_element.ani_move);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_1, scriptable_data_element.ani_attack_1);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_2, scriptable_data_element.ani_attack_2);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_3, scriptable_data_element.ani_attack_3);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.DIE, scriptable_data_element.ani_die);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.IDLE, scriptable_data_element.ani_idle);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.HIT, scriptable_data_element.ani_hit);


        // Each state gets its enum and default animation here, before its Init below runs DoInit.
        addState(HERO_AUTO_STATE.MOVE_TO_TARGET, HERO_ANIMATION_TYPE.MOVE, _state_move_to_target);
        addState(HERO_AUTO_STATE.ATTACK, HERO_ANIMATION_TYPE.ATTACK_1, _state_attack);
        addState(HERO_AUTO_STATE.DIE, HERO_ANIMATION_TYPE.DIE, _state_die);
        addState(HERO_AUTO_STATE.IDLE, HERO_ANIMATION_TYPE.IDLE, _state_idle);
        addState(HERO_AUTO_STATE.HIT, HERO_ANIMATION_TYPE.HIT, _state_hit);


        // Each state takes the Animation, Transform and HeroAuto from this GameObject and records
        // the current position.
        for (int i = 0; i < _list_hero_state.Count; ++i)
        {
            _list_hero_state[i].Init(base.gameObject, obj_id);
        }


        // Effects to preload: the attack_1 effect only when its name is non-empty, plus two fixed
        // effects.
        List<string> fx_list = new List<string>();
        if (scriptable_data_element.attack_1_effect_name.Length > 0)
        {
            fx_list.Add(scriptable_data_element.attack_1_effect_name);
        }
        fx_list.Add("fx_14_mu_skill02_cast_ab");
        fx_list.Add("fx_43_dopc_skill14_dmg");

        for (int i = 0; i < fx_list.Count; ++i)
        {
            var fx_name = fx_list[i];
            // Each load starts as a separate coroutine, so the loads run side by side; the loop
            // below polls until they finish.
            StartCoroutine(FxEffectManager.Inst.Load("ab_inst_fx", fx_name));
        }

        // Polls every 0.1 s and removes at most one loaded name per poll. The break after Remove
        // keeps the for loop valid once the list shrinks. So three names need at least three
        // polls, about 0.3 s, even if all of them loaded at once. While any name never loads, Init
        // keeps waiting.
        bool is_all_fx_loaded = false;
        while (is_all_fx_loaded == false)
        {
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < fx_list.Count; ++i)
            {
                var fx_name = fx_list[i];
                if (FxEffectManager.Inst.GetFx(fx_name) != null)
                {
                    fx_list.Remove(fx_name);

                    break;
                }

            }
            if (fx_list.Count == 0)
            {
                is_all_fx_loaded = true;
            }
        }


        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            Material[] temp_mats = renderer.materials;
            _list_material.AddRange(temp_mats);
        }

        // Starts at black, the same colour that ends each hit flash.
        SetColor(new Color(0, 0, 0));

        // The first state entered. From here on Update has a state to process, once PVP is ready.
        ChangeState(HERO_AUTO_STATE.IDLE);
        DevelopeCommon.Broadcaster<AutoHeroDeadInfo>.EnableListener(GAME_EVENT.AUTO_HERO_DEAD, this.OnAutoHeroDead);

        if (call_back_hero_auto_init != null)
        {
            call_back_hero_auto_init();
        }
    }

    /// <summary>
    /// Runs on every hero that has finished Init, whenever any hero dies. The survivor, whose side
    /// differs, drops to IDLE, while the dead hero stays in DIE. While IS_GAME_OVER is false, the
    /// result depends on the dead hero's side: ME dying sends PVP_LOSE, any other side sends
    /// PVP_WIN, and GAME_END follows either one.
    /// </summary>
    private void OnAutoHeroDead(AutoHeroDeadInfo auto_hero_dead_info)
    {
        if (auto_hero_dead_info.auto_hero != this._auto_hero_enum)
        {
            ChangeState(HERO_AUTO_STATE.IDLE);
        }

        if (StaticClass_InGame.IS_GAME_OVER == false)
        {
            if (auto_hero_dead_info.auto_hero == AUTO_HERO.ME)
            {
                DevelopeCommon.Broadcaster.SendEvent(GAME_EVENT.PVP_LOSE);
            }
            else
            {
                DevelopeCommon.Broadcaster.SendEvent(GAME_EVENT.PVP_WIN);
            }

            DevelopeCommon.Broadcaster.SendEvent(GAME_EVENT.GAME_END);
        }
    }

    /// <summary>
    /// Writes the shader's _Color property on every cached material. It is used for the red hit
    /// flash and the black reset.
    /// </summary>
    public void SetColor(Color col)
    {
        for (int i = 0; i < _list_material.Count; ++i)
        {
            _list_material[i].SetColor("_Color", col);
        }
    }

    /// <summary>
    /// Writes the shader's _Cutoff property on every cached material. HeroAutoStateDie raises this
    /// value each frame for the dissolve.
    /// </summary>
    public void SetCutoff(float cut_off)
    {
        for (int i = 0; i < _list_material.Count; ++i)
        {
            _list_material[i].SetFloat("_Cutoff", cut_off);
        }
    }

    /// <summary>
    /// Tags the state with its enum and default animation, then registers it in both the list and
    /// the dictionary.
    /// </summary>
    void addState(HERO_AUTO_STATE hero_state_enum, HERO_ANIMATION_TYPE default_animation_type_enum, HeroAutoStateBase state)
    {
        state.SetEnum(hero_state_enum, default_animation_type_enum);
        _list_hero_state.Add(state);
        _dic_hero_state.Add(hero_state_enum, state);
    }

    public HERO_AUTO_STATE GetAutoStateEnum()
    {
        return _cur_state.GetAutoStateEnum();
    }
    #region UNITY
    /// <summary>
    /// Does nothing until MainGame reports PVP as ready and a state exists. After that it forwards
    /// each frame to the active state's Process.
    /// </summary>
    private void Update()
    {
        if (MainGame.Inst.Is_PVP_Ready == false)
        {
            return;
        }


        if (_cur_state != null)
        {
            _cur_state.Process();
        }


    }
    #endregion


    /// <summary>
    /// Data row kept by Init. Sound reads its delays and clip names, so Sound must not run before
    /// Init.
    /// </summary>
    Scriptable_Hero_Element _scriptable_data_element;


    #region INTERFACE_IMPLEMENT

    float _hp;
    float _cur_hp;

    #endregion




    /// <summary>
    /// Places the hero and assigns its side. ME moves, with its whole hierarchy, onto layer
    /// auto_hero_me and faces +x. Any other side goes onto auto_hero_you and faces -x.
    /// </summary>
    public void SetInit(Vector3 init_pos, AUTO_HERO auto_hero_enum)
    {
        _transform.position = init_pos;

        _auto_hero_enum = auto_hero_enum;

        if (auto_hero_enum == AUTO_HERO.ME)
        {
            DevelopeCommon.DevCommon.ChangeAllLayers(gameObject, LayerMask.NameToLayer("auto_hero_me"));
            _transform.forward = Vector3.right;
        }
        else
        {
            DevelopeCommon.DevCommon.ChangeAllLayers(gameObject, LayerMask.NameToLayer("auto_hero_you"));
            _transform.forward = Vector3.left;
        }
    }

    /// <summary>
    /// Must be called before StartToMove, because the move state reads the target transform every
    /// frame.
    /// </summary>
    public void SetTargetHero(Transform target_hero_tm)
    {
        _target_hero_tm = target_hero_tm;

        for (int i = 0; i < _list_hero_state.Count; ++i)
        {
            _list_hero_state[i].SetTargetTm(target_hero_tm);
        }
    }

    /// <summary>
    /// Starts the approach. The move state switches to ATTACK by itself once the hero is close
    /// enough.
    /// </summary>
    public void StartToMove()
    {
        ChangeState(HERO_AUTO_STATE.MOVE_TO_TARGET);
    }

    public string GetAnimationName(HERO_ANIMATION_TYPE hero_animation_type)
    {
        string animation_name = _dic_animation_name[hero_animation_type];

        return animation_name;
    }

    /// <summary>
    /// Looks up the clip's AnimationState by its mapped name on first use and caches it, so later
    /// calls skip the name lookup.
    /// </summary>
    public float GetAniLength(HERO_ANIMATION_TYPE animation_type)
    {
        if (_dic_animation_state.ContainsKey(animation_type ) == false)
        {
            _dic_animation_state.Add(animation_type, _animation[_dic_animation_name[animation_type]]);
        }

        return _dic_animation_state[animation_type].length;
    }

    /// <summary>
    /// Switching to the state that is already active is ignored, so Enter is not run again; a
    /// second HIT while in HIT does not restart the hit. Otherwise the old state's Exit runs before
    /// the new state's Enter. An enum that Init never added throws KeyNotFoundException.
    /// </summary>
    public void ChangeState(HERO_AUTO_STATE hero_auto_state)
    {
        if (_cur_state != null && _cur_state.GetAutoStateEnum() == hero_auto_state)
            return;

        if (_cur_state != null)
        {
            _cur_state.Exit();
        }

        _cur_state = _dic_hero_state[hero_auto_state];
        _cur_state.Enter();
    }

    /// <summary>
    /// Schedules sound playback from the hero's data row, each clip after its own delay. The count
    /// field only matters where a check exists. ATTACK_3, ATTACK_4 and SKILL_2 to SKILL_4 add a
    /// second clip when the count is above 1. SKILL_1 plays up to four clips, so a count of 3 plays
    /// clips 1 to 3. ATTACK_1, ATTACK_2 and SKILL_5 play one clip, and DIE plays dead_sound. MOVE,
    /// IDLE and HIT play nothing.
    /// </summary>
    void Sound(HERO_ANIMATION_TYPE animation_type)
    {
        int sound_count = 1;

        switch (animation_type)
        {
            case HERO_ANIMATION_TYPE.ATTACK_1:
                sound_count = _scriptable_data_element.attack_1_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_1_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.attack_1_sound_1);
                });

                break;

            case HERO_ANIMATION_TYPE.ATTACK_2:
                sound_count = _scriptable_data_element.attack_2_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_2_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.attack_2_sound_1);
                });

                break;

            case HERO_ANIMATION_TYPE.ATTACK_3:
                sound_count = _scriptable_data_element.attack_3_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_3_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.attack_3_sound_1);
                });
                if (sound_count >1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_3_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.attack_3_sound_2);
                    });
                }

                break;

            case HERO_ANIMATION_TYPE.ATTACK_4:
                sound_count = _scriptable_data_element.attack_4_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_4_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.attack_4_sound_1);
                });
                if (sound_count > 1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_4_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.attack_4_sound_2);
                    });
                }
                break;

            case HERO_ANIMATION_TYPE.SKILL_1:
                sound_count = _scriptable_data_element.skill_1_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.skill_1_sound_1);
                });
                if (sound_count > 1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_1_sound_2);
                    });
                }
                if (sound_count > 2)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_3, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_1_sound_3);
                    });
                }
                if (sound_count > 3)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_4, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_1_sound_4);
                    });
                }
                break;

            case HERO_ANIMATION_TYPE.SKILL_2:
                sound_count = _scriptable_data_element.skill_2_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_2_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.skill_2_sound_1);
                });
                if (sound_count > 1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_2_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_2_sound_2);
                    });
                }
                break;

            case HERO_ANIMATION_TYPE.SKILL_3:
                sound_count = _scriptable_data_element.skill_3_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_3_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.skill_3_sound_1);
                });
                if (sound_count > 1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_3_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_3_sound_2);
                    });
                }
                break;

            case HERO_ANIMATION_TYPE.SKILL_4:
                sound_count = _scriptable_data_element.skill_4_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_4_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.skill_4_sound_1);
                });
                if (sound_count > 1)
                {
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_4_delay_2, () =>
                    {
                        AudioController.Play(_scriptable_data_element.skill_4_sound_2);
                    });
                }
                break;

            case HERO_ANIMATION_TYPE.SKILL_5:
                sound_count = _scriptable_data_element.skill_5_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_5_delay_1, () =>
                {
                    AudioController.Play(_scriptable_data_element.skill_5_sound_1);
                });
                break;

            case HERO_ANIMATION_TYPE.DIE:
                DelayCallbackManager.DelayCallback(_scriptable_data_element.dead_delay, () =>
                {
                    AudioController.Play(_scriptable_data_element.dead_sound);
                });
                break;
        }
    }

    /// <summary>
    /// Schedules the sounds first, then plays the clip. A clip that is already playing is stopped
    /// and restarted from the beginning, so a repeated attack replays in full; otherwise the
    /// current clip cross-fades into the new one. Stop without a name halts every clip on the
    /// component.
    /// </summary>
    public void ChangeAni(HERO_ANIMATION_TYPE animation_type)
    {
        string animation_name = GetAnimationName(animation_type);

        Sound(animation_type);

        if (_animation.IsPlaying(animation_name))
        {
            _animation.Stop();
            _animation.Play(animation_name);
        }
        else
        {
            _animation.CrossFade(animation_name);
        }

        this.Cur_Animation_Enum = animation_type;
    }
}
