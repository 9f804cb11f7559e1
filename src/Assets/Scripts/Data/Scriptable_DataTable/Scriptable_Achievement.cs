/*
 * Builds a table of achievement rows from a JSON array and looks rows up by achievement type.
 * SetData has to run first. It replaces _arr_data with one element per array entry and reads six
 * columns by position. GetElement and GetArray only read that array afterwards.
 */
using UnityEngine;

//// 1. Scriptable 오브젝트 만들기
public class Scriptable_Achievement : ScriptableObject, IScriptableObject {
	public Scriptable_Achievement_Element[] _arr_data;
	#region method
	/// <summary>
	/// Each row's keys must come in this fixed order: achievement_type, index, achievement_name,
	/// condition, reward, reward_count. A key in the wrong slot only logs an error and leaves that
	/// field at its default. Empty numeric text becomes 0, and other non-numeric text throws.
	/// </summary>
	public void SetData(string json_data_txt)
	{
		JSONObject node = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Achievement_Element[node.list.Count];

		for (int j = 0; j < node.list.Count; ++j)
		{
			_arr_data[j] = new Scriptable_Achievement_Element();
			var sub_node = node.list[j];
			var index = 0;
			if (sub_node.keys[index] == "achievement_type") {
				// Enum.Parse is case-sensitive here, so the cell must spell a MISSION_TYPE name
				// exactly, and an unknown name throws.
				_arr_data[j].achievement_type = (MISSION_TYPE)System.Enum.Parse (typeof(MISSION_TYPE), sub_node.list [index].str);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "index") {
				_arr_data[j].index = sub_node.list[index].str.Length <= 0 ? 0 : int.Parse (sub_node.list [index].str);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "achievement_name") {
				_arr_data[j].achievement_name = sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "condition") {
				_arr_data[j].condition = sub_node.list[index].str.Length <= 0 ? 0 : int.Parse (sub_node.list [index].str);
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "reward") {
				_arr_data[j].reward =  sub_node.list[index].str;
			} else {
				Debug.LogError ("weird");
			}
			++index;
			if (sub_node.keys[index] == "reward_count") {
				_arr_data[j].reward_count = sub_node.list[index].str.Length <= 0 ? 0 : int.Parse (sub_node.list [index].str);
			} else {
				Debug.LogError ("weird");
			}
			++index;

		}
	}

	/// <summary>
	/// Scans the array and returns the first element whose enum name equals the given text exactly,
	/// or null when none matches.
	/// </summary>
	public Scriptable_Achievement_Element GetElement(string achievement_type)
	{
		for (int j = 0; j < _arr_data.Length; ++j)
		{
			if (achievement_type.Equals(_arr_data[j].achievement_type.ToString()))
			{
				return _arr_data[j];
			}
		}
		Debug.Log (string.Format ("GetElement() : achievement_type Not found",achievement_type));
		return null;
	}

	public Scriptable_Achievement_Element[] GetArray()
	{
		return _arr_data;
	}
	#endregion
}
