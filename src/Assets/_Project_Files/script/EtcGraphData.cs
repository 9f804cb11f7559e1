/*
 * Turns an integer such as a level, stage index, stat point count or enhancement value into a
 * tuning number by sampling the curve of one EtcGraphBase entry held by a single scene component.
 * Awake publishes the component through the static Inst so other code can reach the public
 * getters. Each getter picks one graph field, by hero type and for stats also by stat type, and
 * passes it with the input to getGraphValue. getGraphValue maps the input onto curve time, then
 * either clamps it to one period or repeats the curve period after period, and finally scales the
 * sample and adds a base offset. GetSpiritForStatUp reads the current points from SavedData.Inst,
 * so that object must exist before it is called.
 */
using UnityEngine;

/// <summary>
/// Graph entry for the fighter weapon cost; like the three entries below, its title only labels the
/// entry in the editor, and getGraphValue never reads it.
/// </summary>
[System.Serializable]
public class Fighter_Spirit_Weapon_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 무기 강화시 필요 스피릿";

}

[System.Serializable]
public class Fighter_Spirit_Armor_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "파이터 방어구 강화시 필요 스피릿";
}


[System.Serializable]
public class Assassin_Spirit_Weapon_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 무기 강화시 필요 스피릿";

}

[System.Serializable]
public class Assassin_Spirit_Armor_GraphElement : EtcGraphBase
{
    [ShowOnlyAttribute]
    public string title = "어쎄신 방어구 강화시 필요 스피릿";
}


public class EtcGraphData : MonoBehaviour 
{
    /// <summary>
    /// Curve entries assigned on the component; every getter below reads exactly one of them and
    /// never changes it.
    /// </summary>
    public SpiritGraphElement             sprit;
    public LevelExpGraphElement           level_exp;
    public StageExpGraphElement           stage_exp;
    public LevelUpStatEnchantCountGraphElement    levelup_stat_enchant_count;

    /// <summary>
    /// Per-stat cost curves, one for each of the eight STAT_TYPE cases per hero; both stat getters
    /// share this same table.
    /// </summary>
    public Fighter_Spirit_Attack_GraphElement    fighter_spirit_attack_graphelement;
    public Fighter_Spirit_Defence_GraphElement    fighter_spirit_defence_graphelement;
    public Fighter_Spirit_HP_GraphElement    fighter_spirit_hp_graphelement;
    public Fighter_Spirit_Accuracy_GraphElement    fighter_spirit_accuracy_graphelement;
    public Fighter_Spirit_Avoid_GraphElement    fighter_spirit_avoid_graphelement;
    public Fighter_Spirit_CriticalProbability_GraphElement    fighter_spirit_criticalprobability_graphelement;
    public Fighter_Spirit_CriticalDefence_GraphElement    fighter_spirit_criticaldefence_graphelement;
    public Fighter_Spirit_CriticalRatio_GraphElement    fighter_spirit_criticalratio_graphelement;
    public Assassin_Spirit_Attack_GraphElement    assassin_spirit_attack_graphelement;
    public Assassin_Spirit_Defence_GraphElement    assassin_spirit_defence_graphelement;
    public Assassin_Spirit_HP_GraphElement    assassin_spirit_hp_graphelement;
    public Assassin_Spirit_Accuracy_GraphElement    assassin_spirit_accuracy_graphelement;
    public Assassin_Spirit_Avoid_GraphElement    assassin_spirit_avoid_graphelement;
    public Assassin_Spirit_CriticalProbability_GraphElement    assassin_spirit_criticalprobability_graphelement;
    public Assassin_Spirit_CriticalDefence_GraphElement    assassin_spirit_criticaldefence_graphelement;
    public Assassin_Spirit_CriticalRatio_GraphElement    assassin_spirit_criticalratio_graphelement;

    /// <summary>
    /// Enhancement cost curves used only by GetSpiritForWeapon and GetSpiritForArmor.
    /// </summary>
    public Fighter_Spirit_Weapon_GraphElement    fighter_spirit_weapon_graphelement;
    public Fighter_Spirit_Armor_GraphElement    fighter_spirit_armor_graphelement;
    public Assassin_Spirit_Weapon_GraphElement    assassin_spirit_weapon_graphelement;
    public Assassin_Spirit_Armor_GraphElement    assassin_spirit_armor_graphelement;

    /// <summary>
    /// Set in Awake and cleared on quit; if more than one EtcGraphData awakes, the one that awakes
    /// last is the one left here.
    /// </summary>
    public static EtcGraphData    Inst;

    void Awake()
    {
        Inst = this;
    }

