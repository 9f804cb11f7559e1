/*
 * Loads daily check rows, each an id, an item id and a count, from a JSON array and finds them by
 * id. SetData reads the three keys of each row by position in the order id, item_id, count.
 * GetElement and GetArray use the array it builds.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_DailyCheck_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : DailyCheck    	FILENAME : DailyCheck.csv
    public string id = string.Empty;
    public string item_id = string.Empty;
    /// <summary>
    /// Set to 0 when the source cell is empty.
    /// </summary>
    public int count;
}

///<summary>
///::FILE_INFO  	SHEETNAME : DailyCheck    	FILENAME : DailyCheck.csv
///</summary>
public class Scriptable_DailyCheck : ScriptableObject , IScriptableObject
{
	public Scriptable_DailyCheck_Element[] _arr_data;

	/// <summary>
	/// A key out of place logs an error and leaves its field at the default, but the position still
	/// advances.
	/// </summary>
	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_DailyCheck_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_DailyCheck_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("item_id")) { _arr_data[i].item_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("count")) { _arr_data[i].count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// Linear search: the first matching id wins, and null comes back when none match.
	/// </summary>
	public Scriptable_DailyCheck_Element GetElement(string id)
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

    public Scriptable_DailyCheck_Element[] GetArray()
    {
        return _arr_data;
    }
}
