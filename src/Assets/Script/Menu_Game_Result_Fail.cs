/*
 * Failure result popup: the player can return to the lobby, watch an ad for a heart, or spend one
 * heart to replay. Lobby and replay both advance the ad counter shared with the pause popup,
 * showing an ad on every tenth press. Replay rebuilds the stage name from STAGE_INDEX and switches
 * MainGame back to the game state.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_Game_Result_Fail : Menu
{
    public GameObject free_btn;
    protected override void DoAwake ()
    {
        this.free_btn = transform.Find("btn_heart_free").gameObject;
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
    
    protected override void DoOnButtonUp (GameObject go)
    {
        if (go.name.Equals ("btn_to_lobby"))
        {
            Menu_Game_Result_Sucess.count++;
            Debug.Log("Menu_Game_Result_Sucess.count" + Menu_Game_Result_Sucess.count);
            if (Menu_Game_Result_Sucess.count > 9)
            {
                Menu_Game_Result_Sucess.count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            MainGame.Inst.RemovePopup();		
            Show (false,0.3f);
            DevelopeCommon.DelayFunCallScale.Inst.CallBack (MainGame.Inst.Delayed_GameOver, 1.0f);
        }
        else if (go.name.Equals ("btn_heart_free"))
        {
            MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("heart", -1);
        }
        else if (go.name.Equals ("btn_to_replay"))
        {
            // Without a heart to spend, the popup stays open and nothing else changes.
            if (!HeartChargeManager.Inst.ConsumHeart (1))
            {
                return;
            }

            Menu_MainMenu_GameStart.count++;
            Menu_Game_Result_Sucess.count++;
            Debug.Log("Menu_Game_Result_Sucess.count" + Menu_Game_Result_Sucess.count);
            if (Menu_Game_Result_Sucess.count > 9)
            {
                Menu_Game_Result_Sucess.count = 0;
                MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("empty", -1);
            }
            MainGame.Inst.RemovePopup();		
            Show (false,0.3f);
            // Stage names are one-based here: STAGE_INDEX 4 gives stage_5.
            StaticClass_InGame.STAGE_NORMAL = string.Format("stage_{0}", StaticClass_InGame.STAGE_INDEX + 1);
            MainGame.Inst.Game_Mode = GAME_MODE.STAGE;
            MainGame.Inst.ChangeState (CONSTANT.STATE_GAME);
           
        }
    }

    
}
