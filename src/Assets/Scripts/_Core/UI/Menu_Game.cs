/*
 * A Unity NGUI menu that drives the in-game heads-up display: the hero and PvP-opponent HP gauges,
 * the stage timer, the skill and attack buttons with their cooldown fill animations, the
 * auto-play, auto-skill and zoom toggles, the consumable item slots, and the timeout loss flow.
 * DoAwake looks up every widget by name under the menu transform and seeds the timer from the
 * stage data for the current game mode. DoStart then applies the hero-type icons and the
 * mode-specific layout. DoUpdate runs each frame: it counts the timer, redraws the gauges and
 * warning overlay, and enables or disables the buttons. SetSkillBtns or SetPvPSkillBtns must run
 * before the skill buttons exist; until then the button helpers return early on the null first
 * skill button.
 */
using UnityEngine;
using System.Collections;
using DevelopeCommon;
using System;
using System.Text;
using System.Collections.Generic;

public class Menu_Game : Menu
{
    /// <summary>
    /// Coin target widget, registered with CoinCreator in DoAwake; it is hidden in PvP.
    /// </summary>
    UISprite _coin_target_sprite;
    UILabel _label_debug;
    UILabel _label_timer;
    UILabel _label_main;
    UILabel _label_fps;
    UILabel _lb_hero_lv;
    UILabel _lb_hero_job;
    /// <summary>
    /// The HP gauge sprites are resized each frame as a fraction of a 200-unit full width.
    /// </summary>
    UISprite _sp__hero_hp_gauge;
    UILabel _lb_hero_hp;
    UISprite _sp_job;
    UILabel _lb_job;

    /// <summary>
    /// The five skill buttons stay null until SetSkillBtns or SetPvPSkillBtns builds them. Several
    /// methods test _skill_btn_1 alone as the sign that all five exist.
    /// </summary>
    Skill_Btn _skill_btn_1;
    Skill_Btn _skill_btn_2;
    Skill_Btn _skill_btn_3;
    Skill_Btn _skill_btn_4;
    Skill_Btn _skill_btn_5;
    
    UISprite _sp_btn_attack;
    /// <summary>
    /// Stored in DoAwake but not read by any method here.
    /// </summary>
    GameObject _joystic;
    UISprite _sp_hp_warning;
    UIButton _btn_attack;

    /// <summary>
    /// A plain wrapper object rather than a component; DoUpdate calls its Process every frame.
    /// </summary>
    PVPTagBtn _btn_pvp_tag;

    /// <summary>
    /// Root of the PvP opponent panel. DoUpdate only redraws the opponent gauge while this object
    /// is active.
    /// </summary>
    GameObject _pvp_hero_info;
    UILabel _pvp_hero_name;
    UILabel _pvp_hero_lv;
    UISprite _pvp__hero_hp_gauge;
    UILabel _pvp_hero_hp;

    /// <summary>
    /// Shows the same text as _label_timer, so the countdown is still visible in PvP, where
    /// _label_timer is hidden.
    /// </summary>
    UILabel _label_timer_pvp;
    UILabel _pvp_enemy_job;
    UISprite _sp_left_arrow;
    UISprite _sp_right_arrow;

    FPS _fps;

    /// <summary>
    /// While true, DoUpdate returns at once, which freezes the timer, the gauges and the button
    /// states.
    /// </summary>
    bool _narration;

    /// <summary>
    /// Seconds left (or, in INFINITE mode, seconds elapsed). DoAwake overwrites it for STAGE,
    /// INFINITE and BOSS_RAID; any other mode keeps this starting value.
    /// </summary>
    float _timer = 600;

    /// <summary>
    /// Buffers reused every frame by setting Length to 0, so that no new builder is made per frame.
    /// </summary>
    StringBuilder _sb_timer = new StringBuilder(10);
    StringBuilder _sb_fps = new StringBuilder(10);

    /// <summary>
    /// Collects lines from AddDebug during a frame. DoUpdate shows them and empties the buffer, but
    /// only in debug mode.
    /// </summary>
    StringBuilder _sb_debug = new StringBuilder();

    ComboChainUI _combo_chain_ui;

    /// <summary>
    /// Four consumable slots, indexed 0 to 3 in the same order that ConsumeItemRefreshUI fills
    /// them.
    /// </summary>
    List<ItemIcon> _list_item_icon = new List<ItemIcon>();
    /// <summary>
    /// Starting value for _auto_timer, in the same units that MyTimer uses.
    /// </summary>
    const float init_time = 180.0f;
    GameObject _auto_blink_gameobject;
    UISprite _auto_blick_sprite;
    TweenAlpha _auto_blink;

    UILabel _lb_timer;
    GameObject _btn_free_timer;
    /// <summary>
    /// Started in DoAwake. DoUpdate reads its _timer to decide whether to raise the toast flag.
    /// </summary>
    MyTimer _auto_timer = new MyTimer(init_time);

    GameObject _auto_skill_gameobject;
    UISprite _auto_skill_sprite;
    TweenAlpha _auto_skill;

    GameObject _zoom_gameobject;
    UISprite _zoom_sprite;
    TweenAlpha _zoom;

    GameObject _item_root;

    /// <summary>
    /// True while Debuff_Warning has tinted the warning overlay. While it is set, the low-HP check
    /// in DoUpdate leaves the overlay alone.
    /// </summary>
    bool _is_debuff_screen = false;

    /// <summary>
    /// IsToast and startTime form a five-second latch that DoUpdate sets and clears.
    /// </summary>
    bool IsToast = false;
    float startTime = 0f;

    /// <summary>
    /// Set by SetAutoStop. Once true, AutoBtnContinue opens the pause popup instead of turning auto
    /// control back on.
    /// </summary>
    public bool IsStage_AutoStop = false;
    
