/*
 * Builds a per-monster table of base, animation, attack and sound settings from four JSON texts,
 * one element per row. SetData must run first: it allocates _arr_data from its row count and fills
 * the identity fields. SetAnimationSettingData, SetAttackSettingData and SetSoundSettingData then
 * write into _arr_data[row] by row position, not by matching id, so each table must list the
 * monsters in the same order and have no more rows. Every loader reads keys positionally with a
 * cursor k and logs mismatches; several cells pack comma-separated values that are split and
 * parsed with the invariant culture.
 */
using UnityEngine;
using DevelopeCommon;
using System.Globalization;

/// <summary>
/// Plain data holder for one monster, serializable so Unity can keep it inside the asset. The
/// defaults below stay in place wherever a loader skips a field, for example when a key mismatches
/// or an optional cell is empty.
/// </summary>
[System.Serializable]
public class Scriptable_Monster_Element
{
	// - ID                                      
	// - NickName                                
	// - IsBoss                                  
	// - StatGraphKey                            
	// - MonsterType                             
	// - SpiritBonusWeight                       
	// Monster Animation Setting Table           
	// 	- Idle_1                                
	// 	- Idle_2                                
	// 	- Hit                                   
	// 	- Walk                                  
	// 	- Stun                                  
	// 	- ***AttackStartTime (UnitPrefix_Start_time) 
	// 	- ***AttackEndTime (UnitPrefix_End_Time)  
	// 	- ***IsAttackCurve (UnitPrefix_Curve)     
	// 	- Attack_1                              
	// 	- Attack_2                              
	// 	- Dead                                  
	// 	- IsAfterImage                          
	// Monster Attack Setting Table              
	// 	- Attack_1 ( State 정보 )                 
	// 	- Probability_1                         
	// 	- IsKnockBack_1                         
	// 	- Attack_1_Rnge                         
	// 	- Projectile_1_Values                   
	// 	- Magic_1_Values                        
	// 	- Attack_2 ( State 정보 )                 
	// 	- Probability_2                         
	// 	- IsKnockBack_2                         
	// 	- Attack_2_Rnge                         
	// 	- Projectile_2_Values                   
	// 	- Magic_2_Values                        
	// Monster Sound Setting Table               
	// 	- Attack_1_Sound                        
	// 	- Attack_2_Sound                        
	// 	- Hit_Sound                             
	// 	- Dead_Sound                            


	public string id = string.Empty;
	public string nick_name = string.Empty;
	public bool is_boss = false;
	public string stat_graph_key = string.Empty;
	public MONSTER_TYPE monster_type;
	// 영혼석 가중치 
	public float spirit_bonus_weight = 1f;

	// Animation 파트

	public string ani_idle_1 = string.Empty;
	public string ani_idle_2 = string.Empty;
	public string ani_hit = string.Empty;
	public string ani_walk = string.Empty;
	/// <summary>
	/// The default of 1 survives only if the ani_walk key mismatches; a matching cell must carry a
	/// second comma part, or the index into the split result throws.
	/// </summary>
	public float ani_walk_speed = 1f;
	public string ani_stun = string.Empty;
	public string ani_attack_1 = string.Empty;
	/// <summary>
	/// Start and end times come from the second and third parts of the ani_attack_1 cell, for
	/// example 0.46 and 0.57.
	/// </summary>
	public float ani_attack_1_start_time = 0f;
	public float ani_attack_1_end_time = 0f;
	/// <summary>
	/// Set true by any non-empty cell, whatever its text.
	/// </summary>
	public bool is_attack1_curve = false;
	public string ani_attack_2 = string.Empty;
	public float ani_attack_2_start_time = 0f;
	public float ani_attack_2_end_time = 0f;
	public bool is_attack2_curve = false;
	public string ani_dead = string.Empty;
	public bool is_dead_ani_curve = false;

	// Monster Attack Setting
	// Effect
	public string attack_1_effect_name = string.Empty;	
	public float attack_1_effect_offset = 0;
	public float attack_1_effect_delay_time = 0;	
	
