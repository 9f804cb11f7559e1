/*
 * Plays the death animation. Then, 1.5 seconds later in scaled time, it starts a dissolve that
 * raises the materials' cutoff a little each frame.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateDie : HeroAutoStateBase
{
    float _speed;
    bool _is_cut_off;           //  Dissolve effect
    float _cut_off;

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


        // Also resets the colour to black, so a hit flash still showing does not tint the
        // dissolve.
        DelayFunCallScale.Inst.CallBack(1.5f, default(DelayParam), (DelayParam param) =>
        {
            _is_cut_off = true;
            _hero_auto.SetColor(new Color(0, 0, 0));
        });
    }


    protected override void DoProcess()
    {

        float delta_time = Time.deltaTime;

        if(_is_cut_off)
        {
            // Cutoff rises by 0.5 per second from 0: after 1 s it is 0.5, and after 2 s it reaches
            // 1.0. It keeps climbing with no upper limit.
            _cut_off += delta_time * 0.5f;
            _hero_auto.SetCutoff(_cut_off);
        }
    }

    protected override void DoExit()
    {

    }
}
