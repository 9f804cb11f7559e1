/*
 * Drives the login state. On entry it loads the game's data tables and two shared asset bundles
 * behind a loading bar. It then instantiates the login UI and afterwards reacts to login buttons
 * and to server replies. Loading runs in two phases that share _load_count and
 * _max_login_load_count. Phase one waits for 51 completions (49 tables plus 2 bundles) and, when
 * the last one arrives, starts phase two, which waits for 3 UI prefabs. Each login path either
 * switches to the main menu after a fixed delay or runs the auth server, game server, user sync
 * and hero sync chain before entering it.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;
using DevelopeCommon;
using net_common;
using UnityEngine.SceneManagement;

public class StateLogin : State
{
    /// <summary>
    /// Bundle/asset pairs still pending in phase one. Load_Login_Assetbundles_Asyc adds them when
    /// it starts, and OnLoginAssetBundleLoadCallback removes them as they report back.
    /// </summary>
    List<Key_Value> _list_login_asset_bundle = new List<Key_Value>();
    /// <summary>
    /// Root of the instantiated login menu. It is null until OnLoginMenuInstance handles
    /// ui_login_menu_ab, and the delayed transitions to the main menu destroy it.
    /// </summary>
    GameObject _login_object;

    /// <summary>
    /// Target for the current loading phase: 51 in phase one and 3 in phase two. Both phases test
    /// it with ==, so the phase-ending step fires once, on the completion that makes the count
    /// equal to it.
    /// </summary>
    private int _max_login_load_count;
    /// <summary>
    /// Completions counted in the current phase. Each phase resets it to 0 before starting any
    /// load.
    /// </summary>
    private int _load_count;

    /// <summary>
    /// Local user snapshot taken once the game server connects. It is kept in a field because the
    /// nested ReqLogin callback reads it again for the mail request, the GCM update and the version
    /// comparison.
    /// </summary>
    ST_User_Info local_user_info;

    public StateLogin()
    {

    }

    protected override void DoInit()
    {
        SetStateStr(CONSTANT.STATE_LOGIN);
    }

    protected override void DoEnter()
    {
        // Phase one runs as a coroutine that returns at its first yield. The projectile loads and
        // the music therefore start in the same frame without waiting for the tables.
        StartCoroutine ( Load_Login_Assetbundles_Asyc());

        // Projectile loads are not counted toward the loading bar, so the bar can finish while
        // they are still in flight.
        load_Common_Projectile();

        AudioController.PlayMusic ("bm_intro_01");
    }

    /// <summary>
    /// Loads every FX listed in the fx_list table from ab_inst_fx.
    /// OnAssetBundleScriptable_Login_Callback calls it right after registering fx_list, which is
    /// what lets GetScriptableObject find the table here. The ids are first copied into a list,
    /// then one coroutine is started per id; none of these loads change the loading count.
    /// </summary>
    private void load_Common_FX()
    {
        List<string> list_sorc_fx_name;

        list_sorc_fx_name = new List<string>();

        Scriptable_FXList scriptable_fx_list;

        scriptable_fx_list = MainGame.Inst.GetScriptableObject("fx_list") as Scriptable_FXList;

        Scriptable_FXList_Element[] scriptable_fx_ele_array;

        scriptable_fx_ele_array = scriptable_fx_list.GetArray();

        for (int i = 0; i < scriptable_fx_ele_array.Length; i++)
        {
            list_sorc_fx_name.Add(scriptable_fx_ele_array[i].id);
        }

        for (int i = 0; i < list_sorc_fx_name.Count; i++)
        {
            string fx_name;

            fx_name = list_sorc_fx_name[i];

            StartCoroutine(FxEffectManager.Inst.Load("ab_inst_fx", fx_name, null));
        }
    }

    /// <summary>
    /// Same pattern for UI tween presets: one NguiTweenManager load from ab_inst_ngui_effect per
    /// element of the ngui_tween_play_list table. It runs when that table arrives and is not
    /// counted toward progress.
    /// </summary>
    void load_Ngui_Tween_Play_List()
    {
        Scriptable_NguiTweenPlayList scriptable_ngui_tween_play_list = (MainGame.Inst.GetScriptableObject("ngui_tween_play_list") as Scriptable_NguiTweenPlayList);
        Scriptable_NguiTweenPlayList_Element[] list_Scriptable_NguiTweenPlayList_Element = scriptable_ngui_tween_play_list.GetArray();

        for (int i = 0; i < list_Scriptable_NguiTweenPlayList_Element.Length; i++)
        {
            Scriptable_NguiTweenPlayList_Element tween_element = list_Scriptable_NguiTweenPlayList_Element[i];
            StartCoroutine(NguiTweenManager.Inst.Load("ab_inst_ngui_effect", tween_element.id));
        }
    }
    /// <summary>
    /// Starts one load from ab_inst_projectile for each hard-coded projectile name. Unlike FX and
    /// tweens, these names are not read from a table, so adding a projectile means editing this
    /// list.
    /// </summary>
    void load_Common_Projectile()
    {
        List<string> list_projectile_name = new List<string>();
        list_projectile_name.Add("fx_mob_arrow_fly");
        list_projectile_name.Add("fxmupc_skill02_fly");
        list_projectile_name.Add("stone");
        list_projectile_name.Add("fxdopc_skill01_fly");
        list_projectile_name.Add("fx_mob6010_skill01_bullet");
        list_projectile_name.Add("fx_mob6030_skill02_bullet");
        for (int i = 0; i < list_projectile_name.Count; i++)
        {
            string projectile_name;

            projectile_name = list_projectile_name[i];

            StartCoroutine(ProjectileManager.Inst.Load("ab_inst_projectile", projectile_name));
        }
    }

    /// <summary>
    /// Phase one. Shows the loading bar sized to every load it will count, starts each data table
    /// load one frame apart, and finally starts the two plain bundle loads. Loads may finish in any
    /// order; every completion goes through setLoadingCount.
    /// </summary>
    IEnumerator Load_Login_Assetbundles_Asyc()
    {
        // Each of these pairs must be matched again by OnLoginAssetBundleLoadCallback when its
        // load reports back, so the names it receives must equal these exactly.
        _list_login_asset_bundle.Add(new Key_Value("ab_ref_weapon", "slash01_distort_ab"));
        _list_login_asset_bundle.Add(new Key_Value("ab_ref_fx_material", "cyl03_ab"));


        // Must equal the number of LoadSpecificAssetBundleAync calls below, which is 49, all
        // reporting to OnAssetBundleScriptable_Login_Callback. If a table is added or removed
        // without changing this value, the count never equals the maximum and phase two never
        // starts.
        int scriptable_object_count = 49;



        // Worked number: 2 pairs + 49 tables = 51, the value setLoadingCount waits for.
        _max_login_load_count = _list_login_asset_bundle.Count + scriptable_object_count;

        LoadingUI.Inst.Show(true);
        LoadingUI.Inst.SetTitle("Loading");
        LoadingUI.Inst.SetMaxLoadingCount(_max_login_load_count);
        LoadingUI.Inst.SetLoading(0);

        _load_count = 0;

        // Yielding here lets a frame pass after the loading UI is set up and before the first load
        // starts. The same yield between later loads spreads their starts over successive frames.
        yield return new WaitForEndOfFrame();

        // Every table comes from the ab_text_scriptable bundle. The callback registers each one
        // under obj.name, and load_Common_FX and load_Ngui_Tween_Play_List later look tables up by
        // name.
        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Text>("ab_text_scriptable", "text", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        // The shared callback also passes this table to MainGame.SetSound; the button sounds
        // fetched later with GetSound read from it.
        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Sound>("ab_text_scriptable", "sound", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Stage_Boss>("ab_text_scriptable", "stage_boss", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_FXList>("ab_text_scriptable", "fx_list", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Monster>("ab_text_scriptable", "monster", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Boss>("ab_text_scriptable", "boss", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_BossSkill>("ab_text_scriptable", "boss_skill", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Hero>("ab_text_scriptable", "hero", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_HeroSkill>("ab_text_scriptable", "hero_skill", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Skill_lock>("ab_text_scriptable", "skill_lock", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_StatusEffect_Property>("ab_text_scriptable", "status_effect_property", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Projectile>("ab_text_scriptable", "projectile", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Gimmick>("ab_text_scriptable", "gimmick", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Gimmick_object>("ab_text_scriptable", "gimmick_object", OnAssetBundleScriptable_Login_Callback)); yield return new WaitForEndOfFrame();



        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Stage>("ab_text_scriptable", "stage", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Spawn_Pos>("ab_text_scriptable", "spawn_pos", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Spawn_Monsters>("ab_text_scriptable", "spawn_monsters", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Item>("ab_text_scriptable", "item", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        // Both weapon tables use type Scriptable_Weapon_Parts and differ only by asset name; the
        // equip tables below follow the same pattern.
        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Weapon_Parts>("ab_text_scriptable", "weapon_assassin", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Weapon_Parts>("ab_text_scriptable", "weapon_fighter", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Equip_Parts>("ab_text_scriptable", "equip_assassin", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Equip_Parts>("ab_text_scriptable", "equip_fighter", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_NguiTweenPlayList>("ab_text_scriptable", "ngui_tween_play_list", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Exp>("ab_text_scriptable", "exp", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Shop_Tab_Consume_Item>("ab_text_scriptable", "shop_tab_consume_item", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Shop_Tab_Crwon_Package>("ab_text_scriptable", "shop_tab_crwon_package", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Shop_Tab_Heart_Spirit>("ab_text_scriptable", "shop_tab_heart_spirt", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Pet>("ab_text_scriptable", "pet", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Pet_Upgrade_Spirit>("ab_text_scriptable", "pet_upgrade_spirit", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Stage_Infinite>("ab_text_scriptable", "stage_infinite", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_DailyCheck>("ab_text_scriptable", "daily_check", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_DailyMission>("ab_text_scriptable", "daily_mission", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Random_box>("ab_text_scriptable", "random_box", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Key_bronze_box>("ab_text_scriptable", "key_bronze_box", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Key_gold_box>("ab_text_scriptable", "key_gold_box", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Key_silver_box>("ab_text_scriptable", "key_silver_box", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Post_info>("ab_text_scriptable", "post_info", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Achievement>("ab_text_scriptable", "achievement", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Event>("ab_text_scriptable", "event", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Stage_narration>("ab_text_scriptable", "stage_narration", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Star_randombox>("ab_text_scriptable", "star_randombox", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_difficult>("ab_text_scriptable", "Lv_difficult", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_normal_2>("ab_text_scriptable", "Lv_normal_2", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_normal_1>("ab_text_scriptable", "Lv_normal_1", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_normal>("ab_text_scriptable", "Lv_normal", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_easy_1>("ab_text_scriptable", "Lv_easy_1", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();

        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_Lv_easy>("ab_text_scriptable", "Lv_easy", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_PvP_differential>("ab_text_scriptable", "pvp_differential", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        StartCoroutine(AssetBundleInstance.Inst.LoadSpecificAssetBundleAync<Scriptable_PvP_levelpoint>("ab_text_scriptable", "pvp_levelpoint", OnAssetBundleScriptable_Login_Callback));

        yield return new WaitForEndOfFrame();


        // The plain bundle loads start last and report through OnLoginAssetBundleLoadCallback, not
        // through the table callback.
        for (int i = 0; i < _list_login_asset_bundle.Count; i++)
        {
            string asset_bundle;

            Key_Value key_value;

            key_value = _list_login_asset_bundle[i];

            asset_bundle = key_value.GetKey();

            string asset_name;

            asset_name = _list_login_asset_bundle[i].GetValue();

            StartCoroutine(AssetBundleInstance.Inst.LoadAssetbundleAsync(asset_bundle, asset_name, OnLoginAssetBundleLoadCallback));
        }        
    }

    /// <summary>
    /// Counts a bundle completion only when Remove reports that the reported pair was found in the
    /// pending list. A callback for a pair that is not pending adds nothing to the count.
    /// </summary>
    private void OnLoginAssetBundleLoadCallback(string asset_bundle_name, string asset_name)
    {
        if (true == _list_login_asset_bundle.Remove(new Key_Value(asset_bundle_name, asset_name)))
            setLoadingCount();
    }

    /// <summary>
    /// Progress step for phase one. Example: the 51st completion makes _load_count equal to
    /// _max_login_load_count, so 0.6 s later the bar is hidden (with 0.3f passed to Show) and phase
    /// two's coroutine is started from inside the delayed delegate.
    /// </summary>
    void setLoadingCount()
    {
        _load_count++;

        LoadingUI.Inst.SetLoading(_load_count);

        if (_load_count == _max_login_load_count)
        {
            DelayFunCallScale.Inst.CallBack (0.6f, default(DelayParam), delegate (DelayParam param) 
            {
                LoadingUI.Inst.Show(false, 0.3f);

                StartCoroutine(Load_Login_Assetbundles_Asyc_02());
            });
        }
    }

    /// <summary>
    /// Handles every phase-one table. Registration comes first so the follow-up loads can read the
    /// table back from MainGame by name. Certain names then trigger extra work, and every table,
    /// whatever its name, advances the count exactly once.
    /// </summary>
    void OnAssetBundleScriptable_Login_Callback(ScriptableObject obj)
    {
        MainGame.Inst.AddScriptableObject(obj.name, obj);
        if (obj.name.Equals("fx_list"))
        {
            load_Common_FX();
        }
        else if (obj.name.Equals("ngui_tween_play_list"))
        {
            load_Ngui_Tween_Play_List();
        }
        else if (obj.name.Equals("sound"))
        {
            Scriptable_Sound scriptable_sound = obj as Scriptable_Sound;
            MainGame.Inst.SetSound (scriptable_sound);
        }

        setLoadingCount();
    }

    /// <summary>
    /// Phase two. Reuses the phase-one counters with a target of 3, one per UI prefab instantiated
    /// from ab_inst_ui. All three report to OnLoginMenuInstance, in any order.
    /// </summary>
    IEnumerator Load_Login_Assetbundles_Asyc_02()
    {        
        _max_login_load_count = 3;

        LoadingUI.Inst.Show(true);
        LoadingUI.Inst.SetTitle("Entering");
        LoadingUI.Inst.SetMaxLoadingCount( _max_login_load_count );
        LoadingUI.Inst.SetLoading(0);

        _load_count = 0;

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_login_menu_ab", OnLoginMenuInstance));       
        StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_dialogue", OnLoginMenuInstance));
        StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_toast_message", OnLoginMenuInstance));
    }

    /// <summary>
    /// Returns the login menu root, or null before that prefab has been instantiated.
    /// </summary>
    public GameObject GetLoginObject()
    {
        return _login_object;
    }

    /// <summary>
    /// Places and counts each phase-two UI object. Every object is first parented to UI layer 1,
    /// then the dialogue and toast objects are moved to layer 2. The login menu gets a Menu_Login
    /// component that is passed to LinkMenu, and the object becomes _login_object.
    /// </summary>
    void OnLoginMenuInstance(GameObject obj, string asset_bundle_name, string asset_name)
    {
		_load_count ++;
        LoadingUI.Inst.SetLoading(_load_count);

        obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;        

        if (asset_name.Equals("ui_login_menu_ab"))
        {
            Menu_Login menu_login = new System.WeakReference(obj.AddComponent<Menu_Login>()).Target as Menu_Login;
            LinkMenu(menu_login);
            _login_object = obj;
        }
        else if (asset_name.Equals("ui_dialogue"))
        {
            obj.transform.parent = MainGame.Inst._ui_root_layer_2.transform;
        }
        else if (asset_name.Equals("ui_toast_message"))
        {
            obj.transform.parent = MainGame.Inst._ui_root_layer_2.transform;
        }

        // The local transform is reset after parenting, so each object sits at its layer's origin
        // with unit scale and no rotation, whichever layer it ended on.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        // When all three objects are placed, the loading bar is hidden 0.5 s later, while
        // HelperClass.Init runs at once. By then the dialogue and toast objects already exist.
        if (_load_count == _max_login_load_count)
        {
            DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.5f, default(DevelopeCommon.DelayParam), delegate (DevelopeCommon.DelayParam param)
            {
                LoadingUI.Inst.Show(false, 0.3f);
            });

            HelperClass.Init ();
        }
    }

    void displayLogin ()
    {        
    }
	
	/// <summary>
	/// No per-frame work: the login flow is driven by coroutines, network callbacks and button
	/// events.
	/// </summary>
	protected override void DoProcess()
	{
    }
	
	/// <summary>
	/// Nothing is torn down here; the login menu is destroyed only by the transition paths that
	/// call Destroy(_login_object).
	/// </summary>
	protected override void DoExit()
	{
	}

    /// <summary>
    /// Server login chain: connect to the auth server, ask it for a game server for region KR,
    /// disconnect, then call ConnectGameServer. Any failure along the way hides the loading bar. An
    /// auth failure also shows a toast, clears is_google_login and saves.
    /// </summary>
    public void Connect_Login()
    {
        AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

        LoadingUI.Inst.Show(true, 0);
        LoadingUI.Inst.SetTitle("Loading");
        LoadingUI.Inst.SetLoading(0);
        DevDebug.LogDevice("인증 서버 연결 시도 : {0}", MainGame.Inst.GetServerAddr());
        // The auth server address comes from MainGame with fixed port 14000; ConnectGameServer
        // later uses port 14001.
        GameClient.Inst.ConnectAuth(MainGame.Inst.GetServerAddr(), 14000, "sos_auth_server",
        (bool ret_bool) =>
        {
            if (ret_bool == true)
            {

                GameClient.Inst.ReqGameServer("KR", delegate (bool ret_bool_2)
                {
                    if (ret_bool_2)
                    {
                        // Connecting to the game server waits for the auth disconnect to report
                        // success; a failed disconnect only hides the loading bar.
                        GameClient.Inst.Disconnect (delegate (bool ret_bool_3)
                        {
                            if (ret_bool_3) ConnectGameServer();
                            else LoadingUI.Inst.Show(false, 0);
                        });

                        // These two lines run as soon as Disconnect is called, not when its
                        // callback fires. IS_GAME_SERVER_CONNECTED is therefore set to true before
                        // ConnectGameServer has run.
                        DevDebug.LogDevice("게임 서버와 연결됨");
                        StaticClass.IS_GAME_SERVER_CONNECTED = true;
                    }
                    else
                    {
                        DevDebug.LogDevice("게임 서버와 연결 안됨");
                        LoadingUI.Inst.Show(false, 0);
                    }
                });
            }
            else
            {
                ToastMessage.Inst.Open("정보", "인증 서버와 연결 되지 않았습니다.", true);

                DevDebug.LogDevice("인증 서버왕 연결 안됨");

                LoadingUI.Inst.Show(false, 0);


                SavedData.Inst._user_stat.is_google_login = false;
                SavedData.Inst.SaveAll();
            }
        }
        );
    }

    /// <summary>
    /// Center guest button path. It shows no dialogue and seeds no starting resources: it marks the
    /// first lobby visit and switches state at once, with no delay.
    /// </summary>
    public void GuestLoginGo()
    {
        SavedData.Inst._user_stat.is_first_lobby = true;
        MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
    }

    /// <summary>
    /// Center Google button path. It initializes Google Play services, shows the loading bar, and 3
    /// s later destroys the login menu and switches to the main menu, without waiting for any
    /// result from the plugin.
    /// </summary>
    public void GoogleLoginGo()
    {
        PluginManager.Inst.Init_GooglePlayService(false, false, false);

        AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

        LoadingUI.Inst.Show(true, 0);
        LoadingUI.Inst.SetTitle("Loading");
        LoadingUI.Inst.SetLoading(0);

        DelayFunCallScale.Inst.CallBack(3.0f, default(DelayParam), delegate (DelayParam param)
        {
            Destroy(_login_object);
            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
        });
    }

    /// <summary>
    /// Dispatches by the pressed object's name. The two side buttons ask for confirmation first
    /// and, on yes, seed the starting stock; a no answer changes nothing. The two center buttons go
    /// straight to GuestLoginGo or GoogleLoginGo.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_start_guest"))
        {
            Dialogue.Inst.Open(
                 HelperClass.GetText(ENUM_TEXT.id_text_warning),
                 HelperClass.GetText(ENUM_TEXT.id_text_msg_login),
                 DIALOGUE_TYPE.YES_NO,
                 delegate (bool ret_bool)
                 {
                    if (ret_bool)
                    {
                        // Starting stock: 50 of each of the four elementals and 20 of each of the
                        // four consumables. These are written before the delay, so they are in
                        // place when the main menu state is entered; no SaveAll is called on this
                        // path.
                        SavedData.Inst._user_stat.earth_elemental = 50;
                        SavedData.Inst._user_stat.fire_elemental = 50;
                        SavedData.Inst._user_stat.water_elemental = 50;
                        SavedData.Inst._user_stat.wind_elemental = 50;

                        SavedData.Inst._user_stat.consume_exp = 20;
                        SavedData.Inst._user_stat.consume_grinder = 20;
                        SavedData.Inst._user_stat.consume_refine_kit = 20;
                        SavedData.Inst._user_stat.consume_spirit = 20;

                        AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

                        LoadingUI.Inst.Show(true, 0);
                        LoadingUI.Inst.SetTitle("Loading");
                        LoadingUI.Inst.SetLoading(0);

                        // After a 3 s delay behind the loading bar, the first-lobby flag is set,
                        // the login menu is destroyed and the main menu is entered.
                        DelayFunCallScale.Inst.CallBack(3.0f, default(DelayParam), delegate (DelayParam param)
                        {
                            SavedData.Inst._user_stat.is_first_lobby = true;
                            Destroy(_login_object);
                            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                        });
                    }
                 },
		         string.Empty,
		         string.Empty,
		         string.Empty
             );
        }
        else if (go.name.Equals("btn_start_guest_center"))
        {
            GuestLoginGo();
        }
        else if (go.name.Equals("btn_start_google"))
        {
            Dialogue.Inst.Open(
                 HelperClass.GetText(ENUM_TEXT.id_text_warning),
                 HelperClass.GetText(ENUM_TEXT.id_text_login_first_start_google_message),
                 DIALOGUE_TYPE.YES_NO,
                 delegate (bool ret_bool)
                 {
                    if (ret_bool)
                    {
                        // Same seeding as the guest path; this branch also initializes Google Play
                        // services before the delay.
                        SavedData.Inst._user_stat.earth_elemental = 50;
                        SavedData.Inst._user_stat.fire_elemental = 50;
                        SavedData.Inst._user_stat.water_elemental = 50;
                        SavedData.Inst._user_stat.wind_elemental = 50;

                        SavedData.Inst._user_stat.consume_exp = 20;
                        SavedData.Inst._user_stat.consume_grinder = 20;
                        SavedData.Inst._user_stat.consume_refine_kit = 20;
                        SavedData.Inst._user_stat.consume_spirit = 20;

                        PluginManager.Inst.Init_GooglePlayService(false, false, false);

                        AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

                        LoadingUI.Inst.Show(true, 0);
                        LoadingUI.Inst.SetTitle("Loading");
                        LoadingUI.Inst.SetLoading(0);

                        DelayFunCallScale.Inst.CallBack(3.0f, default(DelayParam), delegate (DelayParam param)
                        {
                            SavedData.Inst._user_stat.is_first_lobby = true;
                            Destroy(_login_object);
                            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                        });
                    }
                 },
		         string.Empty,
		         string.Empty,
		         string.Empty
             );
        }
        else if (go.name.Equals("btn_start_google_center"))
        {
            GoogleLoginGo();
        }
    }

    /// <summary>
    /// Game server login. It clears and saves the cached mail, connects, sends the local user
    /// snapshot with ReqLogin and reconciles the reply with local data. Every path that does not
    /// reload the launcher scene ends in the main menu state, including a failed connection.
    /// </summary>
    void ConnectGameServer()
    {
        SavedData.Inst._user_stat.mail = string.Empty;

        SavedData.Inst.SaveAll();

        string to_connect = DevCommon.RemoveSpace(StaticClass.GAME_SERVER_ADDRESS);

        DevDebug.LogDevice("게임 서버 주소 = {0}", to_connect);

        GameClient.Inst.ConnectGame(to_connect, 14001, "sos_game_server",
        (bool ret_bool) =>
        {
            DevDebug.LogDevice("LidgrenClient.Inst.ConnectGame 콜백 : ret_bool = {0}", ret_bool);
            if (ret_bool == true)
            {
                DevDebug.LogDevice("ConnectGameServer 성공 : ReqLogin() 실행");

                local_user_info = HelperClass.GetUserInfoStruct ();

                DevDebug.LogDevice("게임 서버에 연결후 GCM : {0}", StaticClass.GCM_REGISTRATION_ID);
                GameClient.Inst.ReqLogin( local_user_info,
                    (net_common.ST_User_Info ret_user_info, string sos_game_version) =>
                    {
                        // An empty guest_id from the server wipes all saved data and reloads the
                        // launcher scene; nothing after this return runs.
                        if (string.IsNullOrEmpty(ret_user_info.guest_id))
                        {
                            DevDebug.LogDevice("google id change -> all game data reset");
                            
                            SavedData.Inst.Reset();
                            SceneManager.LoadScene("launcher");
                            return;
                        }


                        // Any server version string other than this exact literal marks client and
                        // server as mismatched. This code only ever sets the flag to false.
                        if (sos_game_version != "2017021016")
                        {
                            StaticClass.IS_SERVER_CLIENT_VERSION_SAME = false;
                        }

                    // The mail reply is asynchronous. It is stored and saved whenever it arrives,
                    // independently of the state change below.
                    GameClient.Inst.ReqMail(local_user_info.user_id, (string mail_str) => {

                        SavedData.Inst._user_stat.mail = mail_str;

                        SavedData.Inst.SaveAll();
                    });
                        SavedData.Inst._user_stat.ABC_count = ret_user_info.ABC_count;

                        // A local user_index of -1 means no index has been assigned yet, so the
                        // server's value is taken. An index already set locally is kept over the
                        // server's.
                        if ( SavedData.Inst._user_stat.user_index == -1 )
                        {
                            SavedData.Inst._user_stat.user_index = ret_user_info.user_index;
                        }

                    GameClient.Inst.Update_GCM_ID( local_user_info.user_id , StaticClass.GCM_REGISTRATION_ID);

                    // Compares save versions. Example: server 5 and local 3 take this branch, may
                    // adopt the server's user info, and then pull hero info. Server 2 and local 3
                    // skip the pull and go straight to the main menu, keeping local data.
                    if (ret_user_info.version >= local_user_info.version)
                        {
                            // With no local guest id, the server's user info is adopted and the
                            // flow continues. With differing guest ids, the server's info is
                            // adopted and the app restarts from the launcher scene. With matching
                            // ids, local user info is kept, but hero info is still pulled.
                            if (string.IsNullOrEmpty(local_user_info.guest_id))
                            {
                                HelperClass.UpdateLocalSavedUserIinfoFromServer(ret_user_info);
                                DevDebug.LogDevice("first guest id setting");
                            }
                            else if (local_user_info.guest_id != ret_user_info.guest_id)
                            {
                                HelperClass.UpdateLocalSavedUserIinfoFromServer(ret_user_info);
                                DevDebug.LogDevice("guest id change -> app reset");
                                SceneManager.LoadScene("launcher");
                                return;
                            }

                            // Requests hero info for both classes. A failed request still enters
                            // the main menu, just without updating the local heroes.
                            GameClient.Inst.ReqHeroInfo(ret_user_info.user_index, new System.Action<bool, net_common.ST_Hero_Info, net_common.ST_Hero_Info>((ret_bool_hero_info, ret_fighter_info, ret_assassin_info) =>
                                    {
                                        if (ret_bool_hero_info)
                                        {
                                            HelperClass.UpdateLocalSavedHeroInfoFromServer(ret_fighter_info, ret_assassin_info);

                                            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                                        }
                                        else
                                        {
                                            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                                        }
                                    }));
                        }
                        else if (ret_user_info.version < local_user_info.version)
                        {
                                MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                        }
                        else
                        {
                            MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                        }

                    });
            }
            else
            {
                // A failed game server connection still enters the main menu.
                MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
            }
        });
    }

	protected override void DoOnInputSubmit(GameObject go, string str_input)
	{
		
	}

	protected override void DoOnInputChanged(GameObject go)
	{
		
	}
}
