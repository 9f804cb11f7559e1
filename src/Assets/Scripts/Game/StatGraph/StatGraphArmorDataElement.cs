/*
 * Holds a named entry's four armor-related stat curves, serialized by Unity so they can be edited
 * in the Inspector. Each stat uses the same set of fields: a label string, an AnimationCurve, x
 * and y scale factors, an initial value and a loop flag.
 */
using UnityEngine;

[System.Serializable]
public class StatGraphArmorDataElement
{
    public string name = string.Empty;

    [ShowOnlyAttribute] public string stat_defence_type = "방어율";
    /// <summary>
    /// Both scales default to 100, the initial value to 0 and the loop flag to true, and the other
    /// three stats use the same defaults.
    /// </summary>
    public AnimationCurve _graph_defence;
    public float _defence_x_value_scale = 100;
    public float _defence_y_value_scale = 100;
    public float _defence_init;
    public bool _defence_loop = true;

    [ShowOnlyAttribute] public string stat_hp_type = "체력";
    public AnimationCurve _graph_hp;
    public float _hp_x_value_scale = 100;
    public float _hp_y_value_scale = 100;
    public float _hp_init;
    public bool _hp_loop = true;

    [ShowOnlyAttribute] public string stat_avoid_type = "회피";
    public AnimationCurve _graph_avoid;
    public float _avoid_x_value_scale = 100;
    public float _avoid_y_value_scale = 100;
    public float _avoid_init;
    public bool _avoid_loop = true;

    [ShowOnlyAttribute] public string stat_critical_defence_ratio_type = "치명방어율";
    public AnimationCurve _graph_critical_defence_ratio;
    public float _critical_defence_ratio_x_value_scale = 100;
    public float _critical_defence_ratio_y_value_scale = 100;
    public float _critical_defence_ratio_init;
    public bool _critical_defence_ratio_loop = true;
}
