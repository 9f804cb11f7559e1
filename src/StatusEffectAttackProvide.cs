/*
 * Plays an effect above the receiver's head and multiplies its attack by
 * attack_provide_attackratio for attack_provide_time seconds. The attack is saved before scaling.
 * Both the timeout in DoProcess and DoReset write that saved value back, and DoReset also zeroes
 * the timer.
 */
using UnityEngine;

public class StatusEffectAttackProvide : StatusEffectBase
{
    float _origin_attack_damage;
    protected override void DoAffect()
    {
        FxMakerController fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.attack_provide_fx);
        // The effect is played at a world position read once: the head bone position raised by the
        // configured vertical offset.
        fx.Play(_i_status_effect_receiver.GetBoneTm(BONE_TYPE.HEAD).position + new Vector3(0, _sender_status_effect_property.attack_provide_fx_offset, 0));

        _origin_attack_damage = _i_stat_common.GetFloatStat(STAT_TYPE.ATTACK);
        // For example, an attack of 80 with a ratio of 1.25 becomes 100 until the effect ends.
        _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage * _sender_status_effect_property.attack_provide_attackratio);
    }

    protected override void DoReset()
    {
        _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage);
        _time_accum = 0;
    }

    protected override void DoProcess()
    {        
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;

        if (_time_accum >= _sender_status_effect_property.attack_provide_time)
        {
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE);
            Is_Operation = false;
            _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage);

        }
    }
}
