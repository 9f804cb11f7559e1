/*
 * Loads daily mission rows from a JSON array, each holding an id and four mission slots, and finds
 * rows by id. Every slot has the same five values (type, count, name, reward id and reward count),
 * so a row is read as 21 values in a fixed order. SetData matches each key by its position before
 * copying the value, and GetElement and GetArray work on the array it builds. Mission types are
 * parsed with Enum.Parse against the exact text, without changing its case.
 */
using UnityEngine;

/// <summary>
/// One row holding four numbered slots; slot n uses the fields named mission_n_*.
/// </summary>
[System.Serializable]
public class Scriptable_DailyMission_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : DailyMission    	FILENAME : DailyMission.csv
    public string id = string.Empty;
    /// <summary>
    /// Counts and reward counts default to 0 when their cell is empty.
    /// </summary>
    public MISSION_TYPE mission_1_type;
    public int mission_1_count;
    public string mission_1_name = string.Empty;
    public string mission_1_reward_id = string.Empty;
    public int mission_1_reward_count;
    public MISSION_TYPE mission_2_type;
    public int mission_2_count;
    public string mission_2_name = string.Empty;
    public string mission_2_reward_id = string.Empty;
    public int mission_2_reward_count;
    public MISSION_TYPE mission_3_type;
    public int mission_3_count;
    public string mission_3_name = string.Empty;
    public string mission_3_reward_id = string.Empty;
    public int mission_3_reward_count;
    public MISSION_TYPE mission_4_type;
    public int mission_4_count;
    public string mission_4_name = string.Empty;
    public string mission_4_reward_id = string.Empty;
    public int mission_4_reward_count;
}

///<summary>
///::FILE_INFO  	SHEETNAME : DailyMission    	FILENAME : DailyMission.csv
///</summary>
public class Scriptable_DailyMission : ScriptableObject , IScriptableObject
{
	public Scriptable_DailyMission_Element[] _arr_data;

	/// <summary>
	/// Position 0 is id, and slot n starts at position 1 + 5 × (n − 1): slot 1 at 1, slot 2 at 6,
	/// slot 3 at 11 and slot 4 at 16. An extra or missing column therefore shifts every check after
	/// it.
	/// </summary>
	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_DailyMission_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_DailyMission_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            // The text must match a MISSION_TYPE name with the same case. An empty or unknown name
            // makes Enum.Parse throw, which stops the whole load.
            idx++; if (item.keys[idx].Equals("mission_1_type")) { _arr_data[i].mission_1_type = (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), item.list[idx].str); } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_1_count")) { _arr_data[i].mission_1_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_1_name")) { _arr_data[i].mission_1_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_1_reward_id")) { _arr_data[i].mission_1_reward_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            // Empty text becomes 0. Any other text goes to int.Parse, which throws on anything
            // that is not a whole number.
            idx++; if (item.keys[idx].Equals("mission_1_reward_count")) { _arr_data[i].mission_1_reward_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_2_type")) { _arr_data[i].mission_2_type = (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), item.list[idx].str); } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_2_count")) { _arr_data[i].mission_2_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_2_name")) { _arr_data[i].mission_2_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_2_reward_id")) { _arr_data[i].mission_2_reward_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_2_reward_count")) { _arr_data[i].mission_2_reward_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_3_type")) { _arr_data[i].mission_3_type = (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), item.list[idx].str); } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_3_count")) { _arr_data[i].mission_3_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_3_name")) { _arr_data[i].mission_3_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_3_reward_id")) { _arr_data[i].mission_3_reward_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_3_reward_count")) { _arr_data[i].mission_3_reward_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_4_type")) { _arr_data[i].mission_4_type = (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), item.list[idx].str); } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_4_count")) { _arr_data[i].mission_4_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_4_name")) { _arr_data[i].mission_4_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_4_reward_id")) { _arr_data[i].mission_4_reward_id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("mission_4_reward_count")) { _arr_data[i].mission_4_reward_count = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            // The final increment leaves idx at 21, one past the last value read.
            idx++;
        }
	}

	/// <summary>
	/// Returns the first row whose id equals the argument, or null with a log line when none do.
	/// </summary>
	public Scriptable_DailyMission_Element GetElement(string id)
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
    /// Hands out the stored array itself rather than a copy.
    /// </summary>
    public Scriptable_DailyMission_Element[] GetArray()
    {
        return _arr_data;
    }
}
