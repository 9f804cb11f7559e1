/*
 * Shared game constants: state identifiers, tuning values for combat, hearts, PvP and loading,
 * storage keys, asset names, and the event name strings in GAME_EVENT. The Korean notes beside
 * values name what each one tunes.
 */
using UnityEngine;

public class CONSTANT
{
    /// <summary>
    /// These are static readonly rather than const, so each string is read from this class at
    /// runtime and not copied into the code that uses it.
    /// </summary>
    public static readonly string STATE_MAIN_MENU = "state_main_menu";
    public static readonly string STATE_LOGIN = "state_login";
    public static readonly string STATE_GAME = "state_game";
    public static readonly string STATE_GAME_P2P = "state_game_p2p";

    public const float ATTACK_RADIUS                                = 2.5f;       //공격범위

    public const float LOADING_RETRY_TIME                        = 10.0f;

    public const float HERO_NORMAL_ATTACK_COOL_TIME        = 0.7f;      //영웅 기본공격 쿨타임 
    public const float MONSTER_RESPAWN_DELAY_TIME           = 2.0f;      //몬스터 재생성 딜레이 
    public const float PVP_LEFT_X                                    = -9.0f;    //pvp좌측 끝
    public const float PVP_RIGHT_X                                  = 9.0f;    //pvp우측 끝

    public const float PVP_TAGE_COOL_TIME_INVERSE = 0.1f;

    public const int TOTAL_DIFFICULTY_COUNT         = 3;        //난이도 최대 개수
    public const int TOTAL_MAP_COUNT                = 6;        //맵의 최대 개수
    public const int TOTAL_STAGE_COUNT              = 100;       //스테이지 최대 개수

    public const float RESULT_MENU_DELAY_TIME    = 2.0f;

    public const float PET_UPGRADE_ABILITY_PLUS = 0.002F; //펫의 업그레이드에 따라 추가되는 능력치 퍼센트 증가 치

    public const float NETWORK_WAIT_TIME = 1.5f;

    /// <summary>
    /// A Vector3 is a struct and cannot be const, so positions here are static readonly; this one
    /// sits 1000 units below the origin.
    /// </summary>
    public static readonly Vector3 INVALID_POS = new Vector3(0.0f, -1000.0f, 0.0f);

    public static readonly Vector3 PVP_TAG_HERO_POS_OFFSET = new Vector3(-10.0f, 0.0f, 0.0f);

    /// <summary>
    /// PlayerPrefJson uses these two strings both as dictionary keys and as JSON property names, so
    /// changing one makes earlier saved values unreadable.
    /// </summary>
    public static readonly string PPJ_USER_NAME            = "ppj_user_name";
    public static readonly string PPJ_DOWNLOAD_FAILED    = "ppj_download_failed";

    public const string SOUND_BM_INTRO          = "bm_intro_01";

    public const string FIGHTER_ASSET_NAME      = "pc_m_1_ab";
    public const string ASSASSIN_ASSET_NAME    = "pc_f_1_ab";

    public const string AB_INST_FX              = "ab_inst_fx";
    public const string SKILL_LOCK              = "skill_lock";
}

public class GAME_EVENT
{
    public static readonly string GAME_END                = "game_end";
    public static readonly string HERO_DEAD               = "hero_dead";
    public static readonly string BOSS_DEAD               = "boss_dead";
    public static readonly string ALL_MONSTER_DEAD_GAMEOVER = "all_monster_dead_gameover";
    public static readonly string PVP_WIN                   = "pvp_win";
    public static readonly string PVP_LOSE                 = "pvp_lose";
    public static readonly string AUTO_HERO_DEAD            = "auto_hero_dead";

    public static readonly string PVP_TAB_ME = "hero_tab_me";

    /// <summary>
    /// Unlike the readonly event names above, these fields are plain static strings, so any code
    /// can reassign them at runtime.
    /// </summary>
    public static string REFRESH_UI_ALL = "refresh_ui_all";

    public static string HEART	= "heart";
    public static string CROWN	= "crown";
    public static string SPIRIT	= "spirt";
}
