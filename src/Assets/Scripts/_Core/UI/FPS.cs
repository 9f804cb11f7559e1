using UnityEngine;

// Menu_Game 이 new 없이 필드로 쓰므로 struct
public struct FPS
{
    const float _update_interval = 0.5f;

    int _frame_count;
    float _time_accum;
    float _fps;

    public void Init()
    {
        _frame_count = 0;
        _time_accum = 0.0f;
        _fps = 0.0f;
    }

    public void Process()
    {
        _frame_count++;
        _time_accum += Time.unscaledDeltaTime;

        if (_time_accum >= _update_interval)
        {
            _fps = _frame_count / _time_accum;
            _frame_count = 0;
            _time_accum = 0.0f;
        }
    }

    public float GetFps()
    {
        return _fps;
    }
}
