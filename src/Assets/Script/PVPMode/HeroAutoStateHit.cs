/*
 * Plays the hit animation and sends the hero back to ATTACK just before the clip ends.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateHit : HeroAutoStateBase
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

        float hit_length = _hero_auto.GetAniLength(_default_animation_type_enum);

        // Fires 0.1 s before the clip ends, for example 0.5 s into a 0.6 s clip. The guards skip
        // the switch if the hero has meanwhile left HIT, for example into DIE, or if the game is
        // over.
        DelayFunCallScale.Inst.CallBack(hit_length - 0.1f, default(DelayParam), (DelayParam param) =>
        {
            if (_hero_auto.GetAutoStateEnum() != _hero_auto_state_enum)
            {
                return;
            }

            if (StaticClass_InGame.IS_GAME_OVER == true)
            {
                return;
            }

            _hero_auto.ChangeState(HERO_AUTO_STATE.ATTACK);
        });
    }


    protected override void DoProcess()
    {


    }

    protected override void DoExit()
    {

    }
}
