/*
 * Declares the game's shared named constants: two sealed classes of string values and a long run
 * of enums for screens, items, skills, heroes, monsters, shop entries, text ids and battle states.
 * There are no methods, so the rules that matter are numeric. Unassigned members count up from 0
 * in declaration order. Where members start at 0 with no gaps, a trailing COUNT equals the number
 * of members before it. Adding, removing or reordering a member shifts every later value, which
 * changes any int cast, array index or stored number built from it. Several enums repeat each
 * other's names at different values, so convert between them by name, not by casting, unless the
 * numbers are checked to line up.
 */
using UnityEngine;

/// <summary>
/// These are static readonly strings, not const, so they are read at run time and cannot be used as
/// case labels in a switch; compare them with == or Equals. Each string spells its own field name,
/// so ENTER_TYPE.PVP holds "PVP". The class is sealed but not static, so it can still be
/// constructed, though it has no instance members.
/// </summary>
public sealed class ENTER_TYPE { 
	public static readonly string OPTION = "OPTION";
	public static readonly string SHOP = "SHOP";
	public static readonly string QUEST = "QUEST";
	public static readonly string WORLD_BOSS ="WORLD_BOSS";
	public static readonly string EVENT = "EVENT";
	public static readonly string EVENT_NOTI = "EVENT_NOTI";
	/// <summary>
	/// Holds the same text as GAME_TYPE.MODE.INFINITY, so the two compare equal as strings even
	/// though they belong to different classes.
	/// </summary>
	public static readonly string INFINITY = "INFINITY";
	public static readonly string PVP = "PVP";	
}

/// <summary>
/// Only groups the two nested classes, reached as GAME_TYPE.MODE.NORMAL or
/// GAME_TYPE.MODE_TYPE.DIFFICULTY1, and holds no values of its own. As in ENTER_TYPE, every string
/// equals its field name.
/// </summary>
public sealed class GAME_TYPE { 
	
	/// <summary>
	/// NORMAL, EVENT_GAWIBAWIBO, EVENT_RSP and INFINITY are also member names of MAP_MODE, so
	/// MAP_MODE.EVENT_RSP.ToString() gives the same text as MODE.EVENT_RSP. MAP_MODE also has
	/// WORLD_BOSS, which has no string here.
	/// </summary>
	public sealed class MODE { 
		public static readonly string NORMAL = "NORMAL";
		public static readonly string EVENT_GAWIBAWIBO = "EVENT_GAWIBAWIBO";
		public static readonly string EVENT_RSP = "EVENT_RSP";
		public static readonly string INFINITY = "INFINITY";
	}
	/// <summary>
	/// These are strings, so they carry no numeric order. Any index or comparison by difficulty
	/// needs its own mapping from the text.
	/// </summary>
	public sealed class MODE_TYPE { 
		public static readonly string DIFFICULTY1 = "DIFFICULTY1";
		public static readonly string DIFFICULTY2 = "DIFFICULTY2";
		public static readonly string DIFFICULTY3 = "DIFFICULTY3";
	}	
}









/// <summary>
/// COUNT is 2. NEED_CROWN holds 0, so default(ITEM_PURCHASE_RESULT), and any unset field of this
/// type, equals NEED_CROWN.
/// </summary>
public enum ITEM_PURCHASE_RESULT { 
	NEED_CROWN,
	NEED_HEART,
	COUNT
}

/// <summary>
/// Values follow declaration order, not the letters: A=0, B=1, C=2, H=3, Z=4 and COUNT=5. So H is 3
/// even though it is the eighth letter.
/// </summary>
public enum ITEM_BUY_TYPE { 
	A,		//일반보석('4', '크리스탈')
	B,		//원소석('5', '원소')
	C,		//원소석('6', '신수')
	H,		//영혼석('2', '영혼')
	Z,		//돈으로 구매
	COUNT
}

/// <summary>
/// KO=0, EN=1, JP=2 and COUNT=3. TEXT_NATION below puts NONE at 0 and numbers its countries from 1
/// in another order, so a cast between the two does not match: LANGUAGE.KO (0) becomes
/// TEXT_NATION.NONE.
/// </summary>
public enum LANGUAGE {
	KO,
	EN,
	JP,
	COUNT
}

/// <summary>
/// Both members have explicit values, so reordering or adding members cannot move them. No member
/// holds 0, so default(TERRAIN_LAYER) is an unnamed value that Enum.IsDefined rejects. A bit mask
/// for one member is 1 &lt;&lt; value, for example 1 &lt;&lt; 9 = 512 for GROUND.
/// </summary>
public enum TERRAIN_LAYER { 
	GROUND = 9,
	WALL = 10,	
}

/// <summary>
/// Twenty-six members, from PLAYER_DEFAULT=0 to TERA_SHOT=25, with no COUNT sentinel. A table sized
/// per member must take its length from Enum.GetValues or a literal. Appending after TERA_SHOT
/// keeps every existing value; inserting earlier shifts every member that follows.
/// </summary>
public enum BUILLET_POOL_TYPE { 
	PLAYER_DEFAULT, 
	ENEMY_DEFAULT,
	ENEMY_YELLOW,
	ENEMY_GREEN,
	ENEMY_RECTANGLE,
	ENEMY_RED,
	PLAYER_SHOT,	
	PLAYER_POISON,
	PLAYER_STAR,
	PLAYER_METEO,
	PLAYER_BULLET,
	ACHILLES_S_BULLET,
	PLAYER_FLAME,
	PLAYER_CHARM,
	VANADIS_PASSIVE,
	MERCURY_S_BULLET,
	JUPITER_S_BULLET,
	SATURN_CIRCLE,
	NEPTURN_RAZOR,
	SATURN_S_BULLET,
	URUTUS_PASSIVE,
	CRELONE_BASIC_BULLET,
	BLAZ_BASIC_BULLET,
	BLAZ_AIR_BULLET,
	BLAZ_BIGBOMB_BULLET,
	TERA_SHOT,
}

/// <summary>
/// BLUE=0, YELLOW=1 and COUNT=2. The trailing comma after COUNT has no effect on the values.
/// </summary>
public enum ANIMAL_LEVEL_EFFECT { 
	BLUE,
	YELLOW,
	COUNT,
}

/// <summary>
/// COUNT is 11. rewardGold and rewardStigma start in lower case while the rest are Pascal case.
/// ToString and Enum.Parse keep that exact case, so Parse without ignoreCase fails on "RewardGold".
/// </summary>
public enum OPTION {
	StartHasten,
	Damage,
	Exp,
	Gold,
	CriticalProbability,
	CriticalRatio,
	BlockProbability,
	DamageCut,
	Cp,
	rewardGold,
	rewardStigma, 
	COUNT,
}

/// <summary>
/// Four members, STAGE=0 to BOSSTIMER=3, with no COUNT member.
/// </summary>
public enum UI_LEFT_TOP { 
	STAGE,	
	GOLD,	
	SPIRIT,
	BOSSTIMER,
}

/// <summary>
/// COUNT is 4. SORT_CHANGE holds 0, so it is the default value.
/// </summary>
public enum UI_RIGHT_BUTTON_TYPE {
	SORT_CHANGE,
	MAGICIAN,
	FIGHTER,
	DELETE,
	COUNT
}

/// <summary>
/// TEXT_FIELD=0, POPUP=1 and COUNT=2.
/// </summary>
public enum UI_NICKNAME_TYPE {
	TEXT_FIELD,
	POPUP,
	COUNT
}

/// <summary>
/// The ids largely follow case-insensitive text order, so numeric suffixes sort as strings. Almost
/// any new id lands mid-list and shifts every later id by one. NONE is last, so its value equals
/// the number of ids above it. default(ENUM_TEXT) is the first id (value 0), not NONE.
/// </summary>
public enum ENUM_TEXT{
#region ENUM_TEXT
	id_check_is_use_this_nickname,
	id_temp_enchant_count_lack,
	id_test_shop_crown_price,
	
