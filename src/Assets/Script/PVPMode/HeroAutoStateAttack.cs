/*
 * Keeps a hero attacking. On entry it picks one of three attack animations at random, then
 * schedules itself again after a random 0.8 to 1.5 seconds, for as long as the hero stays in
 * ATTACK and has HP left.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateAttack : HeroAutoStateBase
{
    protected override void DoInit(string obj_id)
    {
        Scriptable_Hero scriptable_data = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;

        if (scriptable_data == null)
        {
            Debug.LogError("scriptable_monster is null");
        }

        Scriptable_Hero_Element scriptable_data_element = scriptable_data.GetElement(obj_id);


    }

    protected override void DoEnter()
    {
        DelayParam delay_param = default(DelayParam);
        randomAttack(delay_param);
    }

    /// <summary>
    /// These checks end the chain: once the hero leaves ATTACK or its HP reaches 0, no further
    /// callback is scheduled. Range(0, 100) yields 0 to 99, so ATTACK_1 covers 0 to 32, ATTACK_2
    /// covers 33 to 65 and ATTACK_3 covers 66 to 99.
    /// </summary>
    void randomAttack(DelayParam param)
    {
        if (_hero_auto.GetAutoStateEnum() != _hero_auto_state_enum)
        {
            return;
        }

        if (_hero_auto.GetFloatStat(STAT_TYPE.HP ) <= 0)
        {
            return;
        }


        int random = UnityEngine.Random.Range(0, 100);
        if (random < 33)
        {
            _hero_auto.ChangeAni(HERO_ANIMATION_TYPE.ATTACK_1);
        }
        else if (random < 66)
        {
            _hero_auto.ChangeAni(HERO_ANIMATION_TYPE.ATTACK_2);
        }
        else
        {
            _hero_auto.ChangeAni(HERO_ANIMATION_TYPE.ATTACK_3);
        }

        DelayFunCallScale.Inst.CallBack(randomAttack, UnityEngine.Random.Range(0.8f, 1.5f));
    }

    protected override void DoProcess()
    {

    }
    protected override void DoExit()
    {

    }
}