	public string attack_2_effect_name = string.Empty;
	public float attack_2_effect_offset = 0;
	public float attack_2_effect_delay_time = 0;
	
	public string attack_3_effect_name = string.Empty;
	public float attack_3_effect_offset = 0;
	public float attack_3_effect_delay_time = 0;		

	// --- Attack ( State 정보 )
	// Brain Status 
	public MONSTER_STATE attack_1_state = MONSTER_STATE.NONE;
	/// <summary>
	/// Defaults to 1, but the attack loader writes 0 when the range cell is empty.
	/// </summary>
	public float attack_1_range = 1f;
	public float attack_1_probability = 0;
	public bool is_knock_back_1 = false;
	// 원거리 발사체
	public string projectile_1 = string.Empty;
	public float projectile_1_delay_time = 0f;
	public BONE_TYPE projectile_1_bone_type;
	// 마법 정보
	public string magic_1_signal_fx = string.Empty;
	public string magic_1_fx = string.Empty;
	public float magic_1_random_radius = 0f;
	public float magic_1_delay_time = 0f;
	public float magic_1_damage_delay_time = 0f;
	public float magic_1_damage_range = 0f;
	public string id_status_1_effect = string.Empty;

	public MONSTER_STATE attack_2_state = MONSTER_STATE.NONE;
	public float attack_2_range = 1f;
	public float attack_2_probability = 0;
	public bool is_knock_back_2 = false;
	// 원거리 발사체
	public string projectile_2 = string.Empty;
	public float projectile_2_delay_time = 0f;
	public BONE_TYPE projectile_2_bone_type;
	// 마법 정보
	public string magic_2_signal_fx = string.Empty;
	public string magic_2_fx = string.Empty;
	public float magic_2_random_radius = 0f;
	public float magic_2_delay_time = 0f;
	public float magic_2_damage_delay_time = 0f;
	public float magic_2_damage_range = 0f;
	public string id_status_2_effect = string.Empty;

	// Monster Sound Setting
	public int attack_1_sound_count = 1;
	public string attack_1_sound_1 = string.Empty;
	public float attack_1_delay_1 = 0f;
	public string attack_1_sound_2 = string.Empty;
	public float attack_1_delay_2 = 0f;

	public string attack_2_sound = string.Empty;
	public float attack_2_delay = 0f;
	public string hit_sound = string.Empty;
	public float hit_delay = 0f;
	public string dead_sound = string.Empty;
	public float dead_delay = 0f;
}

public class Scriptable_Monster : ScriptableObject
{

	/// <summary>
	/// Public so Unity serializes it. Only SetData allocates it, and calling SetData again replaces
	/// it, dropping values the other loaders wrote.
	/// </summary>
	public Scriptable_Monster_Element [] _arr_data;

	public Scriptable_Monster()
	{	
	}

