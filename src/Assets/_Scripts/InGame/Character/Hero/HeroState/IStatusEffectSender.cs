using UnityEngine;

public interface IStatusEffectSender
{
    string GetName();
    Transform GetTransform();
    void SetStatusEffectSenderProperty(Scriptable_StatusEffect_Property_Element element, OBJECT_TYPE parent_object_type);
    Scriptable_StatusEffect_Property_Element GetStatusEffectSenderProperty();
}