	/// <summary>
	/// From here on every id begins with id_text_. ToString on a member returns its identifier, so
	/// renaming a member changes the text it produces.
	/// </summary>
	id_text_accuracy,
	id_text_accuracy_1,
	id_text_achievment_complete,
	id_text_ad_item,
	id_text_ad_ready,
	id_text_armor_needed_spirit,
	id_text_armor_needed_spirit_1,
	id_text_armor_upgrade_count,
	id_text_attack,
	id_text_attack_1,
	id_text_auto_end,
	id_text_autotime_extension,
	id_text_avoid,
	id_text_avoid_1,
	id_text_battle_toast_message,
	id_text_bonus_attack_power,
	id_text_boss_stage_challenge_count,
	id_text_boss_stage_clear_count,
	id_text_buy,
	id_text_cancel,
	id_text_character_narration,
	id_text_character_narration_0,
	id_text_character_narration_1,
	id_text_character_narration_10,
	id_text_character_narration_11,
	id_text_character_narration_12,
	id_text_character_narration_13,
	id_text_character_narration_14,
	id_text_character_narration_15,
	id_text_character_narration_16,
	id_text_character_narration_17,
	id_text_character_narration_18,
	id_text_character_narration_19,
	/// <summary>
	/// Sits eleven values above character_narration_1, because text order puts _10 to _19 between
	/// them.
	/// </summary>
	id_text_character_narration_2,
	id_text_character_narration_20,
	id_text_character_narration_21,
	id_text_character_narration_22,
	id_text_character_narration_23,
	id_text_character_narration_24,
	id_text_character_narration_25,
	id_text_character_narration_26,
	id_text_character_narration_27,
	id_text_character_narration_28,
	id_text_character_narration_3,
	id_text_character_narration_4,
	id_text_character_narration_5,
	id_text_character_narration_6,
	id_text_character_narration_7,
	id_text_character_narration_8,
	id_text_character_narration_9,
	id_text_combo_text,
	id_text_confirm,
	id_text_connectbutton,
	id_text_consume_item,
	id_text_cri_defence_ratio,
	id_text_cri_defence_ratio_1,
	id_text_cri_probability,
	id_text_cri_probability_1,
	id_text_cri_ratio,
	id_text_cri_ratio_1,
	id_text_cur_spriti_count,
	id_text_daily_package_1_desc,
	id_text_daily_package_1_name,
	id_text_daily_reward01_title,
	id_text_daily_reward02_title,
	id_text_daily_reward03_title,
	id_text_daily_reward04_title,
	id_text_daily_reward05_title,
	id_text_daily_reward06_title,
	id_text_daily_reward07_title,
	id_text_daily01_desc,
	id_text_daily01_title,
	id_text_daily02_desc,
	id_text_daily02_title,
	id_text_daily03_desc,
	id_text_daily03_title,
	id_text_daily04_desc,
	id_text_daily04_title,
	id_text_daily05_desc,
	id_text_daily05_title,
	id_text_daily06_desc,
	id_text_daily06_title,
	id_text_daily07_desc,
	id_text_daily07_title,
	id_text_day,
	id_text_defence,
	id_text_defence_1,
	id_text_discard,
	id_text_discard_desc,
	id_text_disconnected,
	id_text_equip_accuracy,
	id_text_equip_accuracy_1,
	id_text_equip_attack,
	id_text_equip_attack_1,
	id_text_equip_avoid,
	id_text_equip_avoid_1,
	id_text_equip_cri_defence_ratio,
	id_text_equip_cri_defence_ratio_1,
	id_text_equip_cri_probability,
	id_text_equip_cri_probability_1,
	id_text_equip_cri_ratio,
	id_text_equip_cri_ratio_1,
	id_text_equip_defence,
	id_text_equip_defence_1,
	id_text_equip_hp,
	id_text_equip_hp_1,
	id_text_equip_move_speed,
	id_text_equipment_assassin_armour01,
	id_text_equipment_assassin_armour02,
	id_text_equipment_assassin_armour03,
	id_text_equipment_assassin_armour04,
	id_text_equipment_assassin_armour05,
	id_text_equipment_assassin_armour06,
	id_text_equipment_assassin_armour07,
	id_text_equipment_assassin_armour08,
	id_text_equipment_assassin_armour09,
	id_text_equipment_assassin_armour10,
	id_text_equipment_assassin_weapon01,
	id_text_equipment_assassin_weapon02,
	id_text_equipment_assassin_weapon03,
	id_text_equipment_assassin_weapon04,
	id_text_equipment_assassin_weapon05,
	id_text_equipment_assassin_weapon06,
	id_text_equipment_assassin_weapon07,
	id_text_equipment_assassin_weapon08,
	id_text_equipment_assassin_weapon09,
	id_text_equipment_assassin_weapon10,
	id_text_equipment_fighter_armour01,
	id_text_equipment_fighter_armour02,
	id_text_equipment_fighter_armour03,
	id_text_equipment_fighter_armour04,
	id_text_equipment_fighter_armour05,
	id_text_equipment_fighter_armour06,
	id_text_equipment_fighter_armour07,
	id_text_equipment_fighter_armour08,
	id_text_equipment_fighter_armour09,
	id_text_equipment_fighter_armour10,
	id_text_equipment_fighter_weapon01,
	id_text_equipment_fighter_weapon02,
	id_text_equipment_fighter_weapon03,
	id_text_equipment_fighter_weapon04,
	id_text_equipment_fighter_weapon05,
	id_text_equipment_fighter_weapon06,
	id_text_equipment_fighter_weapon07,
	id_text_equipment_fighter_weapon08,
	id_text_equipment_fighter_weapon09,
	id_text_equipment_fighter_weapon10,
	id_text_etc_monster,
	id_text_event_100spirit,
	id_text_event_300sprit,
	id_text_event_achievement,
	id_text_event_attendance,
	id_text_event_dailymission,
	id_text_event_dailymissioncomplete,
	id_text_event_mission,
	id_text_event_noti,
	id_text_event_random_box,
	id_text_event_reward,
	id_text_expwindow_exp,
	id_text_free_charge,
	id_text_free_crown,
	id_text_game_auto,
	id_text_game_autoskill,
	id_text_game_clear_time,
	id_text_game_combo_bonus,
	id_text_game_combo_count,
	id_text_game_continue,
	id_text_game_fail_message,
	id_text_game_lose,
	id_text_game_next_stage,
	id_text_game_over,
	id_text_game_retry,
	id_text_game_tag,
	id_text_game_to_lobby,
	id_text_game_win,
	id_text_gawibawibo_title,
	id_text_gimmick_01,
	id_text_gimmick_02,
	id_text_gimmick_03,
	id_text_gimmick_04,
	id_text_gimmick_05,
	id_text_gimmick_06,
	id_text_gimmick_07,
	id_text_google_need_message,
	id_text_googleconnect,
	id_text_hero_armor_upgrade,
	id_text_hero_status,
	id_text_hero_upgrade_accuracy,
	id_text_hero_upgrade_armour,
	id_text_hero_upgrade_attack,
	id_text_hero_upgrade_avoid,
	id_text_hero_upgrade_cri_defence,
	id_text_hero_upgrade_cri_probability,
	id_text_hero_upgrade_cri_ratio,
	id_text_hero_upgrade_defence,
	id_text_hero_upgrade_hp,
	id_text_hero_upgrade_weapon,
	id_text_hero_upgraded,
	id_text_hero_weapon_upgrade,
	id_text_hi_msg,
	id_text_hp,
	id_text_hp_1,
	id_text_infinity_combo,
	id_text_infinity_round,
	id_text_infinity_time,
	id_text_invalid_input,
	id_text_item_1_crown_desc,
	id_text_item_1_crown_name,
	id_text_item_1_earth_element_desc,
	id_text_item_1_earth_element_name,
	id_text_item_1_fire_element_desc,
	id_text_item_1_fire_element_name,
	id_text_item_1_heart_desc,
	id_text_item_1_heart_name,
	id_text_item_1_sprit_name,
	id_text_item_1_water_element_desc,
	id_text_item_1_water_element_name,
	id_text_item_1_wind_element_desc,
	id_text_item_1_wind_element_name,
	id_text_item_10_crown_desc,
	id_text_item_10_crown_name,
	id_text_item_10_heart_name,
	id_text_item_100_crown_desc,
	id_text_item_100_crown_name,
	id_text_item_100_sprit_desc,
	id_text_item_100_sprit_name,
	id_text_item_1000_crown_desc,
	id_text_item_1000_crown_name,
	id_text_item_20_crown_desc,
	id_text_item_20_crown_name,
	id_text_item_2grinder_desc,
	id_text_item_2refine_kit_desc,
	id_text_item_2soul_amplification_desc,
	id_text_item_2stigma_desc,
	id_text_item_30_crown_desc,
	id_text_item_30_crown_name,
	id_text_item_300_crown_desc,
	id_text_item_300_crown_name,
	id_text_item_40_crown_desc,
	id_text_item_40_crown_name,
	id_text_item_5_earth_element_desc,
	id_text_item_5_fire_element_desc,
	id_text_item_5_water_element_desc,
	id_text_item_5_wind_element_desc,
	id_text_item_50_crown_desc,
	id_text_item_50_crown_name,
	id_text_item_50_earth_element_name,
	id_text_item_50_fire_element_name,
	id_text_item_50_water_element_name,
	id_text_item_50_wind_element_name,
	id_text_item_500_crown_desc,
	id_text_item_500_crown_name,
	id_text_item_60_crown_desc,
	id_text_item_60_crown_name,
	id_text_item_80_crown_desc,
	id_text_item_80_crown_name,
	id_text_item_buy_count,
	id_text_item_charge,
	id_text_item_grinder_desc,
	id_text_item_grinder_name,
	id_text_item_grinder2_name,
	id_text_item_package_1_desc,
	id_text_item_package_1_name,
	id_text_item_pet_1_name,
	id_text_item_pet_2_name,
	id_text_item_pet_3_name,
	id_text_item_pet_4_name,
	id_text_item_refine_kit_desc,
	id_text_item_refine_kit_name,
	id_text_item_refine_kit2_name,
	id_text_item_soul_amplification_desc,
	id_text_item_soul_amplification_name,
	id_text_item_soul2_amplification_name,
	id_text_item_stigma_desc,
	id_text_item_stigma_name,
	id_text_item_stigma2_name,
	id_text_load_button,
	id_text_login_click_gamestart_btn,
	id_text_login_first_start_google_message,
	id_text_login_load_old_date_message,
	id_text_login_toast_message,
	id_text_main_advertising,
	id_text_main_bag,
	id_text_main_crwon,
	id_text_main_event,
	id_text_main_goods_crwon,
	id_text_main_goods_heart,
	id_text_main_goods_spirit,
	id_text_main_heart,
	id_text_main_hero,
	id_text_main_herochange,
	id_text_main_infinite,
	id_text_main_mailbox,
	id_text_main_mission,
	id_text_main_option,
	id_text_main_pet,
	id_text_main_PvP,
	id_text_main_raid,
	id_text_main_shop,
	id_text_main_spirit,
	id_text_main_stage,
	id_text_middle_boss_01,
	id_text_middle_boss_02,
	id_text_middle_boss_03,
	id_text_middle_boss_04,
	id_text_middle_boss_05,
	id_text_middle_boss_06,
	id_text_middle_boss_07,
	id_text_middle_boss_08,
	id_text_middle_boss_09,
	id_text_middle_boss_10,
	id_text_middle_boss_11,
	id_text_middle_boss_12,
	id_text_middle_boss_13,
	id_text_middle_boss_14,
	id_text_middle_boss_15,
	id_text_middle_boss_16,
	id_text_middle_boss_17,
	id_text_middle_boss_19,
	id_text_middle_boss_20,
	id_text_middle_boss_21,
	id_text_middle_boss_22,
	id_text_middle_boss_23,
	id_text_middle_boss_monster_kill_01,
	id_text_middle_boss_monster_kill_02,
	id_text_middle_boss_monster_kill_03,
	id_text_middle_boss_monster_kill_04,
	id_text_middle_boss_monster_kill_05,
	id_text_middle_boss_monster_kill_06,
	id_text_middle_boss_monster_kill_07,
	id_text_middle_boss_monster_kill_08,
	id_text_middle_boss_monster_kill_09,
	id_text_middle_boss_monster_kill_10,
	id_text_mission_1,
	id_text_mission_101,
	id_text_mission_102,
	id_text_mission_103,
	id_text_mission_2,
	id_text_mission_3,
	id_text_mission_4,
	id_text_mission_5,
	id_text_mission_6,
	id_text_mission_7,
	id_text_misson01_desc,
	id_text_misson01_title,
	id_text_misson02_desc,
	id_text_misson02_title,
	id_text_misson03_desc,
	id_text_misson03_title,
	id_text_misson04_desc,
	id_text_misson04_title,
	id_text_misson05_desc,
	id_text_misson05_title,
	id_text_misson06_desc,
	id_text_misson06_title,
	id_text_misson07_desc,
	id_text_misson07_title,
	id_text_misson08_desc,
	id_text_misson08_title,
	id_text_misson09_desc,
	id_text_misson09_title,
	id_text_misson10_desc,
	id_text_misson10_title,
	id_text_move_speed,
	id_text_move_speed_1,
	id_text_msg_count_purchase,
	id_text_msg_crown_lack,
	id_text_msg_heat_lack,
	id_text_msg_levelup,
	id_text_msg_levelup_title,
	id_text_msg_login,
	id_text_msg_login_option,
	id_text_msg_product_get,
	id_text_msg_product_purchase,
	id_text_name_consume_item_01,
	id_text_name_consume_item_02,
	id_text_name_consume_item_03,
	id_text_name_consume_item_04,
	id_text_name_consume_item_05,
	id_text_name_consume_item_06,
	id_text_name_consume_item_07,
	id_text_name_consume_item_08,
	id_text_name_consume_item_09,
	id_text_name_consume_item_10,
	id_text_name_gold_box_01,
	id_text_name_gold_box_02,
	id_text_name_gold_box_03,
	id_text_name_gold_box_04,
	id_text_name_gold_box_05,
	id_text_name_gold_box_06,
	id_text_name_gold_box_07,
	id_text_name_gold_box_08,
	id_text_name_gold_box_09,
	id_text_name_gold_box_10,
	id_text_name_monster_kill_01,
	id_text_name_monster_kill_02,
	id_text_name_monster_kill_03,
	id_text_name_monster_kill_04,
	id_text_name_monster_kill_05,
	id_text_name_monster_kill_06,
	id_text_name_monster_kill_07,
	id_text_name_monster_kill_08,
	id_text_name_monster_kill_09,
	id_text_name_monster_kill_10,
	/// <summary>
	/// The narration ids come in blocks whose suffixes begin at 0001, 1001, 2001 and so on up to
	/// 6001. The suffix is only part of the name: id_text_narration_1001 is one more than
	/// id_text_narration_0036, not 1001.
	/// </summary>
	id_text_narration_0001,
	id_text_narration_0002,
	id_text_narration_0003,
	id_text_narration_0004,
	id_text_narration_0005,
	id_text_narration_0006,
	id_text_narration_0007,
	id_text_narration_0008,
	id_text_narration_0009,
	id_text_narration_0010,
	id_text_narration_0011,
	id_text_narration_0012,
	id_text_narration_0013,
	id_text_narration_0014,
	id_text_narration_0015,
	id_text_narration_0016,
	id_text_narration_0017,
	id_text_narration_0018,
	id_text_narration_0019,
	id_text_narration_0020,
	id_text_narration_0021,
	id_text_narration_0022,
	id_text_narration_0023,
	id_text_narration_0024,
	id_text_narration_0025,
	id_text_narration_0026,
	id_text_narration_0027,
	id_text_narration_0028,
	id_text_narration_0029,
	id_text_narration_0030,
	id_text_narration_0031,
	id_text_narration_0032,
	id_text_narration_0033,
	id_text_narration_0034,
	id_text_narration_0035,
	id_text_narration_0036,
	id_text_narration_1001,
	id_text_narration_1002,
	id_text_narration_1003,
	id_text_narration_1004,
	id_text_narration_1005,
	id_text_narration_1006,
	id_text_narration_1007,
	id_text_narration_1008,
	id_text_narration_1009,
	id_text_narration_1010,
	id_text_narration_1011,
	id_text_narration_1012,
	id_text_narration_1013,
	id_text_narration_1014,
	id_text_narration_1015,
	id_text_narration_1016,
	id_text_narration_1017,
	id_text_narration_1018,
	id_text_narration_1019,
	id_text_narration_1020,
	id_text_narration_1021,
	id_text_narration_1022,
	id_text_narration_1023,
	id_text_narration_1024,
	id_text_narration_1025,
	id_text_narration_1026,
	id_text_narration_1027,
	id_text_narration_1028,
	id_text_narration_1029,
	id_text_narration_1030,
	id_text_narration_1031,
	id_text_narration_1032,
	id_text_narration_1033,
	id_text_narration_1034,
	id_text_narration_1035,
	id_text_narration_1036,
	id_text_narration_1037,
	id_text_narration_2001,
	id_text_narration_2002,
	id_text_narration_2003,
	id_text_narration_2004,
	id_text_narration_2005,
	id_text_narration_2006,
	id_text_narration_2007,
	id_text_narration_2008,
	id_text_narration_2009,
	id_text_narration_2010,
	id_text_narration_2011,
	id_text_narration_2012,
	id_text_narration_2013,
	id_text_narration_2014,
	id_text_narration_2015,
	id_text_narration_2016,
	id_text_narration_2017,
	id_text_narration_2018,
	id_text_narration_2019,
	id_text_narration_2020,
	id_text_narration_2021,
	id_text_narration_2022,
	id_text_narration_2023,
	id_text_narration_2024,
	id_text_narration_2025,
	id_text_narration_2026,
	id_text_narration_2027,
	id_text_narration_2028,
	id_text_narration_2029,
	id_text_narration_2030,
	id_text_narration_2031,
	id_text_narration_2032,
	id_text_narration_2033,
	id_text_narration_2034,
	id_text_narration_2035,
	id_text_narration_2036,
	id_text_narration_2037,
	id_text_narration_2038,
	id_text_narration_2039,
	id_text_narration_2040,
	id_text_narration_2041,
	id_text_narration_2042,
	id_text_narration_2043,
	id_text_narration_2044,
	id_text_narration_2045,
	id_text_narration_2046,
	id_text_narration_2047,
	id_text_narration_2048,
	id_text_narration_2049,
	id_text_narration_2050,
	id_text_narration_2051,
	id_text_narration_2052,
	id_text_narration_3001,
	id_text_narration_3002,
	id_text_narration_3003,
	id_text_narration_3004,
	id_text_narration_3005,
	id_text_narration_3006,
	id_text_narration_3007,
	id_text_narration_3008,
	id_text_narration_3009,
	id_text_narration_3010,
	id_text_narration_3011,
	id_text_narration_3012,
	id_text_narration_3013,
	id_text_narration_3014,
	id_text_narration_3015,
	id_text_narration_3016,
	id_text_narration_3017,
	id_text_narration_3018,
	id_text_narration_3019,
	id_text_narration_3020,
	id_text_narration_3021,
	id_text_narration_3022,
	id_text_narration_3023,
	id_text_narration_3024,
	id_text_narration_3025,
	id_text_narration_3026,
	id_text_narration_3027,
	id_text_narration_3028,
	id_text_narration_3029,
	id_text_narration_3030,
	id_text_narration_3031,
	id_text_narration_3032,
	id_text_narration_3033,
	id_text_narration_4001,
	id_text_narration_4002,
	id_text_narration_4003,
	id_text_narration_4004,
	id_text_narration_4005,
	id_text_narration_4006,
	id_text_narration_4007,
	id_text_narration_4008,
	id_text_narration_4009,
	id_text_narration_4010,
	id_text_narration_4011,
	id_text_narration_4012,
	id_text_narration_4013,
	id_text_narration_4014,
	id_text_narration_4015,
	id_text_narration_4016,
	id_text_narration_4017,
	id_text_narration_4018,
	id_text_narration_4019,
	id_text_narration_4020,
	id_text_narration_4021,
	id_text_narration_4022,
	id_text_narration_4023,
	id_text_narration_4024,
	id_text_narration_4025,
	id_text_narration_4026,
	id_text_narration_4027,
	id_text_narration_4028,
	id_text_narration_4029,
	id_text_narration_4030,
	id_text_narration_4031,
	id_text_narration_4032,
	id_text_narration_4033,
	id_text_narration_4034,
	id_text_narration_4035,
	id_text_narration_4036,
	id_text_narration_4037,
	id_text_narration_4038,
	id_text_narration_4039,
	id_text_narration_5001,
	id_text_narration_5002,
	id_text_narration_5003,
	id_text_narration_5004,
	id_text_narration_5005,
	id_text_narration_5006,
	id_text_narration_5007,
	id_text_narration_5008,
	id_text_narration_5009,
	id_text_narration_5010,
	id_text_narration_5011,
	id_text_narration_5012,
	id_text_narration_5013,
	id_text_narration_5014,
	id_text_narration_5015,
	id_text_narration_5016,
	id_text_narration_5017,
	id_text_narration_5018,
	id_text_narration_5019,
	id_text_narration_5020,
	id_text_narration_5021,
	id_text_narration_5022,
	id_text_narration_5023,
	id_text_narration_5024,
	id_text_narration_5025,
	id_text_narration_5026,
	id_text_narration_5027,
	id_text_narration_5028,
	id_text_narration_5029,
	id_text_narration_5030,
	id_text_narration_5031,
	id_text_narration_5032,
	id_text_narration_5033,
	id_text_narration_5034,
	id_text_narration_5035,
	id_text_narration_5036,
	id_text_narration_5037,
	id_text_narration_5038,
	id_text_narration_5039,
	id_text_narration_6001,
	id_text_narration_6002,
	id_text_narration_6003,
	id_text_narration_6004,
	id_text_narration_6005,
	id_text_narration_6006,
	id_text_narration_6007,
	id_text_narration_6008,
	id_text_narration_6009,
	id_text_narration_6010,
	id_text_narration_6011,
	id_text_narration_6012,
	id_text_narration_6013,
	id_text_narration_6014,
	id_text_narration_6015,
	id_text_narration_6016,
	id_text_narration_6017,
	id_text_narration_6018,
	id_text_narration_6019,
	id_text_narration_6020,
	id_text_narration_6021,
	id_text_narration_6022,
	id_text_narration_6023,
	id_text_narration_6024,
	id_text_narration_6025,
	id_text_narration_6026,
	id_text_narration_6027,
	id_text_narration_6028,
	id_text_narration_6029,
	id_text_narration_6030,
	id_text_narration_6031,
	id_text_narration_6032,
	id_text_narration_6033,
	id_text_narration_6034,
	id_text_narration_6035,
	id_text_narration_6036,
	id_text_narration_6037,
	id_text_narration_6038,
	id_text_nickname_input,
	id_text_no_mail,
	id_text_not_enough_spirit,
	id_text_option_connection,
	id_text_option_coupon,
	id_text_option_notice,
	id_text_option_sound,
	id_text_option_vibration,
	id_text_pet_buy_request,
	id_text_pet_desc_1,
	id_text_pet_desc_2,
	id_text_pet_desc_3,
	id_text_pet_desc_4,
	id_text_pet_desc_5,
	id_text_pet_detail_desc,
	id_text_pet_detail_desc_1,
	id_text_pet_detail_desc_2,
	id_text_pet_detail_desc_3,
	id_text_pet_detail_desc_4,
	id_text_pet_detail_desc_5,
	id_text_pet_growth1,
	id_text_pet_growth10,
	id_text_pet_growth11,
	id_text_pet_growth12,
	id_text_pet_growth13,
	id_text_pet_growth2,
	id_text_pet_growth22,
	id_text_pet_growth23,
	id_text_pet_growth24,
	id_text_pet_growth25,
	id_text_pet_growth3,
	id_text_pet_growth4,
	id_text_pet_growth5,
	id_text_pet_growth6,
	id_text_pet_growth7,
	id_text_pet_growth8,
	id_text_pet_growth9,
	id_text_pet_name_1,
	id_text_pet_name_2,
	id_text_pet_name_3,
	id_text_pet_name_4,
	id_text_pet_toast_message,
	id_text_pet_upgrade_button,
	id_text_pet_upgrade_finish,
	id_text_pet_upgrade_required_spirit,	
	id_text_playercharacter_fighter,
	id_text_plus_chance,
	id_text_plus_reward,
	id_text_post_desc,
	id_text_post_desc_gift,
	id_text_post_desc_purchase,
	id_text_post_notice,
	id_text_post_recive,
	id_text_post_recive_all,
	id_text_post_title_gift,
	id_text_post_title_purchase,
	id_text_post_toast_message,
	id_text_prologue_01,
	id_text_purchase,
	id_text_PvP_desc,
	id_text_pvp_enter_error,
	id_text_pvp_enter_start,
	id_text_pvp_game_result,
	id_text_PvP_join_count,
	id_text_pvp_lose,
	id_text_pvp_menu_record,
	id_text_PvP_ranking,
	id_text_PvP_record,
	id_text_PvP_reward_button,
	id_text_PvP_reward_title,
	id_text_PvP_score,
	id_text_PvP_start_button,
	id_text_pvp_win,
	id_text_pvp_win_01,
	id_text_pvp_win_02,
	id_text_pvp_win_03,
	id_text_pvp_win_04,
	id_text_pvp_win_05,
	id_text_pvp_win_06,
	id_text_pvp_win_07,
	id_text_pvp_win_08,
	id_text_pvp_win_09,
	id_text_pvp_win_10,
	id_text_pvp_win_rating,
	id_text_radom_box_active,
	id_text_radom_box_confirm,
	id_text_radom_box_empty,
	id_text_radom_box_get_list,
	id_text_radom_box_OPEN,
	id_text_radom_box_select_popup,
	id_text_radom_box_title,
	id_text_raid_boss1,
	id_text_raid_boss2,
	id_text_raid_boss3,
	id_text_raid_boss4,
	id_text_raid_boss5,
	id_text_raid_boss6,
	id_text_raid_title,
	id_text_randombox_del,
	id_text_randombox_opens,
	id_text_ranking_board,	
	id_text_ready_advertising,
	id_text_result_Acquisition,
	id_text_result_Resurrection,
	id_text_reward_challenge,
	id_text_reward_crown,
	id_text_reward_heart,
	id_text_reward_spirit,
	id_text_rsp_challenge,
	id_text_rsp_count,
	id_text_rsp_currently,
	id_text_rsp_currently_spirit,
	id_text_rsp_defeat,
	id_text_rsp_defeat_by,
	id_text_rsp_draw,
	id_text_rsp_draw_by,
	id_text_rsp_EXIT,
	id_text_rsp_get_spirit,
	id_text_rsp_giveup,
	id_text_rsp_retry,
	id_text_rsp_start,
	id_text_rsp_title,
	id_text_rsp_warning_into,
	id_text_rsp_win,
	id_text_rsp_win_by,
	id_text_shop_crwon,
	id_text_shop_heart,
	id_text_shop_not_enough_crwon,
	id_text_show_advertising,
	id_text_skill_assassin_desc_01,
	id_text_skill_assassin_desc_02,
	id_text_skill_assassin_desc_03,
	id_text_skill_assassin_desc_04,
	id_text_skill_assassin_name_01,
	id_text_skill_assassin_name_02,
	id_text_skill_assassin_name_03,
	id_text_skill_assassin_name_04,
	id_text_skill_fighter_desc_01,
	id_text_skill_fighter_desc_02,
	id_text_skill_fighter_desc_03,
	id_text_skill_fighter_desc_04,
	id_text_skill_fighter_name_01,
	id_text_skill_fighter_name_02,
	id_text_skill_fighter_name_03,
	id_text_skill_fighter_name_04,
	id_text_skill_lv_lock,
	id_text_spirit_get_01,
	id_text_spirit_get_02,
	id_text_spirit_get_03,
	id_text_spirit_get_04,
	id_text_spirit_get_05,
	id_text_spirit_get_06,
	id_text_spirit_get_07,
	id_text_spirit_get_08,
	id_text_spirit_get_09,
	id_text_spirit_get_10,
	id_text_stage_boss,
	id_text_stage_chapter1,
	id_text_stage_chapter2,
	id_text_stage_chapter3,
	id_text_stage_chapter4,
	id_text_stage_chapter5,
	id_text_stage_chapter6,
	id_text_stage_clear_combo,
	id_text_stage_clear_time,
	id_text_stage_clear_title,
	id_text_stage_difficulty1,
	id_text_stage_difficulty2,
	id_text_stage_difficulty3,
	id_text_stage_fail_text,
	id_text_stage_fail_title,
	id_text_stage_lock,
	id_text_stage_select_title,
	id_text_start,
	id_text_start_button,
	id_text_start_item,
	id_text_stat_enchant_count,
	id_text_status,
	id_text_statusenchant,
	id_text_top_lobby_assassin,
	id_text_top_lobby_fighter,
	id_text_upgrade_weapon,
	id_text_use,
	id_text_user_name,
	id_text_warning,
	id_text_weapon_needed_spirit,
	id_text_weapon_needed_spirit_1,
	id_text_weapon_upgrade_count,	
	/// <summary>
	/// Its value rises by one whenever an id is added anywhere above it. A table indexed by
	/// ENUM_TEXT that should also cover NONE needs NONE + 1 slots.
	/// </summary>
	NONE,
#endregion
}






