/*
 * Runs the lobby (main menu) state of the game. On entry it loads the saved hero and equipped pet
 * and queues four UI asset bundles behind a loading bar, with a watchdog coroutine that reloads
 * any bundle still pending every 10 seconds. Once the last bundle reports in, it builds the
 * experience bar and, after a short delay, the main menu itself. Button presses and public calls
 * from the menus open popups: the first request for a popup instantiates its prefab asynchronously
 * and OnsubMenu attaches the matching menu component, and later requests reuse that cached
 * component. Arguments for a popup are kept in fields, because OnsubMenu runs later and reads them
 * from there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DevelopeCommon;
using System;


[System.Serializable]
public class StateMainMenu : State
{
    /// <summary>
    /// Cached popup menus. Each stays null until OnsubMenu first attaches it, and every opener uses
    /// the null check to choose between starting an asynchronous instantiation and showing the
    /// existing instance again.
    /// </summary>
    Menu_MainMenu _menu_main_menu;
    Menu_MainMenu_DailyCheck _menu_daily_check;
    Menu_MainMenu_SelectNormalStage _menu_normal_stage;
    Menu_MainMenu_SelectBossStage _menu_boss_stage;
    Menu_MainMenu_Infinity _menu_Infinity_start;
    Menu_MainMenu_SelectInfinity _menu_mainmenu_selectinfinity; // 보스 및 어비스(무한던전) 선택 UI
    Menu_MainMenu_GameStart _menu_game_start;
    Menu_MainMenu_Synobsys _menu_mainmenu_synobsys;
    Menu_MainMenu_BossStart _menu_boss_start;
    Menu_MainMenu_PvP _menu_pvp_start;
    Menu_PvP_Reward _menu_pvp_reward;
    Menu_Hero _menu_hero;
    Menu_MainMenu_Pet _menu_pet;

    Menu_MainMenu_Bag _menu_bag;
    Menu_MainMenu_Abandon _menu_abandon;
    Menu_MainMenu_Shop _menu_shop;
    Menu_MainMenu_ShopItemCount _menu_shopitemcount;
    Menu_MainMenu_Mail _menu_mail;
    Menu_MainMenu_Event _menu_event;
    Menu_MainMenu_Option _menu_option;
    Menu_MainMenu_Gawibawibo _menu_gawibawibo;
    Menu_MainMenu_DailyMission _menu_mission;
    Menu_MainMenu_RandomBox _menu_randombox;

    /// <summary>
    /// Hero currently on display. OnHeroBundleCallback reads it to configure the spawned model, and
    /// ChangeParts reads it to decide which model to reload.
    /// </summary>
    HERO_TYPE _hero_type;

    /// <summary>
    /// Current lobby hero and pet objects. The load coroutines destroy the previous object before
    /// they spawn a replacement.
    /// </summary>
    HeroOnMainMenu _hero_on_menu;
    PetOnMainMenu _pet_on_menu;

    /// <summary>
    /// Counts main menu instantiation callbacks and feeds the loading bar.
    /// Load_MainMenu_Assetbundles_Asyc resets it to zero before any load starts.
    /// </summary>
    int _load_count = 0;
    /// <summary>
    /// Total number of bundles queued for this entry. Load_MainMenu_Assetbundles_Asyc overwrites it
    /// with the size of the pending list, and the load callback compares progress against it.
    /// </summary>
    int _max_main_menu_load_count = 1;
    /// <summary>
    /// Bundle/asset pairs still waiting to load. Each completion callback removes its pair, the
    /// watchdog re-requests whatever remains, and an empty list means every lobby bundle has
    /// loaded.
    /// </summary>
    List<Key_Value> _list_main_menu_asset_bundle = new List<Key_Value>();

    /// <summary>
    /// Handle of the running watchdog coroutine, kept so that the load callback can stop it and
    /// start a fresh one.
    /// </summary>
    IEnumerator _coroutine;
    /// <summary>
    /// Shop tab requested by ShowShop. It is stored because on first use the tab is applied from
    /// OnsubMenu only after the shop prefab exists.
    /// </summary>
    TAB_TYPE _tab_type;


    public StateMainMenu()
    {

    }

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    protected override void DoInit()
    {
        // Registers this state under the main menu state string. MainGame.ChangeState calls use
        // these constants to switch states.
        SetStateStr(CONSTANT.STATE_MAIN_MENU);
    }

    /// <summary>
    /// Starts the lobby. The hero, pet and UI bundle loads all run as parallel coroutines, so their
    /// callbacks can arrive in any order. Load_Hero_Async copes with this by polling until the main
    /// menu has been linked.
    /// </summary>
    protected override void DoEnter()
    {
        MainGame.Inst.Game_Section = GAME_SECTION.LOBBY;
        // Reads the hero saved in the user stats, so the lobby shows the last hero that was
        // selected.
        HERO_TYPE _hero = SavedData.Inst._user_stat.selected_hero_type;
        StartCoroutine(Load_Hero_Async(_hero));
        StartCoroutine(Load_Pet_Async());
        Debug.Log("StateMainMenu ------> DoEnter");

        // Starts the chain that ends in the main menu being instantiated and linked.
        // Load_Hero_Async waits on the result of this chain.
        StartCoroutine(Load_MainMenu_Assetbundles_Asyc());
        AudioController.PlayMusic(MainGame.Inst.GetSound("SOUND_BM_LOBBY_01"));
    }

    /// <summary>
    /// Queues the four lobby UI bundles, sets up the loading bar for that count and starts every
    /// load at once. Completion is tracked only through OnMainMenuAssetBundleLoadCallback.
    /// </summary>
    IEnumerator Load_MainMenu_Assetbundles_Asyc()
    {
        float wait_time = 0.1f;
        // Waits a tenth of a second before queueing anything, so the hero and pet coroutines
        // started earlier in DoEnter begin first.
        yield return new WaitForSeconds(wait_time);

        _list_main_menu_asset_bundle.Add(new Key_Value("ab_inst_ui", "ui_exp"));
        _list_main_menu_asset_bundle.Add(new Key_Value("ab_inst_ui", "ui_main_menu_ab"));
        _list_main_menu_asset_bundle.Add(new Key_Value("ab_inst_ui", "ui_select_normal_stage"));

        _list_main_menu_asset_bundle.Add(new Key_Value("ab_inst_ui", "ui_game_start"));

        // MAX COUNT DEFINE
        _max_main_menu_load_count = _list_main_menu_asset_bundle.Count;

        // The loading bar is sized to the number of queued bundles (four here) and starts at zero.
        // Each completion callback then advances it.
        LoadingUI.Inst.Show(true);
        LoadingUI.Inst.SetTitle("Loading");
        LoadingUI.Inst.SetMaxLoadingCount(_max_main_menu_load_count);
        LoadingUI.Inst.SetLoading(0);
        _load_count = 0;

        // Starts every load in the same frame without waiting. Callbacks can therefore arrive in
        // any order, and progress is derived from how many entries remain rather than from the
        // order they arrive in.
        for (int i = 0; i < _list_main_menu_asset_bundle.Count; ++i)
        {
            string asset_bundle = _list_main_menu_asset_bundle[i].GetKey();
            string asset_name = _list_main_menu_asset_bundle[i].GetValue();

            StartCoroutine(AssetBundleInstance.Inst.LoadAssetbundleAsync(
                asset_bundle,
                asset_name,
                OnMainMenuAssetBundleLoadCallback));
        }

        // Starts the watchdog after all the loads have been requested. It sleeps 10 seconds before
        // its first check, so a bundle that finishes quickly never triggers a reload.
        _coroutine = Couroutine_Login_AssetBundle_Check();
        StartCoroutine(_coroutine);
    }

    /// <summary>
    /// Completion handler for each lobby bundle load, including the reloads started by the
    /// watchdog. It updates progress and, once nothing is pending, builds the experience bar and
    /// the main menu.
    /// </summary>
    void OnMainMenuAssetBundleLoadCallback(string asset_bundle_name, string asset_name)
    {
        // Removes the finished pair by value. This depends on Key_Value equality matching a new
        // pair with the same bundle and asset names; if no entry matches, nothing is removed and
        // the progress count does not advance.
        _list_main_menu_asset_bundle.Remove(new Key_Value(asset_bundle_name, asset_name));

        // Progress is the number of entries no longer pending. For example, with 4 queued and 3
        // still in the list, the result is 4 - 3 = 1, and the bar shows 1 of 4.
        int _cur_load_count = _max_main_menu_load_count - _list_main_menu_asset_bundle.Count;

        LoadingUI.Inst.SetLoading(_cur_load_count);

        // Reached only when the list is empty, that is when the count equals the maximum, such as
        // 4 - 0 = 4. Until then each callback takes the else branch.
        if (_cur_load_count == _max_main_menu_load_count)
        {
            // The experience bar is instantiated first, so MenuExp.Inst normally exists by the
            // time the main menu callback calls RefreshUI.
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                "ab_inst_ui", "ui_exp",
                OnExpUI
            ));

            // Instantiates the main menu 0.6 seconds later through the delayed-call helper, then
            // hides the loading screen inside the same callback.
            DelayFunCallScale.Inst.CallBack(0.6f, new DelayParam(), (DelayParam param) =>
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                "ab_inst_ui", "ui_main_menu_ab",
                OnAssetBundleInstance_MainMenu_Callback
            ));

                // Fetches and plays four named effects 50 times each at position (0, -100, 0)
                // before the loading screen is hidden.
                for (int i = 0; i < 50; ++i)
                {
                    FxMakerController _fx_dopc_skill15_ellect01 = null;

                    _fx_dopc_skill15_ellect01 = FxEffectManager.Inst.GetFx("fx_dopc_skill15_ellect01");
                    _fx_dopc_skill15_ellect01.Play(new Vector3(0, -100, 0));

                    _fx_dopc_skill15_ellect01 = FxEffectManager.Inst.GetFx("stun");
                    _fx_dopc_skill15_ellect01.Play(new Vector3(0, -100, 0));

                    _fx_dopc_skill15_ellect01 = FxEffectManager.Inst.GetFx("fx_dot_slow");
                    _fx_dopc_skill15_ellect01.Play(new Vector3(0, -100, 0));

                    _fx_dopc_skill15_ellect01 = FxEffectManager.Inst.GetFx("stun_large");
                    _fx_dopc_skill15_ellect01.Play(new Vector3(0, -100, 0));
                }

                // Hides the loading UI with 0.7 passed as its second argument, after the main menu
                // instantiation has been started.
                LoadingUI.Inst.Show(false, 0.7f);
            });
        }
        else
        {
            // Restarts the watchdog after every completion that still leaves bundles pending. The
            // 10-second wait is therefore measured from the latest completion, not from the first
            // request.
            StopCoroutine(_coroutine);
            _coroutine = Couroutine_Login_AssetBundle_Check();
            StartCoroutine(_coroutine);
        }
    }

    /// <summary>
    /// Attaches MenuExp to the experience bar prefab only when no MenuExp.Inst exists yet. The
    /// lines that follow read MenuExp.Inst directly, so they rely on the added component having
    /// registered itself as Inst during AddComponent.
    /// </summary>
    void OnExpUI(GameObject obj, string asset_bundle_name, string asset_name)
    {
        if (MenuExp.Inst == null)
        {
            WeakReference weak = new WeakReference(obj.AddComponent<MenuExp>());
            MenuExp menu_exp = weak.Target as MenuExp;

            // Parents the bar under UI layer 2 and resets its local position and scale, so the
            // prefab appears at its authored layout under that root.
            MenuExp.Inst.TransformRef.parent = MainGame.Inst._ui_root_layer_2.transform;
            MenuExp.Inst.TransformRef.localPosition = Vector3.zero;
            MenuExp.Inst.TransformRef.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Replaces the lobby hero with the given type, saves that choice, and once the main menu is
    /// linked tells it which hero is selected. Button handlers, SelectFighter, SelectAssassin and
    /// ChangeParts all reuse this routine.
    /// </summary>
    IEnumerator Load_Hero_Async(HERO_TYPE hero_type)
    {
        // Effects on the old model's Character_Parts are recycled before the object is destroyed,
        // so they are not destroyed along with it.
        if (_hero_on_menu != null)
        {
            Character_Parts _cp = _hero_on_menu.GetComponent<Character_Parts>();
            if (_cp != null)
                _cp.RecycleEffect();

            GameObject.Destroy(_hero_on_menu.gameObject);
        }


        // The choice is written to user stats and saved immediately, before the new model is
        // loaded, so the next lobby entry in DoEnter picks it up.
        _hero_type = hero_type;
        SavedData.Inst._user_stat.selected_hero_type = _hero_type;
        SavedData.Inst.GetCurSelectedHeroStat();
        SavedData.Inst.SaveAll();



        // Only FIGHTER and ASSASSIN map to a model prefab. Any other type spawns nothing, but the
        // coroutine still waits and still selects that type on the main menu.
        if (_hero_type == HERO_TYPE.FIGHTER)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_pc", "pc_m_1_ab",
                    OnHeroBundleCallback
         ));
        }
        else if (_hero_type == HERO_TYPE.ASSASSIN)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_pc", "pc_f_1_ab",
                    OnHeroBundleCallback
                ));
        }

        // Polls every 0.1 seconds until DoLinkMenu has set the main menu. On first entry the main
        // menu is created only after all lobby bundles have loaded.
        while(_menu_main_menu == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Syncs the hero selection shown on the menu, then refreshes the experience bar.
        _menu_main_menu.SelectHero(_hero_type);

        MenuExp.Inst.RefreshUI();
    }

    /// <summary>
    /// Does the same model swap as Load_Hero_Async, but neither writes nor saves the selection, and
    /// after the wait it does not update the main menu or the experience bar.
    /// </summary>
    IEnumerator Load_Hero_Async2(HERO_TYPE hero_type)
    {
        if (_hero_on_menu != null)
        {
            Character_Parts _cp = _hero_on_menu.GetComponent<Character_Parts>();
            if (_cp != null)
                _cp.RecycleEffect();

            GameObject.Destroy(_hero_on_menu.gameObject);
        }


        _hero_type = hero_type;

        if (_hero_type == HERO_TYPE.FIGHTER)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_pc", "pc_m_1_ab",
                    OnHeroBundleCallback
         ));
        }
        else if (_hero_type == HERO_TYPE.ASSASSIN)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_pc", "pc_f_1_ab",
                    OnHeroBundleCallback
                ));
        }

        while (_menu_main_menu == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Replaces the lobby pet with whichever pet the user stats mark as equipped.
    /// </summary>
    IEnumerator Load_Pet_Async()
    {
        // Waits until the end of the frame before destroying the old pet and spawning the new one.
        yield return new WaitForEndOfFrame();

        if (_pet_on_menu != null)
            GameObject.Destroy(_pet_on_menu.gameObject);


        // PET_1 to PET_4 map to the asset names pet_1 to pet_4. Any other equipped value leaves
        // the name empty.
        string _pet_to_load = string.Empty;

        if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_1)
            _pet_to_load = "pet_1";
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_2)
            _pet_to_load = "pet_2";
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_3)
            _pet_to_load = "pet_3";
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_4)
            _pet_to_load = "pet_4";

        // OnPetBundleCallback sets up the spawned object, so _pet_on_menu stays pointing at the
        // destroyed pet until that callback runs.
        StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                "ab_inst_pet", _pet_to_load,
                OnPetBundleCallback
     ));

    }

    /// <summary>
    /// Places the spawned pet under UI layer 1 and attaches PetOnMainMenu with the equipped pet
    /// type.
    /// </summary>
    void OnPetBundleCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;

        WeakReference weak = new WeakReference(obj.AddComponent<PetOnMainMenu>());
        _pet_on_menu = weak.Target as PetOnMainMenu;
        _pet_on_menu.Pet_Type = SavedData.Inst._user_stat.cur_equipped_pet;

        // Registering the pet for lobby cleanup means DoExit's DeleteLobbyObjects removes it.
        MainGame.Inst.AddLobbyObjectToDelete(obj);
    }

    /// <summary>
    /// Sets up a spawned hero model. It parents the model to UI layer 1, attaches the display and
    /// part components, applies the saved appearance and registers the model for lobby cleanup.
    /// </summary>
    void OnHeroBundleCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
        // HeroOnMainMenu is added only if the prefab lacks it. The type and the back-reference to
        // this state are then set on _hero_on_menu.
        if (obj.GetComponent<HeroOnMainMenu>() == null)
        {
            WeakReference weak = new WeakReference(obj.AddComponent<HeroOnMainMenu>());
            _hero_on_menu = weak.Target as HeroOnMainMenu;
        }

        _hero_on_menu.HeroType = _hero_type;
        _hero_on_menu.stateMain = this;

        // Character_Parts is given the bundle name "ab_inst_pc", the same bundle the hero models
        // come from.
        WeakReference weak_cp = new WeakReference(obj.AddComponent<Character_Parts>());
        Character_Parts _cp = weak_cp.Target as Character_Parts;
        _cp._asset_bundle_name = "ab_inst_pc";

        // Both hero types go through the same appearance call, which uses the current type and the
        // new Character_Parts.
        if (_hero_type == HERO_TYPE.FIGHTER)
        {
            HelperClass.ChangeMyHeroAppearence(_hero_type, _cp);
        }
        else if (_hero_type == HERO_TYPE.ASSASSIN)
        {
            HelperClass.ChangeMyHeroAppearence(_hero_type, _cp);
        }

        // Registered for lobby cleanup, like the pet and the main menu, so that leaving the state
        // removes it.
        MainGame.Inst.AddLobbyObjectToDelete(obj);
    }

    /// <summary>
    /// Watchdog for stalled lobby bundles. It ends on its own once the pending list is empty.
    /// </summary>
    IEnumerator Couroutine_Login_AssetBundle_Check()
    {
        while (_list_main_menu_asset_bundle.Count > 0)
        {
            // Waits 10 seconds, then unloads and re-requests every pair still pending. Each
            // re-request reports to the same callback, which restarts this coroutine.
            yield return new WaitForSeconds(10);

            for (int i = 0; i < _list_main_menu_asset_bundle.Count; ++i)
            {
                string asset_bundle = _list_main_menu_asset_bundle[i].GetKey();
                string asset_name = _list_main_menu_asset_bundle[i].GetValue();

                // Unloads the bundle before requesting it again, so the retry starts a fresh load
                // rather than reusing the earlier request.
                AssetBundles.AssetBundleManager.UnloadAssetBundle(asset_bundle);

                StartCoroutine(AssetBundleInstance.Inst.LoadAssetbundleAsync(
                    asset_bundle,
                    asset_name,
                    OnMainMenuAssetBundleLoadCallback));
            }
        } //end of while
    }

    /// <summary>
    /// Shows the synopsis popup and switches the music to the synopsis track. On first use,
    /// OnsubMenu performs both steps after instantiation.
    /// </summary>
    public void Popup_Synobsys()
    {
        if (_menu_mainmenu_synobsys == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_synopsys",
                    OnsubMenu
         ));
        }
        else
        {

            MainGame.Inst.AddPopup(PopupKind.Synobsys, _menu_mainmenu_synobsys.gameObject);

            AudioController.PlayMusic(MainGame.Inst.GetSound("SOUND_BM_SYNOBSYS"));
            _menu_mainmenu_synobsys.Show(true, 0.0f);
        }
    }

    /// <summary>
    /// Handles the instantiated main menu. It attaches and links Menu_MainMenu, runs its badge
    /// checks, shows it, and on days when a daily reward is available also opens the attendance
    /// popup and rolls the daily missions.
    /// </summary>
    void OnAssetBundleInstance_MainMenu_Callback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        // Advances the loading counter that was reset before the bundle loads started.
        ++_load_count;

        LoadingUI.Inst.SetLoading(_load_count);

        // Only an object whose name contains "ui_main_menu_ab" gets the menu component. The
        // transform reset and cleanup registration below apply to any object that arrives here.
        if (obj.name.Contains("ui_main_menu_ab"))
        {
            obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;

            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu>());
            Menu_MainMenu menu_main_menu = weak.Target as Menu_MainMenu;

            menu_main_menu.randombox_new_check();
            menu_main_menu.hero_new_check();
            menu_main_menu.bag_new_check();
            menu_main_menu.mail_new_check();
            menu_main_menu.achievement_new_check();

            // Links the menu through the state MainGame holds as its main menu state. DoLinkMenu
            // then stores the menu in _menu_main_menu, which ends the polling in Load_Hero_Async.
            MainGame.Inst._state_main_menu.LinkMenu(menu_main_menu);
            menu_main_menu.Show(true, 0f);

            // When a daily reward can be claimed, the attendance popup opens automatically, and
            // the daily missions and achievements are set up for the day.
            if (HelperClass.IsDailyReawardPossible())
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                "ab_inst_ui", "ui_main_menu_daily_check",
                OnsubMenu
                ));

                SetDailyMission();
            }
        }

        // The local transform is reset after the new parent is assigned, so the menu sits exactly
        // at the root of UI layer 1.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        MainGame.Inst.AddLobbyObjectToDelete(obj);

        // Refreshes the experience bar only if it already exists. The bar is instantiated earlier
        // than the main menu, but its callback is not awaited.
        if (MenuExp.Inst != null)
            MenuExp.Inst.RefreshUI();
    }

    /// <summary>
    /// Fills today's four daily missions and six achievement slots into the game stats, resets each
    /// current count to zero and saves. It is called only when a daily reward is possible, so the
    /// counts reset at most once per claimable day.
    /// </summary>
    private void SetDailyMission()
    {
        Scriptable_DailyMission dailyMission = MainGame.Inst.GetScriptableObject("daily_mission") as Scriptable_DailyMission;
        DateTime now = DateTime.Now;
        DayOfWeek day = now.DayOfWeek;
        // The element key is the English day name from DayOfWeek.ToString(). For example,
        // DayOfWeek.Monday gives "Monday".
        Scriptable_DailyMission_Element element = dailyMission.GetElement(day.ToString());

        // The localized mission text is used as a format string with the target count as {0}. For
        // example, a text of "Kill {0}" with a count of 30 becomes "Kill 30".
        SavedData.Inst._game_stat.mission_1_name = string.Format(HelperClass.GetText(element.mission_1_name), element.mission_1_count);
        SavedData.Inst._game_stat.mission_1_type = element.mission_1_type;
        SavedData.Inst._game_stat.mission_1_total_count = element.mission_1_count;
        SavedData.Inst._game_stat.mission_1_cur_count = 0;

        SavedData.Inst._game_stat.mission_2_name = string.Format(HelperClass.GetText(element.mission_2_name), element.mission_2_count);
        SavedData.Inst._game_stat.mission_2_type = element.mission_2_type;
        SavedData.Inst._game_stat.mission_2_total_count = element.mission_2_count;
        SavedData.Inst._game_stat.mission_2_cur_count = 0;

        SavedData.Inst._game_stat.mission_3_name = string.Format(HelperClass.GetText(element.mission_3_name), element.mission_3_count);
        SavedData.Inst._game_stat.mission_3_type = element.mission_3_type;
        SavedData.Inst._game_stat.mission_3_total_count = element.mission_3_count;
        SavedData.Inst._game_stat.mission_3_cur_count = 0;

        SavedData.Inst._game_stat.mission_4_name = string.Format(HelperClass.GetText(element.mission_4_name), element.mission_4_count);
        SavedData.Inst._game_stat.mission_4_type = element.mission_4_type;
        SavedData.Inst._game_stat.mission_4_total_count = element.mission_4_count;
        SavedData.Inst._game_stat.mission_4_cur_count = 0;

        AchievementManager.Inst.AchievementDataCreate();
        Dictionary<MISSION_TYPE, List<Scriptable_Achievement_Element>> achievementDic = AchievementManager.Inst.GetAchievement_Dic();

        // Achievement indexes are stored 1-based, so 1 selects element 0 of that mission type's
        // list. The index must be between 1 and the list length, or the list lookup throws.
        Scriptable_Achievement_Element achievementElement = achievementDic[MISSION_TYPE.MONSTER_KILL][SavedData.Inst._game_stat.achievement_1_index - 1];
        SavedData.Inst._game_stat.achievement_1_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_1_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_1_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_1_cur_count = 0;

        achievementElement = achievementDic[MISSION_TYPE.CONSUME_ITEM_USE][SavedData.Inst._game_stat.achievement_2_index - 1];
        SavedData.Inst._game_stat.achievement_2_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_2_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_2_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_2_cur_count = 0;

        achievementElement = achievementDic[MISSION_TYPE.GOLD_BOX_OPEN][SavedData.Inst._game_stat.achievement_3_index - 1];
        SavedData.Inst._game_stat.achievement_3_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_3_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_3_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_3_cur_count = 0;

        achievementElement = achievementDic[MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL][SavedData.Inst._game_stat.achievement_4_index - 1];
        SavedData.Inst._game_stat.achievement_4_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_4_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_4_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_4_cur_count = 0;

        achievementElement = achievementDic[MISSION_TYPE.SPIRIT_GET][SavedData.Inst._game_stat.achievement_5_index - 1];
        SavedData.Inst._game_stat.achievement_5_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_5_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_5_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_5_cur_count = 0;

        achievementElement = achievementDic[MISSION_TYPE.PVP_WIN][SavedData.Inst._game_stat.achievement_6_index - 1];
        SavedData.Inst._game_stat.achievement_6_name = string.Format(HelperClass.GetText(achievementElement.achievement_name), achievementElement.condition);
        SavedData.Inst._game_stat.achievement_6_type = achievementElement.achievement_type;
        SavedData.Inst._game_stat.achievement_6_total_count = achievementElement.condition;
        SavedData.Inst._game_stat.achievement_6_cur_count = 0;

        // A single save after all ten slots are written, so the new daily data is persisted at
        // once.
        SavedData.Inst.SaveAll();
    }

    void Delayed_ChangeState(DelayParam obj)
    {
    }

    protected override void DoProcess()
    {

    }


    /// <summary>
    /// Recycles every effect and destroys every object registered through AddLobbyObjectToDelete:
    /// the hero, the pet and the main menu objects.
    /// </summary>
    protected override void DoExit()
    {
        FxEffectManager.Inst.RecycleAll();
        MainGame.Inst.DeleteLobbyObjects();
    }
    Item_Inven _item_inven;
    /// <summary>
    /// Opens the discard popup for an inventory item. The item is stored first, because on first
    /// use OnsubMenu applies it only after the prefab has loaded.
    /// </summary>
    public void AbandonPopup(Item_Inven item_inven)
    {
        _item_inven = item_inven;

        if (_menu_abandon == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_abandon",
                    OnsubMenu
         ));
        }
        else
        {
            _menu_abandon.SetAbandonItem(_item_inven);
            _menu_abandon.Show(true);
            MainGame.Inst.AddPopup(PopupKind.Abandon, _menu_abandon.gameObject);
        }
    }

    string _item;
    List<Item_Consume> _list_consume_item;
    List<Item_Heart> _list_heart_item;
    /// <summary>
    /// Opens the quantity popup for consumable items. The item key and list are stored for
    /// OnsubMenu, which on first use picks the list by matching the key against the
    /// "btn_purchase_item_" prefix.
    /// </summary>
    public void ShopItemCountPopup(string itemkind, List<Item_Consume> list)
    {
        _item = itemkind;
        _list_consume_item = list;

        if (_menu_shopitemcount == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_shopitemcount",
                    OnsubMenu
         ));
        }
        else
        {
            _menu_shopitemcount.SetItem(itemkind, list);
            _menu_shopitemcount.Show(true);
            MainGame.Inst.AddPopup(PopupKind.Shop_count, _menu_shopitemcount.gameObject);
        }
    }

    public void ShopItemCountPopup(string itemkind, List<Item_Heart> list)
    {
        // The heart button "btn_purchase_heart_2" shows a rewarded ad with the "heart" placement
        // instead of opening the quantity popup.
        if (itemkind == "btn_purchase_heart_2")
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("heart");
            return;
        }
        
        // Other heart keys are stored for OnsubMenu, which picks the heart list when the key
        // contains "btn_purchase_heart_".
        _item = itemkind;
        _list_heart_item = list;

        if (_menu_shopitemcount == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_shopitemcount",
                    OnsubMenu
         ));
        }
        else
        {
            _menu_shopitemcount.SetItem(itemkind, list);
            _menu_shopitemcount.Show(true);
            MainGame.Inst.AddPopup(PopupKind.Shop_count, _menu_shopitemcount.gameObject);
        }
    }

    /// <summary>
    /// Boss stage and name passed to BossStartPopup. They are copied into the boss start menu
    /// whenever that menu is created or shown, including from the boss stage select path.
    /// </summary>
    string boss_stage = string.Empty;
    string boss_name = string.Empty;

    /// <summary>
    /// Opens the boss start popup for the given stage and name. When the popup is reused, the data
    /// is set on it before Show.
    /// </summary>
    public void BossStartPopup(string stage, string name)
    {
        boss_stage = stage;
        boss_name = name;
        if (_menu_boss_start == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_bossstage_start",
                    OnsubMenu
         ));
        }
        else
        {
            MainGame.Inst.AddPopup(PopupKind.Boss_start, _menu_boss_start.gameObject);
            _menu_boss_start.boss_stage = boss_stage;
            _menu_boss_start.SetDate(boss_stage, boss_name);
            _menu_boss_start.Show(true);
        }
    }


    /// <summary>
    /// Opens the infinity start popup, instantiating it on first use.
    /// </summary>
    public void InfinityStartPopup()
    {
        if (_menu_Infinity_start == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_infinity_start",
                    OnsubMenu
         ));
        }
        else
        {
            MainGame.Inst.AddPopup(PopupKind.Infinity_start, _menu_Infinity_start.gameObject);
            _menu_Infinity_start.Show(true);
        }
    }

    /// <summary>
    /// Opens the PvP reward popup, instantiating it on first use.
    /// </summary>
    public void PvPRewardPopup()
    {
        if (_menu_pvp_reward == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_pvp_reward",
                    OnsubMenu
         ));
        }
        else
        {
            MainGame.Inst.AddPopup(PopupKind.PvP_reward, _menu_pvp_reward.gameObject);
            _menu_pvp_reward.Show(true);
        }
    }

    /// <summary>
    /// Opens the stage select popup that matches the pressed button name (boss, normal, PvP or
    /// infinite). Only the boss and normal branches play the button sound, and any other name does
    /// nothing.
    /// </summary>
    public void DungeonSelectUI(string name)
    {
        if (name.Equals("btn_start_boss")) // 보스
        {
            AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

            if (_menu_boss_stage == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_select_boss_stage",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Boss_stage, _menu_boss_stage.gameObject);
                // When the boss stage list is reopened, any existing boss start menu gets the most
                // recently stored boss_stage again.
                if (_menu_boss_start != null)
                {
                    _menu_boss_start.boss_stage = boss_stage;
                }
                _menu_boss_stage.Show(true);
            }
        }
        else if (name.Equals("btn_start_normal")) // 일반
        {
            AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

            if (_menu_normal_stage == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_select_normal_stage",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Stage, _menu_normal_stage.gameObject);
                _menu_normal_stage.Show(true);
            }
        }
        else if (name.Equals("btn_start_pvp")) // pvp
        {

            if (_menu_pvp_start == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_pvp",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.PvP, _menu_pvp_start.gameObject);
                _menu_pvp_start.Show(true);
            }
        }
        else if(name.Equals("btn_start_infinite")) // 어비스(무한)
        {
            if (_menu_mainmenu_selectinfinity == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_select_infinity_stage",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Infinity_select, _menu_mainmenu_selectinfinity.gameObject);
                _menu_mainmenu_selectinfinity.Show(true);
            }
        }
    }

    /// <summary>
    /// Dispatches lobby button releases by exact GameObject name. The hero switch buttons are
    /// tested in a separate chain, so they are checked on every release alongside the menu buttons.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        if (go == null)
            return;

        // btn_left and btn_right switch the lobby hero to the fighter or the assassin, playing the
        // appear effect first.
        if (go.name.Equals("btn_left"))
        {
            HeroAppearFx();
            StartCoroutine(Load_Hero_Async(HERO_TYPE.FIGHTER));
        }
        else if (go.name.Equals("btn_right"))
        {
            HeroAppearFx();
            StartCoroutine(Load_Hero_Async(HERO_TYPE.ASSASSIN));
        }



        #region mainmenu btn
        if (go.name.Equals("btn_hero")) // 영웅 능력
        {
            if (_menu_hero == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_hero_ab",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Hero, _menu_hero.gameObject);
                _menu_hero.Show(true);
            }
        }
        else if (go.name.Equals("btn_pet")) // 펫
        {
            if (_menu_pet == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_pet",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Pet, _menu_pet.gameObject);
                _menu_pet.Show(true);
            }
        }

        else if (go.name.Equals("btn_bag")) // 인벤토리
        {
            if (_menu_bag == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_bag",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Bag, _menu_bag.gameObject);
                _menu_bag.Show(true);
            }
        }
        else if (go.name.Equals("btn_shop")) // 상점
        {
            // The shop button always opens on the CROWN tab.
            ShowShop(TAB_TYPE.CROWN);
        }

        else if (go.name.Equals("btn_mail")) // 우편함
        {
            if (_menu_mail == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_mail",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Mail, _menu_mail.gameObject);
                _menu_mail.Show(true);
            }
        }
        else if (go.name.Equals("btn_event")) // 이벤트
        {
            if (_menu_event == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_event",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Event, _menu_event.gameObject);
                _menu_event.Show(true);
            }
        }
        else if (go.name.Equals("btn_option")) // 옵션
        {
            if (_menu_option == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_option",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Option, _menu_option.gameObject);
                _menu_option.Show(true);
            }
        }
        else if (go.name.Equals("btn_gawi_bawi_bo")) // 가위바위보
        {
            if (_menu_gawibawibo == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_gawibawibo",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.ABC, _menu_gawibawibo.gameObject);
                _menu_gawibawibo.Show(true);
            }
        }
        else if (go.name.Equals("btn_dayily_check")) // 출석
        {
            if (_menu_daily_check == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_daily_check",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Daily_check, _menu_daily_check.gameObject);
                _menu_daily_check.Show(true);
            }
        }
        else if (go.name.Equals("btn_mission")) // 일일 미션
        {
            if (_menu_mission == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_mission",
                    OnsubMenu
                ));
            }
            else
            {
                MainGame.Inst.AddPopup(PopupKind.Mission, _menu_mission.gameObject);
                _menu_mission.Show(true);
            }
        }
        else if (go.name.Equals("btn_randombox")) // 뽑기
        {
            if (_menu_randombox == null)
            {
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_randombox",
                    OnsubMenu
                ));
            }
            else
            {
                // A reused random box popup is refreshed after being shown. On first use,
                // OnsubMenu instead links it into RandomBoxSlotManager.
                MainGame.Inst.AddPopup(PopupKind.RandomBox, _menu_randombox.gameObject);
                _menu_randombox.Show(true);
                _menu_randombox.RefreshUI();
            }
        }
        #endregion
    }

    /// <summary>
    /// Public entry points for switching the hero; they behave the same as the btn_left and
    /// btn_right handlers.
    /// </summary>
    public void SelectFighter()
    {
        HeroAppearFx();
        StartCoroutine(Load_Hero_Async(HERO_TYPE.FIGHTER));
    }

    public void SelectAssassin()
    {
        HeroAppearFx();
        StartCoroutine(Load_Hero_Async(HERO_TYPE.ASSASSIN));
    }

    /// <summary>
    /// Opens the shop on the given tab. The tab is stored so that a first-time open can apply it
    /// once OnsubMenu has built the shop.
    /// </summary>
    public void ShowShop(TAB_TYPE tab_type)
    {
        _tab_type = tab_type;

        if (_menu_shop == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_main_menu_shop",
                    OnsubMenu
         ));
        }
        else
        {
            _menu_shop.Show(true);
            _menu_shop.ShowTab(_tab_type);
            MainGame.Inst.AddPopup(PopupKind.Shop, _menu_shop.gameObject);
        }

        // For the CONSUME tab, the shop's drag amount for consumables is set 0.5 seconds later
        // through the delayed-call helper, whether the shop was reused or is still being
        // instantiated.
        if(_tab_type == TAB_TYPE.CONSUME)
            DelayFunCallScale.Inst.CallBack(0.5f, new DelayParam(), (obj) =>
            {
                _menu_shop.SetDragAmountToConsumeItem();
            });
    }

    /// <summary>
    /// Plays the hero appear effect on the NGUI layer under UI layer 1. All layers of the effect
    /// object are changed so the UI camera renders it.
    /// </summary>
    private static void HeroAppearFx()
    {
        FxMakerController _fx_rezen_ngui = FxEffectManager.Inst.GetFx("fx_rezen_ngui");
        _fx_rezen_ngui.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
        DevelopeCommon.DevCommon.ChangeAllLayers(_fx_rezen_ngui.gameObject, LayerMask.NameToLayer("NGUI"));
        // Played at a fixed local offset under the UI root.
        _fx_rezen_ngui.PlayLoaclPosition(new Vector3(-320.0f, -780.0f, -1200.0f));
    }

    /// <summary>
    /// Switches to the P2P game state, then sets the game mode to P2P.
    /// </summary>
    private void OnServerConnected(bool obj)
    {
        MainGame.Inst.ChangeState(CONSTANT.STATE_GAME_P2P);
        MainGame.Inst.Game_Mode = GAME_MODE.P2P;

    }


    /// <summary>
    /// Attaches the menu component to a newly instantiated popup prefab, chosen by asset name. For
    /// each type it shows the menu, links it back to this state and registers it with MainGame's
    /// popup list. The shared tail then parents every popup under UI layer 2.
    /// </summary>
    void OnsubMenu(GameObject obj, string asset_bundle_name, string asset_name)
    {
        if (asset_name.Equals("ui_main_menu_synopsys"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Synobsys>());
            _menu_mainmenu_synobsys = weak.Target as Menu_MainMenu_Synobsys;
            _menu_mainmenu_synobsys.Show(true, 0.0f);
            _menu_mainmenu_synobsys.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Synobsys, _menu_mainmenu_synobsys.gameObject);

            AudioController.PlayMusic(MainGame.Inst.GetSound("SOUND_BM_SYNOBSYS"));
        }
        else if (asset_name.Equals("ui_game_start"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_GameStart>());
            _menu_game_start = weak.Target as Menu_MainMenu_GameStart;
            _menu_game_start.Show(true);
            _menu_game_start.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Stage_buff, _menu_game_start.gameObject);
        }


        else if (asset_name.Equals("ui_select_normal_stage"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_SelectNormalStage>());
            _menu_normal_stage = weak.Target as Menu_MainMenu_SelectNormalStage;
            _menu_normal_stage.Show(true);
            _menu_normal_stage.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Stage, _menu_normal_stage.gameObject);
        }

        else if (asset_name.Equals("ui_select_boss_stage"))
        {
            // If the boss start menu already exists, the stored boss stage and name are pushed to
            // it before the boss stage list opens.
            if(_menu_boss_start != null)
            {
                _menu_boss_start.boss_stage = boss_stage;
                _menu_boss_start.SetDate(boss_stage, boss_name);
            }

            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_SelectBossStage>());
            _menu_boss_stage = weak.Target as Menu_MainMenu_SelectBossStage;
            _menu_boss_stage.Show(true);
            _menu_boss_stage.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Boss_stage, _menu_boss_stage.gameObject);
        }
        else if (asset_name.Equals("ui_select_infinity_stage"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_SelectInfinity>());
            _menu_mainmenu_selectinfinity = weak.Target as Menu_MainMenu_SelectInfinity;
            _menu_mainmenu_selectinfinity.Show(true);
            _menu_mainmenu_selectinfinity.LinkStateToMenu(this);
        }
        else if (asset_name.Equals("ui_infinity_start"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Infinity>());
            _menu_Infinity_start = weak.Target as Menu_MainMenu_Infinity;
            _menu_Infinity_start.Show(true);
            _menu_Infinity_start.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Infinity_start, _menu_Infinity_start.gameObject);
        }
        else if (asset_name.Equals("ui_bossstage_start"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_BossStart>());
            _menu_boss_start = weak.Target as Menu_MainMenu_BossStart;
            _menu_boss_start.boss_stage = boss_stage;
            _menu_boss_start.SetDate(boss_stage, boss_name);
            _menu_boss_start.Show(true);
            _menu_boss_start.LinkStateToMenu(this);

            MainGame.Inst.AddPopup(PopupKind.Boss_start, _menu_boss_start.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_pvp"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_PvP>());
            _menu_pvp_start = weak.Target as Menu_MainMenu_PvP;
            _menu_pvp_start.Show(true);
            _menu_pvp_start.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.PvP, _menu_pvp_start.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_pvp_reward"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_PvP_Reward>());
            _menu_pvp_reward = weak.Target as Menu_PvP_Reward;
            _menu_pvp_reward.Show(true);
            _menu_pvp_reward.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.PvP_reward, _menu_pvp_reward.gameObject);
        }
        else if (asset_name.Equals("ui_hero_ab"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_Hero>());
            _menu_hero = weak.Target as Menu_Hero;
            _menu_hero.Show(true);
            _menu_hero.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Hero, _menu_hero.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_pet"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Pet>());
            _menu_pet = weak.Target as Menu_MainMenu_Pet;
            _menu_pet.Show(true);
            _menu_pet.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Pet, _menu_pet.gameObject);
        }

        else if (asset_name.Equals("ui_main_menu_bag"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Bag>());
            _menu_bag = weak.Target as Menu_MainMenu_Bag;
            _menu_bag.Show(true);
            _menu_bag.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Bag, _menu_bag.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_shop"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Shop>());
            _menu_shop = weak.Target as Menu_MainMenu_Shop;
            _menu_shop.Show(true);
            _menu_shop.LinkStateToMenu(this);
            // The stored tab is applied 0.1 seconds after creation through the delayed-call
            // helper, not in the same frame as Show.
            DelayFunCallScale.Inst.CallBack(0.1f, new DelayParam(), (DelayParam param) =>
            {
                _menu_shop.ShowTab(_tab_type);
            });
            MainGame.Inst.AddPopup(PopupKind.Shop, _menu_shop.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_mail"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Mail>());
            _menu_mail = weak.Target as Menu_MainMenu_Mail;
            _menu_mail.Show(true);
            _menu_mail.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Mail, _menu_mail.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_event"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Event>());
            _menu_event = weak.Target as Menu_MainMenu_Event;
            _menu_event.Show(true);
            _menu_event.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Event, _menu_event.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_option"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Option>());
            _menu_option = weak.Target as Menu_MainMenu_Option;
            _menu_option.Show(true);
            _menu_option.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Option, _menu_option.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_gawibawibo"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Gawibawibo>());
            _menu_gawibawibo = weak.Target as Menu_MainMenu_Gawibawibo;
            _menu_gawibawibo.Show(true);
            _menu_gawibawibo.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.ABC, _menu_gawibawibo.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_mission"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_DailyMission>());
            _menu_mission = weak.Target as Menu_MainMenu_DailyMission;
            _menu_mission.Show(true);
            _menu_mission.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Mission, _menu_mission.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_daily_check"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_DailyCheck>());
            _menu_daily_check = weak.Target as Menu_MainMenu_DailyCheck;
            _menu_daily_check.Show(true);
            _menu_daily_check.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Daily_check, _menu_daily_check.gameObject);
        }

        else if (asset_name.Equals("ui_main_menu_randombox"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_RandomBox>());
            _menu_randombox = weak.Target as Menu_MainMenu_RandomBox;
            _menu_randombox.Show(true);
            _menu_randombox.LinkStateToMenu(this);
            // The random box slot manager is given this menu so it can reach the popup.
            RandomBoxSlotManager.Inst._menu_randombox = _menu_randombox;
            MainGame.Inst.AddPopup(PopupKind.RandomBox, _menu_randombox.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_shopitemcount"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_ShopItemCount>());
            _menu_shopitemcount = weak.Target as Menu_MainMenu_ShopItemCount;

            // The key prefix decides which stored list is passed. A key that matches neither
            // prefix opens the popup without calling SetItem.
            if (_item.Contains("btn_purchase_item_"))
            {
                _menu_shopitemcount.SetItem(_item, _list_consume_item);
            }
            else if(_item.Contains("btn_purchase_heart_"))
            {
                _menu_shopitemcount.SetItem(_item, _list_heart_item);
            }
            _menu_shopitemcount.Show(true);
            _menu_shopitemcount.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Shop_count, _menu_shopitemcount.gameObject);
        }
        else if (asset_name.Equals("ui_main_menu_abandon"))
        {
            WeakReference weak = new WeakReference(obj.AddComponent<Menu_MainMenu_Abandon>());
            _menu_abandon = weak.Target as Menu_MainMenu_Abandon;
            _menu_abandon.SetAbandonItem(_item_inven);
            _menu_abandon.Show(true);
            _menu_abandon.LinkStateToMenu(this);
            MainGame.Inst.AddPopup(PopupKind.Abandon, _menu_abandon.gameObject);
        }

        // Runs for every asset name, including names that match no branch. Each popup is moved
        // under UI layer 2 and its local transform is reset.
        obj.transform.parent = MainGame.Inst._ui_root_layer_2.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
    }

    protected override void DoOnInputSubmit(GameObject go, string str_input)
    {
    }

    protected override void DoOnInputChanged(GameObject go)
    {
    }

    /// <summary>
    /// Accessors for cached menus. Each returns null until that menu has been instantiated.
    /// </summary>
    public Menu_MainMenu_Gawibawibo GetABC()
    {
        return _menu_gawibawibo;
    }

    public Menu_MainMenu GetMainMenu()
    {
        return _menu_main_menu;
    }

    public Menu_MainMenu_Shop GetShop()
    {
        return _menu_shop;
    }

    public Menu_MainMenu_GameStart GetGameStart()
    {
        return _menu_game_start;
    }

    public Menu_MainMenu_Infinity GetInfinity()
    {
        return _menu_Infinity_start;
    }

    /// <summary>
    /// Stores the linked main menu and links it back to this state. Load_Hero_Async waits for this
    /// assignment before selecting the hero.
    /// </summary>
    protected override void DoLinkMenu(Menu menu)
    {
        _menu_main_menu = menu as Menu_MainMenu;
        _menu_main_menu.LinkStateToMenu(this);
    }

    /// <summary>
    /// Plays the appear effect and reloads the hero of the current _hero_type, so the model is
    /// rebuilt with HelperClass.ChangeMyHeroAppearence.
    /// </summary>
    public void ChangeParts(HERO_TYPE hero_type)
    {
        HeroAppearFx();

        if (_hero_type == HERO_TYPE.FIGHTER)
        {
            StartCoroutine(Load_Hero_Async(HERO_TYPE.FIGHTER));
        }
        else if (_hero_type == HERO_TYPE.ASSASSIN)
        {
            StartCoroutine(Load_Hero_Async(HERO_TYPE.ASSASSIN));
        }
    }

    /// <summary>
    /// Reloads the lobby pet from the currently equipped pet in the user stats.
    /// </summary>
    public void ChangePet()
    {
        StartCoroutine(Load_Pet_Async());
    }

    public void CloseMenuInfinitySelect()
    {
        _menu_mainmenu_selectinfinity.Show(false);
    }

    /// <summary>
    /// Hides the stage select and game start popups, then prepares the stage gimmicks, sets the
    /// STAGE mode and switches to the game state. The selected stage was stored earlier by
    /// SelectStage.
    /// </summary>
    public void Start_Normal_Stage_Game()
    {
        _menu_normal_stage.Show(false);
        _menu_game_start.Show(false);

        // The gimmick box is prepared and the mode is assigned before ChangeState is called.
        GimmickManager.Inst.SetStageGimmickBox(GAME_MODE.STAGE);

        MainGame.Inst.Game_Mode = GAME_MODE.STAGE;
        MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);
    }

    /// <summary>
    /// Sets the boss raid mode and switches to the game state, then hides the boss stage list.
    /// </summary>
    public void SelectBossStage(int stage_count)
    {
        MainGame.Inst.Game_Mode = GAME_MODE.BOSS_RAID;
        MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);
        _menu_boss_stage.Show(false);
    }

    public void CloseMenuBossState()
    {
        _menu_boss_stage.Show(false);

    }
    /// <summary>
    /// Records the chosen normal stage in StaticClass_InGame and opens the game start popup.
    /// </summary>
    public void SelectStage(int stage_count)
    {
        // The helper converts the menu input into a stage number.
        int _sel_stage = HelperClass.GetSelectedStageByStageInput(stage_count);

        // The index is zero-based and the name is one-based. For example, stage 3 gives
        // STAGE_INDEX 2 and STAGE_NORMAL "stage_3".
        StaticClass_InGame.STAGE_INDEX = _sel_stage - 1;
        StaticClass_InGame.STAGE_NORMAL = string.Format("stage_{0}", _sel_stage);

        if (_menu_game_start == null)
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(
                    "ab_inst_ui", "ui_game_start",
                    OnsubMenu
         ));
        }
        else
        {
            MainGame.Inst.AddPopup(PopupKind.Stage_buff, _menu_game_start.gameObject);
            _menu_game_start.Show(true);
        }
    }

    public void CloseMenuNormalState()
    {
        _menu_normal_stage.Show(false);
    }
}
