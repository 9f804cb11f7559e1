/*
 * Pushes the receiver's transform backward each frame for knock_back_time seconds. Each frame
 * moves it deltaTime × knock_back_power, so total travel is about power × time; for example, 5 ×
 * 0.4 gives 2 units.
 */
using UnityEngine;

public class StatusEffectKnockback : StatusEffectBase
{
    float knock_back_time;
    float knock_back_power;

    protected override void DoAffect()
    {        
        knock_back_time = _sender_status_effect_property.knock_back_time;
        knock_back_power = _sender_status_effect_property.knock_back_power;
    }

    protected override void DoProcess()
    {
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;

        // The move happens before the time check, so the frame that ends the effect still moves
        // the transform.
        _transform.position += -_transform.forward * Time.deltaTime * knock_back_power;

        if (_time_accum >= knock_back_time)
        {
            Is_Operation = false;
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.KNOCK_BACK);
        }

    }
}
