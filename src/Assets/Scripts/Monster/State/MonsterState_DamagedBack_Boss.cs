/*
 * Boss knock-back damage state: DoInit sets _time_back_ani to 0.2 for every obj_id, and entry,
 * processing and exit are left to MonsterStateDamagedBack.
 */
using UnityEngine;

public class MonsterStateDamagedBackBoss : MonsterStateDamagedBack
{
	protected override void DoInit(string obj_id)
	{			
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		Scriptable_Boss_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

		this._time_back_ani = 0.2f;
	}

	protected override void DoEnter()
	{
		base.DoEnter ();
	}

	protected override void DoProcess()
	{
		base.DoProcess ();
	}

	protected override void DoExit()
	{
		base.DoExit ();
	}
}
