/*
 * Holds each hero's animation clip names, attack timing windows, effect names and sound cues,
 * filled from three JSON tables and looked up by id. Each Set method walks a JSON array of row
 * objects and reads each row's cells by position, checking the expected key as it goes.
 * Comma-separated cells are split and written into the existing element at the same index in
 * _arr_data. Only the animation table writes id, so GetElement finds entries only after
 * SetAnimationSettingData has run, and the effect and sound tables must list heroes in the same
 * row order. Nothing here creates the array or its elements, so both must already exist with at
 * least one element per row.
 */
using UnityEngine;
using DevelopeCommon;
using System.Globalization;

/// <summary>
/// One hero's settings. Fields keep their initializers when a table cell is empty: names stay
/// empty, numbers stay 0 and every sound count stays 1.
/// </summary>
[System.Serializable]
public class Scriptable_Hero_Element
{
	public string id = string.Empty;
	public string ani_idle = string.Empty;
	public string ani_move = string.Empty;
	public string ani_attack_1 = string.Empty;
	/// <summary>
	/// Set true only when the second part of the ani_attack_1 cell is exactly "TRUE"; "true",
	/// "True" or "1" all give false.
	/// </summary>
	public bool is_attack1_curve;
	/// <summary>
	/// Each attack has two start/end pairs, taken from parts 2 to 5 of its cell in this order:
	/// start_x_1, end_x_1, start_x_2, end_x_2.
	/// </summary>
	public float ani_attack_start_1_1;
	public float ani_attack_end_1_1;
	public float ani_attack_start_1_2;
	public float ani_attack_end_1_2;
	public string ani_attack_2 = string.Empty;
	public bool is_attack2_curve;
	public float ani_attack_start_2_1;
	public float ani_attack_end_2_1;
	public float ani_attack_start_2_2;
	public float ani_attack_end_2_2;
	public string ani_attack_3 = string.Empty;
	public bool is_attack3_curve;
	public float ani_attack_start_3_1;
	public float ani_attack_end_3_1;
	public float ani_attack_start_3_2;
	public float ani_attack_end_3_2;
	public string ani_attack_4 = string.Empty;
	public bool is_attack4_curve;
	public float ani_attack_start_4_1;
	public float ani_attack_end_4_1;
	public float ani_attack_start_4_2;
	public float ani_attack_end_4_2;
	/// <summary>
	/// Skill cells carry only a clip name and a curve flag; anything after the second comma part is
	/// ignored.
	/// </summary>
	public string ani_skill_1 = string.Empty;
	public bool is_skill1_curve;
	public string ani_skill_2 = string.Empty;
	public bool is_skill2_curve;
	public string ani_skill_3 = string.Empty;
	public bool is_skill3_curve;
	public string ani_skill_4 = string.Empty;
	public bool is_skill4_curve;
	public string ani_skill_5 = string.Empty;
	public bool is_skill5_curve;
	public string ani_combo_success = string.Empty;
	public string ani_hit = string.Empty;
	/// <summary>
	/// Unlike the attack and skill cells, the hit loop cell may hold just a name, in which case
	/// this flag is false.
	/// </summary>
	public string ani_hit_loop = string.Empty;
	public bool is_hit_loop_curve;
	public string ani_die = string.Empty;
	public string ani_victory = string.Empty;
	public string ani_stun = string.Empty;

	/// <summary>
	/// Filled by SetEffectSettingData from cells of the form "name,delay".
	/// </summary>
	public string attack_1_effect_name = string.Empty;
	public float attack_1_effect_delay_time;
	public string attack_2_effect_name = string.Empty;
	public float attack_2_effect_delay_time;
	public string attack_3_effect_name = string.Empty;
	public float attack_3_effect_delay_time;
	public string attack_4_effect_name = string.Empty;
	public float attack_4_effect_delay_time;

