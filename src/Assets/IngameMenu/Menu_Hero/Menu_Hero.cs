/*
 * Runs the hero screen: it shows the selected hero's stats as a level-only base value, a total of
 * stat plus equipment and the difference between them, and lets the player spend spirit to raise
 * one stat or to upgrade weapon or armor. DoAwake caches every widget by exact name from the
 * transform hierarchy. DoStart and DoShow call RefreshUI, and DoRefreshUI runs setStatUpCost
 * first, then setEnableStatButtons, then fills the labels. The cost fields are state shared by
 * these steps: setStatUpCost writes them, while setEnableStatButtons, the cost labels and
 * DoOnButtonUp read them. DoOnButtonUp changes the selected HeroStat, deducts spirit, saves,
 * broadcasts a refresh, shows a toast with the gain and then calls RefreshUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;
public class Menu_Hero : Menu
{
    // UI
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_hp;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_defence;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_critical_defence_ratio;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_accuracy;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_avoid;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_attack;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_critical_probability;
    Menu_Hero_Stat_Btn      _btn_hero_stat_up_critical_ratio;

    /// <summary>
    /// Labels for the total of each stat, found under names ending in _title_code; DoRefreshUI
    /// fills them with stat value plus equipment value and later parses their text back to numbers.
    /// </summary>
    UILabel                 _lb_hp;
    UILabel                 _lb_defence;
    UILabel                 _lb_critical_defence_ratio;
    UILabel                 _lb_accuracy;
    UILabel                 _lb_avoid;
    UILabel                 _lb_attack;
    UILabel                 _lb_critical_probability;
    UILabel                 _lb_critical_ratio;

    /// <summary>
    /// Labels for the level-only value of each stat, from Calc.GetHeroStatValueOnlyLevel; the
    /// difference rows subtract these from the totals.
    /// </summary>
    UILabel                 _lb_hp_base;
    UILabel                 _lb_defence_base;
    UILabel                 _lb_critical_defence_ratio_base;
    UILabel                 _lb_accuracy_base;
    UILabel                 _lb_avoid_base;
    UILabel                 _lb_attack_base;
    UILabel                 _lb_critical_probability_base;
    UILabel                 _lb_critical_ratio_base;

    /// <summary>
    /// Labels for the gap between the total and the level-only base, computed by parsing the text
    /// of the two label rows above.
    /// </summary>
    UILabel                 _lb_hp_add;
    UILabel                 _lb_defence_add;
    UILabel                 _lb_critical_defence_ratio_add;
    UILabel                 _lb_accuracy_add;
    UILabel                 _lb_avoid_add;
    UILabel                 _lb_attack_add;
    UILabel                 _lb_critical_probability_add;
    UILabel                 _lb_critical_ratio_add;

    /// <summary>
    /// Labels that show the cached spirit cost of each stat upgrade. The hierarchy names use a cri_
    /// prefix, such as lb_spirit_cri_ratio, where the field names spell critical out.
    /// </summary>
    UILabel                 _lb_hp_spirit;
    UILabel                 _lb_defence_spirit;
    UILabel                 _lb_critical_defence_ratio_spirit;
    UILabel                 _lb_accuracy_spirit;
    UILabel                 _lb_avoid_spirit;
    UILabel                 _lb_attack_spirit;
    UILabel                 _lb_critical_probability_spirit;
    UILabel                 _lb_critical_ratio_spirit;

    /// <summary>
    /// Labels and boxes for the weapon and armor upgrade cost; setEnableStatButtons hides them once
    /// the hero reaches the upgrade cap.
    /// </summary>
    UILabel                 _lb_weapon_needed_spirit;
    UILabel                 _lb_armor_needed_spirit;
    GameObject              _go_weapon_spirit;
    GameObject              _go_armor_spirit;

    /// <summary>
    /// Weapon and armor upgrade buttons. Their transforms are also the search roots for the arrow
    /// sprites and the equipment stat labels, so these must be assigned first in DoAwake.
    /// </summary>
    UIButton                _btn_weapon_upgrade;
    UIButton                _btn_armor_upgrade;

    /// <summary>
    /// Labels for the hero's stat_enchant_count and the user's spirit_count.
    /// </summary>
    UILabel                 _lb_stat_enchant_count;
    UILabel                 _lb_cur_spirit_count;

    /// <summary>
    /// An arrow sprite under each upgrade button. It is tweened and shown while the player can
    /// afford the upgrade, and stopped and hidden otherwise.
    /// </summary>
    UISprite                _btn_weapon_upgrade_arrow;
    UISprite                _btn_armor_upgrade_arrow;

    /// <summary>
    /// Equipment stat labels found under the weapon button: attack, accuracy, critical probability
    /// and critical ratio, the four stats a weapon upgrade reports.
    /// </summary>
    UILabel                 _lb_equip_attack;
    UILabel                 _lb_equip_accuracy;
    UILabel                 _lb_equip_critical_probability;
    UILabel                 _lb_equip_critical_ratio;

    /// <summary>
    /// Equipment stat labels found under the armor button: defence, avoid, critical defence ratio
    /// and hp. The hp label is found by the name lb_cri_hp.
    /// </summary>
    UILabel                 _lb_equip_defence;
    UILabel                 _lb_equip_avoid;
    UILabel                 _lb_equip_critical_defence_ratio;
    UILabel                 _lb_equip_hp;

    // lv
    UILabel                 _lb_lv_value;
    /// <summary>
    /// Level number label and the hero type icon, both set in DoRefreshUI.
    /// </summary>
    UISprite                _sp_lv_icon;

    /// <summary>
    /// Cached spirit prices. They stay 0 until setStatUpCost runs in the first refresh.
    /// DoOnButtonUp deducts whichever value the last refresh stored, so a price is only current if
    /// a refresh ran after the data it depends on changed.
    /// </summary>
    int                     hp_spirit_cost                      = 0;
    int                     defence_spirit_cost                 = 0;
    int                     critical_defence_ratio_spirit_cost  = 0;
    int                     accuracy_spirit_cost                 = 0;
    int                     avoid_spirit_cost                   = 0;
    int                     attack_spirit_cost                  = 0;
    int                     critical_probability_spirit_cost    = 0;
    int                     critical_ratio_spirit_cost          = 0;
    int                     weapon_spirit_cost                  = 0;
    int                     armor_spirit_cost                   = 0;

    //--- skill
    Menu_Hero_SkillBtn _skill_1_btn;
    /// <summary>
    /// The four skill buttons, built in DoAwake from objects named skill_1 to skill_4.
    /// </summary>
    Menu_Hero_SkillBtn _skill_2_btn;
    Menu_Hero_SkillBtn _skill_3_btn;
    Menu_Hero_SkillBtn _skill_4_btn;

    /// <summary>
    /// Holds the skill buttons in order skill_1 to skill_4, so list index equals skill number minus
    /// one; DoOnButtonUp relies on that order when it highlights a button.
    /// </summary>
    List<Menu_Hero_SkillBtn> _list_skill_btn = new List<Menu_Hero_SkillBtn>();

    //------------------------------------------
    UILabel _lb_skill_title;
    /// <summary>
    /// Skill title, description and unlock-level labels, written by setSkillNameAndDesc.
    /// </summary>
    UILabel _lb_skill_desc;
    UILabel _lb_skill_lock;
    #region NGUI_EVENT
    /// <summary>
    /// Finds and caches every widget when the menu wakes. The lookup is by exact object name, so
    /// renaming an object in the hierarchy breaks the matching line here and, for buttons, the name
    /// test in DoOnButtonUp.
    /// </summary>
    protected override void DoAwake()
    {
        // Each stat button wrapper is built around the transform of the object with the same name
        // that DoOnButtonUp compares against.
        _btn_hero_stat_up_hp = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_hp"));
        _btn_hero_stat_up_defence = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_defence"));
        _btn_hero_stat_up_critical_defence_ratio = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_critical_defence_ratio"));
        _btn_hero_stat_up_accuracy = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_accuracy"));
        _btn_hero_stat_up_avoid = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_avoid"));
        _btn_hero_stat_up_attack = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_attack"));
        _btn_hero_stat_up_critical_probability = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_critical_probability"));
        _btn_hero_stat_up_critical_ratio = new Menu_Hero_Stat_Btn(_transform.FindHierachyTmByNameEquals("btn_critical_ratio"));

        _lb_hp = _transform.FindHierachyTmByNameEquals("lb_hp_title_code").GetComponent<UILabel>();
        _lb_defence = _transform.FindHierachyTmByNameEquals("lb_defence_title_code").GetComponent<UILabel>();
        _lb_critical_defence_ratio = _transform.FindHierachyTmByNameEquals("lb_critical_defence_ratio_title_code").GetComponent<UILabel>();
        _lb_accuracy = _transform.FindHierachyTmByNameEquals("lb_accuracy_title_code").GetComponent<UILabel>();
        _lb_avoid = _transform.FindHierachyTmByNameEquals("lb_avoid_title_code").GetComponent<UILabel>();
        _lb_attack = _transform.FindHierachyTmByNameEquals("lb_attack_title_code").GetComponent<UILabel>();
        _lb_critical_probability = _transform.FindHierachyTmByNameEquals("lb_critical_probability_title_code").GetComponent<UILabel>();
        _lb_critical_ratio = _transform.FindHierachyTmByNameEquals("lb_critical_ratio_title_code").GetComponent<UILabel>();

        _lb_hp_base = _transform.FindHierachyTmByNameEquals("lb_hp_base").GetComponent<UILabel>();
        _lb_defence_base = _transform.FindHierachyTmByNameEquals("lb_defence_base").GetComponent<UILabel>();
        _lb_critical_defence_ratio_base = _transform.FindHierachyTmByNameEquals("lb_critical_defence_ratio_base").GetComponent<UILabel>();
        _lb_accuracy_base = _transform.FindHierachyTmByNameEquals("lb_accuracy_base").GetComponent<UILabel>();
        _lb_avoid_base = _transform.FindHierachyTmByNameEquals("lb_avoid_base").GetComponent<UILabel>();
        _lb_attack_base = _transform.FindHierachyTmByNameEquals("lb_attack_base").GetComponent<UILabel>();
        _lb_critical_probability_base = _transform.FindHierachyTmByNameEquals("lb_critical_probability_base").GetComponent<UILabel>();
        _lb_critical_ratio_base = _transform.FindHierachyTmByNameEquals("lb_critical_ratio_base").GetComponent<UILabel>();

        _lb_hp_add = _transform.FindHierachyTmByNameEquals("lb_hp_add").GetComponent<UILabel>();
        _lb_defence_add = _transform.FindHierachyTmByNameEquals("lb_defence_add").GetComponent<UILabel>();
        _lb_critical_defence_ratio_add = _transform.FindHierachyTmByNameEquals("lb_critical_defence_ratio_add").GetComponent<UILabel>();
        _lb_accuracy_add = _transform.FindHierachyTmByNameEquals("lb_accuracy_add").GetComponent<UILabel>();
        _lb_avoid_add = _transform.FindHierachyTmByNameEquals("lb_avoid_add").GetComponent<UILabel>();
        _lb_attack_add = _transform.FindHierachyTmByNameEquals("lb_attack_add").GetComponent<UILabel>();
        _lb_critical_probability_add = _transform.FindHierachyTmByNameEquals("lb_critical_probability_add").GetComponent<UILabel>();
        _lb_critical_ratio_add = _transform.FindHierachyTmByNameEquals("lb_critical_ratio_add").GetComponent<UILabel>();

        // The cost label names differ in pattern from the other rows: lb_spirit_ comes first, and
        // critical stats use the short cri_ form.
        _lb_hp_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_hp").GetComponent<UILabel>();
        _lb_defence_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_defence").GetComponent<UILabel>();
        _lb_critical_defence_ratio_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_cri_defence_ratio").GetComponent<UILabel>();
        _lb_accuracy_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_accuracy").GetComponent<UILabel>();
        _lb_avoid_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_avoid").GetComponent<UILabel>();
        _lb_attack_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_attack").GetComponent<UILabel>();
        _lb_critical_probability_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_cri_probability").GetComponent<UILabel>();
        _lb_critical_ratio_spirit = _transform.FindHierachyTmByNameEquals("lb_spirit_cri_ratio").GetComponent<UILabel>();

        _btn_weapon_upgrade = _transform.FindHierachyTmByNameEquals("btn_weapon_upgrade").GetComponent<UIButton>();
        _btn_armor_upgrade = _transform.FindHierachyTmByNameEquals("btn_armor_upgrade").GetComponent<UIButton>();

        // Arrows are searched only under each button's own transform, so both buttons can have a
        // child named arrow without clashing.
        _btn_weapon_upgrade_arrow = _btn_weapon_upgrade.transform.FindHierachyTmByNameEquals("arrow").GetComponent<UISprite>();
        _btn_armor_upgrade_arrow = _btn_armor_upgrade.transform.FindHierachyTmByNameEquals("arrow").GetComponent<UISprite>();

        _lb_weapon_needed_spirit = _transform.FindHierachyTmByNameEquals("lb_weapon_needed_spirit").GetComponent<UILabel>();
        _lb_armor_needed_spirit = _transform.FindHierachyTmByNameEquals("lb_armor_needed_spirit").GetComponent<UILabel>();
        _go_weapon_spirit = _transform.FindHierachyTmByNameEquals("box_weapon_spirit").gameObject;
        _go_armor_spirit = _transform.FindHierachyTmByNameEquals("box_armor_spirit").gameObject;

        // The equipment labels are searched only under the upgrade buttons, so lb_attack here is
        // the child of btn_weapon_upgrade and not some other object named lb_attack.
        _lb_equip_attack= _btn_weapon_upgrade.transform.FindHierachyTmByNameEquals("lb_attack").GetComponent<UILabel>();
        _lb_equip_accuracy= _btn_weapon_upgrade.transform.FindHierachyTmByNameEquals("lb_accuracy").GetComponent<UILabel>();
        _lb_equip_critical_probability= _btn_weapon_upgrade.transform.FindHierachyTmByNameEquals("lb_cri_probability").GetComponent<UILabel>();
        _lb_equip_critical_ratio= _btn_weapon_upgrade.transform.FindHierachyTmByNameEquals("lb_cri_ratio").GetComponent<UILabel>();

        _lb_equip_defence= _btn_armor_upgrade.transform.FindHierachyTmByNameEquals("lb_defence").GetComponent<UILabel>();
        _lb_equip_avoid= _btn_armor_upgrade.transform.FindHierachyTmByNameEquals("lb_avoid").GetComponent<UILabel>();
        _lb_equip_critical_defence_ratio= _btn_armor_upgrade.transform.FindHierachyTmByNameEquals("lb_cri_defence").GetComponent<UILabel>();
        _lb_equip_hp= _btn_armor_upgrade.transform.FindHierachyTmByNameEquals("lb_cri_hp").GetComponent<UILabel>();

        _lb_stat_enchant_count = _transform.FindHierachyTmByNameEquals("lb_stat_enchant_count").GetComponent<UILabel>();
        _lb_cur_spirit_count = _transform.FindHierachyTmByNameEquals("lb_cur_spirit_count").GetComponent<UILabel>();

        _lb_lv_value = _transform.FindHierachyTmByNameEquals("lv_value").GetComponent<UILabel>();
        _sp_lv_icon = _transform.FindHierachyTmByNameEquals("lv_icon").GetComponent<UISprite>();
        //skils

        _skill_1_btn = new Menu_Hero_SkillBtn(_transform.FindHierachyTmByNameEquals("skill_1"));
        // Each button is added to the list right after it is built, which keeps list index and
        // skill number in step.
        _list_skill_btn.Add(_skill_1_btn);
        _skill_2_btn = new Menu_Hero_SkillBtn(_transform.FindHierachyTmByNameEquals("skill_2"));
        _list_skill_btn.Add(_skill_2_btn);
        _skill_3_btn = new Menu_Hero_SkillBtn(_transform.FindHierachyTmByNameEquals("skill_3"));
        _list_skill_btn.Add(_skill_3_btn);
        _skill_4_btn = new Menu_Hero_SkillBtn(_transform.FindHierachyTmByNameEquals("skill_4"));
        _list_skill_btn.Add(_skill_4_btn);

        // Clears the highlight on all four buttons and then sets it on the first one, so the
        // screen opens with skill 1 selected. That matches DoRefreshUI, which fills the skill text
        // for skill 1.
        for (int i = 0; i < _list_skill_btn.Count; i++)
        {
            _list_skill_btn[i].Select(false);
        }

        _list_skill_btn[0].Select(true);

        // The skill labels are looked up after the buttons; nothing above reads them, so this
        // order is free to change.
        _lb_skill_title = _transform.FindHierachyTmByNameEquals("lb_skill_title").GetComponent<UILabel>();
        _lb_skill_desc = _transform.FindHierachyTmByNameEquals("lb_skill_desc").GetComponent<UILabel>();
        _lb_skill_lock = _transform.FindHierachyTmByNameEquals("lb_skill_lock_title").GetComponent<UILabel>();
    }

    /// <summary>
    /// First fill of the screen. It computes costs and button states before the player can press
    /// anything.
    /// </summary>
    protected override void DoStart()
    {
        RefreshUI();
    }

    protected override void DoUpdate()
    {

    }

    /// <summary>
    /// Dispatches a released NGUI button by its GameObject name. Exact matches are tested first,
    /// and the skill_ test uses Contains, so it must stay last or it could catch other names that
    /// contain that text. Only the upgrade branches set do_save_data, so closing the menu or
    /// picking a skill does not refresh it.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        // Fetched once before any branch runs; every upgrade branch changes this HeroStat object
        // and reads its values before and after the change.
        HeroStat user = SavedData.Inst.GetCurSelectedHeroStat();
        bool do_save_data = false;

        if (go.name.Equals("btn_close_hero"))
        {
            // Closing removes the popup from MainGame and hides this menu over 0.3 seconds.
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
        else if (go.name.Equals("btn_hp"))
        {
            // Each stat branch follows the same steps. It reads the value, increases the stat,
            // spends one enchant count and the cached spirit cost, bumps the save version, saves,
            // broadcasts a refresh, and then reads the value again so the toast can show the gain.
            // For example, a value of 120 that becomes 135 gives f = 15.
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.HP, user);
            user.Increase(STAT_TYPE.HP);
            do_save_data = true;

            // Only the single-stat branches spend an enchant count; the weapon and armor branches
            // do not.
            SavedData.Inst.MinusStatEnchantCount();

            // Spirit is removed by adding a negative amount. The amount is the cost cached by the
            // last refresh. This branch does no check of its own against spirit_count or
            // stat_enchant_count and relies on setEnableStatButtons having turned off buttons the
            // player cannot pay for.
            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -hp_spirit_cost);
            // AddVersionUp runs before SaveAll, so the saved data carries the new version.
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            // Tells listeners that spirit changed, so other screens showing spirit can redraw.
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);

            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.HP, user);
            float f = cur_value - prev_value;
            // HP and attack pass the raw float delta into the text, while the other stats format
            // the gain with ToString("N1"), one decimal place, for example 1.5.
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_hp"), f), true);
        }
        else if (go.name.Equals("btn_defence"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.DEFENCE, user);
            user.Increase(STAT_TYPE.DEFENCE);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -defence_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);

            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.DEFENCE, user);
            float f = cur_value - prev_value;

            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_defence"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_critical_defence_ratio"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, user);
            user.Increase(STAT_TYPE.CRITICAL_DEFENCE_RATIO);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -critical_defence_ratio_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_cri_defence"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_accuracy"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.ACCURACY, user);
            user.Increase(STAT_TYPE.ACCURACY);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -accuracy_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);

            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.ACCURACY, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_accuracy"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_avoid"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.AVOID, user);
            user.Increase(STAT_TYPE.AVOID);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -avoid_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.AVOID, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_avoid"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_attack"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.ATTACK, user);
            user.Increase(STAT_TYPE.ATTACK);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -attack_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.ATTACK, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_attack"), f), true);
        }
        else if (go.name.Equals("btn_critical_probability"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_PROBABILITY, user);
            user.Increase(STAT_TYPE.CRITICAL_PROBABILITY);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -critical_probability_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_PROBABILITY, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_cri_probability"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_critical_ratio"))
        {
            float prev_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_RATIO, user);
            user.Increase(STAT_TYPE.CRITICAL_RATIO);
            do_save_data = true;

            SavedData.Inst.MinusStatEnchantCount();

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -critical_ratio_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            float cur_value = Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_RATIO, user);
            float f = cur_value - prev_value;
            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_cri_ratio"), f.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_weapon_upgrade"))
        {
            // A weapon upgrade changes four equipment stats at once, so all four are read before
            // the upgrade to compute their gains afterwards.
            float prev_attack = Calc.GetHeroEquipStatValue(STAT_TYPE.ATTACK, user);
            float prev_accuracy = Calc.GetHeroEquipStatValue(STAT_TYPE.ACCURACY, user);
            float prev_critical_probability = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, user);
            float prev_critical_ratio = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, user);

            // Weapon upgrades spend only spirit, at the price setStatUpCost derived from the
            // current weapon_stat_point.
            user.IncreaseWeapon();
            do_save_data = true;

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -weapon_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            // After the upgrade, the main menu state is asked to change the hero's parts for the
            // selected hero type, so its display matches the new equipment level.
            StateMainMenu main_menu = MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU) as StateMainMenu;
            main_menu.ChangeParts(SavedData.Inst._user_stat.selected_hero_type);


            float cur_attack = Calc.GetHeroEquipStatValue(STAT_TYPE.ATTACK, user);
            float cur_accuracy = Calc.GetHeroEquipStatValue(STAT_TYPE.ACCURACY, user);
            float cur_critical_probability = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, user);
            float cur_critical_ratio = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, user);

            // The gain of each stat is its value after the upgrade minus its value before. All
            // four are shown with one decimal in one toast, in the order attack, accuracy,
            // critical probability, critical ratio.
            float attack_add = cur_attack - prev_attack;
            float accuracy_add = cur_accuracy - prev_accuracy;
            float critical_probability_add = cur_critical_probability - prev_critical_probability;
            float critical_ratio_add = cur_critical_ratio - prev_critical_ratio;

            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_weapon"), attack_add.ToString("N1"), accuracy_add.ToString("N1"), critical_probability_add.ToString("N1"), critical_ratio_add.ToString("N1")), true);
        }
        else if (go.name.Equals("btn_armor_upgrade"))
        {
            // The armor branch mirrors the weapon branch with defence, avoid, critical defence
            // ratio and hp.
            float prev_defence = Calc.GetHeroEquipStatValue(STAT_TYPE.DEFENCE, user);
            float prev_avoid = Calc.GetHeroEquipStatValue(STAT_TYPE.AVOID, user);
            float prev_critical_defence_ratio = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, user);
            float prev_hp = Calc.GetHeroEquipStatValue(STAT_TYPE.HP, user);

            user.IncreaseArmor();
            do_save_data = true;

            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -armor_spirit_cost);
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);


            StateMainMenu main_menu = MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU) as StateMainMenu;
            main_menu.ChangeParts(SavedData.Inst._user_stat.selected_hero_type);


            float cur_defence = Calc.GetHeroEquipStatValue(STAT_TYPE.DEFENCE, user);
            float cur_avoid = Calc.GetHeroEquipStatValue(STAT_TYPE.AVOID, user);
            float cur_critical_defence_ratio = Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, user);
            float cur_hp = Calc.GetHeroEquipStatValue(STAT_TYPE.HP, user);

            // The gains go to the toast in the order defence, avoid, critical defence ratio, hp,
            // each with one decimal.
            float defence_add = cur_defence - prev_defence;
            float avoid_add = cur_avoid - prev_avoid;
            float critical_defence_ratio_add = cur_critical_defence_ratio - prev_critical_defence_ratio;
            float hp_add = cur_hp - prev_hp;

            ToastMessage.Inst.Open(string.Empty,
                                    string.Format(HelperClass.GetText("id_text_hero_upgrade_armour"), defence_add.ToString("N1"), avoid_add.ToString("N1"), critical_defence_ratio_add.ToString("N1"), hp_add.ToString("N1")), true);
        }
        else if (go.name.Contains("skill_"))
        {
            // The number parsed from the name is used as 1-based. A result of 3 shows the texts
            // ending in 03 and highlights list index 2; a value outside 1 to 4 would index past
            // the list.
            int number = DevelopeCommon.DevCommon.ParseDigit(go.name);
            HERO_TYPE hero_type = SavedData.Inst._user_stat.selected_hero_type;

            setSkillNameAndDesc(number, hero_type);

            // Clears all highlights, then sets the chosen one, so exactly one skill button shows
            // as selected.
            for (int i = 0; i < _list_skill_btn.Count; i++)
            {
                _list_skill_btn[i].Select(false);
            }
            _list_skill_btn[number - 1].Select(true);
        }

        // Redraws once after any upgrade, which recomputes costs from the new stat points and
        // spirit and updates button states for the next press.
        if (do_save_data)
        {
            RefreshUI();
        }
    }
    #endregion

    /// <summary>
    /// Fills the skill panel for skill_num and hero_type. The text id is built by inserting the
    /// number after a fixed 0, so skill 2 of a fighter reads id_text_skill_fighter_name_02. A
    /// two-digit number would give a three-digit suffix such as _010. For any hero type other than
    /// FIGHTER and ASSASSIN, title and description keep their old text, while the lock line is
    /// still written.
    /// </summary>
    void setSkillNameAndDesc(int skill_num, HERO_TYPE hero_type)
    {
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            string skill_name_text_id = string.Format("id_text_skill_fighter_name_0{0}", skill_num);
            string skill_name = HelperClass.GetText(skill_name_text_id);
            _lb_skill_title.text = skill_name;

            string skill_desc_text_id = string.Format("id_text_skill_fighter_desc_0{0}", skill_num);
            string skill_desc = HelperClass.GetText(skill_desc_text_id);
            _lb_skill_desc.text = skill_desc;
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            string skill_name_text_id = string.Format("id_text_skill_assassin_name_0{0}", skill_num);
            string skill_name = HelperClass.GetText(skill_name_text_id);
            _lb_skill_title.text = skill_name;

            string skill_desc_text_id = string.Format("id_text_skill_assassin_desc_0{0}", skill_num);
            string skill_desc = HelperClass.GetText(skill_desc_text_id);
            _lb_skill_desc.text = skill_desc;
        }

        // The unlock level comes from the skill_lock scriptable object. The element's lv has one
        // added for display, the same offset DoRefreshUI applies to level_index, so an lv of 4
        // shows as 5.
        Scriptable_Skill_lock skill_lock = MainGame.Inst.GetScriptableObject("skill_lock") as Scriptable_Skill_lock; 
        int lock_lv = skill_lock.GetElement(skill_num).lv + 1;
        _lb_skill_lock.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_skill_lv_lock), lock_lv);
        Debug.Log("skill_num : " + skill_num);
    }

    /// <summary>
    /// Refreshes every time the menu is shown, so costs and stats reflect changes made elsewhere
    /// while it was hidden.
    /// </summary>
    protected override void DoShow()
    {
        RefreshUI();
    }

    /// <summary>
    /// Redraws the whole screen; the event name is not read. setStatUpCost must run before
    /// setEnableStatButtons and before the cost labels below, because both read the cost fields it
    /// writes.
    /// </summary>
    protected override void DoRefreshUI(string event_name)
    {
        setStatUpCost();
        setEnableStatButtons();

        // Read once here, although later lines fetch the same selected hero again from SavedData.
        HeroStat hero = SavedData.Inst.GetCurSelectedHeroStat();

        //-- 기본 능력치
        _lb_hp_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_hp), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.HP, hero));
        _lb_defence_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_defence), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.DEFENCE, hero).ToString("N1"));
        _lb_critical_defence_ratio_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_defence_ratio), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero).ToString("N1"));
        _lb_accuracy_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_accuracy), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.ACCURACY, hero).ToString("N1"));
        _lb_avoid_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_avoid), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.AVOID, hero).ToString("N1"));
        _lb_attack_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_attack), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.ATTACK, hero));
        _lb_critical_probability_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_probability), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.CRITICAL_PROBABILITY, hero).ToString("N1"));
        _lb_critical_ratio_base.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_ratio), Calc.GetHeroStatValueOnlyLevel(STAT_TYPE.CRITICAL_RATIO, hero).ToString("N1"));

        // Total row: stat value plus equipment value for the same stat type, with the same
        // formatting split as the base row.
        _lb_hp.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_hp), (Calc.GetHeroStatValue(STAT_TYPE.HP, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.HP, hero)));
        _lb_defence.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_defence), (Calc.GetHeroStatValue(STAT_TYPE.DEFENCE, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.DEFENCE, hero)).ToString("N1"));
        _lb_critical_defence_ratio.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_defence_ratio), (Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero)).ToString("N1"));
        _lb_accuracy.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_accuracy), (Calc.GetHeroStatValue(STAT_TYPE.ACCURACY, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.ACCURACY, hero)).ToString("N1"));
        _lb_avoid.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_avoid), (Calc.GetHeroStatValue(STAT_TYPE.AVOID, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.AVOID, hero)).ToString("N1"));
        _lb_attack.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_attack), (Calc.GetHeroStatValue(STAT_TYPE.ATTACK, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.ATTACK, hero)));
        _lb_critical_probability.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_probability), (Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_PROBABILITY, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, hero)).ToString("N1"));
        _lb_critical_ratio.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_ratio), (Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_RATIO, hero) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, hero)).ToString("N1"));

        //-- 능력치 변화량
        _lb_hp_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_hp), (float.Parse(_lb_hp.text) - float.Parse(_lb_hp_base.text)));
        _lb_defence_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_defence), (float.Parse(_lb_defence.text) - float.Parse(_lb_defence_base.text)).ToString("N1"));
        _lb_critical_defence_ratio_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_defence_ratio), (float.Parse(_lb_critical_defence_ratio.text) - float.Parse(_lb_critical_defence_ratio_base.text)).ToString("N1"));
        _lb_accuracy_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_accuracy), (float.Parse(_lb_accuracy.text) - float.Parse(_lb_accuracy_base.text)).ToString("N1"));
        _lb_avoid_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_avoid), (float.Parse(_lb_avoid.text) - float.Parse(_lb_avoid_base.text)).ToString("N1"));
        _lb_attack_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_attack), (float.Parse(_lb_attack.text) - float.Parse(_lb_attack_base.text)));
        _lb_critical_probability_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_probability), (float.Parse(_lb_critical_probability.text) - float.Parse(_lb_critical_probability_base.text)).ToString("N1"));
        _lb_critical_ratio_add.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cri_ratio), (float.Parse(_lb_critical_ratio.text) - float.Parse(_lb_critical_ratio_base.text)).ToString("N1"));

        //-- 능력치업 비용
        _lb_hp_spirit.text = hp_spirit_cost.ToString();
        _lb_defence_spirit.text = defence_spirit_cost.ToString();
        _lb_critical_defence_ratio_spirit.text = critical_defence_ratio_spirit_cost.ToString();
        _lb_accuracy_spirit.text = accuracy_spirit_cost.ToString();
        _lb_avoid_spirit.text = avoid_spirit_cost.ToString();
        _lb_attack_spirit.text = attack_spirit_cost.ToString();
        _lb_critical_probability_spirit.text = critical_probability_spirit_cost.ToString();
        _lb_critical_ratio_spirit.text = critical_ratio_spirit_cost.ToString();

        // Shows how many single-stat upgrades remain; when this reaches 0, setEnableStatButtons
        // turns off all eight stat buttons.
        _lb_stat_enchant_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_stat_enchant_count), SavedData.Inst.GetCurSelectedHeroStat().stat_enchant_count);
        _lb_cur_spirit_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_cur_spriti_count), SavedData.Inst._user_stat.spirit_count);

        // Weapon and armor prices shown here are the same values the upgrade branches deduct.
        _lb_weapon_needed_spirit.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_weapon_needed_spirit_1), weapon_spirit_cost);
        _lb_armor_needed_spirit.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_armor_needed_spirit_1), armor_spirit_cost);

        // Equipment-only values on the upgrade buttons. Attack and hp are unformatted, the rest
        // use one decimal.
        _lb_equip_attack.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_attack), Calc.GetHeroEquipStatValue(STAT_TYPE.ATTACK, hero));
        _lb_equip_accuracy.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_accuracy), Calc.GetHeroEquipStatValue(STAT_TYPE.ACCURACY, hero).ToString("N1"));
        _lb_equip_critical_probability.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_cri_probability), Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, hero).ToString("N1"));
        _lb_equip_critical_ratio.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_cri_ratio), Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, hero).ToString("N1"));

        _lb_equip_defence.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_defence), Calc.GetHeroEquipStatValue(STAT_TYPE.DEFENCE, hero).ToString("N1"));
        _lb_equip_avoid.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_avoid), Calc.GetHeroEquipStatValue(STAT_TYPE.AVOID, hero).ToString("N1"));
        _lb_equip_critical_defence_ratio.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_cri_defence_ratio), Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero).ToString("N1"));
        _lb_equip_hp.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_equip_hp), Calc.GetHeroEquipStatValue(STAT_TYPE.HP, hero));

        // level_index is shown 1-based: an index of 0 displays as 1.
        _lb_lv_value.text = (SavedData.Inst.GetCurSelectedHeroStat().level_index + 1).ToString();

        // Picks the level icon and the four skill button sprites by hero type; other types leave
        // the previous sprites in place.
        HERO_TYPE hero_type = SavedData.Inst._user_stat.selected_hero_type;
        if (hero_type == HERO_TYPE.FIGHTER)
        {
            _sp_lv_icon.spriteName = "hero_fighter_icon";

            _skill_1_btn.ChangeNguiButtonSprite("skill_fighter_icon_1");
            _skill_2_btn.ChangeNguiButtonSprite("skill_fighter_icon_2");
            _skill_3_btn.ChangeNguiButtonSprite("skill_fighter_icon_3");
            _skill_4_btn.ChangeNguiButtonSprite("skill_fighter_icon_4");
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            _sp_lv_icon.spriteName = "hero_assasin_icon";

            _skill_1_btn.ChangeNguiButtonSprite("skill_assassin_icon_1");
            // For the assassin, the second button gets icon 3 and the third button gets icon 2,
            // while the skill texts still follow the button number.
            _skill_2_btn.ChangeNguiButtonSprite("skill_assassin_icon_3");
            _skill_3_btn.ChangeNguiButtonSprite("skill_assassin_icon_2");
            _skill_4_btn.ChangeNguiButtonSprite("skill_assassin_icon_4");
        }

        // Each refresh, including the one after an upgrade, puts skill 1's text back in the panel;
        // the Select state of the skill buttons is not changed here.
        setSkillNameAndDesc(1, hero_type);
    }

    #region COST
    /// <summary>
    /// Caches every price for the selected hero type. The eight stat prices are looked up by hero
    /// type and stat type only. The weapon and armor prices also depend on the hero's current
    /// weapon_stat_point or armor_stat_point, so they change after each upgrade and must be
    /// recomputed before the next one.
    /// </summary>
    private void setStatUpCost()
    {
        HERO_TYPE cur_hero_type = SavedData.Inst._user_stat.selected_hero_type;
        hp_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.HP);
        defence_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.DEFENCE);
        critical_defence_ratio_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.CRITICAL_DEFENCE_RATIO);
        accuracy_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.ACCURACY);
        avoid_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.AVOID);
        attack_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.ATTACK);
        critical_probability_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.CRITICAL_PROBABILITY);
        critical_ratio_spirit_cost = EtcGraphData.Inst.GetSpiritForStatUp(cur_hero_type, STAT_TYPE.CRITICAL_RATIO);

        weapon_spirit_cost =EtcGraphData.Inst.GetSpiritForWeapon( SavedData.Inst._user_stat.selected_hero_type, SavedData.Inst.GetCurSelectedHeroStat().weapon_stat_point);
        armor_spirit_cost = EtcGraphData.Inst.GetSpiritForArmor( SavedData.Inst._user_stat.selected_hero_type, SavedData.Inst.GetCurSelectedHeroStat().armor_stat_point);
    }

    /// <summary>
    /// Sets which upgrade buttons can be pressed from the cached costs, the user's spirit_count and
    /// the hero's counters; it needs setStatUpCost to have run first.
    /// </summary>
    private void setEnableStatButtons()
    {
        // With no enchant count left, all eight stat buttons are off whatever the spirit balance,
        // and a count below zero is treated the same way.
        if (SavedData.Inst.GetCurSelectedHeroStat().stat_enchant_count <= 0)
        {
            _btn_hero_stat_up_hp.EnableBtn(false);
            _btn_hero_stat_up_defence.EnableBtn(false);
            _btn_hero_stat_up_critical_defence_ratio.EnableBtn(false);
            _btn_hero_stat_up_accuracy.EnableBtn(false);
            _btn_hero_stat_up_avoid.EnableBtn(false);
            _btn_hero_stat_up_attack.EnableBtn(false);
            _btn_hero_stat_up_critical_probability.EnableBtn(false);
            _btn_hero_stat_up_critical_ratio.EnableBtn(false);
        }
        else
        {
            // Otherwise each stat button is on when its cost does not exceed the spirit held: a
            // cost of 30 with 30 spirit is enabled, and 31 is not.
            if( hp_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_hp.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_hp.EnableBtn(true);
            }

            if (defence_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_defence.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_defence.EnableBtn(true);
            }

            if (critical_defence_ratio_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_critical_defence_ratio.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_critical_defence_ratio.EnableBtn(true);
            }

            if (accuracy_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_accuracy.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_accuracy.EnableBtn(true);
            }

            if (avoid_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_avoid.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_avoid.EnableBtn(true);
            }

            if (attack_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_attack.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_attack.EnableBtn(true);
            }

            if (critical_probability_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_critical_probability.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_critical_probability.EnableBtn(true);
            }

            if (critical_ratio_spirit_cost > SavedData.Inst._user_stat.spirit_count)
            {
                _btn_hero_stat_up_critical_ratio.EnableBtn(false);
            }
            else
            {
                _btn_hero_stat_up_critical_ratio.EnableBtn(true);
            }
        }

        // The weapon and armor buttons ignore the enchant count and check spirit alone. Affordable
        // buttons get a playing tween and a visible gold arrow, and the others get a stopped tween
        // and a hidden arrow.
        if (weapon_spirit_cost > SavedData.Inst._user_stat.spirit_count)
        {
            _btn_weapon_upgrade.isEnabled = false;

            DevCommon.TweenStop( _btn_weapon_upgrade_arrow.transform);
            _btn_weapon_upgrade_arrow.enabled = false;
        }
        else
        {
            _btn_weapon_upgrade.isEnabled = true;

            DevCommon.TweenPlay(_btn_weapon_upgrade_arrow.transform);
            _btn_weapon_upgrade_arrow.enabled = true;
            _btn_weapon_upgrade_arrow.spriteName = "arrow_gold";
        }

        if (armor_spirit_cost > SavedData.Inst._user_stat.spirit_count)
        {
            _btn_armor_upgrade.isEnabled = false;

            DevCommon.TweenStop(_btn_armor_upgrade_arrow.transform);
            _btn_armor_upgrade_arrow.enabled = false;
        }
        else
        {
            _btn_armor_upgrade.isEnabled = true;

            DevCommon.TweenPlay(_btn_armor_upgrade_arrow.transform);
            _btn_armor_upgrade_arrow.enabled = true;
            _btn_armor_upgrade_arrow.spriteName = "arrow_gold";
        }

        //-- 업그레이드 버튼 최대 비활성 처리
        HERO_TYPE hero_type = SavedData.Inst._user_stat.selected_hero_type;
        // Both hero types cap weapon and armor at 50 points. Any other hero type keeps a cap of 0,
        // so every point count, zero included, counts as capped.
        int weaponMaxCount = 0;
        int armorMaxCount = 0;

        if (hero_type == HERO_TYPE.FIGHTER)
        {
            weaponMaxCount = 50;
            armorMaxCount = 50;
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            weaponMaxCount = 50;
            armorMaxCount = 50;
        }

        // At the cap, the button is disabled, its arrow is hidden, and the needed-spirit label and
        // box are deactivated. Nothing in this class sets those two objects active again.
        if (SavedData.Inst.GetCurSelectedHeroStat().weapon_stat_point >= weaponMaxCount)
        {
            _btn_weapon_upgrade.isEnabled = false;

            DevCommon.TweenStop(_btn_weapon_upgrade.transform);
            _btn_weapon_upgrade_arrow.enabled = false;
            _lb_weapon_needed_spirit.gameObject.SetActive(false);
            _go_weapon_spirit.SetActive(false);
        }

        // The armor cap follows the same steps as the weapon cap, using armor_stat_point and the
        // armor widgets.
        if (SavedData.Inst.GetCurSelectedHeroStat().armor_stat_point >= armorMaxCount)
        {
            _btn_armor_upgrade.isEnabled = false;

            DevCommon.TweenStop(_btn_armor_upgrade.transform);
            _btn_armor_upgrade_arrow.enabled = false;
            _lb_armor_needed_spirit.gameObject.SetActive(false);
            _go_armor_spirit.SetActive(false);
        }
    }
    #endregion
}
