/*
 * Builds an array of stage entries from a JSON array of objects and finds entries by id. SetData
 * creates one Scriptable_Stage_Element per array entry and fills it by reading each object's keys
 * at fixed positions, so the source objects must list their keys in exactly the order the method
 * expects. Each entry holds five groups of spawn position, monster list and start position with a
 * hero-pivot flag, plus a stage time. GetElement searches the array that SetData built, so SetData
 * has to run before any lookup.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class Scriptable_Stage_Element {

	public string id = string.Empty;
	public string spawn_pos_1 = string.Empty;
	public string spawn_monsters_1 = string.Empty;

	public float start_pos_1 = 0;
	public bool is_hero_pivot_1 = false;

	public string spawn_pos_2 = string.Empty;
	public string spawn_monsters_2 = string.Empty;
	
	public float start_pos_2 = 0;
	public bool is_hero_pivot_2 = false;

	public string spawn_pos_3 = string.Empty;
	public string spawn_monsters_3 = string.Empty;

	public float start_pos_3 = 0;
	public bool is_hero_pivot_3 = false;

	public string spawn_pos_4 = string.Empty;
	public string spawn_monsters_4 = string.Empty;

	public float start_pos_4 = 0;
	public bool is_hero_pivot_4 = false;

	public string spawn_pos_5 = string.Empty;
	public string spawn_monsters_5 = string.Empty;

	public float start_pos_5 = 0;
	public bool is_hero_pivot_5 = false;

	public int stage_time = 0;
}
public class Scriptable_Stage : ScriptableObject {

	/// <summary>
	/// Null until SetData runs. Each SetData call replaces the whole array with one element per
	/// entry of the parsed JSON array, kept in source order.
	/// </summary>
	public Scriptable_Stage_Element[] _arr_data = null;

	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		// The array length equals the number of top-level JSON entries, so a JSON array of 12
		// stage objects gives 12 elements.
		_arr_data = new Scriptable_Stage_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Stage_Element();

			// Reading starts at key position 1, so the key at position 0 of each object is never
			// read or checked. Each check below compares the key at the current position with the
			// expected name. On a mismatch it logs and leaves the field at its default, but
			// key_index still advances, so later fields are still read at their fixed positions.
			int key_index = 1;
			if (jsonData_stage.keys[key_index] == "id")
			{
				_arr_data[i].id = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			// A key named "hero" at position 2 sets the first pivot flag. The start_pos_1 check
			// below then takes its else path and logs. Position 2 is still consumed once, so the
			// layout of the later positions does not change.
			if (jsonData_stage.keys[key_index] == "hero")
			{
				_arr_data[i].is_hero_pivot_1 = true;
			}

			if (jsonData_stage.keys[key_index] == "start_pos_1")
			{
				// A value containing "hero" marks the hero pivot and leaves start_pos_1 at 0.
				// Otherwise the text is parsed: "3.5" gives 3.5 and an empty string gives 0.
				// InvariantCulture makes the dot the decimal separator whatever the system locale
				// is.
				if(jsonData_stage[key_index].str.Contains("hero"))
				{
					_arr_data[i].is_hero_pivot_1 = true;
				}
				else
				{
					_arr_data[i].start_pos_1 = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "spawn_pos_1")
			{
				_arr_data[i].spawn_pos_1 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monsters_1")
			{
				_arr_data[i].spawn_monsters_1 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			// Groups 2 to 5 repeat the same start, spawn position and monster triple at successive
			// positions. Group 1 uses positions 2 to 4, group 2 uses 5 to 7, group 3 uses 8 to 10,
			// group 4 uses 11 to 13 and group 5 uses 14 to 16.
			if (jsonData_stage.keys[key_index] == "start_pos_2")
			{
				if(jsonData_stage[key_index].str.Contains("hero"))
				{
					_arr_data[i].is_hero_pivot_2 = true;
				}
				else
				{
					_arr_data[i].start_pos_2 = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_pos_2")
			{
				_arr_data[i].spawn_pos_2 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monsters_2")
			{
				_arr_data[i].spawn_monsters_2 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;			
			
			if (jsonData_stage.keys[key_index] == "start_pos_3")
			{
				if(jsonData_stage[key_index].str.Contains("hero"))
				{
					_arr_data[i].is_hero_pivot_3 = true;
				}
				else
				{
					_arr_data[i].start_pos_3 = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_pos_3")
			{
				_arr_data[i].spawn_pos_3 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monsters_3")
			{
				_arr_data[i].spawn_monsters_3 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;			
			
			
			if (jsonData_stage.keys[key_index] == "start_pos_4")
			{
				if(jsonData_stage[key_index].str.Contains("hero"))
				{
					_arr_data[i].is_hero_pivot_4 = true;
				}
				else
				{
					_arr_data[i].start_pos_4 = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_pos_4")
			{
				_arr_data[i].spawn_pos_4 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monsters_4")
			{
				_arr_data[i].spawn_monsters_4 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;			
			
			if (jsonData_stage.keys[key_index] == "start_pos_5")
			{
				if(jsonData_stage[key_index].str.Contains("hero"))
				{
					_arr_data[i].is_hero_pivot_5 = true;
				}
				else
				{
					_arr_data[i].start_pos_5 = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_pos_5")
			{
				_arr_data[i].spawn_pos_5 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "spawn_monsters_5")
			{
				_arr_data[i].spawn_monsters_5 = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;			
			
			

			// The stage time at position 17 is read without a key check. An empty or non-integer
			// value makes int.Parse throw, which ends SetData with the remaining elements still
			// null.
			_arr_data[i].stage_time = int.Parse(jsonData_stage[key_index].str);
			key_index++;
		}

	}



	/// <summary>
	/// Scans linearly and returns the first element whose id equals the argument by ordinal
	/// comparison, so with duplicate ids the later ones are never returned. When nothing matches,
	/// it logs and returns null. id must not be null, and _arr_data must already be filled by
	/// SetData.
	/// </summary>
	public Scriptable_Stage_Element GetElement(string id)
	{
		for (int i = 0; i < _arr_data.Length; i++)
		{
			if (id.Equals(_arr_data[i].id))
			{
				return _arr_data[i];
			}
		}
		Debug.Log(string.Format("GetElement() : {0} Not found", id));
		return null;
	}
	

}
