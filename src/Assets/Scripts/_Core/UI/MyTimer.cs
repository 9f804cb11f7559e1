using UnityEngine;

// 시작(_isStart = true)하면 init_time 부터 0 까지 줄어드는 타이머
public class MyTimer
{
    float _init_time;
    float _remain_time;
    float _last_time;
    bool _is_start;

    public MyTimer(float init_time)
    {
        _init_time = init_time;
        _remain_time = init_time;
    }

    public bool _isStart
    {
        get { return _is_start; }
        set
        {
            if (value)
            {
                _remain_time = _init_time;
                _last_time = Time.time;
            }
            else
            {
                update();
            }
            _is_start = value;
        }
    }

    public float _timer
    {
        get
        {
            update();
            return _remain_time;
        }
    }

    void update()
    {
        if (_is_start == false)
            return;

        _remain_time = Mathf.Max(0.0f, _remain_time - (Time.time - _last_time));
        _last_time = Time.time;
    }
}
