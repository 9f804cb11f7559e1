/*
 * Builds the pre-stage popup where the player sees the stage number, a free-heart button and four
 * consumable item slots, and picks items to use before starting the stage. DoAwake wraps each of
 * the four slot hierarchies in an ItemInGameStart. DoShow fills the slots from inventory counts as
 * USE or BUY. Button clicks toggle slots between USE and CANCEL and record the selected slot
 * indexes. On start, after one heart is consumed and a short delay, the normal stage is launched
 * and every slot in CANCEL state has one unit taken from the inventory and its id put into
 * StaticClass_InGame.CONSUME_ITEM_LIST.
 */
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

public class Menu_MainMenu_GameStart : Menu
{
    /// <summary>
    /// Set in DoLinkStateToMenu from the parent state; used to start the stage and to open the
    /// shop.
    /// </summary>
    private StateMainMenu _state_main_menu;
    private UILabel _stage_num;
    private UIButton _btn_free;
    /// <summary>
    /// Slot controllers; the list position equals the digit in each slot's button name, which is
    /// how clicks find their slot.
    /// </summary>
    private List<ItemInGameStart> _list_item_ingame_start = new List<ItemInGameStart>();

    /// <summary>
    /// Static and shared by all instances; it goes up by one each time a stage start passes the
    /// heart check.
    /// </summary>
    public static int count = 0;

    protected override void DoAwake()
    {
        // Looks up children named item0 to item3; DoShow writes exactly four slots, so this count
        // and the four item types must match.
        for (int i = 0; i < 4; ++i)
        {
            string item_name = string.Format("item{0}", i);

            Transform item_trans = DevCommon.FindHierachyTmByNameEquals(_transform, item_name);
            ItemInGameStart item_ingame_start = new ItemInGameStart(item_trans);
            _list_item_ingame_start.Add(item_ingame_start);
        }

        _btn_free = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_heart_free").GetComponent<UIButton>();
    }
    
    private void Delayed_SetDragAmount(DelayParam obj)
    {
    }

    protected override void DoStart()
    {
    }

    /// <summary>
    /// Indexes of slots the player has switched to CANCEL (chosen for use), kept free of duplicates
    /// and cleared on close and on start.
    /// </summary>
    private List<int> _list_item_use_index = new List<int>();
    
    /// <summary>
    /// DoShow sets every slot back to USE or BUY, so the recorded selections are applied again
    /// afterwards by switching those slots to CANCEL.
    /// </summary>
    protected override void DoRefreshUI(string event_name)
    {
        DoShow();

        for(int i = 0; i < _list_item_use_index.Count; i++)
        {
            int item_use_index = _list_item_use_index[i];
            _list_item_ingame_start[item_use_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.CANCEL);
        }
    }