/// <summary>
/// NONE is 0, so an unset field reads NONE. FIGHTER=1, ASSASSIN=2, CRELONE=3 and BLAZ=4, with no
/// COUNT. FIGHTER comes before ASSASSIN here, while SKILL_SLOT and EQUIP_ITEM_TYPE list assassin
/// entries first.
/// </summary>
public enum HERO_TYPE {
	NONE,
	FIGHTER,
	ASSASSIN,
	CRELONE,
	BLAZ,
}

/// <summary>
/// The values run 0 to 5 and are not powers of two, so unlike STATUS_EFFECT_PROPERTY they cannot be
/// ORed into a set. STUN | GROGGY = 1 | 2 = 3, which is NO_WEAPON. COUNT is 6.
/// </summary>
public enum PLAYER_CONDITION { 
	NORMAL,
	STUN,
	GROGGY,   
	NO_WEAPON,
	READY_SKILL,
	POSION,
	COUNT
}

/// <summary>
/// COUNT is 14, after IDLE=0 to DEAD=13. DYING and DEAD are the last two values, 12 and 13, so a
/// test such as state &gt;= DYING matches only them. A state inserted after DEAD and before COUNT
/// would join that range.
/// </summary>
public enum PLAYER_STATE
{
	IDLE,
	RUNNING,
	CHASING,
	HITTING_ATTACK,
	HITTED_ATTEACK,
	AIR_ATTACK,
	USING_SKILL,
	ARMOR_DURING,
	DASH,
	STIGMA,
	SPECIAL_ATTACK,
	ROUND_SKILL,
	DYING,
	DEAD,
	COUNT
}

