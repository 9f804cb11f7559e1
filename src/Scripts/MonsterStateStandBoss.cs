/*
 * Boss variant of the standing state: init looks up the boss data entry for the id, while enter,
 * position, process and exit defer to the base stand behaviour.
 */
using UnityEngine;

public class MonsterStateStandBoss : MonsterStateStand
{
	#region implemented abstract members of MonsterStateBase

	protected override void DoInit (string obj_id)
	{
		// The as cast gives null when the "boss" object is not a Scriptable_Boss, so the next
		// lookup would then throw.
		Scriptable_Boss so_monster = MainGame.Inst.GetScriptableObject( "boss" ) as Scriptable_Boss;
		Scriptable_Boss_Element element_mon = so_monster.GetElement(obj_id);

	}

	protected override void DoEnter ()
	{
		base.DoEnter ();
	}

	protected override void DoSetPos (Vector3 pos)
	{
		base.DoSetPos (pos);
	}

	protected override void DoProcess()
	{
		base.DoProcess ();
	}

	protected override void DoExit ()
	{
		base.DoExit ();
	}


	#endregion

}
