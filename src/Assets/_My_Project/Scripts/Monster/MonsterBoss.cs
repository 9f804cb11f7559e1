/*
 * Sets up and runs a boss-type monster on top of MonsterNormal, driven by one boss data entry
 * found by _obj_id. initialize reads that entry and does the setup: it sets eight combat stats
 * from a stat graph at the current stage index, optionally registers the monster as the active
 * boss, attaches head UI objects, maps animation types to clip names, and registers sixteen state
 * objects before entering READY. DoOnEnable reruns that setup once a current state exists,
 * DoUpdate keeps the nickname label in step with the status UI, and DoOnDisable notifies every
 * registered state.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterBoss : MonsterNormal
{
    public MONSTER_STATE Pre_Attack_State { get; set; }
    public bool Is_Boss_Skill { get; set; }

    protected MonsterStatePatrolBoss _state_patrol_boss = new MonsterStatePatrolBoss();
    protected MonsterStateDeadBoss _state_deade_boss = new MonsterStateDeadBoss();
    protected MonsterStateDamagedBackBoss _state_damaged_back_boss = new MonsterStateDamagedBackBoss();
    protected MonsterStateDamagedBoss _state_damaged_boss = new MonsterStateDamagedBoss();
    /// <summary>
    /// The three attack states are separate instances because addState calls SetEnum on each one; a
    /// single shared instance would keep only the last enum and animation given to it, while the
    /// dictionary mapped three keys to it.
    /// </summary>
    protected MonsterStateAttackBoss _state_attack_1_boss = new MonsterStateAttackBoss();
    protected MonsterStateAttackBoss _state_attack_2_boss = new MonsterStateAttackBoss();
    protected MonsterStateAttackBoss _state_attack_3_boss = new MonsterStateAttackBoss();
    protected MonsterStateStunBoss _state_stun_boss = new MonsterStateStunBoss();
    protected MonsterStateHitBoss _state_hit_boss = new MonsterStateHitBoss();
    protected MonsterStateStandBoss _state_stand_boss = new MonsterStateStandBoss();
    protected MonsterStateReadyBoss _state_ready_boss = new MonsterStateReadyBoss();
    /// <summary>
    /// One MonsterStateSkill instance per skill slot, for the same reason as the attack states,
    /// registered as SKILL_1 to SKILL_5.
    /// </summary>
    private MonsterStateSkill _state_skill_1 = new MonsterStateSkill();
    private MonsterStateSkill _state_skill_2 = new MonsterStateSkill();
    private MonsterStateSkill _state_skill_3 = new MonsterStateSkill();
    private MonsterStateSkill _state_skill_4 = new MonsterStateSkill();
    private MonsterStateSkill _state_skill_5 = new MonsterStateSkill();

    /// <summary>
    /// _obj_id must be assigned before initialize runs, because initialize looks up the boss data
    /// entry by this id. The eight status effects are appended to _list_status_effect after that
    /// setup, in the order shown.
    /// </summary>
    protected override void DoInit(string obj_id)
    {
        _obj_id = obj_id;

        initialize();
        _head_tm = DevCommon.GetHeadTransform(_transform);
        _pelvis_tm = DevCommon.GetPelvisTransform(_transform);

        _list_status_effect.Add(_status_effect_damage);
        _list_status_effect.Add(_status_effect_poison);
        _list_status_effect.Add(_status_effect_stun);
        _list_status_effect.Add(_status_effect_stiff);
        _list_status_effect.Add(_status_effect_silence);
        _list_status_effect.Add(_status_effect_hold);
        _list_status_effect.Add(_status_effect_slow);
        _list_status_effect.Add(_status_effect_knockback);
    }

    protected override void DoSetInstanceStaus()
    {
        base.DoSetInstanceStaus();
    }

    void initialize()
    {
        // In INFINITE mode the shared stage index is overwritten with infinite_index * 14, so
        // infinite_index 3 gives stage 42; the stat lookups below read this value.
        int infinite_index = SavedData.Inst._user_stat.infinite_index;
        if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
        {
            StaticClass_InGame.STAGE_INDEX = infinite_index * 14;
        }

        Scriptable_Boss scriptable_boss = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
        // The entry is dereferenced without a null check from here on, so _obj_id must name an
        // existing boss entry.
        Scriptable_Boss_Element element = scriptable_boss.GetElement(_obj_id);
        _scriptable_boss_element = element;

        int stage_index = StaticClass_InGame.STAGE_INDEX;
        // Each stat comes from the entry's stat_graph_key, sampled at stage_index as a monster
        // stat with ATTDEF_TYPE.NONE.
        i_stat_common_me.SetFloatStat(STAT_TYPE.HP, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.HP, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        // _hp is read back right after HP is set, so the monster starts at the full graph HP for
        // this stage.
        _hp = i_stat_common_me.GetFloatStat(STAT_TYPE.HP);
        i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_RATIO, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_RATIO, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_PROBABILITY, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.AVOID, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.AVOID, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.DEFENCE, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.DEFENCE, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.ATTACK, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.ATTACK, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.ACCURACY, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.ACCURACY, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);
        i_stat_common_me.SetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO, StatGraphData.Inst.GetGraphValue(element.stat_graph_key, STAT_TYPE.CRITICAL_DEFENCE_RATIO, stage_index, CREATURE_TYPE.MONSTER, ATTDEF_TYPE.NONE), false);

        float hp = i_stat_common_me.GetFloatStat(STAT_TYPE.HP);
        float critical_ratio = i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);
        float critical_probability = i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
        float avoid = i_stat_common_me.GetFloatStat(STAT_TYPE.AVOID);
        float defence = i_stat_common_me.GetFloatStat(STAT_TYPE.DEFENCE);
        float attack = i_stat_common_me.GetFloatStat(STAT_TYPE.ATTACK);
        float accuracy = i_stat_common_me.GetFloatStat(STAT_TYPE.ACCURACY);
        float critical_defence_patio = i_stat_common_me.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);

        // Only entries flagged is_boss register this object with ComboChainManager, which is then
        // started with Play, and with MainGame as the current boss.
        Is_Boss = element.is_boss;
        if(Is_Boss)
        {
            ComboChainManager.Inst.Boss_Monster_Ref = this;
            ComboChainManager.Inst.Play();
            MainGame.Inst.Boss_Monster_Ref = this;
        }

        // The status UI is anchored to the head transform; the hp and damage UIs use the root
        // transform, with vertical offsets of 1, -0.3 and 2.
        _head_ui_obj_status = HeadUI.Inst.GetAvailable(DevCommon.GetHeadTransform(_transform), HeadUI_Type.status);
        _head_ui_obj_status.HeadUI_Offset = 1;
        _head_ui_obj_hp = HeadUI.Inst.GetAvailable(_transform, HeadUI_Type.hp);
        if (_head_ui_obj_hp != null) _head_ui_obj_hp.HeadUI_Offset = -0.3f;
        _head_ui_obj_damaged = HeadUI.Inst.GetAvailable(_transform, HeadUI_Type.damage);
        _head_ui_obj_damaged.HeadUI_Offset = 2;
        // The damage UI starts with its gauge hidden.
        _head_ui_obj_damaged.SetGaugeActive(false);
        if (_head_ui_obj_status != null && !string.IsNullOrEmpty(element.nick_name))
        {
            _head_ui_obj_status.SetText(HelperClass.GetText(element.nick_name), HeadUI_Type.nickname);
        }

        // Dictionary.Add throws on a duplicate key, and initialize can run again from DoOnEnable,
        // so the map is cleared before it is refilled.
        _dic_animation_name.Clear();
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_1, element.ani_idle_1);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.IDLE_2, element.ani_idle_2);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.HIT, element.ani_hit);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.WALK, element.ani_walk);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.ATTACK_1, element.ani_attack_1);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.ATTACK_2, element.ani_attack_2);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.ATTACK_3, element.ani_attack_3);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.DEAD, element.ani_dead);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.STUN, element.ani_stun);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.SKILL_1, element.ani_skill_1);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.SKILL_2, element.ani_skill_2);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.SKILL_3, element.ani_skill_3);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.SKILL_4, element.ani_skill_4);
        _dic_animation_name.Add(MONSTER_ANIMATION_TYPE.SKILL_5, element.ani_skill_5);

        // Both collections are cleared for the same reason: a rerun would otherwise add every
        // state twice to the list and throw in the dictionary.
        _list_monster_state.Clear();
        _dic_monster_state.Clear();

        // MOVE uses the patrol state. Three states share the HIT clip and two share IDLE_1, so a
        // clip name can appear under more than one state.
        addState(MONSTER_STATE.MOVE, MONSTER_ANIMATION_TYPE.WALK, _state_patrol_boss);
        addState(MONSTER_STATE.DEAD, MONSTER_ANIMATION_TYPE.DEAD, _state_deade_boss);
        addState(MONSTER_STATE.DAMAGED_BACK, MONSTER_ANIMATION_TYPE.HIT, _state_damaged_back_boss);
        addState(MONSTER_STATE.DAMAGED, MONSTER_ANIMATION_TYPE.HIT, _state_damaged_boss);
        addState(MONSTER_STATE.ATTACK_1, MONSTER_ANIMATION_TYPE.ATTACK_1, _state_attack_1_boss);
        addState(MONSTER_STATE.ATTACK_2, MONSTER_ANIMATION_TYPE.ATTACK_2, _state_attack_2_boss);
        addState(MONSTER_STATE.ATTACK_3, MONSTER_ANIMATION_TYPE.ATTACK_3, _state_attack_3_boss);
        addState(MONSTER_STATE.STUN, MONSTER_ANIMATION_TYPE.STUN, _state_stun_boss);
        addState(MONSTER_STATE.HIT, MONSTER_ANIMATION_TYPE.HIT, _state_hit_boss);
        addState(MONSTER_STATE.STAND, MONSTER_ANIMATION_TYPE.IDLE_1, _state_stand_boss);
        addState(MONSTER_STATE.READY, MONSTER_ANIMATION_TYPE.IDLE_1, _state_ready_boss);
        addState(MONSTER_STATE.SKILL_1, MONSTER_ANIMATION_TYPE.SKILL_1, _state_skill_1);
        addState(MONSTER_STATE.SKILL_2, MONSTER_ANIMATION_TYPE.SKILL_2, _state_skill_2);
        addState(MONSTER_STATE.SKILL_3, MONSTER_ANIMATION_TYPE.SKILL_3, _state_skill_3);
        addState(MONSTER_STATE.SKILL_4, MONSTER_ANIMATION_TYPE.SKILL_4, _state_skill_4);
        addState(MONSTER_STATE.SKILL_5, MONSTER_ANIMATION_TYPE.SKILL_5, _state_skill_5);

        // The hero's transform becomes the target that the states can chase or attack.
        if (MainGame.Inst != null) TargetTm = MainGame.Inst.HeroMain.TransformRef;

        // Init runs only after all sixteen states are registered, in registration order, and each
        // state gets this GameObject and the boss id.
        for (int i = 0; i < _list_monster_state.Count; ++i)
        {
            _list_monster_state[i].Init(gameObject, _obj_id);
        }

        // READY is the first state after setup, both on first init and on each rerun.
        ChangeState(MONSTER_STATE.READY);
    }

    protected override void DoSetPos(Vector3 pos)
    {
        base.DoSetPos(pos);
    }

    /// <summary>
    /// Gives the state its enum and default animation, then registers it twice: the list sets the
    /// order for Init and OnScriptDisable, and the dictionary gives lookup by enum. Registering the
    /// same enum twice throws ArgumentException.
    /// </summary>
    void addState(MONSTER_STATE monster_state_enum, MONSTER_ANIMATION_TYPE default_animation_type, MonsterStateBase state)
    {
        state.SetEnum(monster_state_enum, default_animation_type);
        _list_monster_state.Add(state);
        _dic_monster_state.Add(monster_state_enum, state);
    }

    protected override void DoAwake()
    {
        base.DoAwake();
    }

    protected override void DoStart()
    {
        base.DoStart();
    }

    /// <summary>
    /// A non-null _cur_state shows that setup has already run, so re-enabling a pooled boss
    /// rebuilds its stats, UI and states; on the first enable this step is skipped.
    /// </summary>
    protected override void DoOnEnable()
    {
        if (_cur_state != null)
        {
            initialize();
        }

        // The nickname is applied again on each enable, but only when the entry exists and has a
        // nickname.
        Scriptable_Boss scriptable_boss = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
        Scriptable_Boss_Element element = scriptable_boss.GetElement(_obj_id);
        if (element != null && !string.IsNullOrEmpty(element.nick_name))
        {
            _head_ui_obj_status.SetText(HelperClass.GetText(element.nick_name), HeadUI_Type.nickname);
        }
    }

    /// <summary>
    /// The boss entry is fetched again every frame. The nickname label is hidden while the status
    /// UI is not in use and shown while it is in use and a nickname exists. Visibility is only
    /// changed when it differs from the wanted value.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();
        Scriptable_Boss scriptable_boss = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
        Scriptable_Boss_Element element = scriptable_boss.GetElement(_obj_id);
        if (element != null)
        {

            if (!_head_ui_obj_status.IsUsing())
            {
                if (_head_ui_obj_status.IsLabelVisible())
                {
                    _head_ui_obj_status.SetLabelVisible(false);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(element.nick_name) && !_head_ui_obj_status.IsLabelVisible())
                {
                    _head_ui_obj_status.SetLabelVisible(true);
                }
            }
        }
    }


    protected override void DoChangeState(MONSTER_STATE monster_state)
    {
        base.DoChangeState(monster_state);
    }

    protected override void DoChangeAni(MONSTER_ANIMATION_TYPE animation_type, bool is_force_play)
    {
        base.DoChangeAni(animation_type, is_force_play);
    }

    protected override void DoDamaged(float damage_value)
    {
        base.DoDamaged(damage_value);
    }

    /// <summary>
    /// Each registered state is told the script is disabling, in the order the states were added.
    /// </summary>
    protected override void DoOnDisable()
    {
        for (int i = 0; i < _list_monster_state.Count; ++i)
        {
            _list_monster_state[i].OnScriptDisable();
        }
    }
}
