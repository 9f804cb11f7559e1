/*
 * Turns a JSON array of boss skill rows into Scriptable_BossSkill_Element records and looks them
 * up by id. SetData builds a fresh array with one element per row. It fills each field by walking
 * the row's keys and values together by position, so the column order in the data must match the
 * order of the statements. GetElement and GetArray read that array afterwards, so SetData has to
 * run first for them to see current data. Numbers are parsed with the invariant culture, and bone
 * and action names are upper-cased before they are matched to enums.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// One row of the boss skill table; a field whose key is out of place or whose cell is skipped
/// keeps the default set here, such as an empty string, zero or Vector3.zero.
/// </summary>
[System.Serializable]
public class Scriptable_BossSkill_Element
{
    //STRING VALUE INIT
    //::FILE_INFO  	SHEETNAME : BossSkill    	FILENAME : BossSkill.csv
    public string id = string.Empty;
    public string comment = string.Empty;          //보스스킬 코멘트

    public string skill_name = string.Empty;                 //SKILL_NAME
    /// <summary>
    /// Filled by the step in SetData that reads position 3 without testing its key name.
    /// </summary>
    public SKILL_ACTION_TYPE skill_action_type;                   //SKILL_ACTION_TYPE
    public int attack_range;                    //사거리
    public string id_status_effect = string.Empty;       //STATUS EFFECT
    public string id_projectile = string.Empty;          //발사체 ID_PROJECTILE
    public float projectile_start_time;//발사체 최초 활성화 시간
    public BONE_TYPE projectile_attach_bone;             //발사체가 등장할 위치

    //SKILL VFX
    public string effect_start_name = string.Empty;      //최초 발현이펙트 EFFECT_START_NAME
    public float effect_start_time; //최초 발현이펙트 발동 시간 EFFECT_START_TIME
    public BONE_TYPE effect_start_attach_bone;        //최초 발현이펙트 부착위치 EFFECT_START_ATTACH_BONE
    /// <summary>
    /// Read from text such as "0, 1.5, -2", which becomes (0, 1.5, -2).
    /// </summary>
    public Vector3 effect_start_offset = Vector3.zero; //오프셋 포지션
    /// <summary>
    /// Set to true whenever the source cell held any non-empty text, so even "false" or "0" makes
    /// it true.
    /// </summary>
    public bool is_Effect_Start_Attatched = false;            //부착/탈착 여부

    public string effect_end_name = string.Empty;        //이펙트 종료명 EFFECT_END_NAME
    public float effect_end_time;        //종료이펙트 등장하는 시간 EFFECT_END_TIME
    public BONE_TYPE effect_end_attach_bone;           //종료이펙트 본설정 EFFECT_END_ATTACH_BONE
    public Vector3 effect_end_offset = Vector3.zero; //오프셋 포지션
    public bool is_Effect_End_Attatched = false;              //부착/탈착 여부
}

///<summary>
///::FILE_INFO  	SHEETNAME : BossSkill    	FILENAME : BossSkill.csv
///</summary>
public class Scriptable_BossSkill : ScriptableObject, IScriptableObject
{
    /// <summary>
    /// Replaced as a whole on each SetData call; rows keep the order they had in the JSON.
    /// </summary>
    public Scriptable_BossSkill_Element[] _arr_data;

    /// <summary>
    /// Expects a JSON array of objects whose keys appear in exactly the order checked below. A key
    /// that does not match logs an error and leaves that field at its default, but idx still
    /// advances, so the next check stays aligned.
    /// </summary>
    public void SetData(string json_data_txt)
    {
        JSONObject obj = new JSONObject(json_data_txt);
        _arr_data = new Scriptable_BossSkill_Element[obj.list.Count];
        for (int i = 0; i < obj.list.Count; i++)
        {
            _arr_data[i] = new Scriptable_BossSkill_Element();
            JSONObject item = obj.list[i];
            // idx walks keys and list in step, and each check below moves it forward by one
            // whether or not the key matched.
            int idx = 0;
            if (item.keys[idx].Equals("id")) { _arr_data[i].id = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("comment")) { _arr_data[i].comment = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("skill_name")) { _arr_data[i].skill_name = item.list[idx].str; } else { Debug.LogError("weird"); }

            // Only the value is tested here, not the key. An empty value logs an error and leaves
            // the enum at its default, while an unknown name makes Enum.Parse throw and ends the
            // load.
            idx++; if (!string.IsNullOrEmpty(item.list[idx].str)) { _arr_data[i].skill_action_type = (SKILL_ACTION_TYPE)System.Enum.Parse(typeof(SKILL_ACTION_TYPE), item.list[idx].str.ToUpper()); } else { Debug.LogError("weird"); }
            // An empty cell becomes 0 instead of reaching int.Parse, which would throw on empty
            // text.
            idx++; if (item.keys[idx].Equals("attack_range")) { _arr_data[i].attack_range = item.list[idx].str.Length > 0 ? int.Parse(item.list[idx].str) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("id_status_effect")) { _arr_data[i].id_status_effect = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("id_projectile")) { _arr_data[i].id_projectile = item.list[idx].str; } else { Debug.LogError("weird"); }
            // The invariant culture keeps "0.5" read as one half even on devices whose locale uses
            // a comma as the decimal separator.
            idx++; if (item.keys[idx].Equals("projectile_start_time")) { _arr_data[i].projectile_start_time = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            // An empty bone cell is skipped without a log and leaves the enum at its default
            // value.
            idx++; if (item.keys[idx].Equals("projectile_attach_bone")) { if (!string.IsNullOrEmpty(item.list[idx].str)) { _arr_data[i].projectile_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), item.list[idx].str.ToUpper()); } } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_start_name")) { _arr_data[i].effect_start_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_start_time")) { _arr_data[i].effect_start_time = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_start_attach_bone")) { if (!string.IsNullOrEmpty(item.list[idx].str)) { _arr_data[i].effect_start_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), item.list[idx].str.ToUpper()); } } else { Debug.LogError("weird"); }
            // The text passes through DevCommon.RemoveSpace and is split on commas, and pieces 0
            // to 2 become x, y and z. Fewer than three pieces throws IndexOutOfRangeException.
            idx++; if (item.keys[idx].Equals("effect_start_offset")) { if (!string.IsNullOrEmpty(item.list[idx].str)) { var temp = DevelopeCommon.DevCommon.RemoveSpace(item.list[idx].str).Split(','); _arr_data[i].effect_start_offset.x = float.Parse(temp[0], CultureInfo.InvariantCulture); _arr_data[i].effect_start_offset.y = float.Parse(temp[1], CultureInfo.InvariantCulture); _arr_data[i].effect_start_offset.z = float.Parse(temp[2], CultureInfo.InvariantCulture); } } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("is_Effect_Start_Attatched")) { _arr_data[i].is_Effect_Start_Attatched = string.IsNullOrEmpty(item.list[idx].str) ? false : true; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_end_name")) { _arr_data[i].effect_end_name = item.list[idx].str; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_end_time")) { _arr_data[i].effect_end_time = item.list[idx].str.Length > 0 ? float.Parse(item.list[idx].str, CultureInfo.InvariantCulture) : 0; } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_end_attach_bone")) { if (!string.IsNullOrEmpty(item.list[idx].str)) { _arr_data[i].effect_end_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), item.list[idx].str.ToUpper()); } } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("effect_end_offset")) { if (!string.IsNullOrEmpty(item.list[idx].str)) { var temp = DevelopeCommon.DevCommon.RemoveSpace(item.list[idx].str).Split(','); _arr_data[i].effect_end_offset.x = float.Parse(temp[0], CultureInfo.InvariantCulture); _arr_data[i].effect_end_offset.y = float.Parse(temp[1], CultureInfo.InvariantCulture); _arr_data[i].effect_end_offset.z = float.Parse(temp[2], CultureInfo.InvariantCulture); } } else { Debug.LogError("weird"); }
            idx++; if (item.keys[idx].Equals("is_Effect_End_Attatched")) { _arr_data[i].is_Effect_End_Attatched = string.IsNullOrEmpty(item.list[idx].str) ? false : true; } else { Debug.LogError("weird"); }
            idx++;
        }
    }

    /// <summary>
    /// Scans in array order and returns the first row whose id equals the argument, so with
    /// duplicate ids the later rows are never returned. A null id throws, and no match gives null
    /// after a log line.
    /// </summary>
    public Scriptable_BossSkill_Element GetElement(string id)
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
    /// Returns the stored array itself, so changes made through it alter the loaded table.
    /// </summary>
    public Scriptable_BossSkill_Element[] GetArray()
    {
        return _arr_data;
    }
}