	/// <summary>
	/// Each count is the number of comma parts in the sound cell divided by two, so "A,0.1,B,0.3"
	/// gives 2. The count is stored even when there are fewer name slots: attack 1 keeps only its
	/// first pair.
	/// </summary>
	public int attack_1_sound_count = 1;
	public string attack_1_sound_1 = string.Empty;
	public float attack_1_delay_1;
	public int attack_2_sound_count = 1;
	public string attack_2_sound_1 = string.Empty;
	public float attack_2_delay_1;
	public int attack_3_sound_count = 1;
	public string attack_3_sound_1 = string.Empty;
	public float attack_3_delay_1;
	public string attack_3_sound_2 = string.Empty;
	public float attack_3_delay_2;
	public int attack_4_sound_count = 1;
	public string attack_4_sound_1 = string.Empty;
	public float attack_4_delay_1;
	public string attack_4_sound_2 = string.Empty;
	public float attack_4_delay_2;
	public int skill_1_sound_count = 1;
	public string skill_1_sound_1 = string.Empty;
	public float skill_1_delay_1;
	public string skill_1_sound_2 = string.Empty;
	public float skill_1_delay_2;
	/// <summary>
	/// Skill 1 is the only entry with four sound slots; skills 2 to 4 have two, and skill 5 and
	/// attacks 1 and 2 have one.
	/// </summary>
	public string skill_1_sound_3 = string.Empty;
	public float skill_1_delay_3;
	public string skill_1_sound_4 = string.Empty;
	public float skill_1_delay_4;
	public int skill_2_sound_count = 1;
	public string skill_2_sound_1 = string.Empty;
	public float skill_2_delay_1;
	public string skill_2_sound_2 = string.Empty;
	public float skill_2_delay_2;
	public int skill_3_sound_count = 1;
	public string skill_3_sound_1 = string.Empty;
	public float skill_3_delay_1;
	public string skill_3_sound_2 = string.Empty;
	public float skill_3_delay_2;
	public int skill_4_sound_count = 1;
	public string skill_4_sound_1 = string.Empty;
	public float skill_4_delay_1;
	public string skill_4_sound_2 = string.Empty;
	public float skill_4_delay_2;
	public int skill_5_sound_count = 1;
	public string skill_5_sound_1 = string.Empty;
	public float skill_5_delay_1;
	/// <summary>
	/// Filled from the ani_die_sound cell; this cell sets no count.
	/// </summary>
	public string dead_sound = string.Empty;
	public float dead_delay;
}

public class Scriptable_Hero : ScriptableObject 
{
	/// <summary>
	/// Indexed by row position in the JSON tables, not by id. It must be sized and populated before
	/// any Set call, because these methods only write into existing elements.
	/// </summary>
	public Scriptable_Hero_Element[] _arr_data;

