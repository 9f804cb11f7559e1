using UnityEngine;

public class AutoMove : AutoBase
{
    private bool[] _skill_use_flag_arr = new bool[5];

    public AutoMove() : base()
    {
    }

    protected override void DoInit()
    {
        if (MainGame.Inst.Game_Mode == GAME_MODE.PVP)
        {
            for (int i = 0; i < _skill_use_flag_arr.Length; ++i)
            {
                _skill_use_flag_arr[i] = false;
            }
        }
        else
        {
            HeroStat selected_hero_stat = SavedData.Inst.GetCurSelectedHeroStat();
            Scriptable_HeroSkill hero_skill = MainGame.Inst.GetScriptableObject("hero_skill") as Scriptable_HeroSkill;
            Scriptable_HeroSkill_Element hero_skill_element = null;
            int cnt = 0;

            for (int i = 0; i < _skill_use_flag_arr.Length; ++i)
            {
                if (i == 0)
                {
                    hero_skill_element = hero_skill.GetElement(selected_hero_stat.hero_skill_1);
                }

                if (i == 1)
                {
                    hero_skill_element = hero_skill.GetElement(selected_hero_stat.hero_skill_2);
                }

                if (i == 2)
                {
                    hero_skill_element = hero_skill.GetElement(selected_hero_stat.hero_skill_3);
                }

                if (i == 3)
                {
                    hero_skill_element = hero_skill.GetElement(selected_hero_stat.hero_skill_4);
                }

                if (i == 4)
                {
                    _skill_use_flag_arr[i] = false;
                    continue;
                }

                cnt = SavedData.Inst.GetInvenItemCount(hero_skill_element.elemental_type);

                if (cnt >= hero_skill_element.elemental_cost)
                {
                    _skill_use_flag_arr[i] = false;
                }
                else
                {
                    _skill_use_flag_arr[i] = true;
                }
            }
        }
    }

    protected override void DoEnter()
    {
        _ihero_auto.Auto_ChangeMoveState();
    }

    protected override void DoProcess()
    {
        if (_ihero_auto == null) return;
        if (_ihero_auto.GetAutoTargetTm() == null)
        {
            _ihero_auto.Auto_MoveCenter();
            return;
        }



        if (_ihero_auto.GetHeroState() == HERO_STATE.HIT)
        {
            return;
        }

        IStatCommon target_stat_com = _ihero_auto.GetAutoTargetTm().GetComponent<IStatCommon>();
        float hp = target_stat_com.GetFloatStat(STAT_TYPE.HP);
        if (hp <= 0)
        {
            _parent_auto_controller.ChangeState(AUTO_TYPE.IDLE);
            return;
        }

        float dis = Mathf.Abs(_ihero_auto.GetAutoTargetTm().position.x - _transform.position.x);
        if (_ihero_auto.GetAutoTargetTm().position.x > _transform.position.x)
        {
            _ihero_auto.Auto_MoveRight();
        }
        else if (_ihero_auto.GetAutoTargetTm().position.x < _transform.position.x)
        {
            _ihero_auto.Auto_MoveLeft();
        }

        if (dis < 2.0f)
        {
            _parent_auto_controller.ChangeState(AUTO_TYPE.ATTACK);
        }
    }

    private bool IsSkillPossible()
    {
        for (int i = 0; i < _skill_use_flag_arr.Length; ++i)
        {
            if (_skill_use_flag_arr[i] == false)
            {
                return true;
            }
        }

        return false;
    }

    protected override void DoExit()
    {

    }

    protected override void DoOnScripttDisable()
    {

    }
}
