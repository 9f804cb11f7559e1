/*
 * Walks the hero along x by the input direction, facing that way and keeping the MOVE or IDLE
 * animation in step, and writes the tracked position to the transform every frame. On entry it
 * clears skill input and the AvoidHash and, under auto control, puts the auto controller in its
 * MOVE state.
 */
using UnityEngine;

public class HeroStateMove : HeroStateBase
{
    private float _speed;

    public HeroStateMove()
	{
	}
	
	protected override void	DoInit(string obj_id)
	{
        Scriptable_Hero scriptable_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element hero_element = scriptable_hero.GetElement(obj_id);

        _speed = 10f;
    }

	protected override void	DoEnter()
	{
	    _parent_hero.ChangeAni(HERO_ANIMATION_TYPE.MOVE);
        _cur_pos = _parent_hero.TransformRef.position;

        _parent_hero.Reset_Skill_Input();

        if (_parent_hero.IsAutoControl())
        {
            AutoController auto_controller = _parent_hero.GetAutoController();
            auto_controller.ChangeState( AUTO_TYPE.MOVE);
        }

        _parent_hero.AvoidHash.Clear();
	}

	protected override void	DoProcess()
	{
        HERO_ANIMATION_TYPE cur_hero_ani = _parent_hero.Cur_Animation_Enum;
        float ani_delta = Time.deltaTime * _ani_speed;

        if (_parent_hero.Move_Dir == DIR.LEFT)
        {
            // Distance is speed times scaled delta: 10 × 0.016 s at speed 1 moves the hero 0.16
            // units per frame.
            _cur_pos.x -= ani_delta * _speed;
            _transform.forward = Vector3.left;

            // The animation is changed only when it differs, so a running clip is not restarted
            // each frame.
            if (cur_hero_ani != HERO_ANIMATION_TYPE.MOVE)
            {
                _parent_hero.ChangeAni(HERO_ANIMATION_TYPE.MOVE);
            }
        }
        else if (_parent_hero.Move_Dir == DIR.RIGHT)
        {
            _cur_pos.x += ani_delta * _speed;
            _transform.forward = Vector3.right;

            if (cur_hero_ani != HERO_ANIMATION_TYPE.MOVE)
            {
                _parent_hero.ChangeAni(HERO_ANIMATION_TYPE.MOVE);
            }
        }
        else
        {
            if (cur_hero_ani != HERO_ANIMATION_TYPE.IDLE)
            {
                _parent_hero.ChangeAni(HERO_ANIMATION_TYPE.IDLE);
            }
        }

        _parent_hero.TransformRef.position = _cur_pos;
    }

	protected override void	DoExit()
	{
    }
    /// <summary>
    /// Updates _cur_pos as well; otherwise DoProcess would write the old position back on the next
    /// frame.
    /// </summary>
    protected override void	DoSetPos(Vector3 pos)
    {
        _cur_pos = pos;
        _parent_hero.TransformRef.position = _cur_pos;
    }
}
