/*
 * Knocks the hero back from the transform given to SetInfos. On entry it takes control away, faces
 * the hero toward that target and clears queued skill input, then each frame slides it backward at
 * _power units per second. Once _time_back_ani seconds of wall-clock time have passed, it sets the
 * direction to CENTER, switches to MOVE and restores control.
 */
using UnityEngine;

public class HeroStateDamagedBack : HeroStateBase
{
    private float _power = 30f;
    private float _time_back_ani = 0.15f;
    private Transform _target_tm;
    private float _time_accum;

    public HeroStateDamagedBack()
	{
	}

   	/// <summary>
   	/// Must be called before entry, since DoEnter reads the target and then drops it.
   	/// </summary>
   	public void SetInfos(Transform target_tm, float power, float time_back_ani)
	{
        _target_tm = target_tm;
        _power = power;
        _time_back_ani = time_back_ani;
	}

	protected override void	DoInit(string obj_id)
	{
        Scriptable_Hero scriptable_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
        Scriptable_Hero_Element hero_element = scriptable_hero.GetElement(obj_id);
    }

	protected override void	DoEnter()
	{
        _parent_hero.Is_Out_Of_Control = true;

        _parent_hero.ChangeAni(_default_animation_type_enum);
        _cur_pos = _parent_hero.TransformRef.localPosition;

        Vector3 target_pos = _target_tm.localPosition;

        if (target_pos.x > _transform.localPosition.x)
        {
            _transform.forward = Vector3.right;
        }
        else
        {
            _transform.forward = Vector3.left;
        }

        _target_tm = null;
        _time_accum = Time.time;
        _parent_hero.Reset_Skill_Input();
	}

	protected override void	DoProcess()
	{
        if (_time_accum + _time_back_ani < Time.time)
        {
            _parent_hero.Move_Dir = DIR.CENTER;
            _parent_hero.ChangeState(HERO_STATE.MOVE);
            _parent_hero.Is_Out_Of_Control = false;
        }

        // Moving opposite the facing pushes the hero away from the target; with the defaults, 30
        // units/s for 0.15 s covers about 4.5 units.
        _transform.localPosition += -_transform.forward * Time.deltaTime * _power;
    }

	protected override void	DoExit()
	{
        
    }
}
