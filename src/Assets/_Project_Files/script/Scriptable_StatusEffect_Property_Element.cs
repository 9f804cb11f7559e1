/*
 * Holds the settings for one status-effect entry as a flat set of public fields, with no behavior
 * of its own. Each effect kind (stiff, stun, slow, poison, hold, disarm, knock back, attack-power
 * buff, invincibility, range damage, heal, attack provide) has a block of fields. Each block
 * starts with a STATUS_EFFECT_PROPERTY value and a STATUS_EFFECT_TRIGGER, followed by that
 * effect's numbers, and most blocks also have an effect name and offset. Code elsewhere reads
 * whichever blocks it needs. Nothing here links one block to another or checks the values.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store instances, and show their fields in the Inspector, when
/// they are held in a field of a serialized object.
/// </summary>
[System.Serializable]
public class Scriptable_StatusEffect_Property_Element
{
	/// <summary>
	/// String fields initialized to string.Empty are not null when an instance is built with new,
	/// so reading them before any data is assigned does not return null.
	/// </summary>
	public string           id = string.Empty;
	public OBJECT_TYPE      _parent_object_type;

	/////////////////////////////////////////////////////////////////
	//  경직효과 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   stiff;
	/// <summary>
	/// Each block pairs its property value with a trigger, and the floats after them share the
	/// block's name prefix.
	/// </summary>
	public STATUS_EFFECT_TRIGGER    stiff_trigger;

	public float stiff_delay;
	public float stiff_range;
	public float stiff_time;        // 지속시간
	public string stiff_fx = string.Empty;
	public float stiff_fx_offset;

	//////////////////////////////////////////////////////////////////
	//  기절 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   stun;
	public STATUS_EFFECT_TRIGGER    stun_trigger;

	public float stun_delay;
	public float stun_range;
	public float stun_time;
	public string stun_fx = string.Empty;
	public float stun_fx_offset;
	//////////////////////////////////////////////////////////////////
	//  감속 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   slow;
	public STATUS_EFFECT_TRIGGER    slow_trigger;

	public float slow_delay;
	public float slow_range;
	public float slow_time;
	public float slow_value;
	public string slow_fx = string.Empty;
	public float slow_fx_offset;
	//////////////////////////////////////////////////////////////////
	//  중독 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   poison;
	public STATUS_EFFECT_TRIGGER    poison_trigger;
	public float poison_delay;
	public float poison_range;
	public float poison_time;
	public float poison_damage;
	public string poison_fx = string.Empty;
	/// <summary>
	/// The poison block is the only one with a second string besides its effect name.
	/// </summary>
	public string poison_type = string.Empty;
	public float poison_fx_offset;
	
	//////////////////////////////////////////////////////////////////
	//  구속(hold) 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   hold;
	public STATUS_EFFECT_TRIGGER    hold_trigger;
	public float hold_delay;
	public float hold_range;
	public float hold_time;
	public string hold_fx;
	public float hold_fx_offset;
	
	//////////////////////////////////////////////////////////////////
	//  무장해제 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   disarm;
	public STATUS_EFFECT_TRIGGER    disarm_trigger;

	public float disarm_delay;
	public float disarm_range;
	public float disarm_time;
	public string disarm_fx = string.Empty;
	public float disarm_fx_offset;
	//////////////////////////////////////////////////////////////////
	//  넉백 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   knock_back;
	/// <summary>
	/// Knock back has no effect name or offset. Instead it adds a power value beside its delay,
	/// range and duration.
	/// </summary>
	public STATUS_EFFECT_TRIGGER    knock_back_trigger;

	public float knock_back_delay;
	public float knock_back_range;
	public float knock_back_power;
	public float knock_back_time;
	
	//////////////////////////////////////////////////////////////////
	//  공격력 버프 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   ack_pow;
	public STATUS_EFFECT_TRIGGER    ack_pow_trigger;

	/// <summary>
	/// The attack-power block's delay and range use a damage_ prefix instead of ack_pow_, so
	/// searching for the block's prefix will not find them.
	/// </summary>
	public float damage_delay;
	public float damage_range;
	public float ack_pow_up_time;      // 버프 지속시간
	public float ack_pow_up_value;
	/// <summary>
	/// projectile_value belongs to the attack-power block, which has no effect name or offset
	/// field.
	/// </summary>
	public float projectile_value;
	
	//////////////////////////////////////////////////////////////////
	//  무적 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   self_invincibility;
	public STATUS_EFFECT_TRIGGER    self_invincibility_trigger;

	public float self_invincibility_delay;
	public float self_invincibility_range;
	public float self_invincibility_time;           // 지속시간
	public string self_invincibility_fx = string.Empty;
	public float self_invincibility_fx_offset;
	//////////////////////////////////////////////////////////////////
	//  범위 데미지 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   range_damage;
	/// <summary>
	/// Range damage has no range or duration fields. It uses a forward point and radius to place
	/// and size its area, plus a rate.
	/// </summary>
	public STATUS_EFFECT_TRIGGER    range_damage_trigger;

	public float range_damage_delay;
	public float range_damage_forward_point;        // 범위 데미지 중심 위치
	public float range_damage_radius;               // 범위 데미지 원 크기
	public float range_damage_rate;
	public string range_damage_fx = string.Empty;
	public float range_damage_fx_offset;
	//////////////////////////////////////////////////////////////////
	//  치료 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   heal;
	public STATUS_EFFECT_TRIGGER    heal_trigger;
	public float heal_delay;
	public float heal_range;
	public float heal_time;
	public float heal_addratio;
	public string heal_fx = string.Empty;
	public float heal_fx_offset;
	
	//////////////////////////////////////////////////////////////////
	//  공격력증가 설정 정보
	//////////////////////////////////////////////////////////////////
	public STATUS_EFFECT_PROPERTY   attack_provide;
	public STATUS_EFFECT_TRIGGER    attack_provide_trigger;
	public float attack_provide_delay;
	public float attack_provide_range;
	public float attack_provide_attackratio;
	public float attack_provide_time;
	public string attack_provide_fx = string.Empty;
	public float attack_provide_fx_offset;
}
