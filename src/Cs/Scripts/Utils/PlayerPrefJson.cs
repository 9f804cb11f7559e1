/*
 * Keeps a small set of string settings in PlayerPrefs as one JSON string, an array holding a
 * single object. Awake loads that object into _dic or seeds defaults. SaveElement changes the
 * dictionary and rewrites the whole string, and LoadElement reads only from the dictionary.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PlayerPrefJson : MonoBehaviour
{
    private string version_key  = "version-key";
    private string version      = "version-9";


    private string data_key = "data_key";

    private Dictionary<string, string> _dic = new Dictionary<string, string>();


    public static PlayerPrefJson Inst { get; protected set; }

    private void Awake()
    {
        Inst = this;

        // If the saved version tag differs from the version field, the stored data is deleted and
        // the new tag is saved, so older saved values are discarded.
        if (!PlayerPrefs.HasKey(version_key) || !version.Equals(PlayerPrefs.GetString(version_key)))
        {
            PlayerPrefs.DeleteKey(data_key);
            PlayerPrefs.SetString(version_key, version);
        }

        string lab_history_data = PlayerPrefs.GetString(data_key);
        if (!string.IsNullOrEmpty(lab_history_data) )
        {
            _dic.Clear();

            JsonReader reader   = new JsonReader(lab_history_data);
            JsonData   jd       = JsonMapper.ToObject(reader);

            // Only the two known keys are read from the first object, so other keys written
            // through SaveElement stay in the JSON but are not loaded back into _dic.
            _dic.Add(CONSTANT.PPJ_DOWNLOAD_FAILED,jd[0][CONSTANT.PPJ_DOWNLOAD_FAILED].ToString());
            _dic.Add(CONSTANT.PPJ_USER_NAME, jd[0][CONSTANT.PPJ_USER_NAME].ToString());
        }
        else
        {
            _dic.Add(CONSTANT.PPJ_DOWNLOAD_FAILED, "false");
            _dic.Add(CONSTANT.PPJ_USER_NAME, string.Empty);

            SaveData();
        }
    }

    private void SaveData()
    {
        StringBuilder sb    = new StringBuilder();
        JsonWriter writer   = new JsonWriter(sb);

        writer.WriteArrayStart();
        writer.WriteObjectStart();

        foreach (var item in _dic)
        {
            writer.WritePropertyName(item.Key.ToString());
            writer.Write(item.Value);
        }

        writer.WriteObjectEnd();
        writer.WriteArrayEnd();

        PlayerPrefs.SetString(data_key, sb.ToString());
    }

    /// <summary>
    /// Adds or replaces the value, then persists the whole dictionary on every call.
    /// </summary>
    public void SaveElement(string key, string value)
    {
        if (_dic.ContainsKey(key))
        {
            _dic[key] = value;
        }
        else
        {
            _dic.Add(key, value);
        }

        SaveData();
    }

    /// <summary>
    /// An unknown key returns an empty string, the same as the default user name.
    /// </summary>
    public string LoadElement(string key)
    {
        if (_dic.ContainsKey(key))
        {
            return _dic[key];
        }

        return string.Empty;
    }

    private void Start()
    {
        
    }
}
