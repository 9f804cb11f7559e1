using UnityEngine;


public class AutoAttack : AutoBase
{
    public AutoAttack() : base()
    {
    }

    protected override void DoInit()
    {
 
    }

    protected override void DoEnter()
    {
        _ihero_auto.Auto_Attack();
    }

    protected override void DoProcess()
    {

    }

    protected override void DoExit()
    {

    }

    protected override void DoOnScripttDisable()
    {

    }

}
