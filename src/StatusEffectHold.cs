/*
 * Plays the hold effect above the receiver's head. It then counts frame time until hold_time
 * passes, when it marks itself inactive, reports the exit and stops the effect.
 */
using UnityEngine;

public class StatusEffectHold : StatusEffectBase
{
    FxMakerController _fx;
    protected override void DoAffect()
    {
        _fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.hold_fx);
        _fx.Play(_i_status_effect_receiver.GetBoneTm(BONE_TYPE.HEAD).position + new Vector3(0, _sender_status_effect_property.hold_fx_offset, 0));
    }

    protected override void DoProcess()
    {        
        var delta_time = Time.deltaTime;

        _time_accum += delta_time;

        if (_time_accum >= _sender_status_effect_property.hold_time)
        {
            Is_Operation = false;
            _i_status_effect_receiver.OnStatusEffectExit(STATUS_EFFECT_PROPERTY.HOLD);
            _fx.Stop(false);
        }
    }
}