	/// <summary>
	/// Each row must list id, ani_idle, ani_move, four attack cells, five skill cells,
	/// ani_combo_success, ani_hit, ani_hit_loop, ani_die, ani_victory and ani_stun in that order.
	/// Cells are read by position, and row_count advances whether or not the key matched.
	/// </summary>
	public void SetAnimationSettingData(string json_data_txt)
	{
		JSONObject data = new JSONObject(json_data_txt, -2, false, false);

		// A row whose index reaches past _arr_data's length fails with an index error, since
		// nothing here grows the array.
		for(int data_count = 0; data_count < data.list.Count; data_count++)
		{
			JSONObject parsing_data = data.list[data_count];

			//아이디
			int row_count = 0;
			string data_str = string.Empty;
			if(parsing_data.keys[row_count] == "id")
			{
				// This is the value GetElement searches on. The effect and sound tables never set
				// it.
				_arr_data[data_count].id = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 대기
			if(parsing_data.keys[row_count] == "ani_idle")
			{
				_arr_data[data_count].ani_idle = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//애니메이션 - 이동
			if(parsing_data.keys[row_count] == "ani_move")
			{
				_arr_data[data_count].ani_move = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 일반 공격 1
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_1")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			// An empty cell leaves all six attack 1 fields unchanged.
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				// For example, "Atk01,TRUE,0.2,0.35,0.5,0.6" gives clip Atk01, curve true, first
				// window 0.2 to 0.35 and second window 0.5 to 0.6.
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].ani_attack_1 = split_data[0];
				_arr_data[data_count].is_attack1_curve = (split_data[1] == "TRUE") ? true : false;
				// InvariantCulture makes "." the decimal separator whatever the device locale. A
				// cell with fewer than six parts, or with a non-numeric time, throws and stops the
				// whole load.
				_arr_data[data_count].ani_attack_start_1_1 = float.Parse(split_data[2], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_1_1 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_start_1_2 = float.Parse(split_data[4], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_1_2 = float.Parse(split_data[5], CultureInfo.InvariantCulture);
			}
			row_count++;

			//애니메이션 - 일반 공격 2
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_2")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same six-part layout as attack 1, written to the _2 fields.
				_arr_data[data_count].ani_attack_2 = split_data[0];
				_arr_data[data_count].is_attack2_curve = (split_data[1] == "TRUE") ? true : false;
				_arr_data[data_count].ani_attack_start_2_1 = float.Parse(split_data[2], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_2_1 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_start_2_2 = float.Parse(split_data[4], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_2_2 = float.Parse(split_data[5], CultureInfo.InvariantCulture);
			}
			row_count++;

			//애니메이션 - 일반 공격 3
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_3")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same six-part layout as attack 1, written to the _3 fields.
				_arr_data[data_count].ani_attack_3 = split_data[0];
				_arr_data[data_count].is_attack3_curve = (split_data[1] == "TRUE") ? true : false;
				_arr_data[data_count].ani_attack_start_3_1 = float.Parse(split_data[2], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_3_1 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_start_3_2 = float.Parse(split_data[4], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_3_2 = float.Parse(split_data[5], CultureInfo.InvariantCulture);
			}
			row_count++;

			//애니메이션 - 일반 공격 4
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_4")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same six-part layout as attack 1, written to the _4 fields.
				_arr_data[data_count].ani_attack_4 = split_data[0];
				_arr_data[data_count].is_attack4_curve = (split_data[1] == "TRUE") ? true : false;
				_arr_data[data_count].ani_attack_start_4_1 = float.Parse(split_data[2], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_4_1 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_start_4_2 = float.Parse(split_data[4], CultureInfo.InvariantCulture);
				_arr_data[data_count].ani_attack_end_4_2 = float.Parse(split_data[5], CultureInfo.InvariantCulture);
			}
			row_count++;

			//애니메이션 - 스킬 1
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_1")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				// Only parts 0 and 1 are read, so a skill cell needs at least a name and a flag,
				// such as "Skill01,FALSE"; a name alone throws on part 1.
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].ani_skill_1 = split_data[0];
				_arr_data[data_count].is_skill1_curve = (split_data[1] == "TRUE") ? true : false;
			}
			row_count++;

			//애니메이션 - 스킬 2
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_2")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same two-part layout as skill 1.
				_arr_data[data_count].ani_skill_2 = split_data[0];
				_arr_data[data_count].is_skill2_curve = (split_data[1] == "TRUE") ? true : false;
			}
			row_count++;

			//애니메이션 - 스킬 3
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_3")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same two-part layout as skill 1.
				_arr_data[data_count].ani_skill_3 = split_data[0];
				_arr_data[data_count].is_skill3_curve = (split_data[1] == "TRUE") ? true : false;
			}
			row_count++;

			//애니메이션 - 스킬 4
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_4")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same two-part layout as skill 1.
				_arr_data[data_count].ani_skill_4 = split_data[0];
				_arr_data[data_count].is_skill4_curve = (split_data[1] == "TRUE") ? true : false;
			}
			row_count++;

			//애니메이션 - 스킬 5
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_5")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Same two-part layout as skill 1.
				_arr_data[data_count].ani_skill_5 = split_data[0];
				_arr_data[data_count].is_skill5_curve = (split_data[1] == "TRUE") ? true : false;
			}
			row_count++;

			//애니메이션 - 스킬 입력 성공
			if(parsing_data.keys[row_count] == "ani_combo_success")
			{
				// Stored as-is, with no splitting or space removal.
				_arr_data[data_count].ani_combo_success = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 히트
			if(parsing_data.keys[row_count] == "ani_hit")
			{
				// Stored as-is, like the combo success clip.
				_arr_data[data_count].ani_hit = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//애니메이션 - 히트 유지
			data_str = string.Empty;
			// There is no emptiness check here. An empty cell splits into one empty part, so
			// ani_hit_loop becomes empty and the flag false.
			if (parsing_data.keys[row_count] == "ani_hit_loop")
			{
				data_str = parsing_data.list[row_count].str;
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].ani_hit_loop = split_data[0];
				// The length check lets a lone name such as "HitLoop" give false instead of
				// throwing.
				_arr_data[data_count].is_hit_loop_curve = (split_data.Length > 1 && split_data[1] == "TRUE") ? true : false;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 사망
			if (parsing_data.keys[row_count] == "ani_die")
			{
				// The die, victory and stun cells are plain clip names with no flag or timing.
				_arr_data[data_count].ani_die = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 승리
			if (parsing_data.keys[row_count] == "ani_victory")
			{
				_arr_data[data_count].ani_victory = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//애니메이션 - 스턴
			if (parsing_data.keys[row_count] == "ani_stun")
			{
				_arr_data[data_count].ani_stun = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
		}
	}

	/// <summary>
	/// Reads the effect table, whose rows hold an id followed by attack_1_effect through
	/// attack_4_effect cells. The row at index n updates _arr_data[n] whatever id it carries.
	/// </summary>
	public void SetEffectSettingData(string json_data_txt)
	{
		JSONObject data = new JSONObject(json_data_txt, -2, false, false);

		for(int data_count = 0; data_count < data.list.Count; data_count++)
		{
			JSONObject parsing_data = data.list[data_count];

			//아이디
			int row_count = 0;
			string data_str = string.Empty;
			// The id cell is taken by position without any key check.
			string id = parsing_data.list[row_count].str;
			row_count++;

			//공격1 이펙트
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "attack_1_effect")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_1_effect_name = split_data[0];
				// "FX_Slash,0.15" gives name FX_Slash and delay 0.15. A cell with no comma throws
				// when part 1 is read.
				_arr_data[data_count].attack_1_effect_delay_time = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//공격2 이펙트
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "attack_2_effect")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_2_effect_name = split_data[0];
				// Same "name,delay" layout as attack 1.
				_arr_data[data_count].attack_2_effect_delay_time = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//공격3 이펙트
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "attack_3_effect")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_3_effect_name = split_data[0];
				// Same "name,delay" layout as attack 1.
				_arr_data[data_count].attack_3_effect_delay_time = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//공격4 이펙트
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "attack_4_effect")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_4_effect_name = split_data[0];
				// Same "name,delay" layout as attack 1.
				_arr_data[data_count].attack_4_effect_delay_time = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;
		}
	}

