using UnityEngine;

// 이펙트 오브젝트에 붙는 재생 제어. FxEffectManager 가 IsPlaying 으로 풀을 돌린다
public class FxMakerController : MonoBehaviour
{
    private Transform _follow_tm = null;
    private Vector3 _follow_offset = Vector3.zero;

    public bool IsPlaying
    {
        get;
        private set;
    }

    void LateUpdate()
    {
        if (_follow_tm != null)
        {
            transform.position = _follow_tm.position + _follow_offset;
        }
    }

    public void Play()
    {
        _follow_tm = null;
        IsPlaying = true;
        gameObject.SetActive(true);
    }

    public void Play(Vector3 pos)
    {
        Play();
        transform.position = pos;
    }

    // follow_tm 을 따라다닌다 (offset 은 월드 기준)
    public void Play(Transform follow_tm, Vector3 offset)
    {
        Play(follow_tm.position + offset);
        _follow_tm = follow_tm;
        _follow_offset = offset;
    }

    public void PlayLoaclPosition(Vector3 local_pos)
    {
        Play();
        transform.localPosition = local_pos;
    }

    public void Rotation(Vector3 euler_angles)
    {
        transform.rotation = Quaternion.Euler(euler_angles);
    }

    public void RoationForward(Vector3 forward)
    {
        transform.forward = forward;
    }

    public void Stop(bool is_clear)
    {
        IsPlaying = false;
        _follow_tm = null;
    }

    // 풀로 돌려준다
    public void Recycle(bool is_clear)
    {
        Stop(is_clear);
        gameObject.SetActive(false);
    }
}
