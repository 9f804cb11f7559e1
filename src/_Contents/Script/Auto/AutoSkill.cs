using UnityEngine;

public class AutoSkill : AutoBase
{
    public int Skill_Index { private get; set; }

    public AutoSkill() : base()
    {
    }

    protected override void DoInit()
    {
        Skill_Index = -1;
    }

    protected override void DoEnter()
    {
        _ihero_auto.Auto_Skill(Skill_Index);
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
