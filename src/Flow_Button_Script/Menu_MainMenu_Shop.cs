/*
 * Builds and runs the shop popup, which has three tabs: crown in-app packages, consumable items
 * and heart/spirit/pet items. DoAwake finds each tab's template row and clones it once per entry
 * in that tab's scriptable config. Each clone's purchase button is renamed with a zero-based
 * suffix, so a click can be parsed back into an index in the matching row list. Crown clicks store
 * that index in inapp_btn_num and start a UnityIAP purchase; ReceiptResult later uses the stored
 * index to grant the goods. Heart and item clicks are handed to StateMainMenu's quantity popup
 * together with the row list. _tab_type is written by ShowTab and read every frame to restyle the
 * tab sprites.
 */
using System.Collections.Generic;
using DevelopeCommon;
using net_common;
using UnityEngine;

public class Menu_MainMenu_Shop : Menu
{
    #region 변수 파트 ==========================

    private UIScrollView _scrol_view_inapp; // 스크롤뷰 그룹
    Transform _scroll_item_tm_inapp; // 인앱 아이템이 있는 객체

    private UIScrollView _scrol_view_consume_item; // 스크롤뷰 그룹
    Transform _scroll_item_tm_consume_item; // 소모성 아이템 아이템이 있는 객체

    private UIScrollView _scrol_view_heart; // 스크롤뷰 그룹
    Transform _scroll_item_tm_heart; // 하트 아이템이 있는 객체

    GameObject _tab_crwon;
    GameObject _tab_consume;
    GameObject _tab_heart;

    UISprite _tab_spt_crown;
    UISprite _tab_spt_consume;
    UISprite _tab_spt_heart;

    /// <summary>
    /// Row wrappers in config order; a row's position here equals the digit in its purchase
    /// button's name, which is how clicks and receipts find it.
    /// </summary>
    List<Item_InApp> _list_inapp_item = new List<Item_InApp>();
    List<Item_Consume> _list_consume_item = new List<Item_Consume>();
    List<Item_Heart> _list_heart_item = new List<Item_Heart>();