/// <summary>
/// NONE=0 through EXIT=29, with no COUNT. Unlike PLAYER_STATE, the dying states sit mid-list
/// (DYING=9, HEALING=10, DEAD=11). A range test from DYING would therefore also take in HEALING,
/// READY, the attack and skill states and the rest up to EXIT.
/// </summary>
public enum MONSTER_STATE
{
	NONE,
	IDLE,
	ALERT,
	RUNNING,
	CHASING,
	ATTACK_ON_AIR,
	HITTING_ATTACK,
	HITTED_ATTACK,
	USING_SKILL,
	DYING,
	HEALING,
	DEAD,
	READY,
	MOVE,
	STAND,
	HIT,
	STUN,
	DAMAGED,
	DAMAGED_BACK,
	ATTACK_1,
	ATTACK_2,
	ATTACK_3,
	ATTACK_CHAIN,
	SKILL_1,
	SKILL_2,
	SKILL_3,
	SKILL_4,
	SKILL_5,
	ESCAPE,
	EXIT
}

/// <summary>
/// BASE=0 is the default, and COUNT is 7.
/// </summary>
public enum PROJECTILE_DIRECTION_TYPE
{
	BASE,
	FIRST,
	LAST,
	RANDOM,
	SKILL,
	TARGET,
	CURR,
	COUNT,
}

/// <summary>
/// COUNT is 8. SHOP holds 0, so an unset owner reads SHOP.
/// </summary>
public enum ITEM_OWNER { 
	SHOP,
	REWARD,
	PURCHASE,
	POST,
	INIT,
	BUY,
	EVENT,
	ETC,
	COUNT,
}

/// <summary>
/// NEED_CURRENCY=0 through SUCCEED_ENCHANT=4, and COUNT is 5.
/// </summary>
public enum MSG_MESSAGE_TYPE { 
	NEED_CURRENCY, //구매, 생성, 강화, 훈련
	NEED_LEVEL, //레벨
	NEED_EQIP_ITEM,
	SUCCEED_HERO,
	SUCCEED_ENCHANT,
	COUNT,
}

/// <summary>
/// The first ten members (ASSASSIN_0=0 to PLAYER2=9) share names and values with ACTIVE_SKILL_TYPE
/// and with the first ten of EQUIP_SKILL_TYPE, so a cast through int between them keeps the
/// meaning. NONE is 10, not 0, so default(SKILL_SLOT) is ASSASSIN_0. COUNT is 11 and includes NONE.
/// </summary>
public enum SKILL_SLOT { 
	ASSASSIN_0,
	ASSASSIN_1,
	ASSASSIN_2,
	ASSASSIN_3,
	
	FIGHTER_0,
	FIGHTER_1,
	FIGHTER_2,
	FIGHTER_3,
	
	PLAYER,
	PLAYER2,
	NONE,
	COUNT
}

/// <summary>
/// OWN takes 0, so the six members after it hold 1 (VANADIS) to 6 (NEPTURN). COUNT is 7 and counts
/// OWN as well, so a loop over only those six runs from 1 to COUNT - 1.
/// </summary>
public enum PET_TYPE {
	OWN,//보유중인 펫 타입
	VANADIS,
	JUPITER,
	MERCURY,
	SATURN,
	URUTUS,
	NEPTURN,
	COUNT		
}

/// <summary>
/// BASIC=0 through NINETH=9, then MAX=10 and COUNT=11. MAX is a real member, so COUNT counts it and
/// sits one above it.
/// </summary>
public enum HERO_CASTE { 
	BASIC,
	FIRST,
	SECOND,
	THIRD,
	FORTH,
	FIFTH,
	SIXTY,
	SEVENTH,
	EIGHTH,
	NINETH,
	MAX,
	COUNT,
}

/// <summary>
/// Three blocks of four: assassin skills at 0–3, fighter skills at 4–7, MAGICIET skills at 8–11,
/// and COUNT=12. BUTTON_TUTORIAL_TYPE repeats all twelve names with its own values (ASSASSIN_HONEST
/// 31, FIGHTER_SWORD 35, MAGICIET_BASIC 27). It also orders the MAGICIET four differently, so no
/// single offset converts between the two; go by name.
/// </summary>
public enum SUB_ACTIVE_SKILL {
	ASSASSIN_HONEST,
	ASSASSIN_STING,
	ASSASSIN_RAGE,
	ASSASSIN_CHARM,
	
	FIGHTER_SWORD,
	FIGHTER_HACK,
	FIGHTER_UPPER,
	FIGHTER_SMASH,
	
	MAGICIET_BASIC,
	MAGICIET_DENSITY,
	MAGICIET_METEO,
	MAGICIET_LOAD,
	COUNT,
}

/// <summary>
/// Six members from CRELONE_GETABLE=0 to NOT_NEED_INIT=5, with no COUNT.
/// </summary>
public enum SUB_PASSIVE_SKILL {
	CRELONE_GETABLE,	
	BLAZ_GETABLE,
	BLAZ_ONLY_INIT,
	CRELONE_ONLY_INIT,
	COMMON_ONLY_INIT,
	NOT_NEED_INIT,	
}

/// <summary>
/// ACTIVE is pinned to 0, PASSIVE is 1 and COUNT is 2.
/// </summary>
public enum HERO_ATTACK_TYPE {
	ACTIVE = 0,
	PASSIVE,
	COUNT
}

/// <summary>
/// Blank lines only group the source; numbering runs straight through them, from EQUIP_ITEM=0 to
/// FIGHTER_SMASH=38, with COUNT=39. Inserting a member in an early group shifts every later
/// tutorial value.
/// </summary>
public enum BUTTON_TUTORIAL_TYPE{
	EQUIP_ITEM,
	ADD_SOLT,
	STATUS_ENCHANT,
	
