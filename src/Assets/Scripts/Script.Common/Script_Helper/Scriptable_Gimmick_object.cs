/*
 * Loads gimmick object rows from a JSON array and finds them either by the commnet column or by
 * id. SetData reads eleven values per row by position. It turns stage_rate into an int and the two
 * other rates into floats with the invariant culture, and leaves the remaining columns as raw
 * text. GetElement and GetElementByID both scan the array SetData builds and return the first
 * match, and GetArray returns the array itself.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class Scriptable_Gimmick_object_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : 기믹오브젝트    	FILENAME : Gimmick_object.csv
    public string commnet = string.Empty;
    public string id = string.Empty;
    public string type = string.Empty;
    public int stage_rate;
    public float stage_boss_rate;
    public float stage_infinite_rate;
    public string effect_name = string.Empty;
    /// <summary>
    /// Filled from the column whose key is effect_start_attach_bone, and kept as plain text rather
    /// than a bone enum.
    /// </summary>
    public string effect_attach_bone = string.Empty;
    public string status_effect_id = string.Empty;
    /// <summary>
    /// Stored as raw text; nothing here parses it.
    /// </summary>
    public string sprit_fountain_value = string.Empty;
    public string goblin_value = string.Empty;
}

///<summary>
///::FILE_INFO  	SHEETNAME : 기믹오브젝트    	FILENAME : Gimmick_object.csv
///</summary>
public class Scriptable_Gimmick_object : ScriptableObject , IScriptableObject
{
	public Scriptable_Gimmick_object_Element[] _arr_data;

	/// <summary>
	/// Order expected per row: commnet, id, type, stage_rate, stage_boss_rate, stage_infinite_rate,
	/// effect_name, effect_start_attach_bone, status_effect_id, sprit_fountain_value, goblin_value.
	/// </summary>
	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_Gimmick_object_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_Gimmick_object_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("commnet")) { _arr_data[i].commnet = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("type")) { _arr_data[i].type = item.list[idx].str; } else { Debug.LogError("weird"); }
            // stage_rate is parsed as a whole number, so text like "0.5" makes int.Parse throw,
            // while the next two rates accept decimals.
            idx++; if (item.keys[idx].Equals("stage_rate")) { _arr_data[i].stage_rate = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("stage_boss_rate")) { _arr_data[i].stage_boss_rate = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("stage_infinite_rate")) { _arr_data[i].stage_infinite_rate = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_name")) { _arr_data[i].effect_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            // The key checked here is effect_start_attach_bone; a row whose key at this position
            // is effect_attach_bone logs an error and leaves the field empty.
            idx++; if (item.keys[idx].Equals("effect_start_attach_bone")) { _arr_data[i].effect_attach_bone = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("status_effect_id")) { _arr_data[i].status_effect_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("sprit_fountain_value")) { _arr_data[i].sprit_fountain_value = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("goblin_value")) { _arr_data[i].goblin_value = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// Matches on the commnet column; with repeated values only the first row is found.
	/// </summary>
	public Scriptable_Gimmick_object_Element GetElement(string commnet)
	{
        for (int i = 0; i < _arr_data.Length; i++)
        {
            if (commnet.Equals(_arr_data[i].commnet))
            {
                return _arr_data[i];
            }
        }
        Debug.Log(string.Format("GetElement() : commnet Not found", commnet));
        return null;
	}

    /// <summary>
    /// Same scan as GetElement but on id, returning null with a log line when nothing matches.
    /// </summary>
    public Scriptable_Gimmick_object_Element GetElementByID(string id)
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

    public Scriptable_Gimmick_object_Element[] GetArray()
    {
        return _arr_data;
    }
}
