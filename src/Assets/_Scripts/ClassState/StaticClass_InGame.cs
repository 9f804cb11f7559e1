using System.Collections.Generic;

// 게임 한 판 동안의 전역 상태
public static class StaticClass_InGame
{
	public static bool IS_APPLICATION_QUIT = false;
	public static bool IS_INGAME_COMMON_ASSET_LOADED = false;
	public static bool IS_GAME_OVER = false;

	public static int DIFFICULTY_INDEX = 0;
	public static int MAP_INDEX = 0;
	public static int STAGE_INDEX = 0;
	public static int STAGE_INDEX_IN_MAP = 0;
	public static int STAGE_INDEX_PLAY = 0;
	public static string STAGE_NORMAL = string.Empty;
	public static int BOSS_STAGE_NUM = 0;
	public static int INFINITY_START_ROUND = 0;

	public static int SPIRIT_COUNT = 0;
	public static int START_SPIRIT_COUNT = 0;
	public static List<string> CONSUME_ITEM_LIST = new List<string>();

	public static net_common.ST_Hero_Info PVP_FIGHTER_INFO;
	public static net_common.ST_Hero_Info PVP_ASSASSIN_INFO;
	public static int PVP_PET_INDEX = 0;
	public static int PVP_PET_LEVEL = 0;
	public static int PVP_ENEMY_USER_INDEX = 0;
	public static string PVP_ENEMY_USER_ID = string.Empty;
	public static int PVP_ENEMY_HERO_LEVEL = 0;
	public static float PVP_START_TIME = 0f;
	public static float PVP_END_TIME = 0f;

	// 게임에서 나갈 때
	public static void Reset_Exit()
	{
		IS_GAME_OVER = false;
		CONSUME_ITEM_LIST.Clear();
		PVP_START_TIME = 0f;
		PVP_END_TIME = 0f;
	}
}
