/*
 * Turns one boss attack slot from the boss data table into the settings of a MonsterStateAttack.
 * DoInit looks up the boss entry for obj_id. It checks which of ATTACK_1, ATTACK_2 or ATTACK_3
 * this state instance stands for and copies that slot's animation window, curve flag, effect,
 * knock-back, projectile and magic values into inherited fields. Enter, process and exit add
 * nothing and call straight through to the base attack state.
 */
using UnityEngine;

public class MonsterStateAttackBoss : MonsterStateAttack
{
	protected override void DoInit(string obj_id)
	{
		// The as cast yields null when the "boss" object is not a Scriptable_Boss, and the
		// GetElement call on the next line would then throw a NullReferenceException.
		Scriptable_Boss scriptable_monster = MainGame.Inst.GetScriptableObject("boss") as Scriptable_Boss;
		Scriptable_Boss_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);

		// Knock-back starts false so that a state enum outside the three attack slots never gets
		// knock-back, while every other field keeps whatever value it already had.
		Is_Knock_Back = false;
		stat_graph_key = scriptable_monster_element.stat_graph_key;

		// The enum holds one value, so at most one of these three independent blocks runs; for
		// ATTACK_2, for example, _attack_start_time comes from ani_attack_2_start_time and
		// _projectile_id from projectile_2.
		if (this._monster_state_enum == MONSTER_STATE.ATTACK_1)
		{
			this._attack_start_time = scriptable_monster_element.ani_attack_1_start_time;
			this._attack_end_time = scriptable_monster_element.ani_attack_1_end_time;
			this._is_ani_curve = scriptable_monster_element.is_attack1_curve;

			this._effect_name = scriptable_monster_element.attack_1_effect_name;
			this._effect_offset = scriptable_monster_element.attack_1_effect_offset;
			this._effect_delay = scriptable_monster_element.attack_1_effect_delay_time;
			this.Is_Knock_Back = scriptable_monster_element.is_knock_back_1;

			this._projectile_id = scriptable_monster_element.projectile_1;
			this._projectile_delay_time = scriptable_monster_element.projectile_1_delay_time;
			this._projectile_bone_type = scriptable_monster_element.projectile_1_bone_type;

			this._magic_signal_fx = scriptable_monster_element.magic_1_signal_fx;
			this._magic_fx = scriptable_monster_element.magic_1_fx;
			this._magic_random_radius = scriptable_monster_element.magic_1_random_radius;
			this._magic_delay_time = scriptable_monster_element.magic_1_delay_time;
			this._magic_damage_delay_time = scriptable_monster_element.magic_1_damage_delay_time;
			this._magic_damage_range = scriptable_monster_element.magic_1_damage_range;
		}

		if (this._monster_state_enum == MONSTER_STATE.ATTACK_2)
		{
			this._attack_start_time = scriptable_monster_element.ani_attack_2_start_time;
			this._attack_end_time = scriptable_monster_element.ani_attack_2_end_time;
			this._is_ani_curve = scriptable_monster_element.is_attack2_curve;

			this._effect_name = scriptable_monster_element.attack_2_effect_name;
			this._effect_offset = scriptable_monster_element.attack_2_effect_offset;
			this._effect_delay = scriptable_monster_element.attack_2_effect_delay_time;
			this.Is_Knock_Back = scriptable_monster_element.is_knock_back_2;

			this._projectile_id = scriptable_monster_element.projectile_2;
			this._projectile_delay_time = scriptable_monster_element.projectile_2_delay_time;
			this._projectile_bone_type = scriptable_monster_element.projectile_2_bone_type;

			this._magic_signal_fx = scriptable_monster_element.magic_2_signal_fx;
			this._magic_fx = scriptable_monster_element.magic_2_fx;
			this._magic_random_radius = scriptable_monster_element.magic_2_random_radius;
			this._magic_delay_time = scriptable_monster_element.magic_2_delay_time;
			this._magic_damage_delay_time = scriptable_monster_element.magic_2_damage_delay_time;
			this._magic_damage_range = scriptable_monster_element.magic_1_damage_range;
		}

		if (this._monster_state_enum == MONSTER_STATE.ATTACK_3)
		{
			this._attack_start_time = scriptable_monster_element.ani_attack_3_start_time;
			this._attack_end_time = scriptable_monster_element.ani_attack_3_end_time;
			this._is_ani_curve = scriptable_monster_element.is_attack3_curve;

			this._effect_name = scriptable_monster_element.attack_3_effect_name;
			this._effect_offset = scriptable_monster_element.attack_3_effect_offset;
			this._effect_delay = scriptable_monster_element.attack_3_effect_delay_time;
			this.Is_Knock_Back = scriptable_monster_element.is_knock_back_3;

			this._projectile_id = scriptable_monster_element.projectile_3;
			this._projectile_delay_time = scriptable_monster_element.projectile_3_delay_time;
			this._projectile_bone_type = scriptable_monster_element.projectile_3_bone_type;

			this._magic_signal_fx = scriptable_monster_element.magic_3_signal_fx;
			this._magic_fx = scriptable_monster_element.magic_3_fx;
			this._magic_random_radius = scriptable_monster_element.magic_3_random_radius;
			this._magic_delay_time = scriptable_monster_element.magic_3_delay_time;
			this._magic_damage_delay_time = scriptable_monster_element.magic_3_damage_delay_time;
			this._magic_damage_range = scriptable_monster_element.magic_1_damage_range;
		}

		// The curve key is looked up only when the chosen slot uses a curve, and it is always
		// taken from the default animation type rather than from the attack slot.
		if(this._is_ani_curve == true)
		{
			this._animation_curve_ani_key = this._monster_base.GetAnimationName(this._default_animation_type_enum);
		}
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
