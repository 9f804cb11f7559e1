using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationCurveDataElement
{
    public string key = string.Empty;      // 애니메이션 이름
    public AnimationCurve x_curve;
    public AnimationCurve y_curve;
}

public class AnimationCurveData : MonoBehaviour
{
    public static AnimationCurveData Inst { get; private set; }

    public List<AnimationCurveDataElement> _list_curve = new List<AnimationCurveDataElement>();

    void Awake()
    {
        Inst = this;
    }

    public float GetX(string key, float time)
    {
        AnimationCurveDataElement element = getElement(key);
        if (element == null || element.x_curve == null)
            return 0.0f;

        return element.x_curve.Evaluate(time);
    }

    public float GetY(string key, float time)
    {
        AnimationCurveDataElement element = getElement(key);
        if (element == null || element.y_curve == null)
            return 0.0f;

        return element.y_curve.Evaluate(time);
    }

    AnimationCurveDataElement getElement(string key)
    {
        for (int i = 0; i < _list_curve.Count; i++)
        {
            if (_list_curve[i].key.Equals(key))
                return _list_curve[i];
        }
        return null;
    }
}
