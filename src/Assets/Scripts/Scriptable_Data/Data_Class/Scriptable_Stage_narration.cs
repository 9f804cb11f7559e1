/*
 * Builds the stage narration table from a JSON array of objects, reading seven keys per object at
 * fixed positions. GetElement finds a line by id, and GetArray exposes the whole table, which
 * callers can filter by group_id or stage themselves.
 */
using UnityEngine;
using System;

[Serializable]
public class Scriptable_Stage_narration_Element {
	
	public string id = string.Empty;
	public string group_id = string.Empty;
	public string stage = string.Empty;
	public string narration = string.Empty;
	public string character_narration = string.Empty;
	public bool is_character = false;
	public string character_icon = string.Empty;
}
public class Scriptable_Stage_narration : ScriptableObject, IScriptableObject {
	
	public Scriptable_Stage_narration_Element[] _arr_data = null;
	
	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		// Each call replaces any previous array, with one element per JSON entry.
		_arr_data = new Scriptable_Stage_narration_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Stage_narration_Element();

			// Keys are expected from position 0 in this order: id, group_id, stage, narration,
			// character_narration, is_character, character_icon. A mismatch logs and keeps the
			// default, and the position still advances.
			int key_index = 0;
			if (jsonData_stage.keys[key_index] == "id")
			{
				_arr_data[i].id = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "group_id")
			{
				_arr_data[i].group_id = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "stage")
			{
				_arr_data[i].stage = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "narration")
			{
				_arr_data[i].narration = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "character_narration")
			{
				_arr_data[i].character_narration = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "is_character")
			{
				// bool.Parse accepts "true" or "false" in any letter case. Empty or other text
				// throws and stops SetData partway through.
				_arr_data[i].is_character = bool.Parse(jsonData_stage[key_index].str);
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
		
			if (jsonData_stage.keys[key_index] == "character_icon")
			{
				_arr_data[i].character_icon = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			
		}
	}
	
	
	/// <summary>
	/// Returns the first entry whose id matches by ordinal comparison, or logs and returns null. id
	/// must not be null.
	/// </summary>
	public Scriptable_Stage_narration_Element GetElement(string id)
	{
		for (int i = 0; i < _arr_data.Length; i++)
		{
			if (id.Equals(_arr_data[i].id))
			{
				return _arr_data[i];
			}
		}
		Debug.Log(string.Format("GetElement() : id Not found", id));
		return null;
	}
	
	/// <summary>
	/// Returns the stored array, not a copy. It is null before SetData runs.
	/// </summary>
	public Scriptable_Stage_narration_Element[] GetArray()
	{
		return _arr_data;
	}
	
	
}
