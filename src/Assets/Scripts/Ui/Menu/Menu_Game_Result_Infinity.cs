/*
 * Runs the result popup for infinity mode. On show it fills labels with the reached stage, max
 * combo, play time and earned spirit, then grants the spirit, updates the saved infinity stats and
 * saves everything. Button presses are routed by GameObject name to rewarded ads, a return to the
 * lobby, a replay from the start round for five hearts, or a resurrection through an ad. A static
 * counter is shared by all instances and shows an "empty" ad on every third counted lobby or
 * replay press. DoAwake resolves every child reference, so it must run before the other members
 * are used.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;
using System;

public class Menu_Game_Result_Infinity : Menu
{
    UILabel _lb_max_stage;
    UILabel _lb_max_combo;

    UILabel _lb_max_playtime;
    public UILabel _lb_spirit;

    public GameObject free_heart_btn;

    UIButton _btn_free;

    GameObject _btn_resurrection;

    //별
    GameObject resultStar1;
    GameObject resultStar2;
    GameObject resultStar3;
    //후광
    GameObject backlight;
    //보상
    GameObject bronze_box;
    GameObject silver_box;
    GameObject gold_box;

    /// <summary>
    /// Sets both the enabled flag and the visual state, so a disabled free button also looks
    /// disabled and re-enabling restores its normal look.
    /// </summary>
    public void BtnActive(bool active)
    {
        _btn_free.enabled = active;
        if (active)
        {
            _btn_free.state = UIButtonColor.State.Normal;
        }
        else
        {
            _btn_free.state = UIButtonColor.State.Disabled;
        }
    }
    /// <summary>
    /// Looks up children by hierarchy path. If a path is missing, Transform.Find returns null and
    /// the .gameObject or GetComponent call throws. The public free_heart_btn field is overwritten
    /// here, whatever it held before.
    /// </summary>
    protected override void DoAwake()
    {
        _lb_max_stage = (UILabel)DevCommon.GetChild(this.transform, "Text_Box/Round/Count").GetComponent<UILabel>();
        _lb_max_combo = (UILabel)DevCommon.GetChild(this.transform, "Text_Box/Max_Combo/Count").GetComponent<UILabel>();
        _lb_max_playtime = (UILabel)DevCommon.GetChild(this.transform, "Text_Box/Max_Playtime/Time").GetComponent<UILabel>();
        _lb_spirit = (UILabel)DevCommon.GetChild(this.transform, "Text_Box/Spirit/Count").GetComponent<UILabel>();
        free_heart_btn = transform.Find("btn_heart_free").gameObject;
        _btn_free = transform.Find("btn_to_free").GetComponent<UIButton>();
        _btn_resurrection = transform.Find("btn_to_resurrection").gameObject;

        resultStar1 = this.transform.Find("content/sprite_start1").gameObject;
        resultStar2 = this.transform.Find("content/sprite_start2").gameObject;
        resultStar3 = this.transform.Find("content/sprite_start3").gameObject;
        backlight = this.transform.Find("content/random_box/backlight").gameObject;
        bronze_box = this.transform.Find("content/random_box/bronze").gameObject;
        silver_box = this.transform.Find("content/random_box/silver").gameObject;
        gold_box = this.transform.Find("content/random_box/gold").gameObject;
    }

    public void SetResurrection(bool show)
    {
        _btn_resurrection.SetActive(show);
    }



    void Delayed_SetDragAmount(DelayParam obj)
    {

    }
    protected override void DoStart()
    {
    }
    /// <summary>
    /// Sums stage_score over stages from INFINITY_START_ROUND up to, but not including,
    /// infinite_index. For example, start 0 and index 3 add the stages "stage_0", "stage_1" and
    /// "stage_2". It returns 0 when the index is not above the start.
    /// </summary>
    public int AccumulateScore()
    {
        int score = 0;
        for (int i = StaticClass_InGame.INFINITY_START_ROUND; i < SavedData.Inst._user_stat.infinite_index; i++)
        {
            string _rcd = string.Format("stage_{0}", i);
            Scriptable_Stage_Infinite _dt_datas = MainGame.Inst.GetScriptableObject("stage_infinite") as Scriptable_Stage_Infinite;
            Scriptable_Infinite_Element _element = _dt_datas.GetElement(_rcd);
            score += _element.stage_score;
        }
        return score;
    }
    protected override void DoShow()
    {

        // Displays one more than the stored infinite_index.
        _lb_max_stage.text = (SavedData.Inst._user_stat.infinite_index + 1).ToString();
        _lb_max_combo.text = Menu_Game_NumericCombo.max_combo_count.ToString();
        // sb_timer is a shared StringBuilder, so it is cleared before formatting. For example,
        // play_time 125.7 gives 2 minutes and 5 seconds, shown as "2 : 05".
        Menu_MainMenu_Infinity.sb_timer.Length = 0;
        Menu_MainMenu_Infinity.sb_timer.AppendFormat("{0} : {1:00}", (int)(Menu_MainMenu_Infinity.play_time / 60), (int)(Menu_MainMenu_Infinity.play_time % 60));
        _lb_max_playtime.text = Menu_MainMenu_Infinity.sb_timer.ToString();

        // Spirit earned is the amount gained during the run (current count minus the count at the
        // start) plus a bonus for the reached index, truncated to int. For example, 12 - 10 + 3.8
        // gives 5.
        int spiritCount = StaticClass_InGame.SPIRIT_COUNT - StaticClass_InGame.START_SPIRIT_COUNT;
        float additional_spirit = EtcGraphData.Inst.GetSpririt(SavedData.Inst._user_stat.infinite_index);
        spiritCount += (int)additional_spirit;

        _lb_spirit.text = "x " + spiritCount.ToString();

        // The grant and the saved-stat updates run on every DoShow call.
        SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, spiritCount);
        SavedData.Inst._game_stat.infinity_time = Menu_MainMenu_Infinity.play_time;
        // The best stage only ever grows, while time and combo are overwritten with this run's
        // values.
        if (SavedData.Inst._user_stat.infinite_index > SavedData.Inst._game_stat.infinity_stage)
        {
            SavedData.Inst._game_stat.infinity_stage = SavedData.Inst._user_stat.infinite_index;
        }
        SavedData.Inst._game_stat.infinity_combo = Menu_Game_NumericCombo.max_combo_count;
        // Both counters are set to the same saved total, so the next run's gain starts from a
        // difference of zero.
        StaticClass_InGame.SPIRIT_COUNT = StaticClass_InGame.START_SPIRIT_COUNT = SavedData.Inst._user_stat.spirit_count;
        SavedData.Inst.SaveAll();
        if (true == SavedData.Inst._user_stat.is_google_login)
        {
        }

    }
    protected override void DoUpdate()
    {
    }

    /// <summary>
    /// Static, so the press count carries over between popups and instances.
    /// </summary>
    static int count;
    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_to_free"))
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("spirit", -1);
        }
        else if (go.name.Equals("btn_heart_free"))
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("heart", -1);
        }
        else if (go.name.Equals("btn_to_lobby"))
        {
            count += 1;
            // The third counted press shows an ad and restarts the count.
            if (count > 2)
            {
                count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            // Resets the hero's direction and targeting and the spawner, closes the popup over 0.3
            // s, then triggers the game-over flow after 1 s.
            MainGame.Inst.HeroMain.Move_Dir = DIR.CENTER;
            MainGame.Inst.HeroMain.SetAutoTargetTm(null);
            MainGame.Inst.HeroMain.SetDir(DIR.RIGHT);
            InfiniteSpawnManager.Inst.Reset();
            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);
            DelayFunCallScale.Inst.CallBack(MainGame.Inst.Delayed_GameOver, 1.0f);
        }
        else if (go.name.Equals("btn_to_replay"))
        {
            // A replay costs five hearts. If ConsumHeart returns false, nothing else runs,
            // including the ad counter.
            if (false == HeartChargeManager.Inst.ConsumHeart(5))
                return;
            count += 1;
            if (count > 2)
            {
                count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            // Restarts at INFINITY_START_ROUND, which a resurrection may have moved to a later
            // stage.
            InfiniteSpawnManager.Inst.SetStage("stage_" + StaticClass_InGame.INFINITY_START_ROUND, true);

            StaticClass_InGame.IS_GAME_OVER = false;
            // Restores full HP and clears monsters, the menu timer and the combo counters for the
            // new run.
            MainGame.Inst.HeroMain._cur_hp = MainGame.Inst.HeroMain._hp;
            MainGame.Inst.HeroMain.ChangeState(HERO_STATE.MOVE);

            MonsterManager.Inst.RecycleAll();
            MainGame.Inst._state_game.GetMenuGame().HideLabel();
            MainGame.Inst._state_game.GetMenuGame().ResetTimer();

            Menu_Game_NumericCombo.combo_count = 0;
            Menu_Game_NumericCombo.max_combo_count = 0;

            //-연속 소모 아이템 사용 X
            List<string> temp_list = new List<string>();
            Scriptable_Item _dt_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
            // Items with no inventory are only collected here and removed in a second loop,
            // because removing entries while indexing through the list would skip the element
            // after each removal.
            for (int i = 0; i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; i++)
            {
                string key = StaticClass_InGame.CONSUME_ITEM_LIST[i];
                int itemCount = SavedData.Inst.GetInvenItemCount(_dt_item.GetElement(key).item_type);
                if (itemCount <= 0)
                {
                    temp_list.Add(key);
                    continue;
                }
            }
            //-리스트에서 제거
            for (int i = 0; i < temp_list.Count; i++)
            {
                StaticClass_InGame.CONSUME_ITEM_LIST.Remove(temp_list[i]);
            }



            //-저장된 소모아이템을 사용
            for (int i = 0; i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; i++)
            {
                string key = StaticClass_InGame.CONSUME_ITEM_LIST[i];
                SavedData.Inst.AddItem(_dt_item.GetElement(key).item_type, -1);
            }
            MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefreshUI();

            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);
        }
        else if (go.name.Equals("btn_to_resurrection"))
        {
            // Rewarded ad keyed "resurrection".
            MainGame.Inst._state_game.GetMenuGame().SetSkillBtns();
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("resurrection", -1);

            MainGame.Inst.HeroMain.Move_Dir = DIR.CENTER;
            MainGame.Inst.HeroMain.SetAutoTargetTm(null);
            MainGame.Inst.HeroMain.SetDir(DIR.RIGHT);
            // Moves the start round to the current index, so a later replay and AccumulateScore
            // start from here.
            StaticClass_InGame.INFINITY_START_ROUND = SavedData.Inst._user_stat.infinite_index;
            Menu_Game_NumericCombo.combo_count = 0;
            Menu_Game_NumericCombo.max_combo_count = 0;
            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);
        }
    }
}
