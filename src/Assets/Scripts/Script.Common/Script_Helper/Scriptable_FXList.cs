/*
 * Loads effect list rows of id, category and comment from a JSON array and finds them by id.
 * SetData reads the three keys by position; a key in the wrong place logs an error and leaves that
 * field empty. The class derives only from ScriptableObject, unlike most of the other tables here.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_FXList_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : Sheet1    	FILENAME : FXList.csv
    public string id = string.Empty;
    public string category = string.Empty;
    public string comment = string.Empty;
}

///<summary>
///::FILE_INFO  	SHEETNAME : Sheet1    	FILENAME : FXList.csv
///</summary>
public class Scriptable_FXList : ScriptableObject
{
	public Scriptable_FXList_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_FXList_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_FXList_Element();
            JSONObject item = obj.list[i];
            int idx = 0;
            if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("category")) { _arr_data[i].category = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("comment")) { _arr_data[i].comment = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++;
        }
	}

	/// <summary>
	/// The log message includes the id that was not found; the method then returns null.
	/// </summary>
	public Scriptable_FXList_Element GetElement(string id)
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

    public Scriptable_FXList_Element[] GetArray()
    {
        return _arr_data;
    }
}
