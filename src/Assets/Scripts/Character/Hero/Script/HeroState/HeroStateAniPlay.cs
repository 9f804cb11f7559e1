/*
 * Plays the default animation once and, after its length on the scaled delay timer, switches the
 * hero to MOVE.
 */
using UnityEngine;

public class HeroStateAniPlay : HeroStateBase
{
	private int _enter_id = 0;

	public HeroStateAniPlay()
	{
	}
	
	protected override void	DoInit(string obj_id)
	{
		Scriptable_Hero scriptable_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
		Scriptable_Hero_Element hero_element = scriptable_hero.GetElement(obj_id);
	}

	protected override void	DoEnter()
	{
		_parent_hero.ChangeAni(_default_animation_type_enum);
		_cur_pos = _parent_hero.TransformRef.position;
		// Each entry and each exit bumps the counter, so a callback scheduled by an earlier entry
		// sees a mismatch and does nothing.
		int enter_id = ++_enter_id;

		DevelopeCommon.DelayFunCallScale.Inst.CallBack(_parent_hero.GetAniLength(_default_animation_type_enum),
           default(DevelopeCommon.DelayParam),
           (param) =>
           {
               if (enter_id == _enter_id)
                   _parent_hero.ChangeState(HERO_STATE.MOVE);
           }
       );
	}
	
	protected override void	DoProcess()
	{

	}
	
	protected override void	DoExit()
	{
		++_enter_id;

	}
}