    /// <summary>
    /// Turns the free-heart button on or off from outside, setting the visual state to match the
    /// enabled flag.
    /// </summary>
    public void BtnActive(bool active)
    {
        _btn_free.enabled = active;

        if (active == true)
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
        // The free-heart button only works at low hearts: with 4 hearts it is enabled, with 5 it
        // is disabled.
        if (SavedData.Inst._user_stat.heart <= 4)
        {
            _btn_free.enabled = true;
            _btn_free.state = UIButtonColor.State.Normal;
        }
        else
        {
            _btn_free.enabled = false;
            _btn_free.state = UIButtonColor.State.Disabled;
        }

        _stage_num = DevCommon.FindHierachyTmByNameEquals(this.transform, "back").Find("Label").gameObject
            .GetComponent<UILabel>();
        // The stored stage index starts at zero, so index 0 is shown as "1".
        _stage_num.text = (StaticClass_InGame.STAGE_INDEX + 1).ToString();
        
        // Reset names slot i's button "btn_use_i" so a later click parses back to i, and hides the
        // icon and text until SetData.
        for (int i = 0; i < _list_item_ingame_start.Count; i++)
        {
            _list_item_ingame_start[i].Reset(i);
        }

        Scriptable_Item scriptalbe_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        // Slots are filled in a fixed order: EXP into 0, GRINDER into 1, REFINE_KIT into 2, SPIRIT
        // into 3.
        int list_item_index = 0;
        
        Scriptable_Item_Element scriptalbe_item_element1 = scriptalbe_item.GetElementByType(ITEM_TYPE.CONSUME_EXP);
        Scriptable_Item_Element scriptalbe_item_element2 = scriptalbe_item.GetElementByType(ITEM_TYPE.CONSUME_GRINDER);
        Scriptable_Item_Element scriptalbe_item_element3 = scriptalbe_item.GetElementByType(ITEM_TYPE.CONSUME_REFINE_KIT);
        Scriptable_Item_Element scriptalbe_item_element4 = scriptalbe_item.GetElementByType(ITEM_TYPE.CONSUME_SPIRIT);

        int item_count1 = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_EXP);
        // A count above zero gives a USE button; a count of zero gives BUY, which disables the
        // slot button and dims the icon.
        if (item_count1 > 0)
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element1, ITEM_INGAME_BTN_TYPE.USE);
        }
        else
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element1, ITEM_INGAME_BTN_TYPE.BUY);
        }
        
        int item_count2 = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_GRINDER);
        if (item_count2 > 0)
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element2, ITEM_INGAME_BTN_TYPE.USE);
        }
        else
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element2, ITEM_INGAME_BTN_TYPE.BUY);
        }

        int item_count3 = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_REFINE_KIT);
        if (item_count3 > 0)
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element3, ITEM_INGAME_BTN_TYPE.USE);
        }
        else
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element3, ITEM_INGAME_BTN_TYPE.BUY);
        }
        
        int item_count4 = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_SPIRIT);
        if (item_count4 > 0)
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element4, ITEM_INGAME_BTN_TYPE.USE);
        }
        else
        {
            _list_item_ingame_start[list_item_index++].SetData(scriptalbe_item_element4, ITEM_INGAME_BTN_TYPE.BUY);
        }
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
        // Closing discards any item selections.
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
            _list_item_use_index.Clear();
        }
        else if (go.name.Equals("btn_heart_free"))
        {
            // Requests a rewarded ad from the UnityAds component on the MainGame object.
            var unityAds = MainGame.Inst.gameObject.GetComponent<UnityAds>();
            unityAds.ShowRewardedAd("heart", -1);
        }
        else if (go.name.Equals("btn_normal_stage_start"))
        {
            // If the heart cannot be consumed, nothing else happens: no counter change, no effect,
            // no stage start.
            if (HeartChargeManager.Inst.ConsumHeart(1) == false)
            {
                return;
            }
            count++;
            HelperClass.PlayUIFx(go, "fx_situation_dark_dot");

            // The effect plays first; after 0.3 seconds the stage starts and then the selected
            // items are taken from the inventory.
            DelayFunCallScale.Inst.CallBack(0.3f, new DelayParam(), param =>
            {
                _state_main_menu.Start_Normal_Stage_Game();
                setUsedConsumeItemList();
            });
            
            // Cleared right away; the delayed callback reads each slot's button type, not this
            // list, so what gets consumed does not change.
            _list_item_use_index.Clear();
        }
        else if(go.name.Contains("btn_use_"))
        {
            // The digits in the button name are parsed as the slot index.
            int btn_index = go.name.ParseDigit();
            
            _list_item_ingame_start[btn_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.CANCEL);
            // Renaming the button sends its next click to the cancel branch below.
            go.name = "btn_cancel_" + btn_index;

            if(_list_item_use_index.Contains(btn_index) == false)
            {
                _list_item_use_index.Add(btn_index);
            }
        }
        else if(go.name.Contains("btn_cancel_"))
        {
            int btn_index = go.name.ParseDigit();

            _list_item_ingame_start[btn_index].ChangeBtnType(ITEM_INGAME_BTN_TYPE.USE);
            go.name = "btn_use_" + btn_index;
            // Remove does nothing if the index was not recorded.
            _list_item_use_index.Remove(btn_index);
        }
        else if(go.name.Contains("btn_buy_"))
        {
            _state_main_menu.ShowShop(TAB_TYPE.CONSUME);
        }
    }

    /// <summary>
    /// Walks all slots and, for each one in CANCEL state, takes one unit of that item from the
    /// inventory, adds its id to the in-game list and counts one use for the daily mission and
    /// achievement.
    /// </summary>
    private void setUsedConsumeItemList()
    {
        // Emptied first so the list holds only the items chosen for this start.
        StaticClass_InGame.CONSUME_ITEM_LIST.Clear();
        for (int i = 0; i < _list_item_ingame_start.Count; i++)
        {
            ItemInGameStart item_start = _list_item_ingame_start[i];
            if(item_start.GetBtnType() == ITEM_INGAME_BTN_TYPE.CANCEL)
            {
                string item_id = item_start.GetConsumeItemID();
                Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                Scriptable_Item_Element item_element = scriptable_item.GetElement(item_id);
                
                // Adding -1 takes one unit of that item type away.
                SavedData.Inst.AddItem(item_element.item_type, -1);
                StaticClass_InGame.CONSUME_ITEM_LIST.Add(item_id);
                DailyMission.Inst.AddMissionCount(MISSION_TYPE.CONSUME_ITEM_USE, 1);
                AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.CONSUME_ITEM_USE, 1);
            }
        }
    }
}