	ENTER_SELL,
	SELL_ITEM,
	ENTER_ENCHANT,
	ENCHANT,	
	HERO_CHANGE_MAGICIAN,
	
	SKILL_UPGRADE,
	SKILL_DRAG_DROP,	
	ARMOR_UPGRADE,
	

	
	SHOP_BUY,	
	ADD_INVENTORY,
	ADD_REINFORCE_SCROLL,
	ADD_REINFORCE_SCROLL_SOLD_OUT,
	GOLD_EQUIP_ITEM_LOCK,
	
	SORT_ITEM,
	WEAPON_ENCHANT,
	ARMOR_ENCHANT,
	STATUS_ENCHANT_PLUS,
	
	EQUIP_SKILL_SLEF,
	EQUIP_SKILL_RESET,
	EQUIP_BORN,
	EQUP_ITEM_CLICK,
	
	SLOT_SELECT,
	ENCHTAN_CHOOSE,
	EQUIP_SKILL_SLEF_SELECT,
	
		
	/// <summary>
	/// MAGICIET_BASIC is 27 here and 8 in SUB_ACTIVE_SKILL, while LOAD is 28 here and 11 there, so
	/// the gap differs member by member. The assassin and fighter groups below each sit 31 above
	/// their SUB_ACTIVE_SKILL values.
	/// </summary>
	MAGICIET_BASIC,
	MAGICIET_LOAD,
	MAGICIET_METEO,
	MAGICIET_DENSITY,
	
	ASSASSIN_HONEST,
	ASSASSIN_STING,
	ASSASSIN_RAGE,
	ASSASSIN_CHARM,
	
	FIGHTER_SWORD,
	FIGHTER_HACK,
	FIGHTER_UPPER,
	FIGHTER_SMASH,
	
	COUNT,
}

/// <summary>
/// Each of the first ten members (ASSASSIN_WEAPON=0 to BLAZ_RING2=9) has a _SOLT twin exactly 10
/// higher, for example BLAZ_RING_SOLT2=19. Each also has an EQUIP_ twin 24 higher, for example
/// EQUIP_BLAZ_RING2=33. PET_THIRD_SOLT=20 and the ADD_ slots 21–23 sit between the blocks, and
/// COUNT is 34. Inserting a member into any block breaks both offsets.
/// </summary>
public enum EQUIP_ITEM_TYPE { 
	ASSASSIN_WEAPON,
	ASSASSIN_ARMOR,
 	ASSASSIN_RING,		

	FIGHTER_WEAPON,
	FIGHTER_ARMOR,
	FIGHTER_RING,
	
	CRELONE_RING,
	BLAZ_RING,
	CRELONE_RING2,
	BLAZ_RING2,
	
	ASSASSIN_WEAPON_SOLT,
	ASSASSIN_ARMOR_SOLT,
 	ASSASSIN_RING_SOLT,		

	FIGHTER_WEAPON_SOLT,
	FIGHTER_ARMOR_SOLT,
	FIGHTER_RING_SOLT,
	
	CRELONE_RING_SOLT,
	BLAZ_RING_SOLT,
	CRELONE_RING_SOLT2,
	BLAZ_RING_SOLT2,
	
	PET_THIRD_SOLT,
	ADD_WEAPON_SLOT,
	ADD_ARMOR_SLOT,
	ADD_RING_SLOT,
	

	EQUIP_ASSASSIN_WEAPON,
	EQUIP_ASSASSIN_ARMOR,
	EQUIP_ASSASSIN_RING,		

	EQUIP_FIGHTER_WEAPON,
	EQUIP_FIGHTER_ARMOR,
	EQUIP_FIGHTER_RING,
	
	EQUIP_CRELONE_RING,
	EQUIP_BLAZ_RING,
	EQUIP_CRELONE_RING2,
	EQUIP_BLAZ_RING2,
	
	COUNT,
}

/// <summary>
/// Each EQUIP_ member is 2 above its plain twin (EQUIP_FIGHTER_EFFECT 3 = FIGHTER_EFFECT 1 + 2),
/// and COUNT is 4.
/// </summary>
public enum EQUIP_FASION_ITEM_TYPE { 
	ASSASSIN_EFFECT,	
	FIGHTER_EFFECT,	
	EQUIP_ASSASSIN_EFFECT,	
	EQUIP_FIGHTER_EFFECT,
	COUNT,
}

/// <summary>
/// Values 0–9 match ACTIVE_SKILL_TYPE. EQUIP_ASSASSIN_0 to EQUIP_FIGHTER_3 are 10–17, each 10 above
/// its plain twin, for example EQUIP_FIGHTER_2 = FIGHTER_2 (6) + 10 = 16. PLAYER and PLAYER2 have
/// no EQUIP_ twin. COUNT is 18.
/// </summary>
public enum EQUIP_SKILL_TYPE { 
	ASSASSIN_0,
	ASSASSIN_1,
	ASSASSIN_2,
	ASSASSIN_3,
	FIGHTER_0,
	FIGHTER_1,
	FIGHTER_2,
	FIGHTER_3,
	PLAYER,
	PLAYER2,
	
	EQUIP_ASSASSIN_0,
	EQUIP_ASSASSIN_1,
	EQUIP_ASSASSIN_2,
	EQUIP_ASSASSIN_3,
	EQUIP_FIGHTER_0,
	EQUIP_FIGHTER_1,
	EQUIP_FIGHTER_2,
	EQUIP_FIGHTER_3,
	COUNT,
}

/// <summary>
/// MELEE=0 and RANGED=1 match REAL_COMBAT_TYPE, but CARVE=2 lands on REAL_COMBAT_TYPE.SPHERE. Only
/// the first two keep their meaning in a cast between the enums.
/// </summary>
public enum COMBAT_TYPE {
	MELEE,
	RANGED,
	CARVE,
	COUNT
}

/// <summary>
/// COUNT is 6. PORJECTILE is the fifth member, value 4.
/// </summary>
public enum REAL_COMBAT_TYPE {
	MELEE,
	RANGED,
	SPHERE,
	BOX,
	PORJECTILE,		// 발사체...
	RAZER,
	COUNT
}

/// <summary>
/// PLAYER=0 through BOSS=3, and COUNT is 4.
/// </summary>
public enum COMBAT_PERFORMER {
	PLAYER,
	MONSTERE,	
	PROJECTILE,	// 발사체...
	BOSS,
	COUNT
}

/// <summary>
/// The values 0, 1 and 2 are the button numbers Unity's Input.GetMouseButton takes, so
/// (int)MOUSE_BUTTON.RIGHT can be passed to it directly.
/// </summary>
public enum MOUSE_BUTTON {
	LEFT = 0,
	RIGHT,
	MIDDLE,
	COUNT
}

/// <summary>
/// COUNT is 3 and includes NONE, so it covers the two sort choices plus the empty one.
/// </summary>
public enum SORT_TYPE {
	NONE, BUTTON, LEVEL, COUNT
}

/// <summary>
/// GIFT=0, PURCHASE=1, NOTICE=2 and COUNT=3.
/// </summary>
public enum POST_TYPE {
	GIFT,
	PURCHASE,
	NOTICE,
	COUNT,
	
}


/// <summary>
/// COUPON1 holds 0, so each coupon's value is its number minus one (COUPON12 = 11), and COUNT is
/// 12.
/// </summary>
public enum COUPON_TYPE { 
	COUPON1,
	COUPON2,
	COUPON3,
	COUPON4,
	COUPON5,
	COUPON6,
	COUPON7,
	COUPON8,
	COUPON9,
	COUPON10,
	COUPON11,
	COUPON12,
	COUNT
}

/// <summary>
/// COUNT is 4. CONTEXT_BATTLE_STATE repeats MIDDLE_BOSS and GIRL_MONSTER, but its leading NONE
/// shifts them by one: MIDDLE_BOSS is 1 here and 2 there.
/// </summary>
public enum STAGE_MODE{ 
	MAIN_NORMAL, 
	MIDDLE_BOSS,
	GIRL_MONSTER,
	GET_GOLD_GAME,	
	COUNT,
}

/// <summary>
/// Nine stats, ATTACK=0 to AVOID=8, then COUNT=9. STAT_TYPE lists similar stats in a different
/// order with HP first, so ENUM_STATUS_ENCHANT.ATTACK (0) cast to STAT_TYPE gives HP.
/// </summary>
public enum ENUM_STATUS_ENCHANT {ATTACK,DEFENCE,HP,CRI_PROB,CRI_RATIO,CRI_DEF_RATIO,MOVE_SPEED,ACCURACY,AVOID,COUNT}

/// <summary>
/// ACT_NONE is -1, so default(ANIMATION_ACT_SLOT) is ACTSLOT_0, not ACT_NONE. Using ACT_NONE as an
/// array index would throw IndexOutOfRangeException.
/// </summary>
public enum ANIMATION_ACT_SLOT {
	ACT_NONE = -1,
	ACTSLOT_0 = 0,
	ACTSLOT_1 = 1,
	ACTSLOT_2 = 2,
}

/// <summary>
/// ACT_STOP_POINT=0 through ACT_MOVE_START=16, and COUNT is 17. New events appended before COUNT
/// keep the existing values.
/// </summary>
public enum ANIMATION_EVENT {
	ACT_STOP_POINT,
	ACT_START_POINT,
	ACT_START_ATTACK,
	ACT_SHOW_VFX,
	ACT_IGNORE_INPUT,
	ACT_OFF_COLLIDER,
	ACT_BLINK_START,
	ACT_BLINK_END,
	ACT_MOVE_POINT,
	ACT_SLEEP_POINT,
	ACT_WAKEUP_POINT,
	ACT_STOP_LASTPOINT,
	ACT_START_ROTATE,
	ACT_END_ROTATE,
	ACT_TELEPORT_START_POS, 
	ACT_END_ATTACK,
	ACT_MOVE_START,
	COUNT,
}


/// <summary>
/// NULL is an ordinary member holding 0, not the null reference, and it is the default value. COUNT
/// is 12.
/// </summary>
public enum ANIM_V_FILE_TYPE {
	NULL,
	STATE_XML,
	RUNTIME_XML,
	BOSS_XML,
	PASSIVE_GROUND_XML,
	CONDITION_DATA_XML,
	SUB_ACTIVE_SKILL,
	STATE_V_FILE,
	STATE_BONE,
	CAMERA_MOVE,
	STATE_CAMERA,
	DUNGEON_ANIMATION_SETTING,
	COUNT,
}

/// <summary>
/// Three members, UPDATE=0 to DOWN=2, with no COUNT.
/// </summary>
public enum ClickCheck {
	UPDATE,
	UP,
	DOWN
}


/// <summary>
/// ACHIEVEMENT=0 through REWARD=5, and COUNT is 6.
/// </summary>
public enum EVENT_TYPE {
	ACHIEVEMENT,
	ATTENDANCE,
	DAILYMISSION,
	RANDOM_BOX,
	WORLD_BOSS,
	REWARD,
	COUNT
}

/// <summary>
/// COUNT is 6. FREE_SPIRIT holds 0, so it is the default.
/// </summary>
public enum MAILBOX_EVENT_TYPE { 
	FREE_SPIRIT,
	CROWN,
	HEART,
	SELL,
	LEVEL_UP,
	ACHIEVEMENT,
	COUNT
}

