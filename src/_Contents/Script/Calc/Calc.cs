using UnityEngine;

public class Calc
{
    public static void Log( bool is_flag, string log_format, params object[] args)
    {
        if( is_flag == false )
        {
            return;
        }
    }

    // 가, 나 어떠한 기준으로 시켜도 무관하다
    public static bool  CheckAttackSuccess(IStatCommon me, IStatCommon you )
    {
        float me_attack = me.GetFloatStat(STAT_TYPE.ATTACK);
        float me_defence = me.GetFloatStat(STAT_TYPE.DEFENCE);
        float me_hp = me.GetFloatStat(STAT_TYPE.HP);
        float me_accuracy = me.GetFloatStat(STAT_TYPE.ACCURACY);
        float me_avoid = me.GetFloatStat(STAT_TYPE.AVOID);
        float me_critical_probability = me.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
        float me_critical_defence_ratio = me.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);
        float me_critical_ratio = me.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);

        float you_attack = you.GetFloatStat(STAT_TYPE.ATTACK);
        float you_defence = you.GetFloatStat(STAT_TYPE.DEFENCE);
        float you_hp = you.GetFloatStat(STAT_TYPE.HP);
        float you_accuracy = you.GetFloatStat(STAT_TYPE.ACCURACY);
        float you_avoid = you.GetFloatStat(STAT_TYPE.AVOID);
        float you_critical_probability = you.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
        float you_critical_defence_ratio = you.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);
        float you_critical_ratio = you.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);

        float random_value = Random.Range(0f, 100f);
        bool is_log = StatGraphData.Inst._is_console_attack_sucess;
        Log(is_log, "Calc #######################################################");
        Log(is_log, "Calc : 공격성공/실패에 대한 판단 : 스테이지 {0}", StaticClass_InGame.STAGE_INDEX + 1);        
        Log(is_log, "Calc : me = {0}, your = {1}", me.GetName(), you.GetName());        
        Log(is_log, "Calc : 공격자 명중 = {0}", me_accuracy);
        Log(is_log, "Calc : 피격자 회피 = {0}", you_avoid);
        Log(is_log, "Calc : random_value = {0}", random_value);

        if ( random_value < me_accuracy - you_avoid )
        {
            Log(is_log, "Calc : 공격성공");
            return true;
        }

        Log(is_log, "Calc : 공격실패");

        return false;
    }

    public static float AttackDamage(IStatCommon me, IStatCommon you, out bool is_critical )
    {
        if( me == null || you == null )
        {
            is_critical = false;
            return 0;
        }

        float me_attack = me.GetFloatStat(STAT_TYPE.ATTACK);
        float me_accuracy = me.GetFloatStat(STAT_TYPE.ACCURACY);
        float me_critical_probability = me.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
        float me_critical_ratio = me.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);
        float me_defence = me.GetFloatStat(STAT_TYPE.DEFENCE);
        float me_hp = me.GetFloatStat(STAT_TYPE.HP);
        float me_avoid = me.GetFloatStat(STAT_TYPE.AVOID);
        float me_critical_defence_ratio = me.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);

        float you_attack = you.GetFloatStat(STAT_TYPE.ATTACK);
        float you_defence = you.GetFloatStat(STAT_TYPE.DEFENCE);
        float you_hp = you.GetFloatStat(STAT_TYPE.HP);
        float you_accuracy = you.GetFloatStat(STAT_TYPE.ACCURACY);
        float you_avoid = you.GetFloatStat(STAT_TYPE.AVOID);
        float you_critical_probability = you.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY);
        float you_critical_defence_ratio = you.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO);
        float you_critical_ratio = you.GetFloatStat(STAT_TYPE.CRITICAL_RATIO);

        if (me.GetCreatureType() == CREATURE_TYPE.HERO)
        {
            me_attack *= me.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE);
            me_accuracy *= me.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE);
            me_critical_probability *= me.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE);
            me_critical_ratio *= me.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE);

            me_defence *= me.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE);
            me_hp *= me.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE);
            me_avoid *= me.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE);
            me_critical_defence_ratio *= me.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE);
        }

        float random_value = Random.Range(0f, 100f);
        bool is_log = StatGraphData.Inst._is_console_attack_damage;
        Log(is_log, "Calc #######################################################");
        Log(is_log, "Calc : 치명타 성공/실패에 대한 판단과 치명타비율 : 스테이지 {0}", StaticClass_InGame.STAGE_INDEX+1);
        Log(is_log, "Calc : me = {0}, your = {1}", me.GetName(), you.GetName());
        Log(is_log, "Calc : 공격자 치명확률 = {0}", me_critical_probability);
        Log(is_log, "Calc : 피격자 치명방어률 = {0}", you_critical_defence_ratio);
        Log(is_log, "Calc : random_value = {0}", random_value);

        float cur_critical_ratio = 0;
        if ( random_value < me_critical_probability - you_critical_defence_ratio )
        {
            Log(is_log, "Calc : 치명타성공");
            cur_critical_ratio = me_critical_ratio;
            is_critical = true;
        }
        else
        {
            Log(is_log, "Calc : 치명타실패");
            cur_critical_ratio = 100f;
            is_critical = false;
        }

        float damage_value = 0;

        if (is_critical)
        {
            damage_value = me_attack + ((me_attack * cur_critical_ratio) * 0.01f) - ((me_attack * you_defence) * 0.01f);
        }
        else
        {
            damage_value = me_attack - ((me_attack * you_defence) * 0.01f);
        }

        Log( is_log, "Calc : me_attack = {0}", me_attack );
        Log(is_log, "Calc : cur_critical_ratio = {0}", cur_critical_ratio);
        Log(is_log, "Calc : you_defence_ratio = {0}", you_defence);
        Log(is_log, "Calc : damage_value = {0}", damage_value);

        return damage_value;
   }

    public static float GetStageClearExp()
    {
        float exp_value = EtcGraphData.Inst.GetExpForStageclear(StaticClass_InGame.STAGE_INDEX);
        if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
        {
            exp_value = (int)(exp_value * MainGame.Inst.HeroMain.GetFloatStat(STAT_TYPE.EXP_RATE));
        }
        return exp_value;
    }

    public static float GetHeroStatValue(STAT_TYPE stat_type, HeroStat cur_hero_stat)
    {
        int point = 0;
        if (stat_type == STAT_TYPE.ATTACK)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.attack_stat_point;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.accuracy_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.critical_probability_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.critical_ratio_stat_point;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.defence_stat_point;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.avoid_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.critical_defence_ratio_point;
        }
        else if (stat_type == STAT_TYPE.HP)
        {
            point = cur_hero_stat.level_index + cur_hero_stat.hp_stat_point;
        }

        float ret_value = 0;

        //그래프를 타게 하였지만, 퍼센트 백분율은 소숫점으로 들어가게 되었기 때문에 처리해준다...
        if (stat_type == STAT_TYPE.CRITICAL_RATIO || stat_type == STAT_TYPE.DEFENCE || stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.AVOID)
        {
            ret_value = StatGraphData.Inst.GetGraphValue(cur_hero_stat.key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE);
        }
        else
        {
            ret_value = Mathf.RoundToInt(StatGraphData.Inst.GetGraphValue(cur_hero_stat.key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE));
        }

        return ret_value;
    }

    public static float GetHeroStatValueOnlyLevel(STAT_TYPE stat_type, HeroStat cur_hero_stat)
    {
        int point = 0;
        if (stat_type == STAT_TYPE.ATTACK)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            point = cur_hero_stat.level_index;
        }
        else if (stat_type == STAT_TYPE.HP)
        {
            point = cur_hero_stat.level_index;
        }

        float ret_value = 0;

        //그래프를 타게 하였지만, 퍼센트 백분율은 소숫점으로 들어가게 되었기 때문에 처리해준다...
        if (stat_type == STAT_TYPE.CRITICAL_RATIO || stat_type == STAT_TYPE.DEFENCE || stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.AVOID)
        {
            ret_value = StatGraphData.Inst.GetGraphValue(cur_hero_stat.key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE);
        }
        else
        {
            ret_value = Mathf.RoundToInt(StatGraphData.Inst.GetGraphValue(cur_hero_stat.key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE));
        }

        return ret_value;
    }
    
    public static float GetHeroEquipStatValue(STAT_TYPE stat_type, HeroStat cur_hero_stat)
    {
        HERO_TYPE hero_type = SavedData.Inst._user_stat.selected_hero_type;
        int point = 0;
        if (stat_type == STAT_TYPE.ATTACK || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            point = cur_hero_stat.weapon_stat_point;
        }
        else
        {
            point = cur_hero_stat.armor_stat_point;
        }

        float ret_value = 0;
        if (stat_type == STAT_TYPE.CRITICAL_RATIO || stat_type == STAT_TYPE.DEFENCE || stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.AVOID)
        {
            ret_value = StatGraphData.Inst.GetEquipGraphValue(stat_type, point, hero_type);
        }
        else
        {
            ret_value = Mathf.RoundToInt(StatGraphData.Inst.GetEquipGraphValue(stat_type, point, hero_type));
        }

        return ret_value;
    }

    public static float GetPVPHeroStatValue(STAT_TYPE stat_type, HERO_TYPE hero_type, net_common.ST_Hero_Info hero_info)
    {
        int point = 0;
        if (stat_type == STAT_TYPE.ATTACK)
        {
            point = hero_info.level_index + hero_info.attack_stat_point;
        }
        else if (stat_type == STAT_TYPE.ACCURACY)
        {
            point = hero_info.level_index + hero_info.accuracy_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
        {
            point = hero_info.level_index + hero_info.critical_probability_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            point = hero_info.level_index + hero_info.critical_ratio_stat_point;
        }
        else if (stat_type == STAT_TYPE.DEFENCE)
        {
            point = hero_info.level_index + hero_info.defence_stat_point;
        }
        else if (stat_type == STAT_TYPE.AVOID)
        {
            point = hero_info.level_index + hero_info.avoid_stat_point;
        }
        else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
        {
            point = hero_info.level_index + hero_info.critical_defence_ratio_point;
        }
        else if (stat_type == STAT_TYPE.HP)
        {
            point = hero_info.level_index + hero_info.hp_stat_point;
        }

        string key = string.Empty;
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            key = "pc_m_1_ab";
        }
        else
        {
            key = "pc_f_1_ab";
        }

        float ret_value = 0;
        if (stat_type == STAT_TYPE.CRITICAL_RATIO || stat_type == STAT_TYPE.DEFENCE || stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.AVOID)
        {
            ret_value = StatGraphData.Inst.GetGraphValue(key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE);
        }
        else
        {
            ret_value = Mathf.RoundToInt(StatGraphData.Inst.GetGraphValue(key, stat_type, point, CREATURE_TYPE.HERO, ATTDEF_TYPE.NONE));
        }

        return ret_value;
    }

    public static float GetPVPHeroEquipStatValue(STAT_TYPE stat_type, HERO_TYPE hero_type, net_common.ST_Hero_Info hero_info)
    {
        int point = 0;
        if (stat_type == STAT_TYPE.ATTACK || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.CRITICAL_RATIO)
        {
            point = hero_info.weapon_stat_point;
        }
        else
        {
            point = hero_info.armor_stat_point;
        }

        float ret_value = 0;
        if (stat_type == STAT_TYPE.CRITICAL_RATIO || stat_type == STAT_TYPE.DEFENCE || stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO || stat_type == STAT_TYPE.ACCURACY || stat_type == STAT_TYPE.CRITICAL_PROBABILITY || stat_type == STAT_TYPE.AVOID)
        {
            ret_value = StatGraphData.Inst.GetEquipGraphValue(stat_type, point, hero_type);
        }
        else
        {
            ret_value = Mathf.RoundToInt(StatGraphData.Inst.GetEquipGraphValue(stat_type, point, hero_type));
        }

        return ret_value;
    }

}
