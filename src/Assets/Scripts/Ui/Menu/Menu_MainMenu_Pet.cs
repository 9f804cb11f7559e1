/*
 * Runs the pet menu: four pet slots built from the "pet" data table and the saved per-pet levels,
 * a description label, an upgrade button paid in spirit and a buy button. Showing the menu sets
 * slot covers and locks, then selects the equipped pet. Tapping a slot equips it if owned, or
 * swaps in the buy button if not. Update_Pet_Info is the hub: it rebuilds the stat text from the
 * selected slot's data and level, sets the next upgrade cost, and calls ChangePet to refresh the
 * pet icon and the lobby. Buying and upgrading change SavedData and broadcast REFRESH_UI_ALL.
 */
using UnityEngine;
using System.Collections;
using DevelopeCommon;
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;

public class Menu_MainMenu_Pet : Menu
{
    private UILabel _lb_pet_desc;

    // 펫레벨업
    private PetUpgradeButton _pet_upgrade_btn;

    // 펫구매
    private GameObject _pet_buy_btn;

	/// <summary>
	/// One entry per slot, in order pet 1 to pet 4. SetPetCover, SetPetLock, the buy switch and the
	/// BuyIconActive calls all treat index 0..3 as pets 1..4, so the item_N objects and id_pet_N
	/// keys must stay aligned with it.
	/// </summary>
	private List<PetButton> _list_pet_button = new List<PetButton>();
	/// <summary>
	/// Every Update_Pet_Info call reads this slot's data, so it must be set before that call. It
	/// stays null until DoShow runs Init_Selected_Pet_Button or a slot is tapped.
	/// </summary>
	private PetButton _cur_selected_pet_btn;

	/// <summary>
	/// Preview object created in OnPetBundleCallback; a reload or the close button destroys the
	/// previous one.
	/// </summary>
	private PetOnPetMenu _pet_on_menu;

    private UISprite _icon_pet;
    /// <summary>
    /// Gathers the localized names of the ATTACK, DEFENCE and HP stats during Update_Pet_Info;
    /// Upgrade_Pet puts this text into its toast. Setting Length to 0 clears it at the start of
    /// each rebuild.
    /// </summary>
    private StringBuilder pet_add_ability = new StringBuilder(500);
    /// <summary>
    /// Zero-based slot index from the last tapped slot button; the buy branch and its dialogue
    /// callback read it to pick the pet and price. It starts at 0, which the purchase switch treats
    /// as no purchase.
    /// </summary>
    int select_item;

    protected override void DoAwake()
    {
        var pet_data = MainGame.Inst.GetScriptableObject("pet") as Scriptable_Pet;

        // Builds slots item_1..item_4 in order, so list index i-1 maps to key id_pet_i. Each slot
        // gets the saved level that matches its data's pet_type, not its position.
        for (int i = 1; i <= 4; ++i)
        {
            Transform _btn = DevCommon.FindHierachyTmByNameEquals(_transform, string.Format("item_{0}", i));

            PetButton pet_btn = new PetButton(_btn, _btn.Find("btn_lock"));
            _list_pet_button.Add(pet_btn);

            // 페트내부키값 설정
            string pet_key = string.Format("id_pet_{0}", i);
            Scriptable_Pet_Element pet_element = pet_data.GetElement(pet_key);

            // 데이터 설정
            if (pet_element.pet_type == ITEM_TYPE.PET_1)
            {
                pet_btn.SetData(pet_element, SavedData.Inst._user_stat.pet_1_level);
            }
            else if (pet_element.pet_type == ITEM_TYPE.PET_2)
            {
                pet_btn.SetData(pet_element, SavedData.Inst._user_stat.pet_2_level);
            }
            else if (pet_element.pet_type == ITEM_TYPE.PET_3)
            {
                pet_btn.SetData(pet_element, SavedData.Inst._user_stat.pet_3_level);
            }
            else if (pet_element.pet_type == ITEM_TYPE.PET_4)
            {
                pet_btn.SetData(pet_element, SavedData.Inst._user_stat.pet_4_level);
            }
        }

        _icon_pet = DevCommon.FindHierachyTmByNameEquals(_transform, "Sprite_pet").GetComponent<UISprite>();

        _lb_pet_desc = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_pet_desc").GetComponent<UILabel>();
        _lb_pet_desc.text = string.Empty; // pet 강화 설명

        _pet_upgrade_btn = new PetUpgradeButton(DevCommon.FindHierachyTmByNameEquals(_transform, "btn_pet_upgrade"));
        _pet_upgrade_btn.EnableButton(false); // 구매직후에는 펫 강화비용이 부족하기때문에 잠근다.

        // 펫구매
        _pet_buy_btn = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_pet_buy").gameObject;
    }

