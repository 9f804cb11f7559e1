/*
 * Applies an instant heal. DoAffect plays the heal effect at the receiver's head, adds HP, reports
 * the exit and clears Is_Operation all within the same call, so DoProcess has nothing left to do.
 * SetSender separately records the sending object and the IStatCommon component found on its
 * transform.
 */
using UnityEngine;

public class StatusEffectHeal : StatusEffectBase
{
    IStatCommon _i_stat_common_enemy;
    IStatusEffectSender _i_status_effect_sender;

    float _time_interval_accum;
    const float _time_interval = 1.0f;

    FxMakerController _fx;
    bool isPlay;
    protected override void DoAffect()
    {
        isPlay = true;
        _fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.heal_fx);
        _fx.Play(_i_status_effect_receiver.GetBoneTm(BONE_TYPE.HEAD), new Vector3(0, _sender_status_effect_property.heal_fx_offset, 0));
        
        var mob_hp = MainGame.Inst.HeroMain._hp; //sender heros' hp
        // The amount is the main hero's _hp times heal_addratio; for example, 1000 × 0.1 adds 100
        // HP to the receiver.
        var heal_amount = mob_hp * _sender_status_effect_property.heal_addratio;

        _i_stat_common.AddFloatStat(STAT_TYPE.HP, heal_amount);

        _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.HEAL);
        Is_Operation = false;
    }

    protected override void DoProcess()
    {
    }

    public void SetSender(IStatusEffectSender i_status_effect_enemy)
    {
        _i_status_effect_sender = i_status_effect_enemy;
        _i_stat_common_enemy = i_status_effect_enemy.GetTransform().GetComponent<IStatCommon>();
    }
}
