/*
 * Loads gimmick rows (id, type, resource object id, status effect id, disappear effect name, move
 * speed and attack power) from a JSON array and finds them by id. SetData reads each row by
 * position like the other tables, but it starts at position 1, so the first key of each row is
 * never read or checked. The class derives only from ScriptableObject and offers lookup by id,
 * with no method returning the whole array.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class Scriptable_Gimmick_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : 기믹오브젝트    	FILENAME : Gimmick.csv
    public string id = string.Empty;
    public string type = string.Empty;
    public string resource_object_id = string.Empty;
    public string status_effect_id = string.Empty;
    public string disappear_fx = string.Empty;
    public float move_speed;
    public float attack_power;
}

///<summary>
///::FILE_INFO  	SHEETNAME : 기믹오브젝트    	FILENAME : Gimmick.csv
///</summary>
public class Scriptable_Gimmick : ScriptableObject
{
	public Scriptable_Gimmick_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_Gimmick_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_Gimmick_Element();
            JSONObject item = obj.list[i];
            // Starting at 1 skips position 0 of each row, so id must sit at position 1 and
            // attack_power at position 7.
            int idx = 1;
            if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("type")) { _arr_data[i].type = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("resource_object_id")) { _arr_data[i].resource_object_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("status_effect_id")) { _arr_data[i].status_effect_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("disappear_fx")) { _arr_data[i].disappear_fx = item.list[idx].str; } else { Debug.LogError("weird"); }
            // Empty speed or power text becomes 0. Other text is parsed with the invariant
            // culture, so a dot always marks decimals.
            idx++; if (item.keys[idx].Equals("move_speed")) { _arr_data[i].move_speed = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("attack_power")) { _arr_data[i].attack_power = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// The first row with an equal id wins; otherwise the method logs a line and returns null.
	/// </summary>
	public Scriptable_Gimmick_Element GetElement(string id)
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
