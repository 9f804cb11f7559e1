// Stand-in for NGUI's UIJoystick (NGUI not available): a touch's OnPress / OnDrag move the stick; `position` is its offset, -1 to 1 on each axis.
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
    public float _radius = 100.0f;

    // -1 ~ 1 로 정규화된 조이스틱 입력
    public Vector2 position;

    Vector2 _drag;

    void OnPress(bool is_pressed)
    {
        if (is_pressed == false)
        {
            _drag = Vector2.zero;
            position = Vector2.zero;
        }
    }

    void OnDrag(Vector2 delta)
    {
        _drag.x += delta.x;
        _drag.y += delta.y;

        float length = (float)System.Math.Sqrt(_drag.x * _drag.x + _drag.y * _drag.y);
        if (length > _radius)
        {
            _drag.x = _drag.x / length * _radius;
            _drag.y = _drag.y / length * _radius;
        }

        position = new Vector2(_drag.x / _radius, _drag.y / _radius);
    }
}
