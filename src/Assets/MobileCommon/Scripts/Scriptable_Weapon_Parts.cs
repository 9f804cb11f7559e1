/*
 * Holds a table of entries on a ScriptableObject asset, each with an upgrade count, a resource
 * name, an effect and a name key. SetData rebuilds the table from a JSON array. GetElement finds
 * an entry by upgrade count given as text, and GetArray hands out the table.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Weapon_Parts_Element
{
    public int          upgrade_count = 0;
    public string       res_name;
    public string       effect;
    public string       name_key;
}

// 무기, 파츠 (옷입는 것 기준 )
public class Scriptable_Weapon_Parts : ScriptableObject, IScriptableObject
{
    public Scriptable_Weapon_Parts_Element[]    _arr_data;


    public void SetData(string json_data_txt)
    {
        // Keys are checked by position, not looked up by name. Each entry's first four keys must
        // be upgrade_count, res_name, effect and name_key, in that order, and any further keys are
        // ignored.
        var js = new JSONObject(json_data_txt);

        _arr_data = new Scriptable_Weapon_Parts_Element[js.list.Count];

        for (int i = 0; i < js.list.Count; ++i)
        {
            _arr_data[i] = new Scriptable_Weapon_Parts_Element();
            JSONObject js_new_index = js.list[i];

            int j = 0;
            if (js_new_index.keys[j] == "upgrade_count")
            {
                // Empty text gives 0; any other text goes through int.Parse.
                _arr_data[i].upgrade_count  = js_new_index.list[j].str.Length <= 0 ? 0 : int.Parse(js_new_index.list[j].str);
            }
            else
            {
                // A misplaced key is only logged. The field keeps its default and j still
                // advances, so each later check stays on its fixed position.
                Debug.LogError("weird");
            }
            ++j;

            if (js_new_index.keys[j] == "res_name")
            {
                _arr_data[i].res_name = js_new_index.list[j].str;
            }
            else
            {
                Debug.LogError("weird");
            }
            ++j;

            if (js_new_index.keys[j] == "effect")
            {
                _arr_data[i].effect = js_new_index.list[j].str;
            }
            else
            {
                Debug.LogError("weird");
            }
            ++j;

            if (js_new_index.keys[j] == "name_key")
            {
                _arr_data[i].name_key = js_new_index.list[j].str;
            }
            else
            {
                Debug.LogError("weird");
            }
            ++j;
        }
    }


    //----------------------------------------------------------------------
    // 키에 해당하는 리소스를 찾아 리턴
    //----------------------------------------------------------------------
    public Scriptable_Weapon_Parts_Element GetElement(string upgrade_count)
    {
        // Returns the first match, so with duplicate counts the later entries are never returned.
        // Matching compares text: for upgrade_count 3, "3" matches but "03" does not.
        for (int i = 0; i < _arr_data.Length; ++i)
        {
            if (upgrade_count.Equals(_arr_data[i].upgrade_count.ToString()))
            {
                return _arr_data[i];
            }
        }

        Debug.Log(string.Format("GetElement() : upgrade_count Not found", upgrade_count));
        return null;    
    }


    public Scriptable_Weapon_Parts_Element[] GetArray()
    {
        return _arr_data;
    }

}
