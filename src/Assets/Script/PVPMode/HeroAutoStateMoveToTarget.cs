/*
 * Each frame, walks the hero along the x axis toward its target and switches to ATTACK once it is
 * within 1.2 units.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateMoveToTarget: HeroAutoStateBase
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
        _hero_auto.ChangeAni(HERO_ANIMATION_TYPE.MOVE);
        _cur_pos = _hero_auto.TransformRef.position;
    }


    protected override void DoProcess()
    {

        float delta_time = Time.deltaTime;

        // Compares the squared distance with 1.44 to avoid a square root. On arrival it also sets
        // the camera flag that marks the PVP camera move as complete.
        if((_cur_pos - _target_transform.position).sqrMagnitude < 1.2f * 1.2f)
        {
            _hero_auto.ChangeState(HERO_AUTO_STATE.ATTACK);

            Camera_Move.Inst.Is_PVP_Camera_Move_Completed = true;

            return;
        }

        // Moves 10 units per second along x only, for example 0.16 units in a 0.016 s frame, and
        // turns to face the direction of travel. When the x values are equal, the hero does not
        // move.
        if (_cur_pos.x < _target_transform.position.x)
        {
            _cur_pos.x += delta_time * _speed;
            _transform.forward = Vector3.right;
        }
        else if (_cur_pos.x > _target_transform.position.x)
        {
            _cur_pos.x -= delta_time * _speed;
            _transform.forward = Vector3.left;
        }


        // Only x has changed, so y and z keep the values from _cur_pos.
        _hero_auto.TransformRef.position = _cur_pos;
    }
    protected override void DoExit()
    {

    }
}
