/*
 * Keeps the player's progress and persists it in PlayerPrefs. It covers three groups of map and
 * stage indexes (n, d and h), eighteen per-map stage values, the infinity_* records, menu
 * selections, daily bookkeeping, four daily missions and six achievement slots. Save writes every
 * field as a JSON string, passes the printed JSON through DevCommon.EncryptString with the
 * caller's key and stores it under key_game_stat. Load decrypts the record and reads the values
 * back strictly by position, so it depends on Save's exact field order, not on key names. Both
 * calls need the same common_key. Load writes a fresh record when none exists, and after a full
 * parse it copies the restored menu selections into StaticClass_InGame.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class GameStat
{
	/// <summary>
	/// This is the PlayerPrefs entry name that Save writes and Load reads; the value itself is
	/// never put into the JSON.
	/// </summary>
	[ShowOnlyAttribute]
	public string		key_game_stat				= "GameStatKey";	
	
	/// <summary>
	/// The n, d and h pairs are saved and loaded in that order and take positions 0 to 5 of the
	/// record.
	/// </summary>
	public int		current_map_index_n					= 0;	
	public int		current_stage_index_n				= 0;

	public int		current_map_index_d					= 0;
	public int		current_stage_index_d				= 0;

	public int		current_map_index_h					= 0;
	public int		current_stage_index_h				= 0;

	/// <summary>
	/// The eighteen per-map stage values take positions 6 to 23: all n maps first, then d, then h.
	/// </summary>
	public int		n_m1_stage							= 0;//맵1
	public int		n_m2_stage							= 0;
	public int		n_m3_stage							= 0;
	public int		n_m4_stage							= 0;
	public int		n_m5_stage							= 0;
	public int		n_m6_stage							= 0;
	
	public int		d_m1_stage							= 0;//맵1
	public int		d_m2_stage							= 0;
	public int		d_m3_stage							= 0;
	public int		d_m4_stage							= 0;
	public int		d_m5_stage							= 0;
	public int		d_m6_stage							= 0;	

	public int		h_m1_stage							= 0;//맵1
	public int		h_m2_stage							= 0;
	public int		h_m3_stage							= 0;
	public int		h_m4_stage							= 0;
	public int		h_m5_stage							= 0;
	public int		h_m6_stage							= 0;	

	/// <summary>
	/// These take positions 24 to 26. infinity_time is the only float in the record and is restored
	/// with float.Parse.
	/// </summary>
	public float	infinity_time						= 0;
	public int		infinity_stage						= 0;
	public int		infinity_combo						= 0;
		
	/// <summary>
	/// Saved and restored at position 27, but unlike the ui_* selections it is not copied into
	/// StaticClass_InGame.
	/// </summary>
	public int		current_difficulty_index			= 0;	
	/// <summary>
	/// HideInInspector only hides the field in the Unity inspector. It is still saved and loaded at
	/// position 28.
	/// </summary>
	[HideInInspector]
	public int		cleared_totak_stage_index    		= 0;
	
	/// <summary>
	/// These take positions 29 and 30, and a successful Load also pushes them into
	/// StaticClass_InGame.
	/// </summary>
	public int    	ui_difficulty_selected   			= 0;
	public int      ui_map_selected   					= 0;

	/// <summary>
	/// These take positions 31 to 34. saved_day_of_week is stored and restored as raw text with no
	/// parsing.
	/// </summary>
	public int saved_day 								= 0;
	public int saved_week 								= 0;	
	public string saved_day_of_week 					= string.Empty;
	public int daily_reward_count 						= 0;

	
	//#### Daily Mission
	public string mission_1_name 						= string.Empty;
	/// <summary>
	/// Each mission takes five consecutive positions, starting at 35 for mission 1, so mission 4
	/// ends at 54. The type is stored by enum member name and the completed flag as True or False.
	/// </summary>
	public MISSION_TYPE mission_1_type 					= MISSION_TYPE.GAME_PLAYED;
	/// <summary>
	/// Starts at int.MaxValue rather than zero until a value is assigned or loaded.
	/// </summary>
	public int mission_1_total_count 					= int.MaxValue;
	public int mission_1_cur_count 						= 0;
	public bool is_mission_1_completed					= false;

	public string mission_2_name 						= string.Empty;
	public MISSION_TYPE mission_2_type 					= MISSION_TYPE.GAME_PLAYED;
	public int mission_2_total_count 					= int.MaxValue;
	public int mission_2_cur_count 						= 0;
	public bool is_mission_2_completed					= false;
	
	public string mission_3_name 						= string.Empty;
	public MISSION_TYPE mission_3_type 					= MISSION_TYPE.GAME_PLAYED;
	public int mission_3_total_count 					= int.MaxValue;
	public int mission_3_cur_count 						= 0;
	public bool is_mission_3_completed					= false;
	
	public string mission_4_name 						= string.Empty;
	public MISSION_TYPE mission_4_type 					= MISSION_TYPE.GAME_PLAYED;
	public int mission_4_total_count 					= int.MaxValue;
	public int mission_4_cur_count 						= 0;
	public bool is_mission_4_completed					= false;


	//#### Achievement
	public int achievement_1_index 						= 1;
	/// <summary>
	/// Together with the index field above, each achievement slot takes six positions, starting at
	/// 55. Slot 6 therefore covers 85 to 90, and the whole record holds 91 entries. Slots start
	/// with index 1.
	/// </summary>
	public string achievement_1_name 						= string.Empty;
	public MISSION_TYPE achievement_1_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_1_total_count 					= int.MaxValue;
	public int achievement_1_cur_count 						= 0;
	public int achievement_1_numeric_count					= 0;

	public int achievement_2_index 						= 1;
	public string achievement_2_name 						= string.Empty;
	public MISSION_TYPE achievement_2_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_2_total_count 					= int.MaxValue;
	public int achievement_2_cur_count 						= 0;
	public int achievement_2_numeric_count					= 0;
	
	public int achievement_3_index 						= 1;
	public string achievement_3_name 						= string.Empty;
	public MISSION_TYPE achievement_3_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_3_total_count 					= int.MaxValue;
	public int achievement_3_cur_count 						= 0;
	public int achievement_3_numeric_count					= 0;
	
	public int achievement_4_index 						= 1;
	public string achievement_4_name 						= string.Empty;
	public MISSION_TYPE achievement_4_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_4_total_count 					= int.MaxValue;
	public int achievement_4_cur_count 						= 0;
	public int achievement_4_numeric_count					= 0;
	
	public int achievement_5_index 						= 1;
	public string achievement_5_name 						= string.Empty;
	public MISSION_TYPE achievement_5_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_5_total_count 					= int.MaxValue;
	public int achievement_5_cur_count 						= 0;
	public int achievement_5_numeric_count					= 0;
	
	public int achievement_6_index 						= 1;
	public string achievement_6_name 						= string.Empty;
	public MISSION_TYPE achievement_6_type 					= MISSION_TYPE.GAME_PLAYED;
	public int achievement_6_total_count 					= int.MaxValue;
	public int achievement_6_cur_count 						= 0;
	public int achievement_6_numeric_count					= 0;



	/// <summary>
	/// Every value is turned into text, including numbers, enum names and booleans, because Load
	/// reads each position through its str value. A new field must be added at the same place in
	/// both Save and Load, or every later position shifts.
	/// </summary>
	public void Save(string common_key)
	{
		JSONObject json_data = new JSONObject(JSONObject.Type.STRING);
		
		// Positions start here at 0, and the AddField order down to the end of this method is the
		// layout Load expects.
		json_data.AddField("current_map_index_n", 			current_map_index_n.ToString());
		json_data.AddField("current_stage_index_n", 		current_stage_index_n.ToString());
		
		json_data.AddField("current_map_index_d", 			current_map_index_d.ToString());
		json_data.AddField("current_stage_index_d", 		current_stage_index_d.ToString());

		json_data.AddField("current_map_index_h", 			current_map_index_h.ToString());
		json_data.AddField("current_stage_index_h", 		current_stage_index_h.ToString());

		json_data.AddField("n_m1_stage", 					n_m1_stage.ToString());
		json_data.AddField("n_m2_stage", 					n_m2_stage.ToString());
		json_data.AddField("n_m3_stage", 					n_m3_stage.ToString());
		json_data.AddField("n_m4_stage", 					n_m4_stage.ToString());
		json_data.AddField("n_m5_stage", 					n_m5_stage.ToString());
		json_data.AddField("n_m6_stage", 					n_m6_stage.ToString());

		json_data.AddField("d_m1_stage", 					d_m1_stage.ToString());
		json_data.AddField("d_m2_stage", 					d_m2_stage.ToString());
		json_data.AddField("d_m3_stage", 					d_m3_stage.ToString());
		json_data.AddField("d_m4_stage", 					d_m4_stage.ToString());
		json_data.AddField("d_m5_stage", 					d_m5_stage.ToString());
		json_data.AddField("d_m6_stage", 					d_m6_stage.ToString());	

		json_data.AddField("h_m1_stage", 					h_m1_stage.ToString());
		json_data.AddField("h_m2_stage", 					h_m2_stage.ToString());
		json_data.AddField("h_m3_stage", 					h_m3_stage.ToString());
		json_data.AddField("h_m4_stage", 					h_m4_stage.ToString());
		json_data.AddField("h_m5_stage", 					h_m5_stage.ToString());
		json_data.AddField("h_m6_stage", 					h_m6_stage.ToString());	
			
		json_data.AddField("infinity_time", 				infinity_time.ToString());
		json_data.AddField("infinity_stage", 				infinity_stage.ToString());
		json_data.AddField("infinity_combo", 				infinity_combo.ToString());
			
		json_data.AddField("current_difficulty_index", 	current_difficulty_index.ToString());
		json_data.AddField("cleared_totak_stage_index", 	cleared_totak_stage_index.ToString());
		
		json_data.AddField("ui_difficulty_selected", 		ui_difficulty_selected.ToString());
		json_data.AddField("ui_map_selected", 				ui_map_selected.ToString());
			
		json_data.AddField("saved_day", 					saved_day.ToString());
		json_data.AddField("saved_week", 					saved_week.ToString());		
		// Already a string, so it is added as is.
		json_data.AddField("saved_day_of_week", 			saved_day_of_week);
		json_data.AddField("daily_reward_count", 			daily_reward_count.ToString());	


		//### Daily Mission
		json_data.AddField("mission_1_name", 				mission_1_name);
		// The enum is written by member name, so renaming a MISSION_TYPE member makes older
		// records fail Enum.Parse in Load.
		json_data.AddField("mission_1_type", 				mission_1_type.ToString());
		json_data.AddField("mission_1_total_count", 		mission_1_total_count.ToString());
		json_data.AddField("mission_1_cur_count", 			mission_1_cur_count.ToString());
		// bool.ToString yields True or False, which bool.Parse reads back.
		json_data.AddField("is_mission_1_completed", 		is_mission_1_completed.ToString());
		
		json_data.AddField("mission_2_name", 				mission_2_name);
		json_data.AddField("mission_2_type", 				mission_2_type.ToString());
		json_data.AddField("mission_2_total_count", 		mission_2_total_count.ToString());
		json_data.AddField("mission_2_cur_count", 			mission_2_cur_count.ToString());
		json_data.AddField("is_mission_2_completed", 		is_mission_2_completed.ToString());
		
		json_data.AddField("mission_3_name", 				mission_3_name);
		json_data.AddField("mission_3_type", 				mission_3_type.ToString());
		json_data.AddField("mission_3_total_count", 		mission_3_total_count.ToString());
		json_data.AddField("mission_3_cur_count", 			mission_3_cur_count.ToString());
		json_data.AddField("is_mission_3_completed", 		is_mission_3_completed.ToString());
		
		json_data.AddField("mission_4_name", 				mission_4_name);
		json_data.AddField("mission_4_type", 				mission_4_type.ToString());
		json_data.AddField("mission_4_total_count", 		mission_4_total_count.ToString());
		json_data.AddField("mission_4_cur_count", 			mission_4_cur_count.ToString());
		json_data.AddField("is_mission_4_completed", 		is_mission_4_completed.ToString());
		
		//### Achievement
		json_data.AddField("achievement_1_index", 				achievement_1_index.ToString());
		json_data.AddField("achievement_1_name", 				achievement_1_name.ToString());
		json_data.AddField("achievement_1_type", 				achievement_1_type.ToString());
		json_data.AddField("achievement_1_total_count", 		achievement_1_total_count.ToString());
		json_data.AddField("achievement_1_cur_count", 			achievement_1_cur_count.ToString());
		json_data.AddField("achievement_1_numeric_count", 		achievement_1_numeric_count.ToString());

		json_data.AddField("achievement_2_index", 				achievement_2_index.ToString());
		json_data.AddField("achievement_2_name", 				achievement_2_name.ToString());
		json_data.AddField("achievement_2_type", 				achievement_2_type.ToString());
		json_data.AddField("achievement_2_total_count", 		achievement_2_total_count.ToString());
		json_data.AddField("achievement_2_cur_count", 			achievement_2_cur_count.ToString());
		json_data.AddField("achievement_2_numeric_count", 		achievement_2_numeric_count.ToString());
		
		json_data.AddField("achievement_3_index", 				achievement_3_index.ToString());
		json_data.AddField("achievement_3_name", 				achievement_3_name.ToString());
		json_data.AddField("achievement_3_type", 				achievement_3_type.ToString());
		json_data.AddField("achievement_3_total_count", 		achievement_3_total_count.ToString());
		json_data.AddField("achievement_3_cur_count", 			achievement_3_cur_count.ToString());
		json_data.AddField("achievement_3_numeric_count", 		achievement_3_numeric_count.ToString());
		
		json_data.AddField("achievement_4_index", 				achievement_4_index.ToString());
		json_data.AddField("achievement_4_name", 				achievement_4_name.ToString());
		json_data.AddField("achievement_4_type", 				achievement_4_type.ToString());
		json_data.AddField("achievement_4_total_count", 		achievement_4_total_count.ToString());
		json_data.AddField("achievement_4_cur_count", 			achievement_4_cur_count.ToString());
		json_data.AddField("achievement_4_numeric_count", 		achievement_4_numeric_count.ToString());
		
		json_data.AddField("achievement_5_index", 				achievement_5_index.ToString());
		json_data.AddField("achievement_5_name", 				achievement_5_name.ToString());
		json_data.AddField("achievement_5_type", 				achievement_5_type.ToString());
		json_data.AddField("achievement_5_total_count", 		achievement_5_total_count.ToString());
		json_data.AddField("achievement_5_cur_count", 			achievement_5_cur_count.ToString());
		json_data.AddField("achievement_5_numeric_count", 		achievement_5_numeric_count.ToString());
		
		json_data.AddField("achievement_6_index", 				achievement_6_index.ToString());
		json_data.AddField("achievement_6_name", 				achievement_6_name.ToString());
		json_data.AddField("achievement_6_type", 				achievement_6_type.ToString());
		json_data.AddField("achievement_6_total_count", 		achievement_6_total_count.ToString());
		json_data.AddField("achievement_6_cur_count", 			achievement_6_cur_count.ToString());
		json_data.AddField("achievement_6_numeric_count", 		achievement_6_numeric_count.ToString());




		// The JSON is printed to text and encrypted with the caller's key; Load can only read it
		// back with the same key.
		string enc_str = DevCommon.EncryptString(common_key, json_data.Print(false));
		// Overwrites any earlier record stored under key_game_stat.
		PlayerPrefs.SetString(key_game_stat, enc_str);
	}

	
	/// <summary>
	/// 해당하는 키를 바꿀때는,
	/// Json 에 수정하거나 추가, 또는 삭제 후에
	/// 이 곳도 수정해 줘야 한다
	/// </summary>
	public bool Load(string common_key)
	{
		// With no stored record, the current in-memory values (the field defaults on a first run)
		// are written out. Returning false tells the caller nothing was loaded.
		if (!PlayerPrefs.HasKey(key_game_stat))
		{				
			Save(common_key);

			return false;
		}

		string enc_str  = PlayerPrefs.GetString(key_game_stat);	
		// Must use the same common_key that Save used.
		string dec_str 	= DevCommon.DecryptString(common_key, enc_str);

		var json_data = new JSONObject(dec_str);

		// Stays true only if every positional read succeeds. A missing position, a non-numeric
		// value or an unknown enum name throws and turns it false.
		bool	result = true;
		try 
		{
			// j walks the record by position, and each j++ must match one AddField in Save, in the
			// same order. For example, position 35 has to be mission_1_name and position 55
			// achievement_1_index.
			int j = 0;
			
			current_map_index_n 			= int.Parse(json_data.list[j++].str);
			current_stage_index_n 			= int.Parse(json_data.list[j++].str);

			current_map_index_d 			= int.Parse(json_data.list[j++].str);
			current_stage_index_d 			= int.Parse(json_data.list[j++].str);

			current_map_index_h 			= int.Parse(json_data.list[j++].str);
			current_stage_index_h 			= int.Parse(json_data.list[j++].str);

			// Positions 6 to 23: the n stages, then d, then h.
			n_m1_stage 						= int.Parse(json_data.list[j++].str);
			n_m2_stage 						= int.Parse(json_data.list[j++].str);
			n_m3_stage 						= int.Parse(json_data.list[j++].str);
			n_m4_stage 						= int.Parse(json_data.list[j++].str);
			n_m5_stage 						= int.Parse(json_data.list[j++].str);
			n_m6_stage 						= int.Parse(json_data.list[j++].str);

			d_m1_stage 						= int.Parse(json_data.list[j++].str);
			d_m2_stage 						= int.Parse(json_data.list[j++].str);
			d_m3_stage 						= int.Parse(json_data.list[j++].str);
			d_m4_stage 						= int.Parse(json_data.list[j++].str);
			d_m5_stage 						= int.Parse(json_data.list[j++].str);
			d_m6_stage 						= int.Parse(json_data.list[j++].str);
			
			h_m1_stage 						= int.Parse(json_data.list[j++].str);
			h_m2_stage 						= int.Parse(json_data.list[j++].str);
			h_m3_stage 						= int.Parse(json_data.list[j++].str);
			h_m4_stage 						= int.Parse(json_data.list[j++].str);
			h_m5_stage 						= int.Parse(json_data.list[j++].str);
			h_m6_stage 						= int.Parse(json_data.list[j++].str);
			
			// Position 24, the one float in the record.
			infinity_time 					= float.Parse(json_data.list[j++].str);
			infinity_stage 					= int.Parse(json_data.list[j++].str);
			infinity_combo 					= int.Parse(json_data.list[j++].str);
										
			// Positions 27 and 28.
			current_difficulty_index 		= int.Parse(json_data.list[j++].str);
			cleared_totak_stage_index 		= int.Parse(json_data.list[j++].str);

			// Positions 29 and 30; these are copied into StaticClass_InGame at the end of a
			// successful load.
			ui_difficulty_selected 			= int.Parse(json_data.list[j++].str);
			ui_map_selected 				= int.Parse(json_data.list[j++].str);

			saved_day 						= int.Parse(json_data.list[j++].str);
			saved_week 						= int.Parse(json_data.list[j++].str);
			// Read as raw text with no parse, so this position cannot throw a format error.
			saved_day_of_week 				= json_data.list[j++].str;
			daily_reward_count 				= int.Parse(json_data.list[j++].str);

			mission_1_name 					= json_data.list[j++].str;
			// Enum.Parse maps the saved member name back to MISSION_TYPE and throws on an unknown
			// name.
			mission_1_type 					= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			mission_1_total_count 			= int.Parse(json_data.list[j++].str);
			mission_1_cur_count 			= int.Parse(json_data.list[j++].str);
			// bool.Parse accepts the True or False text that Save produced.
			is_mission_1_completed 			= bool.Parse(json_data.list[j++].str);
			
			mission_2_name 					= json_data.list[j++].str;
			mission_2_type 					= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			mission_2_total_count 			= int.Parse(json_data.list[j++].str);
			mission_2_cur_count 			= int.Parse(json_data.list[j++].str);
			is_mission_2_completed 			= bool.Parse(json_data.list[j++].str);
			
			mission_3_name 					= json_data.list[j++].str;
			mission_3_type 					= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			mission_3_total_count 			= int.Parse(json_data.list[j++].str);
			mission_3_cur_count 			= int.Parse(json_data.list[j++].str);
			is_mission_3_completed 			= bool.Parse(json_data.list[j++].str);
			
			mission_4_name 					= json_data.list[j++].str;
			mission_4_type 					= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			mission_4_total_count 			= int.Parse(json_data.list[j++].str);
			mission_4_cur_count 			= int.Parse(json_data.list[j++].str);
			is_mission_4_completed 			= bool.Parse(json_data.list[j++].str);
		
		
			//### Achievement
			achievement_1_index				= int.Parse(json_data.list[j++].str);
			// Achievement slots begin at position 55, right after mission 4's completed flag at
			// 54.
			achievement_1_name				= json_data.list[j++].str;
			achievement_1_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_1_total_count		= int.Parse(json_data.list[j++].str);
			achievement_1_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_1_numeric_count		= int.Parse(json_data.list[j++].str);
					
			achievement_2_index				= int.Parse(json_data.list[j++].str);
			achievement_2_name				= json_data.list[j++].str;
			achievement_2_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_2_total_count		= int.Parse(json_data.list[j++].str);
			achievement_2_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_2_numeric_count		= int.Parse(json_data.list[j++].str);
					
			achievement_3_index				= int.Parse(json_data.list[j++].str);
			achievement_3_name				= json_data.list[j++].str;
			achievement_3_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_3_total_count		= int.Parse(json_data.list[j++].str);
			achievement_3_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_3_numeric_count		= int.Parse(json_data.list[j++].str);
					
			achievement_4_index				= int.Parse(json_data.list[j++].str);
			achievement_4_name				= json_data.list[j++].str;
			achievement_4_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_4_total_count		= int.Parse(json_data.list[j++].str);
			achievement_4_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_4_numeric_count		= int.Parse(json_data.list[j++].str);
					
			achievement_5_index				= int.Parse(json_data.list[j++].str);
			achievement_5_name				= json_data.list[j++].str;
			achievement_5_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_5_total_count		= int.Parse(json_data.list[j++].str);
			achievement_5_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_5_numeric_count		= int.Parse(json_data.list[j++].str);
					
			achievement_6_index				= int.Parse(json_data.list[j++].str);
			achievement_6_name				= json_data.list[j++].str;
			achievement_6_type				= (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), json_data.list[j++].str);
			achievement_6_total_count		= int.Parse(json_data.list[j++].str);
			achievement_6_cur_count			= int.Parse(json_data.list[j++].str);
			achievement_6_numeric_count		= int.Parse(json_data.list[j++].str);

			// Reached only after all 91 positions parsed, so the static menu selections change
			// only on a full load.
			StaticClass_InGame.DIFFICULTY_INDEX = ui_difficulty_selected;
			StaticClass_InGame.MAP_INDEX 		= ui_map_selected;
		
		} 
		catch (System.Exception) 
		{			
			// Fields parsed before the failing position keep their new values and later fields
			// keep their previous ones. StaticClass_InGame is left untouched.
			result = false;
		}
		
		// True means every field and the static selections were restored.
		return result;
	}	
}
