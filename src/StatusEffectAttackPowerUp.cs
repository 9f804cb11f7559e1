/*
 * Raises the receiver's attack for a limited time. DoAffect saves the current attack and writes
 * back a scaled value. DoProcess counts frame time, and once ack_pow_up_time is reached it reports
 * the exit, clears Is_Operation and restores the saved attack.
 */
using UnityEngine;

public class StatusEffectAttackPowerUp : StatusEffectBase
{
    float _origin_attack_damage;

    protected override void DoAffect()
    {
        _origin_attack_damage = _i_stat_common.GetFloatStat(STAT_TYPE.ATTACK);
        // For example, an attack of 100 with ack_pow_up_value 1.5 becomes 150.
        _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage * _sender_status_effect_property.ack_pow_up_value);
    }

    /// <summary>
    /// Restores the attack saved in DoAffect and rewinds the timer.
    /// </summary>
    protected override void DoReset()
    {
        _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage);
        _time_accum = 0;
    }

    protected override void DoProcess()
    {
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;        

        if (_time_accum >= _sender_status_effect_property.ack_pow_up_time)
        {
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP);
            Is_Operation = false;
            _i_stat_common.SetFloatStat(STAT_TYPE.ATTACK, _origin_attack_damage);

        }
    }
}
