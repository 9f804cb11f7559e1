using UnityEngine;

public class AutoBase : INoBehaviour
{
    protected Transform _transform;
    protected IHeroAuto _ihero_auto;
    protected AutoController _parent_auto_controller;

    public AutoBase()
    {
    }

    public void Init(IHeroAuto ihero_auto, AutoController parent_auto_controller)
    {
        _ihero_auto = ihero_auto;
        _parent_auto_controller = parent_auto_controller;
        _transform = _ihero_auto.GetSelfTm();

        DoInit();
    }

    public void Enter()
    {
        DoEnter();
    }

    public void Process()
    {
        DoProcess();
    }

    public void Exit()
    {
        DoExit();
    }

    public void OnScriptDisable()
    {
        DoOnScripttDisable();
    }

    protected virtual void DoInit()
    { }

    protected virtual void DoEnter()
    { }

    protected virtual void DoProcess()
    { }

    protected virtual void DoExit()
    { }

    protected virtual void DoOnScripttDisable()
    { }
}
