/*
 * Holds per-weapon tuning values in the same field layout as the hero record, but for four stats
 * only: attack, accuracy, critical probability and critical ratio. Each has a label, a curve, two
 * scales starting at 100, an initial value and a loop flag starting true.
 */
using UnityEngine;

[System.Serializable]
public class StatGraphWeaponDataElement
{
    public string name = string.Empty;

    /// <summary>
    /// Label fields here end in _type rather than the hero record's _type2. The two classes share
    /// value-field names but not label-field names.
    /// </summary>
    [ShowOnlyAttribute] public string stat_attack_type = "공격";
    public AnimationCurve _graph_attack_1;
    public float _attack_x_value_scale_1 = 100;
    public float _attack_y_value_scale_1 = 100;
    public float _attack_init;
    public bool _attack_loop_1 = true;

    [ShowOnlyAttribute] public string stat_accuracy_type = "명중";
    public AnimationCurve _graph_accuracy;
    public float _accuracy_x_value_scale = 100;
    public float _accuracy_y_value_scale = 100;
    public float _accuracy_init;
    public bool _accuracy_loop = true;

    [ShowOnlyAttribute] public string stat_critical_probability_type = "치명확률";
    public AnimationCurve _graph_critical_probability;
    public float _critical_probability_x_value_scale = 100;
    public float _critical_probability_y_value_scale = 100;
    public float _critical_probability_init;
    public bool _critical_probability_loop = true;

    [ShowOnlyAttribute] public string stat_critical_ratio_type = "치명배율";
    public AnimationCurve _graph_critical_ratio;
    public float _critical_ratio_x_value_scale = 100;
    public float _critical_ratio_y_value_scale = 100;
    public float _critical_ratio_init;
    public bool _critical_ratio_loop = true;

}
