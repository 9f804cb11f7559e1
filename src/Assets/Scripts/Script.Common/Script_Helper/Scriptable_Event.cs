/*
 * Loads event rows, each a type name with an integer index and a float value, from a JSON array,
 * and finds them by event type. SetData reads event_type, index and value by position in each row,
 * parsing value with the invariant culture. The lookup methods use the array it builds.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class Scriptable_Event_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : Event    	FILENAME : Event.csv
    public string event_type = string.Empty;
    /// <summary>
    /// Empty text in the source becomes 0 for both index and value.
    /// </summary>
    public int index;
    public float value;
}

///<summary>
///::FILE_INFO  	SHEETNAME : Event    	FILENAME : Event.csv
///</summary>
public class Scriptable_Event : ScriptableObject , IScriptableObject
{
	public Scriptable_Event_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_Event_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_Event_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("event_type")) { _arr_data[i].event_type = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("index")) { _arr_data[i].index = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("value")) { _arr_data[i].value = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// Returns the first row whose event_type equals the argument. If several rows share a type,
	/// only the earliest in the data is reachable here, while GetArray exposes them all.
	/// </summary>
	public Scriptable_Event_Element GetElement(string event_type)
	{
        for (int i = 0; i < _arr_data.Length; i++)
        {
            if (event_type.Equals(_arr_data[i].event_type))
            {
                return _arr_data[i];
            }
        }
        Debug.Log(string.Format("GetElement() : event_type Not found", event_type));
        return null;
	}

    public Scriptable_Event_Element[] GetArray()
    {
        return _arr_data;
    }
}