/// <summary>
/// Wraps the widgets of one item slot and tracks its current button mode and item id.
/// </summary>
public class ItemInGameStart
{
    UISprite _item_icon;
    UILabel _item_desc;
    UIButton _btn_use;
    UISprite _target_arrow;

    string _consume_item_id;
    GameObject _glow;

    /// <summary>
    /// Current mode; setUsedConsumeItemList treats CANCEL as "chosen for use".
    /// </summary>
    ITEM_INGAME_BTN_TYPE _btn_type;

    public ItemInGameStart(Transform parent)
    {
        _item_icon = DevCommon.FindHierachyTmByNameEquals(parent, "sp_icon").GetComponent<UISprite>();
        _item_desc = DevCommon.FindHierachyTmByNameEquals(parent, "lb_item_desc").GetComponent<UILabel>();
        _btn_use = DevCommon.FindHierachyTmByNameContains(parent, "btn_use_").GetComponent<UIButton>();
        _target_arrow = DevCommon.FindHierachyTmByNameContains(parent, "sp_target").GetComponent<UISprite>();
        _glow = DevCommon.FindHierachyTmByNameEquals(parent, "glow").gameObject;

        _consume_item_id = string.Empty;
        _btn_type = ITEM_INGAME_BTN_TYPE.NONE;

        // Names the button "btn_use_0" until DoShow calls Reset with the real slot index.
        Reset(0);
    }

    public void Reset(int index)
    {
        _item_icon.enabled = false;
        _item_desc.enabled = false;
        _btn_use.enabled = true;
        _target_arrow.enabled = false;
        _btn_use.name = "btn_use_" + index;
        // Reset leaves the mode at CANCEL; DoShow then calls SetData, which sets USE or BUY for
        // every slot.
        _btn_type = ITEM_INGAME_BTN_TYPE.CANCEL;
        _glow.SetActive(false);
    }

    /// <summary>
    /// Applies the mode before showing the icon and the localized description, and stores the item
    /// id read later on start.
    /// </summary>
    public void SetData(Scriptable_Item_Element sc_item_element, ITEM_INGAME_BTN_TYPE btn_type)
    {
        _btn_type = btn_type;
        ChangeBtnType(_btn_type);

        _item_icon.enabled = true;
        _item_desc.enabled = true;

        _item_icon.spriteName = sc_item_element.icon;
        _item_desc.text = HelperClass.GetText(sc_item_element.description_key);
        _consume_item_id = sc_item_element.id;
    }

    /// <summary>
    /// Switching between USE and CANCEL leaves the button's enabled flag alone; only BUY disables
    /// it, and Reset turns it back on.
    /// </summary>
    public void ChangeBtnType(ITEM_INGAME_BTN_TYPE btn_type)
    {
        _btn_type = btn_type;

        if(_btn_type == ITEM_INGAME_BTN_TYPE.USE)
        {
            _glow.SetActive(false);
            _target_arrow.enabled = true;
            _item_icon.color = Color.white;
        }
        else if(_btn_type == ITEM_INGAME_BTN_TYPE.CANCEL)
        {
            _glow.SetActive(true);            
            _target_arrow.enabled = false;
            _item_icon.color = Color.white;
        }
        else if(_btn_type == ITEM_INGAME_BTN_TYPE.BUY)
        {
            _btn_use.enabled = false;
            // Dims the icon to 30% gray to show the item must be bought.
            _item_icon.color = new Color(0.3f, 0.3f, 0.3f);
        }
    }

    public ITEM_INGAME_BTN_TYPE GetBtnType()
    {
        return _btn_type;
    }

    public string GetConsumeItemID()
    {
        return _consume_item_id;
    }


}
