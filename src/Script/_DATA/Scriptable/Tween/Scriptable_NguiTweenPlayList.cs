/*
 * Parses JSON into entries of id, category and comment, then finds entries by id. SetData builds
 * _arr_data, and GetElement scans it.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_NguiTweenPlayList_Element
{
	public string id = string.Empty;
	public string category = string.Empty;
	public string comment = string.Empty;

}

public class Scriptable_NguiTweenPlayList : ScriptableObject, IScriptableObject
{

	public Scriptable_NguiTweenPlayList_Element [] _arr_data;

	public Scriptable_NguiTweenPlayList()
	{	
	}

	public void SetData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);
		_arr_data = new Scriptable_NguiTweenPlayList_Element[json_data_base.list.Count];

		for (int index = 0; index < json_data_base.list.Count; index++) {
			_arr_data [index] = new Scriptable_NguiTweenPlayList_Element ();

			JSONObject data = json_data_base.list [index];
			// The three keys are matched by position, so each object must list them as id,
			// category, comment. A mismatch logs "weird" and leaves that field as string.Empty.
			int k = 0;

			if (data.keys [k] == "id") {
				_arr_data [index].id = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "category") {
				_arr_data [index].category = data.list [k].str;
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
		}
	}

	/// <summary>
	/// Returns the first entry whose id matches exactly. If none matches, it logs and returns null,
	/// which callers must handle.
	/// </summary>
	public Scriptable_NguiTweenPlayList_Element GetElement (string id)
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
	public Scriptable_NguiTweenPlayList_Element [] GetArray ()
	{
		return _arr_data;
	}
}