    public void HideLabel()
    {
        _label_main.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Cached after the first timeout loss, so a later loss reshows the same menu instead of
    /// loading it again.
    /// </summary>
    Menu_Game_Result_Fail _menu_result_fail = null;
    /// <summary>
    /// With the timer at zero, the next DoUpdate in a counting-down mode subtracts deltaTime and
    /// reaches the timeout loss branch. In INFINITE mode the count-up starts again from zero.
    /// </summary>
    public void ResetTimer()
    {
        _timer = 0;
    }
    /// <summary>
    /// Gives callers the free-play button object so they can change its active state.
    /// </summary>
    public GameObject GetFreeTimer()
    {
        return _btn_free_timer;
    }
    protected override void DoAwake()
    {
        // Each widget is found by its object name under this menu's transform. Renaming an object
        // in the prefab breaks the matching lookup here.
        _coin_target_sprite = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_lobby.ToString()).GetComponent<UISprite>();
        CoinCreator.Inst.SetCoinTargetSprite(_coin_target_sprite);

        _label_main = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.label_main.ToString()).GetComponent<UILabel>();
        _label_timer = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.label_timer.ToString()).GetComponent<UILabel>();
        _label_fps = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.label_fps.ToString()).GetComponent<UILabel>();
        _label_debug = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.label_debug.ToString()).GetComponent<UILabel>();

        _sp_btn_attack = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_attack.ToString()).GetComponent<UISprite>();

        _joystic = DevCommon.GetChild(_transform, ENUM_OBJECT.Joystick.ToString());

        _btn_attack = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_attack.ToString()).GetComponent<UIButton>();

        _sp_left_arrow = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.sp_left_arrow.ToString()).GetComponent<UISprite>();
        _sp_right_arrow = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.sp_right_arrow.ToString()).GetComponent<UISprite>();

        // The PvP widgets are gathered by paths under PvP_Panel_Info. The panel's own gauge/Label
        // child holds the HP text.
        _btn_pvp_tag = new PVPTagBtn(DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_pvp_tag.ToString()));

        _pvp_hero_info = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString()).gameObject;
        _pvp_hero_name = DevCommon.GetChild(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString() + "/" + ENUM_OBJECT.UserID.ToString()).GetComponent<UILabel>();
        _pvp_enemy_job = DevCommon.GetChild(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString() + "/" + ENUM_OBJECT.Job.ToString()).GetComponent<UILabel>();
        _pvp_hero_lv = DevCommon.GetChild(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString() + "/" + ENUM_OBJECT.Lv.ToString()).GetComponent<UILabel>();
        _pvp_hero_hp = DevCommon.GetChild(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString() + "/" + ENUM_OBJECT.back.ToString() + "/" +ENUM_OBJECT.gauge.ToString()+"/"+ENUM_OBJECT.Label.ToString()).GetComponent<UILabel>();
        _pvp__hero_hp_gauge = DevCommon.GetChild(_transform, ENUM_OBJECT.PvP_Panel_Info.ToString() + "/" + ENUM_OBJECT.back.ToString() + "/" + ENUM_OBJECT.gauge.ToString()).GetComponent<UISprite>();
        _label_timer_pvp = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.label_timer_pvp.ToString()).GetComponent<UILabel>();

        // The opponent's name and level come from StaticClass_InGame, which must be filled before
        // this menu awakes. The job label starts as fighter and SetPvPEnemyInfo can change it
        // later.
        _pvp_hero_lv.text = "Lv." + StaticClass_InGame.PVP_ENEMY_HERO_LEVEL;
        _pvp_hero_name.text = StaticClass_InGame.PVP_ENEMY_USER_ID;
        _pvp_enemy_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);

        _lb_hero_lv = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.Lv.ToString()).GetComponent<UILabel>();
        _sp_job = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.Sprite.ToString() + "/" + ENUM_OBJECT.Sprite.ToString()).GetComponent<UISprite>();
        _lb_job = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.Job.ToString()).GetComponent<UILabel>();
        _lb_hero_job = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.Job.ToString()).GetComponent<UILabel>();
        _sp__hero_hp_gauge = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.back.ToString() + "/" + ENUM_OBJECT.gauge.ToString()).GetComponent<UISprite>();
        _lb_hero_hp = DevCommon.GetChild(_transform, ENUM_OBJECT.Panel_Info.ToString() + "/" + ENUM_OBJECT.back.ToString() + "/" + ENUM_OBJECT.gauge.ToString() + "/" + ENUM_OBJECT.Label.ToString()).GetComponent<UILabel>();
        _sp_hp_warning = DevCommon.GetChild(_transform, ENUM_OBJECT.panel_warning.ToString() + "/" + ENUM_OBJECT.hp_warning.ToString()).GetComponent<UISprite>();

        // level_index is zero-based for display, so level_index 0 shows as "Lv.1".
        _lb_hero_lv.text = "Lv." + (SavedData.Inst.GetCurSelectedHeroStat().level_index + 1);
        _item_root = DevCommon.GetChild(_transform, ENUM_OBJECT.consume_icon_root.ToString());
        _label_main.text = string.Empty;
        _label_timer.text = string.Empty;
        _label_fps.text = string.Empty;
        int stage_index = -1;

        GAME_MODE game_mode = MainGame.Inst.Game_Mode;
        // The timer's starting value depends on the mode. STAGE and BOSS_RAID count down from
        // their element's stage_time, and INFINITE starts at 0 and counts up. The stage_index
        // values and the infinite element are looked up but are not used later in this method.
        switch (game_mode)
        {
            case GAME_MODE.STAGE:
                stage_index = StaticClass_InGame.STAGE_INDEX;

                Scriptable_Stage scriptable_stage = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.stage.ToString()) as Scriptable_Stage;
                Scriptable_Stage_Element scriptable_stage_element =  scriptable_stage.GetElement(StaticClass_InGame.STAGE_NORMAL);
                _timer = scriptable_stage_element.stage_time;
                
                break;
            case GAME_MODE.INFINITE:
                stage_index = 1;
                // The infinite element key is built as the stage enum name, then "_", then the
                // saved infinite_index.
                string infinite_element_index = string.Format("{0}_{1}", ENUM_SCRIPTABLE.stage.ToString(), SavedData.Inst._user_stat.infinite_index);

                Scriptable_Stage_Infinite scriptable_stage_infinite = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.stage_infinite.ToString()) as Scriptable_Stage_Infinite;
                Scriptable_Infinite_Element scriptable_infinite_element = scriptable_stage_infinite.GetElement(infinite_element_index);

                _timer = 0;
                break;
            case GAME_MODE.BOSS_RAID:
                stage_index = StaticClass_InGame.BOSS_STAGE_NUM;
                string boss_element_index = string.Format("{0}_{1}", ENUM_SCRIPTABLE.s_boss.ToString(), StaticClass_InGame.BOSS_STAGE_NUM);
                
                Scriptable_Stage_Boss scriptable_stage_boss = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.stage_boss.ToString()) as Scriptable_Stage_Boss;
                Scriptable_Stage_Boss_Element scriptable_boss_element = scriptable_stage_boss.GetElement(boss_element_index);
                _timer = scriptable_boss_element.stage_time;
                break;
            default:
                break;
        }

        _fps.Init();

        // ComboChainUI is added at runtime and handed to ComboChainManager, which receives it as
        // its UI reference.
        _combo_chain_ui = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.panel_combo_chain.ToString()).gameObject.AddComponent<ComboChainUI>();

        ComboChainManager.Inst.Combo_Chain_UI_Ref = _combo_chain_ui;
        // Binds the four slots consume_item_0 to consume_item_3. The count of 4 must match the
        // number of slot objects and the four cases in ConsumeItemRefreshUI.
        for(int i = 0; i< 4; i++)
        {
            string path = string.Format("consume_item_{0}", i);
            Transform tm = DevCommon.FindHierachyTmByNameEquals(_transform, path);
            ItemIcon item_icon = new ItemIcon(tm);
            _list_item_icon.Add(item_icon);
        }

        _auto_blink_gameobject = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_lobby_auto.ToString()).gameObject;
        _auto_blink = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.auto_blink.ToString()).GetComponent<TweenAlpha>();
        _auto_blick_sprite = _auto_blink.GetComponent<UISprite>();

        // The auto toggles start off here. When the skill buttons are not built yet, the calls
        // into the button helpers return early and only the blink sprites and tweens change.
        SetAutoBlink(false);

        _auto_timer._isStart = true;

        _btn_free_timer = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_show_free.ToString()).gameObject;

        _auto_skill_gameobject = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_lobby_auto_skill.ToString()).gameObject;
        _auto_skill = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.auto_skill.ToString()).GetComponent<TweenAlpha>();
        _auto_skill_sprite = _auto_skill.GetComponent<UISprite>();
        SetAutoSkill(false);

        _zoom_gameobject = DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_zoom.ToString()).gameObject;
        _zoom= DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT._zoom.ToString()).GetComponent<TweenAlpha>();
        _zoom_sprite = _zoom.GetComponent<UISprite>();
        SetZoom(false, CAMERA_EFFECT.NONE);

        // PvP hides the auto-skill toggle and starts with auto-play blinking on, which also
        // disables the attack button once the skill buttons exist.
        if (MainGame.Inst.Game_Mode == GAME_MODE.PVP)
        {
            _auto_skill_gameobject.SetActive(false);
            SetAutoBlink(true);
        }

        // The item slots, coin target and timer label are shown only outside PvP.
        // setGameUI_By_GameMode in DoStart sets the coin target and timer label the same way
        // again.
        if (MainGame.Inst.Game_Mode != GAME_MODE.PVP)
        {
            _item_root.SetActive(true);
            _coin_target_sprite.gameObject.SetActive(true);
            _label_timer.gameObject.SetActive(true);
        }
       
        else
        {
            _item_root.SetActive(false);
            _coin_target_sprite.gameObject.SetActive(false);
            _label_timer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws only the level label, using the same zero-based to one-based step as DoAwake.
    /// </summary>
    public void RefreshHeroInfo()
    {
        _lb_hero_lv.text = "Lv." + (SavedData.Inst.GetCurSelectedHeroStat().level_index + 1);
    }

    /// <summary>
    /// Prunes CONSUME_ITEM_LIST of items the inventory no longer holds, then calls AddItem with -1
    /// for each item that remains. The removals are collected first so the list is not changed
    /// while it is being walked. Example: list [A, B] where A's count is 0 becomes [B], and B gets
    /// AddItem(-1). Each call repeats the -1 step for every remaining item.
    /// </summary>
    public void ConsumeItemRefresh()
    {
        List<string> not_found = new List<string>();
        Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.item.ToString()) as Scriptable_Item;

        for (int i = 0; i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; i++)
        {
            string item_element_index = StaticClass_InGame.CONSUME_ITEM_LIST[i];
            // A count of zero or less marks the entry for removal; a negative count is treated the
            // same way.
            int item_count = SavedData.Inst.GetInvenItemCount(scriptable_item.GetElement(item_element_index).item_type);

            if(item_count <= 0)
            {
                not_found.Add(item_element_index);
            }            
        }

        for (int i = 0; i < not_found.Count; i++)
        {
            StaticClass_InGame.CONSUME_ITEM_LIST.Remove(not_found[i]);
        }

        for (int i = 0; i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; i++)
        {
            string item_element_index = StaticClass_InGame.CONSUME_ITEM_LIST[i];
            SavedData.Inst.AddItem(scriptable_item.GetElement(item_element_index).item_type, -1);
        }
    }

    /// <summary>
    /// Redraws the four fixed slots. Each slot gets a hard-coded item key and a count taken from a
    /// _user_stat counter, not from the inventory. The last argument is true when that key appears
    /// in CONSUME_ITEM_LIST.
    /// </summary>
    public void ConsumeItemRefreshUI()
    {
        for (int i = 0; i < 4; i++)
        {
            string item_element_index = string.Empty;
            int item_count = 0;

            switch (i)
            {
                case 0:
                    item_element_index = "STIGMA_1";
                    item_count = SavedData.Inst._user_stat.consume_exp;
                    break;
                case 1:
                    item_element_index = "GRINDER_1";
                    item_count = SavedData.Inst._user_stat.consume_grinder;
                    break;
                case 2:
                    item_element_index = "REFINE_KIT_1";
                    item_count = SavedData.Inst._user_stat.consume_refine_kit;
                    break;
                case 3:
                    item_element_index = "SOUL_AMPLIFICATION_1";
                    item_count = SavedData.Inst._user_stat.consume_spirit;
                    break;
                default:
                    break;
            }

            bool is_equip = false;
            for (int j = 0; j < StaticClass_InGame.CONSUME_ITEM_LIST.Count; j++)
            {
                if (StaticClass_InGame.CONSUME_ITEM_LIST[j] == item_element_index)
                {
                    is_equip = true;
                    break;
                }                
            }

            if (is_equip)
            {
                _list_item_icon[i].SetIcon(item_element_index, item_count, true);
            }
            else
            {
                _list_item_icon[i].SetIcon(item_element_index, item_count, false);
            }
        }
    }

    /// <summary>
    /// Hides the free-play button first. setGameUI_By_GameMode, called later in this method, may
    /// show it again in STAGE mode, so swapping the order would change what the player sees.
    /// </summary>
    protected override void DoStart()
    {
        _btn_free_timer.SetActive(false);

        if (!MainGame.Inst._is_debug)
        {
            _label_fps.gameObject.SetActive(false);
            _label_debug.gameObject.SetActive(false);
        }

        // All four button states get the same icon, so the attack button keeps the hero type's
        // look while pressed or disabled. Any hero type other than FIGHTER gets the assassin set.
        HERO_TYPE hero_type = MainGame.Inst.HeroMain.Hero_type;
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            _sp_btn_attack.GetComponent<UIButton>().hoverSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().pressedSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().disabledSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().normalSprite = "skill_fighter_icon_6";

            _sp_job.spriteName = ENUM_SPRITE.fighter_icon.ToString();
            _lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);
        }
        else
        {
            _sp_btn_attack.GetComponent<UIButton>().hoverSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().pressedSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().disabledSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().normalSprite = "skill_assassin_icon_6";

            _sp_job.spriteName = ENUM_SPRITE.assassin_icon.ToString();
            _lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_assassin);
        }

        setGameUI_By_GameMode();

        if (MainGame.Inst.Game_Mode != GAME_MODE.PVP)
        {
            _item_root.SetActive(true);
            // The per-item counts read in this loop are not used. The visible slot state comes
            // from ConsumeItemRefreshUI.
            for (int i = 0; i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; i++)
            {
                string item_element_index = StaticClass_InGame.CONSUME_ITEM_LIST[i];

                Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.item.ToString()) as Scriptable_Item;
                int item_count = SavedData.Inst.GetInvenItemCount(
                    scriptable_item.GetElement(item_element_index).item_type);
            }
            ConsumeItemRefreshUI();
        }
        else
        {
            _item_root.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the saved infinite_index to MAP_INDEX in bands of 20: 0–19 gives 0, 20–39 gives 1, and
    /// so on up to 100–119, which gives 5. A negative index or one of 120 or more leaves MAP_INDEX
    /// unchanged.
    /// </summary>
    protected override void DoShow()
    {
        int infinite_Index = SavedData.Inst._user_stat.infinite_index;
        if (infinite_Index >= 0 && infinite_Index < 20)
        {
            StaticClass_InGame.MAP_INDEX = 0;
        }
        else if (infinite_Index >= 20 && infinite_Index < 40)
        {
            StaticClass_InGame.MAP_INDEX = 1;
        }
        else if (infinite_Index >= 40 && infinite_Index < 60)
        {
            StaticClass_InGame.MAP_INDEX = 2;
        }
        else if (infinite_Index >= 60 && infinite_Index < 80)
        {
            StaticClass_InGame.MAP_INDEX = 3;
        }
        else if (infinite_Index >= 80 && infinite_Index < 100)
        {
            StaticClass_InGame.MAP_INDEX = 4;
        }
        else if (infinite_Index >= 100 && infinite_Index < 120)
        {
            StaticClass_InGame.MAP_INDEX = 5;
        }
    }

    /// <summary>
    /// Returns the label widget itself, so callers can read or change the shown text.
    /// </summary>
    public UILabel GetCurrentTime()
    {
        return _label_timer;
    }

    public float GetCurrentTimeSecond()
    {
        return _timer;
    }

    /// <summary>
    /// Lets other code pause DoUpdate during narration.
    /// </summary>
    public void SetNarration(bool narration)
    {
        _narration = narration;
    }

    /// <summary>
    /// Tints the full-screen warning sprite for a debuff and pins it on, or with is_debuff false
    /// restores the low-HP tint and hides it. If the warning is already visible when a debuff
    /// arrives, the call returns without changing the tint or the flag. The invincibility type also
    /// returns without any change.
    /// </summary>
    public void Debuff_Warning(DebuffManager.debuff_type type,  bool is_debuff)
    {
        if (is_debuff == true)
        {
            if(_sp_hp_warning.enabled == true)
            {
                return;
            }
            uint uint_hex = 0x00000000;
            // Each known debuff type has its own RGBA hex tint. Unknown types fall back to the
            // same tint that the clearing branch uses for the low-HP warning.
            switch (type)
            {
                case DebuffManager.debuff_type.invinc:
                    return;
                case DebuffManager.debuff_type.poison:
                    uint_hex = 0x42FF00FF;
                    break;
                case DebuffManager.debuff_type.fire:
                    uint_hex = 0xFF6900FF;
                    break;
                case DebuffManager.debuff_type.silence:
                    uint_hex = 0xAFAFAFFF;
                    break;
                case DebuffManager.debuff_type.slow:
                    uint_hex = 0xC13DFFFF;
                    break;
                case DebuffManager.debuff_type.stun:
                    uint_hex = 0xFFFFFFFF;
                    break;
                default:
                    uint_hex = 0xCE0000FF;
                    break;
            }

            _sp_hp_warning.color = NGUIMath.HexToColor(uint_hex);
            // Setting the flag here stops the low-HP check in DoUpdate from turning the overlay
            // off while the debuff tint is showing.
            _is_debuff_screen = is_debuff;
            _sp_hp_warning.enabled = is_debuff;
        }
        else
        {
            _sp_hp_warning.color = NGUIMath.HexToColor(0xCE0000FF);
            _is_debuff_screen = is_debuff;
            _sp_hp_warning.enabled = is_debuff;
        }
    }

    /// <summary>
    /// Shows zero current HP against the opponent's max and shrinks the gauge to zero width. It
    /// does nothing when there is no PvP hero.
    /// </summary>
    public void PvPEnemyHpUpdate()
    {
        if(MainGame.Inst.HeroPVP != null)
        {
            _pvp_hero_hp.text =0 + "/" + MainGame.Inst.HeroPVP._hp;
            Vector2 vec = _pvp__hero_hp_gauge.localSize;
            vec.x = 0;
            _pvp__hero_hp_gauge.width = (int) vec.x;
        }
    }

    /// <summary>
    /// The per-frame order matters. The narration pause comes first, then the toast latch. The
    /// game-over path comes before any timer change, so once the game is over the timer freezes.
    /// Gauges are redrawn before the timeout check, and the timer labels are written only when time
    /// remains.
    /// </summary>
    protected override void DoUpdate()
    {
        if (_narration)
        {
            return;
        }

        // The toast flag goes up when the free-play button is visible and the auto timer has time
        // left. The latch then stays set for 5 seconds of Time.time before it can trigger again.
        if(IsToast == false)
        {
            if (_btn_free_timer.activeSelf == true)
            {
                if (_auto_timer._timer > 0)
                {
                    IsToast = true;
                    startTime = Time.time;
                }
            }
        }
        else
        {
            if(startTime + 5.0f < Time.time)
            {
                IsToast = false;
            }
        }


        // After game over only the main hero's death display is kept up to date, as zero HP text
        // and an empty gauge.
        if (StaticClass_InGame.IS_GAME_OVER == true)
        {
            if (MainGame.Inst.HeroMain.GetHeroState() == HERO_STATE.DIE)
            {
                _lb_hero_hp.text = 0 + "/" + MainGame.Inst.HeroMain._hp;
                _sp__hero_hp_gauge.width = 0;
            }        
            return;
        }
        // Only INFINITE mode counts up; every other mode counts down.
        if(MainGame.Inst.Game_Mode != GAME_MODE.INFINITE)
            _timer -= Time.deltaTime;
        else
            _timer +=  Time.deltaTime;

        _sb_timer.Length = 0;
        _lb_hero_hp.text = Mathf.RoundToInt(MainGame.Inst.HeroMain._cur_hp) + "/" + MainGame.Inst.HeroMain._hp;

        Vector2 tm = _sp__hero_hp_gauge.localSize;
        // Example: current HP 150 of 600 gives 200 × 150 / 600 = 50, a 50-unit gauge. The cast to
        // int drops the fraction.
        tm.x = 200f * MainGame.Inst.HeroMain._cur_hp / MainGame.Inst.HeroMain._hp;
        _sp__hero_hp_gauge.width = (int)tm.x;

        if (_pvp_hero_info.activeSelf == true && MainGame.Inst.HeroPVP != null)
        {
            _pvp_hero_hp.text = Mathf.RoundToInt(MainGame.Inst.HeroPVP._cur_hp) + "/" + MainGame.Inst.HeroPVP._hp;

            Vector2 tm2 = _pvp__hero_hp_gauge.localSize;
            tm2.x = 200f * MainGame.Inst.HeroPVP._cur_hp / MainGame.Inst.HeroPVP._hp;
            _pvp__hero_hp_gauge.width = (int)tm2.x;
        }

        // 경고 화면 on/off
        if (_is_debuff_screen == false)
        {
            // Example: with max HP 500, the warning shows when current HP drops below 100.
            if (MainGame.Inst.HeroMain._cur_hp < (MainGame.Inst.HeroMain._hp * 0.2f) == true)
            {
                _sp_hp_warning.enabled = true;
            }
            else
            {
                _sp_hp_warning.enabled = false;
            }
        }
        
        if(_timer > 0)
        {
            // Whole minutes, then seconds padded to two digits. Example: 125.7 seconds gives 2
            // minutes and 5 seconds, shown as "2 : 05".
            _sb_timer.AppendFormat("{0} : {1:00}", (int)(_timer / 60), (int)(_timer % 60));
        }
        else
        {
            // Timeout. The code shows the lose text, sets the hero to DIE and raises IS_GAME_OVER,
            // so later frames take the early game-over branch and this block runs only once per
            // game. The result menu appears after a 2.0 delay.
            _sb_timer.AppendFormat("0");
            SetWinOrLoseText(false);

            DelayFunCallScale.Inst.CallBack(2.0f, new DelayParam(), new Action<DelayParam>((DelayParam param) =>
            {
                // The first loss loads the fail menu asynchronously through OnResultFailMenu.
                // Later losses reuse the cached instance, refresh its free button, and show it
                // again.
                if (_menu_result_fail == null)
                {
                    StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(ENUM_ASSET_BUNDLE_INST.ab_inst_ui.ToString(), ENUM_ASSET_BUNDLE_INST_UI.ui_game_result_fail.ToString(), OnResultFailMenu));

                }
                else
                {
                    SetResultValueFail(_menu_result_fail.gameObject);
                    _menu_result_fail.Show(true, 1f);
                }

                PlaymakerManager.Inst.ShowNumericCombo(false);
            }));

            MainGame.Inst.HeroMain.ChangeState(HERO_STATE.DIE);
            StaticClass_InGame.IS_GAME_OVER = true;

            return;
        }

        _label_timer.text = _sb_timer.ToString();
        _label_timer_pvp.text = _sb_timer.ToString();

        // Debug mode updates the FPS counter and shows the debug lines gathered by AddDebug since
        // the last frame, then clears them.
        if (MainGame.Inst._is_debug)
        {
            _fps.Process();

            _sb_fps.Length = 0;
            _sb_fps.AppendFormat("FPS : {0:00}", _fps.GetFps());

            _label_fps.text = _sb_fps.ToString();
        }

        if (MainGame.Inst._is_debug)
        {
            _label_debug.text = _sb_debug.ToString();
            _sb_debug.Length = 0;
        }
        // Skill buttons are rechecked every frame. The attack button is rechecked only under
        // manual control, so during auto control it keeps whatever SetAutoBlink last set.
        if (MainGame.Inst.HeroMain.IsAutoControl() ==  false)
        {
            checkSkillBtnEnable();
            checkAttackBtnEnable();
        }
        else // 자동 조작 중
        {
            checkSkillBtnEnable();
        }

        if (_btn_pvp_tag != null)
        {
            _btn_pvp_tag.Process();
        }
    }

    /// <summary>
    /// The fail menu's free button is shown when the saved heart count is 4 or lower, and hidden
    /// above that.
    /// </summary>
    private void SetResultValueFail(GameObject obj)
    {
        if(SavedData.Inst._user_stat.heart <= 4)
        {
            obj.GetComponent<Menu_Game_Result_Fail>().free_btn.SetActive(true);
        }        
        else
        {
            obj.GetComponent<Menu_Game_Result_Fail>().free_btn.SetActive(false);
        }
    }

    /// <summary>
    /// Callback from AssetBundleInstance once the fail menu prefab exists. It adds the menu
    /// component and caches it, parents it under UI layer 1, and resets its local position, scale
    /// and rotation so the prefab lines up with that layer.
    /// </summary>
    void OnResultFailMenu(GameObject obj, string asset_bundle_name, string asset_name)
    {
        _menu_result_fail = obj.AddComponent<Menu_Game_Result_Fail>();
        _menu_result_fail.Show(true, 1.0f);

        obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        SetResultValueFail(obj);
    }

    /// <summary>
    /// Disables all five skill buttons while the hero reports IsAttackOutOfControl, and enables
    /// them otherwise. It does nothing before the buttons are built.
    /// </summary>
    void checkSkillBtnEnable()
    {
        if (_skill_btn_1 == null)
        {
            return;
        }

        if ((MainGame.Inst != null) && (MainGame.Inst.HeroMain != null))
        {
            if (MainGame.Inst.HeroMain.IsAttackOutOfControl())
            {
                SetSkillBtnsEnable(false);
            }
            else
            {
                SetSkillBtnsEnable(true);
            }
        }
    }

    /// <summary>
    /// Applies the same out-of-control rule to the attack button through SetButtonsEnable.
    /// </summary>
    void checkAttackBtnEnable()
    {
        if (_skill_btn_1 == null)
        {
            return;
        }

        if ((MainGame.Inst != null) && (MainGame.Inst.HeroMain != null))
        {
            if (MainGame.Inst.HeroMain.IsAttackOutOfControl())
            {
                SetButtonsEnable(false);
            }
            else
            {
                SetButtonsEnable(true);
            }
        }
    }

    void SetSkillBtnsEnable(bool is_enable)
    {
        _skill_btn_1.EnableButton(is_enable);
        _skill_btn_2.EnableButton(is_enable);
        _skill_btn_3.EnableButton(is_enable);
        _skill_btn_4.EnableButton(is_enable);
        _skill_btn_5.EnableButton(is_enable);
    }


    /// <summary>
    /// The null check on the first skill button keeps this from acting before the buttons are
    /// built, even though only the attack button is changed.
    /// </summary>
    void SetButtonsEnable(bool is_enable)
    {
        if (_skill_btn_1 == null)
        {
            return;
        }

        _btn_attack.isEnabled = is_enable;
    }

    /// <summary>
    /// Affects buttons 1 to 4 only; button 5 is not changed by this helper.
    /// </summary>
    void SetSkillButtonEnable(bool is_enable)
    {
        if (_skill_btn_1 == null)
        {
            return;
        }

        _skill_btn_1.EnableButton(is_enable);
        _skill_btn_2.EnableButton(is_enable);
        _skill_btn_3.EnableButton(is_enable);
        _skill_btn_4.EnableButton(is_enable);
    }

    public void SetWinOrLoseText(bool is_win)
    {
        if (is_win)
        {
            _label_main.text = HelperClass.GetText(ENUM_TEXT.id_text_game_win);
        }
        else
        {
            _label_main.text = HelperClass.GetText(ENUM_TEXT.id_text_game_lose);
        }
    }

    /// <summary>
    /// Appends one formatted line, followed by a newline whenever the buffer is not empty. The text
    /// appears on the next debug-mode DoUpdate.
    /// </summary>
    public void AddDebug(string format, params object[] args)
    {
        _sb_debug.AppendFormat(format, args);

        if (_sb_debug.Length > 0)
        {
            _sb_debug.AppendFormat("\n");
        }
    }

    /// <summary>
    /// Buttons 1 to 4 call Use before the cooldown check, so Use runs even when the method then
    /// returns false. Button 5 skips Use. A button whose fill is below 1 is still cooling and
    /// returns false. Otherwise its fill drops to 0 and a refill coroutine starts. Types that match
    /// no branch return true.
    /// </summary>
    public bool Button_Skill_Click(SKILL_BTN_TYPE skill_btn_type)
    {
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_1)
        {
            _skill_btn_1.Use();
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_2)
        {
            _skill_btn_2.Use();
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_3)
        {
            _skill_btn_3.Use();
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_4)
        {
            _skill_btn_4.Use();
        }

        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_1)
        {
            if (_skill_btn_1.GetFillAmount() < 1)
            {
                return false;
            }
            _skill_btn_1.FillAmound(0);
            // A speed of 5 raises the fill by 5 per second of deltaTime, so a full refill takes
            // about 0.2 seconds. Button 5's speed of 0.3 takes about 3.3 seconds.
            StartCoroutine(Coroutine_Button_Cooltime_1(5.0f));
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_2)
        {
            if (_skill_btn_2.GetFillAmount() < 1)
            {
                return false;
            }
            _skill_btn_2.FillAmound(0);
            StartCoroutine(Coroutine_Button_Cooltime_2(5.0f));
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_3)
        {
            if (_skill_btn_3.GetFillAmount() < 1)
            {
                return false;
            }
            _skill_btn_3.FillAmound(0);
            StartCoroutine(Coroutine_Button_Cooltime_3(5.0f));
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_4)
        {
            if (_skill_btn_4.GetFillAmount() < 1)
            {
                return false;
            }
            _skill_btn_4.FillAmound(0);
            StartCoroutine(Coroutine_Button_Cooltime_4(5.0f));
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_5)
        {
            if (_skill_btn_5.GetFillAmount() < 1)
            {
                return false;
            }
            _skill_btn_5.FillAmound(0);
            StartCoroutine(Coroutine_Button_Cooltime_5(0.3f));
        }
        return true;
    }


    /// <summary>
    /// Only buttons 1 to 4 report their own IsOperation; any other type, SKILL_5 included, returns
    /// true.
    /// </summary>
    public bool IsSkillBtnOperation(SKILL_BTN_TYPE skill_btn_type)
    {
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_1)
        {
            return _skill_btn_1.IsOperation();
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_2)
        {
            return _skill_btn_2.IsOperation();
        }
        if (skill_btn_type == SKILL_BTN_TYPE.SKILL_3)
        {
            return _skill_btn_3.IsOperation();
        }
        return skill_btn_type != SKILL_BTN_TYPE.SKILL_4 || _skill_btn_4.IsOperation();
    }

    /// <summary>
    /// Waits for the end of each frame, then adds deltaTime × speed until the fill reaches 1. The
    /// coroutine reads the field on each pass, so if the buttons are rebuilt it keeps filling the
    /// new button.
    /// </summary>
    IEnumerator Coroutine_Button_Cooltime_1(float speed)
    {
        while (_skill_btn_1.GetFillAmount() < 1)
        {
            yield return new WaitForEndOfFrame();
            float delta_time = Time.deltaTime * speed;
            _skill_btn_1.AddFillAmound(delta_time);
        }
    }

    IEnumerator Coroutine_Button_Cooltime_2(float speed)
    {
        while (_skill_btn_2.GetFillAmount() < 1)
        {
            yield return new WaitForEndOfFrame();
            float delta_time = Time.deltaTime * speed;
            _skill_btn_2.AddFillAmound(delta_time);
        }
    }

    IEnumerator Coroutine_Button_Cooltime_3(float speed)
    {
        while (_skill_btn_3.GetFillAmount() < 1)
        {
            yield return new WaitForEndOfFrame();
            float delta_time = Time.deltaTime * speed;
            _skill_btn_3.AddFillAmound(delta_time);
        }
    }

    IEnumerator Coroutine_Button_Cooltime_4(float speed)
    {
        while (_skill_btn_4.GetFillAmount() < 1)
        {
            yield return new WaitForEndOfFrame();
            float delta_time = Time.deltaTime * speed;
            _skill_btn_4.AddFillAmound(delta_time);
        }
    }

    IEnumerator Coroutine_Button_Cooltime_5(float speed)
    {
        while (_skill_btn_5.GetFillAmount() < 1)
        {
            yield return new WaitForEndOfFrame();
            float delta_time = Time.deltaTime * speed;
            _skill_btn_5.AddFillAmound(delta_time);
        }
    }

    /// <summary>
    /// Empties the attack button's fill and starts its refill. Nothing here blocks a press while
    /// the fill is still rising.
    /// </summary>
    public void Button_Attack_Click()
    {
        _sp_btn_attack.fillAmount = 0;
        StartCoroutine(Coroutine_Button_Attack_Cooltime());
    }

    IEnumerator Coroutine_Button_Attack_Cooltime()
    {
        while (_sp_btn_attack.fillAmount < 1)
        {
            yield return new WaitForEndOfFrame();
            // A rate of 1 / 0.7 per second refills the attack button in about 0.7 seconds.
            float delta_time = Time.deltaTime * 1f / 0.7f;
            _sp_btn_attack.fillAmount += delta_time;
        }
    }

    /// <summary>
    /// Turns off the auto blink (re-enabling the attack button once the skill buttons exist) and
    /// shows the free-play button. It also sets IsStage_AutoStop, so later presses of that button
    /// open the pause popup.
    /// </summary>
    public void SetAutoStop()
    {
        SetAutoBlink(false);
        _btn_free_timer.SetActive(true);

        IsStage_AutoStop = true;
    }

    /// <summary>
    /// Any hero type other than FIGHTER shows the assassin label.
    /// </summary>
    public void SetPvPEnemyInfo(HERO_TYPE hero_type)
    {
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            _pvp_enemy_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);
        }
        else
        {
            _pvp_enemy_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_assassin);
        }
    }

    /// <summary>
    /// Lays out the HUD for the current mode. PvP shows the tag button and the opponent panel.
    /// Other modes show the coin target and timer, reset the combo counter, and store the current
    /// SPIRIT_COUNT in START_SPIRIT_COUNT. Only STAGE mode changes auto control.
    /// </summary>
    public void setGameUI_By_GameMode()
    {
        GAME_MODE game_mode = MainGame.Inst.Game_Mode;
        _auto_skill_gameobject.transform.Find("auto_lock").gameObject.SetActive(false);

        if (game_mode == GAME_MODE.PVP)
        {
            _coin_target_sprite.gameObject.SetActive(false);
            _label_timer.gameObject.SetActive(false);

            _btn_pvp_tag.SetActive(true);
            _pvp_hero_info.SetActive(true);
        }
        else
        {
            _coin_target_sprite.gameObject.SetActive(true);
            _label_timer.gameObject.SetActive(true);

            _pvp_hero_info.SetActive(false);

            if (game_mode == GAME_MODE.STAGE)
            {
                bool Play = StageStarSaveManager.Inst.GetStagePlay(StaticClass_InGame.MAP_INDEX, StaticClass_InGame.STAGE_INDEX_PLAY);

                if (SavedData.Inst._user_stat.is_auto_control == true)
                {
                    // Once Menu_MainMenu_GameStart.count exceeds 9, for example at 10, auto
                    // control is forced off and the free-play button appears. At 9 or below, saved
                    // auto control turns on and the button stays hidden.
                    if (Menu_MainMenu_GameStart.count > 9)
                    {

                        HelperClass.SetAutoController(false);
                        SetAutoBlink(false);
                        _btn_free_timer.SetActive(true);
                    }
                    else
                    {
                        HelperClass.SetAutoController(true);
                        _btn_free_timer.SetActive(false);
                    }
                }
                else
                {
                    // With auto control saved as off, it stays off. The free-play button appears
                    // under the same count rule.
                    HelperClass.SetAutoController(false);

                    if (Menu_MainMenu_GameStart.count > 9)
                    {
                        _btn_free_timer.SetActive(true);
                    }
                    else
                    {
                        _btn_free_timer.SetActive(false);
                    }
                }
            }

            PlaymakerManager.Inst.ResetComboCount();
            PlaymakerManager.Inst.ShowNumericCombo(true);

            StaticClass_InGame.START_SPIRIT_COUNT = StaticClass_InGame.SPIRIT_COUNT;

            _btn_pvp_tag.SetActive(false);
        }
        
    }


    /// <summary>
    /// default(DIR) hides both arrows, and LEFT or RIGHT shows only that side. Any other value
    /// leaves both arrows as they were.
    /// </summary>
    public void ArrowGuide(DIR dir)
    {
        if (dir == default(DIR))
        {
            _sp_left_arrow.enabled = false;
            _sp_right_arrow.enabled = false;
        }
        else if (dir == DIR.LEFT)
        {
            _sp_left_arrow.enabled = true;
            _sp_right_arrow.enabled = false;
        }
        else if (dir == DIR.RIGHT)
        {
            _sp_left_arrow.enabled = false;
            _sp_right_arrow.enabled = true;
        }
    }

    /// <summary>
    /// Buttons 1 to 4 reset their used-elemental state and are enabled. SKILL_5 and any other value
    /// change nothing.
    /// </summary>
    public void Skill_Btn_Active(SKILL_BTN_TYPE type)
    {
        switch (type)
        {
            case SKILL_BTN_TYPE.SKILL_1:
                _skill_btn_1.ResetUsedElemental();
                _skill_btn_1.EnableButton(true);
                break;
            case SKILL_BTN_TYPE.SKILL_2:
                _skill_btn_2.ResetUsedElemental();
                _skill_btn_2.EnableButton(true);
                break;
            case SKILL_BTN_TYPE.SKILL_3:
                _skill_btn_3.ResetUsedElemental();
                _skill_btn_3.EnableButton(true);
                break;
            case SKILL_BTN_TYPE.SKILL_4:
                _skill_btn_4.ResetUsedElemental();
                _skill_btn_4.EnableButton(true);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// A button is locked while its skill_lock entry's lv is greater than the hero's level_index.
    /// Example: lv 3 with level_index 2 locks it, and level_index 3 unlocks it. Entries 1 to 4 map
    /// to buttons 1 to 4, and button 5 is never locked. The buttons must already be built.
    /// </summary>
    public void SetSkillLocks()
    {
        Scriptable_Skill_lock scriptable_skill_lock = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.skill_lock.ToString()) as Scriptable_Skill_lock;
        if (scriptable_skill_lock.GetElement(1).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_1.SkillLock(true);
        }
        else
        {
            _skill_btn_1.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(2).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_2.SkillLock(true);
        }
        else
        {
            _skill_btn_2.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(3).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_3.SkillLock(true);
        }
        else
        {
            _skill_btn_3.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(4).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_4.SkillLock(true);
        }
        else
        {
            _skill_btn_4.SkillLock(false);
        }
        _skill_btn_5.SkillLock(false);
    }

    /// <summary>
    /// Switches the HUD to the given hero type during PvP. The code writes the type into the saved
    /// stats before RefreshHeroInfo reads the level, then sets the icons and builds the five
    /// buttons from _hero_stat_1 for a fighter or _hero_stat_2 otherwise. The locks are checked
    /// against _cur_selected_hero, as in SetSkillLocks.
    /// </summary>
    public void SetPvPSkillBtns(HERO_TYPE type)
    {
        SavedData.Inst._user_stat.selected_hero_type = type;
        RefreshHeroInfo();
        HeroStat hero_stat = null;

        if (type == HERO_TYPE.FIGHTER)
        {
            _sp_btn_attack.GetComponent<UIButton>().hoverSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().pressedSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().disabledSprite = "skill_fighter_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().normalSprite = "skill_fighter_icon_6";

            _sp_job.spriteName = ENUM_SPRITE.fighter_icon.ToString();
            _lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);
            hero_stat = SavedData.Inst._hero_stat_1;
        }
        else
        {
            _sp_btn_attack.GetComponent<UIButton>().hoverSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().pressedSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().disabledSprite = "skill_assassin_icon_6";
            _sp_btn_attack.GetComponent<UIButton>().normalSprite = "skill_assassin_icon_6";

            _sp_job.spriteName = ENUM_SPRITE.assassin_icon.ToString();
            _lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_assassin);
            hero_stat = SavedData.Inst._hero_stat_2;
        }

        Scriptable_HeroSkill scriptable_hero_skill = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.hero_skill.ToString()) as Scriptable_HeroSkill;
        // Each call replaces the button objects. Any running cooldown coroutine then keeps filling
        // whichever object the field holds at that moment.
        _skill_btn_1 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_01.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_1));
        _skill_btn_2 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_02.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_2));
        _skill_btn_3 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_03.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_3));
        _skill_btn_4 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_04.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_4));
        _skill_btn_5 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_05.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_5));


        Scriptable_Skill_lock scriptable_skill_lock = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.skill_lock.ToString()) as Scriptable_Skill_lock;
        if (scriptable_skill_lock.GetElement(1).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_1.SkillLock(true);
        }
        else
        {
            _skill_btn_1.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(2).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_2.SkillLock(true);
        }
        else
        {
            _skill_btn_2.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(3).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_3.SkillLock(true);
        }
        else
        {
            _skill_btn_3.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(4).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_4.SkillLock(true);
        }
        else
        {
            _skill_btn_4.SkillLock(false);
        }
        _skill_btn_5.SkillLock(false);
    }

    /// <summary>
    /// Builds the five skill buttons from the current hero's saved skill ids, then applies the same
    /// level locks as SetSkillLocks. It has to run before any method that uses the buttons without
    /// a null check, such as Button_Skill_Click or SetSkillBtnsEnable.
    /// </summary>
    public void SetSkillBtns()
    {
        HeroStat hero_stat = SavedData.Inst.GetCurSelectedHeroStat();
        Scriptable_HeroSkill scriptable_hero_skill = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.hero_skill.ToString()) as Scriptable_HeroSkill;
        _skill_btn_1 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_01.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_1));
        _skill_btn_2 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_02.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_2));
        _skill_btn_3 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_03.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_3));
        _skill_btn_4 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_04.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_4));
        _skill_btn_5 = new Skill_Btn(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, ENUM_OBJECT.btn_skill_05.ToString()), scriptable_hero_skill.GetElement(hero_stat.hero_skill_5));


        Scriptable_Skill_lock scriptable_skill_lock = MainGame.Inst.GetScriptableObject(ENUM_SCRIPTABLE.skill_lock.ToString()) as Scriptable_Skill_lock;
        if (scriptable_skill_lock.GetElement(1).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_1.SkillLock(true);
        }
        else
        {
            _skill_btn_1.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(2).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_2.SkillLock(true);
        }
        else
        {
            _skill_btn_2.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(3).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_3.SkillLock(true);
        }
        else
        {
            _skill_btn_3.SkillLock(false);
        }

        if (scriptable_skill_lock.GetElement(4).lv > SavedData.Inst._cur_selected_hero.level_index)
        {
            _skill_btn_4.SkillLock(true);
        }
        else
        {
            _skill_btn_4.SkillLock(false);
        }
        _skill_btn_5.SkillLock(false);
    }

    /// <summary>
    /// The blink sprite and tween show the auto-play state. The attack button is disabled while
    /// auto is on and enabled when it is off, but only once the skill buttons exist.
    /// </summary>
    public void SetAutoBlink(bool is_auto)
    {
        _auto_blick_sprite.enabled = is_auto;            
        _auto_blink.enabled = is_auto;

        if (is_auto)
        {
            SetButtonsEnable(false);
        }
        else
        {
            SetButtonsEnable(true);
        }
    }

    /// <summary>
    /// The tween's enabled flag is the source of truth for the auto-play state.
    /// </summary>
    public bool IsAutoBlink()
    {
        return _auto_blink.enabled;
    }

    /// <summary>
    /// The sprite and tween show the auto-skill state. Buttons 1 to 4 are enabled when auto-skill
    /// turns on and disabled when it turns off; button 5 is not changed.
    /// </summary>
    public void SetAutoSkill(bool is_auto)
    {
        _auto_skill_sprite.enabled = is_auto;
        _auto_skill.enabled = is_auto;

        if (is_auto)
        {
            SetSkillButtonEnable(true);
        }
        else
        {
            SetSkillButtonEnable(false);
        }
    }

    public bool IsAutoSkill()
    {
        return _auto_skill.enabled;
    }

    /// <summary>
    /// Keeps the zoom indicator and the camera in step: the same flag goes to Camera_Move together
    /// with the requested effect.
    /// </summary>
    public void SetZoom(bool is_zoom, CAMERA_EFFECT camera_effect)
    {
        _zoom_sprite.enabled = is_zoom;
        _zoom.enabled = is_zoom;

        if (is_zoom == true)
        {
            Camera_Move.Inst.SetCameraZoom(true, camera_effect);
        }
        else
        {
            Camera_Move.Inst.SetCameraZoom(false, camera_effect);
        }
    }

    public bool IsZoom()
    {
        return _zoom.enabled;
    }

    public void AutoTimerReset()
    {
        _btn_free_timer.SetActive(false);
    }

    /// <summary>
    /// Handles the free-play button. When the game-start count is over 9, or SetAutoStop has run,
    /// it opens the pause popup. Otherwise it hides the button, turns on auto control and saves
    /// that choice.
    /// </summary>
    public void AutoBtnContinue()
    {
        if (Menu_MainMenu_GameStart.count > 9 || IsStage_AutoStop == true) //  횟수 다 채움
        {

            MainGame.Inst.PausePopupAuto();

        }
        else// 횟수 남음
        {
            _btn_free_timer.SetActive(false);
            HelperClass.SetAutoController(true);
            SavedData.Inst._user_stat.is_auto_control = true;
        }
    }

    /// <summary>
    /// Buttons are told apart by object name, so renaming btn_show_free in the prefab cuts off
    /// AutoBtnContinue.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        if(go.name.Equals("btn_show_free") == true)
        {
            AutoBtnContinue();
        }
    }
}