    private void Delayed_SetDragAmount(DelayParam obj)
    {
    }

    protected override void DoStart()
    {
        // The menu starts with the upgrade button visible; Select_Pet_Btn swaps the two buttons
        // when a locked slot is tapped.
        _pet_buy_btn.SetActive(false);
        _pet_upgrade_btn.SetActive(true);
    }

    /// <summary>
    /// SetPetCover runs before SetPetLock, so owned pets end with their cover off even when crowns
    /// fall short of the price. Slot 1's buy icon is never changed here.
    /// </summary>
    protected override void DoShow()
    {
        // stack 구매한만큼이 쌓인다면 unlock.
        SetPetCover();

        // 펫의 상태
        SetPetLock();

        _list_pet_button[1].BuyIconActive(false);
        _list_pet_button[2].BuyIconActive(false);
        _list_pet_button[3].BuyIconActive(false);
        // Picks the equipped pet and fills the description, the cost and the upgrade button state.
        Init_Selected_Pet_Button();
    }

    /// <summary>
    /// Waits until the end of the frame, removes the current preview object, then sets the icon
    /// sprite from the selected pet's type. Any type other than PET_1..PET_4 leaves the sprite as
    /// it was.
    /// </summary>
    IEnumerator Load_Pet_Async()
    {
        yield return new WaitForEndOfFrame();

        if (_pet_on_menu != null)
        {
            Destroy(_pet_on_menu.gameObject);
        }

        string pet_to_load = string.Empty;
        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_1)
        {
            pet_to_load = "pet_1";
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_2)
        {
            pet_to_load = "pet_2";
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_3)
        {
            pet_to_load = "pet_3";
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_4)
        {
            pet_to_load = "pet_4";
        }

        switch (_cur_selected_pet_btn.GetData().pet_type)
        {
            case ITEM_TYPE.PET_1:
                _icon_pet.spriteName = "popup_icon_pet1";
                break;
            case ITEM_TYPE.PET_2:
                _icon_pet.spriteName = "popup_icon_pet2";
                break;
            case ITEM_TYPE.PET_3:
                _icon_pet.spriteName = "popup_icon_pet3";
                break;
            case ITEM_TYPE.PET_4:
                _icon_pet.spriteName = "popup_icon_pet4";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Takes a loaded pet object, parents it under MainGame's UI root layer 3 and attaches
    /// PetOnPetMenu with the selected pet's type. It keeps the component in _pet_on_menu so the
    /// next reload or close destroys it, and registers the object with MainGame's lobby delete
    /// list.
    /// </summary>
    void OnPetBundleCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        // 메뉴 캐릭터 갱신
        obj.transform.parent = MainGame.Inst._ui_root_layer_3.transform;

        _pet_on_menu = new System.WeakReference(obj.AddComponent<PetOnPetMenu>()).Target as PetOnPetMenu;

        // 펫 설정
        _pet_on_menu.Pet_Type = _cur_selected_pet_btn.GetData().pet_type; // 펫을 결정해줌

        // 캐릭터는 항상 로비레이어에서 운용한다.
        MainGame.Inst.AddLobbyObjectToDelete(obj);
    }

