/*
 * Popup whose buttons are set by the caller. SetBtn shows either the lobby button or an item offer
 * (watch an ad, or buy for 20 crowns), and SetBtnAuto shows the auto-control offer (ad, or 30
 * crowns). DoOnButtonUp dispatches taps by button name. The buy paths go through BuyItemCrown or
 * BuyAuto, which check and deduct crowns in SavedData, grant the reward, save and refresh the
 * in-game menu. Leaving, resuming or buying restores Time.timeScale to 1 before the popup closes.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_Game_Pause : Menu
{
    GameObject _lobby_btn;
    GameObject _free_btn;
    GameObject _auto_btn;

    GameObject _crown_btn;

    /// <summary>
    /// Buttons are found by name anywhere under this popup. btn_to_continue is not cached because
    /// no method here toggles it; it is only matched by name in DoOnButtonUp.
    /// </summary>
    protected override void DoAwake ()
    {
        _lobby_btn = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals (transform, "btn_to_lobby").gameObject;
        _free_btn = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals (transform, "btn_to_free").gameObject;
        _auto_btn = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(transform, "btn_to_auto").gameObject;
        _crown_btn = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals (transform, "btn_buy_crown").gameObject;
    }
    
    void Delayed_SetDragAmount (DelayParam obj)
    {
        
    }
    
    protected override void DoStart ()
    {
        
    }
    
    protected override void DoUpdate ()
    {
    }

    /// <summary>
    /// Item type stored by SetBtn and used later as the ad reward name or as the item to buy;
    /// SetBtnAuto leaves it unchanged.
    /// </summary>
    ITEM_TYPE _type;
    public void SetBtn(bool is_item, ITEM_TYPE type)
    {
        // The price labels show the crown cost as a negative number, matching the amounts that
        // BuyItemCrown (20) and BuyAuto (30) deduct.
        if( is_item )
        {
            this._type = type;
            _lobby_btn.SetActive(false);
            _free_btn.SetActive(true);
            _crown_btn.SetActive(true);
            _auto_btn.SetActive(false);
            _crown_btn.transform.Find("lb_price").gameObject.GetComponent<UILabel>().text = (-20).ToString();
        }
        else
        {
            _lobby_btn.SetActive(true);
            _free_btn.SetActive(false);
            _crown_btn.SetActive(false);
            _auto_btn.SetActive(false);
        }
    }
    /// <summary>
    /// Later code detects auto mode by _auto_btn being active, so in this mode the crown button
    /// buys auto control instead of an item.
    /// </summary>
    public void SetBtnAuto()
    {
        _lobby_btn.SetActive(false);
        _free_btn.SetActive(false);
        _auto_btn.SetActive(true);
        _crown_btn.SetActive(true);
        _crown_btn.transform.Find("lb_price").gameObject.GetComponent<UILabel>().text = (-30).ToString();
    }
    
    protected override void DoOnButtonUp (GameObject go)
    {
        if (go.name.Equals ("btn_to_lobby"))
        {
            // This counter is shared with the result popup. The tenth press (count 10 > 9) resets
            // it and plays a rewarded ad.
            Menu_Game_Result_Sucess.count++;
            Debug.Log("Menu_Game_Result_Sucess.count " + Menu_Game_Result_Sucess.count);
            if (Menu_Game_Result_Sucess.count > 9)
            {
                Menu_Game_Result_Sucess.count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }

           
            // Leaving a PVP match from this popup counts as a loss.
            if(MainGame.Inst.Game_Mode == GAME_MODE.PVP)
            {
                SavedData.Inst._user_stat.pvp_lose ++;
            }

            PlaymakerManager.Inst.ShowNumericCombo(false);
            // The time scale goes back to 1 before the popup closes, and the game-over callback is
            // scheduled one second later through DelayFunCallScale.
            Time.timeScale = 1.0f;;
            MainGame.Inst.RemovePopup();		
            Show (false,0.3f);
            DevelopeCommon.DelayFunCallScale.Inst.CallBack (MainGame.Inst.Delayed_GameOver, 1.0f);
        }
        else if (go.name.Equals ("btn_to_continue"))
        {
            Time.timeScale = 1.0f;
            MainGame.Inst.RemovePopup();		
            Show (false,0.3f);
        }
        else if(go.name.Equals ("btn_to_free"))
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd(_type.ToString(), -1);
        }
        else if(go.name.Equals ("btn_buy_crown"))
        {
            // SetBtnAuto is the only method here that activates _auto_btn, so its state tells
            // which offer the crown button belongs to. The popup closes even when the purchase
            // stops because there are too few crowns.
            if(!_auto_btn.activeSelf)
            {
                BuyItemCrown(_type.ToString());
            }
            else
            {
                BuyAuto();
            }
            Time.timeScale = 1.0f;
            MainGame.Inst.RemovePopup();		
            Show (false,0.3f);
        }
        else if(go.name.Equals ("btn_to_auto"))
        {
             MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("autostop", -1);
        }
        

    }

    /// <summary>
    /// With charge false, both the crown check and the 30-crown deduction are skipped, while
    /// everything else still runs.
    /// </summary>
    public void BuyAuto(bool charge = true)
    {
        if( charge && SavedData.Inst._user_stat.crown < 30 )
        {
            ToastMessage.Inst.Open(string.Empty,HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon),true);
            return;
        }
        
        // Resets the game-start counter and the auto timer and saves, then turns the auto
        // controller on and sets is_auto_control.
        Menu_MainMenu_GameStart.count = 0;
        MainGame.Inst._state_game.GetMenuGame().AutoTimerReset();
        if (charge) SavedData.Inst.AddItem(ITEM_TYPE.CROWN,-30);
        SavedData.Inst.SaveAll();
        
        HelperClass.SetAutoController(true);
        SavedData.Inst._user_stat.is_auto_control = true;
    }

    public void BuyItemCrown(string reward, bool charge = true)
    {
        if( charge && SavedData.Inst._user_stat.crown < 20 )
        {
            ToastMessage.Inst.Open(string.Empty,HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon),true);
            return;
        }
        
        // Enum.Parse throws if reward is not an ITEM_TYPE name. Types other than the eight listed
        // below leave ITEM_ID empty.
        ITEM_TYPE rewardItemType = (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), reward);
        string ITEM_ID = string.Empty;
        
        switch (rewardItemType)
        {
            case ITEM_TYPE.CONSUME_EXP:
                ITEM_ID = "STIGMA_1";
                break;
            case ITEM_TYPE.CONSUME_GRINDER:
                ITEM_ID = "GRINDER_1";
                break;
            case ITEM_TYPE.CONSUME_REFINE_KIT:
                ITEM_ID = "REFINE_KIT_1";
                break;
            case ITEM_TYPE.CONSUME_SPIRIT:
                ITEM_ID = "SOUL_AMPLIFICATION_1";
                break;
            case ITEM_TYPE.ELEMENTAL_WATER:
                ITEM_ID = "ELEMENTAL_WATER";
                break;
            case ITEM_TYPE.ELEMENTAL_WIND:
                ITEM_ID = "ELEMENTAL_WIND";
                break;
            case ITEM_TYPE.ELEMENTAL_FIRE:
                ITEM_ID = "ELEMENTAL_FIRE";
                break;
            case ITEM_TYPE.ELEMENTAL_EARTH:
                ITEM_ID = "ELEMENTAL_EARTH";
                break;
                
        }
        Scriptable_Item scriptableObject = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        Scriptable_Item_Element elm = scriptableObject.GetElement(ITEM_ID);
        
        
        // Consumables grant 40 and elemental items grant 100. The toast is filled with the item's
        // localized name and the same amount.
        switch (rewardItemType)
        {
            case ITEM_TYPE.CONSUME_EXP:
            case ITEM_TYPE.CONSUME_GRINDER:
            case ITEM_TYPE.CONSUME_REFINE_KIT:
            case ITEM_TYPE.CONSUME_SPIRIT:
                ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_ad_item"),HelperClass.GetText(elm.name_key),40), true);
                SavedData.Inst.AddItem(rewardItemType, 40);
                break;
                
            case ITEM_TYPE.ELEMENTAL_FIRE:
            case ITEM_TYPE.ELEMENTAL_WIND:
            case ITEM_TYPE.ELEMENTAL_EARTH:
            case ITEM_TYPE.ELEMENTAL_WATER:
                ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_ad_item"),HelperClass.GetText(elm.name_key),100), true);
                SavedData.Inst.AddItem(rewardItemType, 100);
                break;
        }
        // Crowns are deducted only after the reward is granted, and a single SaveAll stores both
        // changes.
        if (charge) SavedData.Inst.AddItem(ITEM_TYPE.CROWN,-20);
        SavedData.Inst.SaveAll();
        
        // A consumable's id is added to CONSUME_ITEM_LIST only if it is not already there. Each
        // elemental item instead activates its own skill button: water SKILL_1, wind SKILL_2, fire
        // SKILL_3, earth SKILL_4.
        switch(rewardItemType)
        {
            case ITEM_TYPE.CONSUME_EXP:
                if( !StaticClass_InGame.CONSUME_ITEM_LIST.Contains("STIGMA_1"))
                {
                    StaticClass_InGame.CONSUME_ITEM_LIST.Add("STIGMA_1");
                }
                break;
            case ITEM_TYPE.CONSUME_GRINDER:
                if( !StaticClass_InGame.CONSUME_ITEM_LIST.Contains("GRINDER_1"))
                {
                    StaticClass_InGame.CONSUME_ITEM_LIST.Add("GRINDER_1");
                }
                break;
            case ITEM_TYPE.CONSUME_REFINE_KIT:
                if( !StaticClass_InGame.CONSUME_ITEM_LIST.Contains("REFINE_KIT_1"))
                {
                    StaticClass_InGame.CONSUME_ITEM_LIST.Add("REFINE_KIT_1");
                }
                break;
            case ITEM_TYPE.CONSUME_SPIRIT:
                if( !StaticClass_InGame.CONSUME_ITEM_LIST.Contains("SOUL_AMPLIFICATION_1"))
                {
                    StaticClass_InGame.CONSUME_ITEM_LIST.Add("SOUL_AMPLIFICATION_1");
                }
                break;
            case ITEM_TYPE.ELEMENTAL_WATER:
               MainGame.Inst._state_game.GetMenuGame().Skill_Btn_Active(SKILL_BTN_TYPE.SKILL_1);
                break;
            case ITEM_TYPE.ELEMENTAL_WIND:
                 MainGame.Inst._state_game.GetMenuGame().Skill_Btn_Active(SKILL_BTN_TYPE.SKILL_2);
                break;
            case ITEM_TYPE.ELEMENTAL_FIRE:
                 MainGame.Inst._state_game.GetMenuGame().Skill_Btn_Active(SKILL_BTN_TYPE.SKILL_3);
                break;
            case ITEM_TYPE.ELEMENTAL_EARTH:
                 MainGame.Inst._state_game.GetMenuGame().Skill_Btn_Active(SKILL_BTN_TYPE.SKILL_4);
                break;
        }
        
        // Runs for every type, refreshing the consumable data first and then its UI.
        MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefresh();
        MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefreshUI();
    }
	
}
