/*
 * Moves a trail-rendering object from a start point to an end point over a given time, keeps it
 * there for a while, then turns it off. Spawn stores the two points and both durations and resets
 * progress. Each DoProcess call from BaseBehaviour advances a 0-to-1 progress value and places the
 * object with DevCommon.PointInCurve over the two points. After arrival it fires the finish
 * callback once with the final position. SetOperation(false) follows when the remaining time runs
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DevelopeCommon;

public class TrailObj : BaseBehaviour
{
    public TrailRenderer TrailRenderer { get; protected set; }

    private Vector3 _start_pos = Vector3.zero;
    private Vector3 _end_pos = Vector3.zero;

    private float _move_time = 0;
    private float _remain_time = 0;
    private float _delta_time_mod = 0;
    private float _delta_time_accum = 0;

    private List<Vector3> _pos_list = new List<Vector3>();
    private Vector3[] _pos_list_arr = null;

    private Action<Vector3> _action_finish = null;

    public void Spawn(Vector3 start_pos, Vector3 end_pos, float move_time, float remain_time)
    {
        _start_pos = start_pos;
        _end_pos = end_pos;
        _move_time = move_time;
        _remain_time = remain_time;

        // Converts the move time into progress per second. For example, a move_time of 0.5 gives
        // 2, so progress reaches 1 after 0.5 s.
        _delta_time_mod = 1 / move_time;
        _delta_time_accum = 0;

        _pos_list.Clear();
        _pos_list.Add(start_pos);
        _pos_list.Add(end_pos);
        // PointInCurve reads this array, which holds only the start and end points.
        _pos_list_arr = _pos_list.ToArray();
    }

    public void SetFinishAction(Action<Vector3> action_finish)
    {
        _action_finish = action_finish;
    }

    protected override void DoAwake()
    {
        TrailRenderer = this.GetComponent<TrailRenderer>();
    }

    protected override void DoStart()
    {
    }

    protected override void DoOnDestroy()
    {
    }

    protected override void DoReset()
    {
    }

    protected override void DoProcess()
    {
        _delta_time_accum += Time.deltaTime * _delta_time_mod;
        // Progress is clamped at 1, so the object stays on the end point once it has arrived.
        _delta_time_accum = Mathf.Min(_delta_time_accum, 1);
        _transform.position = DevelopeCommon.DevCommon.PointInCurve(_pos_list_arr, _delta_time_accum);

        if (_delta_time_accum >= 1)
        {
            // The remaining time starts counting down only after arrival.
            _remain_time -= Time.deltaTime;

            if (_action_finish != null)
            {
                _action_finish(_transform.position);
                // The callback is cleared after it fires, so a new one must be set for each spawn.
                _action_finish = null;
            }
            if (_remain_time <= 0)
            {
                SetOperation(false);
            }
        }
    }

    protected override void DoLateProcess()
    {

    }

    protected override void DoSetOperation(bool isOperation)
    {
        _gameobject.SetActive(isOperation);
    }
}
