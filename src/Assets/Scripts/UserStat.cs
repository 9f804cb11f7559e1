/*
 * Holds account-level values and persists them in PlayerPrefs as one encrypted JSON record:
 * language, first-run and login flags, ids and nickname, version, counters, elementals,
 * consumables, pet levels, mail, ABC and pvp results, equipped pet, hero type and the auto-control
 * flag. Save writes 35 fields as strings, encrypts the printed JSON with the caller's key and
 * stores it under the instance's key field. Load decrypts the record and reads the values back by
 * position, following Save's order. The key field names the PlayerPrefs entry for both calls, and
 * both need the same common_key.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class UserStat 
{
	/// <summary>
	/// This is the PlayerPrefs entry name used by Save and Load; it is not written into the JSON.
	/// </summary>
	public string		key						= string.Empty;
	
	public TEXT_NATION	language;		

	public bool			is_first_play			= true;
	public bool			is_first_lobby			= false;

	public bool			is_google_login			= false;

	public int			user_index				= -1;		
	public string		user_id					= string.Empty;	
	public string		nick_name				= string.Empty;
	public string		guest_id				= string.Empty;

	public int			version					= -1;
	public int			spirit_count			= 0;			
	public int			crown					= 0;
	public int			heart					= 0;

	public int 			fire_elemental			= 0;
	public int 			wind_elemental			= 0;
	public int 			earth_elemental			= 0;
	public int 			water_elemental			= 0;
	
	public int 			consume_spirit			= 0;	
	public int			consume_exp				= 0;
	public int			consume_grinder			= 0;
	public int			consume_refine_kit		= 0;

	public int 			pet_1_level				= 1;
	public int 			pet_2_level				= 0;
	public int 			pet_3_level				= 0;
	public int 			pet_4_level				= 0;

	public string		mail					= string.Empty;

	public int			ABC_count				= 0;	
	public int			ABC_win					= 0;
	
	public ITEM_TYPE	cur_equipped_pet		= ITEM_TYPE.PET_1;
	public HERO_TYPE	selected_hero_type		= HERO_TYPE.FIGHTER;

	public bool			is_auto_control			= true;

	public int 			infinite_index			= 0;

	public int 			pvp_win					= 0;
	public int 			pvp_lose				= 0;
	public int 			pvp_count				= 0;
	public int 			pvp_score				= 0;
	
	
	/// <summary>
	/// Save order, not declaration order, fixes the positions Load reads. spirit_count is fifth, at
	/// position 4, and selected_hero_type comes right after heart, at position 12.
	/// </summary>
	public void Save(string common_key)
	{
		JSONObject json_data = new JSONObject(JSONObject.Type.STRING);

		json_data.AddField("language", 					language.ToString());
		json_data.AddField("is_first_play", 			is_first_play.ToString());
		json_data.AddField("is_first_lobby", 			is_first_lobby.ToString());
		json_data.AddField("is_google_login", 			is_google_login.ToString());
		json_data.AddField("spirit_count", 				spirit_count.ToString());

		json_data.AddField("user_index",				user_index.ToString());//서버와 싱크를 맞춰야 한다
		json_data.AddField("user_id", 					user_id);
		json_data.AddField("nick_name", 				nick_name);
		json_data.AddField("guest_id", 					guest_id);
					
		json_data.AddField("version", 					version.ToString());
		json_data.AddField("crown", 					crown.ToString());
		json_data.AddField("heart", 					heart.ToString());
		json_data.AddField("selected_hero_type", 		selected_hero_type.ToString());

		json_data.AddField("fire_elemental", 			fire_elemental.ToString());
		json_data.AddField("wind_elemental", 			wind_elemental.ToString());
		json_data.AddField("earth_elemental", 			earth_elemental.ToString());
		json_data.AddField("water_elemental", 			water_elemental.ToString());

		json_data.AddField("consume_spirit", 			consume_spirit.ToString());
		json_data.AddField("consume_exp", 				consume_exp.ToString());		
		json_data.AddField("consume_grinder", 			consume_grinder.ToString());
		json_data.AddField("consume_refine_kit", 		consume_refine_kit.ToString());

		json_data.AddField("pet_1_level", 				pet_1_level.ToString());
		json_data.AddField("pet_2_level", 				pet_2_level.ToString());
		json_data.AddField("pet_3_level", 				pet_3_level.ToString());
		json_data.AddField("pet_4_level", 				pet_4_level.ToString());

		json_data.AddField("mail",						mail);
			
		json_data.AddField("ABC_count", 				ABC_count.ToString());
		json_data.AddField("ABC_win", 					ABC_win.ToString());
						
		json_data.AddField("cur_equipped_pet", 			cur_equipped_pet.ToString());

		json_data.AddField("is_auto_control", 			is_auto_control.ToString());

		// Written under the key infinite_stage, but Load reads by position (30), so the key name
		// does not affect how infinite_index is restored.
		json_data.AddField("infinite_stage", 			infinite_index.ToString());

		json_data.AddField("pvp_win", 					pvp_win.ToString());
		json_data.AddField("pvp_lose", 					pvp_lose.ToString());
		json_data.AddField("pvp_count", 				pvp_count.ToString());
		json_data.AddField("pvp_score", 				pvp_score.ToString());

		// Load has to be given the same common_key to read this back.
		string enc_str = DevCommon.EncryptString(common_key, json_data.Print(false));
		PlayerPrefs.SetString(key, enc_str);
	}

	
	/// <summary>
	/// 해당하는 키를 바꿀때는,
	/// Json 에 수정하거나 추가, 또는 삭제 후에
	/// 이 곳도 수정해 줘야 한다
	/// </summary>
	public bool Load(string common_key)
	{
		// On a first run, writes the current values as the initial record and returns false to
		// show nothing was loaded.
		if (!PlayerPrefs.HasKey(key))
		{				
			Save(common_key);
			return false;
		}

		string enc_str  = PlayerPrefs.GetString(key);	
		string dec_str 	= DevCommon.DecryptString(common_key, enc_str);

		var json_data = new JSONObject(dec_str);

		bool	result = true;
		try 
		{
			// Positions follow Save's AddField order from 0 to 34. A new field has to be inserted
			// at the same place in both methods, or every later value lands in the wrong field.
			int j = 0;

			// The enum fields (language, selected_hero_type and cur_equipped_pet) are restored
			// from member names. An unknown name throws and makes Load return false.
			language				= (TEXT_NATION)System.Enum.Parse(typeof(TEXT_NATION), json_data.list[j++].str);
			is_first_play 			= bool.Parse(json_data.list[j++].str);
			is_first_lobby 			= bool.Parse(json_data.list[j++].str);			
			is_google_login 		= bool.Parse(json_data.list[j++].str);	
			spirit_count 			= int.Parse(json_data.list[j++].str);			

			user_index 				= int.Parse(json_data.list[j++].str);
			user_id 				= json_data.list[j++].str;			
			nick_name 				= json_data.list[j++].str;	
			guest_id 				= json_data.list[j++].str;	

			version 				= int.Parse(json_data.list[j++].str);
			crown 					= int.Parse(json_data.list[j++].str);
			heart			 		= int.Parse(json_data.list[j++].str);
			selected_hero_type		= (HERO_TYPE)System.Enum.Parse(typeof(HERO_TYPE), json_data.list[j++].str);

			fire_elemental			= int.Parse(json_data.list[j++].str);
			wind_elemental			= int.Parse(json_data.list[j++].str);
			earth_elemental			= int.Parse(json_data.list[j++].str);
			water_elemental			= int.Parse(json_data.list[j++].str);
			
			consume_spirit			= int.Parse(json_data.list[j++].str);
			consume_exp				= int.Parse(json_data.list[j++].str);
			consume_grinder			= int.Parse(json_data.list[j++].str);
			consume_refine_kit		= int.Parse(json_data.list[j++].str);

			pet_1_level				= int.Parse(json_data.list[j++].str);
			pet_2_level				= int.Parse(json_data.list[j++].str);
			pet_3_level				= int.Parse(json_data.list[j++].str);
			pet_4_level				= int.Parse(json_data.list[j++].str);

			// Read as raw text, with no parsing.
			mail				    = json_data.list[j++].str;

			ABC_count 				= int.Parse(json_data.list[j++].str);
			ABC_win 				= int.Parse(json_data.list[j++].str);
		
			cur_equipped_pet 		= (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), json_data.list[j++].str);

			is_auto_control 		= bool.Parse(json_data.list[j++].str);

			infinite_index			= int.Parse(json_data.list[j++].str);

			pvp_win					= int.Parse(json_data.list[j++].str);
			pvp_lose				= int.Parse(json_data.list[j++].str);
			pvp_count				= int.Parse(json_data.list[j++].str);
			pvp_score				= int.Parse(json_data.list[j++].str);
			
			
		} 
		catch (System.Exception) 
		{			
			// Fields before the failing position have already been overwritten, while later fields
			// keep their previous values.
			result = false;
		}
		
		return result;
	}
}