    void OnApplicationQuit()
    {
        Inst = null;
    }

    void Start()
    {
    }

    //  무기 강화시 필요한 스피릿수치 계산 
    public int GetSpiritForWeapon(HERO_TYPE hero_type , int input_value)
    {
        // Only FIGHTER and ASSASSIN have curves, so any other hero type falls through to 0. The
        // int cast truncates toward zero, so a sampled 12.9 becomes 12.
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            return (int)getGraphValue(input_value, fighter_spirit_weapon_graphelement);
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            return (int)getGraphValue(input_value, assassin_spirit_weapon_graphelement);
        }

        return 0;
    }

    //  방어구 강화시 필요한 스피릿수치 계산 
    public int GetSpiritForArmor(HERO_TYPE hero_type , int input_value)
    {
        // Same dispatch as GetSpiritForWeapon, but it reads the armor curves.
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            return (int)getGraphValue(input_value, fighter_spirit_armor_graphelement);
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            return (int)getGraphValue(input_value, assassin_spirit_armor_graphelement);
        }

        return 0;
    }

    // 현재 설정된 스텟에 도달하기 위해 필요한 스피릿수치 계산
    public int GetSpiritForStatUp(HERO_TYPE hero_type, STAT_TYPE stat_type)
    {
        // Stays 0 when the hero type or stat type matches no case, so the method returns 0 then.
        float value = 0f;

        // Fighter points come from _hero_stat_1 and assassin points from _hero_stat_2; the cost is
        // looked up at the point count currently saved.
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            switch (stat_type)
            {
                case STAT_TYPE.ATTACK:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.attack_stat_point, fighter_spirit_attack_graphelement);
                    break;
                case STAT_TYPE.DEFENCE:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.defence_stat_point, fighter_spirit_defence_graphelement);
                    break;
                case STAT_TYPE.HP:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.hp_stat_point, fighter_spirit_hp_graphelement);
                    break;
                case STAT_TYPE.ACCURACY:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.accuracy_stat_point, fighter_spirit_accuracy_graphelement);
                    break;
                case STAT_TYPE.AVOID:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.avoid_stat_point, fighter_spirit_avoid_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_PROBABILITY:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.critical_probability_stat_point, fighter_spirit_criticalprobability_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.critical_defence_ratio_point, fighter_spirit_criticaldefence_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_RATIO:
                    value = getGraphValue(SavedData.Inst._hero_stat_1.critical_ratio_stat_point, fighter_spirit_criticalratio_graphelement);
                    break;
            }
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            switch (stat_type)
            {
                case STAT_TYPE.ATTACK:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.attack_stat_point, assassin_spirit_attack_graphelement);
                    break;
                case STAT_TYPE.DEFENCE:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.defence_stat_point, assassin_spirit_defence_graphelement);
                    break;
                case STAT_TYPE.HP:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.hp_stat_point, assassin_spirit_hp_graphelement);
                    break;
                case STAT_TYPE.ACCURACY:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.accuracy_stat_point, assassin_spirit_accuracy_graphelement);
                    break;
                case STAT_TYPE.AVOID:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.avoid_stat_point, assassin_spirit_avoid_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_PROBABILITY:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.critical_probability_stat_point, assassin_spirit_criticalprobability_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.critical_defence_ratio_point, assassin_spirit_criticaldefence_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_RATIO:
                    value = getGraphValue(SavedData.Inst._hero_stat_2.critical_ratio_stat_point, assassin_spirit_criticalratio_graphelement);
                    break;
            }
        }
        return (int)value;
    }
    
    // input값으로  필요 스피릿값 계산 
    
    public int GetSpiritForStatUpByInput(HERO_TYPE hero_type, STAT_TYPE stat_type , int input_value)
    {
        // Same table as GetSpiritForStatUp, but with a point count supplied by the caller, so
        // SavedData is not read.
        float value = 0f;

        if (hero_type == HERO_TYPE.FIGHTER)
        {
            switch (stat_type)
            {
                case STAT_TYPE.ATTACK:
                    value = getGraphValue(input_value, fighter_spirit_attack_graphelement);
                    break;
                case STAT_TYPE.DEFENCE:
                    value = getGraphValue(input_value, fighter_spirit_defence_graphelement);
                    break;
                case STAT_TYPE.HP:
                    value = getGraphValue(input_value, fighter_spirit_hp_graphelement);
                    break;
                case STAT_TYPE.ACCURACY:
                    value = getGraphValue(input_value, fighter_spirit_accuracy_graphelement);
                    break;
                case STAT_TYPE.AVOID:
                    value = getGraphValue(input_value, fighter_spirit_avoid_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_PROBABILITY:
                    value = getGraphValue(input_value, fighter_spirit_criticalprobability_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
                    value = getGraphValue(input_value, fighter_spirit_criticaldefence_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_RATIO:
                    value = getGraphValue(input_value, fighter_spirit_criticalratio_graphelement);
                    break;
            }
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            switch (stat_type)
            {
                case STAT_TYPE.ATTACK:
                    value = getGraphValue(input_value, assassin_spirit_attack_graphelement);
                    break;
                case STAT_TYPE.DEFENCE:
                    value = getGraphValue(input_value, assassin_spirit_defence_graphelement);
                    break;
                case STAT_TYPE.HP:
                    value = getGraphValue(input_value, assassin_spirit_hp_graphelement);
                    break;
                case STAT_TYPE.ACCURACY:
                    value = getGraphValue(input_value, assassin_spirit_accuracy_graphelement);
                    break;
                case STAT_TYPE.AVOID:
                    value = getGraphValue(input_value, assassin_spirit_avoid_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_PROBABILITY:
                    value = getGraphValue(input_value, assassin_spirit_criticalprobability_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
                    value = getGraphValue(input_value, assassin_spirit_criticaldefence_graphelement);
                    break;
                case STAT_TYPE.CRITICAL_RATIO:
                    value = getGraphValue(input_value, assassin_spirit_criticalratio_graphelement);
                    break;
            }
        }

        return (int)value;
    }
    

    public int GetLevelUpStatEnchantCount(int level)
    {
        // Truncated to int like the spirit getters; unmatched input still yields the curve's
        // scaled value plus init_value.
        return (int)getGraphValue(level, levelup_stat_enchant_count);
    }

    /// <summary>
    /// Returns the raw float without truncation, unlike the int getters above.
    /// </summary>
    public float GetSpririt(int input_value)
    {
        return getGraphValue(input_value, sprit);
    }

    public float GetExpForLevelUp(int level_index)
    {
        return getGraphValue(level_index, level_exp);
    }

    public float GetExpForStageclear(int stage_index)
    {
        return getGraphValue(stage_index, stage_exp);
    }

    //-------------------------------------------------------------------------

    /*  input value를 이용해 애니커브로부터 output value값을 리턴하는 함수
     * LevelUpStatEnchant 최대횟수 계산을 위한 함수 
     */
    float getGraphValue(int input_value , EtcGraphBase  graphBase)
    {
        float output_value = 0f;

        // x_value_scale sets how many input units one curve period covers; for example, input 20
        // with a scale of 10 gives time 2.
        float anim_input_time = input_value / graphBase.x_value_scale;
        
        // 그래프의 시간값이 0~1의 값을 반복한다
        if(graphBase.is_loop)
        {
            // Counts the whole periods completed. The cast truncates toward zero, so a negative
            // time gives a count of zero or less.
            int loop_cnt = (int)anim_input_time;
            // Each full period adds the curve's end value, so the output keeps growing across
            // periods instead of restarting. With graph(1) = 20, y_value_scale 5 and a time of
            // 2.x, this is 20 * 2 * 5 = 200.
            float loop_cnt_value = graphBase.graph.Evaluate(1f) * loop_cnt * graphBase.y_value_scale;

            // Only a positive fractional remainder samples the curve a second time; negative times
            // also fail this test.
            if ((anim_input_time - loop_cnt)>0f)
            {
                anim_input_time -= loop_cnt;

                // For example, a time of 2.5 with init_value 2 gives 200 + graph(0.5) * 5 + 2.
                output_value = loop_cnt_value + (graphBase.graph.Evaluate(anim_input_time) * graphBase.y_value_scale) + graphBase.init_value;
            }
            else 
            {
                // On an exact period boundary the full-period total is used as it is, so a time of
                // 2 gives 200 + init_value, the same as running the last period to its end. At a
                // time of 0 the curve is sampled at 0 instead. Negative times also end up here and
                // sample the curve at the raw negative time.
                output_value = (loop_cnt > 0 ? loop_cnt_value : graphBase.graph.Evaluate(anim_input_time) * graphBase.y_value_scale) + graphBase.init_value;
            }
        }
        else
        {
            // 그래프의 시간값이 0~1을 넘지않는 경우 
            if (anim_input_time > 1f)
            {
                anim_input_time = 1f;
            }

            // init_value is a constant offset added after scaling, so it is not multiplied by
            // y_value_scale.
            output_value = (graphBase.graph.Evaluate(anim_input_time) * graphBase.y_value_scale) + graphBase.init_value;
        }

        return output_value;
    }

	

}
