using UnityEngine;

// 자신에서 _target 까지 지그재그 번개 선을 매 프레임 새로 만든다 (MonsterBase 가 오브젝트를 켜고 끈다)
public class LightningBolt : MonoBehaviour
{
    public Transform _target;
    public int _zigs = 10;
    public float _scale = 0.3f;

    Vector3[] _points;

    void Update()
    {
        if (_target == null)
            return;

        if (_points == null || _points.Length != _zigs + 1)
            _points = new Vector3[_zigs + 1];

        Vector3 start = transform.position;
        Vector3 end = _target.position;
        for (int i = 0; i <= _zigs; i++)
        {
            float t = (float)i / _zigs;
            Vector3 offset = (i == 0 || i == _zigs) ? Vector3.zero : new Vector3(Random.Range(-_scale, _scale), Random.Range(-_scale, _scale), 0);
            _points[i] = Vector3.Lerp(start, end, t) + offset;
        }
    }
}
