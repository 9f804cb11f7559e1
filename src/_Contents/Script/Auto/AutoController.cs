using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class AutoController : INoBehaviour
{
    public AUTO_TYPE debug_auto_state_enum;

    protected IHeroAuto _ihero_auto;

    [SerializeField]
    protected Transform _target_tm;

    protected AutoBase _cur_state;

    protected bool _is_setting;

    protected AutoMove _auto_move = new AutoMove();
    protected AutoAttack _auto_attack = new AutoAttack();
    protected AutoIdle _auto_idle = new AutoIdle();
    protected AutoSkill _auto_skill = new AutoSkill();

    protected List<AutoBase> _list_auto_state = new List<AutoBase>();
    protected Dictionary<AUTO_TYPE, AutoBase> _dic_auto_state = new Dictionary<AUTO_TYPE, AutoBase>();

    public AutoController()
    {
    }

    public void Init(IHeroAuto ihero_auto)
    {
        _is_setting = true;
        _ihero_auto = ihero_auto;

        SetState(AUTO_TYPE.MOVE, _auto_move);
        SetState(AUTO_TYPE.ATTACK, _auto_attack);
        SetState(AUTO_TYPE.IDLE, _auto_idle);
        SetState(AUTO_TYPE.SKILL, _auto_skill);

        for (int i = 0; i < _list_auto_state.Count; ++i)
        {
            _list_auto_state[i].Init(_ihero_auto, this);
        }

        ChangeState(AUTO_TYPE.MOVE);
    }

    public bool IsSetting()
    {
        return _is_setting;
    }

    public void SetTargetTm(Transform target_tm)
    {
        _target_tm = target_tm;
    }

    private void SetState(AUTO_TYPE auto_type, AutoBase state)
    {
        _list_auto_state.Add(state);
        _dic_auto_state.Add(auto_type, state);
    }

    public AutoBase GetState(AUTO_TYPE auto_type)
    {
        return _dic_auto_state[auto_type];
    }

    public void ChangeState(AUTO_TYPE auto_type)
    {
        if (_cur_state != null)
            _cur_state.Exit();

        _cur_state = _dic_auto_state[auto_type];
        _cur_state.Enter();
        debug_auto_state_enum = auto_type;
    }

    public Transform GetTargetTm()
    {
        return _target_tm;
    }

    public void Update()
    {
        if (_cur_state != null)
            _cur_state.Process();
    }

    public void ChageMoveState()
    {
        ChangeState(AUTO_TYPE.MOVE);
    }

    public void OnAniend(HERO_STATE hero_state, HERO_ANIMATION_TYPE hero_animation_type)
    {
        if (hero_state == HERO_STATE.ATTACK_1 || hero_state == HERO_STATE.ATTACK_2 || hero_state == HERO_STATE.ATTACK_3 || hero_state == HERO_STATE.ATTACK_4
            || hero_state == HERO_STATE.SKILL_1 || hero_state == HERO_STATE.SKILL_2 || hero_state == HERO_STATE.SKILL_3 || hero_state == HERO_STATE.SKILL_4 || hero_state == HERO_STATE.SKILL_5
            || hero_state == HERO_STATE.HIT || hero_state == HERO_STATE.STUN || hero_state == HERO_STATE.DAMAGED_BACK)
        {
            ChageMoveState();
        }
    }

    public void OnScriptDisable()
    {
        for (int i = 0; i < _list_auto_state.Count;++i)
        {
            _list_auto_state[i].OnScriptDisable();
        }
    }
}
