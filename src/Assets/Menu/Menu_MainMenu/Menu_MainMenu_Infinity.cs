/*
 * Runs the infinite-mode start popup. It shows the best stage, combo and play time, a free-heart
 * button, and three consume-item slots that the player can mark for use before starting. DoAwake
 * loads the saved records and builds the slots. DoShow merges the latest run into the records,
 * sets each slot to USE or BUY from the inventory count, and restores marked slots. Starting
 * spends five hearts and switches to the game state. After 0.3 s the marked items are deducted
 * from inventory and listed in StaticClass_InGame.CONSUME_ITEM_LIST.
 */
using DevelopeCommon;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Menu_MainMenu_Infinity : Menu
{
    /// <summary>
    /// These best records are static, so they outlive any one menu instance. DoAwake seeds them
    /// from the saved stats and refreshUI only ever raises them.
    /// </summary>
    public static int max_stage = 0;
    public static int max_combo = 0;
    public static float max_playtime = 0.0f;
    /// <summary>
    /// The length of the last run, in seconds; this class only reads it, comparing it with
    /// max_playtime in refreshUI.
    /// </summary>
    public static float play_time = 0.0f;
    /// <summary>
    /// A shared builder for the "minutes : seconds" text; setting Length to 0 empties it before
    /// each format.
    /// </summary>
    public static StringBuilder sb_timer = new StringBuilder(10);

    StateMainMenu _state_main_menu = null;
    List<ItemInGameStart> _list_item_ingame_start = new List<ItemInGameStart>();
    UILabel _lb_max_stage;
    UILabel _lb_max_combo;
    UILabel _lb_max_playtime;

    /// <summary>
    /// The first refreshUI call only sets this flag and returns, so the first DoShow keeps the
    /// values DoAwake loaded.
    /// </summary>
    bool once = false;

    UIButton _btn_free;

    /// <summary>
    /// Indices of slots marked for use, which are in CANCEL state. The list survives DoShow so
    /// reopening keeps the marks, and it is cleared on close or start.
    /// </summary>
    List<int> _list_item_use_index = new List<int>();

    protected override void DoAwake()
    {
        _lb_max_stage = DevCommon.GetChild(this.transform, "Text_Box/Round/Count").GetComponent<UILabel>();
        _lb_max_combo = DevCommon.GetChild(this.transform, "Text_Box/Max_Combo/Count").GetComponent<UILabel>();
        _lb_max_playtime = DevCommon.GetChild(this.transform, "Text_Box/Max_Playtime/Time").GetComponent<UILabel>();
        _btn_free = _transform.FindHierachyTmByNameEquals("btn_heart_free").GetComponent<UIButton>();
        
        _lb_max_stage.text = SavedData.Inst._game_stat.infinity_stage.ToString();
        _lb_max_combo.text = SavedData.Inst._game_stat.infinity_combo.ToString();

        sb_timer.Length = 0;
        // For example, infinity_time 125.7 gives 125.7 / 60 = 2.095, so 2, and 125.7 % 60 = 5.7,
        // so 5, shown as "2 : 05".
        sb_timer.AppendFormat("{0} : {1:00}",
            (int)(SavedData.Inst._game_stat.infinity_time / 60.0f),
            (int)(SavedData.Inst._game_stat.infinity_time % 60.0f));

        _lb_max_playtime.text = sb_timer.ToString();

        max_stage = SavedData.Inst._game_stat.infinity_stage;
        max_combo = SavedData.Inst._game_stat.infinity_combo;
        max_playtime = SavedData.Inst._game_stat.infinity_time;
        
        // Finds item1 to item3, so the list index is the item number minus one; button names use
        // that index.
        for (int i = 1; i < 4; ++i)
        {
            string obj_name = string.Format("item{0}", i);
            Transform item_transform = _transform.FindHierachyTmByNameEquals(obj_name);
            ItemInGameStart item = new ItemInGameStart(item_transform);
            _list_item_ingame_start.Add(item);
        }
    }

    protected override void DoStart()
    {
        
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

    protected override void DoShow()
    {
        refreshUI();

        // The free-heart button is usable only while the player has 4 hearts or fewer.
        if(SavedData.Inst._user_stat.heart <= 4)
        {
            _btn_free.enabled = true;
            _btn_free.state = UIButtonColor.State.Normal;
        }
        else
        {
            _btn_free.enabled = false;
            _btn_free.state = UIButtonColor.State.Disabled;
        }

        for(int i=0;i<_list_item_ingame_start.Count;++i)
        {
            _list_item_ingame_start[i].Reset(i);
        }

        Scriptable_Item scriptable_Item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;

        int index = 0;

        Scriptable_Item_Element gride = scriptable_Item.GetElementByType(ITEM_TYPE.CONSUME_GRINDER);
        Scriptable_Item_Element refine = scriptable_Item.GetElementByType(ITEM_TYPE.CONSUME_REFINE_KIT);
        Scriptable_Item_Element spirit = scriptable_Item.GetElementByType(ITEM_TYPE.CONSUME_SPIRIT); 

        // The slot order is fixed: grinder in 0, refine kit in 1, spirit in 2. A slot gets USE
        // when the item is in inventory and BUY when its count is 0.
        int grider_count = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_GRINDER);
        if (grider_count > 0)
            _list_item_ingame_start[index++].SetData(gride, ITEM_INGAME_BTN_TYPE.USE);
        else
            _list_item_ingame_start[index++].SetData(gride, ITEM_INGAME_BTN_TYPE.BUY);

        int refine_count = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_REFINE_KIT);
        if (refine_count > 0)
            _list_item_ingame_start[index++].SetData(refine, ITEM_INGAME_BTN_TYPE.USE);
        else
            _list_item_ingame_start[index++].SetData(refine, ITEM_INGAME_BTN_TYPE.BUY);

        int spirit_count = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_SPIRIT);
        if (spirit_count > 0)
            _list_item_ingame_start[index++].SetData(spirit, ITEM_INGAME_BTN_TYPE.USE);
        else
            _list_item_ingame_start[index++].SetData(spirit, ITEM_INGAME_BTN_TYPE.BUY);


        // Runs after SetData so that slots the player marked earlier go back to CANCEL instead of
        // USE.
        for (int i = 0; i < _list_item_use_index.Count; ++i)
        {
            int list_index = _list_item_use_index[i];
            _list_item_ingame_start[list_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.CANCEL);
        }
       
    }

    void refreshUI()
    {
        if (!once)
        {
            once = true;
            return;
        }

        // The stage reached is infinite_index + 1, so an index of 9 records stage 10.
        if (max_stage < SavedData.Inst._user_stat.infinite_index + 1)
            max_stage = SavedData.Inst._user_stat.infinite_index + 1;
        if (max_combo < Menu_Game_NumericCombo.max_combo_count)
            max_combo = Menu_Game_NumericCombo.max_combo_count;
        if (max_playtime < play_time)
            max_playtime = play_time;


        _lb_max_stage.text = max_stage.ToString();
        _lb_max_combo.text = max_combo.ToString();

        sb_timer.Length = 0;
        sb_timer.AppendFormat("{0} : {1:00}",
            (int)(max_playtime / 60.0f),
            (int)(max_playtime % 60.0f));

        _lb_max_playtime.text = sb_timer.ToString();

        // The stage is saved only while below 120; a max_stage of 120 leaves the saved value as it
        // was. Combo and time are always saved.
        if (max_stage < 120)
        {
            SavedData.Inst._game_stat.infinity_stage = max_stage;
        }
        SavedData.Inst._game_stat.infinity_combo = max_combo;
        SavedData.Inst._game_stat.infinity_time = max_playtime;

		SavedData.Inst.SaveAll ();
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoLinkStateToMenu()
    {
        _state_main_menu = _parent_state as StateMainMenu;
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false);
            
            _list_item_use_index.Clear();

            return;
        }

        if (go.name.Equals("btn_normal_stage_start"))
        {
            // If five hearts can't be consumed, nothing else happens and the marked items stay
            // marked.
            if(!HeartChargeManager.Inst.ConsumHeart(5))
            {
                return;
            }
                
            
            StaticClass_InGame.CONSUME_ITEM_LIST.Clear();
            AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));
            MainGame.Inst.Game_Mode = GAME_MODE.INFINITE;
            MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);

            MainGame.Inst._state_main_menu.CloseMenuInfinitySelect();

            Show(false);

            // The delayed callback reads each slot's button type, not _list_item_use_index, so
            // clearing that list right after does not lose the selection.
            DelayFunCallScale.Inst.CallBack(0.3f, default(DelayParam), delegate
            {
                setUsedConsumeItemList();

            });

            _list_item_use_index.Clear();

            return;
        }

        if (go.name.Contains("btn_use_"))
        {
            // The digit in the button name is the slot index. Renaming the button to btn_cancel_N
            // sends its next press to the cancel branch.
            int btn_index = DevCommon.ParseDigit(go.name);
            _list_item_ingame_start[btn_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.CANCEL);

            go.name = "btn_cancel_" + btn_index;

            // The Contains check keeps each index at most once even if the button is pressed
            // twice.
            if(!_list_item_use_index.Contains(btn_index))
            {
                _list_item_use_index.Add(btn_index);
            }

            return;
        }

        if (go.name.Contains("btn_cancel_"))
        {
            int btn_index = DevCommon.ParseDigit(go.name);
            _list_item_ingame_start[btn_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.USE);

            go.name = "btn_use_" + btn_index;
            // Renaming back to btn_use_N and removing the index fully undoes the use branch.
            _list_item_use_index.Remove(btn_index);
            

            return;
        }

        if (go.name.Equals("btn_heart_free"))
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("heart",-1);
            return;
        }
    }

    /// <summary>
    /// For every slot still in CANCEL state, this takes one of that item from inventory, records
    /// its id for the game, and counts one use toward the daily mission and the achievement.
    /// Unmarked slots cost nothing.
    /// </summary>
    void setUsedConsumeItemList()
    {
        StaticClass_InGame.CONSUME_ITEM_LIST.Clear();
        for(int i=0;i<_list_item_ingame_start.Count;++i)
        {
            ItemInGameStart item = _list_item_ingame_start[i];

            if(item.GetBtnType() == ITEM_INGAME_BTN_TYPE.CANCEL)
            {
                string id = item.GetConsumeItemID(); 
                Scriptable_Item scriptable_Item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                SavedData.Inst.AddItem(scriptable_Item.GetElement(id).item_type, -1);
                StaticClass_InGame.CONSUME_ITEM_LIST.Add(id);

                DailyMission.Inst.AddMissionCount(MISSION_TYPE.CONSUME_ITEM_USE, 1);
                AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.CONSUME_ITEM_USE, 1);
            }
        }
    }
}