/// <summary>
/// EVENT_ANNOUNCE=0, MAINTENANCE=1 and COUNT=2.
/// </summary>
public enum MAILBOX_SYSTEM_TYPE { 
	EVENT_ANNOUNCE,
	MAINTENANCE,
	COUNT
}

/// <summary>
/// ALIVE holds 0, so an unset field reads ALIVE. COUNT is 3.
/// </summary>
public enum LIFE_STATE { 
	ALIVE,
	WANT_DEATH,
	DIE,	
	COUNT,
}


/// <summary>
/// There are 27 members, so COUNT is 27. ACHIEVEMENT_BLAZ_TYPE repeats many of these names in
/// another order, so a value cannot be cast across. Some near-matching names are spelled
/// differently (BIRDA here, BIRD_A there; DEEP_SEA_SCAREY here, BEEP_SEA_SCAREY there), so
/// Enum.Parse by name also fails for those.
/// </summary>
public enum ACHIEVEMENT_CRELONE_TYPE { 
	KIWOO,
	CHANG_WON,
	JANG_SIK,
	KILL_CARPET,
	ATHUR,
	SIDA,
	COOLOR,
	KILL_ORK,
	YUSIN,
	GAP_SOO,
	HYOMUN_S_ATTACK,
	EZEL,
	DELIN,
	ANLA,
	GIR_SOO,
	KIWOO_B_B,
	CHANG_WON_B_B,
	JANG_SIK_B_B,
	SANDMAN,
	CYUPYD,
	BIRDA,
	DEEP_SEA_SCAREY,
	BURGAP,
	EZEL_B_B,
	JIN_HEE,
	SUKMAN,
	GIR_SOO_B_B,
	COUNT,
}

/// <summary>
/// Blank lines only group the list; the values run on through them. The groups start at 0, 12, 22,
/// 27, 34, 42, 45, 52, 62, 72, 82, 92 and 101, and COUNT is 110. Group sizes vary, so a group's
/// first value cannot be worked out as a multiple of ten.
/// </summary>
public enum ACHIEVEMENT_BLAZ_TYPE { 
	CHANG_WON,
	KIWOO,
	YUSIN,
	JANG_SIK,
	ANLA,
	EZEL,
	COOLOR,
	ATHUR,
	KILL_ORK,
	GAP_SOO,
	CHANG_WON_B_B,
	KIWOO_B_B,
	
	EZEL_B_B,
	JANG_SIK_B_B,
	SANDMAN,
	CYUPYD,
	SIDA,
	HYOMUN_S_ATTACK,
	BIRD_A,
	BEEP_SEA_SCAREY,
	BURGAP,
	KILL_CARPET,
	
	JIN_HEE,
	GIR_SOO,
	GIR_SOO_B_B,
	SUKMAN,
	DELIN,
	
	HYO_MUN,
	HEAD_PIRATE,
	BILE,
	SCAREY,
	JANG_SIK1,
	JIN_HEE_B_B,
	KAGE,
	
	KILL_CARPET_1,
	CCHE_KWANG,
	KIK_A,
	HEAD_NINJA,
	SILLD_A,
	BUTTK,
	YURI,
	BULK_A,
	
	BUTTK_BUTTK,
	HYO_MUN_BUTTK,
	SILLD_A_BUTTK,
	
	MASUL_DOSA,
	GANU,
	JANG_SIK2,
	BAEN_G,
	BULK_MEN,
	GWEN_E,
	YEONGHYEOL_SA,
	
	SANDMAN_BUTTK,
	KIK_A_BUTTK,
	CCHE_KWANG_BUTTK,
	HEAD_NINJA_BUTTK,
	USU,
	JANG_SIK3,
	CHIK_CHAK,
	ARG_MA_LING,
	SARK,
	DUDE,
	
	GEEP_SEA_BUTTK,
	JANG_SIK_BUTTK,
	DEARIN,
	BULK_MEN_BUTTK,
	BILE_BUTTK,
	SCAREY_Y,
	SA_KEL,
	ESTESE,
	BEOM,
	FAT_MOME,
	
	OEH_TORI,
	JANG_SIK_DAY1,
	JANG_SIK_DAY2,
	SOHDOJAG,
	BRIEN,
	FARO,
	MI_HWA,
	BULGAP,
	JINHEE,
	JANHU,
	
	OEH_TORI_DAY,
	JANG_SIK_DAY3,
	CHUKPUM,
	JANURL_HAMMER,
	ARIKKAS,
	BLUECER,
	YAARAS,
	REEBUSIK,
	EIIR,
	BURS,
	
	PU_RARAK_DAY,
	JANG_SIK_DAY4,
	ANKMET,
	THULDARTA,
	CIEMA,
	EHRKAM,
	RARZURT,
	UTARIK,
	IKSAN,
	
	PU_RARAK_YAHO_DAY,
	JANG_SIK_DAY5,
	PERUMBERA,
	BELIKADO,
	GEARA,
	ALLERDA,
	METHRA,
	ALRTATATA,
	REALDA,	
	
	COUNT,
}

/// <summary>
/// START holds 0 and is the default. REVIVE is 6 and COUNT is 7.
/// </summary>
public enum GAME_STATE { 
	START,
	CLEAR,
	FAIL,
	STOP,
	BOSS_ENTER, 
	INTRO, 
	REVIVE,  
	COUNT,
}

/// <summary>
/// NONE is 0, and COUNT is 4 including NONE.
/// </summary>
public enum MONSTER_TYPE { 
	NONE,
	NORMAL,
	BOSS,
	MIDDLE_BOSS,
	COUNT
}

/// <summary>
/// Starts at 1, so FIRST to SIXTH hold 1 to 6, matching the ordinals in their names.
/// default(GAME_SCENE) is 0, which no member names, and there is no COUNT. A zero-based index needs
/// value - 1.
/// </summary>
public enum GAME_SCENE {
	FIRST = 1,
	SECOND, 
	THIRD,
	FOURTH,
	FIFTH,
	SIXTH,
	
}

/// <summary>
/// Same names and values as the first ten members of SKILL_SLOT and EQUIP_SKILL_TYPE. COUNT is 10.
/// </summary>
public enum ACTIVE_SKILL_TYPE { 
	ASSASSIN_0,
	ASSASSIN_1,
	ASSASSIN_2,
	ASSASSIN_3,
	FIGHTER_0,
	FIGHTER_1,
	FIGHTER_2,
	FIGHTER_3,
	PLAYER,
	PLAYER2,
	COUNT
}


/// <summary>
/// Members hold their declaration positions, so PASSIVE2_1 is 3 and PET_THIRD is 6. COUNT is 7.
/// </summary>
public enum PASSIVE_SKILL_TYPE { 
	PASSIVE1_1,
	PASSIVE1_2,
	PASSIVE1_3,
	PASSIVE2_1,
	PASSIVE2_2,
	PASSIVE2_3,
	PET_THIRD,
	COUNT
}

/// <summary>
/// Values 0–7 match ACTIVE_SKILL_TYPE, but value 8 is PET_THIRD here and PLAYER there, so a cast of
/// UI_SKILL_SLOT.PET_THIRD gives ACTIVE_SKILL_TYPE.PLAYER. PASSIVE_SKILL_TYPE has its own PET_THIRD
/// at 6. COUNT is 9.
/// </summary>
public enum UI_SKILL_SLOT { 
	ASSASSIN_0,
	ASSASSIN_1,
	ASSASSIN_2,
	ASSASSIN_3,
	FIGHTER_0,
	FIGHTER_1,
	FIGHTER_2,
	FIGHTER_3,	
	PET_THIRD,
	COUNT,
}

/// <summary>
/// EMPTY holds 0 and is the default. There are six members and no COUNT.
/// </summary>
public enum UI_STAGE_SCROLL_CELL_TYPE { 
	EMPTY,
	STAGE_NUMBER,
	BOSS_STAGE1_BOSS,
	BOSS_STAGE1_REWARD_GOLD,	
	GET_GOLD_FREE_REWARD,	
	GET_GOLD_BUY_REWARD,
}

/// <summary>
/// COUNT is 12, after MECANIC_TURTLE=0 to MINE_DROMON=11. The numbers in the trailing comments are
/// not the enum values, which run from 0 in declaration order.
/// </summary>
public enum BOSS_MONSTER { 
	MECANIC_TURTLE,		//1532148
	ENJYU,				//1565445
	ELF_EGG,			//1451181
	EATER_HEAD,			//1523000
	CRAP,
	MERCURY,
	VANADIS,
	SATURN,
	JUPITER,
	URUTUS,
	NEPTURN,
	MINE_DROMON,
	COUNT
}

/// <summary>
/// ON is 0 and OFF is 1, the reverse of a bool converted to int. default(SV_UPDATE_ON_OFF) is ON,
/// and Convert.ToInt32(true) = 1 cast to this enum gives OFF.
/// </summary>
public enum SV_UPDATE_ON_OFF { 
	ON,
	OFF,
	COUNT
}

/// <summary>
/// BOTH is 3, which equals ASSASSIN | FIGHTER (1 | 2). The enum has no [Flags], and ToString of 3
/// gives "BOTH". COUNT is 4.
/// </summary>
public enum VFX_SCENE_EQUIP { 
	NON,
	ASSASSIN,
	FIGHTER,
	BOTH,
	COUNT,
}

/// <summary>
/// NON holds 0 and is the default. COUNT is 3.
/// </summary>
public enum VFX_SCENE_EFFECT { 
	NON,
	NORMAL,
	BLOODY,
	COUNT,
}


/// <summary>
/// Six members, DAMAGE_POINT=0 to CONTINUE_ATTACK_TIME_MIN=5, with no COUNT.
/// </summary>
public enum MONSTER_EVENT {
	DAMAGE_POINT,
	EXE_ATTACK_POINT,
	RESET_CONTROLLER,
	ATTACK_TIME_MIN,
	EXE_CONTINUE_ATTACK_POINT,
	CONTINUE_ATTACK_TIME_MIN,
}

/// <summary>
/// WAIT=0 through COMPLETE=6, then COUNT=7. The three battle members are consecutive (1, 2, 3), so
/// battle n is FIRST_BATTLE + (n - 1).
/// </summary>
public enum BOSS_STAGE_STATE { 
	WAIT,
	FIRST_BATTLE,
	SECOND_BATTLE,
	THIRD_BATTLE,
	CLEAR,
	REWARD_READ_CHECK,
	COMPLETE,
	COUNT
}

/// <summary>
/// The four ONLY_ members take 0–3, COMBINE is 4 and COUNT is 5.
/// </summary>
public enum BATTLE_STATE { 
	ONLY_FIRE,
	ONLY_WIND,
	ONLY_SOIL,
	ONLY_WATER,
	COMBINE,
	COUNT
}

/// <summary>
/// NONE holds 0, so an unset context reads NONE. PVP is 9, EVENT_RANDOM_BOX is 10 and COUNT is 11.
/// </summary>
public enum CONTEXT_BATTLE_STATE { 
	NONE,
	NORMAL,
	MIDDLE_BOSS,
	GIRL_MONSTER,
	GAWIBAWIBO,
	RSP,
	TIMER,
	INFINITY,
	WORLED_BOSS,
	PVP,
	EVENT_RANDOM_BOX,
	COUNT
}

