/*
 * Parses an assigned JSON text asset in Start and, for each record along one fixed nested path,
 * logs its first key with its first value's string. accessData walks any JSONObject tree
 * recursively and logs every key and leaf value.
 */
using UnityEngine;

public class JsonTest : MonoBehaviour
{
    public TextAsset json_data;

    void Start()
    {
        JSONObject json = new JSONObject(json_data.text);

        // Expects the top level to have at least one value and that value's first entry to hold
        // the records. Each record's first value is read as a string.
        var stage_through_records = json.list[0];
        var records = stage_through_records.list[0];

        for (int i = 0; i < records.list.Count; ++i)
        {
            var one_place_by_area = records.list[i]; // 낱개

            string key = one_place_by_area.keys[0];

            string place_name = one_place_by_area.list[0].str;
            Debug.Log(key + " : " + place_name);
        }
    }

    // 중첩 Json Data를 가져오는 방법
    void accessData(JSONObject obj)
    {
        // Objects log each key before recursing into its value, arrays recurse without logging a
        // key, and leaves log their value.
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                {

                    for (int i = 0; i < obj.list.Count; ++i)
                    {
                        string key = (string)obj.keys[i];

                        JSONObject j = (JSONObject)obj.list[i];

                        Debug.Log(key);
                        accessData(j);
                    }
                }
                break;

            case JSONObject.Type.ARRAY:
                {
                    foreach (JSONObject j in obj.list)
                    {
                        accessData(j);
                    }
                }
                break;

            case JSONObject.Type.STRING:
                Debug.Log(obj.str);
                break;

            case JSONObject.Type.NUMBER:
                Debug.Log(obj.n);
                break;

            case JSONObject.Type.BOOL:
                Debug.Log(obj.b);
                break;

            case JSONObject.Type.NULL:
                Debug.Log("NULL");
                break;


        }
    }

    void Update()
    {

    }

}
