/*
 * On entry, sets the global game-over flag that the attack state's timers check, plays the death
 * animation and clears queued skill input; it does nothing per frame.
 */
using UnityEngine;

public class HeroStateDie : HeroStateBase
{
    private float _speed;

    public HeroStateDie()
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
        StaticClass_InGame.IS_GAME_OVER = true;

        _parent_hero.ChangeAni(_default_animation_type_enum);
        _cur_pos = _parent_hero.TransformRef.position;

        _parent_hero.Reset_Skill_Input();
    }

	protected override void	DoProcess()
	{

    }

	protected override void	DoExit()
	{

    }
}
