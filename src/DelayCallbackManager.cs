/*
 * Keeps one instance that runs delayed callbacks as coroutines, each stored in _dic_coroutine
 * under an increasing index. DelayCallback returns that index, or -1 when no instance exists.
 * CancelDelayCallback stops the coroutine and drops its key, and a callback that has already run
 * has removed its own key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


public class DelayCallbackManager : MonoBehaviour
{
    //Checklist
    //instance가 null이라면 어떤 경우든 out. ok

    //State
    int _couroutine_index;
    Dictionary<int, Coroutine> _dic_coroutine = new Dictionary<int, Coroutine>();

    //singleton
    public static DelayCallbackManager Inst { get; set; }
    void Awake()
    {
        Inst = this;
        // Survives scene loads, so pending callbacks keep running across scenes.
        DontDestroyOnLoad(this);
    }

    //destructor
    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
	{
    }

    public static int DelayCallback(float delay_time, System.Action onCallback)
    {
        if(Inst == null)
        {
            return -1;
        }
        return Inst.delayCallback(delay_time, onCallback);
    }

    int delayCallback(float delay_time, System.Action onCallback)
    {
        if (Inst == null)
        {
            return -1;
        }

        _couroutine_index++;
        // The index wraps to 0 at int.MaxValue. After a wrap, Dictionary.Add throws if an older
        // callback with the same index is still pending.
        if(_couroutine_index == int.MaxValue)
        {
            _couroutine_index = 0;
        }
        Coroutine coroutine_delay = StartCoroutine(Coroutine_Delay(_couroutine_index, delay_time, onCallback));
        _dic_coroutine.Add(_couroutine_index, coroutine_delay);
        return _couroutine_index;
    }

    IEnumerator Coroutine_Delay(int coroutine_index, float delay_time, System.Action onCallback)
    {
        yield return new WaitForSeconds(delay_time);

        if (onCallback != null)
        {
            onCallback();
        }
        _dic_coroutine.Remove(coroutine_index);
    }

    public static void CancelDelayCallback(int coroutine_index)
    {
        if(Inst == null)
        {
            return;
        }
        Inst.cancelDelayCallback(coroutine_index);
    }

    void cancelDelayCallback(int coroutine_index)
    {
        // Unknown, cancelled, finished and -1 indices are ignored.
        if(_dic_coroutine.ContainsKey(coroutine_index) == false)
        {
            return;
        }
        StopCoroutine(_dic_coroutine[coroutine_index]);
        _dic_coroutine.Remove(coroutine_index);
    }
}
