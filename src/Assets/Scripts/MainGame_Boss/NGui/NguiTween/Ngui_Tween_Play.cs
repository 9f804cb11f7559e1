/*
 * Plays a group of Tween_Play_Component entries as one timed effect, then returns the object to an
 * inactive, idle state. Play marks the object playing, activates it, starts each component and
 * schedules a call after _total_time seconds that runs the stored callback and then Wait. Wait
 * resets the components in reverse order, deactivates the object and clears IsPlaying, which is
 * the flag the pool checks before reuse.
 */
using UnityEngine;
using DevelopeCommon;

public class Ngui_Tween_Play : MonoBehaviour
{
    public Tween_Play_Component[] _tween_play_component_arr;

    private GameObject _gameoject;
    private System.Action _call_back;

    public float _total_time = 1.0f;

    // 시작
    void Awake()
    {
        // Awake must run before Play or Wait, since both use this cached object.
        _gameoject = this.gameObject;

        TransformRef = this.transform;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Wait()
    {
        for (int i = _tween_play_component_arr.Length - 1; i >= 0; i--)
        {
            Tween_Play_Component tween_play_component = _tween_play_component_arr[i];
            tween_play_component.Reset();
        }

        _gameoject.SetActive(false);

        this.IsPlaying = false;
    }

    // Play시에 1번 호출 
    public void Play(System.Action call_back)
    {
        this.IsPlaying = true;

        _gameoject.SetActive(true);

        for (int i = 0; i < _tween_play_component_arr.Length; i++)
        {
            Tween_Play_Component tween_play_component = _tween_play_component_arr[i];
            tween_play_component.Play();
        }

        // Only the latest callback is kept, and the delayed call reads this field when it fires.
        _call_back = call_back;

        // 재생 시간후 콜백
         DelayFunCallScale.Inst.CallBack(_total_time, default(DelayParam), (DelayParam param) =>
         {
             if (_call_back != null)
                _call_back();
             // Runs after the callback, so the callback still sees IsPlaying true and the object
             // active.
             Wait();
         }
         );
    }

    public void SetText(string text)
    {
        for (int i = 0; i < _tween_play_component_arr.Length; i++)
        {
            Tween_Play_Component tween_play_component = _tween_play_component_arr[i];
            tween_play_component.SetText(text);
        }
    }

    public void SetSpriteName(string sprite_name)
    {
        for (int i = 0; i < _tween_play_component_arr.Length; i++)
        {
            Tween_Play_Component tween_play_component = _tween_play_component_arr[i];
            tween_play_component.SetSpriteName(sprite_name);
        }
    }

#region TransformRef

    public Transform TransformRef
    {
        get;
        private set;
    }

    #endregion

#region IsPlaying

    public bool IsPlaying
    {

        get;

        private set;
    }

    #endregion
}