    /// <summary>
    /// Called at the end of every Update_Pet_Info. It runs the reload as a coroutine, so the work
    /// happens at the end of the current frame.
    /// </summary>
    public void ChangePet()
    {
        StartCoroutine(Load_Pet_Async());
    }

    /// <summary>
    /// Covers every slot, then uncovers slot 1 and each of slots 2 to 4 whose item-table buy_price
    /// is at most the saved crown count. Example: with 500 crowns and prices 300, 800 and 1200,
    /// only slots 1 and 2 are uncovered. SetPetLock may uncover more afterwards.
    /// </summary>
    private void SetPetCover()
    {
        int crown = SavedData.Inst._user_stat.crown;
        var item_data = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;

        // 구매비용
        Scriptable_Item_Element pet2 = item_data.GetElementByType(ITEM_TYPE.PET_2);
        Scriptable_Item_Element pet3 = item_data.GetElementByType(ITEM_TYPE.PET_3);
        Scriptable_Item_Element pet4 = item_data.GetElementByType(ITEM_TYPE.PET_4);

        // 초기화
        for(int i=0; i<_list_pet_button.Count; ++i)
        {
            _list_pet_button[i].SetPetCoverEnable(true);
        }

        _list_pet_button[0].SetPetCoverEnable(false);

        if (crown >= pet2.buy_price)
        {
            _list_pet_button[1].SetPetCoverEnable(false);
        }

        if (crown >= pet3.buy_price)
        {
            _list_pet_button[2].SetPetCoverEnable(false);
        }

        if (crown >= pet4.buy_price)
        {
            _list_pet_button[3].SetPetCoverEnable(false);
        }
    }

    /// <summary>
    /// Locks every slot, then unlocks and uncovers each pet whose saved level is above 0; a level
    /// of 0 counts as not owned. This also runs after a purchase so the new pet unlocks.
    /// </summary>
    private void SetPetLock()
    {
        for (int i = 0; i < _list_pet_button.Count; ++i)
        {
            _list_pet_button[i].SetPetLock(true);
        }

        if (SavedData.Inst._user_stat.pet_1_level > 0)
        {
            _list_pet_button[0].SetPetLock(false);
            _list_pet_button[0].SetPetCoverEnable(false); // 커버닫기
        }

        if (SavedData.Inst._user_stat.pet_2_level > 0)
        {
            _list_pet_button[1].SetPetLock(false);
            _list_pet_button[1].SetPetCoverEnable(false); // 커버닫기
        }

        if (SavedData.Inst._user_stat.pet_3_level > 0)
        {
            _list_pet_button[2].SetPetLock(false);
            _list_pet_button[2].SetPetCoverEnable(false); // 커버닫기
        }

        if (SavedData.Inst._user_stat.pet_4_level > 0)
        {
            _list_pet_button[3].SetPetLock(false);
            _list_pet_button[3].SetPetCoverEnable(false); // 커버닫기
        }
    }