	/// <summary>
	/// Reads the sound table: an id followed by ani_attack_1_sound through ani_attack_4_sound,
	/// ani_skill_1_sound through ani_skill_5_sound and ani_die_sound. Each cell holds alternating
	/// name and delay parts, and row n updates _arr_data[n].
	/// </summary>
	public void SetSoundSettingData(string json_data_txt)
	{
		JSONObject data = new JSONObject(json_data_txt, -2, false, false);

		for(int data_count = 0; data_count < data.list.Count; data_count++)
		{
			JSONObject parsing_data = data.list[data_count];

			//아이디
			int row_count = 0;
			// Read by position without a key check, like the effect table's id.
			string id = parsing_data.list[row_count].str;
			row_count++;
			string data_str = string.Empty;

			//공격1 사운드
			if(parsing_data.keys[row_count] == "ani_attack_1_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				// Integer division, so five parts give a count of 2. Only the first pair is kept
				// for attack 1.
				_arr_data[data_count].attack_1_sound_count = split_data.Length / 2;
				_arr_data[data_count].attack_1_sound_1 = split_data[0];
				// An empty cell skips this block, so the count stays at its default of 1 and the
				// name stays empty.
				_arr_data[data_count].attack_1_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//공격2 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_2_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_2_sound_count = split_data.Length / 2;
				_arr_data[data_count].attack_2_sound_1 = split_data[0];
				_arr_data[data_count].attack_2_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//공격3 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_3_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_3_sound_count = split_data.Length / 2;
				_arr_data[data_count].attack_3_sound_1 = split_data[0];
				_arr_data[data_count].attack_3_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);
				// The second pair is read only when there are more than two parts. "A,0.1,B"
				// passes this test and then throws on part 3, so these cells need an even number
				// of parts.
				if(split_data.Length > 2)
				{
					_arr_data[data_count].attack_3_sound_2 = split_data[2];
					_arr_data[data_count].attack_3_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}
			}

			row_count++;

			//공격4 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_attack_4_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].attack_4_sound_count = split_data.Length / 2;
				_arr_data[data_count].attack_4_sound_1 = split_data[0];
				_arr_data[data_count].attack_4_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);

