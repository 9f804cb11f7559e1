/*
 * Builds the boss-stage table from a JSON array of objects and finds entries by id. SetData reads
 * each object's keys by fixed position, starting at position 0 and checking names along the way.
 * GetElement and GetArray then read the resulting array.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class Scriptable_Stage_Boss_Element {
	
	public string comment = string.Empty;
	public string id = string.Empty;
	public string boss_res = string.Empty;
	public float mob_spawn_time_interval = 0.0f;
	public bool is_init_sapwn = false;
	public string spawn_pos = string.Empty;
	public string spawn_monster = string.Empty;
	public int stage_time = 0;

	public string elemental_type1 = string.Empty;
	public string elemental_count1 = string.Empty;
	public string elemental_type2 = string.Empty;
	public string elemental_count2 = string.Empty;
}
public class Scriptable_Stage_Boss : ScriptableObject, IScriptableObject {
	
	public Scriptable_Stage_Boss_Element[] _arr_data = null;
	
	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		// Any array the asset already held is replaced, with one element per JSON entry.
		_arr_data = new Scriptable_Stage_Boss_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Stage_Boss_Element();

			// Keys are read in this order: comment, id, boss_res, mob_spawn_time_interval,
			// is_init_sapwn, spawn_pos and spawn_monster at positions 0 to 6. The stage time
			// follows at 7, then the two elemental pairs at 8 to 11. A mismatched name logs and
			// keeps the default, but the position still advances.
			int key_index = 0;
			if (jsonData_stage.keys[key_index] == "comment")
			{
				_arr_data[i].comment = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "id")
			{
				_arr_data[i].id = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "boss_res")
			{
				_arr_data[i].boss_res = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "mob_spawn_time_interval")
			{
				// An empty value gives 0. Otherwise the value is parsed with the dot as decimal
				// separator, so "1.5" gives 1.5.
				_arr_data[i].mob_spawn_time_interval = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
				
			if (jsonData_stage.keys[key_index] == "is_init_sapwn")
			{
				// This is a case-insensitive substring test. "true" and "True" give true, while
				// "false" or an empty value give false.
				_arr_data[i].is_init_sapwn = jsonData_stage[key_index].str.ToUpper().Contains("TRUE") == true ? true : false;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
		
			if (jsonData_stage.keys[key_index] == "spawn_pos")
			{
				_arr_data[i].spawn_pos = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monster")
			{
				_arr_data[i].spawn_monster = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			// Position 7 is read with no key check. int.Parse throws on empty or non-integer text.
			_arr_data[i].stage_time = int.Parse(jsonData_stage[key_index].str);
			key_index++;



			if (jsonData_stage.keys[key_index] == "elemental_type_01")
			{
				_arr_data[i].elemental_type1 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			// The source key get_min_max_01 fills elemental_count1 and is stored as raw text
			// without parsing. get_min_max_02 below maps to elemental_count2 the same way.
			if (jsonData_stage.keys[key_index] == "get_min_max_01")
			{
				_arr_data[i].elemental_count1 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "elemental_type_02")
			{
				_arr_data[i].elemental_type2 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "get_min_max_02")
			{
				_arr_data[i].elemental_count2 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
		}
	}
	
	
	
	/// <summary>
	/// Returns the first element whose id matches by ordinal comparison, or logs and returns null
	/// when none does. id must not be null, and SetData must have run.
	/// </summary>
	public Scriptable_Stage_Boss_Element GetElement(string id)
	{
		for (int i = 0; i < _arr_data.Length; i++)
		{
			if (id.Equals(_arr_data[i].id))
			{
				return _arr_data[i];
			}
		}
		Debug.Log(string.Format("GetElement() : comment Not found", id));
		return null;
	}
	
	/// <summary>
	/// Returns the stored array itself, not a copy, so a caller's changes to it or to its elements
	/// change this asset's data. It is null before SetData runs.
	/// </summary>
	public Scriptable_Stage_Boss_Element[] GetArray()
	{
		return _arr_data;
	}
	


	
}
