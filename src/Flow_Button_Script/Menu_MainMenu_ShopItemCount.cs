/*
 * Quantity popup for one consumable or heart-tab item, which is paid for with crowns. A caller
 * must run SetItem before the popup is shown: refreshUI parses the row index from the stored
 * button name and reads that row from the matching list. Refreshing caches the unit price and unit
 * product count. The Left and Right buttons then change the quantity and rebuild the totals from
 * those cached values. Confirm checks the total cost against the saved crown stat, deducts it,
 * grants quantity times product_count, broadcasts refresh events and closes the popup.
 */
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

public class Menu_MainMenu_ShopItemCount : Menu
{
    /// <summary>
    /// The purchase button name from the shop, for example "btn_purchase_item_2". Its prefix picks
    /// the list and its digit picks the row.
    /// </summary>
    public string _item;
    public List<Item_Consume> _list_consume_item;
    public List<Item_Heart> _list_heart_item;

    private UILabel _lb_item;
    private UILabel _lb_desc;
    private UISprite _sp_item;
    private UILabel _lb_price_crown;
    private UILabel _lb_count;
    private UILabel _lb_product_count;

    /// <summary>
    /// Per-unit price and yield, cached by refreshUI so that the quantity buttons can compute
    /// totals without looking up the row again.
    /// </summary>
    private int _cost_crown;
    private int _product_count;
    private int _curitem_count = 1;

	protected override void DoAwake()
	{
        _lb_item = DevCommon.GetChild(_transform, "back/label_item").GetComponent<UILabel>();
        _lb_desc = DevCommon.GetChild(_transform, "back/label_desc").GetComponent<UILabel>();
        _sp_item = DevCommon.GetChild(_transform, "inapp_item/icon").GetComponent<UISprite>();
        _lb_price_crown = DevCommon.GetChild(_transform, "inapp_item/lb_price_crown").GetComponent<UILabel>();
        _lb_count = DevCommon.GetChild(_transform, "inapp_item/count").GetComponent<UILabel>();
        _lb_product_count = DevCommon.GetChild(_transform, "back/Item_buy_label").GetComponent<UILabel>();
    }
    /// <summary>
    /// Replaces only the consumable list; the heart list keeps whatever it held before. The
    /// quantity is reset to 1.
    /// </summary>
    public void SetItem(string itemkind, List<Item_Consume> list)
    {
        _item = itemkind;
        _list_consume_item = list;
        _curitem_count = 1;
    }
    public void SetItem(string itemkind, List<Item_Heart> list)
    {
        _item = itemkind;
        _list_heart_item = list;
        _curitem_count = 1;
    }
    protected override void DoStart()
    {
      
    }

    protected override void DoShow()
    {
        refreshUI();
    }