				if(split_data.Length > 2)
				{
					_arr_data[data_count].attack_4_sound_2 = split_data[2];
					// Same optional second pair as attack 3.
					_arr_data[data_count].attack_4_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}
			}
			row_count++;

			//스킬1 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_1_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].skill_1_sound_count = split_data.Length / 2;
				_arr_data[data_count].skill_1_sound_1 = split_data[0];
				_arr_data[data_count].skill_1_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);

				if(split_data.Length > 2)
				{
					_arr_data[data_count].skill_1_sound_2 = split_data[2];
					_arr_data[data_count].skill_1_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}

				// Pairs fill in order. For "A,0.1,B,0.2,C,0.3" the count is 3, slots 1 to 3 are
				// set and slot 4 keeps its previous value.
				if(split_data.Length > 4)
				{
					_arr_data[data_count].skill_1_sound_3 = split_data[4];
					_arr_data[data_count].skill_1_delay_3 = float.Parse(split_data[5], CultureInfo.InvariantCulture);
				}

				if(split_data.Length > 6)
				{
					_arr_data[data_count].skill_1_sound_4 = split_data[6];
					_arr_data[data_count].skill_1_delay_4 = float.Parse(split_data[7], CultureInfo.InvariantCulture);
				}
			}
			row_count++;

			//스킬2 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_2_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].skill_2_sound_count = split_data.Length / 2;
				_arr_data[data_count].skill_2_sound_1 = split_data[0];
				_arr_data[data_count].skill_2_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);

				if(split_data.Length > 2)
				{
					_arr_data[data_count].skill_2_sound_2 = split_data[2];
					// Skills 2 to 4 hold at most two pairs; any further pairs raise the count but
					// are not stored.
					_arr_data[data_count].skill_2_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}
			}
			row_count++;

			//스킬3 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_3_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].skill_3_sound_count = split_data.Length / 2;
				_arr_data[data_count].skill_3_sound_1 = split_data[0];
				_arr_data[data_count].skill_3_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);

				if(split_data.Length > 2)
				{
					_arr_data[data_count].skill_3_sound_2 = split_data[2];
					_arr_data[data_count].skill_3_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}
			}
			row_count++;

			//스킬4 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_4_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].skill_4_sound_count = split_data.Length / 2;
				_arr_data[data_count].skill_4_sound_1 = split_data[0];
				_arr_data[data_count].skill_4_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);

				if(split_data.Length > 2)
				{
					_arr_data[data_count].skill_4_sound_2 = split_data[2];
					_arr_data[data_count].skill_4_delay_2 = float.Parse(split_data[3], CultureInfo.InvariantCulture);
				}
			}
			row_count++;

			//스킬5 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_skill_5_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].skill_5_sound_count = split_data.Length / 2;
				_arr_data[data_count].skill_5_sound_1 = split_data[0];
				// Skill 5 keeps only its first pair, like attacks 1 and 2.
				_arr_data[data_count].skill_5_delay_1 = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

			//사망 사운드
			data_str = string.Empty;
			if(parsing_data.keys[row_count] == "ani_die_sound")
			{
				data_str = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			if(data_str.Length > 0)
			{
				data_str = DevCommon.RemoveSpace(data_str);
				string[] split_data = data_str.Split(',');
				_arr_data[data_count].dead_sound = split_data[0];
				// A cell such as "Die01,0.5" sets the name and delay; there is no count for this
				// sound.
				_arr_data[data_count].dead_delay = float.Parse(split_data[1], CultureInfo.InvariantCulture);
			}
			row_count++;

		}
	}
	
	/// <summary>
	/// Linear search by exact, case-sensitive id; when ids repeat, the first match wins. It logs
	/// and returns null when nothing matches, so callers must handle null.
	/// </summary>
	public Scriptable_Hero_Element GetElement(string id)
	{
		for(int i = 0 ; i < _arr_data.Length; i++)
		{
			if(id.Equals(_arr_data[i].id))
				return _arr_data[i];
		}
		Debug.LogError(string.Format("GetElement() : {0} Not found", id));
		return null;
	}
}
