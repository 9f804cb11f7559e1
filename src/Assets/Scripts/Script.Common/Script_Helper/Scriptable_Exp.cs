/*
 * Loads a level-to-experience table from a JSON array and finds the row for a given level. SetData
 * reads level, then exp, from each row by position. It turns empty cells into 0 and parses exp
 * with the invariant culture.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class Scriptable_Exp_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : 경험치    	FILENAME : Exp.csv
    public int level;
    public float exp;
}

///<summary>
///::FILE_INFO  	SHEETNAME : 경험치    	FILENAME : Exp.csv
///</summary>
public class Scriptable_Exp : ScriptableObject , IScriptableObject
{
	public Scriptable_Exp_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_Exp_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_Exp_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("level")) { _arr_data[i].level = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("exp")) { _arr_data[i].exp = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// Compares levels as integers and returns the first row with that level, so a gap in the table
	/// gives null rather than a nearby level.
	/// </summary>
	public Scriptable_Exp_Element GetElement(int level)
	{
        for (int i = 0; i < _arr_data.Length; i++)
        {
            if (level.Equals(_arr_data[i].level))
            {
                return _arr_data[i];
            }
        }
        Debug.Log(string.Format("GetElement() : level Not found", level));
        return null;
	}

    public Scriptable_Exp_Element[] GetArray()
    {
        return _arr_data;
    }
}
