/*
 * Victory hero state: entering it marks the game as over, plays the state's default animation,
 * stores the hero's current position and clears pending skill input; processing and exit do
 * nothing.
 */
using UnityEngine;

public class HeroStateVictory : HeroStateBase
{
	float _speed;

	protected override void DoInit(string obj_id)
	{
		Scriptable_Hero scriptalbe_hero = MainGame.Inst.GetScriptableObject("hero") as Scriptable_Hero;
		Scriptable_Hero_Element hero_element = scriptalbe_hero.GetElement(obj_id);

		_speed = 10.0f;
	}

	protected override void DoEnter()
	{
		// The game-over flag is a shared static value, so it is set before anything else in this
		// hero's entry.
		StaticClass_InGame.IS_GAME_OVER = true;

		this._parent_hero.ChangeAni(this._default_animation_type_enum);
		this._cur_pos = this._parent_hero.TransformRef.position;

		this._parent_hero.Reset_Skill_Input();
	}

	protected override void DoProcess()
	{
		
	}

	protected override void DoExit()
	{

	}
}
