/*
 * Loads equipment part rows from a JSON array and looks a row up by its upgrade count; each row
 * holds three resource names and a name key. SetData expects upgrade_count as the first key of
 * each row even though the class declares it last, followed by res_name_up, res_name_down,
 * res_name_hair and name_key. GetElement takes the count as text and compares it with each row's
 * number turned into a string.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Equip_Parts_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : Equip_Parts    	FILENAME : Equip_Parts.csv
    public string res_name_up = string.Empty;
    public string res_name_down = string.Empty;
    public string res_name_hair = string.Empty;
    public string name_key = string.Empty;
    /// <summary>
    /// Read first from each row; an empty cell becomes 0.
    /// </summary>
    public int upgrade_count;
}

///<summary>
///::FILE_INFO  	SHEETNAME : Equip_Parts    	FILENAME : Equip_Parts.csv
///</summary>
public class Scriptable_Equip_Parts : ScriptableObject , IScriptableObject
{
	public Scriptable_Equip_Parts_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_Equip_Parts_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_Equip_Parts_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("upgrade_count")) { _arr_data[i].upgrade_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("res_name_up")) { _arr_data[i].res_name_up = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("res_name_down")) { _arr_data[i].res_name_down = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("res_name_hair")) { _arr_data[i].res_name_hair = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("name_key")) { _arr_data[i].name_key = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// Matching is by text, so "3" finds a row with upgrade_count 3 but "03" or " 3" does not. The
	/// first match is returned, and null otherwise.
	/// </summary>
	public Scriptable_Equip_Parts_Element GetElement(string upgrade_count)
	{
        for (int i = 0; i < _arr_data.Length; i++)
        {
            if (upgrade_count.Equals(_arr_data[i].upgrade_count.ToString()))
            {
                return _arr_data[i];
            }
        }
        Debug.Log(string.Format("GetElement() : upgrade_count Not found", upgrade_count));
        return null;
	}

    public Scriptable_Equip_Parts_Element[] GetArray()
    {
        return _arr_data;
    }
}
