using UnityEngine;

public interface IStatusEffectReceiver
{
    bool ApplyStatusEffect(IStatusEffectSender i_status_effect_sender, STATUS_EFFECT_TRIGGER trigger, float delay_time);
    Transform GetBoneTm(BONE_TYPE bone_type);
    Transform GetTm();
    void OnStatusEffectExit(STATUS_EFFECT_PROPERTY status_effect_property);
}
