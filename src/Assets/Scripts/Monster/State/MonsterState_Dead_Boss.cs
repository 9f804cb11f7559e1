/*
 * Boss death state. DoInit stores the boss entry and, when its death animation uses a curve, the
 * curve key. DoEnter does not call the base entry. It plays the DEAD animation, resets the curve
 * and cut-off fields, turns the boss to face its target, tints it, later sets _is_cut_off and a
 * black colour, and awards spirit and coins.
 */
using UnityEngine;

//--------------------------------------------------------------------------//
public class MonsterStateDeadBoss : MonsterStateDead
{
	/// <summary>
	/// Kept as a field, unlike the other boss states, which hold their entry only in a local.
	/// </summary>
	Scriptable_Boss_Element boss_element;

	protected override void DoInit(string obj_id)
	{
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		boss_element = scriptable_monster.GetElement(obj_id);

		this._is_ani_curve = boss_element.is_dead_ani_curve;

		if(this._is_ani_curve == true)
		{
			this._animation_curve_ani_key = this._monster_base.GetAnimationName(this._default_animation_type_enum);
		}
	}
	//--------------------------------------------------------------------------//

	protected override void DoEnter()
	{		
		_monster_base.ChangeAni(MONSTER_ANIMATION_TYPE.DEAD, false);

		// 물리 계산 리셋
		this._stumble_curve_pos_to_delete = Vector3.zero;
		this._is_cut_off = false;
		this._cut_off = 0.0f;
		this._time_accum = 0.0f;
		this._curve_pos = Vector3.zero;

		Vector3 hero_pos = this._monster_base.TargetTm.position;
		// Facing follows the x axis only: a target at x 5 and a boss at x 3 face right, and equal
		// x falls to left.
		if (hero_pos.x > this._transform.position.x) 
		{
			this._transform.forward = Vector3.right;
		}
		else 
		{
			this._transform.forward = Vector3.left;
		}

		_monster_base.SetColor(new Color(10, 10, 10));
		// The lambda runs after a delay of 2 through the scaled delay helper; the tint is replaced
		// and the cut-off starts only then.
		DevelopeCommon.DelayFunCallScale.Inst.CallBack(2, new DevelopeCommon.DelayParam(), (param) =>
		{
			_is_cut_off = true;
			_monster_base.SetColor(new Color(0, 0, 0));
		});

		// The bonus reads the inherited scriptable_monster_element and stays 0 when that field is
		// null; the int cast drops any fraction, so 2.7 becomes 2.
		int tmp_spirit_bonus_weight = 0;
		if (this.scriptable_monster_element != null)
			tmp_spirit_bonus_weight = (int)this.scriptable_monster_element.spirit_bonus_weight;
		
		StaticClass_InGame.SPIRIT_COUNT += tmp_spirit_bonus_weight;
		// Only the last SpawnCoin argument depends on Is_Boss: 2f for a boss, 1f otherwise.
		if (_monster_base.Is_Boss)
		{
			CoinCreator.Inst.SpawnCoin(_monster_base.TransformRef.position, tmp_spirit_bonus_weight, false, 2f);
		}
		else
		{
			CoinCreator.Inst.SpawnCoin(_monster_base.TransformRef.position, tmp_spirit_bonus_weight, false, 1f);
		}
	}
	
	protected override void DoProcess()
	{
		base.DoProcess ();
	}

	protected override void DoExit()
	{
		base.DoExit();
	}
}