	public void SetData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);

		_arr_data = new Scriptable_Monster_Element[json_data_base.list.Count];
 
		for (int row = 0; row < json_data_base.list.Count; row++) {
			_arr_data [row] = new Scriptable_Monster_Element ();

			JSONObject data = json_data_base.list [row];
			int k = 0;
			// Key <No>
			if (data.keys [k] == "id") {
				_arr_data [row].id = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			// id sits at slot 0; k += 2 skips the next key without reading it, so nick_name is
			// expected at slot 2.
			k += 2;
			// Key <NickName>
			if (data.keys [k] == "nick_name") {
				_arr_data [row].nick_name = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			//Key <IsBoss>
			if (data.keys [k] == "is_boss") {
				// Case-insensitive substring test: "TRUE" or "True" give true, and an empty cell
				// gives false.
				_arr_data [row].is_boss = data.list [k].str.ToLower ().Contains ("true");
			} else {
				Debug.LogError ("weird");
			}
			k++;
			//Key <StatGraphKey>
			if (data.keys [k] == "stat_graph_key") {
				_arr_data [row].stat_graph_key = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			//Key <MonsterType>
			if (data.keys [k] == "monster_type") {
				// Upper-cased before Enum.Parse, so "abc" is parsed as "ABC"; a name the enum
				// lacks makes Enum.Parse throw.
				_arr_data [row].monster_type = (MONSTER_TYPE)System.Enum.Parse (typeof(MONSTER_TYPE), data.list [k].str.ToUpper ());
			} else {
				Debug.LogError ("weird");
			}
			k++;
			//Key <SpiritStoneBonusWeight>
			if (data.keys [k] == "sprit_bonus_weight") {
				// The invariant culture keeps '.' as the decimal point on any device locale, so
				// "1.5" is 1.5 everywhere; an empty cell makes float.Parse throw.
				_arr_data [row].spirit_bonus_weight = float.Parse (data.list [k].str, CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			k++;
		}
	}

	public void SetAnimationSettingData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);

		// Rows map to _arr_data by index only. The id read below is not checked against
		// _arr_data[row].id, and a table with more rows than the array throws on the out-of-range
		// index.
		for (int row = 0; row < json_data_base.list.Count; row++) {

			JSONObject data = json_data_base.list [row];
			int k = 0;
			string id = data.list [k].str; // id
			// Same slot skip as SetData: ani_idle_1 is expected at slot 2.
			k += 2;

			// Key : ani_idle_1
			if (data.keys [k] == "ani_idle_1") {
				_arr_data [row].ani_idle_1 = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_idle_2") {
				_arr_data [row].ani_idle_2 = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_hit") {
				_arr_data [row].ani_hit = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_walk") {
				// ex) walk, 0.5
				string[] arr = data.list [k].str.Split (new char[]{',' }); 
				_arr_data [row].ani_walk = arr [0];
				_arr_data [row].ani_walk_speed = float.Parse (arr [1], CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_stun") {
				_arr_data [row].ani_stun = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_attack_1") {
				// ex)
				// Attack_01, 0.46, 0.57
				string[] arr = data.list [k].str.Split (new char[]{',' }); 
				_arr_data [row].ani_attack_1 = arr [0];
				_arr_data [row].ani_attack_1_start_time = float.Parse (arr [1], CultureInfo.InvariantCulture);
				_arr_data [row].ani_attack_1_end_time = float.Parse (arr [2], CultureInfo.InvariantCulture);			
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "is_attack1_curve") {
				// Any non-empty text, even "false", sets the flag; only an empty cell clears it.
				_arr_data [row].is_attack1_curve = data.list [k].str.Length > 0 ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_attack_2") {
				// ex) 
				// Attack_02, 0.22, 0.75
				string[] arr = data.list [k].str.Split (new char[]{',' }); 
				_arr_data [row].ani_attack_2 = arr [0];
				_arr_data [row].ani_attack_2_start_time = float.Parse (arr [1], CultureInfo.InvariantCulture);
				_arr_data [row].ani_attack_2_end_time = float.Parse (arr [2], CultureInfo.InvariantCulture);
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "is_attack2_curve") {
				_arr_data [row].is_attack2_curve = data.list [k].str.Length > 0 ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "ani_dead") {
				_arr_data [row].ani_dead = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "is_dead_ani_curve") {
				_arr_data [row].is_dead_ani_curve = data.list [k].str.Length > 0 ? true : false;
			} else {
				Debug.LogError ("weird");
			}
			k++;
		}
	}

	public void SetAttackSettingData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);
		 
		for (int row = 0; row < json_data_base.list.Count; row++) {

			JSONObject data = json_data_base.list [row];
			int k = 0;

			string id = data.list [k].str; // id
			// id at slot 0, one key skipped, so attack_1 is expected at slot 2.
			k += 2;

			// Key <Attack_1>
			if (data.keys [k] == "attack_1") {
				// An empty cell means NONE. Otherwise Enum.Parse is case-sensitive here, unlike
				// for monster_type, so the cell must match the enum name exactly.
				_arr_data [row].attack_1_state = string.IsNullOrEmpty (data.list [k].str) ? MONSTER_STATE.NONE : (MONSTER_STATE)System.Enum.Parse (typeof(MONSTER_STATE), data.list [k].str);
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "probability_1") {
				// An empty cell gives 0 rather than throwing.
				_arr_data [row].attack_1_probability = !string.IsNullOrEmpty (data.list [k].str) ? float.Parse (data.list [k].str, CultureInfo.InvariantCulture) : 0;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "is_knock_back_1") {
				// Any non-empty text turns knock-back on.
				_arr_data [row].is_knock_back_1 = string.IsNullOrEmpty (data.list [k].str) ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "attack_1_range") {
				// An empty cell sets 0, overriding the field's default of 1.
				_arr_data [row].attack_1_range = !string.IsNullOrEmpty (data.list [k].str) ? float.Parse (data.list [k].str, CultureInfo.InvariantCulture) : 0;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			// needparse carries the packed cell text into the split below and is overwritten only
			// when the key matches.
			string needparse = string.Empty;
			if (data.keys [k] == "projectile_1_values") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			// An empty cell leaves the projectile fields at their defaults. Otherwise three parts
			// are expected after DevCommon.RemoveSpace: name, delay and bone type. For example,
			// "Arrow,0.3,<bone>" gives projectile_1 Arrow and a delay of 0.3.
			if (needparse.Length > 0) {
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].projectile_1 = arr [0];
				_arr_data [row].projectile_1_delay_time = float.Parse (arr [1], CultureInfo.InvariantCulture);
				_arr_data [row].projectile_1_bone_type = (BONE_TYPE)System.Enum.Parse (typeof(BONE_TYPE), arr [2]);
			}
			k++;
			if (data.keys [k] == "magic_1_values") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			// Six parts are expected: signal fx, fx, random radius, delay, damage delay and damage
			// range. For example, "a,b,1.5,0.2,0.4,2" gives radius 1.5, delay 0.2, damage delay
			// 0.4 and range 2.
			if (needparse.Length > 0) {
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].magic_1_signal_fx = arr [0];
				_arr_data [row].magic_1_fx = arr [1];
				_arr_data [row].magic_1_random_radius = float.Parse (arr [2], CultureInfo.InvariantCulture);
				_arr_data [row].magic_1_delay_time = float.Parse (arr [3], CultureInfo.InvariantCulture);
				_arr_data [row].magic_1_damage_delay_time = float.Parse (arr [4], CultureInfo.InvariantCulture);
				_arr_data [row].magic_1_damage_range = float.Parse (arr [5], CultureInfo.InvariantCulture);
			}
			k++;
			if (data.keys [k] == "id_status_1_effect") {
				_arr_data [row].id_status_1_effect = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			// Key <Attack_2>
			if (data.keys [k] == "attack_2") {
				// The second attack repeats the first attack's layout and rules, slot for slot.
				_arr_data [row].attack_2_state = string.IsNullOrEmpty (data.list [k].str) ? MONSTER_STATE.NONE : (MONSTER_STATE)System.Enum.Parse (typeof(MONSTER_STATE), data.list [k].str);
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "probability_2") {
				_arr_data [row].attack_2_probability = !string.IsNullOrEmpty (data.list [k].str) ? float.Parse (data.list [k].str, CultureInfo.InvariantCulture) : 0;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "is_knock_back_2") {
				_arr_data [row].is_knock_back_2 = string.IsNullOrEmpty (data.list [k].str) ? false : true;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "attack_2_range") {
				_arr_data [row].attack_2_range = !string.IsNullOrEmpty (data.list [k].str) ? float.Parse (data.list [k].str, CultureInfo.InvariantCulture) : 0;
			} else {
				Debug.LogError ("weird");
			}
			k++;
			if (data.keys [k] == "projectile_2_values") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			if (needparse.Length > 0) {
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].projectile_2 = arr [0];
				_arr_data [row].projectile_2_delay_time = float.Parse (arr [1], CultureInfo.InvariantCulture);
				_arr_data [row].projectile_2_bone_type = (BONE_TYPE)System.Enum.Parse (typeof(BONE_TYPE), arr [2]);
			}
			k++;
			if (data.keys [k] == "magic_2_values") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			if (needparse.Length > 0) {
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].magic_2_signal_fx = arr [0];
				_arr_data [row].magic_2_fx = arr [1];
				_arr_data [row].magic_2_random_radius = float.Parse (arr [2], CultureInfo.InvariantCulture);
				_arr_data [row].magic_2_delay_time = float.Parse (arr [3], CultureInfo.InvariantCulture);
				_arr_data [row].magic_2_damage_delay_time = float.Parse (arr [4], CultureInfo.InvariantCulture);
				_arr_data [row].magic_2_damage_range = float.Parse (arr [5], CultureInfo.InvariantCulture);
			}
			k++;
			if (data.keys [k] == "id_status_2_effect") {
				_arr_data [row].id_status_2_effect = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			k++;
		}
	}

	public void SetSoundSettingData (string json_data_txt)
	{
		JSONObject json_data_base = new JSONObject (json_data_txt);
		// Rows again map to _arr_data by index, so SetData must have run with at least as many
		// rows.
		for (int row = 0; row < json_data_base.list.Count; row++) {

			JSONObject data = json_data_base.list [row];
			int k = 0;
			
			string id = data.list [k].str; // id
			// Unlike the other loaders, k moves only one step past id, so ani_attack_1_sound is
			// expected at slot 1.
			k++;

			string needparse = string.Empty;
			if (data.keys [k] == "ani_attack_1_sound") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			if (needparse.Length > 0) {
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				// "s1,0.1,s2,0.3" gives 4 parts, a count of 2, and fills the second pair; "s1,0.1"
				// gives a count of 1 and leaves the second pair at its defaults.
				_arr_data [row].attack_1_sound_count = arr.Length / 2;
				_arr_data [row].attack_1_sound_1 = arr [0];
				_arr_data [row].attack_1_delay_1 = float.Parse (arr [1], CultureInfo.InvariantCulture);
				if (arr.Length > 2) {
					_arr_data [row].attack_1_sound_2 = arr [2];
					_arr_data [row].attack_1_delay_2 = float.Parse (arr [3], CultureInfo.InvariantCulture);
				}
			}
			k++;

			// Reset before each cell so an empty or mismatched cell leaves that sound at its
			// defaults instead of reparsing the previous text.
			needparse = string.Empty;
			if (data.keys [k] == "ani_attack_2_sound") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			// Expects a name,delay pair; for example, "s,0.2" gives a delay of 0.2.
			if (needparse.Length > 0) {				
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].attack_2_sound = arr [0];
				_arr_data [row].attack_2_delay = float.Parse (arr [1], CultureInfo.InvariantCulture);
			}
			k++;

			needparse = string.Empty;
			if (data.keys [k] == "ani_hit_sound") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			if (needparse.Length > 0) {		
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].hit_sound = arr [0];
				_arr_data [row].hit_delay = float.Parse (arr [1], CultureInfo.InvariantCulture);
			}
			k++;

			needparse = string.Empty;
			if (data.keys [k] == "ani_dead_sound") {
				needparse = data.list [k].str;
			} else {
				Debug.LogError ("weird");
			}
			if (needparse.Length > 0) {	
				needparse = DevCommon.RemoveSpace (needparse);
				string[] arr = needparse.Split (new char[]{',' }); 
				_arr_data [row].dead_sound = arr [0];
				_arr_data [row].dead_delay = float.Parse (arr [1], CultureInfo.InvariantCulture);
			}
			k++;
		}
	}

	/// <summary>
	/// Linear, case-sensitive search returning the first element whose id equals the argument. It
	/// needs _arr_data to be filled, and a null argument throws once the array is non-empty.
	/// </summary>
	public Scriptable_Monster_Element GetElement (string id)
	{
		for (int index = 0; index < _arr_data.Length; index++) {
			if (id.Equals (_arr_data [index].id)) {
				return _arr_data [index];
			}
		}
		// Logged as a plain message, not an error, so callers must handle the null themselves.
		Debug.Log (string.Format ("GetElement() : {0} Not found", id));
		return null;
	}
}
