/*
 * Holds the game's persistent player state (one user stat, one game stat and two hero stats) and
 * gives other scripts access to it through the static Inst. On Awake it compares a stored version
 * number with the configured one and resets everything to defaults when they differ. It then picks
 * the text language and loads each stat with the same key, saving and reloading all of them if any
 * load fails. Start then binds _cur_selected_hero, which the experience, level and boss-count
 * methods depend on. Changes reach storage through the Save helpers, some of which the mutators
 * call themselves, and all four stats are saved again on quit.
 */
using UnityEngine;
using System;

/// <summary>
/// Awake assigns the static Inst to whichever instance wakes, so a second component in the scene
/// would replace the first as Inst. Other scripts can rely on Inst only after this Awake has run.
/// </summary>
public class SavedData : MonoBehaviour
{
    public static SavedData Inst;

    /// <summary>
    /// Comes from the component, not from storage. Awake compares it with the "_saved_data_version"
    /// PlayerPrefs entry, and any difference, higher or lower, wipes saved progress through Reset.
    /// </summary>
    public int _saved_data_version;
    public UserStat _user_stat;
    public GameStat _game_stat;
    public HeroStat _hero_stat_1;
    public HeroStat _hero_stat_2;
    /// <summary>
    /// Points at _hero_stat_1 or _hero_stat_2 depending on _user_stat.selected_hero_type. It is
    /// null until GetCurSelectedHeroStat runs in Start, and AddExp, LevelUp and the boss methods
    /// dereference it.
    /// </summary>
    public HeroStat _cur_selected_hero = null;


    /// <summary>
    /// Passed unchanged to every Load and Save call on the four stat objects, so all of them are
    /// read and written with this same value.
    /// </summary>
    private readonly string _common_key = "12345678901234567890123456789012";

    void Awake()
    {
        // Assigned first because the language lookup below goes through Inst rather than this.
        Inst = this;

        // A missing key means no version has been stored yet, as on a first run or after Delete.
        // Reset saves the defaults through SaveAll, and only then is the version itself recorded.
        if (PlayerPrefs.HasKey("_saved_data_version") == false)
        {
            // 세이브 데이터 버전 세팅 함
            Reset();
            PlayerPrefs.SetInt("_saved_data_version", _saved_data_version);
        }
        else
        {
            int stat_version = PlayerPrefs.GetInt("_saved_data_version");
            // Any mismatch resets. For example, a stored 3 with a configured 4 clears all
            // progress, currencies and hero data, then records 4 so the next launch loads
            // normally.
            if (stat_version != _saved_data_version)
            {
                Reset();
                PlayerPrefs.SetInt("_saved_data_version", _saved_data_version);
            }
        }

        // Stays true only if all four Load calls return true. A single false triggers the
        // save-and-reload step at the end.
        bool is_all_load_successed = true;

        // Loaded before the language choice below, because that choice reads _user_stat.language.
        if (_user_stat.Load(_common_key) == false)
        {
            is_all_load_successed = false;
        }

        // n 버전에서 언어 설정을 각 나라마다 하게 변경. 처음 업데이트 때만 이 기능을 사용.
        // d, h에서는 그냥 텍스트 네이션에서 가져왔음.
        // cur_language가 NONE이면, 사용자가 로컬라이즈를 한번도 선택하지 않은 상태임.
        // 그럴 때는 시스템의 언어에 따라서 각각의 텍스트를 지정해 줌.
        // 하지만 로컬라이즈를 선택했으면, 그 값을 따라가도록 함. cur_language에는 그 값이 들어가 있음.
        if (Inst._user_stat.language == TEXT_NATION.NONE)
        {
            // Writes straight into MainGame.Inst, which must already be assigned when this Awake
            // runs. The nation picked from the device language is not stored back into
            // _user_stat.language, so this lookup repeats on every launch until a language is
            // chosen.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    MainGame.Inst.text_nation = TEXT_NATION.KOREA;
                    break;

                case SystemLanguage.ChineseTraditional:
                    MainGame.Inst.text_nation = TEXT_NATION.TAIWAN;
                    break;

                case SystemLanguage.ChineseSimplified:
                    MainGame.Inst.text_nation = TEXT_NATION.CHINA;
                    break;

                case SystemLanguage.Thai:
                    MainGame.Inst.text_nation = TEXT_NATION.THAILAND;
                    break;

                case SystemLanguage.Spanish:
                    MainGame.Inst.text_nation = TEXT_NATION.SPAIN;
                    break;
             
                case SystemLanguage.Japanese:
                    MainGame.Inst.text_nation = TEXT_NATION.JAPAN;
                    break;

                default:
                    // Languages without a case above land here. English and plain Chinese get
                    // their own nations, and everything else, such as German or French, falls back
                    // to USA.
                    switch (Application.systemLanguage)
                    {
                        case SystemLanguage.English:
                            MainGame.Inst.text_nation = TEXT_NATION.USA;
                            break;

                        case SystemLanguage.Chinese:
                            MainGame.Inst.text_nation = TEXT_NATION.CHINA;
                            break;
                        
                        default:
                            MainGame.Inst.text_nation = TEXT_NATION.USA;
                            break;
                    }
                    break;
            }            
        }
        else
        {
            // A stored choice takes precedence over the device language.
            MainGame.Inst.text_nation = Inst._user_stat.language;
        }

