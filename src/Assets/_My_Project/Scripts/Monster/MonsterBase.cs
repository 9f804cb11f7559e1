/*
 * Holds a monster's combat stats, render materials, weapon colliders and lightning bolts, and
 * reacts to hits. Unity messages and the public entry points do shared work and then call
 * protected virtual Do* hooks, which subclasses override. A hit comes in through SetDamage, or
 * through AddFloatStat with a negative HP value. Either path lowers _cur_hp and calls Damaged,
 * which flashes red and then either staggers the monster or kills it and reports the death for the
 * current game mode. Pooling runs through SetInstanceStaus, where ACTIVE restores HP from the _hp
 * value that SetFloatStat stores on its first set.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// The base bodies of every Do* hook are empty, so a hook a subclass does not override does
/// nothing.
/// </summary>
public class MonsterBase : MonoBehaviour, IStatCommon
{
    /// <summary>
    /// Damaged reads this to choose the push power. After each non-lethal hit, a callback one
    /// second later sets it back to NONE.
    /// </summary>
    public HERO_STATE DamagedByHeroAttackEnum { get { return _damaged_by_hero_attack_enum; } set { _damaged_by_hero_attack_enum = value; } }
    public bool Is_Boss { get; protected set; }
    public Transform TargetTm { get; protected set; }
    public string Obj_ID { get; protected set; }
    public OBJECT_TYPE Object_type { get; private set; }

    protected GameObject _gameobject;
    public GameObject GameObjectRef { get { return _gameobject; } }
    protected Animation _animation;
    protected Transform _transform;
    public Transform TransformRef { get { return _transform; } }
    protected float _radius;
    /// <summary>
    /// The subclass swaps this inside DoChangeState. Damaged casts it right after ChangeState, so
    /// if it has not been replaced by then, the cast gives null and no push power is set.
    /// </summary>
    protected MonsterStateBase _cur_state;

    /// <summary>
    /// GetAnimationName and GetAniLength index this directly, so a type with no name entry throws
    /// KeyNotFoundException.
    /// </summary>
    protected Dictionary<MONSTER_ANIMATION_TYPE, string> _dic_animation_name = new Dictionary<MONSTER_ANIMATION_TYPE, string>();
    /// <summary>
    /// GetAniLength fills this cache lazily, one entry per animation type on first use.
    /// </summary>
    protected Dictionary<MONSTER_ANIMATION_TYPE, AnimationState> _dic_animation_state = new Dictionary<MONSTER_ANIMATION_TYPE, AnimationState>();

    public MONSTER_STATE _debug_monster_state;
    /// <summary>
    /// _hp is the maximum that ACTIVE restores; _cur_hp is the live value that hits lower and that
    /// ChangeState checks.
    /// </summary>
    public float _hp;
    public float _cur_hp;
    public float _critical_ratio;
    public float _critical_probability;
    public float _avoid;
    public float _defence;
    public float _attack;
    public float _accuracy;
    public float _critical_defence_ratio;
    public bool Is_Ever_Attacked { get; set; }
    public bool Is_Attack_Possible { get; set; }
    public bool Is_Gimmick_Monster { get; set; }
    public bool Is_Critical_Damaged { get; set; }

    protected List<MonsterStateBase> _list_monster_state = new List<MonsterStateBase>();
    protected Dictionary<MONSTER_STATE, MonsterStateBase> _dic_monster_state = new Dictionary<MONSTER_STATE, MonsterStateBase>();
    protected List<Material> _list_material = new List<Material>();

    protected List<MonsterWeapon> _list_monster_weapon = new List<MonsterWeapon>();
    protected List<LightningBolt> _list_lightning_bolt = new List<LightningBolt>();

    public Dictionary<Hero, bool> AvoidHash = new Dictionary<Hero, bool>();

    protected IStatCommon i_stat_common_me;
    protected MONSTER_STATE _cur_monster_state_enum;
    protected HERO_STATE _damaged_by_hero_attack_enum;
    protected INSTANCE_STATUS _instance_status;
    protected STATUS_EFFECT_PROPERTY _cur_status_effect_property;

    public CREATURE_TYPE GetCreatureType()
    {
        return CREATURE_TYPE.MONSTER;
    }

    public string GetName()
    {
        return name;
    }

    public void SetIntStat(STAT_TYPE stat_type, int val, bool is_first_set = false)
    {

    }

    /// <summary>
    /// Only the HP branch can touch two fields: is_first_set also records _hp as the value to
    /// restore on ACTIVE. Stat types not listed here are ignored.
    /// </summary>
    public void SetFloatStat(STAT_TYPE stat_type, float val, bool is_first_set = false)
    {
        if (stat_type == STAT_TYPE.HP)
        {
            _cur_hp = val;
            if (is_first_set) _hp = val;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            _critical_ratio = val;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            _critical_probability = val;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            _avoid = val;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            _defence = val;
        }
        else if (stat_type == STAT_TYPE.ATTACK)
        {
            _attack = val;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            _accuracy = val;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            _critical_defence_ratio = val;
        }
    }

    /// <summary>
    /// Unlike SetFloatStat, a negative HP delta also triggers the hit reaction. For example, -30 on
    /// 100 HP leaves 70, then Damaged(30) sees 70 &gt; 0 and staggers. A positive delta raises
    /// _cur_hp with no clamp to _hp.
    /// </summary>
    public void AddFloatStat(STAT_TYPE stat_type, float val)
    {
        if (stat_type == STAT_TYPE.HP)
        {
            _cur_hp += val;
            if (val < 0) Damaged(-val);
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            _critical_ratio += val;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            _critical_probability += val;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            _avoid += val;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            _defence += val;
        }
        else if (stat_type == STAT_TYPE.ATTACK)
        {
            _attack += val;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            _accuracy += val;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            _critical_defence_ratio += val;
        }
    }

    /// <summary>
    /// Int stats are not stored: this always returns 0, and SetIntStat discards its input.
    /// </summary>
    public int GetIntStat(STAT_TYPE stat_type)
    {
        return 0;
    }

    /// <summary>
    /// For HP this returns the current value, not the maximum; unlisted types give 0.
    /// </summary>
    public float GetFloatStat(STAT_TYPE stat_type)
    {
        if (stat_type == STAT_TYPE.HP)
        {
            return _cur_hp;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            return _critical_ratio;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            return _critical_probability;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            return _avoid;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            return _defence;
        }
        else if (stat_type == STAT_TYPE.ATTACK)
        {
            return _attack;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            return _accuracy;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            return _critical_defence_ratio;
        }
        return 0;
    }
    
    protected HeadUIObj _head_ui_obj_status;
    protected HeadUIObj _head_ui_obj_hp;
    protected HeadUIObj _head_ui_obj_damaged;

    protected Transform _head_tm;
    protected Transform _pelvis_tm;

    protected bool _is_cut_off;
    protected float _cut_off;
    
    //======================================================
    // 외부 개방 함수 
    //======================================================

    public OBJECT_TYPE GetObjectType()
    {
        return Object_type;
    }

    public float GetAttackMultiplyRatio()
    {
        return 0;
    }

    /// <summary>
    /// Subtracts the raw value as given, with no defence or critical math applied here, runs the
    /// shared hit reaction, and always returns true.
    /// </summary>
    public bool SetDamage(float damage)
    {
        _cur_hp -= damage;
        Damaged(damage);
        return true;
    }

    /// <summary>
    /// Set while a red flash is pending, so the next hit cancels the earlier revert and the 0.1 s
    /// flash restarts from the latest hit.
    /// </summary>
    bool _is_damaged_color_to_white;
    /// <summary>
    /// Expects the caller to have already lowered _cur_hp. DoDamaged runs before the colour change
    /// and any state change, on lethal hits too.
    /// </summary>
    private void Damaged(float damage_value)
    {
        if (_is_damaged_color_to_white)
        {
            DelayFunCallScale.Inst.Cancel(Delayed_Back_To_Black);
        }
       
        _is_damaged_color_to_white = true;
        DoDamaged(damage_value);

        SetColor(new Color(1f, 0, 0));
        DelayFunCallScale.Inst.CallBack(Delayed_Back_To_Black, 0.1f);
        
        // HP above zero means a stagger path. Zero or below takes the death path.
        if (_cur_hp > 0)
        {
            // boss
            if (Is_Boss)
            {
                // boss는 콤보가 연결되었을 때만 경직 
                // 콤보 연결 성공했을때만 sbss damaged back 
                if(ComboChainManager.Inst.Is_Combo_Success)
                {
                    ChangeState(MONSTER_STATE.DAMAGED_BACK);
                    MonsterStateDamagedBack state = _cur_state as MonsterStateDamagedBack;
                    if (state != null)
                    {
                        // ATTACK_4 pushes harder: a boss gets 30 instead of 20, other monsters get
                        // 25 instead of 10.
                        if (_damaged_by_hero_attack_enum == HERO_STATE.ATTACK_4)
                        {
                            state.SetPower(30);
                        }
                        else
                        {
                            state.SetPower(20);
                        }
                    }                    
                }
            }
            else
            {
                ChangeState(MONSTER_STATE.DAMAGED_BACK);

                // 밀림 설정 
                MonsterStateDamagedBack state = _cur_state as MonsterStateDamagedBack;
                if (state != null)
                {
                    if (_damaged_by_hero_attack_enum == HERO_STATE.ATTACK_4)
                    {
                        state.SetPower(25);
                    }
                    else
                    {
                        state.SetPower(10);
                    }
                }
            }
            // 데미지 이펙트 
            FxMakerController fx = FxEffectManager.Inst.GetFx("fx_26_dopc_skill_dmg01_mob");
            // With a pelvis bone, the effect plays offset (0,0,-1) from it. Without one, it plays
            // at the world position shifted +1 on z.
            if (_pelvis_tm != null)
            {
                fx.Play(_pelvis_tm, new Vector3(0, 0, - 1));                
            }
            else
            {
                fx.Play(GetPos() + new Vector3(0, 0, 1));
            }

            // Each non-lethal hit schedules its own reset, so the value stays set for at most
            // about one second after the hit that set it.
            DelayFunCallScale.Inst.CallBack(1, default(DelayParam),(_param) =>
            {
                DamagedByHeroAttackEnum = HERO_STATE.NONE;
            }
            );
            
        }
        else
        {
            // The bolts are hidden before the DEAD switch. ChangeState lets DEAD through whatever
            // the HP.
            SetLightningBolt(false);
            ChangeState(MONSTER_STATE.DEAD);
            if (Is_Boss)
            {
                // In BOSS_RAID a boss death ends the game through events. In INFINITE it is
                // reported and the global boss reference cleared. In STAGE it goes to the stage
                // spawn manager.
                if(MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
                {
                    Broadcaster.SendEvent(GAME_EVENT.BOSS_DEAD);
                    Broadcaster.SendEvent(GAME_EVENT.GAME_END);
                }
                else if(MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
                {
                    InfiniteSpawnManager.Inst.MonsterDead(this);
                    MainGame.Inst.Boss_Monster_Ref = null;
                }
                else if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE)
                {
                    MonsterSpawnManager.Inst.MonsterDead(this);
                }
            }
            else
            {
                // Non-boss deaths go to MonsterSpawnManager in STAGE and BOSS_RAID, and to
                // InfiniteSpawnManager in INFINITE. Only non-bosses play this death effect.
                if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
                {
                    MonsterSpawnManager.Inst.MonsterDead(this);
                }
                else if(MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
                {
                    InfiniteSpawnManager.Inst.MonsterDead(this);
                }
                
                FxMakerController fx = FxEffectManager.Inst.GetFx("fx_25_dopc_attack_dmg");
                if (_pelvis_tm != null)
                {
                    fx.Play(_pelvis_tm, new Vector3(0, 0, -1));
                }
                else
                {
                    fx.Play(GetPos() + new Vector3(0, 0, -1));
                }
            }
            
        }
    }

    public void SetInstanceStaus(INSTANCE_STATUS instance_status)
    {
        // INSTANTIATE and SLEEP hide the object and drop the target. ACTIVE shows it, re-enables
        // the bolts, resets cutoff to 0 and refills HP from _hp. Any other status is only recorded
        // before the hook runs.
        _instance_status = instance_status;
        if (instance_status == INSTANCE_STATUS.INSTANTIATE || instance_status == INSTANCE_STATUS.SLEEP)
        {
            _gameobject.SetActive(false);
            TargetTm = null;
        }
        else if (instance_status == INSTANCE_STATUS.ACTIVE)
        {
            _gameobject.SetActive(true);
            SetLightningBolt(true);
            SetCutoff(0);
            _cur_hp = _hp;
            Is_Ever_Attacked = false; 
        }
        DoSetInstanceStaus();        
    }

    public void SetPos(Vector3 pos)
    {
        DoSetPos(pos);
    }

    public void SetColor(Color col)
    {
        // During game over every colour request becomes black, which also suppresses the red hit
        // flash.
        if (StaticClass_InGame.IS_GAME_OVER)
            col = Color.black;

        for (int i = 0; i < _list_material.Count; ++i)
        {
            // The same property name is written on every gathered material, so each renderer under
            // this object changes together.
            _list_material[i].SetColor("_Color", col);
        }
    }

    public void SetCutoff(float cut_off)
    {
        for (int i = 0; i < _list_material.Count; ++i)
        {
            _list_material[i].SetFloat("_Cutoff", cut_off);
        }
    }

    public void SetLightningBolt(bool is_active)
    {
        for (int i = 0; i < _list_lightning_bolt.Count; ++i)
        {
            _list_lightning_bolt[i].gameObject.SetActive(is_active);
        }
    }

    public STATUS_EFFECT_PROPERTY GetCurrentStatusEffect()
    {
        return _cur_status_effect_property;
    }

    public string GetAnimationName(MONSTER_ANIMATION_TYPE animation_type)
    {
        string ani_name = _dic_animation_name[animation_type];
        return ani_name;
    }

    public float GetAniLength(MONSTER_ANIMATION_TYPE animation_type)
    {
        if (!_dic_animation_state.ContainsKey(animation_type))
        {
            // The first call for a type looks up its AnimationState by mapped clip name. Later
            // calls reuse the cached state.
            _dic_animation_state.Add(animation_type, _animation[_dic_animation_name[animation_type]]);
        }
        return _dic_animation_state[animation_type].length;
    }

    public Vector3 GetPos()
    {
        return _transform.position;
    }

    public float GetRadius()
    {
        return _radius;
    }

    public INSTANCE_STATUS GetInstanceStatus()
    {
        return _instance_status;
    }

    public MONSTER_STATE GetMonsterStateEnum()
    {
        return _cur_monster_state_enum;
    }

    //자신에게 적용되어있는 상태이상을 물어보기 위한것
    public bool IsStatusEffect(STATUS_EFFECT_PROPERTY status_effecct_property)
    {
        // 비트연산으로 가지고 있는건지 체크 비교 연산역할임 
        if ((_cur_status_effect_property & status_effecct_property) == status_effecct_property)
        {
            // True only when every queried bit is set. With current A|B, querying A gives true and
            // A|C gives false. A query with no bits set always gives true.
            return true;
        }
        return false;
    }

    public STATUS_EFFECT_PROPERTY GetCurStatusEffect()
    {
        return _cur_status_effect_property;
    }

    // private
    private void Delayed_Back_To_Black(DelayParam obj)
    {
        // Runs 0.1 s after the latest hit. It clears the flag so the next hit has nothing to
        // cancel, then returns to the black baseline that Start sets.
        _is_damaged_color_to_white = false;
        SetColor(new Color(0, 0, 0));
    }

    public MonsterStateBase GetCurState()
    {
        return _cur_state;
    }

    // Monobehaviour 
    public void Init(string obj_id)
    {
        // Object_type keeps its default value until this runs; the subclass hook sees ID and type
        // already set.
        Object_type = OBJECT_TYPE.MONSTER;
        i_stat_common_me = this;
        Obj_ID = obj_id;
        DoInit(obj_id);
    }

    public void ChangeState(MONSTER_STATE monster_state)
    {
        // Once HP is zero or below, every state but DEAD is refused, so a dead monster cannot be
        // staggered back into another state.
        if (monster_state != MONSTER_STATE.DEAD && _cur_hp <= 0)
            return;

        // The enum is updated before the hook, so DoChangeState already sees the new value through
        // GetMonsterStateEnum.
        _cur_monster_state_enum = monster_state;
        DoChangeState(monster_state);
        _debug_monster_state = _cur_monster_state_enum;

        // ATTACK_1, ATTACK_2 and ATTACK_CHAIN keep Is_Ever_Attacked. Any other state clears it, so
        // the next attack sequence starts with it false.
        if (monster_state != MONSTER_STATE.ATTACK_1 && monster_state != MONSTER_STATE.ATTACK_2 &&
            monster_state != MONSTER_STATE.ATTACK_CHAIN)
        {
            Is_Ever_Attacked = false;
        }
    }

    public void ChangeAni(MONSTER_ANIMATION_TYPE animation_type, bool is_force_play = false)
    {
        DoChangeAni(animation_type, is_force_play);
    }
    
    void Awake()
    {
        _gameobject = new WeakReference(gameObject).Target as GameObject;
        _animation = new WeakReference(_gameobject.GetComponent<Animation>()).Target as Animation;
        _transform = new WeakReference(transform).Target as Transform;
        AvoidHash.Clear();
        // DoAwake runs before materials, weapons and bolts are gathered, so a subclass sees those
        // lists empty at this point.
        DoAwake();

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renderers)
        {
            Material[] material = render.materials;
            _list_material.AddRange(material);
        }
        SkinnedMeshRenderer[] skin_mesh_renders = GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skin_mesh_render in skin_mesh_renders)
        {
            Material[] material = skin_mesh_render.materials;
            _list_material.AddRange(material);
        }

        // Colliders on the monster_weapon layer always get a MonsterWeapon tied to this monster.
        // boss_weapon colliders get one only in STAGE mode. Other colliders are left alone.
        Collider[] cols = GetComponentsInChildren<Collider>();
        foreach (Collider col in cols)
        {
            GameObject go = col.gameObject;
            if (go.layer == LayerMask.NameToLayer("monster_weapon"))
            {
                MonsterWeapon monster_weapon = new WeakReference(go.AddComponent<MonsterWeapon>()).Target as MonsterWeapon;
                _list_monster_weapon.Add(monster_weapon);
                monster_weapon.SetMonsterBase(this);
            }
            else if(go.layer == LayerMask.NameToLayer("boss_weapon"))
            {
                if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE)
                {
                    MonsterWeapon monster_weapon = new WeakReference(go.AddComponent<MonsterWeapon>()).Target as MonsterWeapon;
                    _list_monster_weapon.Add(monster_weapon);
                    monster_weapon.SetMonsterBase(this);                    
                }                
            }
        }

        _list_lightning_bolt.AddRange(GetComponentsInChildren<LightningBolt>());
    }
    
    void Start()
    {
        DevCommon.ResetSahder(gameObject);
        // Black is the resting colour that the hit flash returns to.
        SetColor(new Color(0, 0, 0));
        DoStart();
    }

    void OnEnable()
    {
        DoOnEnable();
    }

    void OnDisable()
    {
        DoOnDisable();
    }
    
    void Update()
    {
        DoUpdate();
    }

    /// <summary>
    /// Each hook from here down has an empty base body and is called from one entry point above.
    /// </summary>
    protected virtual void DoInit(string obj_id)
    {
    }

    protected virtual void DoSetInstanceStaus()
    {
    }

    protected virtual void DoSetPos(Vector3 pos)
    {
    }

    protected virtual void DoChangeState(MONSTER_STATE monster_state)
    {

    }

    protected virtual void DoChangeAni(MONSTER_ANIMATION_TYPE animation_type, bool is_force_play)
    {

    }

    protected virtual void DoAwake()
    {

    }

    protected virtual void DoStart()
    {

    }

    protected virtual void DoOnEnable()
    {
    }

    protected virtual void DoOnDisable()
    {
    }
    
    protected virtual void DoUpdate()
    {

    }

    /// <summary>
    /// Receives the positive damage amount after _cur_hp has already been lowered, for both lethal
    /// and non-lethal hits.
    /// </summary>
    protected virtual void DoDamaged(float damage_value)
    {    
    }
}