    /// <summary>
    /// The selection follows the saved equipped pet. Update_Pet_Info must run before
    /// CheckPetUpgradePossible, because it stores the cost that the check compares against spirit.
    /// </summary>
    private void Init_Selected_Pet_Button()
    {
        if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_1)
        {
            _cur_selected_pet_btn = _list_pet_button[0];
            this.Update_Pet_Info((ITEM_TYPE.PET_1));
        }
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_2)
        {
            _cur_selected_pet_btn = _list_pet_button[1];
            this.Update_Pet_Info((ITEM_TYPE.PET_2));
        }
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_3)
        {
            _cur_selected_pet_btn = _list_pet_button[2];
            this.Update_Pet_Info((ITEM_TYPE.PET_3));
        }
        else if (SavedData.Inst._user_stat.cur_equipped_pet == ITEM_TYPE.PET_4)
        {
            _cur_selected_pet_btn = _list_pet_button[3];
            this.Update_Pet_Info((ITEM_TYPE.PET_4));
        }

        CheckPetUpgradePossible();
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            if (_pet_on_menu != null) {  Destroy(_pet_on_menu.gameObject); }

            MainGame.Inst.RemovePopup();

            Show(false, 0.3f);
        }
        else if (go.name.Equals("btn_pet_upgrade"))
        {
            // 1. 펫강화비용 차감
            // 2. 펫 레벨업
            this.Upgrade_Pet();
        }
        else if (go.name.Contains("btn_item_btn_"))
        {
            // ParseDigit takes the number from the button name, and Select_Pet_Btn uses it as a
            // zero-based list index, so a name ending in 2 selects the third slot, pet 3.
            int idx = DevCommon.ParseDigit(go.name);
            select_item = idx;
            Select_Pet_Btn(go);
        }
        else if (go.name.Contains("btn_pet_buy"))
        {
            // Buying uses the slot last tapped. idx+1 turns the zero-based index into the id_pet_N
            // key, which here only supplies the pet name for the confirmation text.
            int idx = select_item;
            var pet_data = MainGame.Inst.GetScriptableObject("pet") as Scriptable_Pet;

            // 펫 고유의 키
            string cur_pet_key = string.Format("id_pet_{0}", idx + 1);
            Scriptable_Pet_Element pet_element = pet_data.GetElement(cur_pet_key);

            // 대상펫을 구매한다. 다만 구매시 재확인 메세지가 필요하다. 현재상점구매와 같은 방식으로..
            string str = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pet_buy_request),
                HelperClass.GetText(pet_element.name));
            // Nothing is spent until the player answers yes.
            Dialogue.Inst.Open(string.Empty, str, DIALOGUE_TYPE.YES_NO, (ret_bool) =>
            {
                if (ret_bool)
                {
                    // 구매처리로..
                    idx = select_item;
                    var item_data = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
                    Scriptable_Item_Element _item = null;

                    int crown = SavedData.Inst._user_stat.crown;
                    int spirit = SavedData.Inst._user_stat.spirit_count;

                    // 구매비용
                    int cost_crown = 0;
                    int cost_spirit = 0;

                    // Slot 1 (pet 2) costs spirit; slots 2 and 3 (pets 3 and 4) cost crowns. Index
                    // 0 and any other value reach default with no charge. On a shortfall the toast
                    // shows and return leaves the callback, which skips SetPetLock.
                    switch (idx)
                    {
                        case 1: // 2번째 상품은 항상 펫2 이다.
                            _item = item_data.GetElementByType(ITEM_TYPE.PET_2);
                            cost_spirit = _item.buy_price;

                            if (cost_spirit > spirit)
                            {
                                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_not_enough_spirit), true);
                                return;
                            }

                            // 스피릿을 사용해간다.
                            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -cost_spirit);

                            // 상품을획득한다.
                            get_Item(ITEM_TYPE.PET_2, _item, true);

                            // Save
                            SavedData.Inst.SaveAll();

                            // refresh UI.
                            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
                            break;
                        case 2: // 3번째 상품은 항상 펫3 이다.
                            _item = item_data.GetElementByType(ITEM_TYPE.PET_3);
                            cost_crown = _item.buy_price;

                            if (cost_crown > crown)
                            {
                                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), true);
                                return;
                            }

                            // Crowns are deducted before the pet is granted and saved, and the
                            // broadcast carries CROWN instead of SPIRIT.
                            SavedData.Inst.AddItem(ITEM_TYPE.CROWN, -cost_crown);
                            get_Item(ITEM_TYPE.PET_3, _item, true);

                            // Save
                            SavedData.Inst.SaveAll();

                            // refresh UI.
                            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
                            break;
                        case 3: // 4번째 상품은 항상 펫4 이다.
                            _item = item_data.GetElementByType(ITEM_TYPE.PET_4);
                            cost_crown = _item.buy_price;

                            if (cost_crown > crown)
                            {
                                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), true);
                                return;
                            }

                            SavedData.Inst.AddItem(ITEM_TYPE.CROWN, -cost_crown);
                            get_Item(ITEM_TYPE.PET_4, _item, true);

                            // Save
                            SavedData.Inst.SaveAll();

                            // refresh UI.
                            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
                            break;
                        default:
                            break;
                    }

                    // Re-reads the saved levels so the bought pet's slot unlocks and loses its
                    // cover.
                    this.SetPetLock();
                }
            }, string.Empty, string.Empty, string.Empty);

        }
        else if (go.name.Contains("btn_lock_"))
        {
        }
    }


    /// <summary>
    /// Adds item_element.product_count of item_type through SavedData.AddItem. When asked, it also
    /// shows the purchase toast with the item's localized name. It does not save; each buy case
    /// calls SaveAll afterwards.
    /// </summary>
    void get_Item(ITEM_TYPE item_type, Scriptable_Item_Element item_element, bool is_tosst_msg_show = false)
    {
        int get_amount = item_element.product_count;

        SavedData.Inst.AddItem(item_type, get_amount);

        if (is_tosst_msg_show)
        {
            ToastMessage.Inst.Open(string.Empty,
                string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_product_purchase), HelperClass.GetText(item_element.name_key)), true);
        }
    }

	/// <summary>
	/// Raises the selected pet's saved level by one, then charges spirit and refreshes. The cost is
	/// read first because Update_Pet_Info replaces the button's cost with the price for the new
	/// level; reading it afterwards would charge the next step's price.
	/// </summary>
	private void Upgrade_Pet()
    {
        int upgrade_cost = _pet_upgrade_btn.GetUpgradeSpiritCost();

        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_1)
        {
            // Level cap: at 50 or above, the toast shows and the method returns before any level
            // change or charge. Level 49 can still rise to 50.
            if (SavedData.Inst._user_stat.pet_1_level > 49)
            {
                ToastMessage.Inst.Open(string.Empty,
                HelperClass.GetText(ENUM_TEXT.id_text_pet_upgrade_finish), true);
                return;
            }
            SavedData.Inst._user_stat.pet_1_level += 1;

            Update_Pet_Info((ITEM_TYPE.PET_1));
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_2)
        {
            if (SavedData.Inst._user_stat.pet_2_level > 49)
            {
                ToastMessage.Inst.Open(string.Empty,
                HelperClass.GetText(ENUM_TEXT.id_text_pet_upgrade_finish), true);
                return;
            }

            SavedData.Inst._user_stat.pet_2_level += 1;

            Update_Pet_Info((ITEM_TYPE.PET_2));
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_3)
        {
            if (SavedData.Inst._user_stat.pet_3_level > 49)
            {
                ToastMessage.Inst.Open(string.Empty,
                HelperClass.GetText(ENUM_TEXT.id_text_pet_upgrade_finish), true);
                return;
            }

            SavedData.Inst._user_stat.pet_3_level += 1;

            Update_Pet_Info((ITEM_TYPE.PET_3));
        }
        else if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_4)
        {
            if (SavedData.Inst._user_stat.pet_4_level > 49)
            {
                ToastMessage.Inst.Open(string.Empty,
                HelperClass.GetText(ENUM_TEXT.id_text_pet_upgrade_finish), true);
                return;
            }

            SavedData.Inst._user_stat.pet_4_level += 1;

            Update_Pet_Info((ITEM_TYPE.PET_4));
        }

        // Update_Pet_Info has just rebuilt pet_add_ability, so the toast lists the names of the
        // upgraded stats.
        ToastMessage.Inst.Open(string.Empty,
            string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pet_toast_message), pet_add_ability.ToString()), true);

        SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -upgrade_cost);

        Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);

        // Re-evaluates the button against the new cost and the reduced spirit.
        CheckPetUpgradePossible();
    }


    /// <summary>
    /// With a button, selects the slot at the index parsed from its name; with null, it keeps the
    /// current selection. An unlocked pet becomes the equipped pet in SavedData and shows the
    /// upgrade button; a locked one shows the buy button instead.
    /// </summary>
    private void Select_Pet_Btn(GameObject go = null)
    {
        if (go != null)
        {
            int idx = DevCommon.ParseDigit(go.name);
            _cur_selected_pet_btn = _list_pet_button[idx];
        }

        if (!_cur_selected_pet_btn.IsLock())
        {
            SavedData.Inst._user_stat.cur_equipped_pet = _cur_selected_pet_btn.GetData().pet_type;
            _pet_buy_btn.SetActive(false);
            _pet_upgrade_btn.SetActive(true);
        }
        else
        {
            _pet_buy_btn.SetActive(true);
            _pet_upgrade_btn.SetActive(false);
        }

        // Only the selected slot among 2 to 4 shows its buy icon, and choosing pet 1 hides all
        // three. The checks are separate ifs, but only one type can match.
        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_1)
        {
            Update_Pet_Info(ITEM_TYPE.PET_1);

            _list_pet_button[1].BuyIconActive(false);
            _list_pet_button[2].BuyIconActive(false);
            _list_pet_button[3].BuyIconActive(false);
        }
        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_2)
        {
            Update_Pet_Info(ITEM_TYPE.PET_2);

            _list_pet_button[1].BuyIconActive(true);
            _list_pet_button[2].BuyIconActive(false);
            _list_pet_button[3].BuyIconActive(false);
        }
        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_3)
        {
            Update_Pet_Info(ITEM_TYPE.PET_3);

            _list_pet_button[1].BuyIconActive(false);
            _list_pet_button[2].BuyIconActive(true);
            _list_pet_button[3].BuyIconActive(false);
        }
        if (_cur_selected_pet_btn.GetData().pet_type == ITEM_TYPE.PET_4)
        {
            Update_Pet_Info(ITEM_TYPE.PET_4);

            _list_pet_button[1].BuyIconActive(false);
            _list_pet_button[2].BuyIconActive(false);
            _list_pet_button[3].BuyIconActive(true);
        }

        // 강화가능 리프레쉬
        CheckPetUpgradePossible();
    }

    /// <summary>
    /// Disables upgrading when spirit is below the shown cost or the slot is locked. Example: with
    /// a cost of 300, 299 spirit disables the button and 300 enables it.
    /// </summary>
    private void CheckPetUpgradePossible()
    {
        if (
            SavedData.Inst._user_stat.spirit_count < _pet_upgrade_btn.GetUpgradeSpiritCost() ||
            _cur_selected_pet_btn.IsLock())
        {
            _pet_upgrade_btn.EnableButton(false);
        }
        else
        {
            _pet_upgrade_btn.EnableButton(true);
        }
    }

    /// <summary>
    /// 적용가능한 펫레벨을 가져온다. 별도의 불러오기에 실패하면 기본값 0을 리턴함.
    /// </summary>
    private int GetPetLevel(ITEM_TYPE pet_type)
    {
        int pet_level = 0;
        switch (pet_type)
        {
            case ITEM_TYPE.PET_1:
                pet_level = SavedData.Inst._user_stat.pet_1_level;
                break;
            case ITEM_TYPE.PET_2:
                pet_level = SavedData.Inst._user_stat.pet_2_level;
                break;
            case ITEM_TYPE.PET_3:
                pet_level = SavedData.Inst._user_stat.pet_3_level;
                break;
            case ITEM_TYPE.PET_4:
                pet_level = SavedData.Inst._user_stat.pet_4_level;
                break;
            default:
                break;
        }

        return pet_level;
    }

    /// <summary>
    /// 펫의 상태에대한 정보를 가져옵니다. 비고정 정보 : pet_desc
    /// </summary>
    private void Update_Pet_Info(ITEM_TYPE pet_type)
    {
        // Description data comes from _cur_selected_pet_btn, while pet_type only picks the saved
        // level, so callers set the selection to the matching slot first.
        string values = _cur_selected_pet_btn.GetData().values;
        int pet_level = 0;
        string stat_types = _cur_selected_pet_btn.GetData().stat_type;
        // stat_type and values are comma lists with spaces removed, matched by position. values
        // needs at least as many entries as stat_type, or values_splited[i] throws.
        string[] stat_types_splited = DevCommon.RemoveSpace(stat_types).Split(',');
        string[] values_splited = DevCommon.RemoveSpace(values).Split(',');

        pet_add_ability.Length = 0;

        for (int i = 0; i < stat_types_splited.Length; ++i)
        {
            string stat_type = stat_types_splited[i];

            pet_level = GetPetLevel(pet_type);

            switch (stat_type)
            {
                case "ATTACK":
                    {
                        // 기준수치 + ((펫레벨 -1) * 상수값)
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        // The first entry replaces the label text and later ones append after a
                        // comma, giving one segment per recognised stat.
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_attack_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," +
                                HelperClass.GetText(ENUM_TEXT.id_text_attack_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }

                        // Only ATTACK, DEFENCE and HP use localized prefixes and feed
                        // pet_add_ability. The other kinds prefix the raw stat_type string and add
                        // nothing to it.
                        pet_add_ability.AppendFormat("{0}", HelperClass.GetText(ENUM_TEXT.id_text_attack_1));
                        break;
                    }
                case "DEFENCE":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_defence_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + HelperClass.GetText(ENUM_TEXT.id_text_defence_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }

                        pet_add_ability.AppendFormat("{0}", HelperClass.GetText(ENUM_TEXT.id_text_defence_1));
                        break;
                    }
                case "HP":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_hp_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + HelperClass.GetText(ENUM_TEXT.id_text_hp_1) +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }

                        pet_add_ability.AppendFormat("{0}", HelperClass.GetText(ENUM_TEXT.id_text_hp_1));
                        break;
                    }
                case "ACCURACY":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "AVOID":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "CRITICAL_PROBABILITY":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "CRITICAL_DEFENCE_RATIO":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "CRITICAL_RATIO":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "SPIRIT_RATE":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
                case "EXP_RATE":
                    {
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type +
                                string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), stat_value * 100);
                        }
                        break;
                    }
				case "ATTACK_PROPERY_RATE":
					{
						values_splited = DevCommon.RemoveSpace(values).Split(',');

						float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type 
                                + string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), 
                                    stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," + stat_type 
                                + string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), 
                                    stat_value * 100);
                        }
                        break;
					}
				case "DEFENCE_PROPERTY_RATE":
					{
                        float stat_value = float.Parse(values_splited[i], CultureInfo.InvariantCulture) + ((pet_level - 1 >= 0 ? pet_level - 1 : 0) * 0.002f);
                        if (i == 0)
                        {
                            // 첫번째통과
                            _lb_pet_desc.text = stat_type 
                                + string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), 
                                    stat_value * 100);
                        }
                        else
                        {
                            _lb_pet_desc.text = _lb_pet_desc.text + "," 
                                + stat_type + string.Format(HelperClass.GetText(_cur_selected_pet_btn.GetData().desc_detail), 
                                    stat_value * 100);
                        }
                        break;
					}
                // Unrecognised stat types add no text.
                default:
                    break;
            }
        }

        // Upgrade UI 갱신
        _cur_selected_pet_btn.SetLevel(pet_level);

        // Locked pets hide the upgrade button and skip the cost and lobby updates.
        if (_cur_selected_pet_btn.IsLock())
        {
            _pet_upgrade_btn.SetActive(false);
        }
        else
        {
            _pet_upgrade_btn.SetActive(true);

            // 펫 cost정보 업데이트
            int pet_cost = HelperClass.GetPetCost(pet_level);
            _pet_upgrade_btn.SetPetUpgradeSpiritCost(pet_cost);

            // 메뉴로비에 반영한다.
            StateMainMenu main_menu = (StateMainMenu)MainGame.Inst.GetState(CONSTANT.STATE_MAIN_MENU);
            // Passes the change on to the main menu state through its own ChangePet.
            main_menu.ChangePet();
        }

        // Reloads the preview and icon on every call, locked or not.
        ChangePet();
    }
}
