/*
 * Builds a table of min and max values keyed by star count from a JSON array, reading the keys
 * star, min and max at positions 0 to 2 of each object. GetElement finds a row by star count, and
 * GetArray returns all rows.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class Scriptable_Star_randombox_Element {

	public int star = 0;
	public float min = 0.0f;
	public float max = 0.0f;
}
public class Scriptable_Star_randombox : ScriptableObject, IScriptableObject {
	
	public Scriptable_Star_randombox_Element[] _arr_data = null;
	
	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Star_randombox_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Star_randombox_Element();

			int key_index = 0;
			if (jsonData_stage.keys[key_index] == "star")
			{
				// An empty value gives 0. Otherwise int.Parse must succeed, or SetData throws.
				_arr_data[i].star = jsonData_stage[key_index].str.Length > 0 ? int.Parse(jsonData_stage[key_index].str) : 0;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "min")
			{
				// min and max parse with the dot as decimal separator, so "0.75" gives 0.75, and
				// an empty value gives 0.
				_arr_data[i].min = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_stage.keys[key_index] == "max")
			{
				_arr_data[i].max = jsonData_stage[key_index].str.Length > 0 ? float.Parse(jsonData_stage[key_index].str, CultureInfo.InvariantCulture) : 0;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;		
		}
	}
	
	
	
	/// <summary>
	/// Returns the first row whose star equals the argument, so duplicate star values shadow later
	/// rows. It logs and returns null when no row has that star.
	/// </summary>
	public Scriptable_Star_randombox_Element GetElement(int star)
	{
		for (int i = 0; i < _arr_data.Length; i++)
		{
			if (star == _arr_data[i].star)
			{
				return _arr_data[i];
			}
		}
		Debug.Log(string.Format("GetElement() : star Not found", star));
		return null;
	}
	
	/// <summary>
	/// Returns the stored array itself; null before SetData.
	/// </summary>
	public Scriptable_Star_randombox_Element[] GetArray()
	{
		return _arr_data;
	}
	
	
}
