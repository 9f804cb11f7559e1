/*
 * Loads per-hero level rows from a JSON array into Unity-serializable records, then serves them by
 * hero_id or as the whole array. The records have eighteen string fields, all assigned here but
 * declared on Scriptable_Lv_Element. SetData uses the same positional parse as the silver box
 * table; it builds the array, and GetElement and GetArray only read it.
 */
using UnityEngine;

/// <summary>
/// Adds no members, so every field this record carries comes from Scriptable_Lv_Element.
/// </summary>
[System.Serializable]
public class Scriptable_Lv_normal_Element : Scriptable_Lv_Element {

}

public class Scriptable_Lv_normal : ScriptableObject, IScriptableObject {
	public Scriptable_Lv_normal_Element[]	_arr_data;

	/// <summary>
	/// Discards any previous array. Records keep the order of the JSON elements, so GetArray
	/// returns them in file order.
	/// </summary>
	public void SetData( string json_data_txt ) {
		JSONObject jsonObject = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Lv_normal_Element[jsonObject.list.Count];

		for(int i=0;i<jsonObject.list.Count;i++) {
			_arr_data[i] = new Scriptable_Lv_normal_Element();
			JSONObject _Lv = jsonObject.list[i];
			// j walks the object's keys in step with the checks below. It advances even when a
			// check fails, so one misplaced key does not shift the comparisons for the keys after
			// it.
			int j = 0;

			if (_Lv.keys[j] == "hero_id")
				_arr_data[i].hero_id	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "user_index")
				_arr_data[i].user_index	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "hero_type")
				_arr_data[i].hero_type	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "stat_enchant_count")
				_arr_data[i].stat_enchant_count	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "level_index")
				_arr_data[i].level_index	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "exp")
				_arr_data[i].exp	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "hp_stat_point")
				_arr_data[i].hp_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "attack_stat_point")
				_arr_data[i].attack_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "defence_stat_point")
				_arr_data[i].defence_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "critical_ratio_stat_point")
				_arr_data[i].critical_ratio_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "critical_probability_stat_point")
				_arr_data[i].critical_probability_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "avoid_stat_point")
				_arr_data[i].avoid_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "accuracy_stat_point")
				_arr_data[i].accuracy_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "critical_defence_ratio_point")
				_arr_data[i].critical_defence_ratio_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "weapon_stat_point")
				_arr_data[i].weapon_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "armor_stat_point")
				_arr_data[i].armor_stat_point	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "pet_type")
				_arr_data[i].pet_type	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Lv.keys[j] == "pet_level")
				_arr_data[i].pet_level	= _Lv.list[j].str;
			else
				Debug.LogError("weird");
			j++;
		}
	}

	/// <summary>
	/// Linear scan that returns the first record with a matching hero_id, so later rows that repeat
	/// an id are never reached here. With no match it logs and returns null, and a null argument
	/// throws.
	/// </summary>
	public Scriptable_Lv_normal_Element GetElement( string hero_id ) {
		for(int i=0;i<_arr_data.Length;i++) {
			if( hero_id.Equals( _arr_data[i].hero_id ) )
				return _arr_data[i];
		}

		Debug.Log( string.Format("GetElement() : hero_id Not found", hero_id) );
		return null;
	}

	/// <summary>
	/// Hands out the stored array itself, so writing to its elements changes the data this asset
	/// holds.
	/// </summary>
	public Scriptable_Lv_normal_Element[] GetArray() {
		return _arr_data;
	}
}
