/*
 * Builds a table of per-language texts from a JSON array, where each object holds an id, a comment
 * and one string per language code. SetData reads the keys by fixed position. GetElement looks
 * rows up by id, and GetArray returns every row.
 */
using UnityEngine;
using System;

[Serializable]
public class Scriptable_Synobsys_Element {
	
	public string id = string.Empty;
	public string comment = string.Empty;
	public string kr = string.Empty;
	public string us = string.Empty;
	public string tw = string.Empty;
	public string cn = string.Empty;
	public string jp = string.Empty;
	public string sp = string.Empty;
	public string th = string.Empty;
}
public class Scriptable_Synobsys : ScriptableObject, IScriptableObject {
	
	public Scriptable_Synobsys_Element[] _arr_data = null;
	
	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		// Replaces any earlier data with one element per JSON entry.
		_arr_data = new Scriptable_Synobsys_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Synobsys_Element();

			// Keys are expected from position 0 as id, comment, kr, us, tw, cn, jp, sp, th. All
			// values are stored as raw strings. A mismatched name logs, leaves that field empty
			// and still moves to the next position.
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
			
			if (jsonData_stage.keys[key_index] == "comment")
			{
				_arr_data[i].comment = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "kr")
			{
				_arr_data[i].kr = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_stage.keys[key_index] == "us")
			{
				_arr_data[i].us = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "tw")
			{
				_arr_data[i].tw = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "cn")
			{
				_arr_data[i].cn = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			
			if (jsonData_stage.keys[key_index] == "jp")
			{
				_arr_data[i].jp = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "sp")
			{
				_arr_data[i].sp = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;		
			
			if (jsonData_stage.keys[key_index] == "th")
			{
				_arr_data[i].th = jsonData_stage[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;		
		}
	}
	
	
	
	/// <summary>
	/// Ordinal linear search for the first matching id. It logs and returns null when none matches.
	/// id must not be null.
	/// </summary>
	public Scriptable_Synobsys_Element GetElement(string id)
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
	/// Returns the stored array, not a copy; null before SetData.
	/// </summary>
	public Scriptable_Synobsys_Element[] GetArray()
	{
		return _arr_data;
	}
	
	
}
