using UnityEngine;

public class StatusEffectSlow : StatusEffectBase
{
    FxMakerController _fx;

    protected override void DoAffect()
    {
        _fx = null;
        if (string.IsNullOrEmpty(_sender_status_effect_property.slow_fx) == false)
        {
            _fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.slow_fx);
            if (_fx != null)
                _fx.Play(_i_status_effect_receiver.GetTm(), new Vector3(0, _sender_status_effect_property.slow_fx_offset, 0));
        }
    }

    protected override void DoReset()
    {
        _time_accum = 0;
    }

    protected override void DoProcess()
    {
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;

        if (_time_accum >= _sender_status_effect_property.slow_time)
        {
            Is_Operation = false;
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.SLOW);
            if (_fx != null)
                _fx.Stop(false);
        }
    }
}
