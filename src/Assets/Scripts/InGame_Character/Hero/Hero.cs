/*
 * Runs one hero character. It loads per-hero data and effects and keeps a table of state objects
 * keyed by HERO_STATE. Each frame it takes input from a touch joystick on mobile, from keypad and
 * J/L keys elsewhere, or from an AutoController in auto mode, then runs the current state and
 * ticks active status effects. Damage from monsters, the boss, gimmicks and trigger contacts goes
 * through SetDamage. Status effects set bits in a shared flag field, which OnStatusEffectExit
 * clears. Setup is ordered: Awake caches components, the Start coroutine waits for the joystick
 * and character parts, and Init waits for Start before building states and stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DevelopeCommon;
using Xft;

/// <summary>
/// Other systems reach the stats through the IStatCommon stat-type switches below. The public float
/// fields further down are the storage those switches read and write.
/// </summary>
public class Hero : MonoBehaviour, IHero, IStatCommon, IStatusEffectReceiver, IHeroAuto
{
    // 내가 구현할 인터페이스들
    protected IStatCommon i_stat_common_me;

    //--------------------
    public int debug_skill_input_count;

    //--------------------
    // TM
    protected Transform _transform;
    protected Transform _head_tm;
    /// <summary>
    /// Pelvis bone transform, found in Start. CollisionMonsterWeapon plays its hit effect at this
    /// transform, offset by -1 on z.
    /// </summary>
    public Transform _pelvis_tm;

    //--------------------
    // Animation
    protected Animation _animation;

    //--------------------
    // GameObject
    protected GameObject _gameobject;

    //--------------------
    // 기타
    protected bool _is_stumble_state;
    /// <summary>
    /// Counts the flash ticks of the current stumble. SetDamage resets it to 0, and each
    /// Delayed_Stumble_Effect callback adds one.
    /// </summary>
    protected int _stumble_state_count;

    /// <summary>
    /// Number of flash ticks before the stumble ends. The first tick comes 0.05 after the damage
    /// and the rest every 0.03, so the 20th lands at 0.05 + 19 × 0.03 = 0.62 of delay time. Until
    /// then, monster weapon and boss contacts are ignored.
    /// </summary>
    protected const int STUMBLE_MAX_COUNT = 20;

    //--------------------
    // State
    protected HeroStateMove _state_move = new HeroStateMove();
    /// <summary>
    /// Attack and skill states are separate instances, so each carries its own animation speed and
    /// skill data. init_Setting registers each one under its HERO_STATE through AddState.
    /// </summary>
    protected HeroStateAttack _state_attack_1 = new HeroStateAttack();
    protected HeroStateAttack _state_attack_2 = new HeroStateAttack();
    protected HeroStateAttack _state_attack_3 = new HeroStateAttack();
    protected HeroStateAttack _state_attack_4 = new HeroStateAttack();
    protected HeroStateSkill _state_skill_1 = new HeroStateSkill();
    protected HeroStateSkill _state_skill_2 = new HeroStateSkill();
    protected HeroStateSkill _state_skill_3 = new HeroStateSkill();
    protected HeroStateSkill _state_skill_4 = new HeroStateSkill();
    protected HeroStateSkill _state_skill_5 = new HeroStateSkill();
    protected HeroStateSkill _state_skill_6 = new HeroStateSkill();
    protected HeroStateDie _state_dead = new HeroStateDie();
    protected HeroStateVictory _state_victory = new HeroStateVictory();
    /// <summary>
    /// Needs SetInfos (source transform, push power, time) before ChangeState(DAMAGED_BACK).
    /// CollisionBoss and status_Effect_KnockBack both call it first. It is registered with the HIT
    /// clip as its default animation.
    /// </summary>
    protected HeroStateDamagedBack _state_damaged_back = new HeroStateDamagedBack();
    protected HeroStateStun _state_stun = new HeroStateStun();
    /// <summary>
    /// Registered under HERO_STATE.HIT but plays the HIT_LOOP clip. Stiff effects and
    /// DamagedByValue switch into it.
    /// </summary>
    protected HeroStateHitLoop _state_hit_loop = new HeroStateHitLoop();
    /// <summary>
    /// Registered for COMBO_SUCCESS with its own clip from the hero data.
    /// </summary>
    protected HeroStateAniPlay _state_combo_success = new HeroStateAniPlay();

    /// <summary>
    /// Null until init_Setting calls ChangeState(MOVE). Members that read it without a null check,
    /// such as Cur_State_Enum, GetAttackMultiplyRatio and OnBtn_Attack, require Init to have
    /// completed.
    /// </summary>
    protected HeroStateBase _cur_state;
    protected List<HeroStateBase> _list_hero_state = new List<HeroStateBase>();
    /// <summary>
    /// The list and the dictionary hold the same objects, added together by AddState. The list is
    /// for walking every state (init, speed changes, disable); the dictionary is for lookup in
    /// ChangeState and setAniSpeed.
    /// </summary>
    protected Dictionary<HERO_STATE, HeroStateBase> _dic_hero_state = new Dictionary<HERO_STATE, HeroStateBase>();

    //--------------------
    // Animation Name
    protected Dictionary<HERO_ANIMATION_TYPE, string> _dic_animation_name = new Dictionary<HERO_ANIMATION_TYPE, string>();
    /// <summary>
    /// Filled lazily by GetAniLength, so each clip is looked up by name in the Animation component
    /// once per type.
    /// </summary>
    protected Dictionary<HERO_ANIMATION_TYPE, AnimationState> _dic_animation_state = new Dictionary<HERO_ANIMATION_TYPE, AnimationState>();
    /// <summary>
    /// Updated by ChangeAni to the type most recently requested, whether the clip restarted or
    /// cross-faded.
    /// </summary>
    public HERO_ANIMATION_TYPE Cur_Animation_Enum;

    //--------------------
    // Weapon Trail
    protected GameObject _local_weapon_trail_obj;
    /// <summary>
    /// Stays null when no child is named X-WeaponTrail. ActivateTrail checks for that, so trail
    /// toggles do nothing for such a hero.
    /// </summary>
    protected Xft.XWeaponTrail _local_weapon_trail;

    /// <summary>
    /// Found by name in Start, where it also gets a HeroWeapon_Combo component.
    /// SetLineRenderEffectActive uses it without a null check.
    /// </summary>
    protected GameObject _local_line_renderer_effect;
        
    //--------------------
    // Material
    protected List<Material> _list_material = new List<Material>();

    //-------------------- 
    // Attack_Btn_Key
    public SKILL_BTN_TYPE Attack_Btn_Key { get; protected set; }

    //--------------------
    // 이동 방향
    public DIR Move_Dir { get; set;}
    /// <summary>
    /// Set only by move_Left and move_Right and never to CENTER. It keeps the last horizontal
    /// direction after Move_Dir returns to center.
    /// </summary>
    public DIR Dir_Just_Left_Right { get; private set;}

    //--------------------
    // UI
    protected UIJoystick _ui_joystick;

    //--------------------
    // Skill Input
    protected Queue<SKILL_BTN_TYPE> _queue_skill_btn_input = new Queue<SKILL_BTN_TYPE>();
    /// <summary>
    /// The skill most recently enqueued. The OnBtn_Skill handlers compare against it, so a repeated
    /// press of the same skill while the queue is non-empty adds nothing. Reset_Skill_Input sets it
    /// back to NONE.
    /// </summary>
    protected SKILL_BTN_TYPE _last_skill_btn_type = SKILL_BTN_TYPE.NONE;

    //--------------------
    // 일반 공격 콤보
    protected List<HERO_STATE> _list_normal_combo_input = new List<HERO_STATE>();

    //--------------------
    // Cur State
    public HERO_STATE debug_cur_state_enum;
    /// <summary>
    /// Reads through _cur_state, so it needs a current state. IsAttackState and IsSkillState add
    /// their own null check before using it.
    /// </summary>
    public HERO_STATE Cur_State_Enum { 
        get{ 
            return _cur_state.GetStateEnum();
        }
    }

    public HeroStateSkill Cur_Skill_State { 
        get{ 

            // The as-cast gives null whenever the current state is not a HeroStateSkill. Callers
            // get null outside the skill states.
            HeroStateSkill temp = _cur_state as HeroStateSkill;
            return temp;
        }
    }

    //--------------------
    public Pet PetRef { get; set; }

    /// <summary>
    /// When true, CollisionMonsterWeapon ignores monster weapon hits, and IsAttacking reports it.
    /// Nothing in this class assigns it.
    /// </summary>
    public bool IsAttack { get; set; }

    public Transform TransformRef { get{ return _transform; } }

    /// <summary>
    /// When true and the current state is _state_damaged_back, update_Mobile and update_Editor
    /// return early, so no manual input is read during that knockback.
    /// </summary>
    public bool Is_Out_Of_Control { get; set; }

    //--------------------
    // PvP 인지
    public bool is_pvp_enemy;

    //--------------------
    // Auto
    public AutoController _auto_controller = new AutoController();
    /// <summary>
    /// Chooses the input source in Update. When true, the AutoController drives the hero instead of
    /// the joystick or keys, and OnAniEnd forwards clip ends to it. Only SetAutoController sets it.
    /// </summary>
    private bool _is_auto_controller;
    /// <summary>
    /// Position in the seven-step auto attack cycle read by GetNextAutoAttackState. It runs from 1
    /// to 7 and wraps back to 1.
    /// </summary>
    private int autocount = 1;

    //--------------------
    // hp
    public float _hp;
    /// <summary>
    /// _hp is the maximum, written only when SetFloatStat receives HP with is_first_set true.
    /// _cur_hp is the live value that damage lowers and Resurrection refills from _hp.
    /// </summary>
    public float _cur_hp;
    //--------------------
    // stat
    public float _move_speed;
    public float _critical_ratio;
    public float _critical_probability;
    public float _avoid;
    public float _defence;
    public float _attack;
    public float _accuracy;
    public float _critical_defence_ratio;
    //--------------------
    // stat -- mb에서 추가된 것
    public float _spirit_rate = 1.0f;
    /// <summary>
    /// The rate stats start at 1.0 rather than 0 and hold that value until HelperClass or
    /// SetFloatStat write them.
    /// </summary>
    public float _exp_rate = 1.0f;
    public float _attack_property_rate = 1.0f;
    public float _defence_property_rate = 1.0f;
    //--------------------
    // Status Effect
    protected List<StatusEffectBase> _list_status_effect = new List<StatusEffectBase>();
    /// <summary>
    /// One instance per effect kind, reused for every application. A running effect ignores a new
    /// apply, with three exceptions: attack power up resets and reapplies, while invincibility and
    /// attack provide only reset.
    /// </summary>
    protected StatusEffectAttackPowerUp _status_effect_damage = new StatusEffectAttackPowerUp();
    protected StatusEffectPoison _status_effect_poison = new StatusEffectPoison();
    /// <summary>
    /// Receives HEAL in ApplyGimmickProperty and ApplyMonsterAttackProperty. _status_heal further
    /// down is a separate instance, and only that one is in _list_status_effect.
    /// </summary>
    protected StatusEffectHeal _status_effect_selfheal = new StatusEffectHeal();
    protected StatusEffectStun _status_effect_stun = new StatusEffectStun();
    protected StatusEffectStiff _status_effect_stiff = new StatusEffectStiff();
    protected StatusEffectSilence _status_effect_silence = new StatusEffectSilence();
    protected StatusEffectHold _status_effect_hold = new StatusEffectHold();
    protected StatusEffectSlow _status_effect_slow = new StatusEffectSlow();

    protected StatusEffectSelfInvincibility _status_self_invincibility = new StatusEffectSelfInvincibility();

    /// <summary>
    /// No apply path checks Is_Operation for range damage. Each path applies it only when the
    /// sender's range_damage_delay equals the delay_time argument.
    /// </summary>
    protected StatusEffectRangeDamage _status_rannge_damage = new StatusEffectRangeDamage();

    protected StatusEffectHeal _status_heal = new StatusEffectHeal();

    protected StatusEffectAttackProvide _status_attack_provide = new StatusEffectAttackProvide();

    /// <summary>
    /// Bit set of the active effects. Each apply step ORs in its flag, OnStatusEffectExit XORs it,
    /// and IsStatusEffect tests it. The invincibility, stun, stiff, hold and disarm bits gate
    /// damage and input elsewhere in the class.
    /// </summary>
    protected STATUS_EFFECT_PROPERTY cur_status_effect_property;

    //--------------------
    // 넉백 체크
    public Dictionary<MonsterBase, bool> AvoidHash = new Dictionary<MonsterBase, bool>();

    //--------------------
    // 슬로우 체크
    public int _slow_count;
    /// <summary>
    /// Rises once in OnStatusEffectExit for each slow that ends; _slow_count rises once for each
    /// slow that starts.
    /// </summary>
    public int _slow_release_count;

    //--------------------
    // Boss 공격 위치
    public Vector3 Boss_Attack_pos{ get; private set;}

    //--------------------
    // Obj Animation
    public float Attack_Ani_Speed{ get; private set;}

    //--------------------
    public OBJECT_TYPE Object_type{ get; private set;}

    //--------------------
    public GameObject GameObjectRef{ get{ return _gameobject; }}

    // Hero Type
    public HERO_TYPE Hero_type { get; set;}

    //--------------------
    // Loading
    public bool Is_All_Loading_Completed { get; set;}

    /// <summary>
    /// Set as the last step of the Start coroutine. Init and Update both wait on it.
    /// </summary>
    protected bool _is_start_completed;
    /// <summary>
    /// Kept from Init until init_Setting calls it once and clears it.
    /// </summary>
    protected System.Action _callback_init_complete;

    //--------------------
    private Scriptable_Hero_Element _scriptable_data_element;

    /// <summary>
    /// Holds the poison_type string of the poison that started. OnStatusEffectExit uses it to
    /// remove the same fire or poison debuff type that was added.
    /// </summary>
    private string _poison_type = string.Empty;

    // Hero Skill
    public bool Is_Hero_skill{ get; set;}

    /// <summary>
    /// False for the local player; Awake resets it, so it must be set after Awake and before Init
    /// reaches init_Setting. When true, clip ends go to the auto controller, menu button checks are
    /// skipped, stats come from PvP info, and death sends PVP_WIN instead of PVP_LOSE.
    /// </summary>
    public bool Is_AI_Player { get; set; }





    //==========================================================================================
    //                                          For Interface
    //==========================================================================================
    public CREATURE_TYPE GetCreatureType()
    {
        return CREATURE_TYPE.HERO;
    }

    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Integer stats are not stored on the hero. This setter discards its input, and GetIntStat
    /// always returns 0.
    /// </summary>
    public void SetIntStat(STAT_TYPE stat_type, int val, bool is_first_set=false)
    {
    }

    /// <summary>
    /// Writes one float stat by type. For HP it sets the current value and, only when is_first_set
    /// is true, the maximum too, so later HP writes leave the cap alone. Stat types without a
    /// matching field are ignored.
    /// </summary>
    public void SetFloatStat(STAT_TYPE stat_type, float val, bool is_first_set = false)
    {
        if(stat_type == STAT_TYPE.HP){
            _cur_hp = val;
            if(is_first_set){
                _hp = val;
            }
        }else if(stat_type == STAT_TYPE.CRITICAL_RATIO){
            _critical_ratio = val;
        }else if(stat_type == STAT_TYPE.CRITICAL_PROBABILITY){
            _critical_probability = val;
        }else if(stat_type == STAT_TYPE.AVOID){
            _avoid = val;
        }else if(stat_type == STAT_TYPE.DEFENCE){
            _defence = val;
        }else if(stat_type == STAT_TYPE.ATTACK){
            _attack = val;
        }else if(stat_type == STAT_TYPE.ACCURACY){
            _accuracy = val;
        }else if(stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO){
            _critical_defence_ratio = val;
        }else if(stat_type == STAT_TYPE.SPIRIT_RATE){
            _spirit_rate = val;
        }else if(stat_type == STAT_TYPE.EXP_RATE){
            _exp_rate = val;
        }else if(stat_type == STAT_TYPE.ATTACK_PROPERY_RATE){
            _attack_property_rate = val;
        }else if(stat_type == STAT_TYPE.DEFENCE_PROPERTY_RATE){
            _defence_property_rate = val;
        }
    }

    /// <summary>
    /// Adds a signed delta to one float stat. For HP only the current value changes and the sum is
    /// stored as is: _cur_hp 90 plus 30 gives 120 even when _hp is 100, and a negative delta can
    /// take it below zero without any death handling.
    /// </summary>
    public void AddFloatStat(STAT_TYPE stat_type, float val)
    {
        if(stat_type == STAT_TYPE.HP){
            _cur_hp = _cur_hp + val;
        }else if(stat_type == STAT_TYPE.CRITICAL_RATIO){
            _critical_ratio = _critical_ratio + val;
        }else if(stat_type == STAT_TYPE.CRITICAL_PROBABILITY){
            _critical_probability = _critical_probability + val;
        }else if(stat_type == STAT_TYPE.AVOID){
            _avoid = _avoid + val;
        }else if(stat_type == STAT_TYPE.DEFENCE){
            _defence = _defence + val;
        }else if(stat_type == STAT_TYPE.ATTACK){
            _attack = _attack + val;
        }else if(stat_type == STAT_TYPE.ACCURACY){
            _accuracy = _accuracy + val;
        }else if(stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO){
            _critical_defence_ratio = _critical_defence_ratio + val;
        }else if(stat_type == STAT_TYPE.SPIRIT_RATE){
            _spirit_rate = _spirit_rate + val;
        }else if(stat_type == STAT_TYPE.EXP_RATE){
            _exp_rate = _exp_rate + val;
        }else if(stat_type == STAT_TYPE.ATTACK_PROPERY_RATE){
            _attack_property_rate = _attack_property_rate + val;
        }else if(stat_type == STAT_TYPE.DEFENCE_PROPERTY_RATE){
            _defence_property_rate = _defence_property_rate + val;
        }
    }

    public int GetIntStat(STAT_TYPE stat_type)
    {
        return 0;
    }

    /// <summary>
    /// Mirrors SetFloatStat. HP returns the current value, not the maximum (GetInitHP gives that),
    /// and types without a field return 0.
    /// </summary>
    public float GetFloatStat(STAT_TYPE stat_type)
    {
        if(stat_type == STAT_TYPE.HP){
            return _cur_hp;
        }else if(stat_type == STAT_TYPE.CRITICAL_RATIO){
            return _critical_ratio;
        }else if(stat_type == STAT_TYPE.CRITICAL_PROBABILITY){
            return _critical_probability;
        }else if(stat_type == STAT_TYPE.AVOID){
            return _avoid;
        }else if(stat_type == STAT_TYPE.DEFENCE){
            return _defence;
        }else if(stat_type == STAT_TYPE.ATTACK){
            return _attack;
        }else if(stat_type == STAT_TYPE.ACCURACY){
            return _accuracy;
        }else if(stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO){
            return _critical_defence_ratio;
        }else if(stat_type == STAT_TYPE.SPIRIT_RATE){
            return _spirit_rate;
        }else if(stat_type == STAT_TYPE.EXP_RATE){
            return _exp_rate;
        }else if(stat_type == STAT_TYPE.ATTACK_PROPERY_RATE){
            return _attack_property_rate;
        }else if(stat_type == STAT_TYPE.DEFENCE_PROPERTY_RATE){
            return _defence_property_rate;
        }
        return 0.0f;
    }

    public OBJECT_TYPE GetObjectType(){
        return Object_type;
    }

    //--------------------
    public float GetAttackMultiplyRatio()
    {
        // Delegates to the current state, so the multiplier depends on which attack or skill is
        // playing at the moment of the hit.
        return _cur_state.GetAttackMultiplyRatio();
    }

    /// <summary>
    /// Applies damage and returns true only for the hit that kills. Invincibility or a value of
    /// zero or less returns false with nothing changed. Otherwise the stumble flash starts, hp
    /// drops, and a drop from above zero to zero or below fires the mode's end events and enters
    /// DIE.
    /// </summary>
    public bool SetDamage(float damage_value)
    {
        if(IsStatusEffect(STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY)){
            return false;
        }

        if(damage_value <= 0){
            return false;
        }

        // Restarts the flash sequence from tick 0. While _is_stumble_state is true,
        // CollisionMonsterWeapon and CollisionBoss return early, which gives a short window
        // without further contact damage.
        _stumble_state_count = 0;
        _is_stumble_state = true;
        DelayFunCallScale.Inst.CallBack(Delayed_Stumble_Effect, 0.05f);

        // Captured before subtracting, so death handling runs only on the hit that crosses zero.
        // With _cur_hp 10 and damage 15, hp goes to -5 and the method returns true; a later hit of
        // 5 leaves -10 but returns false.
        bool is_get_into_dead = false;
        if(_cur_hp > 0){
            is_get_into_dead = true;
        }

        _cur_hp -= damage_value;

        if(is_get_into_dead){
            if(_cur_hp <= 0.0f){
                // Stage, boss raid and infinite modes treat the death as game over. PvP reports a
                // win when the dying hero is the AI opponent and a loss otherwise, after
                // refreshing the enemy hp display. Any other mode sends no event but still enters
                // DIE.
                if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID || MainGame.Inst.Game_Mode == GAME_MODE.INFINITE){
                    Broadcaster.SendEvent(GAME_EVENT.HERO_DEAD);
                    Broadcaster.SendEvent(GAME_EVENT.GAME_END);
                }else if(MainGame.Inst.Game_Mode == GAME_MODE.PVP){
                    if(Is_AI_Player){
                        MainGame.Inst._state_game.GetMenuGame().PvPEnemyHpUpdate();
                        Broadcaster.SendEvent(GAME_EVENT.PVP_WIN);
                    }else{
                        Broadcaster.SendEvent(GAME_EVENT.PVP_LOSE);
                    }
                }
                ChangeState(HERO_STATE.DIE);
                return true;
            }
        }
        return false;
    }

    public Transform GetTransform()
    {
        return _transform;
    }

    void IHero.CollisionMonsterWeapon(MonsterBase monster_base)
    {
        // Ignores the hit while invincible, while IsAttack is set, during the stumble window, or
        // after game over. Otherwise it computes damage with the monster as attacker and this hero
        // as defender, truncates it to int, applies it, and plays the hit effect whatever
        // SetDamage returned.
        if(IsStatusEffect(STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY)){
            return;
        }

        if(IsAttack){
            return;
        }

        if(_is_stumble_state){
            return;
        }

        if(StaticClass_InGame.IS_GAME_OVER){
            return;
        }

        IStatCommon i_stat_common_target = monster_base;

        bool is_critical;
        // i_stat_common_me is assigned only at the end of Init, so this path relies on Init having
        // finished.
        int damage = (int)Calc.AttackDamage(i_stat_common_target, i_stat_common_me, out is_critical);
        SetDamage(damage);

        FxMakerController fx = FxEffectManager.Inst.GetFx("fx_24_common_hit");
        fx.Play(_pelvis_tm, new Vector3(0.0f, 0.0f, -1.0f));

    }

    void IHero.CollisionOtherAutoHero(HeroAuto other_hero_auto)
    {
    }

    void IHero.CollisionBoss(Collider collider)
    {
        // Contacts from colliders on the hero_weapon layer are skipped. Boss_Attack_pos is
        // recorded before the boss-state check, so contacts that deal no damage still update it.
        if(collider.gameObject.layer == LayerMask.NameToLayer("hero_weapon")){
            return;
        }

        Boss_Attack_pos = collider.transform.position;

        // Assumes a boss exists; OnTriggerEnter and OnTriggerStay check Boss_Monster_Ref for null
        // before calling here.
        MonsterBase boss_monster = MainGame.Inst.Boss_Monster_Ref;

        // Only the boss's attack, chain-attack and skill states deal contact damage. Contact in
        // any other boss state does nothing beyond recording the position.
        if(
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_1 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_2 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_3 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_CHAIN &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.SKILL_1 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.SKILL_2 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.SKILL_3 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.SKILL_4 &&
            boss_monster.GetMonsterStateEnum() != MONSTER_STATE.SKILL_5
        ){
            return;
        }

        if(_is_stumble_state){
            return;
        }

        if(StaticClass_InGame.IS_GAME_OVER){
            return;
        }

        bool is_critical;
        float damage = Calc.AttackDamage(boss_monster, this, out is_critical);

        // A killing hit returns here, so a dead hero is not knocked back. Otherwise, if the boss's
        // current attack state flags knockback, the hero is pushed away from the boss with fixed
        // power 30 for 0.15 and the weapon trail is switched off.
        if(SetDamage(damage)){
            return;
        }

        MonsterStateAttack mosnter_attack_state = boss_monster.GetCurState() as MonsterStateAttack;
        if(mosnter_attack_state != null){
            if(mosnter_attack_state.Is_Knock_Back){
                _state_damaged_back.SetInfos(boss_monster.TransformRef, 30.0f, 0.15f);

                ChangeState(HERO_STATE.DAMAGED_BACK);
                ActivateTrail(false);
            }
        }
    }

    void IHero.CollisionGimmick(GimmickBase gimmick_base){

        // Deals the gimmick's ack_pow_up_value as direct damage, truncated toward zero (12.7
        // becomes 12). This method applies none of the gimmick's status effects.
        Scriptable_StatusEffect_Property_Element se_property = gimmick_base.GetStatusEffectSenderProperty();
        SetDamage( (int)se_property.ack_pow_up_value);
    }

    void IHero.DamagedByValue(float damage, bool is_critical)
    {
        // Applies the value truncated to int, then enters HIT while the hero is still alive.
        SetDamage((int)damage);
        is_critical = true;
        if(is_critical){
            if(_cur_hp > 0.0f){
                ChangeState(HERO_STATE.HIT);
            }
        }
    }

    /// <summary>
    /// This hero reports no auto state through the IHero interface; its auto behaviour lives in
    /// _auto_controller.
    /// </summary>
    HERO_AUTO_STATE IHero.GetCurrentAutoState(){
        return HERO_AUTO_STATE.NONE;
    }

    public bool IsAttacking(){
        return IsAttack;
    }

    /// <summary>
    /// True during the post-damage flash window started by SetDamage.
    /// </summary>
    public bool IsHitting(){
        return _is_stumble_state;
    }

    /// <summary>
    /// Buffs are accepted only from a sender whose transform is this hero's own, that is, self-cast
    /// effects.
    /// </summary>
    public bool IsBuff_Possible(IStatusEffectSender sender){
        if(sender.GetTransform() == _transform){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Debuffs are refused while invincible and from the hero itself, and accepted from every other
    /// sender.
    /// </summary>
    public bool IsDebuff_Possible(IStatusEffectSender sender){
        if(IsStatusEffect(STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY)){
            return false;
        }
        if(sender.GetTransform() == _transform){
            return false;
        }
        return true;
    }

    //------------
    // PropertyApply
    bool IStatusEffectReceiver.ApplyStatusEffect(IStatusEffectSender i_status_effect_sender, STATUS_EFFECT_TRIGGER trigger, float delay_time){

        // Entry for status effects that come through the receiver interface. A dead hero or a
        // sender without property data returns false. Otherwise each effect kind in the property
        // whose trigger matches is tried in turn, and the method returns true even if none
        // applied. Unlike the gimmick and monster paths below, debuffs pass IsDebuff_Possible and
        // buffs pass IsBuff_Possible.
        if(_cur_hp <= 0.0f){
            return false;
        }

        Scriptable_StatusEffect_Property_Element status_effect_property = i_status_effect_sender.GetStatusEffectSenderProperty();
        if(status_effect_property == null){
            return false;
        }
            

        // Knockback has no Is_Operation guard. Each matching trigger sets new push data on
        // DAMAGED_BACK and switches to it.
        if(status_effect_property.knock_back == STATUS_EFFECT_PROPERTY.KNOCK_BACK){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.knock_back_trigger == trigger){
                    status_Effect_KnockBack(i_status_effect_sender, status_effect_property);
                }
            }
        }
        
        if(status_effect_property.poison == STATUS_EFFECT_PROPERTY.POISON){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.poison_trigger == trigger){
                    // A running poison is not refreshed. The flag, sender, type and debuff entry
                    // are stored only when poison starts, and the type decides between the fire
                    // and poison debuff so the exit can remove the same one.
                    if(_status_effect_poison.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.POISON;
                        _status_effect_poison.SetSender(i_status_effect_sender);
                        _status_effect_poison.Affect(_transform, this, this, status_effect_property);
                        _poison_type = status_effect_property.poison_type;
                        if(status_effect_property.poison_type == "fire"){
                        DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.fire );
                        }
                        else{
                            DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.poison );
                        }
                    }
                }
            }
        }

        if (status_effect_property.stun == STATUS_EFFECT_PROPERTY.STUN)
        {
            if (IsDebuff_Possible(i_status_effect_sender))
            {
                if (status_effect_property.stun_trigger == trigger)
                {
                    if (_status_effect_stun.Is_Operation == false)
                    {
                        // Stun switches state before the effect starts. While _status_effect_stun
                        // runs, Update skips both the current state's Process and auto input, and
                        // the stun's exit returns the hero to MOVE.
                        ChangeState(HERO_STATE.STUN);
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STUN;
                        _status_effect_stun.Affect(_transform, this, this, status_effect_property);
                        ActivateTrail(false);
                        DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.stun );
                    }
                }
            }
        }

        if (status_effect_property.stiff == STATUS_EFFECT_PROPERTY.STIFF)
        {
            if (IsDebuff_Possible(i_status_effect_sender))
            {
                if (status_effect_property.stiff_trigger == trigger)
                {
                    if (_status_effect_stiff.Is_Operation == false)
                    {
                        // Stiff plays the HIT state. Like stun, its flag blocks both movement and
                        // attack input until its exit switches back to MOVE.
                        ChangeState(HERO_STATE.HIT);
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STIFF;
                        _status_effect_stiff.Affect(_transform, this, this, status_effect_property);
                        ActivateTrail(false);
                    }
                }
            }
        }

        if(status_effect_property.disarm == STATUS_EFFECT_PROPERTY.DISARM){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.disarm_trigger == trigger){
                    // Disarm runs on the silence effect object. Its flag makes
                    // IsAttackOutOfControl true, and Auto_Attack checks the silence effect's
                    // Is_Operation directly.
                    if(_status_effect_silence.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.DISARM;
                        _status_effect_silence.Affect(_transform, this, this, status_effect_property);
                        ActivateTrail(false);
                        DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.silence );
                    }
                }
            }
        }

        if(status_effect_property.hold == STATUS_EFFECT_PROPERTY.HOLD){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.hold_trigger == trigger){
                    // Hold only sets the flag that IsMoveOutOfControl reads, so the hero can still
                    // attack while held.
                    if(_status_effect_hold.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.HOLD;
                        _status_effect_hold.Affect(_transform, this, this, status_effect_property);
                        ActivateTrail(false);
                    }
                }
            }
        }

        if(status_effect_property.slow == STATUS_EFFECT_PROPERTY.SLOW){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.slow_trigger == trigger){
                    if(_status_effect_slow.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SLOW;
                        // Slow scales every state's animation speed by slow_value before the
                        // effect starts, so 0.5 halves every clip's speed. The exit restores
                        // default speeds, and setAllAnimationSpeedByRatio asserts the ratio is
                        // above zero.
                        setAllAnimationSpeedByRatio( status_effect_property.slow_value );
                        _status_effect_slow.Affect(_transform, this, this, status_effect_property);
                        DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.slow );
                        _slow_count++;
                    }
                }
            }
        }

        if(status_effect_property.ack_pow == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP){
            if(IsBuff_Possible(i_status_effect_sender)){
                if(status_effect_property.ack_pow_trigger == trigger){
                    // Attack power up refreshes: a running one is reset and applied again with the
                    // new property, so a repeat cast restarts it rather than being ignored.
                    if(_status_effect_damage.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
                        _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                    }else{
                        _status_effect_damage.Reset();
                        _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                    }
                }
            }
        }

        if(status_effect_property.self_invincibility == STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY){
            if(IsBuff_Possible(i_status_effect_sender)){
                if(status_effect_property.self_invincibility_trigger == trigger){
                    // A running invincibility is only reset; the new property is not applied.
                    if(_status_self_invincibility.Is_Operation == false){
                        cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY;
                        _status_self_invincibility.Affect(_transform, this, this, status_effect_property);
                    }else{
                        _status_self_invincibility.Reset();
                    }
                }
            }
        }

        if(status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE){
            if(IsDebuff_Possible(i_status_effect_sender)){
                if(status_effect_property.range_damage_trigger == trigger){
                    // Exact float comparison: only the call whose delay_time equals the configured
                    // range_damage_delay applies range damage.
                    if(status_effect_property.range_damage_delay == delay_time){
                        _status_rannge_damage.Affect(_transform, this, this, status_effect_property);
                    }
                }
            }
        }
        // Returns true whenever the guards at the top pass, regardless of how many effects
        // actually applied.
        return true;
    }

    Transform IStatusEffectReceiver.GetBoneTm(BONE_TYPE bone_type)
    {
        // Resolves the bone from this hero's transform through DevCommon, so effect objects can
        // attach to a bone.
        return DevCommon.GetBoneTransform(_transform, bone_type);
    }

    Transform IStatusEffectReceiver.GetTm()
    {
        return _transform;
    }

    /// <summary>
    /// Called when an effect ends. Each branch XORs that effect's bit, which clears it when the
    /// apply step set it, and undoes side effects: stun and stiff return to MOVE, slow restores
    /// default animation speeds, attack provide resets the materials to black, and the matching
    /// debuff entries are removed.
    /// </summary>
    void IStatusEffectReceiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY status_effect_property)
    {
        if(status_effect_property == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
        }


        if(status_effect_property == STATUS_EFFECT_PROPERTY.POISON){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.POISON;
            if(_poison_type == "fire"){
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.fire );
            }
            else{
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.poison );
            }
        }

        if (status_effect_property == STATUS_EFFECT_PROPERTY.STUN)
        {
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.STUN;
            ChangeState(HERO_STATE.MOVE);
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.stun );
        }

        if (status_effect_property == STATUS_EFFECT_PROPERTY.STIFF)
        {
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.STIFF;
            ChangeState(HERO_STATE.MOVE);
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.DISARM){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.DISARM;
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.silence );
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.SLOW){
            _slow_release_count++;
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.SLOW;
            setAllDefaultAnimationSpeed();
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.slow );
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.HOLD){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.HOLD;
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY;
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.RANGE_DAMAGE;
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.HEAL){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.HEAL;
        }

        if(status_effect_property == STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE){
            cur_status_effect_property = cur_status_effect_property ^ STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE;
            // Black is the base color Start puts on every material. It replaces the tint
            // ApplyGimmickProperty applies when attack provide starts.
            SetColor(Color.black);
            DebuffManager.Inst.RemoveDebuff( DebuffManager.debuff_type.invinc );
        }
    }

    private void status_Effect_KnockBack(IStatusEffectSender i_status_effect_property, Scriptable_StatusEffect_Property_Element enemy_status_effect_property)
    {
        // The push comes from the sender's transform with the sender property's knock_back_power
        // and knock_back_time.
        _state_damaged_back.SetInfos(i_status_effect_property.GetTransform(), enemy_status_effect_property.knock_back_power, enemy_status_effect_property.knock_back_time);
        ChangeState(HERO_STATE.DAMAGED_BACK);
    }




    //==========================================================================================
    //                                          MonoBehaviour
    //==========================================================================================

    private void Awake() 
    {
        // Runs before Start and Init. It resets the AI flag and the AvoidHash, caches the
        // transform, Animation and GameObject, and faces the hero toward +x.
        Is_AI_Player = false;
        AvoidHash.Clear();
        _transform = this.transform;
        _animation = GetComponent<Animation>();
        _gameobject = this.gameObject;
        _transform.forward = Vector3.right;

        _is_auto_controller = false;
    }

    /// <summary>
    /// Coroutine that polls until an object tagged joystic carries a UIJoystick. It then finds
    /// bones, the weapon trail and the line renderer child, registers debuff types, waits for
    /// Character_Parts, collects materials and subscribes to game events. The completion flag is
    /// set last; Update and Init wait on it.
    /// </summary>
    private IEnumerator Start() 
    {
        Is_All_Loading_Completed = false;

        // The loop yields in both branches and checks again only after the yield. A tagged object
        // without a UIJoystick keeps it polling every 0.1 s.
        while( _ui_joystick == null){
            GameObject joysic_gameobject = GameObject.FindWithTag("joystic");
            if(joysic_gameobject == null){
                yield return new WaitForSeconds(0.1f);
            }else{
                _ui_joystick = joysic_gameobject.GetComponent<UIJoystick>();
                yield return new WaitForSeconds(0.1f);
            }
        }

        _head_tm = _transform.GetHeadTransform();
        _pelvis_tm = DevCommon.GetPelvisTransform(_transform);

        // The weapon trail is optional and is activated when found; init_Setting switches it off
        // again later.
        var weapon_trail_tm = _transform.FindHierachyTmByNameEquals("X-WeaponTrail");
        _local_weapon_trail_obj = weapon_trail_tm != null ? weapon_trail_tm.gameObject : null;
        if(_local_weapon_trail_obj != null){
            _local_weapon_trail = _local_weapon_trail_obj.GetComponent<XWeaponTrail>();
            if(_local_weapon_trail != null){
                _local_weapon_trail.Activate();
            }
        }

        // Unlike the weapon trail, this child is used without a null check, so the hierarchy must
        // contain test_line_renderer.
        _local_line_renderer_effect = _transform.FindHierachyTmByNameEquals("test_line_renderer").gameObject;
        SetLineRenderEffectActive(false);

        // The combo component is attached at runtime to the line renderer object and given this
        // hero as its interface.
        HeroWeapon_Combo temp = _local_line_renderer_effect.AddComponent<HeroWeapon_Combo>();
        temp.SetHeroInterface(this);

        DevCommon.ResetSahder(this.gameObject);

        // Each debuff type this hero can add or remove is prepared with DebuffManager up front.
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.invinc );
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.fire );
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.poison );
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.silence );
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.slow );
        DebuffManager.Inst.PreActive( DebuffManager.debuff_type.stun );

        Character_Parts character_parts = GetComponent<Character_Parts>();
        // Character_Parts is fetched once before the loop, so it must already be on this object.
        // The loop then polls every 0.1 s until its setup reports complete.
        while(character_parts == null || character_parts.Is_Setting_Completed == false){
            yield return new WaitForSeconds(0.1f);
        }

        // Renderer.materials returns per-renderer material instances, so later SetColor and
        // SetCutoff calls affect only this hero. Collection waits until part setup is complete.
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in renderers)
        {
            Material[] rend_materials = rend.materials;

            _list_material.AddRange(rend_materials);
        }

        // Starts every material at black, the base that stumble flashing and the attack provide
        // exit return to.
        SetColor(new Color(0.0f, 0.0f, 0.0f));

        // Both events switch the hero to VICTORY. The listeners are removed in OnDestroy.
        Broadcaster.EnableListener( GAME_EVENT.BOSS_DEAD, OnGameEvent_BossDead);
        Broadcaster.EnableListener( GAME_EVENT.ALL_MONSTER_DEAD_GAMEOVER, OnGameEvent_AllMonsterDeadGameOver);

        _is_start_completed = true;
    }

    private void OnEnable() {
    }

    /// <summary>
    /// Clears DebuffManager and tells the auto controller and every registered state that the
    /// script is disabled.
    /// </summary>
    private void OnDisable() {
        DebuffManager.Inst.Reset();
        _auto_controller.OnScriptDisable();
        for (int i = 0; i < _list_hero_state.Count; i++)
        {
            _list_hero_state[i].OnScriptDisable();
        }
    }

    /// <summary>
    /// Coroutine that stores the PvP flag and callback and waits for Start. It then looks up this
    /// hero's data by obj_id and loads the attack effects, polling until all of them can be
    /// fetched. Finally it runs init_Setting and assigns the stat interface used by
    /// CollisionMonsterWeapon.
    /// </summary>
    public IEnumerator Init(string obj_id, bool pvp_enemy, System.Action callback_init_complete=null)
    {
        is_pvp_enemy = pvp_enemy;
        _callback_init_complete = callback_init_complete;

        while(_is_start_completed == false){
            yield return new WaitForSeconds(0.1f);
        }

        Scriptable_Hero scriptable_data = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element scriptable_data_element = scriptable_data.GetElement(obj_id);

        _scriptable_data_element = scriptable_data_element;

        //------------------------
        // Load Fx
        List<string> fx_list = new List<string>();

        // Empty effect names are skipped. A hero with no attack effects leaves the wait loop after
        // a single 0.1 s yield.
        if(scriptable_data_element.attack_1_effect_name.Length > 0){
            fx_list.Add(scriptable_data_element.attack_1_effect_name);
        }
        if(scriptable_data_element.attack_2_effect_name.Length > 0){
            fx_list.Add(scriptable_data_element.attack_2_effect_name);
        }
        if(scriptable_data_element.attack_3_effect_name.Length > 0){
            fx_list.Add(scriptable_data_element.attack_3_effect_name);
        }
        if(scriptable_data_element.attack_4_effect_name.Length > 0){
            fx_list.Add(scriptable_data_element.attack_4_effect_name);
        }

        for (int i = 0; i < fx_list.Count; i++)
        {
            string fx_name = fx_list[i];
            StartCoroutine(
                FxEffectManager.Inst.Load(
                    CONSTANT.AB_INST_FX, 
                    fx_name)
            );
        }

        // Each pass removes at most one loaded name and then breaks, which keeps the removal from
        // disturbing the for loop's index. With four effects already loaded, the wait takes four
        // 0.1 s passes.
        bool is_all_fx_loaded = false;
        while(is_all_fx_loaded == false){
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < fx_list.Count; i++)
            {
                string fx_name = fx_list[i];
                FxMakerController temp_fx = FxEffectManager.Inst.GetFx(fx_name);
                if(temp_fx != null){
                    fx_list.Remove(fx_name);
                    break;
                }
            }

            if(fx_list.Count == 0){
                is_all_fx_loaded = true;
            }
        }
        // Load Fx Complete
        //------------------------


        init_Setting(obj_id, scriptable_data_element);

        // Assigned after every other setup step, so CollisionMonsterWeapon computes damage only
        // once Init has finished.
        i_stat_common_me = this;
    }

    /// <summary>
    /// Builds everything that depends on the hero data, in order: animation names, states, base
    /// attack speeds, and the status effect list Update ticks. Then come the starting MOVE state
    /// with the IDLE clip, stats and skill data, and finally the loading flag and the completion
    /// callback.
    /// </summary>
    void init_Setting(string obj_id, Scriptable_Hero_Element scriptable_data_element)
    {
        Object_type = OBJECT_TYPE.HERO;

        // Dictionary.Add throws on a duplicate key, so this setup can run only once per hero
        // instance.
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.IDLE, scriptable_data_element.ani_idle);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.MOVE, scriptable_data_element.ani_move);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_1, scriptable_data_element.ani_attack_1);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_2, scriptable_data_element.ani_attack_2);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_3, scriptable_data_element.ani_attack_3);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.ATTACK_4, scriptable_data_element.ani_attack_4);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.SKILL_1, scriptable_data_element.ani_skill_1);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.SKILL_2, scriptable_data_element.ani_skill_2);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.SKILL_3, scriptable_data_element.ani_skill_3);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.SKILL_4, scriptable_data_element.ani_skill_4);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.SKILL_5, scriptable_data_element.ani_skill_5);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.HIT, scriptable_data_element.ani_hit);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.HIT_LOOP, scriptable_data_element.ani_hit_loop);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.DIE, scriptable_data_element.ani_die);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.VICTORY, scriptable_data_element.ani_victory);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.STUN, scriptable_data_element.ani_stun);
        _dic_animation_name.Add(HERO_ANIMATION_TYPE.COMBO_SUCCESS, scriptable_data_element.ani_combo_success);

        // DAMAGED_BACK reuses the HIT clip and HIT uses HIT_LOOP; SetEnum gives each state this
        // default animation type.
        AddState(HERO_STATE.MOVE, HERO_ANIMATION_TYPE.MOVE, _state_move);
        AddState(HERO_STATE.ATTACK_1, HERO_ANIMATION_TYPE.ATTACK_1, _state_attack_1);
        AddState(HERO_STATE.ATTACK_2, HERO_ANIMATION_TYPE.ATTACK_2, _state_attack_2);
        AddState(HERO_STATE.ATTACK_3, HERO_ANIMATION_TYPE.ATTACK_3, _state_attack_3);
        AddState(HERO_STATE.ATTACK_4, HERO_ANIMATION_TYPE.ATTACK_4, _state_attack_4);
        AddState(HERO_STATE.SKILL_1, HERO_ANIMATION_TYPE.SKILL_1, _state_skill_1);
        AddState(HERO_STATE.SKILL_2, HERO_ANIMATION_TYPE.SKILL_2, _state_skill_2);
        AddState(HERO_STATE.SKILL_3, HERO_ANIMATION_TYPE.SKILL_3, _state_skill_3);
        AddState(HERO_STATE.SKILL_4, HERO_ANIMATION_TYPE.SKILL_4, _state_skill_4);
        AddState(HERO_STATE.SKILL_5, HERO_ANIMATION_TYPE.SKILL_5, _state_skill_5);
        AddState(HERO_STATE.DIE, HERO_ANIMATION_TYPE.DIE, _state_dead);
        AddState(HERO_STATE.VICTORY, HERO_ANIMATION_TYPE.VICTORY, _state_victory);
        AddState(HERO_STATE.DAMAGED_BACK, HERO_ANIMATION_TYPE.HIT, _state_damaged_back);
        AddState(HERO_STATE.STUN, HERO_ANIMATION_TYPE.STUN, _state_stun);
        AddState(HERO_STATE.HIT, HERO_ANIMATION_TYPE.HIT_LOOP, _state_hit_loop);
        AddState(HERO_STATE.COMBO_SUCCESS, HERO_ANIMATION_TYPE.COMBO_SUCCESS, _state_combo_success);

        for (int i = 0; i < _list_hero_state.Count; i++)
        {
            // Each state gets OnAniEnd as its end callback. That callback forwards to the auto
            // controller only in auto mode or for an AI player.
            _list_hero_state[i].Init(this.gameObject, obj_id, OnAniEnd);
        }

        // Only the four normal attack states get an explicit default speed of 1.0, applied at
        // once; the other states keep their own defaults.
        Attack_Ani_Speed = 1.0f;
        setAniSpeed(HERO_STATE.ATTACK_1, Attack_Ani_Speed);
        setAniSpeed(HERO_STATE.ATTACK_2, Attack_Ani_Speed);
        setAniSpeed(HERO_STATE.ATTACK_3, Attack_Ani_Speed);
        setAniSpeed(HERO_STATE.ATTACK_4, Attack_Ani_Speed);


        // Update ticks only the effects in this list, and only while Is_Operation is true.
        _list_status_effect.Add(_status_effect_damage);
        _list_status_effect.Add(_status_effect_poison);
        _list_status_effect.Add(_status_effect_stun);
        _list_status_effect.Add(_status_effect_stiff);
        _list_status_effect.Add(_status_effect_silence);
        _list_status_effect.Add(_status_effect_hold);
        _list_status_effect.Add(_status_effect_slow);
        _list_status_effect.Add(_status_self_invincibility);
        _list_status_effect.Add(_status_rannge_damage);
        _list_status_effect.Add(_status_heal);
        _list_status_effect.Add(_status_attack_provide);

        // The hero starts in the MOVE state with the IDLE clip played on top.
        ChangeState(HERO_STATE.MOVE);
        ChangeAni(HERO_ANIMATION_TYPE.IDLE);

        ActivateTrail(false);

        //---------------------
        // Stat Setting..
        HeroStat hero_stat = SavedData.Inst.GetCurSelectedHeroStat();
        IStatCommon i_stat_common_add = this;

        // The local hero takes its stats from the saved selected hero. An AI opponent takes them
        // from stored PvP info for its type, and a type other than fighter or assassin gets no
        // stat setup.
        if(Is_AI_Player == false){
            HelperClass.SetHeroStat(hero_stat, i_stat_common_add);
        }else{
            if(Hero_type == HERO_TYPE.FIGHTER){
                HelperClass.SetPVPHeroStat(StaticClass_InGame.PVP_FIGHTER_INFO, Hero_type, i_stat_common_add);
            }else if(Hero_type == HERO_TYPE.ASSASSIN){
                HelperClass.SetPVPHeroStat(StaticClass_InGame.PVP_ASSASSIN_INFO, Hero_type, i_stat_common_add);
            }
        }

        //---------------------
        // skill setiing..
        hero_stat = SavedData.Inst.GetCurSelectedHeroStat();

        // Skill data is read from the saved selected hero for both local and AI heroes, with
        // skills numbered 1 to 5.
        _state_skill_1.SetSkill_NewInfo(hero_stat ,1);
        _state_skill_2.SetSkill_NewInfo(hero_stat ,2);
        _state_skill_3.SetSkill_NewInfo(hero_stat ,3);
        _state_skill_4.SetSkill_NewInfo(hero_stat ,4);
        _state_skill_5.SetSkill_NewInfo(hero_stat ,5);

        // Set before the callback runs, so code in the callback already sees loading as complete.
        Is_All_Loading_Completed = true;

        // The callback runs once and is cleared. The red PvP highlight below runs only when a
        // callback was supplied.
        if(_callback_init_complete != null){
            _callback_init_complete();
            _callback_init_complete = null;

            if(is_pvp_enemy){
                Debug.Log("is pvp enemy : gameObject : " + gameObject);

                // The up, ha and fc children and their HighlighterController are expected to
                // exist. For dn, only its controller is checked before use.
                gameObject.transform.Find("up").gameObject.GetComponent<HighlighterController>().color = new Color(1,0,0);
                gameObject.transform.Find("up").gameObject.GetComponent<HighlighterController>().ColorOn();

                if(gameObject.transform.Find("dn").gameObject.GetComponent<HighlighterController>()!=null){
                    gameObject.transform.Find("dn").gameObject.GetComponent<HighlighterController>().color = new Color(1,0,0);
                    gameObject.transform.Find("dn").gameObject.GetComponent<HighlighterController>().ColorOn();
                }
                
                

                gameObject.transform.Find("ha").gameObject.GetComponent<HighlighterController>().color = new Color(1,0,0);
                gameObject.transform.Find("ha").gameObject.GetComponent<HighlighterController>().ColorOn();

                gameObject.transform.Find("fc").gameObject.GetComponent<HighlighterController>().color = new Color(1,0,0);
                gameObject.transform.Find("fc").gameObject.GetComponent<HighlighterController>().ColorOn();


            }
        }
    }

    public void SetLevelUpStat()
    {
        HeroStat hero_stat;
        IStatCommon i_stat_common_add = this;

        // Reapplies the saved selected hero's stats through the same HelperClass path init_Setting
        // uses for the local hero. HP goes through SetFloatStat, so whether the maximum changes
        // depends on the is_first_set flag HelperClass passes.
        hero_stat = SavedData.Inst.GetCurSelectedHeroStat();
        HelperClass.SetHeroStat(hero_stat, i_stat_common_add);
    }

    private void OnAniEnd(HERO_STATE hero_state, HERO_ANIMATION_TYPE hero_animation_type)
    {
        // Clip ends matter only to the auto controller, so manual play drops them here.
        if(_is_auto_controller || Is_AI_Player){
            _auto_controller.OnAniend(hero_state, hero_animation_type);
        }
    }

    /// <summary>
    /// Adds the state to the list first and then to the dictionary. A duplicate enum throws in
    /// Dictionary.Add after the list already holds the state.
    /// </summary>
    void AddState(HERO_STATE hero_state_enum, HERO_ANIMATION_TYPE default_animation_type_enum, HeroStateBase state)
    {
        _list_hero_state.Add(state);
        _dic_hero_state.Add(hero_state_enum, state);
        state.SetEnum(hero_state_enum, default_animation_type_enum);
    }

//------------------------------------------------------------------------------------------

    void OnDestroy()
    {
        // Mirrors the listener registration at the end of Start.
        Broadcaster.DisableListener( GAME_EVENT.BOSS_DEAD, OnGameEvent_BossDead);
        Broadcaster.DisableListener( GAME_EVENT.ALL_MONSTER_DEAD_GAMEOVER, OnGameEvent_AllMonsterDeadGameOver);
    }


    //========================================================================================
    public HERO_STATE GetStateEnum()
    {
        return _cur_state.GetStateEnum();
    }

    public Vector3 GetPos()
    {
        // Unity's overloaded null check is also true after the transform is destroyed, so a
        // destroyed hero reports CONSTANT.INVALID_POS instead of throwing.
        if(_transform == null){
            return CONSTANT.INVALID_POS;
        }

        return _transform.position;
    }

    //--------------------
    // For Skill Input
    public bool Is_Skill_Input()
    {
        // The queue buffers skill presses made while a skill plays. Deque_SkillI_Input uses
        // Queue.Dequeue, which throws on an empty queue, so check this first.
        if(_queue_skill_btn_input.Count > 0){
            return true;
        }

        return false;
    }

    void enque_skill_Input(SKILL_BTN_TYPE skill_type)
    {
        // Records the skill as the last one queued so the OnBtn_Skill handlers can skip an
        // immediate repeat.
        _queue_skill_btn_input.Enqueue(skill_type);
        _last_skill_btn_type = skill_type;
    }

    public SKILL_BTN_TYPE Deque_SkillI_Input()
    {
        return _queue_skill_btn_input.Dequeue();
    }

    /// <summary>
    /// Called by OnBtn_Attack, so a normal attack drops any buffered skill presses.
    /// </summary>
    public void Reset_Skill_Input()
    {
        _queue_skill_btn_input.Clear();
        _last_skill_btn_type = SKILL_BTN_TYPE.NONE;
    }

    public Queue<SKILL_BTN_TYPE> Get_Skill_Input_Queue()
    {
        // Returns the live queue itself, so callers that change it change the hero's buffered
        // input.
        return _queue_skill_btn_input;
    }

    //--------------------
    public string GetAnimationName(HERO_ANIMATION_TYPE hero_animation_type)
    {
        // Throws KeyNotFoundException for a type not added in init_Setting, which covers every
        // type before it runs.
        string str = _dic_animation_name[hero_animation_type];
        return str;
    }

    public float GetAniLength(HERO_ANIMATION_TYPE animation_type)
    {
        // Caches the AnimationState on first request, so later calls skip the name lookup.
        if(_dic_animation_state.ContainsKey(animation_type) == false){
            _dic_animation_state.Add(animation_type, _animation [ _dic_animation_name[animation_type]]);
        }

        return _dic_animation_state[animation_type].length;
    }

    //--------------------
    public bool IsAttackState()
    {
        // Guards the null state first; Cur_State_Enum would throw without it.
        if(_cur_state == null){
            return false;
        }
        if(Cur_State_Enum == HERO_STATE.ATTACK_1 || Cur_State_Enum == HERO_STATE.ATTACK_2 || Cur_State_Enum == HERO_STATE.ATTACK_3 || Cur_State_Enum == HERO_STATE.ATTACK_4){
            return true;
        }

        return false;
    }

    public bool IsSkillState()
    {
        if(_cur_state == null){
            return false;
        }

        if(Cur_State_Enum == HERO_STATE.SKILL_1 || Cur_State_Enum == HERO_STATE.SKILL_2 || Cur_State_Enum == HERO_STATE.SKILL_3 || Cur_State_Enum == HERO_STATE.SKILL_4 || Cur_State_Enum == HERO_STATE.SKILL_5){
            return true;
        }

        return false;
    }

    public bool IsStatusEffect(STATUS_EFFECT_PROPERTY status_effecct_property)
    {
        // Every bit of the argument must be set, so passing combined flags asks whether all of
        // them are active.
        if((cur_status_effect_property & status_effecct_property) == status_effecct_property){
            return true;
        }
        return false;
    }

    public bool IsMoveOutOfControl()
    {
        // Stun, stiff and hold lock movement, while IsAttackOutOfControl locks attacks for stun,
        // stiff and disarm. Hold alone still allows attacks, and disarm alone still allows
        // movement.
        if( IsStatusEffect(STATUS_EFFECT_PROPERTY.STUN)
          || IsStatusEffect(STATUS_EFFECT_PROPERTY.STIFF)
          || IsStatusEffect(STATUS_EFFECT_PROPERTY.HOLD)){
            return true;
        }

        return false;
    }

    public bool IsAttackOutOfControl()
    {
        if( IsStatusEffect(STATUS_EFFECT_PROPERTY.STUN) 
          ||  IsStatusEffect(STATUS_EFFECT_PROPERTY.STIFF)
          ||  IsStatusEffect(STATUS_EFFECT_PROPERTY.DISARM)){
            return true;
        }
        return false;
    }

    /// <summary>
    /// OnBtn_Attack uses this as its last gate, so a press early in an attack clip is dropped, not
    /// buffered.
    /// </summary>
    public bool isAttackButtonPossible()
    {
        if(IsAttackState() == false){ // 일반 공격이 아닌 경우 가능.
            return true;
        }

        // Every registered attack state is a HeroStateAttack, so the cast succeeds whenever
        // IsAttackState is true.
        HeroStateAttack state_attack = _cur_state as HeroStateAttack;
        if(state_attack.IsAttackAniAlmostEnd()){ // 일반 공격이지만 Blending Time이 되었을 경우.
            return true;
        }

        return false;
    }

    public bool IsAutoControl()
    {
        return _is_auto_controller;
    }

    public AutoController GetAutoController()
    {
        return _auto_controller;
    }

    public float GetInitHP()
    {
        // Returns the maximum HP set on first stat setup, not the current value.
        return _hp;
    }

    //--------------------
    public void SetPos(Vector3 pos)
    {
        // The position goes to the current state's SetPos as well, when a state exists.
        _transform.position = pos;

        if(_cur_state != null){
            _cur_state.SetPos(pos);
        }
    }

    public void SetDir(DIR dir)
    {
        // Only LEFT and RIGHT change facing; any other direction leaves the hero as it was.
        if(dir == DIR.RIGHT){
            _transform.forward = Vector3.right;
        }else if(dir == DIR.LEFT){
            _transform.forward = Vector3.left;
        }
    }

    public void LayoutChange(string layout)
    {
    }

    //--------------------
    // Animation
    private void setAniSpeed(HERO_STATE hero_state_enum, float ani_speed)
    {
        // Stores the default speed on the state and applies it immediately. It throws for a state
        // not yet registered.
        _dic_hero_state[hero_state_enum].SetDefaultAnimationSpeed(ani_speed);
        _dic_hero_state[hero_state_enum].ApplyDefaultAnimationSpeed();
    }

    private void setAllAnimationSpeedByRatio(float ani_speed_ratio)
    {
        DevDebug.Assert(ani_speed_ratio > 0.0f, "setAllAnimationSpeedByRatio 이상함 : ani_speed_ratio = {0}", ani_speed_ratio);

        // Every registered state gets the ratio, so a slow affects all clips, not only the one
        // playing.
        for (int i = 0; i < _list_hero_state.Count; i++)
        {
            _list_hero_state[i].ApplyAnimationSpeedByRatio(ani_speed_ratio);
        }
    }

    private void setAllDefaultAnimationSpeed()
    {
        for (int i = 0; i < _list_hero_state.Count; i++)
        {
            _list_hero_state[i].ApplyDefaultAnimationSpeed();
        }
    }

    //--------------------
    // Material

    public void SetColor(Color col)
    {
        // Writes the shader's _Color on every collected material. Before Start collects them, the
        // list is empty and the call does nothing.
        for (int i = 0; i < _list_material.Count; i++)
        {
            Material temp_material = _list_material[i];
            temp_material.SetColor("_Color", col);
        }
    }

    public void SetCutoff(float cut_off)
    {
        // Sets the _Cutoff float on every collected material.
        for (int i = 0; i < _list_material.Count; i++)
        {
            Material temp_material = _list_material[i];
            temp_material.SetFloat("_Cutoff", cut_off);
        }
    }

    public void ActivateTrail(bool is_active){
        // Does nothing when the hero has no weapon trail.
        if(_local_weapon_trail != null){
            if(is_active){
                _local_weapon_trail.Activate();
            }else{
                _local_weapon_trail.Deactivate();
            }
        }
    }

    public void SetLineRenderEffectActive(bool is_active)
    {
        _local_line_renderer_effect.SetActive(is_active);
    }

    //--------------------------
    // 사운드
    private void Sound(HERO_ANIMATION_TYPE animation_type)
    {
        // Schedules delayed sound plays for the clip type from hero data. The first sound always
        // plays; extra ones play when the data's sound count is high enough, so ATTACK_3 with
        // count 2 plays sound_1 after delay_1 and sound_2 after delay_2. SKILL_1 allows up to
        // four, ATTACK_3, ATTACK_4 and SKILL_2 to 4 up to two, and ATTACK_1, ATTACK_2, SKILL_5 and
        // DIE one. Every other type schedules nothing.
        int sound_count = 1;
        switch(animation_type)
        {
            case HERO_ANIMATION_TYPE.ATTACK_1:
                sound_count = _scriptable_data_element.attack_1_sound_count;
                // The lambdas read _scriptable_data_element when they fire, not when they are
                // scheduled.
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_1_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.attack_1_sound_1 ); 
                });

                break;
            case HERO_ANIMATION_TYPE.ATTACK_2:
                sound_count = _scriptable_data_element.attack_2_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_2_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.attack_2_sound_1 ); 
                });

                break;
            case HERO_ANIMATION_TYPE.ATTACK_3:
                sound_count = _scriptable_data_element.attack_3_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_3_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.attack_3_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_3_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.attack_3_sound_2 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.ATTACK_4:
                sound_count = _scriptable_data_element.attack_4_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_4_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.attack_4_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.attack_4_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.attack_4_sound_2 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.SKILL_1:
                sound_count = _scriptable_data_element.skill_1_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.skill_1_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_1_sound_2 ); 
                    });
                }
                if(sound_count > 2){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_3 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_1_sound_3 ); 
                    });
                }
                if(sound_count > 3){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_1_delay_4 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_1_sound_4 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.SKILL_2:
                sound_count = _scriptable_data_element.skill_2_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_2_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.skill_2_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_2_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_2_sound_2 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.SKILL_3:
                sound_count = _scriptable_data_element.skill_3_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_3_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.skill_3_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_3_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_3_sound_2 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.SKILL_4:
                sound_count = _scriptable_data_element.skill_4_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_4_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.skill_4_sound_1 ); 
                });
                if(sound_count > 1){
                    DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_4_delay_2 ,()=>{ 
                        AudioController.Play( _scriptable_data_element.skill_4_sound_2 ); 
                    });
                }
                break;
            case HERO_ANIMATION_TYPE.SKILL_5:
                sound_count = _scriptable_data_element.skill_5_sound_count;
                DelayCallbackManager.DelayCallback(_scriptable_data_element.skill_5_delay_1 ,()=>{ 
                    AudioController.Play( _scriptable_data_element.skill_5_sound_1 ); 
                });
                break;
            case HERO_ANIMATION_TYPE.DIE:
                DelayCallbackManager.DelayCallback(_scriptable_data_element.dead_delay ,()=>{ 
                    AudioController.Play( _scriptable_data_element.dead_sound ); 
                });
                break;
        }
    }

    //-------------------------
    // Animation

    public void ChangeAni(HERO_ANIMATION_TYPE animation_type){
        
        // Sound is scheduled on every call, even when the same clip is restarted. A restart begins
        // from the first frame with no blend, because Animation.Stop halts every clip first.
        string ani_name = GetAnimationName(animation_type);
            Sound(animation_type);
        if(_animation.IsPlaying(ani_name)){//현재 재생중인 Animation이 있다면
            _animation.Stop();//즉시 정지후
            _animation.Play(ani_name);//Animation재생
        }
        else{
            _animation.CrossFade(ani_name);//현재 재생중인 Animation이 없다면, CrossFade
        }

        Cur_Animation_Enum = animation_type;

    }

    // 상태 변경
    public void ChangeState(HERO_STATE hero_state)
    {
        // Unregistered states are ignored, which includes every state before init_Setting.
        // Returning early on the same state keeps Enter from rerunning, so a repeated ChangeState
        // does not restart the clip. Otherwise the old state's Exit always runs before the new
        // state's Enter.
        if(_dic_hero_state.ContainsKey(hero_state) == false){
            // 이건 뭔가 이상함.
            return;
        }


        if(_cur_state != null){
            if(_cur_state.GetStateEnum() == hero_state){ //현재 상태가 바꾸려는 상태와 같다면 패스
                return;
            }

            _cur_state.Exit();
        }

        _cur_state = _dic_hero_state[hero_state];
        _cur_state.Enter();
    }



    //==========================================================================================
    void Update() {

        // Does nothing after game over or before Start completes. Otherwise it reads input, runs
        // the current state, then ticks effects. Auto input and the state's Process both pause
        // while stun runs, but status effects, the stun included, keep ticking.
        if(StaticClass_InGame.IS_GAME_OVER){
            return;
        }

        if(_is_start_completed == false){
            return;
        }

        float delta_time = Time.deltaTime;


        // 입력을 받는곳
        if(_is_auto_controller){
            if(_status_effect_stun.Is_Operation == false){
                _auto_controller.Update();
            }
        }else{
            // Mobile builds read the joystick. Other builds read the keyboard, which update_Editor
            // accepts only for the hero MainGame holds as main.
            if(DevCommon.IsMobile()){
                update_Mobile(delta_time);
            }else{
                update_Editor(delta_time);
            }
        }
        //-------------------

        if(_cur_state != null){
            if(_status_effect_stun.Is_Operation == false){
                _cur_state.Process();
            }
        }



        for (int i = 0; i < _list_status_effect.Count; i++)
        {
            StatusEffectBase temp_status_effect_base = _list_status_effect[i];
            if(temp_status_effect_base.Is_Operation){
                temp_status_effect_base.Process();
            }
        }
    }

    private void update_Mobile(float delta_time)
    {
        // Reads only the sign of the joystick's horizontal position: below zero moves left, above
        // moves right, and exactly zero sets CENTER. It is skipped during a knockback flagged out
        // of control and while the game menu reports IsAutoBlink.
        if(_transform == null){
            return;
        }

        if(_cur_state == null){
            return;
        }

        if(Is_Out_Of_Control){
            if(_cur_state == _state_damaged_back){
                return;
            }
        }

        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(temp_state != null){
            if(temp_state.GetMenuGame().IsAutoBlink()){
                return;
            }
        }

        if(_ui_joystick.position.x < 0.0f){
            move_Left(delta_time);
        }else if(_ui_joystick.position.x > 0.0f){
            move_Right(delta_time);
        }else{
            Move_Dir = DIR.CENTER;
        }
    }

    private void move_Right(float delta_time)
    {
        // Only records the direction fields, and a dead or movement-locked hero does not turn. The
        // trail is switched off when turning in the MOVE state.
        if(_cur_hp <= 0){
            return;
        }

        if(IsMoveOutOfControl()){
            return;
        }

        // --------------------
        // Action

        if(_cur_state.GetStateEnum() == HERO_STATE.MOVE){
            ActivateTrail(false);
        }
        Move_Dir = DIR.RIGHT;
        Dir_Just_Left_Right = DIR.RIGHT;
    }

    private void move_Left(float delta_time)
    {
        if(_cur_hp <= 0){
            return;
        }

        if(IsMoveOutOfControl()){
            return;
        }

        // --------------------
        // Action
        if(_cur_state.GetStateEnum() == HERO_STATE.MOVE){ //워리어 스킬은 Attack에서 연속 스킬 내지는 이펙트 관리가 이뤄지고 있기 때문에, 이곳을 들어갈 수 없어 현재 이펙트 관리중인 오브젝트를 끄는것이 불가능
            ActivateTrail(false);
        }
        Move_Dir = DIR.LEFT;
        Dir_Just_Left_Right = DIR.LEFT;
    }

    //--------------------
    private void update_Editor(float delta_time)
    {
        // Keypad 1 attacks, keypad 6 and 2 to 5 trigger skills 1 to 5, and holding J or L moves
        // left or right. Because of the else-if chain, only the first matching key is handled each
        // frame. Attack and skill keys need both movement and attacks unlocked.
        if(_cur_state == null){
            return;
        }

        if(Is_Out_Of_Control){
            if(_cur_state == _state_damaged_back){
                return;
            }
        }

        // Keys drive only the main hero, so any other Hero instance in the scene ignores them.
        if(MainGame.Inst.HeroMain != this){
            return;
        }

        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(temp_state != null){
            if(temp_state.GetMenuGame().IsAutoBlink()){
                return;
            }
        }

        if(Input.GetKeyDown( KeyCode.Keypad1 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Attack();
            }
        }else if(Input.GetKeyDown( KeyCode.Keypad6 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Skill_1();
            }
        }else if(Input.GetKeyDown( KeyCode.Keypad2 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Skill_2();
            }
        }else if(Input.GetKeyDown( KeyCode.Keypad3 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Skill_3();
            }
        }else if(Input.GetKeyDown( KeyCode.Keypad4 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Skill_4();
            }
        }else if(Input.GetKeyDown( KeyCode.Keypad5 )){
            if(IsMoveOutOfControl() == false && IsAttackOutOfControl() == false){
                OnBtn_Skill_5();
            }
        }else if(Input.GetKey(KeyCode.J)){
            move_Left(delta_time);
        }else if(Input.GetKey(KeyCode.L)){
            move_Right(delta_time);
        }else if(Input.GetKeyUp(KeyCode.J)){
            Move_Dir = DIR.CENTER;
        }else if(Input.GetKeyUp(KeyCode.L)){
            Move_Dir = DIR.CENTER;
        }
    }



    //==========================================================================================
    // 버튼 입력
    //------------------------------------------
    // 일반 공격

    public void OnBtn_Attack()
    {
        // A normal attack press is ignored after game over, during any skill, during ATTACK_4, and
        // before the current attack reaches its blend point. Otherwise it clears the skill queue
        // and advances the chain 1→2→3→1, logging each step, then turns the trail on and stops
        // movement.
        if(StaticClass_InGame.IS_GAME_OVER){
            return;
        }

        HERO_STATE cur_state = _cur_state.GetStateEnum();
        if(cur_state == HERO_STATE.SKILL_1){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_2){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_3){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_4){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_5){
            return;
        }
        if(cur_state == HERO_STATE.ATTACK_4){
            return;
        }

        // Used only for the local player's attack button click below.
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;

        if(isAttackButtonPossible() == false){ // 공격불가능일때.
            return;
        }

        Reset_Skill_Input();
        if(Is_AI_Player == false){
            temp_state.GetMenuGame().Button_Attack_Click();
        }

        // The log is checked before the new step is added, so after six presses logged 1,2,3,1,2,3
        // the seventh press goes to ATTACK_4 and the log empties.
        if(isNormalComboSuccess()){
            ChangeState(HERO_STATE.ATTACK_4);
        }else{
            if(Cur_State_Enum == HERO_STATE.ATTACK_1){
                ChangeState(HERO_STATE.ATTACK_2);
                _list_normal_combo_input.Add(HERO_STATE.ATTACK_2);
            }else if(Cur_State_Enum == HERO_STATE.ATTACK_2){
                ChangeState(HERO_STATE.ATTACK_3);
                _list_normal_combo_input.Add(HERO_STATE.ATTACK_3);
            }else if(Cur_State_Enum == HERO_STATE.ATTACK_3){
                ChangeState(HERO_STATE.ATTACK_1);
                _list_normal_combo_input.Add(HERO_STATE.ATTACK_1);
            }else{
                // Any non-attack state starts the chain at ATTACK_1. Older log entries are kept,
                // so a chain broken and restarted can still complete the pattern.
                ChangeState(HERO_STATE.ATTACK_1);
                _list_normal_combo_input.Add(HERO_STATE.ATTACK_1);
            }
        }
        
        ActivateTrail(true);

        // Skill 취소
        Attack_Btn_Key = SKILL_BTN_TYPE.NONE;
        Move_Dir = DIR.CENTER;
    }

    bool isNormalComboSuccess()
    {
        // Checks whether the last six logged steps are exactly 1,2,3,1,2,3 and clears the log on a
        // match, so another ATTACK_4 needs six fresh steps. A log ending 3,1,2,3,1,2 fails because
        // the last entry is not ATTACK_3.
        if(_list_normal_combo_input.Count < 6){
            return false;
        }

        int idx = _list_normal_combo_input.Count;
        if(_list_normal_combo_input[idx-1] == HERO_STATE.ATTACK_3
            && _list_normal_combo_input[idx-2] == HERO_STATE.ATTACK_2
            && _list_normal_combo_input[idx-3] == HERO_STATE.ATTACK_1
            && _list_normal_combo_input[idx-4] == HERO_STATE.ATTACK_3
            && _list_normal_combo_input[idx-5] == HERO_STATE.ATTACK_2
            && _list_normal_combo_input[idx-6] == HERO_STATE.ATTACK_1
        ){
            _list_normal_combo_input.Clear();
            return true;
        }

        return false;
    }

    /// <summary>
    /// For the local player, the menu's Button_Skill_Click must accept the press; a refusal in auto
    /// mode sends the auto controller back to MOVE. The matching state is then entered, the trail
    /// turned on, Attack_Btn_Key set to the skill and movement stopped. An AI player skips the menu
    /// check.
    /// </summary>
    public void PlaySkill(SKILL_BTN_TYPE skill_btn_type)
    {
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(Is_AI_Player == false){
            if(temp_state.GetMenuGame().Button_Skill_Click(skill_btn_type) == false){
                if(_is_auto_controller){
                    _auto_controller.ChangeState(AUTO_TYPE.MOVE);
                }
                return;
            }
        }

        if(skill_btn_type == SKILL_BTN_TYPE.SKILL_1){
            ChangeState(HERO_STATE.SKILL_1);
        }else if(skill_btn_type == SKILL_BTN_TYPE.SKILL_2){
            ChangeState(HERO_STATE.SKILL_2);
        }else if(skill_btn_type == SKILL_BTN_TYPE.SKILL_3){
            ChangeState(HERO_STATE.SKILL_3);
        }else if(skill_btn_type == SKILL_BTN_TYPE.SKILL_4){
            ChangeState(HERO_STATE.SKILL_4);
        }else if(skill_btn_type == SKILL_BTN_TYPE.SKILL_5){
            ChangeState(HERO_STATE.SKILL_5);
        }

        ActivateTrail(true);
        Attack_Btn_Key = skill_btn_type;
        Move_Dir = DIR.CENTER;
    }

    public void OnBtn_Skill_1()
    {
        // Local presses first need the menu to report the button usable. In boss raid they also
        // feed the combo chain, and the press is dropped once the whole chain succeeds.
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(Is_AI_Player == false){
            if(temp_state.GetMenuGame().IsSkillBtnOperation(SKILL_BTN_TYPE.SKILL_1 ) == false){
                if(_is_auto_controller){
                    _auto_controller.ChangeState(AUTO_TYPE.MOVE);
                }
                return;
            }

            if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID){   ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_1);
                if(ComboChainManager.Inst.IsAllComboSuccess()){
                    return;
                }
            }
        }

        // During a skill, the press is queued instead of played. With an empty queue it is added
        // only if it differs from the playing skill, otherwise only if it differs from the last
        // queued one. Pressing A, A queues once, while A, B, A queues three entries.
        if(IsSkillState()){
            if(Is_Skill_Input()){
                if(_last_skill_btn_type != SKILL_BTN_TYPE.SKILL_1){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_1);
                }
            }else{
                if(Cur_State_Enum != HERO_STATE.SKILL_1){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_1);
                }
            }
        }else{
            PlaySkill(SKILL_BTN_TYPE.SKILL_1);
        }

    }

    public void OnBtn_Skill_2()
    {
        // Same flow as OnBtn_Skill_1, for skill 2.
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(Is_AI_Player == false){
            if(temp_state.GetMenuGame().IsSkillBtnOperation(SKILL_BTN_TYPE.SKILL_2 ) == false){
                if(_is_auto_controller){
                    _auto_controller.ChangeState(AUTO_TYPE.MOVE);
                }
                return;
            }

            if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID){
                ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_2);
                if(ComboChainManager.Inst.IsAllComboSuccess()){
                    return;
                }
            }
        }

        if(IsSkillState()){
            if(Is_Skill_Input()){
                if(_last_skill_btn_type != SKILL_BTN_TYPE.SKILL_2){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_2);
                }
            }else{
                if(Cur_State_Enum != HERO_STATE.SKILL_2){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_2);
                }
            }
        }else{
            PlaySkill(SKILL_BTN_TYPE.SKILL_2);
        }
    }

    public void OnBtn_Skill_3()
    {
        // Same flow as OnBtn_Skill_1, for skill 3.
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(Is_AI_Player == false){
            if(temp_state.GetMenuGame().IsSkillBtnOperation(SKILL_BTN_TYPE.SKILL_3 ) == false){
                if(_is_auto_controller){
                    _auto_controller.ChangeState(AUTO_TYPE.MOVE);
                }
                return;
            }

            if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID){
                ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_3);
                if(ComboChainManager.Inst.IsAllComboSuccess()){
                    return;
                }
            }
        }
        if(IsSkillState()){
            if(Is_Skill_Input()){
                if(_last_skill_btn_type != SKILL_BTN_TYPE.SKILL_3){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_3);
                }
            }else{
                if(Cur_State_Enum != HERO_STATE.SKILL_3){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_3);
                }
            }
        }else{
            PlaySkill(SKILL_BTN_TYPE.SKILL_3);
        }
    }

    public void OnBtn_Skill_4()
    {
        // Same flow as OnBtn_Skill_1, for skill 4.
        StateGame temp_state = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;
        if(Is_AI_Player == false){
            if(temp_state.GetMenuGame().IsSkillBtnOperation(SKILL_BTN_TYPE.SKILL_4 ) == false){
                if(_is_auto_controller){
                    _auto_controller.ChangeState(AUTO_TYPE.MOVE);
                }
                return;
            }

            if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID){
                ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_4);
                if(ComboChainManager.Inst.IsAllComboSuccess()){
                    return;
                }
            }
        }
        if(IsSkillState()){
            if(Is_Skill_Input()){
                if(_last_skill_btn_type != SKILL_BTN_TYPE.SKILL_4){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_4);
                }
            }else{
                if(Cur_State_Enum != HERO_STATE.SKILL_4){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_4);
                }
            }
        }else{
            PlaySkill(SKILL_BTN_TYPE.SKILL_4);
        }
    }

    public void OnBtn_Skill_5()
    {
        // Skill 5 skips the IsSkillBtnOperation check that skills 1 to 4 make. Only the boss raid
        // combo step and the queue rules apply.
        if(Is_AI_Player == false){
            if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID){
                ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_5);
                if(ComboChainManager.Inst.IsAllComboSuccess()){
                    return;
                }
            }
        }

        if(IsSkillState()){
            if(Is_Skill_Input()){
                if(_last_skill_btn_type != SKILL_BTN_TYPE.SKILL_5){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_5);
                }
            }else{
                if(Cur_State_Enum != HERO_STATE.SKILL_5){
                    enque_skill_Input(SKILL_BTN_TYPE.SKILL_5);
                }
            }
        }else{
            PlaySkill(SKILL_BTN_TYPE.SKILL_5);
        }
    }

    //==========================================================================================
    private void Delayed_Stumble_Effect(DevelopeCommon.DelayParam param)
    {
        // Each tick sets white on odd counts and black on even ones, unless attack provide is
        // running, in which case its tint is left alone. The method reschedules itself every 0.03
        // until the count reaches STUMBLE_MAX_COUNT; since 20 is even, the last tick leaves the
        // materials black.
        _stumble_state_count++;

        if(_status_attack_provide.Is_Operation == false){
            Color temp_col;
            if(_stumble_state_count % 2 == 1){
                temp_col = new Color(1.0f, 1.0f, 1.0f);
            }else{
                temp_col = new Color(0.0f, 0.0f, 0.0f);
            }
            SetColor(temp_col);
        }

        if(_stumble_state_count >= STUMBLE_MAX_COUNT){
            _is_stumble_state = false;
        }else{
            DelayFunCallScale.Inst.CallBack(Delayed_Stumble_Effect, 0.03f);
        }
    }

    //==========================================================================================
    public void OnTriggerEnter(Collider collider){
        // Handles boss contact, skipped without a boss or while the boss cannot attack. During a
        // boss skill, a collider on the boss_weapon layer also applies the skill's status effects.
        // CollisionBoss then decides on contact damage.
        if(MainGame.Inst.Boss_Monster_Ref == null){
            return;
        }

        if(MainGame.Inst.Boss_Monster_Ref.Is_Attack_Possible == false){
            return;
        }

        if(MainGame.Inst.Boss_Monster_Ref.Is_Boss_Skill){
            if(collider.gameObject.layer == LayerMask.NameToLayer("boss_weapon")){

                MonsterStateSkill cur_skill_state = MainGame.Inst.Boss_Monster_Ref.GetCurState() as MonsterStateSkill;
                if(cur_skill_state != null){
                    cur_skill_state.ApplyStatusEffectToByCollision(this);
                }
            }
        }

        // CollisionBoss is an explicit interface member, so it is called through an IHero
        // reference.
        IHero me = this;
        me.CollisionBoss(collider);
    }

    /// <summary>
    /// Runs the same checks as OnTriggerEnter on every physics step of the contact. Status effects
    /// can therefore repeat while colliders overlap, and damage repeats are limited by the stumble
    /// window in CollisionBoss.
    /// </summary>
    public void OnTriggerStay(Collider collider){
        if(MainGame.Inst.Boss_Monster_Ref == null){
            return;
        }

        if(MainGame.Inst.Boss_Monster_Ref.Is_Attack_Possible == false){
            return;
        }

        if(MainGame.Inst.Boss_Monster_Ref.Is_Boss_Skill){
            if(collider.gameObject.layer == LayerMask.NameToLayer("boss_weapon")){

                MonsterStateSkill cur_skill_state = MainGame.Inst.Boss_Monster_Ref.GetCurState() as MonsterStateSkill;
                if(cur_skill_state != null){
                    cur_skill_state.ApplyStatusEffectToByCollision(this);
                }
            }
        }

        IHero me = this;
        me.CollisionBoss(collider);
    }


    //==========================================================================================
    private void OnGameEvent_BossDead()
    {
        // Both end-of-fight events stop the trail and switch to VICTORY.
        ActivateTrail(false);
        ChangeState(HERO_STATE.VICTORY);
    }

    private void OnGameEvent_AllMonsterDeadGameOver()
    {
        ActivateTrail(false);
        ChangeState(HERO_STATE.VICTORY);
    }

    //==========================================================================================

    public void SetAutoController(bool is_auto)
    {
        // Initialises the auto controller on first use. Turning auto on while not stunned puts the
        // controller into MOVE; turning it off only clears the flag, and Update goes back to
        // manual input on the next frame.
        _is_auto_controller = is_auto;

        if(_auto_controller.IsSetting() == false){
            _auto_controller.Init(this);
        }

        if(_is_auto_controller){
            if(_status_effect_stun.Is_Operation == false){
                _auto_controller.ChangeState(AUTO_TYPE.MOVE);
            }
        }
    }

    //--------------------
    // Only IHeroAuto
    public void SetAutoTargetTm(Transform target_tm)
    {
        _auto_controller.SetTargetTm(target_tm);
    }

    public Transform GetSelfTm()
    {
        return _transform;
    }

    public Transform GetAutoTargetTm()
    {
        return _auto_controller.GetTargetTm();
    }

    public void Auto_ChangeMoveState()
    {
        ChangeState(HERO_STATE.MOVE);
    }

    public void Auto_MoveLeft()
    {
        // Auto movement uses the same checks as manual movement, so a dead or movement-locked hero
        // does not turn.
        float delta_time = Time.deltaTime;
        move_Left(delta_time);
    }

    public void Auto_MoveRight()
    {
        float delta_time = Time.deltaTime;
        move_Right(delta_time);
    }

    public void Auto_MoveCenter()
    {
        // Stops horizontal intent without touching Dir_Just_Left_Right.
        Move_Dir = DIR.CENTER;
    }

    public void Auto_Attack()
    {
        // Auto normal attack, refused while the silence (disarm) effect runs or during any skill.
        // The first draw happens before the skill check, so a refused call during a skill still
        // advances the cycle.
        if(_status_effect_silence.Is_Operation){
            return;
        }
        
        HERO_STATE next_state = GetNextAutoAttackState();

        HERO_STATE cur_state = _cur_state.GetStateEnum();
        if(cur_state == HERO_STATE.SKILL_1){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_2){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_3){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_4){
            return;
        }
        if(cur_state == HERO_STATE.SKILL_5){
            return;
        }

        ActivateTrail(true);

        // Keeps drawing while the step equals the current state, so a hero already in ATTACK_1
        // moves on to ATTACK_2. No two neighbouring steps in the cycle are the same, so the second
        // draw always differs.
        while(next_state == cur_state){
            next_state = GetNextAutoAttackState();
        }

        ChangeState(next_state);
    }

    private HERO_STATE GetNextAutoAttackState()
    {
        // Maps autocount 1 to 7 onto ATTACK_1, 2, 3, 1, 2, 3, 4 and advances it, wrapping 8 back
        // to 1. A count of 7 returns ATTACK_4 and leaves the count at 1.
        HERO_STATE state = HERO_STATE.NONE;

        if(autocount==1 || autocount==4){
            state = HERO_STATE.ATTACK_1;
        }else if(autocount==2 || autocount==5){
            state = HERO_STATE.ATTACK_2;
        }else if(autocount==3 || autocount==6){
            state = HERO_STATE.ATTACK_3;
        }else if(autocount==7){
            state = HERO_STATE.ATTACK_4;
        }
        autocount++;
        if(autocount==8){
            autocount=1;
        }
        
        return state;
    }

    public void Auto_Skill(int skill_index)
    {
        // skill_index 0 to 3 maps to skills 1 to 4. Each needs the menu's auto-skill option on and
        // a hero level_index at least the lock table's lv for that skill number; otherwise the
        // auto controller goes IDLE. With lv 5 for skill 2 and level_index 3, index 1 goes IDLE.
        Scriptable_Skill_lock skill_lock_data = MainGame.Inst.GetScriptableObject(CONSTANT.SKILL_LOCK) as Scriptable_Skill_lock;

        switch(skill_index){
        case 0:
            if(MainGame.Inst._state_game.GetMenuGame().IsAutoSkill() == false){
                _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                return;
            }else{
                if( skill_lock_data.GetElement(1).lv > SavedData.Inst._cur_selected_hero.level_index ){
                    _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                    return;
                }
                OnBtn_Skill_1();
            }
            break;
        case 1:
            if(MainGame.Inst._state_game.GetMenuGame().IsAutoSkill() == false){
                _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                return;
            }else{
                if( skill_lock_data.GetElement(2).lv > SavedData.Inst._cur_selected_hero.level_index ){
                    _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                    return;
                }
                OnBtn_Skill_2();
            }
            break;
        case 2:
            if(MainGame.Inst._state_game.GetMenuGame().IsAutoSkill() == false){
                _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                return;
            }else{
                if( skill_lock_data.GetElement(3).lv > SavedData.Inst._cur_selected_hero.level_index ){
                    _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                    return;
                }
                OnBtn_Skill_3();
            }
            break;
        case 3:
            if(MainGame.Inst._state_game.GetMenuGame().IsAutoSkill() == false){
                _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                return;
            }else{
                if( skill_lock_data.GetElement(4).lv > SavedData.Inst._cur_selected_hero.level_index ){
                    _auto_controller.ChangeState(AUTO_TYPE.IDLE);
                    return;
                }
                OnBtn_Skill_4();
            }
            break;
        case 4:
            // Index 4 fires skill 5 with neither the auto-skill nor the level check, and any other
            // index does nothing.
            OnBtn_Skill_5();
            break;
        }
    }

    //-------------------- For PvP
    public HERO_STATE GetHeroState()
    {
        // Null-safe form of GetStateEnum that returns NONE before the first state is set.
        if(_cur_state == null){
            return HERO_STATE.NONE;
        }
        return _cur_state.GetStateEnum();
    }

    public void Resurrection()
    {
        // Builds the stage name as stage_ followed by the configured start round, for example
        // stage_3 for round 3. It then clears game over, refills hp to the maximum, returns to
        // MOVE, recycles all monsters and hides the menu label. Status effects and their flags are
        // not touched.
        InfiniteSpawnManager.Inst.SetStage("stage_" + StaticClass_InGame.INFINITY_START_ROUND, true);

        StaticClass_InGame.IS_GAME_OVER = false;
        _cur_hp = _hp;
        ChangeState(HERO_STATE.MOVE);

        MonsterManager.Inst.RecycleAll();
        MainGame.Inst._state_game.GetMenuGame().HideLabel();
    }


//--------------------
// For Gimmicky
    public bool ApplyGimmickProperty(IStatusEffectSender i_status_effect_sender, STATUS_EFFECT_TRIGGER trigger, float delay_time){
        
        // Gimmick version of ApplyStatusEffect. It skips the buff and debuff sender checks, adds
        // no DebuffManager entries, and also handles heal and attack provide. A dead hero or a
        // missing property returns false; otherwise it returns true.
        if(_cur_hp <= 0.0f){
            return false;
        }

        Scriptable_StatusEffect_Property_Element status_effect_property = i_status_effect_sender.GetStatusEffectSenderProperty();
        if(status_effect_property == null){
            return false;
        }
            

        if(status_effect_property.knock_back == STATUS_EFFECT_PROPERTY.KNOCK_BACK){
            if(status_effect_property.knock_back_trigger == trigger){
                status_Effect_KnockBack(i_status_effect_sender, status_effect_property);
            }
        }
        
        if(status_effect_property.poison == STATUS_EFFECT_PROPERTY.POISON){
            if(status_effect_property.poison_trigger == trigger){
                if(_status_effect_poison.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.POISON;

                    Scriptable_StatusEffect_Property_Element temp_property = i_status_effect_sender.GetStatusEffectSenderProperty();
                    _poison_type = temp_property.poison_type;
                    // Gimmick poison adds a MonsterNormal component to the sender's object with
                    // ATTACK set to 0. The poison gets the GimmickBox's attack_power through
                    // SetGimmick and SetAttackPower, so the sender must be a GimmickBox.
                    i_status_effect_sender.GetTransform().gameObject.AddComponent<MonsterNormal>();
                    i_status_effect_sender.GetTransform().gameObject.GetComponent<MonsterNormal>().SetFloatStat(STAT_TYPE.ATTACK, 0, false);
                    GimmickBox temp_gimmick = i_status_effect_sender as GimmickBox;
                    
                    _status_effect_poison.SetGimmick();
                    _status_effect_poison.SetAttackPower(temp_gimmick.Scriptable_Gimmick_Element_Ref.attack_power);
                    _status_effect_poison.SetSender(i_status_effect_sender);
                    _status_effect_poison.Affect(_transform, this, this, status_effect_property);
                }
            }
        }

        // Heal runs on the self-heal instance and ignores a new heal while one runs.
        if(status_effect_property.heal == STATUS_EFFECT_PROPERTY.HEAL){
            if(status_effect_property.heal_trigger == trigger){
                if(_status_effect_selfheal.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.HEAL;
                    _status_effect_selfheal.SetSender(i_status_effect_sender);
                    _status_effect_selfheal.Affect(_transform, this, this, status_effect_property);
                }
            }
        }

        if (status_effect_property.stun == STATUS_EFFECT_PROPERTY.STUN)
        {
            if (status_effect_property.stun_trigger == trigger)
            {
                if (_status_effect_stun.Is_Operation == false)
                {
                    ChangeState(HERO_STATE.STUN);
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STUN;
                    _status_effect_stun.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if (status_effect_property.stiff == STATUS_EFFECT_PROPERTY.STIFF)
        {
            if (status_effect_property.stiff_trigger == trigger)
            {
                if (_status_effect_stiff.Is_Operation == false)
                {
                    ChangeState(HERO_STATE.HIT);
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STIFF;
                    _status_effect_stiff.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if(status_effect_property.disarm == STATUS_EFFECT_PROPERTY.DISARM){
            if(status_effect_property.disarm_trigger == trigger){
                if(_status_effect_silence.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.DISARM;
                    _status_effect_silence.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if(status_effect_property.hold == STATUS_EFFECT_PROPERTY.HOLD){
            if(status_effect_property.hold_trigger == trigger){
                if(_status_effect_hold.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.HOLD;
                    _status_effect_hold.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if(status_effect_property.slow == STATUS_EFFECT_PROPERTY.SLOW){
            if(status_effect_property.slow_trigger == trigger){
                if(_status_effect_slow.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SLOW;
                    setAllAnimationSpeedByRatio( status_effect_property.slow_value );
                    _status_effect_slow.Affect(_transform, this, this, status_effect_property);
                    _slow_count++;
                }
            }
        }

        if(status_effect_property.ack_pow == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP){
            if(status_effect_property.ack_pow_trigger == trigger){
                if(_status_effect_damage.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;

                    
                    _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_effect_damage.Reset();
                    _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                }
            }
        }

        if(status_effect_property.attack_provide == STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE){
            if(status_effect_property.attack_provide_trigger == trigger){
                if(_status_attack_provide.Is_Operation == false){
                    // Attack provide tints every material with a fixed color before the effect
                    // starts; OnStatusEffectExit later sets black. A running attack provide is
                    // only reset.
                    SetColor(new Color(1.0f, 0.9176f, 0.4862f));
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE;
                    _status_attack_provide.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_attack_provide.Reset();
                }
            }
        }

        if(status_effect_property.self_invincibility == STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY){
            if(status_effect_property.self_invincibility_trigger == trigger){
                if(_status_self_invincibility.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY;
                    _status_self_invincibility.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_self_invincibility.Reset();
                }
            }
        }

        if(status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE){
            if(status_effect_property.range_damage_trigger == trigger){
                if(status_effect_property.range_damage_delay == delay_time){
                    
                    // Range damage takes its power from the sender as a GimmickBox and enables
                    // SetAllDamage before applying.
                    GimmickBox temp_gimmick = i_status_effect_sender as GimmickBox;
                    _status_rannge_damage.SetAttackPower(temp_gimmick.Scriptable_Gimmick_Element_Ref.attack_power);

                    _status_rannge_damage.SetAllDamage(true);
                    _status_rannge_damage.Affect(_transform, this, this, status_effect_property);
                }
            }
        }
        return true;
    }

    //--------------------
    // For Monster Attack
    public bool ApplyMonsterAttackProperty(IStatusEffectSender i_status_effect_sender, STATUS_EFFECT_TRIGGER trigger, float delay_time){
        
        // Monster version of the gimmick path. It skips the sender checks too, but poison, disarm
        // and slow add DebuffManager entries as in ApplyStatusEffect, and attack provide changes
        // no color. Range damage still reads attack power from the sender as a GimmickBox.
        if(_cur_hp <= 0.0f){
            return false;
        }

        Scriptable_StatusEffect_Property_Element status_effect_property = i_status_effect_sender.GetStatusEffectSenderProperty();
        if(status_effect_property == null){
            return false;
        }
            

        // Knockback here, like the other paths, re-targets DAMAGED_BACK on every matching trigger
        // with no running-effect guard.
        if(status_effect_property.knock_back == STATUS_EFFECT_PROPERTY.KNOCK_BACK){
            if(status_effect_property.knock_back_trigger == trigger){
                status_Effect_KnockBack(i_status_effect_sender, status_effect_property);
            }
        }
        
        if(status_effect_property.poison == STATUS_EFFECT_PROPERTY.POISON){
            if(status_effect_property.poison_trigger == trigger){
                if(_status_effect_poison.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.POISON;

                    _status_effect_poison.SetSender(i_status_effect_sender);
                    _status_effect_poison.Affect(_transform, this, this, status_effect_property);
                    _poison_type = status_effect_property.poison_type;
                    if(status_effect_property.poison_type == "fire"){
                    DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.fire );
                    }
                    else{
                        DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.poison );
                    }

                }
            }
        }

        if(status_effect_property.heal == STATUS_EFFECT_PROPERTY.HEAL){
            if(status_effect_property.heal_trigger == trigger){
                if(_status_effect_selfheal.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.HEAL;
                    _status_effect_selfheal.SetSender(i_status_effect_sender);
                    _status_effect_selfheal.Affect(_transform, this, this, status_effect_property);
                }
            }
        }

        if (status_effect_property.stun == STATUS_EFFECT_PROPERTY.STUN)
        {
            if (status_effect_property.stun_trigger == trigger)
            {
                if (_status_effect_stun.Is_Operation == false)
                {
                    ChangeState(HERO_STATE.STUN);
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STUN;
                    _status_effect_stun.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if (status_effect_property.stiff == STATUS_EFFECT_PROPERTY.STIFF)
        {
            if (status_effect_property.stiff_trigger == trigger)
            {
                if (_status_effect_stiff.Is_Operation == false)
                {
                    ChangeState(HERO_STATE.HIT);
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.STIFF;
                    _status_effect_stiff.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if(status_effect_property.disarm == STATUS_EFFECT_PROPERTY.DISARM){
            if(status_effect_property.disarm_trigger == trigger){
                if(_status_effect_silence.Is_Operation == false){
                    DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.silence );
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.DISARM;
                    _status_effect_silence.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        if(status_effect_property.hold == STATUS_EFFECT_PROPERTY.HOLD){
            if(status_effect_property.hold_trigger == trigger){
                if(_status_effect_hold.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.HOLD;
                    _status_effect_hold.Affect(_transform, this, this, status_effect_property);
                    ActivateTrail(false);
                }
            }
        }

        // Slow changes every state's animation speed by slow_value and adds the slow debuff, as in
        // ApplyStatusEffect.
        if(status_effect_property.slow == STATUS_EFFECT_PROPERTY.SLOW){
            if(status_effect_property.slow_trigger == trigger){
                if(_status_effect_slow.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SLOW;
                    setAllAnimationSpeedByRatio( status_effect_property.slow_value );
                    _status_effect_slow.Affect(_transform, this, this, status_effect_property);
                    DebuffManager.Inst.AddDebuff( DebuffManager.debuff_type.slow );
                    _slow_count++;
                }
            }
        }

        if(status_effect_property.ack_pow == STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP){
            if(status_effect_property.ack_pow_trigger == trigger){
                if(_status_effect_damage.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;

                    
                    _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_effect_damage.Reset();
                    _status_effect_damage.Affect(_transform, this, this, status_effect_property);
                }
            }
        }

        // A running attack provide is only reset; a new one sets the flag but no tint, so
        // OnStatusEffectExit's switch to black is what changes the color afterwards.
        if(status_effect_property.attack_provide == STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE){
            if(status_effect_property.attack_provide_trigger == trigger){
                if(_status_attack_provide.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE;
                    _status_attack_provide.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_attack_provide.Reset();
                }
            }
        }

        if(status_effect_property.self_invincibility == STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY){
            if(status_effect_property.self_invincibility_trigger == trigger){
                if(_status_self_invincibility.Is_Operation == false){
                    cur_status_effect_property = cur_status_effect_property | STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY;
                    _status_self_invincibility.Affect(_transform, this, this, status_effect_property);
                }else{
                    _status_self_invincibility.Reset();
                }
            }
        }

        if(status_effect_property.range_damage == STATUS_EFFECT_PROPERTY.RANGE_DAMAGE){
            if(status_effect_property.range_damage_trigger == trigger){
                if(status_effect_property.range_damage_delay == delay_time){
                    
                    GimmickBox temp_gimmick = i_status_effect_sender as GimmickBox;
                    _status_rannge_damage.SetAttackPower(temp_gimmick.Scriptable_Gimmick_Element_Ref.attack_power);

                    _status_rannge_damage.SetAllDamage(true);
                    _status_rannge_damage.Affect(_transform, this, this, status_effect_property);
                }
            }
        }
        // Returns true whenever the guards at the top pass, whether or not any effect applied.
        return true;
    }



}
