/*
 * Boss hit state. DoInit looks up the boss entry for obj_id but sets no field from it, so
 * entering, positioning, processing and exit all behave as in MonsterStateHit.
 */
using UnityEngine;

public class MonsterStateHitBoss : MonsterStateHit
{
	protected override void DoInit(string obj_id)
	{
		// If "boss" is not a Scriptable_Boss, this as cast gives null, and the next line throws.
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		Scriptable_Boss_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
	}
	//--------------------------------------------------------------------------//

	protected override void DoEnter()
	{
		base.DoEnter();
	}
	//--------------------------------------------------------------------------//

	protected override void DoSetPos(Vector3 pos)
	{
		base.DoSetPos(pos);
	}
	//--------------------------------------------------------------------------//

	protected override void DoProcess()
	{
		base.DoProcess();
	}
	//--------------------------------------------------------------------------//

	protected override void DoExit()
	{
		base.DoExit();
	}
	//--------------------------------------------------------------------------//
}
