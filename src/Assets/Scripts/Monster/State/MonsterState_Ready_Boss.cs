/*
 * Boss ready state that holds the boss before it moves. DoEnter plays the default animation,
 * records the position and schedules a switch to MOVE after a delay of 1.0, keeping the returned
 * index. Exit and script disable both cancel that index, so the pending switch cannot fire after
 * the state has been left.
 */
using UnityEngine;

//--------------------------------------------------------------------------//
public class MonsterStateReadyBoss : MonsterStateBase
{
	/// <summary>
	/// Index returned by DelayCallback; it is 0 until DoEnter first runs.
	/// </summary>
	private int _delay_index = 0;

	protected override void DoInit(string obj_id)
	{	
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		Scriptable_Boss_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
	}
	//--------------------------------------------------------------------------//

	protected override void DoEnter()
	{
		this._monster_base.ChangeAni(this._default_animation_type_enum, true);
		this._cur_pos = this._monster_base.TransformRef.position;

		this._delay_index = DelayCallbackManager.DelayCallback(1.0f, () =>
		{
			this._monster_base.ChangeState(MONSTER_STATE.MOVE);
		});
	}
	//--------------------------------------------------------------------------//

	protected override void DoSetPos(Vector3 pos)
	{
		// The stored position and the transform are updated together, so _cur_pos always matches
		// where the boss stands; DoProcess does nothing, and only the scheduled callback ends this
		// state.
		this._cur_pos = pos;
		this._transform.position = this._cur_pos;
	}
	//--------------------------------------------------------------------------//

	protected override void DoProcess()
	{
	}
	//--------------------------------------------------------------------------//

	protected override void DoExit()
	{
		DelayCallbackManager.CancelDelayCallback(this._delay_index);
	}
	//--------------------------------------------------------------------------//

	protected override void DoOnScripttDisable()
	{
		DelayCallbackManager.CancelDelayCallback(this._delay_index);
	}
	//--------------------------------------------------------------------------//
}
