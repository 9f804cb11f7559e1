/*
 * Gives BaseBehaviour empty lifecycle hooks. Only DoSetOperation does anything: it shows or hides
 * the object by toggling _gameobject. OnEvent accepts event names but ignores them.
 */
using UnityEngine;
using DevelopeCommon;

public class ObjectBehaviour : BaseBehaviour
{
    protected override void DoAwake()
    {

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

    }

    protected override void DoLateProcess()
    {

    }

    protected override void DoSetOperation(bool isOperation)
    {
        _gameobject.SetActive(isOperation);
    }

    public void OnEvent(string event_name)
    {

    }
}
