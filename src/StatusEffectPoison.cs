using UnityEngine;

public class StatusEffectPoison : StatusEffectBase
{
    IStatCommon _i_stat_common_enemy;

    bool _is_gimmick;
    float _attack_power;

    float _time_interval_accum;
    const float _time_interval = 1.0f;

    FxMakerController _fx;

    protected override void DoAffect()
    {
        _time_interval_accum = 0;

        _fx = null;
        if (string.IsNullOrEmpty(_sender_status_effect_property.poison_fx) == false)
        {
            _fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.poison_fx);
            if (_fx != null)
                _fx.Play(_i_status_effect_receiver.GetTm(), new Vector3(0, _sender_status_effect_property.poison_fx_offset, 0));
        }
    }

    protected override void DoReset()
    {
        _time_accum = 0;
        _time_interval_accum = 0;
    }

    protected override void DoProcess()
    {
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;
        _time_interval_accum += delta_time;

        if (_time_interval_accum >= _time_interval)
        {
            _time_interval_accum -= _time_interval;

            float attack_power = _is_gimmick ? _attack_power : (_i_stat_common_enemy != null ? _i_stat_common_enemy.GetFloatStat(STAT_TYPE.ATTACK) : 0);
            float damage = attack_power * _sender_status_effect_property.poison_damage;

            if (damage > 0 && _i_stat_common.GetFloatStat(STAT_TYPE.HP) > 0)
                _i_stat_common.SetDamage(damage);
        }

        if (_time_accum >= _sender_status_effect_property.poison_time || _i_stat_common.GetFloatStat(STAT_TYPE.HP) <= 0)
        {
            Is_Operation = false;
            _is_gimmick = false;
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.POISON);
            if (_fx != null)
                _fx.Stop(false);
        }
    }

    public void SetSender(IStatusEffectSender i_status_effect_enemy)
    {
        _i_stat_common_enemy = i_status_effect_enemy.GetTransform().GetComponent<IStatCommon>();
    }

    public void SetGimmick()
    {
        _is_gimmick = true;
    }

    public void SetAttackPower(float attack_power)
    {
        _attack_power = attack_power;
    }
}
