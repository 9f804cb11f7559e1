/*
 * Loads rows of localized text from JSON and finds rows by id. Each row holds an id, a group id, a
 * comment, and text and narration strings for four languages. SetData rebuilds _arr_data from
 * scratch, and GetElement and GetArray read that same array.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Narration_Element
{
	// ID  
	// GroupID  
	// Comment(입력필수항목 아님)  
	// KR  
	// US  
	// CN  
	// JP  
	// Narration_kr(내레이션이 존재 할 경우만 입력)  
	// Narration_us  
	// Narration_cn  
	// Narration_jp  

	public string id = string.Empty;
	/// <summary>
	/// Every field starts as string.Empty, so a field whose key check fails in SetData stays empty
	/// rather than null.
	/// </summary>
	public string group_id = string.Empty;
	public string comment = string.Empty;
	public string kr = string.Empty;
	public string us = string.Empty;
	public string cn = string.Empty;
	public string jp = string.Empty;
	public string narration_kr = string.Empty;
	public string narration_us = string.Empty;
	public string narration_cn = string.Empty;
	public string narration_jp = string.Empty;
}

public class Scriptable_Narration : ScriptableObject, IScriptableObject
{

	public Scriptable_Narration_Element [] _arr_data;

	public Scriptable_Narration()
	{	
	}

	public void SetData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);
		_arr_data = new Scriptable_Narration_Element[json_data_base.list.Count];

		for (int index = 0; index < json_data_base.list.Count; index++) {
			_arr_data [index] = new Scriptable_Narration_Element ();

			JSONObject data = json_data_base.list [index];
			// Keys must arrive in field order. If comment is missing, k=2 finds kr and logs
			// "weird". Because k keeps advancing, every later check also fails, which leaves the
			// fields from comment through narration_jp empty.
			int k = 0;

			if (data.keys [k] == "id") {
				_arr_data [index].id = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "group_id") {
				_arr_data [index].group_id = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "comment") {
				_arr_data [index].comment = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "kr") {
				_arr_data [index].kr = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "us") {
				_arr_data [index].us = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "cn") {
				_arr_data [index].cn = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "jp") {
				_arr_data [index].jp = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "narration_kr") {
				_arr_data [index].narration_kr = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "narration_us") {
				_arr_data [index].narration_us = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "narration_cn") {
				_arr_data [index].narration_cn = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "narration_jp") {
				_arr_data [index].narration_jp = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
		}
	}

	/// <summary>
	/// The first exact, case-sensitive match on id wins, so a duplicate id hides any later row. A
	/// miss logs and returns null.
	/// </summary>
	public Scriptable_Narration_Element GetElement (string id)
	{
		for (int index = 0; index < _arr_data.Length; index++) {
			if (id.Equals (_arr_data [index].id)) {
				return _arr_data [index];
			}
		}
		Debug.Log (string.Format ("GetElement() : id {0} Not found", id));
		return null;
	}

	// field
	public Scriptable_Narration_Element [] GetArray ()
	{
		// Returns the stored array itself rather than a copy, so writes through it change the
		// asset's data.
		return _arr_data;
	}
}