/// <summary>
/// NORMAL=0, BOSS_STAGE=1 and COUNT=2.
/// </summary>
public enum STORY_CONVERSATION_TYPE { 
	NORMAL,
	BOSS_STAGE,
	COUNT
}

/// <summary>
/// ANDROID=0, IPHONE=1 and COUNT=2.
/// </summary>
public enum FIREBASE_SETTING_TYPE { 
	ANDROID,
	IPHONE,
	COUNT
}

/// <summary>
/// WEAPON is 0 and ARMOR is 1 here, while ATTDEF_TYPE puts NONE first and so holds WEAPON=1 and
/// ARMOR=2. A cast between the two is off by one.
/// </summary>
public enum CHARACTER_UPRADE_TYPE { 
	WEAPON,
	ARMOR,
	COUNT
}

/// <summary>
/// CMD_1 holds 0, so CMD_n is n - 1, and COUNT is 8.
/// </summary>
public enum CMD_PLAYER_NARRATION
{	
	CMD_1,
	CMD_2,
	CMD_3,
	CMD_4,
	CMD_5,
	CMD_6,
	CMD_7,
	CMD_8,
	COUNT
}

/// <summary>
/// CMD_1 holds 0 and COUNT is 4. These share names with CMD_PLAYER_NARRATION, but the two are
/// separate types.
/// </summary>
public enum CMD_MONSTER_NARRATION
{	
	CMD_1,
	CMD_2,
	CMD_3,
	CMD_4,	
	COUNT
}

/// <summary>
/// READY=0 through GAME_END=3, and COUNT is 4.
/// </summary>
public enum PVP_STATE{
	READY,
	BATTLE,
	CHALAGE,
	GAME_END,
	COUNT
}

/// <summary>
/// STAGE1_MAP=0, DEAD_FX=1 and COUNT=2. It is a separate type from BUILLET_POOL_TYPE, so values of
/// the two do not mix.
/// </summary>
public enum POOL_OBJECT_TYPE { 
	STAGE1_MAP,
	DEAD_FX,
	
	COUNT
}


/// <summary>
/// Three effects, 0–2, and COUNT is 3.
/// </summary>
public enum EFFECT_ANIM_TYPE { 
	SCREEN_EAR_FLAMES,
	SCREEN_FISIE_STRIKE,
	MINE_DROMON_VACUUM,
	COUNT,
}


/// <summary>
/// COUNT is 5. Apart from WORLD_BOSS, ToString of each member yields the same text as the matching
/// GAME_TYPE.MODE string.
/// </summary>
public enum MAP_MODE { 
	NORMAL,
	WORLD_BOSS,
	EVENT_GAWIBAWIBO,
	EVENT_RSP,
	INFINITY,
	COUNT    
}

/// <summary>
/// Member names are Pascal case (Heart, Spirit), unlike most enums here. ToString and
/// case-sensitive Enum.Parse follow that case. COUNT is 2.
/// </summary>
public enum GOODS_TYPE { 
	Heart,
	Spirit,
	COUNT    
}

/// <summary>
/// MAIN_INITHERO=0 through SERVER=4, and COUNT is 5.
/// </summary>
public enum GUIDE_TYPE { 
	MAIN_INITHERO, 	
	MATERIAL,
	UPGRADE,	
	CURR_STAGE,	
	SERVER,		
	COUNT    
}


/// <summary>
/// PVP=0, INFINITY=1 and COUNT=2.
/// </summary>
public enum RANKING_SCORE_TYPE
{	
	PVP,
	INFINITY,
	COUNT
}


/// <summary>
/// MOVE=0 through DASH_ATTACK=6, and COUNT is 7.
/// </summary>
public enum ACTION_KEY_TYPE { 
	MOVE,
	JUMP,
	DASH,
	NORMAL_ATTACK,
	SPECIAL_ATTACK,
	JUMP_ATTACK,
	DASH_ATTACK,
	COUNT
}

/// <summary>
/// The digit in each name equals the value (ACTIVE2 = 2), and COUNT is 4.
/// </summary>
public enum SKILL_REGISTERED { 
	ACTIVE0,
	ACTIVE1,
	ACTIVE2,
	ACTIVE3,
	COUNT
}

/// <summary>
/// ACTIVE takes 0, so PASSIVE0 is 1 and each PASSIVEn is n + 1. BORN is 8 and COUNT is 9.
/// </summary>
public enum SKILL_TYPE { 
	ACTIVE, 
	PASSIVE0,
	PASSIVE1,
	PASSIVE2,
	ARMOR, 
	STIGMA,
	PET_PASSIVE,
	MEGIC,	
	BORN,
	COUNT
}

/// <summary>
/// NONE=0 puts each PACKAGEn at value n (PACKAGE12 = 12). The fourteen members CRISTAL to BALICK_Z
/// are 25–38, each exactly 25 above the same name in SHOP_PRODUCT_TYPE (CRISTAL 25 vs 0, BALICK_Z
/// 38 vs 13). Inserting anything above CRISTAL breaks that offset. COUNT is 58.
/// </summary>
public enum SHOP_SERIAL { 
	NONE,
	PACKAGE1,
	PACKAGE2,
	PACKAGE3,
	PACKAGE4,
	PACKAGE5,
	PACKAGE6,
	PACKAGE7,
	PACKAGE8,
	PACKAGE9,
	PACKAGE10,
	PACKAGE11,
	PACKAGE12,
	STARTER_PACKAGE1,
	STARTER_PACKAGE2,
	STARTER_PACKAGE3,
	CHARGE1,
	CHARGE2,
	CHARGE3,
	CHARGE4,
	CHARGE5,
	TICKET1,
	TICKET2,
	GEM_OWN,
	HEART_OWN,
	CRISTAL,
	CELLESTITE,
	LUCORITE,
	RUBELITE,
	OPPIT,
	FROLIC,
	BALICK,
	CRISTAL_Z,
	CELLESTITE_Z,
	LUCORITE_Z,
	RUBELITE_Z,
	OPPIT_Z,
	FROLIC_Z,
	BALICK_Z,
	CRELONE_GRINDER,
	CRELONE_REFINE_KIT,
	CRELONE_SOUL_AMPLIFICATION,
	CRELONE_STIGMA,
	BLAZ_GRINDER,
	BLAZ_REFINE_KIT,
	BLAZ_SOUL_AMPLIFICATION,
	BLAZ_STIGMA,
	AUTO_STAMINA,
	
	DAILY_PACKAGE1,
	DAILY_PACKAGE2,
	DAILY_PACKAGE3,
		
	C_DAILY_PACKAGE1,
	C_DAILY_PACKAGE2,
	C_DAILY_PACKAGE3,
	
	B_DAILY_PACKAGE1,
	B_DAILY_PACKAGE2,
	B_DAILY_PACKAGE3,
	
	PVP_STAMINA,
	
	
	COUNT,
}

/// <summary>
/// Each _Z member is 7 above its plain twin (CRISTAL 0, CRISTAL_Z 7; BALICK 6, BALICK_Z 13). COUNT
/// is 14.
/// </summary>
public enum SHOP_PRODUCT_TYPE{ 
	CRISTAL,
	CELLESTITE,
	LUCORITE,
	RUBELITE,
	OPPIT,
	FROLIC,
	BALICK,
	CRISTAL_Z,
	CELLESTITE_Z,
	LUCORITE_Z,
	RUBELITE_Z,
	OPPIT_Z,
	FROLIC_Z,
	BALICK_Z,
	COUNT	
}

/// <summary>
/// NORMAL1=0 through GOODS=7, and COUNT is 8.
/// </summary>
public enum SHOP_VIEW_TYPE{ 
	NORMAL1,
	NORMAL2,
	NORMAL3,
	CABINET,
	MORE,
	PROGRESS,
	GACHA,
	GOODS,
	COUNT	
}

/// <summary>
/// Starts at 1, so EQUIP_ACTIVE_n holds n + 1, and COUNT is 4 although there are only three
/// members. A loop from 0 up to COUNT would visit 0, which no member names.
/// </summary>
public enum INGREDIENT_TYPE {
	EQUIP_ACTIVE_0 = 1,
	EQUIP_ACTIVE_1 = 2,
	EQUIP_ACTIVE_2 = 3,
	COUNT
}

/// <summary>
/// Every member is pinned, so moving lines cannot change a value, and COUNT follows as 32. The
/// layout differs from EQUIP_ITEM_TYPE: EQUIP_ASSASSIN_WEAPON is 0 here and 24 there. The assassin
/// and fighter blocks also list their EQUIP_ entries first, while the ring blocks list them after,
/// so the two enums convert only by name, and only where the names match.
/// </summary>
public enum INVENTROY_ITEM_TYPE {
	EQUIP_ASSASSIN_WEAPON = 0,
	EQUIP_ASSASSIN_ARMOR = 1,
	EQUIP_ASSASSIN_RING = 2,
	ASSASSIN_WEAPON = 3,
	ASSASSIN_ARMOR = 4,
	ASSASSIN_RING = 5,
	
	EQUIP_FIGHTER_WEAPON = 6,
	EQUIP_FIGHTER_ARMOR = 7,
	EQUIP_FIGHTER_RING = 8,
	FIGHTER_WEAPON = 9,
	FIGHTER_ARMOR = 10,
	FIGHTER_RING = 11,
	
	CRELONE_RING = 12,
	CRELONE_RING2 = 13,
	EQUIP_CRELONE_RING = 14,
	EQUIP_CRELONE_RING2 = 15,
	
	BLAZ_RING = 16,
	BLAZ_RING2 = 17,
	EQUIP_BLAZ_RING = 18,
	EQUIP_BLAZ_RING2 = 19,
	
	ADD_WEAPON_SLOT = 20,
	ADD_ARMOR_SLOT = 21,
	ADD_RING_SLOT = 22,
	
	CRELONE_RING_SLOT = 23,
	CRELONE_RING_SLOT2 = 24,
	EQUIP_CRELONE_RING_SLOT = 25,
	EQUIP_CRELONE_RING_SLOT2 = 26,
	
	BLAZ_RING_SLOT = 27,
	BLAZ_RING_SLOT2 = 28,
	EQUIP_BLAZ_RING_SLOT = 29,
	EQUIP_BLAZ_RING_SLOT2 = 30,
	
	PET_THIRD_SLOT = 31,
	COUNT
}

/// <summary>
/// Each of the ten item slots 0–9 has a _SLOT entry 11 higher (ASSASSIN_WEAPON 0 →
/// ASSASSIN_WEAPON_SLOT 11, BLAZ_RING2 9 → BLAZ_RING_SLOT2 20), with PET_THIRD_SLOT=10 between the
/// halves. COUNT is 21. The matching gap is 11 here but 10 in EQUIP_ITEM_TYPE.
/// </summary>
public enum INVENTROY_ITEM_SLOT {
	ASSASSIN_WEAPON = 0,
	ASSASSIN_ARMOR = 1,
	ASSASSIN_RING = 2,
	FIGHTER_WEAPON = 3,
	FIGHTER_ARMOR = 4,
	FIGHTER_RING = 5,
	
	CRELONE_RING1 = 6,
	CRELONE_RING2 = 7,
	
	BLAZ_RING1 = 8,
	BLAZ_RING2 = 9,
	
