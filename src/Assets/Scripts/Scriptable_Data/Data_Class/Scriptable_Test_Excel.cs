/*
 * Builds a two-column table of id and integer value from a JSON array. GetElement looks rows up by
 * id, and GetArray returns all rows.
 */
using UnityEngine;
using System;

[Serializable]
public class Scriptable_Test_Excel_Element {
	
	public string id = string.Empty;
	public int test_value = 0;
}
public class Scriptable_Test_Excel : ScriptableObject, IScriptableObject {
	
	public Scriptable_Test_Excel_Element[] _arr_data = null;
	
	public void SetData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Test_Excel_Element[jsonData.list.Count];

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_stage = jsonData[i];
			
			_arr_data[i] = new Scriptable_Test_Excel_Element();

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
			
			if (jsonData_stage.keys[key_index] == "test_value")
			{
				// An empty value gives 0. Other text must be an integer, or int.Parse throws and
				// SetData stops.
				_arr_data[i].test_value = jsonData_stage[key_index].str.Length > 0 ? int.Parse(jsonData_stage[key_index].str) : 0;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;			
		}
	}
	
	
	
	/// <summary>
	/// Returns the first row whose id matches by ordinal comparison, or logs and returns null.
	/// </summary>
	public Scriptable_Test_Excel_Element GetElement(string id)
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
	
	public Scriptable_Test_Excel_Element[] GetArray()
	{
		return _arr_data;
	}

}
