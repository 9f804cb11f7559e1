/*
 * Holds per-hero tuning values for eight stats as a Unity-serializable record. Each stat gets the
 * same group of fields: a fixed label string, an AnimationCurve, an x scale and a y scale that
 * both start at 100, an initial value, and a loop flag that starts true. The class has no methods,
 * so every field is plain public data for other code to read.
 */
using UnityEngine;

[System.Serializable]
public class StatGraphHeroDataElement
{
    /// <summary>
    /// Starts as an empty string rather than null, so string calls on a new instance need no null
    /// check.
    /// </summary>
    public string name = string.Empty;

    /// <summary>
    /// Fixed label for the group of fields below it. All eight groups repeat the same six-field
    /// layout, so a new stat is added by copying a whole group.
    /// </summary>
    [ShowOnlyAttribute] public string stat_attack_type2 = "공격";
    /// <summary>
    /// Unlike the other groups, the attack curve, its two scales and its loop flag carry a _1
    /// suffix, while _attack_init does not.
    /// </summary>
    public AnimationCurve _graph_attack_1;
    public float _attack_x_value_scale_1 = 100;
    public float _attack_y_value_scale_1 = 100;
    /// <summary>
    /// Has no initializer, so this and every other _init field starts at 0 by C# rules.
    /// </summary>
    public float _attack_init;
    public bool _attack_loop_1 = true;

    [ShowOnlyAttribute]public string stat_defence_type2 = "방어율";
    public AnimationCurve _graph_defence;
    public float _defence_x_value_scale = 100;
    public float _defence_y_value_scale = 100;
    public float _defence_init;
    public bool _defence_loop=true;

    [ShowOnlyAttribute] public string stat_hp_type2 = "체력";
    public AnimationCurve _graph_hp;
    public float _hp_x_value_scale = 100;
    public float _hp_y_value_scale = 100;
    public float _hp_init;
    public bool _hp_loop = true;

    [ShowOnlyAttribute] public string stat_accuracy_type2 = "명중";
    public AnimationCurve _graph_accuracy;
    public float _accuracy_x_value_scale = 100;
    public float _accuracy_y_value_scale = 100;
    public float _accuracy_init;
    public bool _accuracy_loop = true;

    [ShowOnlyAttribute] public string stat_avoid_type2 = "회피";
    public AnimationCurve _graph_avoid;
    public float _avoid_x_value_scale = 100;
    public float _avoid_y_value_scale = 100;
    public float _avoid_init;
    public bool _avoid_loop = true;

    [ShowOnlyAttribute] public string stat_critical_probability_type2 = "치명확률";
    public AnimationCurve _graph_critical_probability;
    public float _critical_probability_x_value_scale = 100;
    public float _critical_probability_y_value_scale = 100;
    public float _critical_probability_init;
    public bool _critical_probability_loop = true;

    [ShowOnlyAttribute] public string stat_critical_defence_ratio_type2 = "치명방어율";
    public AnimationCurve _graph_critical_defence_ratio;
    public float _critical_defence_ratio_x_value_scale = 100;
    public float _critical_defence_ratio_y_value_scale = 100;
    public float _critical_defence_ratio_init;
    public bool _critical_defence_ratio_loop = true;

    [ShowOnlyAttribute] public string stat_critical_ratio_type2 = "치명배율";
    public AnimationCurve _graph_critical_ratio;
    public float _critical_ratio_x_value_scale = 100;
    public float _critical_ratio_y_value_scale = 100;
    public float _critical_ratio_init;
    public bool _critical_ratio_loop = true;
}
