/*
 * Holds per-unit boss and monster settings and fills them from four JSON tables. SetData must be
 * called first: it creates one Scriptable_Boss_Element per array entry and reads the id, type and
 * skill keys. SetAnimationSettingData, SetAttackSettingData and SetSoundSettingData then write
 * into those same elements by row position, not by the id each row carries. Their tables therefore
 * need the same row order as the first table and no more rows than it. Every parser walks a row's
 * keys at fixed positions, logs an error on a key mismatch and moves on. GetElement then finds an
 * element by id.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// One unit's settings. Any field that no table writes keeps the initializer below. For example, a
/// unit whose attack cells are never parsed keeps attack ranges of 1, and a unit with empty sound
/// cells keeps sound counts of 1.
/// </summary>
[System.Serializable]
public class Scriptable_Boss_Element
{
	public string id = string.Empty;
	public string nick_name = string.Empty;
	public bool is_boss;
	public string stat_graph_key = string.Empty;
	public MONSTER_TYPE monster_type;
	/// <summary>
	/// Only SetData writes this field, from the sprit_bonus_weight column, and that parse replaces
	/// the default of 1.
	/// </summary>
	public float spirit_bonus_weight = 1f;

	public string skill_1;
	public string skill_2;
	public string skill_3;
	public string skill_4;
	public string skill_5;

	public string ani_idle_1 = string.Empty;
	public string ani_idle_2 = string.Empty;
	public string ani_hit = string.Empty;
	public string ani_walk = string.Empty;
	/// <summary>
	/// Second comma field of the ani_walk column, e.g. 1.2 from "walk,1.2". It stays 1 only if that
	/// column is never parsed for this row.
	/// </summary>
	public float ani_walk_speed = 1f;
	public string ani_stun = string.Empty;

	public string ani_attack_1 = string.Empty;
	/// <summary>
	/// Start and end times are the second and third comma fields of the ani_attack_1 cell and are
	/// read as invariant-culture floats.
	/// </summary>
	public float ani_attack_1_start_time;
	public float ani_attack_1_end_time;
	public bool is_attack1_curve;
	public string ani_attack_2 = string.Empty;
	public float ani_attack_2_start_time;
	public float ani_attack_2_end_time;
	public bool is_attack2_curve;
	public string ani_attack_3 = string.Empty;
	public float ani_attack_3_start_time;
	public float ani_attack_3_end_time;
	public bool is_attack3_curve;
	public string ani_dead = string.Empty;
	public bool is_dead_ani_curve;

	public string ani_skill_1 = string.Empty;
	public string ani_skill_2 = string.Empty;
	public string ani_skill_3 = string.Empty;
	public string ani_skill_4 = string.Empty;
	public string ani_skill_5 = string.Empty;

	/// <summary>
	/// Filled from the second comma field of each ani_skill cell. It is true only when that field
	/// contains TRUE in any letter case.
	/// </summary>
	public bool is_ani_skill_1_curve;
	public bool is_ani_skill_2_curve;
	public bool is_ani_skill_3_curve;
	public bool is_ani_skill_4_curve;
	public bool is_ani_skill_5_curve;

	public string attack_1_effect_name = string.Empty;
	public float attack_1_effect_offset;
	public float attack_1_effect_delay_time;
	public string attack_2_effect_name = string.Empty;
	public float attack_2_effect_offset;
	public float attack_2_effect_delay_time;
	public string attack_3_effect_name = string.Empty;
	public float attack_3_effect_offset;
	public float attack_3_effect_delay_time;

	/// <summary>
	/// Read from the attack_1 column. An empty cell stores enum value 0 instead of parsing a name.
	/// </summary>
	public MONSTER_STATE attack_1_state;
	public float attack_1_probability;
	public bool is_knock_back_1 = false;
	/// <summary>
	/// SetAttackSettingData writes 0 here for an empty cell, so the default of 1 survives only when
	/// that method never reaches this row.
	/// </summary>
	public float attack_1_range = 1f;
	public string projectile_1 = string.Empty;
	public float projectile_1_delay_time = 0f;
	/// <summary>
	/// Third comma field of the projectile_1_values cell, parsed as a BONE_TYPE name.
	/// </summary>
	public BONE_TYPE projectile_1_bone_type;
	public string magic_1_signal_fx = string.Empty;
	public string magic_1_fx = string.Empty;
	public float magic_1_random_radius = 0f;
	public float magic_1_delay_time = 0f;
	public float magic_1_damage_delay_time = 0f;
	public float magic_1_damage_range = 0f;

	public MONSTER_STATE attack_2_state;
	public float attack_2_probability = 0;
	public bool is_knock_back_2 = false;
	public float attack_2_range = 1f;
	public string projectile_2 = string.Empty;
	public float projectile_2_delay_time = 0f;
	public BONE_TYPE projectile_2_bone_type;
	public string magic_2_signal_fx = string.Empty;
	public string magic_2_fx = string.Empty;
	public float magic_2_random_radius = 0f;
	public float magic_2_delay_time = 0f;
	public float magic_2_damage_delay_time = 0f;
	public float magic_2_damage_range = 0f;

	public MONSTER_STATE attack_3_state;
	public float attack_3_probability = 0;
	public bool is_knock_back_3 = false;
	public float attack_3_range = 1f;
	public string projectile_3 = string.Empty;
	public float projectile_3_delay_time = 0f;
	public BONE_TYPE projectile_3_bone_type;
	public string magic_3_signal_fx = string.Empty;
	public string magic_3_fx = string.Empty;
	public float magic_3_random_radius = 0f;
	public float magic_3_delay_time = 0f;
	public float magic_3_damage_delay_time = 0f;
	public float magic_3_damage_range = 0f;

	/// <summary>
	/// Set to the number of comma fields divided by two, i.e. the count of name,delay pairs read
	/// from the attack sound cell. An empty cell leaves it at 1.
	/// </summary>
	public int attack_1_sound_count = 1;
	public string attack_1_sound_1 = string.Empty;
	public float attack_1_delay_1 = 0;
	public string attack_1_sound_2 = string.Empty;
	public float attack_1_delay_2 = 0;

	public int attack_2_sound_count = 1;
	public string attack_2_sound_1 = string.Empty;
	public float attack_2_delay_1 = 0;
	public string attack_2_sound_2 = string.Empty;
	public float attack_2_delay_2 = 0;

	public int attack_3_sound_count = 1;
	public string attack_3_sound_1 = string.Empty;
	public float attack_3_delay_1 = 0;
	public string attack_3_sound_2 = string.Empty;
	public float attack_3_delay_2 = 0;

	/// <summary>
	/// Skill sound slots allow up to three name,delay pairs, while attack slots allow two.
	/// </summary>
	public int skill_1_sound_count = 1;
	public string skill_1_sound_1 = string.Empty;
	public float skill_1_delay_1 = 0;
	public string skill_1_sound_2 = string.Empty;
	public float skill_1_delay_2 = 0;
	public string skill_1_sound_3 = string.Empty;
	public float skill_1_delay_3 = 0;

	public int skill_2_sound_count = 1;
	public string skill_2_sound_1 = string.Empty;
	public float skill_2_delay_1 = 0;
	public string skill_2_sound_2 = string.Empty;
	public float skill_2_delay_2 = 0;
	public string skill_2_sound_3 = string.Empty;
	public float skill_2_delay_3 = 0;

	public int skill_3_sound_count = 1;
	public string skill_3_sound_1 = string.Empty;
	public float skill_3_delay_1 = 0;
	public string skill_3_sound_2 = string.Empty;
	public float skill_3_delay_2 = 0;
	public string skill_3_sound_3 = string.Empty;
	public float skill_3_delay_3 = 0;

	public int skill_4_sound_count = 1;
	public string skill_4_sound_1 = string.Empty;
	public float skill_4_delay_1 = 0;
	public string skill_4_sound_2 = string.Empty;
	public float skill_4_delay_2 = 0;
	public string skill_4_sound_3 = string.Empty;
	public float skill_4_delay_3 = 0;

	/// <summary>
	/// Filled from a single name,delay pair. Unlike the other sounds, no count is kept for it.
	/// </summary>
	public string dead_sound = string.Empty;
	public float dead_delay = 0;
}

public class Scriptable_Boss : ScriptableObject
{
	public Scriptable_Boss_Element[] _arr_data;
	#region method
	/// <summary>
	/// Replaces any previous _arr_data. The other Set...Data methods index into this array, so
	/// calling them before this one, or with more rows than it holds, runs out of range.
	/// </summary>
	public void SetData(string json_data_txt)
	{
		JSONObject node = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Boss_Element[node.list.Count];

		for (int j = 0; j < node.list.Count; ++j)
		{
			_arr_data[j] = new Scriptable_Boss_Element();
			var sub_node = node.list[j];
			var index = 0;
			//id
			if (sub_node.keys[index] == "id") {
				_arr_data[j].id = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			index++;
			//nick_name
			index++;
			// A second increment skips position 1, so nick_name is expected at position 2, and
			// whatever column sits at position 1 is never read.
			if (sub_node.keys[index] == "nick_name") {
				_arr_data[j].nick_name = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//is_boss
			if (sub_node.keys[index] == "is_boss") {
				// Any text containing "true" in any letter case sets the flag, e.g. "TRUE" or
				// "True". Everything else, including an empty cell, gives false.
				_arr_data[j].is_boss = sub_node.list[index].str.ToLower ().Contains("true");
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//stat_graph_key
			if (sub_node.keys[index] == "stat_graph_key") {
				_arr_data[j].stat_graph_key = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;

			//monster_type
			if (sub_node.keys[index] == "monster_type") {
				
				// The cell is uppercased before Enum.Parse, so only upper-case MONSTER_TYPE names
				// can match. An unknown name throws and stops the whole load.
				_arr_data [j].monster_type = (MONSTER_TYPE)System.Enum.Parse (typeof(MONSTER_TYPE), sub_node.list [index].str.ToUpper ());
			}
			else {
				Debug.LogError ("weird");
			}
			index++;

			//sprit_bonus_weight
			if (sub_node.keys[index] == "sprit_bonus_weight") {
				// Invariant culture makes "1.5" parse as one and a half whatever the device
				// locale. An empty or non-numeric cell throws FormatException here, since this
				// column has no empty-text check.
				_arr_data[j].spirit_bonus_weight = float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			index++;

			//skill_1
			if (sub_node.keys[index] == "skill_1") {

				// The five skill columns are stored as raw text with no parsing or trimming.
				_arr_data[j].skill_1 = sub_node.list[index].str;
			}
			else {
				Debug.LogError ("weird");
			}
			index++;

			//skill_2
			if (sub_node.keys[index] == "skill_2") {
				_arr_data[j].skill_2 = sub_node.list[index].str;
			}
			else {
				Debug.LogError ("weird");
			}
			index++;

			//skill_3
			if (sub_node.keys[index] == "skill_3") {
				_arr_data[j].skill_3 = sub_node.list[index].str;
			}
			else {
				Debug.LogError ("weird");
			}
			index++;

			//skill_4
			if (sub_node.keys[index] == "skill_4") {
				_arr_data[j].skill_4 = sub_node.list[index].str;
			}
			else {
				Debug.LogError ("weird");
			}
			index++;

			//skill_5
			if (sub_node.keys[index] == "skill_5") {
				_arr_data[j].skill_5 = sub_node.list[index].str;
			}
			else {
				Debug.LogError ("weird");
			}
			// The index then moves past skill_5 to the next key, which this method does not read
			// before moving to the next row.
			index++;

		}
	}

	/// <summary>
	/// Writes animation names, timings and curve flags into existing elements, with row j updating
	/// _arr_data[j]. The id at position 0 and the column at position 1 are skipped without key
	/// checks, so the animation columns start at position 2.
	/// </summary>
	public void SetAnimationSettingData(string json_data_txt)
	{
		JSONObject node = new JSONObject(json_data_txt);

		for (int j = 0; j < node.list.Count; ++j)
		{
			var sub_node = node.list[j];
			var index = 0;

			var unit_id = sub_node.list[index].str;
			index++;
			//nick_name
			index++;
			//ani_idle
			if (sub_node.keys[index] == "ani_idle_1") {
				// Idle, hit and stun columns are copied as plain text. Only the walk, attack and
				// skill columns are split on commas.
				_arr_data[j].ani_idle_1 = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;

			if (sub_node.keys[index] == "ani_idle_2") {
				_arr_data[j].ani_idle_2 = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;

			//ani_hit
			if (sub_node.keys[index] == "ani_hit") {
				_arr_data[j].ani_hit = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_walk
			if (sub_node.keys[index] == "ani_walk") {
				// Format is name,speed. For example, "walk,1.2" gives ani_walk "walk" and
				// ani_walk_speed 1.2. A cell without a comma has no second field, and indexing it
				// throws.
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_walk = array_string[0];
				_arr_data[j].ani_walk_speed = float.Parse(array_string[1], CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_stun
			if (sub_node.keys[index] == "ani_stun") {
				_arr_data[j].ani_stun = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;

			//ani_attack_1
			if (sub_node.keys[index] == "ani_attack_1") {
				// Format is name,start,end. For example, "attack01,0.3,0.8" sets ani_attack_1 to
				// "attack01", the start time to 0.3 and the end time to 0.8. All three fields must
				// be present.
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_attack_1 = array_string[0];
				_arr_data[j].ani_attack_1_start_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				_arr_data[j].ani_attack_1_end_time = float.Parse(array_string[2], CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "is_attack1_curve") {
				// Any non-empty cell sets the flag, so the text itself is not read. Even "false"
				// gives true, and only an empty cell gives false.
				_arr_data[j].is_attack1_curve = sub_node.list[index].str.Length <= 0 ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_attack_2
			if (sub_node.keys[index] == "ani_attack_2") {
				// Same name,start,end layout as attack 1, written into the attack 2 fields.
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_attack_2 = array_string[0];
				_arr_data[j].ani_attack_2_start_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				_arr_data[j].ani_attack_2_end_time = float.Parse(array_string[2], CultureInfo.InvariantCulture);

			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "is_attack2_curve") {
				_arr_data[j].is_attack2_curve = sub_node.list[index].str.Length <= 0 ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_attack_3
			if (sub_node.keys[index] == "ani_attack_3") {
				// Same name,start,end layout, written into the attack 3 fields.
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_attack_3 = array_string[0];
				_arr_data[j].ani_attack_3_start_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				_arr_data[j].ani_attack_3_end_time = float.Parse(array_string[2], CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "is_attack3_curve") {
				_arr_data[j].is_attack3_curve = sub_node.list[index].str.Length <= 0 ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_dead
			if (sub_node.keys[index] == "ani_dead") {
				_arr_data[j].ani_dead = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;

			//dead_ani_curve
			if (sub_node.keys[index] == "is_dead_ani_curve") {
				// As with the attack curve flags, any non-empty cell means true.
				_arr_data[j].is_dead_ani_curve = sub_node.list[index].str.Length <= 0 ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_skill_1
			if (sub_node.keys[index] == "ani_skill_1") {
				// Format is name,flag. For example, "skill01,true" sets the curve flag because the
				// uppercased second field contains TRUE, and "skill01,no" clears it. A second
				// field is required.
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_skill_1 = array_string[0];
				_arr_data[j].is_ani_skill_1_curve =  array_string[1].ToUpper().Contains("TRUE") ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_skill_2
			if (sub_node.keys[index] == "ani_skill_2") {
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_skill_2 = array_string[0];
				_arr_data[j].is_ani_skill_2_curve =  array_string[1].ToUpper().Contains("TRUE") ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_skill_3
			if (sub_node.keys[index] == "ani_skill_3") {
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_skill_3 = array_string[0];
				_arr_data[j].is_ani_skill_3_curve =  array_string[1].ToUpper().Contains("TRUE") ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_skill_4
			if (sub_node.keys[index] == "ani_skill_4") {
				string[] array_string = sub_node.list[index].str.Split(',');
				_arr_data[j].ani_skill_4 = array_string[0];
				_arr_data[j].is_ani_skill_4_curve =  array_string[1].ToUpper().Contains("TRUE") ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//ani_skill_5
			if (sub_node.keys[index] == "ani_skill_5") {
				// A cell reading NULL in any letter case skips the split. ani_skill_5 then stays
				// empty and its curve flag stays false, so this slot alone may be left unused.
				if (!sub_node[index].str.ToUpper().Equals("NULL")) {
					string[] array_string = sub_node.list[index].str.Split(',');
					_arr_data[j].ani_skill_5 = array_string[0];
					_arr_data[j].is_ani_skill_5_curve =  array_string[1].ToUpper().Contains("TRUE") ? true : false;
				}
			} else {
				Debug.LogError ("weird");
			}
			++index;


		}
	}

	/// <summary>
	/// Writes three attack slots into existing elements by row position. After skipping positions 0
	/// and 1, each slot reads six columns in order: state, probability, knock-back flag, range,
	/// projectile values and magic values.
	/// </summary>
	public void SetAttackSettingData(string json_data_txt)
	{
		JSONObject node = new JSONObject(json_data_txt);
		for (int j = 0; j < node.list.Count; ++j)
		{
			var sub_node = node.list[j];
			var index = 0;

			var unit_id = sub_node.list[index].str;
			index++;
			//nick_name
			index++;
			//attack_1
			if (sub_node.keys[index] == "attack_1") {
				// An empty cell casts 0 to MONSTER_STATE. Otherwise the text must be an exact,
				// case-sensitive enum name, or Enum.Parse throws.
				_arr_data[j].attack_1_state = (MONSTER_STATE)(string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : (int)System.Enum.Parse (typeof(MONSTER_STATE), sub_node.list [index].str));
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//probability_1
			if (sub_node.keys[index] == "probability_1") {
				// Empty cells give 0. Other text is parsed as an invariant-culture float.
				_arr_data[j].attack_1_probability = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//is_knock_back_1
			if (sub_node.keys[index] == "is_knock_back_1") {
				// Any non-empty text enables knock-back, and only an empty cell disables it.
				_arr_data[j].is_knock_back_1 = string.IsNullOrEmpty(sub_node.list[index].str) ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//attack_1_range
			if (sub_node.keys[index] == "attack_1_range") {
				// An empty cell writes 0, which replaces the field's default of 1.
				_arr_data[j].attack_1_range = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//projectile_1_values
			string value = string.Empty;
			if (sub_node.keys[index] == "projectile_1_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				// The cell passes through RemoveSpace and is then split on commas into name, delay
				// and BONE_TYPE name. For example, "arrow,0.2,<bone>" gives projectile_1 "arrow",
				// a delay of 0.2 and the named bone type. All three fields are needed.
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				_arr_data[j].projectile_1 = array_string[0];
				_arr_data[j].projectile_1_delay_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				_arr_data[j].projectile_1_bone_type = (BONE_TYPE)System.Enum.Parse (typeof(BONE_TYPE), array_string[2]);
			}
			++index;
			//magic_1_values
			if (sub_node.keys[index] == "magic_1_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				// Six fields in order: signal effect, effect, random radius, delay, damage delay
				// and damage range. The last four are invariant-culture floats, and fewer than six
				// fields throws when indexing.
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				_arr_data[j].magic_1_signal_fx = array_string[0];
				_arr_data[j].magic_1_fx = array_string[1];
				_arr_data[j].magic_1_random_radius = float.Parse(array_string[2], CultureInfo.InvariantCulture);
				_arr_data[j].magic_1_delay_time = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				_arr_data[j].magic_1_damage_delay_time = float.Parse(array_string[4], CultureInfo.InvariantCulture);
				_arr_data[j].magic_1_damage_range = float.Parse(array_string[5], CultureInfo.InvariantCulture);
			}
			++index;
			//attack_2
			if (sub_node.keys[index] == "attack_2") {
				// Slot 2 follows the same state, probability, knock-back, range, projectile and
				// magic rules as slot 1.
				_arr_data[j].attack_2_state = (MONSTER_STATE)(string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : (int)System.Enum.Parse (typeof(MONSTER_STATE), sub_node.list [index].str));

			} else {
				Debug.LogError ("weird");
			}
			++index;
			//probability_2
			if (sub_node.keys[index] == "probability_2") {
				_arr_data[j].attack_2_probability = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//is_knock_back_2
			if (sub_node.keys[index] == "is_knock_back_2") {
				_arr_data[j].is_knock_back_2 = string.IsNullOrEmpty(sub_node.list[index].str) ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//attack_2_range
			if (sub_node.keys[index] == "attack_2_range") {
				// An empty range cell writes 0 here as well.
				_arr_data[j].attack_2_range = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//projectile_2_values
			if (sub_node.keys[index] == "projectile_2_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				_arr_data[j].projectile_2 = array_string[0];
				_arr_data[j].projectile_2_delay_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				_arr_data[j].projectile_2_bone_type = (BONE_TYPE)System.Enum.Parse (typeof(BONE_TYPE), array_string[2]);
			}
			++index;
			//magic_2_values
			if (sub_node.keys[index] == "magic_2_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				_arr_data[j].magic_2_signal_fx = array_string[0];
				_arr_data[j].magic_2_fx = array_string[1];
				_arr_data[j].magic_2_random_radius = float.Parse(array_string[2], CultureInfo.InvariantCulture);
				_arr_data[j].magic_2_delay_time = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				_arr_data[j].magic_2_damage_delay_time = float.Parse(array_string[4], CultureInfo.InvariantCulture);
				_arr_data[j].magic_2_damage_range = float.Parse(array_string[5], CultureInfo.InvariantCulture);
			}
			++index;
			//attack_3
			if (sub_node.keys[index] == "attack_3") {
				// Slot 3 repeats the same six-column layout and is the last slot this method
				// reads.
				_arr_data[j].attack_3_state =  (MONSTER_STATE)(string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : (int)System.Enum.Parse (typeof(MONSTER_STATE), sub_node.list [index].str));
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//probability_3
			if (sub_node.keys[index] == "probability_3") {
				_arr_data[j].attack_3_probability = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//is_knock_back_3
			if (sub_node.keys[index] == "is_knock_back_3") {
				_arr_data[j].is_knock_back_3 = string.IsNullOrEmpty(sub_node.list[index].str) ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//attack_3_range
			if (sub_node.keys[index] == "attack_3_range") {
				_arr_data[j].attack_3_range = string.IsNullOrEmpty(sub_node.list[index].str) ? 0 : float.Parse(sub_node.list[index].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			//projectile_3_values
			if (sub_node.keys[index] == "projectile_3_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				_arr_data[j].projectile_3 = array_string[0];
				_arr_data[j].projectile_3_delay_time = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				// The bone type name is parsed case-sensitively, as in the other slots.
				_arr_data[j].projectile_3_bone_type = (BONE_TYPE)System.Enum.Parse (typeof(BONE_TYPE), array_string[2]);
			}
			++index;
			//magic_3_values
			if (sub_node.keys[index] == "magic_3_values") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				// Same six-field magic layout, written into the magic_3 fields.
				string[] array_string = value.Split(',');
				_arr_data[j].magic_3_signal_fx = array_string[0];
				_arr_data[j].magic_3_fx = array_string[1];
				_arr_data[j].magic_3_random_radius = float.Parse(array_string[2], CultureInfo.InvariantCulture);
				_arr_data[j].magic_3_delay_time = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				_arr_data[j].magic_3_damage_delay_time = float.Parse(array_string[4], CultureInfo.InvariantCulture);
				_arr_data[j].magic_3_damage_range = float.Parse(array_string[5], CultureInfo.InvariantCulture);
			}
			++index;
		}
	}

	/// <summary>
	/// Reads sound cues as comma lists of name,delay pairs, row by row into _arr_data[j]. Only
	/// position 0 is skipped, so the first sound column sits at position 1, one earlier than the
	/// animation and attack tables expect.
	/// </summary>
	public void SetSoundSettingData(string json_data_txt)
	{
		JSONObject node = new JSONObject(json_data_txt);
		for (int j = 0; j < node.list.Count; ++j)
		{
			var sub_node = node.list[j];
			var index = 0;

			var unit_id = sub_node.list[index].str;
			++index;
			// Each column resets value to empty first, so an empty cell or a mismatched key leaves
			// that slot's defaults instead of reusing the previous column's text.
			string value = string.Empty;
			if (sub_node.keys[index] == "ani_attack_1_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// The pair count is the field count divided by two. For example,
				// "hit_a,0.1,hit_b,0.4" has 4 fields, giving a count of 2, sound_1 "hit_a" at 0.1
				// and sound_2 "hit_b" at 0.4. Attack slots read no further than the fourth field.
				_arr_data[j].attack_1_sound_count = array_string.Length / 2;
				_arr_data[j].attack_1_sound_1 = array_string[0];
				_arr_data[j].attack_1_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].attack_1_sound_2 = array_string[2];
					_arr_data[j].attack_1_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
			}
			++index;

			value = string.Empty;
			if (sub_node.keys[index] == "ani_attack_2_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Same pairing for attack 2. A single pair like "hit,0.2" gives 2 fields, a count
				// of 1, and leaves sound_2 empty.
				_arr_data[j].attack_2_sound_count = array_string.Length / 2;
				_arr_data[j].attack_2_sound_1 = array_string[0];
				_arr_data[j].attack_2_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].attack_2_sound_2 = array_string[2];
					_arr_data[j].attack_2_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
			}
			++index;

			value = string.Empty;
			if (sub_node.keys[index] == "ani_attack_3_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Same pairing for attack 3.
				_arr_data[j].attack_3_sound_count = array_string.Length / 2;
				_arr_data[j].attack_3_sound_1 = array_string[0];
				_arr_data[j].attack_3_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].attack_3_sound_2 = array_string[2];
					_arr_data[j].attack_3_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
			}
			++index;
			value = string.Empty;
			if (sub_node.keys[index] == "ani_skill_1_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Skills accept up to three pairs. Six fields give a count of 3 and fill sound_3
				// and delay_3 from the fifth and sixth fields.
				_arr_data[j].skill_1_sound_count = array_string.Length / 2;
				_arr_data[j].skill_1_sound_1 = array_string[0];
				_arr_data[j].skill_1_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].skill_1_sound_2 = array_string[2];
					_arr_data[j].skill_1_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
				if (array_string.Length > 4) {
					_arr_data[j].skill_1_sound_3 = array_string[4];
					_arr_data[j].skill_1_delay_3 = float.Parse(array_string[5], CultureInfo.InvariantCulture);
				}
			}
			++index;
			value = string.Empty;
			if (sub_node.keys[index] == "ani_skill_2_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Same three-pair layout for skill 2.
				_arr_data[j].skill_2_sound_count = array_string.Length / 2;
				_arr_data[j].skill_2_sound_1 = array_string[0];
				_arr_data[j].skill_2_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].skill_2_sound_2 = array_string[2];
					_arr_data[j].skill_2_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
				if (array_string.Length > 4) {
					_arr_data[j].skill_2_sound_3 = array_string[4];
					_arr_data[j].skill_2_delay_3 = float.Parse(array_string[5], CultureInfo.InvariantCulture);
				}
			}
			++index;
			value = string.Empty;
			if (sub_node.keys[index] == "ani_skill_3_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Same three-pair layout for skill 3.
				_arr_data[j].skill_3_sound_count = array_string.Length / 2;
				_arr_data[j].skill_3_sound_1 = array_string[0];
				_arr_data[j].skill_3_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].skill_3_sound_2 = array_string[2];
					_arr_data[j].skill_3_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
				if (array_string.Length > 4) {
					_arr_data[j].skill_3_sound_3 = array_string[4];
					_arr_data[j].skill_3_delay_3 = float.Parse(array_string[5], CultureInfo.InvariantCulture);
				}
			}
			++index;
			value = string.Empty;
			if (sub_node.keys[index] == "ani_skill_4_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// Same three-pair layout for skill 4. The skill 5 sound has no column here.
				_arr_data[j].skill_4_sound_count = array_string.Length / 2;
				_arr_data[j].skill_4_sound_1 = array_string[0];
				_arr_data[j].skill_4_delay_1 = float.Parse(array_string[1], CultureInfo.InvariantCulture);
				if (array_string.Length > 2) {
					_arr_data[j].skill_4_sound_2 = array_string[2];
					_arr_data[j].skill_4_delay_2 = float.Parse(array_string[3], CultureInfo.InvariantCulture);
				}
				if (array_string.Length > 4) {
					_arr_data[j].skill_4_sound_3 = array_string[4];
					_arr_data[j].skill_4_delay_3 = float.Parse(array_string[5], CultureInfo.InvariantCulture);
				}
			}
			++index;
			value = string.Empty;
			if (sub_node.keys[index] == "ani_dead_sound") {
				value = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			if (value.Length > 0) {
				value = DevelopeCommon.DevCommon.RemoveSpace(value);
				string[] array_string = value.Split(',');
				// The death sound takes one name,delay pair. Any extra fields are ignored, and no
				// count is stored.
				_arr_data[j].dead_sound = array_string[0];
				_arr_data[j].dead_delay = float.Parse(array_string[1], CultureInfo.InvariantCulture);
			}
			++index;
		}
	}


	/// <summary>
	/// Scans the array for the first element whose id equals the argument exactly (case-sensitive),
	/// logging and returning null when none matches. It needs SetData to have filled _arr_data, and
	/// a null id throws at id.Equals.
	/// </summary>
	public Scriptable_Boss_Element GetElement(string id)
	{
		for (int j = 0; j < _arr_data.Length; ++j)
		{
			if (id.Equals(_arr_data[j].id))
			{
				return _arr_data[j];
			}
		}
		Debug.Log (string.Format ("GetElement() : {0} Not found",id));
		return null;
	}
	#endregion
}
