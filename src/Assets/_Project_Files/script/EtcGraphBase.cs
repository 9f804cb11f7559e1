using UnityEngine;

[System.Serializable]
public class EtcGraphBase
{
    public AnimationCurve graph;
    public float x_value_scale = 100;
    public float y_value_scale = 100;
    public float init_value;
    public bool is_loop = true;
}
