/*
 * Turns JSON text into an array of hero records on a Unity asset and finds records by hero_id.
 * SetData replaces _arr_data as a whole. GetElement and GetArray both read whatever array was last
 * stored there. Each field is copied from the JSON as a string and matched by its position, not
 * looked up by name.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Lv_normal_2_Element : Scriptable_Lv_Element
{
	/// <summary>
	/// The parameterless constructor only chains to the base, so SetData can create an empty
	/// element before filling it.
	/// </summary>
	public Scriptable_Lv_normal_2_Element() : base(){}
}

public class Scriptable_Lv_normal_2 : ScriptableObject, IScriptableObject
{

	/// <summary>
	/// Holds one element per top-level JSON entry, in source order; it is public, so Unity
	/// serializes it with the asset.
	/// </summary>
	public Scriptable_Lv_normal_2_Element[] _arr_data;

	public Scriptable_Lv_normal_2()
	{	
	}

	/// <summary>
	/// Expects the root to be a list of objects whose keys appear in exactly the order checked
	/// below, because each check reads position k.
	/// </summary>
	public void SetData(string json_data_txt){

		JSONObject json_data_base = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Lv_normal_2_Element[json_data_base.list.Count];	

		for(int index=0;index<json_data_base.list.Count;index++){
			_arr_data[index] = new Scriptable_Lv_normal_2_Element();

			JSONObject data = json_data_base.list[index];
			// k advances after every check, whether or not it matched, so one missing key shifts
			// all later comparisons. For example, if user_index is absent, hero_type sits at k=1
			// and that check fails. Every later check fails too, each logs "weird", and those
			// fields keep their defaults.
			int k=0;

			// Key <hero_id>
			if( data.keys[k]=="hero_id"){ _arr_data[index].hero_id = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <user_index>
			if( data.keys[k]=="user_index"){ _arr_data[index].user_index = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <hero_type>
			if( data.keys[k]=="hero_type"){ _arr_data[index].hero_type = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <stat_enchant_count>
			if( data.keys[k]=="stat_enchant_count"){_arr_data[index].stat_enchant_count = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <level_index>
			if( data.keys[k]=="level_index"){_arr_data[index].level_index = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <exp>
			if( data.keys[k]=="exp"){ _arr_data[index].exp = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <hp_stat_point>
			if( data.keys[k]=="hp_stat_point"){ _arr_data[index].hp_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <attack_stat_point>
			if( data.keys[k]=="attack_stat_point"){_arr_data[index].attack_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <defence_stat_point>
			if( data.keys[k]=="defence_stat_point"){_arr_data[index].defence_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <critical_ratio_stat_point>
			if( data.keys[k]=="critical_ratio_stat_point"){_arr_data[index].critical_ratio_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <critical_probability_stat_point>
			if( data.keys[k]=="critical_probability_stat_point"){_arr_data[index].critical_probability_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <avoid_stat_point>
			if( data.keys[k]=="avoid_stat_point"){_arr_data[index].avoid_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <accuracy_stat_point>
			if( data.keys[k]=="accuracy_stat_point"){_arr_data[index].accuracy_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <critical_defence_ratio_point>
			if( data.keys[k]=="critical_defence_ratio_point"){_arr_data[index].critical_defence_ratio_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <weapon_stat_point>
			if( data.keys[k]=="weapon_stat_point"){_arr_data[index].weapon_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <armor_stat_point>
			if( data.keys[k]=="armor_stat_point"){_arr_data[index].armor_stat_point = data.list[k].str;} else{Debug.LogError("weird");} k++;
			// Key <pet_type>
			if( data.keys[k]=="pet_type"){ _arr_data[index].pet_type = data.list[k].str; }else{Debug.LogError("weird");} k++;
			// Key <pet_level>
			if( data.keys[k]=="pet_level"){ _arr_data[index].pet_level = data.list[k].str; }else{Debug.LogError("weird");} k++;
		}
	}

	/// <summary>
	/// Scans linearly and returns the first record whose hero_id matches exactly (ordinal,
	/// case-sensitive), so duplicate ids hide later rows. A miss logs at normal level and returns
	/// null. A null argument throws because Equals is called on it.
	/// </summary>
	public Scriptable_Lv_normal_2_Element GetElement( string hero_id )
	{
		for (int index = 0; index < _arr_data.Length; index++)
		{
			if( hero_id.Equals(_arr_data[index].hero_id) ){ return _arr_data[index]; }
		}
		Debug.Log(string.Format("GetElement() : hero_id {0} Not found",hero_id));
		return null;	
	}
	
	// field
	public Scriptable_Lv_normal_2_Element[] GetArray(){return _arr_data;}
}