    /// <summary>
    /// Written only by ShowTab and read each frame by upate_TabSprite, so it sets which tab button
    /// looks selected.
    /// </summary>
    TAB_TYPE _tab_type; // 탭타입
    #endregion
    Scriptable_Item _scriptable_item;
	/// <summary>
	/// Indexes the heart row list directly, so index must be below _list_heart_item.Count; DoShow
	/// uses index 2.
	/// </summary>
	public void BtnActive(int index,bool active)
	{
        _list_heart_item[index].BtnActive(active);
    }
    /// <summary>
    /// The scroll views and template rows must be looked up before the set*Tab calls, because those
    /// methods clone the templates and keep the scroll views. The tab roots and sprites are looked
    /// up afterwards; ShowTab needs them, and setHeartTab reaches ShowTab only through delayed
    /// callbacks that run after this method has finished.
    /// </summary>
    protected override void DoAwake()
    {
        _scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;

        _scrol_view_inapp = DevCommon.FindHierachyTmByNameEquals(_transform, "inapp_scroll_view").GetComponent<UIScrollView>();
        _scroll_item_tm_inapp = DevCommon.FindHierachyTmByNameEquals(_transform, "inapp_item").GetComponent<Transform>();

        _scrol_view_consume_item = DevCommon.FindHierachyTmByNameEquals(_transform, "consume_item_scroll_view").GetComponent<UIScrollView>();
        _scroll_item_tm_consume_item = DevCommon.FindHierachyTmByNameEquals(_transform, "consume_item").GetComponent<Transform>();

        _scrol_view_heart = DevCommon.FindHierachyTmByNameEquals(_transform, "heart_scroll_view").GetComponent<UIScrollView>();
        _scroll_item_tm_heart = DevCommon.FindHierachyTmByNameEquals(_transform, "heart_item").GetComponent<Transform>();

        setCrownTab(_scriptable_item);
        setConsumeTab(_scriptable_item);
        setHeartTab(_scriptable_item);

        _tab_crwon = DevCommon.FindHierachyTmByNameEquals(_transform, "tab_crown").gameObject;
        _tab_consume = DevCommon.FindHierachyTmByNameEquals(_transform, "tab_consume_item").gameObject;
        _tab_heart = DevCommon.FindHierachyTmByNameEquals(_transform, "tab_heart").gameObject;

        _tab_spt_crown = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_crown").GetComponent<UISprite>();
        _tab_spt_consume = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_item").GetComponent<UISprite>();
        _tab_spt_heart = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_heart").GetComponent<UISprite>();
    }
    /// <summary>
    /// Clones one crown row per package element. For i = 2 the clone is named "inapp_item3" and its
    /// button "btn_purchase_crown_2", which maps to _list_inapp_item[2].
    /// </summary>
    private void setCrownTab(Scriptable_Item item)
    {
        Scriptable_Shop_Tab_Crwon_Package sp = MainGame.Inst.GetScriptableObject("shop_tab_crwon_package") as Scriptable_Shop_Tab_Crwon_Package;
        Scriptable_Shop_Tab_Crwon_Package_Element[] ele = sp.GetArray();

        for (int i = 0; i < ele.Length; ++i)
        {
            // The clone gets the template's parent, so it lands in the same scroll grid as the
            // template.
            Transform tm = DevCommon.InstantiateFromMemory(_scroll_item_tm_inapp,
                string.Format("inapp_item{0}", i + 1),
                Vector3.zero, Quaternion.identity,
                _scroll_item_tm_inapp.parent);

            UIButton btn = DevCommon.FindHierachyTmByNameEquals(tm, "btn_purchase_crown").GetComponent<UIButton>();
            // The zero-based suffix is what DevCommon.ParseDigit reads back in DoOnButtonUp.
            btn.name = string.Format("btn_purchase_crown_{0}", i);

            Item_InApp n_item = new Item_InApp(tm);
            // The config gives only an item id; icon, name and price data come from the shared
            // item table.
            Scriptable_Item_Element temp = item.GetElement(ele[i].item_id);
            n_item.SetData(temp.icon, HelperClass.GetText(temp.name_key),temp);

            _list_inapp_item.Add(n_item);
        }
        // Hiding the template after the loop leaves only the clones visible, and the clones
        // already copied it while it was active.
        _scroll_item_tm_inapp.gameObject.SetActive(false);
        // Resets the scroll view to its start position (0, 0) after a 0.01 second delay rather
        // than right away.
        DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), (param) =>
        {
            _scrol_view_inapp.SetDragAmount(0, 0, false);
        });
    }
    private void setConsumeTab(Scriptable_Item item)
    {
        Scriptable_Shop_Tab_Consume_Item sp = MainGame.Inst.GetScriptableObject("shop_tab_consume_item") as Scriptable_Shop_Tab_Consume_Item;
        Scriptable_Shop_Tab_Consume_Item_Element[] ele = sp.GetArray();

        for (int i = 0; i < ele.Length; ++i)
        {
            Transform tm = DevCommon.InstantiateFromMemory(_scroll_item_tm_consume_item,
                string.Format("consume_item{0}", i + 1),
                Vector3.zero, Quaternion.identity,
                _scroll_item_tm_consume_item.parent);

            UIButton btn = DevCommon.FindHierachyTmByNameEquals(tm, "btn_purchase_item").GetComponent<UIButton>();
            btn.name = string.Format("btn_purchase_item_{0}", i);

            Item_Consume n_item = new Item_Consume(tm);
            Scriptable_Item_Element temp = item.GetElement(ele[i].item_id);
            n_item.SetData(temp.icon, HelperClass.GetText(temp.name_key),temp);

            _list_consume_item.Add(n_item);
        }
        _scroll_item_tm_consume_item.gameObject.SetActive(false);
        DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), (param) =>
        {
            _scrol_view_consume_item.SetDragAmount(0, 0, false);
        });
    }
    /// <summary>
    /// Same cloning scheme as the crown tab, for heart, spirit and pet rows. Its delayed callback
    /// also opens the crown tab, which makes crown the tab shown first.
    /// </summary>
    private void setHeartTab(Scriptable_Item item)
    {
        Scriptable_Shop_Tab_Heart_Spirit sp = MainGame.Inst.GetScriptableObject("shop_tab_heart_spirt") as Scriptable_Shop_Tab_Heart_Spirit;
        Scriptable_Shop_Tab_Heart_Spirit_Element[] ele = sp.GetArray();

        for (int i = 0; i < ele.Length; ++i)
        {
            Transform tm = DevCommon.InstantiateFromMemory(_scroll_item_tm_heart,
                string.Format("heart_item{0}", i + 1),
                Vector3.zero, Quaternion.identity,
                _scroll_item_tm_heart.parent);

            UIButton btn = DevCommon.FindHierachyTmByNameEquals(tm, "btn_purchase_heart").GetComponent<UIButton>();

            Item_Heart n_item = new Item_Heart(tm);
            btn.name = string.Format("btn_purchase_heart_{0}", i);
            Scriptable_Item_Element temp = item.GetElement(ele[i].item_id);
            n_item.SetData(temp.icon, HelperClass.GetText(temp.name_key),temp);

            _list_heart_item.Add(n_item); // 하트정보가 저장된 배열에 추가
        }
        _scroll_item_tm_heart.gameObject.SetActive(false);
        DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), (param) =>
        {
            _scrol_view_heart.SetDragAmount(0, 0, false);
            // A second 0.01 second delay means ShowTab runs after the drag reset. By then DoAwake
            // has finished and has assigned the tab fields that ShowTab uses.
            DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), (param2) =>
            {
                ShowTab(TAB_TYPE.CROWN);
            });
        });
    }
    private void Delayed_SetDragAmount(DelayParam obj)
    {
        
    }

    protected override void DoStart()
    {
        RefreshUI(string.Empty);
    }

    /// <summary>
    /// Refreshes the heart rows each time the popup opens. A heart stat of 4 enables the button on
    /// heart row 2, and 5 disables it. Owned pets are checked afterwards.
    /// </summary>
    protected override void DoShow()
    {
        if (SavedData.Inst._user_stat.heart <= 4)
        {
            BtnActive(2, true);
        }
        else
        {
            BtnActive(2, false);
        }
        CheckPurchaseBtnDisable();
    }

    /// <summary>
    /// Disables the purchase button of each pet row whose pet level is above 0. It only disables;
    /// nothing here re-enables a row.
    /// </summary>
    private void CheckPurchaseBtnDisable()
    {
        for (int i = 0; i < _list_heart_item.Count; i++)
        {
            Item_Heart curItem = _list_heart_item[i];

            if (curItem.GetItemElement().item_type == ITEM_TYPE.PET_2)
            {
                if (SavedData.Inst._user_stat.pet_2_level > 0)
                    curItem.SetBtnDisable();
            }
            else if (curItem.GetItemElement().item_type == ITEM_TYPE.PET_3)
            {
                if (SavedData.Inst._user_stat.pet_3_level > 0)
                    curItem.SetBtnDisable();
            }
            else if (curItem.GetItemElement().item_type == ITEM_TYPE.PET_4)
            {
                if (SavedData.Inst._user_stat.pet_4_level > 0)
                    curItem.SetBtnDisable();
            }
        }
    }

    protected override void DoRefreshUI(string event_name)
    {

    }

    /// <summary>
    /// Reapplies the tab sprites every frame, so the selected-tab look follows _tab_type even if
    /// something else changes the sprites.
    /// </summary>
    protected override void DoUpdate()
    {
        upate_TabSprite();
    }
    private void upate_TabSprite()
    {
        if (_tab_type == TAB_TYPE.CROWN)
        {
            _tab_spt_crown.spriteName = "Popup_Store_01_tap";
            _tab_spt_consume.spriteName = "Popup_Store_01_tap_alpha";
            _tab_spt_heart.spriteName = "Popup_Store_01_tap_alpha";
        }
        else if (_tab_type == TAB_TYPE.CONSUME)
        {
            _tab_spt_crown.spriteName = "Popup_Store_01_tap_alpha";
            _tab_spt_consume.spriteName = "Popup_Store_01_tap";
            _tab_spt_heart.spriteName = "Popup_Store_01_tap_alpha";

        }
        else if (_tab_type == TAB_TYPE.HEART)
        {
            _tab_spt_crown.spriteName = "Popup_Store_01_tap_alpha";
            _tab_spt_consume.spriteName = "Popup_Store_01_tap_alpha";
            _tab_spt_heart.spriteName = "Popup_Store_01_tap";
        }
    }

    /// <summary>
    /// Holds the crown row index from the most recent purchase click, so ReceiptResult can find the
    /// product. It stays -1 until a crown button is pressed.
    /// </summary>
    private int inapp_btn_num = -1;
    /// <summary>
    /// Runs when a purchase finishes. The literal "error" makes it return with nothing granted. A
    /// CROWN item is granted with a toast, and a PACKAGE is split into its contents. For any other
    /// type nothing is granted, but the crown refresh event is still broadcast.
    /// </summary>
    public void ReceiptResult(string pid)
    {
        if (pid == "error")
        {
            return;
        }
        Item_InApp cur_item_inapp = _list_inapp_item[inapp_btn_num];

        if (cur_item_inapp.GetItemType() == ITEM_TYPE.CROWN)
            {
                get_Item(cur_item_inapp.GetItemType(), cur_item_inapp.GetItemElement(),true);
            }
            else if (cur_item_inapp.GetItemType() == ITEM_TYPE.PACKAGE)
            {
                get_Package(cur_item_inapp);
            }
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
    }
    /// <summary>
    /// Dispatches on the clicked object's name. The purchase branches use Contains because the
    /// button names carry a numeric suffix.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
        else if (go.name.Equals("btn_crown"))
            ShowTab(TAB_TYPE.CROWN);
        else if (go.name.Equals("btn_item"))
            ShowTab(TAB_TYPE.CONSUME);
        else if (go.name.Equals("btn_heart"))
            ShowTab(TAB_TYPE.HEART);
        else if (go.name.Contains("btn_purchase_crown_"))
        {
            // The same index is kept in inapp_btn_num so the receipt can be matched to a row
            // later.
            inapp_btn_num = DevCommon.ParseDigit(go.name);
            // Each row index from 0 to 3 sends its own fixed product id to UnityIAP. Any other
            // index sends no purchase request.
            switch (inapp_btn_num)
            {
                case 0:
                    MainGame.Inst.gameObject.GetComponent<UnityIAP>().PurchaseButtonClick("10002");
                    break;
                case 1:
                    MainGame.Inst.gameObject.GetComponent<UnityIAP>().PurchaseButtonClick("10003");
                    break;
                case 2:
                    MainGame.Inst.gameObject.GetComponent<UnityIAP>().PurchaseButtonClick("10004");
                    break;
                case 3:
                    MainGame.Inst.gameObject.GetComponent<UnityIAP>().PurchaseButtonClick("20001");
                    break;
                default:
                    break;
            }
        }
        else if (go.name.Contains("btn_purchase_heart_"))
        {
            // Heart and consumable purchases are made with crowns in the quantity popup. The
            // button name is passed along so the popup can parse out the row index.
            StateMainMenu state = MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU) as StateMainMenu;
            state.ShopItemCountPopup(go.name, _list_heart_item);
        }
        else if (go.name.Contains("btn_purchase_item_"))
        {
            StateMainMenu state = MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU) as StateMainMenu;
            state.ShopItemCountPopup(go.name, _list_consume_item);
        }
        else if (go.name.Equals("btn_test_in_app"))
        {
        }
    }
    /// <summary>
    /// 패키지 상품을 구매 했을 시 처리 (ex 반값 할인, 큰 상자 )
    /// </summary>
    /// <param name="item_inapp"></param>
    private void get_Package(Item_InApp item_inapp)
    {
        Scriptable_Item_Element item = item_inapp.GetItemElement();
        // item.values lists id,count pairs. For example, "a, 1, b, 2" has its spaces removed and
        // splits into the pairs (a,1) and (b,2). With an odd number of entries, the last one is
        // ignored because the loop runs kv.Length/2 times.
        string[] kv = DevCommon.RemoveSpace(item.values).Split(',');

        for (int i = 0; i < kv.Length/2; i++)
        {
            int idx = i*2;
            string prd_id = kv[idx];
            // int.Parse throws FormatException if a count field is not an integer.
            int prd_count = int.Parse(kv[idx+1]);
            Scriptable_Item_Element prd_item = _scriptable_item.GetElement(prd_id);
            ITEM_TYPE item_type = prd_item.item_type;
            // Each contained item is granted with its own product_count from the item table and no
            // toast. One toast for the whole package follows the loop.
            get_Item(item_type, prd_item);
        }
        ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_product_purchase),
            HelperClass.GetText(item.name_key)), true);
    }

    /// <summary>
    /// 아이템 구매 시 아이템 처리
    /// </summary>
    /// <param name="item_type">구매한 </param>
    private void get_Item(ITEM_TYPE item_type, Scriptable_Item_Element item_element, bool is_tosst_msg_show = false)
    {
        int product_count = item_element.product_count;
        SavedData.Inst.AddItem(item_type, product_count);

        if (is_tosst_msg_show)
        {
            ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_product_purchase),
                        HelperClass.GetText(item_element.name_key)), true);
        }
    }

    /// <summary>
    /// Shows exactly one tab root and marks its button sprite as selected. If the value matches
    /// none of the three tabs, only _tab_type changes.
    /// </summary>
    public void ShowTab(TAB_TYPE tab_type)
    {
        _tab_type = tab_type;

        if (_tab_type == TAB_TYPE.CROWN)
        {
            _tab_crwon.SetActive(true);
            _tab_spt_crown.spriteName = "Popup_Store_01_tap";
            _tab_consume.SetActive(false);
            _tab_spt_consume.spriteName = "Popup_Store_01_tap_alpha";
            _tab_heart.SetActive(false);
            _tab_spt_heart.spriteName = "Popup_Store_01_tap_alpha";
        }
        else if (_tab_type == TAB_TYPE.CONSUME)
        {
            _tab_crwon.SetActive(false);
            _tab_spt_crown.spriteName = "Popup_Store_01_tap_alpha";
            _tab_consume.SetActive(true);
            _tab_spt_consume.spriteName = "Popup_Store_01_tap";
            _tab_heart.SetActive(false);
            _tab_spt_heart.spriteName = "Popup_Store_01_tap_alpha";
        }
        else if (_tab_type == TAB_TYPE.HEART)
        {
            _tab_crwon.SetActive(false);
            _tab_spt_crown.spriteName = "Popup_Store_01_tap_alpha";
            _tab_consume.SetActive(false);
            _tab_spt_consume.spriteName = "Popup_Store_01_tap_alpha";
            _tab_heart.SetActive(true);
            _tab_spt_heart.spriteName = "Popup_Store_01_tap";
        }
    }

    /// <summary>
    /// Moves the consumable scroll view to drag amount 1 on its first axis, the opposite end from
    /// the 0 that setConsumeTab sets.
    /// </summary>
    public void SetDragAmountToConsumeItem()
    {
        _scrol_view_consume_item.SetDragAmount(1, 0, false);
    }
}