    /// <summary>
    /// For "btn_purchase_heart_1" this reads _list_heart_item[1] and copies its name, icon, price,
    /// description and yield into the popup. If _item has neither prefix, only the quantity label
    /// is reset.
    /// </summary>
    private void refreshUI()
    {
        _curitem_count = 1;
        _lb_count.text = _curitem_count.ToString();
        if (_item.Contains("btn_purchase_item_") == true)
        {
            int num = DevCommon.ParseDigit(_item);
            Item_Consume itm_consume = _list_consume_item[num];
            _lb_item.text = itm_consume._label.text;
            _sp_item.spriteName = itm_consume._icon.spriteName;
            _lb_price_crown.text = itm_consume.GetCrownCost().ToString();
            _cost_crown = itm_consume.GetCrownCost();
           _lb_desc.text = HelperClass.GetText(itm_consume.GetItemElement().description_key);
            _lb_product_count.text =string.Format( HelperClass.GetText(ENUM_TEXT.id_text_item_buy_count),itm_consume.GetItemElement().product_count);
            _product_count = itm_consume.GetItemElement().product_count;
        }
        else if(_item.Contains("btn_purchase_heart_") == true)
        {
            int num = DevCommon.ParseDigit(_item);
            Item_Heart itm_heart = _list_heart_item[num];
            _lb_item.text = itm_heart._label.text;
            _sp_item.spriteName = itm_heart._icon.spriteName;
            _lb_price_crown.text = itm_heart.GetCrownCost().ToString();
            _cost_crown = itm_heart.GetCrownCost();
            _lb_desc.text = HelperClass.GetText(itm_heart.GetItemElement().description_key);
            _lb_product_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_item_buy_count),itm_heart.GetItemElement().product_count);
            _product_count = itm_heart.GetItemElement().product_count;
        }
    }

    protected override void DoUpdate()
    {

    }

    protected override void DoOnButtonUp(GameObject go)
    {
        // A quantity of 3 at 30 crowns each costs 90. With 80 crowns the purchase is refused with
        // a toast, the popup closes and nothing is changed.
        if (go.name.Equals("btn_purchase_confirm")) // btn_purchase_confirm
        {
            if (_item.Contains("btn_purchase_item_"))
            {
                int num = DevCommon.ParseDigit(_item);
                Item_Consume itm_consume = _list_consume_item[num];
                int cost = itm_consume.GetCrownCost();
                int crown = SavedData.Inst._user_stat.crown;
                if (cost * _curitem_count > crown)
                {
                    ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), true);
                    Show(false, 0.3f);
                    return;
                }

                ITEM_TYPE item_type = itm_consume.GetItemType();
                // For consumables the crowns are deducted first and the item is granted second.
                // The heart branch below grants first and deducts second; both happen within the
                // same call.
                SavedData.Inst.AddItem(ITEM_TYPE.CROWN, -(cost * _curitem_count));
                Scriptable_Item_Element temp = itm_consume.GetItemElement();
                get_Item(item_type, temp, _curitem_count, true);
                Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
            }
            else if (_item.Contains("btn_purchase_heart_"))
            {
                int num = DevCommon.ParseDigit(_item);
                Item_Heart itm_heart = _list_heart_item[num];
                int cost = itm_heart.GetCrownCost();
                int crown = SavedData.Inst._user_stat.crown;

                if (cost * _curitem_count  > crown)
                {
                    ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), true);
                    Show(false, 0.3f);
                    return;
                }

                ITEM_TYPE item_type = itm_heart.GetItemType();
                Scriptable_Item_Element temp = itm_heart.GetItemElement();
                get_Item(item_type, temp, _curitem_count,true);
                SavedData.Inst.AddItem(ITEM_TYPE.CROWN, -(cost * _curitem_count));

                // A heart purchase also asks HeartChargeManager to recount hearts, because the
                // heart total has changed. Spirit purchases only send their refresh event.
                if (item_type == ITEM_TYPE.HEART)
                {
                    Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.HEART);
                    HeartChargeManager.Inst.CurrentTimeHeartCountCalc();
                }
                else if (item_type == ITEM_TYPE.SPIRIT)
                {
                    Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
                }

                Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
            }
            Show(false, 0.3f);
            
        }
        else if (go.name.Equals("Left"))
        {
            // Never goes below 1. With a price of 30 and a yield of 5, a quantity of 2 shows 60
            // crowns and 10 items.
            _curitem_count--;
            if(_curitem_count < 1)
            {
                _curitem_count = 1;
            }
            _lb_count.text = _curitem_count.ToString();
            _lb_price_crown.text = (_cost_crown * _curitem_count).ToString();
            _lb_product_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_item_buy_count), _product_count * _curitem_count);
        }
        else if (go.name.Equals("Right"))
        {
            // The step is undone if the player can't afford the new total. With 80 crowns at 30
            // each, going from 2 to 3 would cost 90, so the quantity stays at 2.
            int prevCount = _curitem_count;
            _curitem_count++;
            int crown = SavedData.Inst._user_stat.crown;
            if(_curitem_count * _cost_crown > crown)
            {
                _curitem_count = prevCount;
            }
            _lb_count.text = _curitem_count.ToString();
            _lb_price_crown.text = (_cost_crown * _curitem_count).ToString();
            _lb_product_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_item_buy_count), _product_count * _curitem_count);
        }
        else if(go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
    }

    /// <summary>
    /// 아이템 구매 시 아이템 처리
    /// </summary>
    /// <param name="item_type">구매한 </param>
    private void get_Item(ITEM_TYPE item_type, Scriptable_Item_Element item_element, int item_count, bool is_tosst_msg_show = false)
    {
        int product_count = item_element.product_count;
        SavedData.Inst.AddItem(item_type, product_count * item_count);

        if (is_tosst_msg_show)
        {
            ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_product_purchase),
                        HelperClass.GetText(item_element.name_key)), true);
        }
    }
}
