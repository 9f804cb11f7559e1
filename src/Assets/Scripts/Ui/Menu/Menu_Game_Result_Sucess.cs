/*
 * Drives the stage-clear result popup. DoAwake caches the popup's labels, star sprites, reward
 * boxes and buttons. SetStar then turns clear time and the combo label into a 0–3 star rating,
 * saves it, shows the stars and, for 1–3 stars, queues a bronze, silver or gold random box. The
 * button handler can play a rewarded ad or return to the lobby. After spending one heart it can
 * also deduct owned consumables and start the next stage or replay the current one. Moving forward
 * advances the shared stage indices, and MapChange rolls them into a new map or difficulty and
 * saves progress.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;
using System;

public class Menu_Game_Result_Sucess : Menu
{
    public UILabel clearTime;
    public UILabel maxCombo;
    public UILabel lb_getSpirit;
    public UILabel getExp;

    //부활
    public GameObject free_btn;

    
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

    UIButton _btn_free = null;
    UIButton _btn_next = null;

    public void Stage_Check(bool active)
    {
        // Sets the enabled flag and the visual state together, so the next-stage button looks
        // disabled whenever it cannot be pressed.
        _btn_next.enabled = active;
        if (active)
        {
            _btn_next.state = UIButtonColor.State.Normal;
        }
        else
        {
            _btn_next.state = UIButtonColor.State.Disabled;
        }
    }
    protected override void DoAwake()
    {
        // Each child is found by a fixed hierarchy path, so renaming or moving a child in the
        // prefab breaks these lookups.
        clearTime = this.transform.Find("content/label_clear_time").gameObject.GetComponent<UILabel>();
        maxCombo = this.transform.Find("content/label_nujeok_combo").gameObject.GetComponent<UILabel>();
        lb_getSpirit = this.transform.Find("content/sprite_reward_spirit/Label").gameObject.GetComponent<UILabel>();
        getExp = this.transform.Find("content/sprite_reward_exp/Label").gameObject.GetComponent<UILabel>();
        // Refreshes the shared experience display on the second UI layer when this popup wakes.
        MainGame.Inst._ui_root_layer_2.transform.Find("ui_exp").gameObject.GetComponent<MenuExp>().RefreshUI();

        free_btn = this.transform.Find("btn_heart_free").gameObject;

        resultStar1 = this.transform.Find("content/sprite_start1").gameObject;
        resultStar2 = this.transform.Find("content/sprite_start2").gameObject;
        resultStar3 = this.transform.Find("content/sprite_start3").gameObject;
        backlight = this.transform.Find("content/random_box/backlight").gameObject;
        bronze_box = this.transform.Find("content/random_box/bronze").gameObject;
        silver_box = this.transform.Find("content/random_box/silver").gameObject;
        gold_box = this.transform.Find("content/random_box/gold").gameObject;

        _btn_free = transform.Find("btn_to_free").GetComponent<UIButton>();
        _btn_next = transform.Find("btn_to_next_stage").GetComponent<UIButton>();
    }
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
    /// Hides every box and the backlight first, so only the box for this rating remains visible.
    /// </summary>
    void ShowRandomBox(int star)
    {
        backlight.SetActive(false);
        bronze_box.SetActive(false);
        silver_box.SetActive(false);
        gold_box.SetActive(false);
        switch (star)
        {
            case 1:
                bronze_box.SetActive(true);
                backlight.SetActive(true);
                break;
            case 2:
                silver_box.SetActive(true);
                backlight.SetActive(true);
                break;
            case 3:
                gold_box.SetActive(true);
                backlight.SetActive(true);
                break;
            // Zero stars returns here, so no box is shown and nothing is added to the random box
            // slots.
            case 0: return;
        }
        InsertRandombox(star);
    }

    void InsertRandombox(int star)
    {
        // Defaults to bronze, so a value outside 1–3 would still insert a bronze box.
        SlotBoxKind temp = SlotBoxKind.bronze_box;
        switch (star)
        {
            case 1:
                temp = SlotBoxKind.bronze_box;
                break;
            case 2:
                temp = SlotBoxKind.silver_box;
                break;
            case 3:
                temp = SlotBoxKind.gold_box;
                break;

        }
        // Queues the box in the slot manager and flags a new random box for the new-item
        // indicator.
        RandomBoxSlotManager.Inst.InsertSlotInfo(temp);
        NewCheckManager.Inst.IsNewRandomBox = true;
    }

    public void SetStar(float time)
    {
        // Re-enables the free (ad) button each time a result is shown.
        BtnActive(true);
        Scriptable_Star_randombox _dt_randombox = MainGame.Inst.GetScriptableObject("star_randombox") as Scriptable_Star_randombox;
        Scriptable_Star_randombox_Element first_star = _dt_randombox.GetElement(1);
        Scriptable_Star_randombox_Element second_star = _dt_randombox.GetElement(2);
        Scriptable_Star_randombox_Element third_star = _dt_randombox.GetElement(3);

        // Example: 12.5 seconds and a combo label of 30 give 12.5 * 10 + 30 = 155. The combo label
        // must hold numeric text.
        float score = time * 10 + Convert.ToSingle(maxCombo.text);

        // Bands come from the star_randombox table and are tested in order 1, 2, 3, each with an
        // inclusive min and exclusive max. The first band that matches wins, and a score outside
        // all three gives 0 stars.
        if (score >= first_star.min && score < first_star.max)
        {
            ShowStar(1);
        }
        else if (score >= second_star.min && score < second_star.max)
        {
            ShowStar(2);
        }
        else if (score >= third_star.min && score < third_star.max)
        {
            ShowStar(3);
        }
        else
        {
            ShowStar(0);
        }
    }
    void ShowStar(int star)
    {
        // Saves the rating for the current map and played stage before any UI changes, including a
        // rating of 0.
        StageStarSaveManager.Inst.SetStageSaveStar(StaticClass_InGame.MAP_INDEX, StaticClass_InGame.STAGE_INDEX_PLAY, star);
 
        resultStar1.SetActive(false);
        resultStar2.SetActive(false);
        resultStar3.SetActive(false);
        // Stars fill cumulatively: 2 shows the first two sprites, and 0 leaves all three hidden.
        switch (star)
        {
            case 1:
                resultStar1.SetActive(true);
                break;
            case 2:
                resultStar1.SetActive(true);
                resultStar2.SetActive(true);
                break;
            case 3:
                resultStar1.SetActive(true);
                resultStar2.SetActive(true);
                resultStar3.SetActive(true);
                break;
        }
        ShowRandomBox(star);
    }
    /// <summary>
    /// Shared by every instance. It counts lobby, next-stage and replay presses, and it is reset
    /// after each forced ad.
    /// </summary>
    public static int count;
    void Delayed_SetDragAmount(DelayParam obj)
    {

    }
    protected override void DoStart()
    {

    }

    protected override void DoUpdate()
    {
    }

    private void MapChange()
    {
        // Applies only after advancing past the 100th stage of a map, that is, a play index of 101
        // and an in-map index of 100. It also needs the global index to be 600 or 1200.
        if (101 == StaticClass_InGame.STAGE_INDEX_PLAY && 100 == StaticClass_InGame.STAGE_INDEX_IN_MAP)
        {
            if (600 == StaticClass_InGame.STAGE_INDEX || 1200 == StaticClass_InGame.STAGE_INDEX)
            {
                // Moves to the first stage of the first map of the next difficulty. STAGE_INDEX
                // becomes 0, so the check below takes its else branch and only saves.
                StaticClass_InGame.STAGE_INDEX_PLAY = 1;
                StaticClass_InGame.STAGE_INDEX = 0;
                StaticClass_InGame.STAGE_INDEX_IN_MAP = 0;

                SavedData.Inst._game_stat.current_difficulty_index++;
                SavedData.Inst._game_stat.ui_map_selected = 0;
                SavedData.Inst._game_stat.ui_difficulty_selected++;

                StaticClass_InGame.DIFFICULTY_INDEX++;
                StaticClass_InGame.MAP_INDEX = 0;
            }
        }
        // Runs on every 100th global stage. For example, a STAGE_INDEX of 300 gives 300 % 100 ==
        // 0.
        if (StaticClass_InGame.STAGE_INDEX % 100 == 0)
        {
            if (StaticClass_InGame.STAGE_INDEX != 0)
            {
                //첫 MAP을 클리어 했을 시만 max MAP 수치 값을 변경
                switch (SavedData.Inst._game_stat.current_difficulty_index)
                {
                    // Difficulties 0, 1 and 2 use the n, d and h progress fields. The saved map
                    // advances only when the cleared map is the furthest one reached, so replaying
                    // an earlier map leaves progress unchanged. Any other difficulty value skips
                    // the update but still saves.
                    case 0:
                        if (StaticClass_InGame.MAP_INDEX == SavedData.Inst._game_stat.current_map_index_n)
                        {
                            SavedData.Inst._game_stat.current_map_index_n++;
                            SavedData.Inst._game_stat.current_stage_index_n = 0;
                        }
                        break;
                    case 1:
                        if (StaticClass_InGame.MAP_INDEX == SavedData.Inst._game_stat.current_map_index_d)
                        {
                            SavedData.Inst._game_stat.current_map_index_d++;
                            SavedData.Inst._game_stat.current_stage_index_d = 0;
                        }
                        break;
                    case 2:
                        if (StaticClass_InGame.MAP_INDEX == SavedData.Inst._game_stat.current_map_index_h)
                        {
                            SavedData.Inst._game_stat.current_map_index_h++;
                            SavedData.Inst._game_stat.current_stage_index_h = 0;
                        }
                        break;
                }
                SavedData.Inst.SaveAll();
            }
            else
            {
                SavedData.Inst.SaveAll();
            }
        }
    }
    protected override void DoOnButtonUp(GameObject go)
    {
        // Rewarded ads are keyed by a reward name. The ad component is looked up on the MainGame
        // object at each press.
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
            Debug.Log("Menu_Game_Result_Sucess.count" + count);
            // Starting from 0, the tenth press makes count 10, which shows an ad and resets count
            // to 0.
            if (count > 9)
            {
                count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);

            // All three stage indices advance together before MapChange, because MapChange tests
            // their post-clear values.
            StaticClass_InGame.STAGE_INDEX_PLAY++;
            StaticClass_InGame.STAGE_INDEX++;
            StaticClass_InGame.STAGE_INDEX_IN_MAP++;
            MapChange();
            // Game-over handling runs after a 1-second scaled delay, leaving time for the
            // 0.3-second hide animation.
            DelayFunCallScale.Inst.CallBack(MainGame.Inst.Delayed_GameOver, 1.0f);
        }
        else if (go.name.Equals("btn_to_next_stage"))
        {                    
            // If no heart can be spent, the method returns before any counter, item or stage index
            // changes.
            if (false == HeartChargeManager.Inst.ConsumHeart(1))
                return;

            Menu_MainMenu_GameStart.count += 1;
            count += 1;
            Debug.Log("Menu_Game_Result_Sucess.count" + count);
            if (count > 9)
            {
                count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            //-연속 소모 아이템 사용 X
            List<string> temp_list = new List<string>();
            Scriptable_Item _dt_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
            // First pass collects queued consumables the player no longer owns. Removing them in a
            // separate pass avoids skipping entries while the list is being walked.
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
                // Each remaining queued consumable costs one item for the new run.
                string key = StaticClass_InGame.CONSUME_ITEM_LIST[i];
                SavedData.Inst.AddItem(_dt_item.GetElement(key).item_type, -1);
            }
            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);

            StaticClass_InGame.STAGE_INDEX_PLAY++;
            StaticClass_InGame.STAGE_INDEX++;
            StaticClass_InGame.STAGE_INDEX_IN_MAP++;
            // Formatted after the increment, so a STAGE_INDEX of 4 becomes 5 and gives "stage_6".
            // This happens before MapChange, so it uses the index as it stands before any map or
            // difficulty reset.
            StaticClass_InGame.STAGE_NORMAL = string.Format("stage_{0}", StaticClass_InGame.STAGE_INDEX + 1);
            MainGame.Inst.Game_Mode = GAME_MODE.STAGE;

            // The game state changes before MapChange runs, so progress is saved after the new
            // stage has been requested.
            MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);
            MapChange();

        }
        else if (go.name.Equals("btn_to_replay"))
        {
            // Replay repeats the heart, ad-counter and consumable steps of next-stage but leaves
            // every stage index unchanged.
            if (false == HeartChargeManager.Inst.ConsumHeart(1))
                return;

            Menu_MainMenu_GameStart.count += 1;
            count += 1;
            Debug.Log("Menu_Game_Result_Sucess.count" + count);
            if (count > 9)
            {
                count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
           //-연속 소모 아이템 사용 X
            List<string> temp_list = new List<string>();
            Scriptable_Item _dt_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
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
            MainGame.Inst.RemovePopup();
            this.Show(false, 0.3f);

            // The index is not incremented here, so STAGE_INDEX + 1 names the stage that was just
            // cleared.
            StaticClass_InGame.STAGE_NORMAL = string.Format("stage_{0}", StaticClass_InGame.STAGE_INDEX + 1);
            MainGame.Inst.Game_Mode = GAME_MODE.STAGE;
            MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);
        }
    }
}