	PET_THIRD_SLOT = 10,
	
	ASSASSIN_WEAPON_SLOT = 11,
	ASSASSIN_ARMOR_SLOT = 12,
	ASSASSIN_RING_SLOT = 13,
	FIGHTER_WEAPON_SLOT = 14,
	FIGHTER_ARMOR_SLOT = 15,
	FIGHTER_RING_SLOT = 16,
	
	CRELONE_RING_SLOT1 = 17,
	CRELONE_RING_SLOT2 = 18,
	
	BLAZ_RING_SLOT1 = 19,
	BLAZ_RING_SLOT2 = 20,
	
	COUNT
}

/// <summary>
/// NONE holds 0, so WEAPON is 1 and ARMOR is 2, one above the same names in CHARACTER_UPRADE_TYPE.
/// </summary>
public enum ATTDEF_TYPE { NONE, WEAPON, ARMOR }

/// <summary>
/// ME holds 0 and is the default.
/// </summary>
public enum AUTO_HERO { ME, YOU }

/// <summary>
/// IDLE holds 0, so an unset value reads IDLE.
/// </summary>
public enum AUTO_TYPE { IDLE, MOVE, ATTACK, SKILL }

public enum BONE_TYPE { NONE, HEAD, PELVIS }

public enum CAMERA_EFFECT { NONE, ZOOM, SIZE }

public enum COMBO_STATE { TIME_GAUGE_UP, COMBO_MINUS_TIME }

/// <summary>
/// CREATURE_TYPE and OBJECT_TYPE have the same members at the same values, HERO=0 and MONSTER=1, so
/// a cast between them keeps the meaning.
/// </summary>
public enum CREATURE_TYPE { HERO, MONSTER }

public enum OBJECT_TYPE { HERO, MONSTER }

public enum DIALOGUE_TYPE { OK, YES_NO, YES }

/// <summary>
/// CENTER=0, LEFT=1 and RIGHT=2, so the values are not signed directions and cannot serve as a
/// -1/+1 multiplier.
/// </summary>
public enum DIR { CENTER, LEFT, RIGHT }

public enum EQUIP_PART_TYPE { HAIR, UP, DOWN }

/// <summary>
/// STAGE holds 0 and is the default.
/// </summary>
public enum GAME_MODE { STAGE, INFINITE, BOSS_RAID, PVP, P2P }

public enum GAME_SECTION { LOBBY, INGAME }

/// <summary>
/// Member names are lower case. ToString returns them exactly, for example "hp".
/// </summary>
public enum HeadUI_Type { nickname, hp, damage, status }

/// <summary>
/// Lines up with HERO_ANIMATION_TYPE at every value except 0 (NONE here, IDLE there) and 12
/// (DAMAGED_BACK here, HIT_LOOP there). For example, SKILL_3 is 8 in both, and DIE is 14 in both.
/// </summary>
public enum HERO_STATE {
	NONE,
	MOVE,
	ATTACK_1, ATTACK_2, ATTACK_3, ATTACK_4,
	SKILL_1, SKILL_2, SKILL_3, SKILL_4, SKILL_5,
	HIT,
	DAMAGED_BACK,
	STUN,
	DIE,
	VICTORY,
	COMBO_SUCCESS,
}

public enum HERO_ANIMATION_TYPE {
	IDLE,
	MOVE,
	ATTACK_1, ATTACK_2, ATTACK_3, ATTACK_4,
	SKILL_1, SKILL_2, SKILL_3, SKILL_4, SKILL_5,
	HIT,
	HIT_LOOP,
	STUN,
	DIE,
	VICTORY,
	COMBO_SUCCESS,
}

public enum HERO_AUTO_STATE { NONE, IDLE, MOVE_TO_TARGET, ATTACK, HIT, DIE }

/// <summary>
/// SLEEP is declared as INACTIVE, so both hold 2 and no comparison can tell them apart. A switch
/// cannot carry case labels for both, since they are the same constant.
/// </summary>
public enum INSTANCE_STATUS { INSTANTIATE, ACTIVE, INACTIVE, SLEEP = INACTIVE }

public enum ITEM_INGAME_BTN_TYPE { NONE, USE, BUY, CANCEL }

/// <summary>
/// NONE holds 0. There is no COUNT; DAILY_PACKAGE_1 is the last value, 18.
/// </summary>
public enum ITEM_TYPE {
	NONE,
	SPIRIT,
	CROWN,
	HEART,
	CONSUME_SPIRIT,
	CONSUME_EXP,
	CONSUME_GRINDER,
	CONSUME_REFINE_KIT,
	ELEMENTAL_FIRE,
	ELEMENTAL_WATER,
	ELEMENTAL_WIND,
	ELEMENTAL_EARTH,
	NOT_ELEMENTAL,
	PET_1,
	PET_2,
	PET_3,
	PET_4,
	PACKAGE,
	DAILY_PACKAGE_1,
}

/// <summary>
/// READY holds 0, so an unset status reads READY.
/// </summary>
public enum LOADING_STATUS { READY, LOAINDG, COMPLETE }

/// <summary>
/// NONE holds 0, and PVP_WIN is the last value, 10.
/// </summary>
public enum MISSION_TYPE {
	NONE,
	GAME_PLAYED,
	MONSTER_KILL,
	MIDDLE_BOSS_MONSTER_KILL,
	SPIRIT_GET,
	ELEMENTAL_GET,
	CONSUME_ITEM_USE,
	HEART_USE,
	GOLD_BOX_OPEN,
	GAWI_BAWI_BO_PLAY,
	PVP_WIN,
}

/// <summary>
/// The two idle members push the attacks up by one compared with HERO_ANIMATION_TYPE (ATTACK_1 is 3
/// here, 2 there). SKILL_1 to SKILL_5 are 6–10 and HIT is 11 in both, but STUN is 12 here and 13
/// there.
/// </summary>
public enum MONSTER_ANIMATION_TYPE {
	IDLE_1, IDLE_2,
	WALK,
	ATTACK_1, ATTACK_2, ATTACK_3,
	SKILL_1, SKILL_2, SKILL_3, SKILL_4, SKILL_5,
	HIT,
	STUN,
	DEAD,
}

/// <summary>
/// NONE holds 0 and is the default.
/// </summary>
public enum MONSTER_SCRIPT_TYPE { NONE, MONSTER_NORMAL, MONSTER_BOSS, MONSTER_ETC }

public enum PROJECTILE_TYPE { }

public enum SERVER_TYPE { SERVER_AMAZON, SERVER_TEST_1, SERVER_TEST_2 }

public enum SKILL_ACTION_TYPE { SELF, PROJECTILE }

/// <summary>
/// NONE takes 0, so SKILL_n equals n. This differs from HERO_STATE, where SKILL_1 is 6.
/// </summary>
public enum SKILL_BTN_TYPE { NONE, SKILL_1, SKILL_2, SKILL_3, SKILL_4, SKILL_5 }

/// <summary>
/// Member names are lower case with underscores, and ToString returns them exactly.
/// </summary>
public enum SlotBoxKind { bronze_box, silver_box, gold_box }

/// <summary>
/// Twelve members, HP=0 to SPIRIT_RATE=11, with no COUNT. The order differs from
/// ENUM_STATUS_ENCHANT, which starts with ATTACK.
/// </summary>
public enum STAT_TYPE {
	HP,
	ATTACK,
	DEFENCE,
	ACCURACY,
	AVOID,
	CRITICAL_PROBABILITY,
	CRITICAL_RATIO,
	CRITICAL_DEFENCE_RATIO,
	ATTACK_PROPERY_RATE,
	DEFENCE_PROPERTY_RATE,
	EXP_RATE,
	SPIRIT_RATE,
}

/// <summary>
/// Each member is its own bit, from STIFF=1 to ATTACK_PROVIDE=2048, so effects combine with | and
/// are tested with &amp; or HasFlag. STUN | SLOW = 2 | 4 = 6, and with [Flags] ToString of 6 gives
/// "STUN, SLOW". 0 means no effect and has no name, and all twelve bits together make 4095.
/// </summary>
[System.Flags]
public enum STATUS_EFFECT_PROPERTY {
	STIFF				= 1 << 0,
	STUN				= 1 << 1,
	SLOW				= 1 << 2,
	POISON				= 1 << 3,
	HOLD				= 1 << 4,
	DISARM				= 1 << 5,
	KNOCK_BACK			= 1 << 6,
	ATTACK_POWER_UP		= 1 << 7,
	SELF_INVINCIBILITY	= 1 << 8,
	RANGE_DAMAGE		= 1 << 9,
	HEAL				= 1 << 10,
	ATTACK_PROVIDE		= 1 << 11,
}

/// <summary>
/// Plain values, ALWAYSE=0 and COLLIDER=1, with no [Flags].
/// </summary>
public enum STATUS_EFFECT_TRIGGER { ALWAYSE, COLLIDER }

public enum TAB_TYPE { CROWN, HEART, CONSUME }

/// <summary>
/// NONE holds 0, so KOREA is 1 and SPAIN is 7.
/// </summary>
public enum TEXT_NATION { NONE, KOREA, USA, CHINA, JAPAN, TAIWAN, THAILAND, SPAIN }

/// <summary>
/// Thirty-one members, Pause=0 to RandomBox_reward=30, with no COUNT. An unset value reads Pause.
/// </summary>
public enum PopupKind {
	Pause,
	Abandon,
	Narration,
	Stage,
	Stage_buff,
	Boss_stage,
	Boss_start,
	Infinity_select,
	Infinity_start,
	Result_sucess,
	Result_fail,
	Result_boss,
	Result_infinity,
	PvP,
	PvP_reward,
	Dialogue_pvp,
	Hero,
	Pet,
	Bag,
	Mail,
	Event,
	Option,
	ABC,
	Daily_check,
	Mission,
	Shop,
	Shop_count,
	Synobsys,
	RandomBox,
	RandomBox_dialogue,
	RandomBox_reward,
}

/// <summary>
/// Names here and in the next three enums are lower case. ToString returns them exactly, so any
/// text compared with them must match case.
/// </summary>
public enum ENUM_ASSET_BUNDLE_INST { ab_inst_ui }

public enum ENUM_ASSET_BUNDLE_INST_UI { ui_game_result_fail }

public enum ENUM_SCRIPTABLE { stage, stage_infinite, stage_boss, s_boss, item, hero_skill, skill_lock }

public enum ENUM_SPRITE { fighter_icon, assassin_icon }

/// <summary>
/// Names keep their exact case and underscores, so _zoom and btn_zoom are different members.
/// ToString returns each name unchanged. Panel_Info holds 0.
/// </summary>
public enum ENUM_OBJECT {
	Panel_Info, PvP_Panel_Info, UserID, Job, Lv, back, gauge, Label, Sprite,
	panel_warning, hp_warning,
	btn_attack, btn_skill_01, btn_skill_02, btn_skill_03, btn_skill_04, btn_skill_05,
	btn_lobby, btn_lobby_auto, auto_blink, btn_lobby_auto_skill, auto_skill, btn_show_free, btn_pvp_tag, btn_zoom, _zoom,
	label_main, label_timer, label_timer_pvp, label_fps, label_debug,
	Joystick, sp_left_arrow, sp_right_arrow, consume_icon_root, panel_combo_chain,
}
