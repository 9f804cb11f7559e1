/*
 * Pools TrailObj instances and publishes the current manager through Inst, which Awake sets and
 * OnDestroy clears. Update calls Process only on trails marked as operating. AddTrail reuses the
 * first idle trail or loads a new one from fx/trail_001 under _trail_root_obj. It then marks the
 * trail operating and spawns it between the two points.
 */
using DevelopeCommon;
using System.Collections.Generic;
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    public static TrailManager Inst { get; protected set; }

    public Transform _trail_root_obj;


    List<TrailObj> _list_trail_obj = new List<TrailObj>();

    private void Awake()
    {
        Inst = this;
    }

    public void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
        
    }

    void Update()
    {
        for (int i = 0; i < this._list_trail_obj.Count; i++)
        {
            var trail_obj = this._list_trail_obj[i];
            if (trail_obj.IsOperation)
            {
                trail_obj.Process();
            }
        }
    }

    public TrailObj AddTrail(Vector3 startPos, Vector3 endPos)
    {
        TrailObj newTrailObj = null;
        // The first idle entry found is reused. Entries are never removed here, so the list only
        // grows when every trail is busy.
        for (int i = 0; i < this._list_trail_obj.Count; i++)
        {
            var trail_obj = this._list_trail_obj[i];
            if (!trail_obj.IsOperation)
            {
                newTrailObj = trail_obj;
                break;
            }
        }
        //트레일이 없다면 만들어 주자 돈이야 상관없어~
        if (newTrailObj == null)
        {
            newTrailObj = DevCommon.InstantiateFromResource<TrailObj>("fx/trail_001", "trail_001", startPos, Quaternion.identity, _trail_root_obj);
            this._list_trail_obj.Add(newTrailObj);
        }
        newTrailObj.SetOperation(true);
        newTrailObj.Spawn(startPos, endPos, 0.5f, newTrailObj.TrailRenderer.time);
        return newTrailObj;
    }
}
