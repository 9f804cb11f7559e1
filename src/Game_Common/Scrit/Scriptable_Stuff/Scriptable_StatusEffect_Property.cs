/*
 * Turns a JSON array of status-effect rows into an array of
 * Scriptable_StatusEffect_Property_Element objects on a Unity ScriptableObject, then looks those
 * up by id. SetData reads each row by position. It skips key 0, expects id at key 1, then walks a
 * fixed sequence of effect/value key pairs. Each key name is checked, and a mismatch logs an error
 * but the position still advances. Effect cells are comma lists whose second field names a
 * STATUS_EFFECT_TRIGGER and whose later fields are floats; value cells carry durations, effect
 * names and offsets. GetElement reads the array that SetData fills.
 */
using UnityEngine;
using System;
using System.Globalization;
using DevelopeCommon;

public class Scriptable_StatusEffect_Property : ScriptableObject
{
	/// <summary>
	/// Filled by SetData with one element per JSON array entry, in source order. Each call replaces
	/// the whole array, so elements from an earlier call are dropped.
	/// </summary>
	public Scriptable_StatusEffect_Property_Element[]	_arr_data;
	public Scriptable_StatusEffect_Property()
	{

	}

	/// <summary>
	/// Malformed rows throw rather than being skipped: Enum.Parse throws on an unknown or
	/// differently cased trigger name, float.Parse throws on non-numeric text, and too few comma
	/// fields cause an index error. Because _arr_data is assigned before the loop, a throw leaves
	/// it partly filled. Every number is parsed with the invariant culture, so decimals must use a
	/// dot whatever the device locale.
	/// </summary>
	public void SetData( string json_data_txt )
	{
		JSONObject j = new JSONObject(json_data_txt);
		// Sized from the top-level list count, so an empty JSON array gives a zero-length array,
		// and GetElement then returns null for every id.
		_arr_data = new Scriptable_StatusEffect_Property_Element[j.list.Count];

		for(int i = 0; i < j.list.Count; i++)
		{
			_arr_data[i] = new Scriptable_StatusEffect_Property_Element();

			JSONObject jelement = j.list[i];
			// Keys are read by position, not looked up by name. Position 0 is never read, id must
			// sit at 1, and every block below bumps idx once per key. The JSON columns must
			// therefore appear in exactly this order; adding or removing a column shifts every
			// later check.
			int idx = 1;
			if(jelement.keys[idx] == "id" )
			{
				_arr_data[i].id = jelement.list[idx].str;
			}
			else
			{
				// A mismatch only logs. idx still advances below, so the row keeps parsing with id
				// left at its default.
				Debug.LogError("weird");
			}
			idx++;

			// Every effect column shares one layout: field 0 is not read, field 1 is the trigger
			// name, field 2 the delay and field 3 the range. For example "S,ALWAYSE,0.5,3" gives
			// stiff_trigger ALWAYSE, stiff_delay 0.5 and stiff_range 3. An empty cell leaves every
			// stiff field at its default, including the marker.
			if( jelement.keys[idx] == "stiff")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					// Setting the marker to STIFF is what records that this row has the effect.
					// Each later effect block sets its own marker in the same way.
					_arr_data[i].stiff			= STATUS_EFFECT_PROPERTY.STIFF;
					_arr_data[i].stiff_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].stiff_delay	= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].stiff_range	= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			// Declared once and reused by every value block below. Each block overwrites it only
			// when its own key name matches.
			string	value_str = string.Empty;
			if( jelement.keys[idx] == "stiff_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			// Stiff values, after DevCommon.RemoveSpace, are time, effect name and effect offset,
			// in that order. The effect name is stored as text and is not parsed.
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].stiff_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].stiff_fx = value_splited[1];
				_arr_data[i].stiff_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;

			if( jelement.keys[idx] == "stun")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].stun			= STATUS_EFFECT_PROPERTY.STUN;
					_arr_data[i].stun_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].stun_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].stun_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "stun_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].stun_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].stun_fx = value_splited[1];
				_arr_data[i].stun_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;


			if( jelement.keys[idx] == "slow")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].slow			= STATUS_EFFECT_PROPERTY.SLOW;
					_arr_data[i].slow_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].slow_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].slow_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "slow_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			// Slow takes four values rather than three: time, slow amount, effect name and offset.
			// For "2,0.3,FxA,1.5" that gives slow_time 2, slow_value 0.3, slow_fx "FxA" and
			// slow_fx_offset 1.5.
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].slow_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].slow_value = float.Parse(value_splited[1], CultureInfo.InvariantCulture);
				_arr_data[i].slow_fx = value_splited[2];
				_arr_data[i].slow_fx_offset = float.Parse(value_splited[3], CultureInfo.InvariantCulture);
			}
			idx++;

			if( jelement.keys[idx] == "poison")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].poison			= STATUS_EFFECT_PROPERTY.POISON;
					_arr_data[i].poison_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].poison_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].poison_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "poison_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			// Poison takes five values: time, damage, effect name, offset, and a poison_type
			// string in field 4. A four-field cell therefore throws an index error.
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].poison_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].poison_damage = float.Parse(value_splited[1], CultureInfo.InvariantCulture);
				_arr_data[i].poison_fx = value_splited[2];
				_arr_data[i].poison_fx_offset = float.Parse(value_splited[3], CultureInfo.InvariantCulture);
				_arr_data[i].poison_type = value_splited[4];
			}
			idx++;

			// Hold, disarm and self-invincibility repeat the stiff layout exactly: a four-field
			// effect cell, then time, effect name and offset values.
			if( jelement.keys[idx] == "hold")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].hold			= STATUS_EFFECT_PROPERTY.HOLD;
					_arr_data[i].hold_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].hold_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].hold_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "hold_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].hold_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].hold_fx = value_splited[1];
				_arr_data[i].hold_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;

			if( jelement.keys[idx] == "disarm")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].disarm			= STATUS_EFFECT_PROPERTY.DISARM;
					_arr_data[i].disarm_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].disarm_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].disarm_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "disarm_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].disarm_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].disarm_fx = value_splited[1];
				_arr_data[i].disarm_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;

			if( jelement.keys[idx] == "knock_back")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].knock_back			= STATUS_EFFECT_PROPERTY.KNOCK_BACK;
					_arr_data[i].knock_back_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].knock_back_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].knock_back_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "kb_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			// Knock-back values are only power and then time, with no effect name or offset. For
			// example "5,0.2" sets knock_back_power 5 and knock_back_time 0.2.
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].knock_back_power = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].knock_back_time = float.Parse(value_splited[1], CultureInfo.InvariantCulture);
			}
			idx++;

			if( jelement.keys[idx] == "attack_power_up")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					// The delay and range from this cell go into damage_delay and damage_range
					// rather than into ack_pow-prefixed fields.
					_arr_data[i].ack_pow			= STATUS_EFFECT_PROPERTY.ATTACK_POWER_UP;
					_arr_data[i].ack_pow_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].damage_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].damage_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "ack_pow_up_value")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				// This block splits the cell text directly, without DevCommon.RemoveSpace. Its
				// three values are time, power-up amount and projectile_value.
				string[]	value_splited = jelement.list[idx].str.Split(new char[]{','});
				_arr_data[i].ack_pow_up_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].ack_pow_up_value = float.Parse(value_splited[1], CultureInfo.InvariantCulture);
				_arr_data[i].projectile_value = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;



			if( jelement.keys[idx] == "self_invincibility")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].self_invincibility		= STATUS_EFFECT_PROPERTY.SELF_INVINCIBILITY;
					_arr_data[i].self_invincibility_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					_arr_data[i].self_invincibility_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].self_invincibility_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "self_invincibility_values")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				_arr_data[i].self_invincibility_time = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].self_invincibility_fx = value_splited[1];
				_arr_data[i].self_invincibility_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;

			// 범위 데미지
			if( jelement.keys[idx] == "range_damage")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].range_damage		= STATUS_EFFECT_PROPERTY.RANGE_DAMAGE;
					_arr_data[i].range_damage_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);

					// A trigger other than ALWAYSE is still stored. The check only writes a plain
					// Debug.Log message, not an error, and parsing carries on.
					if( _arr_data[i].range_damage_trigger != STATUS_EFFECT_TRIGGER.ALWAYSE)
					{
						Debug.Log("범위공격은 항상 ALWAYSE 가 되어야 한다.");
					}

					_arr_data[i].range_damage_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					// Range damage has one field more than the other effects: field 3 is a forward
					// point and field 4 the radius. For example "R,ALWAYSE,0,1.5,2" gives delay 0,
					// forward point 1.5 and radius 2.
					_arr_data[i].range_damage_forward_point		= float.Parse(splited[3], CultureInfo.InvariantCulture);
					_arr_data[i].range_damage_radius		= float.Parse(splited[4], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "range_damage_value")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				// The values here are a rate, an effect name and an offset, with no time field.
				_arr_data[i].range_damage_rate = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].range_damage_fx = value_splited[1];
				_arr_data[i].range_damage_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;




			if( jelement.keys[idx] == "heal")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].heal		= STATUS_EFFECT_PROPERTY.HEAL;
					_arr_data[i].heal_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					// As with range damage, a heal trigger other than ALWAYSE is kept and only
					// reported through Debug.Log, with the same message text.
					if( _arr_data[i].heal_trigger != STATUS_EFFECT_TRIGGER.ALWAYSE)
					{
						Debug.Log("범위공격은 항상 ALWAYSE 가 되어야 한다.");
					}

					_arr_data[i].heal_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].heal_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "heal_value")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				// Heal values are an add ratio, an effect name and an offset.
				_arr_data[i].heal_addratio = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].heal_fx = value_splited[1];
				_arr_data[i].heal_fx_offset = float.Parse(value_splited[2], CultureInfo.InvariantCulture);
			}
			idx++;


			// 공격력 지속
			if( jelement.keys[idx] == "attack_provide")
			{
				if(string.IsNullOrEmpty(jelement.list[idx].str) == false)
				{
					string[]	splited = jelement.list[idx].str.Split(new char[]{','});

					_arr_data[i].attack_provide		= STATUS_EFFECT_PROPERTY.ATTACK_PROVIDE;
					_arr_data[i].attack_provide_trigger	= (STATUS_EFFECT_TRIGGER)Enum.Parse(typeof(STATUS_EFFECT_TRIGGER), splited[1]);
					// Attack provide follows the same rule: the trigger is kept and only logged
					// when it is not ALWAYSE.
					if( _arr_data[i].attack_provide_trigger != STATUS_EFFECT_TRIGGER.ALWAYSE)
					{
						Debug.Log("Attack Provide은 항상 ALWAYSE 가 되어야 한다.");
					}

					_arr_data[i].attack_provide_delay		= float.Parse(splited[2], CultureInfo.InvariantCulture);
					_arr_data[i].attack_provide_range		= float.Parse(splited[3], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			idx++;

			if( jelement.keys[idx] == "attack_provide_value")
			{
				value_str = jelement.list[idx].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if( value_str.Length > 0)
			{
				value_str = DevCommon.RemoveSpace(value_str);
				string[]	value_splited = value_str.Split(new char[]{','});
				// The attack ratio comes before the time here, the reverse of the time-first order
				// in most blocks. The full order is ratio, time, effect name, offset.
				_arr_data[i].attack_provide_attackratio = float.Parse(value_splited[0], CultureInfo.InvariantCulture);
				_arr_data[i].attack_provide_time = float.Parse(value_splited[1], CultureInfo.InvariantCulture);
				_arr_data[i].attack_provide_fx = value_splited[2];
				_arr_data[i].attack_provide_fx_offset = float.Parse(value_splited[3], CultureInfo.InvariantCulture);
			}
			// This is the last key read for each row; any keys after this position are ignored.
			idx++;

		}
	}

	/// <summary>
	/// Returns the first element whose id equals the argument under ordinal, case-sensitive
	/// comparison, so when ids repeat, the later ones are never returned. A null or empty id
	/// returns null without scanning, and so does an id with no match, so callers must handle null.
	/// </summary>
	public Scriptable_StatusEffect_Property_Element GetElement( string id )
	{
		if(string.IsNullOrEmpty(id) == true )
		{
			return null;
		}

		// A linear scan whose cost grows with the row count. It reads _arr_data as SetData left
		// it.
		for(int i = 0; i < _arr_data.Length; i++)
		{
			if(id.Equals(_arr_data[i].id) == true)
			{
				return _arr_data[i];
			}
		}
		return null;
	}
}