        // A failure is only recorded here, and loading continues so every stat gets its own
        // attempt before the shared recovery step.
        if (_game_stat.Load(_common_key) == false)
        {
            is_all_load_successed = false;
        }

        if (_hero_stat_1.Load(_common_key) == false)
        {
            is_all_load_successed = false;
        }

        if (_hero_stat_2.Load(_common_key) == false)
        {
            is_all_load_successed = false;
        }

        if (is_all_load_successed == false)
        {
            // Writes the current in-memory state of all four stats, then loads each of them again.
            // The results of this second round of loads are not checked.
            SaveAll();

            _user_stat.Load(_common_key);
            _game_stat.Load(_common_key);
            _hero_stat_1.Load(_common_key);
            _hero_stat_2.Load(_common_key);            
        }
    }

    void Start()
    {
        // Runs after every Awake, so the hero stats are loaded before _cur_selected_hero is bound.
        // The returned value is not needed here.
        GetCurSelectedHeroStat();
    }


    void OnApplicationQuit()
    {
        // All four stats are written on quit. This is how in-memory changes that no mutator saves,
        // such as boss counts and stage progress, reach storage.
        _user_stat.Save(_common_key);
        _game_stat.Save(_common_key);
        _hero_stat_1.Save(_common_key);
        _hero_stat_2.Save(_common_key);
    }    

    /// <summary>
    /// The three private helpers split saving by stat group so that mutators write only what they
    /// changed. SaveAll calls all three.
    /// </summary>
    private void SaveUserStat()
    {
        _user_stat.Save(_common_key);
    }

    private void SaveGameStat()
    {
        _game_stat.Save(_common_key);
    }

    private void SaveHeroStats()
    {
        _hero_stat_1.Save(_common_key);
        _hero_stat_2.Save(_common_key);
    }

    public void SaveAll()
    {
        SaveUserStat();
        SaveGameStat();
        SaveHeroStats();
    }

    /// <summary>
    /// Changes the in-memory value only, and it is written with the next user-stat save. Reset
    /// starts it at -1, so the first call after a reset makes it 0.
    /// </summary>
    public void AddVersionUp()
    {
        ++_user_stat.version;
    }

    /// <summary>
    /// Maps FIGHTER to _hero_stat_1 and ASSASSIN to _hero_stat_2. Any other hero type leaves the
    /// previous selection, or null, in place. Nothing else in this class refreshes
    /// _cur_selected_hero, so it must be called again after selected_hero_type changes.
    /// </summary>
    public HeroStat GetCurSelectedHeroStat()
    {
        if (_user_stat.selected_hero_type == HERO_TYPE.FIGHTER)
        {
            _cur_selected_hero = _hero_stat_1;
        }
        else if (_user_stat.selected_hero_type == HERO_TYPE.ASSASSIN)
        {
            _cur_selected_hero = _hero_stat_2;
        }
        return _cur_selected_hero;
    }

    public void Delete()
    {
        // Removes every PlayerPrefs key, including the version key, so the next Awake treats the
        // game as a first run and calls Reset. The in-memory stats keep their current values.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Overwrites every stat with starting values and saves them at once. It then asks the random
    /// box, stage star and PvP count managers to clear their own data, skipping any manager whose
    /// Inst is null. When that happens during Awake, only the four stats here are reset.
    /// </summary>
    public void Reset()
    {
        // UserStat 처리
        {
            _user_stat.key = string.Empty;
            _user_stat.language = TEXT_NATION.NONE;
            _user_stat.is_first_lobby = false;
            _user_stat.is_google_login = false;
            // New players start with 100 spirit, and hearts start at 20 further down.
            _user_stat.spirit_count = 100;
            _user_stat.user_index = (-1);
            _user_stat.user_id = string.Empty;
            _user_stat.nick_name = string.Empty;
            _user_stat.guest_id = string.Empty;
            // Set to -1 so that the first AddVersionUp brings it to 0.
            _user_stat.version = -1;
            _user_stat.crown = 0;
            _user_stat.heart = 20; // 초기에는 20개 주도록 함.
            _user_stat.fire_elemental = 0;
            _user_stat.wind_elemental = 0;
            _user_stat.earth_elemental = 0;
            _user_stat.water_elemental = 0;
            _user_stat.consume_spirit = 0;
            _user_stat.consume_exp = 0;
            _user_stat.consume_grinder = 0;
            _user_stat.consume_refine_kit = 0;
            // Only the first pet starts owned, at level 1, and it is the equipped pet. The others
            // stay at 0 until AddItem sets them to 1.
            _user_stat.pet_1_level = 1;
            _user_stat.pet_2_level = 0;
            _user_stat.pet_3_level = 0;
            _user_stat.pet_4_level = 0;
            _user_stat.mail = string.Empty;
            _user_stat.ABC_count = 0;
            _user_stat.ABC_win = 0;
            _user_stat.cur_equipped_pet = ITEM_TYPE.PET_1;
            _user_stat.is_auto_control = true; // 최근에 한 선택만 불러오자.
            _user_stat.infinite_index = 0;

            // PVP 세이브 데이터 세팅
            _user_stat.pvp_win = 0;
            _user_stat.pvp_lose = 0;
            _user_stat.pvp_count = 0;
            _user_stat.pvp_score = 0;
        }

        // GameStat 처리
        {
            _game_stat.current_map_index_n = 0;
            _game_stat.current_stage_index_n = 0;
            _game_stat.current_map_index_d = 0;
            _game_stat.current_stage_index_d = 0;
            _game_stat.current_map_index_h = 0;
            _game_stat.current_stage_index_h = 0;

            _game_stat.n_m1_stage = 0;
            _game_stat.n_m2_stage = 0;
            _game_stat.n_m3_stage = 0;
            _game_stat.n_m4_stage = 0;
            _game_stat.n_m5_stage = 0;
            _game_stat.n_m6_stage = 0;

            _game_stat.d_m1_stage = 0;
            _game_stat.d_m2_stage = 0;
            _game_stat.d_m3_stage = 0;
            _game_stat.d_m4_stage = 0;
            _game_stat.d_m5_stage = 0;
            _game_stat.d_m6_stage = 0;

            _game_stat.h_m1_stage = 0;
            _game_stat.h_m2_stage = 0;
            _game_stat.h_m3_stage = 0;
            _game_stat.h_m4_stage = 0;
            _game_stat.h_m5_stage = 0;
            _game_stat.h_m6_stage = 0;

            // 무한의 계곡 처리
            _game_stat.infinity_time = 0;
            _game_stat.infinity_stage = 0;
            _game_stat.infinity_combo = 0;

            _game_stat.current_difficulty_index = 0;
            _game_stat.ui_difficulty_selected = 0;
            _game_stat.ui_map_selected = 0;

            // 요일이 바뀌는지 체크
            _game_stat.saved_day = 0;
            _game_stat.saved_day_of_week = string.Empty;

            // 출석부
            _game_stat.daily_reward_count = 0;

            // 일일 임무 세팅
            _game_stat.mission_1_name = string.Empty;
            _game_stat.mission_1_type = MISSION_TYPE.NONE;
            // Each daily mission slot starts unnamed, with type NONE, a current count of 0 and
            // int.MaxValue as its total.
            _game_stat.mission_1_total_count = int.MaxValue;
            _game_stat.mission_1_cur_count = 0;
            _game_stat.is_mission_1_completed = false;

            _game_stat.mission_2_name = string.Empty;
            _game_stat.mission_2_type = MISSION_TYPE.NONE;
            _game_stat.mission_2_total_count = int.MaxValue;
            _game_stat.mission_2_cur_count = 0;
            _game_stat.is_mission_2_completed = false;

            _game_stat.mission_3_name = string.Empty;
            _game_stat.mission_3_type = MISSION_TYPE.NONE;
            _game_stat.mission_3_total_count = int.MaxValue;
            _game_stat.mission_3_cur_count = 0;
            _game_stat.is_mission_3_completed = false;

            _game_stat.mission_4_name = string.Empty;
            _game_stat.mission_4_type = MISSION_TYPE.NONE;
            _game_stat.mission_4_total_count = int.MaxValue;
            _game_stat.mission_4_cur_count = 0;
            _game_stat.is_mission_4_completed = false;

            // 업적 세팅
            _game_stat.achievement_1_index = 1;
            _game_stat.achievement_1_name = string.Empty;
            _game_stat.achievement_1_type = MISSION_TYPE.NONE;
            _game_stat.achievement_1_total_count = int.MaxValue;
            _game_stat.achievement_1_cur_count = 0;
            _game_stat.achievement_1_numeric_count = 0;

            _game_stat.achievement_2_index = 1;
            _game_stat.achievement_2_name = string.Empty;
            _game_stat.achievement_2_type = MISSION_TYPE.NONE;
            _game_stat.achievement_2_total_count = int.MaxValue;
            _game_stat.achievement_2_cur_count = 0;
            _game_stat.achievement_2_numeric_count = 0;

            _game_stat.achievement_3_index = 1;
            _game_stat.achievement_3_name = string.Empty;
            _game_stat.achievement_3_type = MISSION_TYPE.NONE;
            _game_stat.achievement_3_total_count = int.MaxValue;
            _game_stat.achievement_3_cur_count = 0;
            _game_stat.achievement_3_numeric_count = 0;

            _game_stat.achievement_4_index = 1;
            _game_stat.achievement_4_name = string.Empty;
            _game_stat.achievement_4_type = MISSION_TYPE.NONE;
            _game_stat.achievement_4_total_count = int.MaxValue;
            _game_stat.achievement_4_cur_count = 0;
            _game_stat.achievement_4_numeric_count = 0;

            _game_stat.achievement_5_index = 1;
            _game_stat.achievement_5_name = string.Empty;
            _game_stat.achievement_5_type = MISSION_TYPE.NONE;
            _game_stat.achievement_5_total_count = int.MaxValue;
            _game_stat.achievement_5_cur_count = 0;
            _game_stat.achievement_5_numeric_count = 0;

            _game_stat.achievement_6_index = 1;
            _game_stat.achievement_6_name = string.Empty;
            _game_stat.achievement_6_type = MISSION_TYPE.NONE;
            _game_stat.achievement_6_total_count = int.MaxValue;
            _game_stat.achievement_6_cur_count = 0;
            _game_stat.achievement_6_numeric_count = 0;
        }

        // Hero_1
        {
            // Reset makes hero 1 the FIGHTER and hero 2 the ASSASSIN. GetCurSelectedHeroStat and
            // the stat enchant methods pick a hero object based on this pairing.
            _hero_stat_1.key = "pc_m_1_ab";
            _hero_stat_1.hero_type = HERO_TYPE.FIGHTER;
            _hero_stat_1.stat_enchant_count = 0;             
            _hero_stat_1.level_index = 0;
            _hero_stat_1.exp = 0;

            _hero_stat_1.hp_stat_point = 0;
            _hero_stat_1.attack_stat_point = 0;
            _hero_stat_1.defence_stat_point = 0;
            _hero_stat_1.critical_ratio_stat_point = 0;
            _hero_stat_1.critical_probability_stat_point = 0;
            _hero_stat_1.avoid_stat_point = 0;
            _hero_stat_1.accuracy_stat_point = 0;
            _hero_stat_1.critical_defence_ratio_point = 0;

            _hero_stat_1.hero_skill_1 = "id_skill_f_1_1";
            _hero_stat_1.hero_skill_2 = "id_skill_f_2_1";
            _hero_stat_1.hero_skill_3 = "id_skill_f_3_1";
            _hero_stat_1.hero_skill_4 = "id_skill_f_4_1";
            _hero_stat_1.hero_skill_5 = "id_skill_f_5_1";

            _hero_stat_1.stage_boss_1_clear_count = 0;
            _hero_stat_1.stage_boss_2_clear_count = 0;
            _hero_stat_1.stage_boss_3_clear_count = 0;
            _hero_stat_1.stage_boss_4_clear_count = 0;
            _hero_stat_1.stage_boss_5_clear_count = 0;
            _hero_stat_1.stage_boss_6_clear_count = 0;

            _hero_stat_1.stage_boss_1_challenge_count = 0;
            _hero_stat_1.stage_boss_2_challenge_count = 0;
            _hero_stat_1.stage_boss_3_challenge_count = 0;
            _hero_stat_1.stage_boss_4_challenge_count = 0;
            _hero_stat_1.stage_boss_5_challenge_count = 0;
            _hero_stat_1.stage_boss_6_challenge_count = 0;

            _hero_stat_1.pet_level = 0;
        }


        {
            _hero_stat_2.key = "pc_f_1_ab";
            _hero_stat_2.hero_type = HERO_TYPE.ASSASSIN;
            _hero_stat_2.stat_enchant_count = 0;         
            _hero_stat_2.level_index = 0;
            _hero_stat_2.exp = 0;

            _hero_stat_2.hp_stat_point = 0;
            _hero_stat_2.attack_stat_point = 0;
            _hero_stat_2.defence_stat_point = 0;
            _hero_stat_2.critical_ratio_stat_point = 0;
            _hero_stat_2.critical_probability_stat_point = 0;
            _hero_stat_2.avoid_stat_point = 0;
            _hero_stat_2.accuracy_stat_point = 0;
            _hero_stat_2.critical_defence_ratio_point = 0;

            _hero_stat_2.hero_skill_1 = "id_skill_a_1_1";
            _hero_stat_2.hero_skill_2 = "id_skill_a_2_1";
            _hero_stat_2.hero_skill_3 = "id_skill_a_3_1";
            _hero_stat_2.hero_skill_4 = "id_skill_a_4_1";
            _hero_stat_2.hero_skill_5 = "id_skill_a_5_1";

            _hero_stat_2.stage_boss_1_clear_count = 0;
            _hero_stat_2.stage_boss_2_clear_count = 0;
            _hero_stat_2.stage_boss_3_clear_count = 0;
            _hero_stat_2.stage_boss_4_clear_count = 0;
            _hero_stat_2.stage_boss_5_clear_count = 0;
            _hero_stat_2.stage_boss_6_clear_count = 0;

            _hero_stat_2.stage_boss_1_challenge_count = 0;
            _hero_stat_2.stage_boss_2_challenge_count = 0;
            _hero_stat_2.stage_boss_3_challenge_count = 0;
            _hero_stat_2.stage_boss_4_challenge_count = 0;
            _hero_stat_2.stage_boss_5_challenge_count = 0;
            _hero_stat_2.stage_boss_6_challenge_count = 0;

            _hero_stat_2.pet_level = 0;
        }

        // 리셋 했으니 저장
        SaveAll();

        // 랜덤 상자도 삭제해 줌.
        if (RandomBoxSlotManager.Inst != null)
        {
            // Runs after the four stats are saved. These managers are cleared through their own
            // methods rather than through the stats above.
            RandomBoxSlotManager.Inst.ClearSaveFile();
        }

        // 맵별로 저장한 스테이지 결과 클리어
        if (StageStarSaveManager.Inst != null)
        {
            StageStarSaveManager.Inst.ClearSaveFile();
        }

        // PvP 카운팅 리셋
        if (PvPCountManager.Inst != null)
        {
            PvPCountManager.Inst.Reset();
        }        
    }
    
    /// <summary>
    /// A selected type of FIGHTER updates hero 1, and any other type updates hero 2. Negative
    /// arguments are added as they are without clamping, and nothing is saved here.
    /// </summary>
    public void AddStatEnchantCount(int added_stat_enchant_count)
    {
        if (_user_stat.selected_hero_type == HERO_TYPE.FIGHTER)
        {
            _hero_stat_1.stat_enchant_count += added_stat_enchant_count;
        }
        else
        {
            _hero_stat_2.stat_enchant_count += added_stat_enchant_count;
        }
    }

    /// <summary>
    /// Lowers the count by one but never below zero: 0 becomes -1 and is clamped back to 0. Nothing
    /// is saved here.
    /// </summary>
    public void MinusStatEnchantCount()
    {
        if (_user_stat.selected_hero_type == HERO_TYPE.FIGHTER)
        {
            _hero_stat_1.stat_enchant_count--;
            if (_hero_stat_1.stat_enchant_count < 0)
                _hero_stat_1.stat_enchant_count = 0;
        }
        else
        {
            _hero_stat_2.stat_enchant_count--;
            if (_hero_stat_2.stat_enchant_count < 0)
                _hero_stat_2.stat_enchant_count = 0;
        }
    }

    /// <summary>
    /// Casting the float to int drops the fraction toward zero, so 12.9 adds 12 and -0.5 adds 0.
    /// This needs _cur_selected_hero to be set. Only the two hero stats are saved, and no level-up
    /// check happens here.
    /// </summary>
    public void AddExp(float exp)
    {
        _cur_selected_hero.exp += (int)exp;

        SaveHeroStats();
    }

    /// <summary>
    /// Routes each item type to its counter. Hearts go through HeartChargeManager instead of
    /// _user_stat.heart. User stats are saved at the end for every type, including types with no
    /// branch, which change nothing.
    /// </summary>
    public void AddItem(ITEM_TYPE item_type, int count)
    {
        if (item_type == ITEM_TYPE.CROWN)
        {
            _user_stat.crown += count;
        }
        else if (item_type == ITEM_TYPE.SPIRIT)
        {
            _user_stat.spirit_count += count;
        }
        else if (item_type == ITEM_TYPE.HEART)
        {
            HeartChargeManager.Inst.AddHeart(count);
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_FIRE)
        {
            _user_stat.fire_elemental += count;
            // The mission counter rises by 1 per call regardless of count. For example,
            // AddItem(ELEMENTAL_FIRE, 5) adds 5 fire but only 1 mission step.
            DailyMission.Inst.AddMissionCount(MISSION_TYPE.ELEMENTAL_GET, 1);

            // Flags the bag as new whenever the resulting total is nonzero, which includes a
            // negative count that leaves a nonzero total.
            if (_user_stat.fire_elemental != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_WIND)
        {
            _user_stat.wind_elemental += count;
            DailyMission.Inst.AddMissionCount(MISSION_TYPE.ELEMENTAL_GET, 1);

            if (_user_stat.wind_elemental != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_EARTH)
        {
            _user_stat.earth_elemental += count;
            DailyMission.Inst.AddMissionCount(MISSION_TYPE.ELEMENTAL_GET, 1);

            if (_user_stat.earth_elemental != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_WATER)
        {
            _user_stat.water_elemental += count;
            DailyMission.Inst.AddMissionCount(MISSION_TYPE.ELEMENTAL_GET, 1);

            if (_user_stat.water_elemental != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.CONSUME_SPIRIT)
        {
            _user_stat.consume_spirit += count;

            if (_user_stat.consume_spirit != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.CONSUME_EXP)
        {
            _user_stat.consume_exp += count;

            if (_user_stat.consume_exp != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.CONSUME_GRINDER)
        {
            _user_stat.consume_grinder += count;

            if (_user_stat.consume_grinder != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.CONSUME_REFINE_KIT)
        {
            _user_stat.consume_refine_kit += count;

            if (_user_stat.consume_refine_kit != 0)
                NewCheckManager.Inst.IsNewBag = true;
        }
        else if (item_type == ITEM_TYPE.PET_2)
        {
            // Pets are unlocked by setting their level to 1, not by incrementing it, so granting
            // PET_2 twice still leaves level 1.
            _user_stat.pet_2_level = 1;
        }
        else if (item_type == ITEM_TYPE.PET_3)
        {
            _user_stat.pet_3_level = 1;
        }
        else if (item_type == ITEM_TYPE.PET_4)
        {
            _user_stat.pet_4_level = 1;
        }

        SaveUserStat();
    }

    /// <summary>
    /// Advances progress for the current difficulty only when the played stage (STAGE_INDEX_IN_MAP)
    /// equals that difficulty's current stage index, so replaying an earlier stage changes nothing.
    /// For example, with difficulty 0, map index 2 and current_stage_index_n 7, playing stage 7
    /// gives current_stage_index_n 8 and n_m3_stage 8. Nothing is saved here.
    /// </summary>
    public void ClearStage()
    {
        switch (_game_stat.current_difficulty_index)
        {
            case 0: // 일반
                if (StaticClass_InGame.STAGE_INDEX_IN_MAP == _game_stat.current_stage_index_n)
                {
                    ++_game_stat.current_stage_index_n;

                    // The index is still incremented from 99 to 100, but the per-map values stop
                    // updating from 100 on. A map index outside 0-5 also skips the per-map update.
                    if (_game_stat.current_stage_index_n < 100)
                    {
                        switch (_game_stat.current_map_index_n)
                        {
                            case 0:
                                _game_stat.n_m1_stage = _game_stat.current_stage_index_n;
                                break;

                            case 1:
                                _game_stat.n_m2_stage = _game_stat.current_stage_index_n;
                                break;

                            case 2:
                                _game_stat.n_m3_stage = _game_stat.current_stage_index_n;
                                break;

                            case 3:
                                _game_stat.n_m4_stage = _game_stat.current_stage_index_n;
                                break;

                            case 4:
                                _game_stat.n_m5_stage = _game_stat.current_stage_index_n;
                                break;

                            case 5:
                                _game_stat.n_m6_stage = _game_stat.current_stage_index_n;
                                break;

                            default:
                                break;
                        }
                    }
                }
                break;

            // Follows the same rules as case 0, using the _d fields.
            case 1: // 어려움
                if (StaticClass_InGame.STAGE_INDEX_IN_MAP == _game_stat.current_stage_index_d)
                {
                    ++_game_stat.current_stage_index_d;

                    if (_game_stat.current_stage_index_d < 100)
                    {
                        switch (_game_stat.current_map_index_d)
                        {
                            case 0:
                                _game_stat.d_m1_stage = _game_stat.current_stage_index_d;
                                break;

                            case 1:
                                _game_stat.d_m2_stage = _game_stat.current_stage_index_d;
                                break;

                            case 2:
                                _game_stat.d_m3_stage = _game_stat.current_stage_index_d;
                                break;

                            case 3:
                                _game_stat.d_m4_stage = _game_stat.current_stage_index_d;
                                break;

                            case 4:
                                _game_stat.d_m5_stage = _game_stat.current_stage_index_d;
                                break;

                            case 5:
                                _game_stat.d_m6_stage = _game_stat.current_stage_index_d;
                                break;
                            default:
                                break;
                        }
                    }
                }
                break;

            // Follows the same rules again with the _h fields. Any other difficulty index does
            // nothing.
            case 2: // 지옥
                if (StaticClass_InGame.STAGE_INDEX_IN_MAP == _game_stat.current_stage_index_h)
                {
                    ++_game_stat.current_stage_index_h;

                    if (_game_stat.current_stage_index_h < 100)
                    {
                        switch (_game_stat.current_map_index_h)
                        {
                            case 0:
                                _game_stat.h_m1_stage = _game_stat.current_stage_index_h;
                                break;

                            case 1:
                                _game_stat.h_m2_stage = _game_stat.current_stage_index_h;
                                break;

                            case 2:
                                _game_stat.h_m3_stage = _game_stat.current_stage_index_h;
                                break;

                            case 3:
                                _game_stat.h_m4_stage = _game_stat.current_stage_index_h;
                                break;

                            case 4:
                                _game_stat.h_m5_stage = _game_stat.current_stage_index_h;
                                break;

                            case 5:
                                _game_stat.h_m6_stage = _game_stat.current_stage_index_h;
                                break;

                            default:
                                break;
                        }
                    }
                }
                break;
        }
    }

    public void reward_spirit(int count)
    {
        // Shows a toast built from the localized text with count filled in. AddItem then adds the
        // spirit and saves user stats, and SaveAll writes all four stats again.
        ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_reward_spirit"), count), true);

        SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, count);
        SavedData.Inst.SaveAll();
    }

    /// <summary>
    /// Raises the zero-based level_index by one, clears exp and saves both heroes. On milestone
    /// indexes it also reports a completed achievement (100 percent, no callback) and pays spirit.
    /// For example, level_index 8 becomes 9, which the case comments call level 10, so it reports
    /// ACHIEVEMENT_ID_LV10 and rewards 200 spirit.
    /// </summary>
    public void LevelUp()
    {
        ++_cur_selected_hero.level_index;
        _cur_selected_hero.exp = 0;

        SaveHeroStats();

        // 구글 플레이 게임 서비스 completeAchivement
        switch (_cur_selected_hero.level_index)
        {
            // Milestones come every 5 levels up to 50 and then every 10 up to 100, with rewards
            // growing from 100 to 10000 spirit. Indexes between milestones get neither a report
            // nor a reward.
            case 4: // 5 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV5",
                 100.0f, null);
                reward_spirit(100);
                break;

            case 9: // 10 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV10",
                  100.0f, null);
                reward_spirit(200);
                break;

            case 14: // 15 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV15",
                  100.0f, null);
                reward_spirit(300);
                break;

            case 19: // 20 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV20",
                  100.0f, null);
                reward_spirit(400);
                break;

            case 24: // 25 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV25",
                  100.0f, null);
                reward_spirit(500);
                break;

            case 29: // 30 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV30",
                  100.0f, null);
                reward_spirit(600);
                break;

            case 34: // 35 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV35",
                  100.0f, null);
                reward_spirit(700);
                break;

            case 39: // 40 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV40",
                  100.0f, null);
                reward_spirit(800);
                break;

            case 44: // 45 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV45",
                  100.0f, null);
                reward_spirit(900);
                break;

            case 49: // 50 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV50",
                  100.0f, null);
                reward_spirit(1000);
                break;

            case 59: // 60 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV60",
                  100.0f, null);
                reward_spirit(1500);
                break;

            case 69: // 70 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV70",
                  100.0f, null);
                reward_spirit(2000);
                break;

            case 79: // 80 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV80",
                  100.0f, null);
                reward_spirit(3000);
                break;

            case 89: // 90 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV90",
                  100.0f, null);
                reward_spirit(5000);
                break;

            case 99: // 100 레벨
                Social.ReportProgress("ACHIEVEMENT_ID_LV100",
                  100.0f, null);
                reward_spirit(10000);
                break;
        }
    }

    private void AchievementSUbmitted(bool success, // Google Play Game Service 에서 사용하는 메소드들
        string message)
    {
        // Only a failure gets an error log, and the summary log below is written either way.
        if (success)
        {
        }
        else
        {
            Debug.LogError("Achivement failed to submit: " + message);
        }
        Debug.Log("Submit achievement result: " + success
            + " message:" + message);
    }

    /// <summary>
    /// Uses the boss number from StaticClass_InGame to choose which counter of the current hero to
    /// raise. Numbers outside 1-6 change nothing, and the count is not saved until a later save
    /// call.
    /// </summary>
    public void BossStageClear()
    {
        if (StaticClass_InGame.BOSS_STAGE_NUM == 1)
        {
            ++_cur_selected_hero.stage_boss_1_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 2)
        {
            ++_cur_selected_hero.stage_boss_2_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 3)
        {
            ++_cur_selected_hero.stage_boss_3_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 4)
        {
            ++_cur_selected_hero.stage_boss_4_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 5)
        {
            ++_cur_selected_hero.stage_boss_5_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 6)
        {
            ++_cur_selected_hero.stage_boss_6_clear_count;
        }
    }

    /// <summary>
    /// Reads the same counter that BossStageClear raises. A boss number outside 1-6, such as 0 or
    /// 7, returns 0.
    /// </summary>
    public int GetBossClearCount()
    {
        if (StaticClass_InGame.BOSS_STAGE_NUM == 1)
        {
            return _cur_selected_hero.stage_boss_1_clear_count;

        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 2)
        {
            return _cur_selected_hero.stage_boss_2_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 3)
        {
            return _cur_selected_hero.stage_boss_3_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 4)
        {
            return _cur_selected_hero.stage_boss_4_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 5)
        {
            return _cur_selected_hero.stage_boss_5_clear_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 6)
        {
            return _cur_selected_hero.stage_boss_6_clear_count;
        }

        return 0;
    }

    /// <summary>
    /// Counts attempts separately from clears, with the same 1-6 mapping and no save.
    /// </summary>
    public void BossStageChallenge()
    {
        if (StaticClass_InGame.BOSS_STAGE_NUM == 1)
        {
            ++_cur_selected_hero.stage_boss_1_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 2)
        {
            ++_cur_selected_hero.stage_boss_2_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 3)
        {
            ++_cur_selected_hero.stage_boss_3_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 4)
        {
            ++_cur_selected_hero.stage_boss_4_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 5)
        {
            ++_cur_selected_hero.stage_boss_5_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 6)
        {
            ++_cur_selected_hero.stage_boss_6_challenge_count;
        }
    }

    /// <summary>
    /// Reads the counter that BossStageChallenge raises, and returns 0 for boss numbers outside
    /// 1-6.
    /// </summary>
    public int GetBossChallengeCount()
    {
        if (StaticClass_InGame.BOSS_STAGE_NUM == 1)
        {
            return _cur_selected_hero.stage_boss_1_challenge_count;

        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 2)
        {
            return _cur_selected_hero.stage_boss_2_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 3)
        {
            return _cur_selected_hero.stage_boss_3_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 4)
        {
            return _cur_selected_hero.stage_boss_4_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 5)
        {
            return _cur_selected_hero.stage_boss_5_challenge_count;
        }

        if (StaticClass_InGame.BOSS_STAGE_NUM == 6)
        {
            return _cur_selected_hero.stage_boss_6_challenge_count;
        }

        return 0;
    }

    /// <summary>
    /// Covers only the four elementals and the four consumables. Crown, spirit, hearts and pets
    /// return 0 here even when the player has them.
    /// </summary>
    public int GetInvenItemCount(ITEM_TYPE item_type)
    {
        if (item_type == ITEM_TYPE.ELEMENTAL_FIRE)
        {
            return _user_stat.fire_elemental;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_WIND)
        {
            return _user_stat.wind_elemental;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_EARTH)
        {
            return _user_stat.earth_elemental;
        }
        else if (item_type == ITEM_TYPE.ELEMENTAL_WATER)
        {
            return _user_stat.water_elemental;
        }
        else if (item_type == ITEM_TYPE.CONSUME_SPIRIT)
        {
            return _user_stat.consume_spirit;
        }
        else if (item_type == ITEM_TYPE.CONSUME_EXP)
        {
            return _user_stat.consume_exp;
        }
        else if (item_type == ITEM_TYPE.CONSUME_GRINDER)
        {
            return _user_stat.consume_grinder;
        }
        else if (item_type == ITEM_TYPE.CONSUME_REFINE_KIT)
        {
            return _user_stat.consume_refine_kit;
        }

        return 0;
    }

    /// <summary>
    /// Stores the day, the week and the day's name from DayOfWeek.ToString (for example "Monday")
    /// in memory only. They reach storage with the next game stat save or on quit.
    /// </summary>
    public void SaveDayOfWeek(int day, int week, DayOfWeek now_day_of_week)
    {
        _game_stat.saved_day = day;
        _game_stat.saved_week = week;
        _game_stat.saved_day_of_week = now_day_of_week.ToString();
    }
}
