/*
 * Shows one boss stage's clear and challenge counts and image in a popup, and launches that stage
 * for a heart cost. SetDate fills the labels and sprite from the current hero's stats, keyed by
 * the name of a boss button. DoShow decides whether the free-heart ad button can be used. Starting
 * the stage spends two hearts and records the stage number in StaticClass_InGame. After a 0.3
 * second delay it asks the main-menu state, bound in DoLinkStateToMenu, to load that stage.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_MainMenu_BossStart : Menu
{
    StateMainMenu _state_main_menu;

    UILabel _boss_name;
    UILabel _clear_count;
    UILabel _challenge_count;
    UISprite _boss_image;

    UIButton _btn_free;

    /// <summary>
    /// The start button reads this field, and the digit in its value becomes the boss stage number;
    /// for example, btn_boss_3 gives 3. SetDate does not write it, because SetDate's parameter of
    /// the same name hides this field.
    /// </summary>
    public string boss_stage = string.Empty;

    protected override void DoAwake()
    {
        _boss_name = transform.FindHierachyTmByNameEquals("label_title").GetComponent<UILabel>();

        _clear_count = transform.FindHierachyTmByNameEquals("lb_clear_count").GetComponent<UILabel>();
        _challenge_count = transform.FindHierachyTmByNameEquals("lb_Challenge_count").GetComponent<UILabel>();
        _boss_image = transform.FindHierachyTmByNameEquals("boss_image").GetComponent<UISprite>();

        _btn_free = _transform.FindHierachyTmByNameEquals("btn_heart_free").GetComponent<UIButton>();
    }

    protected override void DoStart()
    {
    }

    protected override void DoShow()
    {
		// The free-heart button can be used only at four hearts or fewer: 4 enables it and 5
		// disables it. The component and its colour state are switched together.
		if (SavedData.Inst._user_stat.heart <= 4) {
			_btn_free.enabled = true;
			_btn_free.state = UIButtonColor.State.Normal;
		} else {
			_btn_free.enabled = false;
			_btn_free.state = UIButtonColor.State.Disabled;
		}
        refreshUI();
	}

    private void refreshUI()
    {
    }

    /// <summary>
    /// Expects boss_stage to be one of btn_boss_1 to btn_boss_6. Any other name leaves the counts
    /// and image from the previous call in place, while the title still changes.
    /// </summary>
    public void SetDate(string boss_stage, string boss_name){

        _boss_name.text = boss_name;

        // Both counts come from per-boss fields on the currently selected hero, so the popup shows
        // that hero's record.
        HeroStat hero_stat = SavedData.Inst.GetCurSelectedHeroStat();

        string clear = string.Empty;
        string challenge = string.Empty;

        switch(boss_stage){
            case "btn_boss_1":
                // The localized text is used as a format string, with the count as its single
                // argument.
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_1_clear_count);
                break;
            case "btn_boss_2":
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_2_clear_count);
                break;
            case "btn_boss_3":
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_3_clear_count);
                break;
            case "btn_boss_4":
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_4_clear_count);
                break;
            case "btn_boss_5":
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_5_clear_count);
                break;
            case "btn_boss_6":
                _clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), hero_stat.stage_boss_6_clear_count);
                break;
        }

        switch (boss_stage)
        {
            case "btn_boss_1":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_1_challenge_count);
                break;
            case "btn_boss_2":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_2_challenge_count);
                break;
            case "btn_boss_3":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_3_challenge_count);
                break;
            case "btn_boss_4":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_4_challenge_count);
                break;
            case "btn_boss_5":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_5_challenge_count);
                break;
            case "btn_boss_6":
                _challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_challenge_count), hero_stat.stage_boss_6_challenge_count);
                break;
        }

        //보스 이미지 넣기
        switch (boss_stage)
        {
            case "btn_boss_1":
                // The sprite name follows the button's digit, so btn_boss_4 shows boss4.
                _boss_image.spriteName = "boss1";
                break;
            case "btn_boss_2":
                _boss_image.spriteName = "boss2";
                break;
            case "btn_boss_3":
                _boss_image.spriteName = "boss3";
                break;
            case "btn_boss_4":
                _boss_image.spriteName = "boss4";
                break;
            case "btn_boss_5":
                _boss_image.spriteName = "boss5";
                break;
            case "btn_boss_6":
                _boss_image.spriteName = "boss6";
                break;
        }
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoLinkStateToMenu()
    {
        // This is null if the parent state is not a StateMainMenu. The delayed stage launch calls
        // through this field.
        _state_main_menu = _parent_state as StateMainMenu;
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
        else if(go.name.Equals("btn_heart_free")){
            // Starts a rewarded ad tagged heart, with -1 as its second argument, and leaves this
            // popup open.
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("heart", -1);
        }
        else if (go.name.Equals("btn_normal_stage_start"))
        {
            // If two hearts cannot be spent, nothing else happens and the popup stays open.
            if (!HeartChargeManager.Inst.ConsumHeart(2))
            {
                return;
            }

            // The shared consume-item list is emptied before the boss stage number is set for the
            // coming run.
            StaticClass_InGame.CONSUME_ITEM_LIST.Clear();
            int suffix_num = DevCommon.ParseDigit(boss_stage);

            StaticClass_InGame.BOSS_STAGE_NUM = suffix_num;

            HelperClass.PlayUIFx(go, "fx_situation_dark_dot");

            // The stage is selected 0.3 seconds later, while the popup hides over the same 0.3
            // seconds and the effect plays. The closure captures suffix_num, not the field.
            DelayFunCallScale.Inst.CallBack(0.3f, new DelayParam(), (param) =>
            {
                _state_main_menu.SelectBossStage(suffix_num);
            });
      
            Show(false, 0.3f);
        }


    }
}
