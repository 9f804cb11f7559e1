/*
 * Shows the player's inventory as a grid of 24 slots and lets the player inspect or discard one
 * item. DoAwake binds each slot widget, the name and description labels and the item table once.
 * DoShow calls RefreshUI, which reaches DoRefreshUI; that clears every slot and refills the slots
 * from saved item counts. Button presses then select a slot by the number in its name, fill the
 * labels from the item table, and pass the selected slot to the main-menu state for discarding.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;

public class Menu_MainMenu_Bag : Menu
{
    /// <summary>
    /// DoAwake looks up item_slot_0 through item_slot_23 by name, so changing this count changes
    /// which objects it expects to find.
    /// </summary>
    const int INVEN_COUNT = 24;

    /// <summary>
    /// lb_desc
    /// </summary>
    UILabel _lb_desc = null;
    UILabel _lb_name = null;
    Scriptable_Item _sc_item = null;

    /// <summary>
    /// Index of the last clicked slot, or -1 before any click. DoRefreshUI does not reset it, so it
    /// keeps pointing at the same list position after a refresh.
    /// </summary>
    int _inven_index = -1;
    
    /// <summary>
    /// item_slot_{number}
    /// </summary>
    List<Item_Inven> _list_item_inven = new List<Item_Inven>();
    protected override void DoAwake()
    {
        for (int i = 0; i < INVEN_COUNT; i++)
        {
            string item_slot_text = string.Format("item_slot_{0}", i);
            Transform slot_transform = _transform.FindHierachyTmByNameEquals(item_slot_text);

            Item_Inven new_item_inven = new Item_Inven(slot_transform);

            // A slot's list position equals the number in its object name, and the click handler
            // relies on this when it turns that number back into an index.
            _list_item_inven.Add(new_item_inven);
        }

        _lb_desc = new System.WeakReference(_transform.FindHierachyTmByNameEquals("lb_desc").GetComponent<UILabel>()).Target as UILabel;
        _lb_desc.text = string.Empty;
        _lb_name = _transform.FindHierachyTmByNameEquals("lb_name").GetComponent<UILabel>();
        _lb_name.text = string.Empty;

        _sc_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
    }

    protected override void DoRefreshUI(string event_name)
    {
        for (int i = 0; i < _list_item_inven.Count; i++)
        {
            // Every slot is cleared first, so an item whose count dropped to zero leaves no stale
            // icon behind.
            _list_item_inven[i].Reset();
        }

        int inco_fire_count   = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_FIRE);
        int inco_wind_count   = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_WIND);
        int inco_earth_count  = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_EARTH);
        int inco_water_count  = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_WATER);
        int spirit_item_count = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_SPIRIT);
        int exp_item_count    = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_EXP);
        int fuse_item_count   = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_GRINDER);
        int refine_kit_count  = SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_REFINE_KIT);

        // Slots fill from 0 with no gaps, in a fixed type order. For example, fire 0, wind 2 and
        // earth 5 put wind in slot 0 and earth in slot 1. At most eight types are placed, which
        // fits within the 24 slots.
        int idx = 0;
        if (inco_fire_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.ELEMENTAL_FIRE, inco_fire_count);
        }
        if (inco_wind_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.ELEMENTAL_WIND, inco_wind_count);
        }
        if (inco_earth_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.ELEMENTAL_EARTH, inco_earth_count);
        }
        if (inco_water_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.ELEMENTAL_WATER, inco_water_count);
        }
        if (spirit_item_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.CONSUME_SPIRIT, spirit_item_count);
        }
        if (exp_item_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.CONSUME_EXP, exp_item_count);
        }
        if (fuse_item_count > 0)
        {
            _list_item_inven[idx++].SetData(ITEM_TYPE.CONSUME_GRINDER, fuse_item_count);
        }
        //kit
        if (refine_kit_count > 0)
        {
           _list_item_inven[idx++].SetData(ITEM_TYPE.CONSUME_REFINE_KIT, refine_kit_count);
        }
    }

    protected override void DoShow()
    {
        RefreshUI(string.Empty);
    }

    protected override void DoStart()
    {
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }

        if (go.name.Contains("item_slot_"))
        {
            // The number in the button name becomes the list index, so item_slot_7 selects slot 7.
            int select_index = DevCommon.ParseDigit(go.name);

            // The previous slot is deselected before switching, so only one slot shows as
            // selected.
            if(_inven_index >= 0)
            {
                _list_item_inven[_inven_index].Select(false);
            }

            _inven_index = select_index;

            ITEM_TYPE item_type = _list_item_inven[_inven_index].GetItemType();

            if(item_type != ITEM_TYPE.NONE)
            {
                _list_item_inven[_inven_index].Select(true);

                Scriptable_Item_Element item_element = _sc_item.GetElementByType(item_type);

                _lb_desc.text = HelperClass.GetText(item_element.description_key);
                _lb_name.text = HelperClass.GetText(item_element.name_key);
            }
            else
            {
                // An empty slot clears only the description, and the name label keeps its earlier
                // text.
                _lb_desc.text = string.Empty;
            }
        }

        // This needs a slot to have been clicked at some point. The last clicked slot is passed
        // even if it holds no item.
        if(go.name.Equals("btn_delete") && _inven_index != -1)
        {
            StateMainMenu state_main = (MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU) as StateMainMenu);

            state_main.AbandonPopup(_list_item_inven[_inven_index]);
        }
    }
}
