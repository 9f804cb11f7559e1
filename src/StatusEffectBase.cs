/*
 * Provides a shared lifecycle for status effects. Affect stores the stat, receiver, property and
 * transform references, marks the effect active and zeroes the timer. Only then does it call
 * DoAffect, so subclasses can read those fields there. Process and Reset forward to overridable
 * hooks, and subclasses clear Is_Operation when they finish.
 */
using UnityEngine;
public class StatusEffectBase
{
    protected IStatCommon _i_stat_common;
    protected IStatusEffectReceiver _i_status_effect_receiver;
    protected Scriptable_StatusEffect_Property_Element _sender_status_effect_property;
    
    protected Transform _transform;
    protected float _time_accum;

    /// <summary>
    /// Set true by Affect and cleared by subclasses when their effect ends.
    /// </summary>
    public bool Is_Operation { get; protected set; }

    public void Affect(Transform tm, IStatCommon i_stat_common, IStatusEffectReceiver i_status_effect_receiver, Scriptable_StatusEffect_Property_Element sender_status_effect_property)
    {
        Is_Operation = true;

        _i_stat_common = i_stat_common;
        _i_status_effect_receiver = i_status_effect_receiver;
        _sender_status_effect_property = sender_status_effect_property;
        _transform = tm;
        _time_accum = 0;

        DoAffect();
    }

    public void Process()
    {
        DoProcess();
    }

    public void Reset()
    {        
        DoReset();
    }

    protected virtual void DoProcess() { }

    protected virtual void DoAffect() { }

    protected virtual void DoReset() { }
}
