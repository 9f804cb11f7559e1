/*
 * Plays the idle animation on entry and does nothing per frame. The hero stays idle until
 * something else calls ChangeState, such as StartToMove.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateIdle : HeroAutoStateBase
{
    float _speed;

    protected override void DoInit(string obj_id)
    {
        Scriptable_Hero scriptable_data = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element scriptable_data_element = scriptable_data.GetElement(obj_id);

        _speed = 10;

    }

    protected override void DoEnter()
    {
        _hero_auto.ChangeAni(_default_animation_type_enum);
        _cur_pos = _hero_auto.TransformRef.position;
    }


    protected override void DoProcess()
    {


    }
    protected override void DoExit()
    {

    }
}
