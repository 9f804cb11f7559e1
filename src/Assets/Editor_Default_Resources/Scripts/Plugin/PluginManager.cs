/*
 * Bridges the game to Google Play sign-in and the account flow after login. Init_GooglePlayService
 * stores the link, overwrite and ID-check choices and starts GameServices login. A successful
 * LoginResult calls OnPlayerConnected, which copies the Social.localUser identity into StaticClass
 * and saved data. It then asks the server to check the ID, links the account through
 * GoogleConnectAfterProcess, or starts the normal login state. The Editor variant runs the same
 * branching with fixed ids, and IsAdvertisement and IsGamePause each let one connection callback
 * be swallowed.
 */
using UnityEngine;
using System;

using DevelopeCommon;

using net = net_common;


public class PluginManager : MonoBehaviour
{
    /// <summary>
    /// Filled only on Android in Awake, and stays null on other platforms.
    /// </summary>
    private AndroidJavaClass _androidjavaclass = null;
    private AndroidJavaObject _activity = null;

    private const string TAG_GCM = "GCM_LOG";
    private const string TAG_GPS = "GooglePlayService_LOG";
    private const string TAG_INAPP = "InApp_LOG";

    ///////////////////////////////////////////////////////////////////////////
    // GooglePlayService
    private bool IsLink         = false;
    /// <summary>
    /// Set by either Init method and read in OnPlayerConnected or OnPlayerConnectedEditor to choose
    /// the branch taken after login.
    /// </summary>
    private bool IsOverWrite    = false;
    private bool IsGoogleIDCheck = false;

    public bool IsAdvertisement = false;
    public bool IsGamePause = false;
    /// <summary>
    /// Raised by Init_GooglePlayService and cleared once OnPlayerConnected gets past its early
    /// returns. While it is set, an app pause does not raise IsGamePause.
    /// </summary>
    public bool IsConnectProcess = false;

    private net_common.ST_User_Info local_user_info;

    // 싱글톤
    public static PluginManager Inst { get; private set; }

    ///////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        // The most recent Awake becomes the singleton, and OnDestroy clears it.
        Inst = this;

        if (Application.platform == RuntimePlatform.Android)
        {
            _androidjavaclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Reaches the running Android activity through UnityPlayer.currentActivity.
            _activity = _androidjavaclass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
        DevDebug.LogDevice("국가코드 = {0}", GetCountryCode());
    }

    public string GetCountryCode()
    {
        string countryCode = System.String.Empty;

        // Returns "US" whether or not DevCommon.IsMobile() reports a mobile device.
        if(DevCommon.IsMobile())
        {
            countryCode = "US";
        }
        else
        {
            countryCode = "US";
        }
        return countryCode;
    }

    ///////////////////////////////////////////////////////////////////////////
    // GooglePlayService


    private void LoginResult( bool success )
    {
        // On failure only the log line runs: nothing is saved and OnPlayerConnected is not called.
        if (success)
        {
            SavedData.Inst._user_stat.is_google_login = true;
            SavedData.Inst.SaveAll();
            OnPlayerConnected();
        }
        Debug.Log("Login success: " + success);
    }


    public void Init_GooglePlayService( bool islink, bool isoverwrite, bool is_google_id_check )
    {
        GameServices.Instance.LogIn(LoginResult);

        IsLink = islink;
        IsOverWrite = isoverwrite;
        IsGoogleIDCheck = is_google_id_check;

        IsAdvertisement = false;
        IsGamePause = false;
        IsConnectProcess = true;
    }

    public void Init_GooglePlayServiceEditor( bool islink, bool isoverwrite, bool is_google_id_check )
    {
        IsLink = islink;
        IsOverWrite = isoverwrite;
        IsGoogleIDCheck = is_google_id_check;

        OnPlayerConnectedEditor();
    }

    private void OnPlayerConnected()
    {
        // A pending ad or pause flag consumes this callback. The flag is reset and nothing else
        // happens, so the next connection proceeds normally.
        if (IsAdvertisement)
        {
            IsAdvertisement = false;
            return;
        }

        if (IsGamePause)
        {
            IsGamePause = false;
            return;
        }

        IsConnectProcess = false;


        DevDebug.LogDevice("{0} - OnPlayerConnected() : AvailableDeviceAccounts = {1}",
                            TAG_GPS,
                            Social.localUser.userName + "(" + Social.localUser.id + ")"
                            );

		// The player id goes into GCM_REGISTRATION_ID and the user name into GOOGLE_USER_ID, which
		// then serves as both user_id and nick_name.
		StaticClass.GCM_REGISTRATION_ID	= Social.localUser.id;
		StaticClass.GOOGLE_USER_ID		= Social.localUser.userName;

        SavedData.Inst._user_stat.user_id    = StaticClass.GOOGLE_USER_ID;
        SavedData.Inst._user_stat.nick_name  = StaticClass.GOOGLE_USER_ID;

        // The ID-check branch returns before is_google_login is saved. The link and normal-login
        // branches fall through to the save below.
        if ( IsGoogleIDCheck )
        {
            GameClient.Inst.Check_Google_ID(StaticClass.GCM_REGISTRATION_ID);
            return;
        }
        else
        {
            if (IsLink == true)
            {
                GoogleConnectAfterProcess(IsOverWrite);
            }
            else
            {
                MainGame.Inst._state_login.Connect_Login();
            }
        }
        SavedData.Inst._user_stat.is_google_login = true;
        SavedData.Inst.SaveAll();
   }

    private void OnPlayerConnectedEditor()
    {
        DevDebug.LogDevice("{0} - OnPlayerConnectedEditor() : ",
                                TAG_GPS
                                );

        // Uses fixed identities so the flow runs without Social.localUser or a login call.
        StaticClass.GCM_REGISTRATION_ID	= "editor_gooplay_playerid";
        StaticClass.GOOGLE_USER_ID      = "test_google_play_user";

        SavedData.Inst._user_stat.user_id    = StaticClass.GOOGLE_USER_ID;
        SavedData.Inst._user_stat.nick_name  = StaticClass.GOOGLE_USER_ID;

        if ( IsGoogleIDCheck )
        {
            GameClient.Inst.Check_Google_ID(StaticClass.GCM_REGISTRATION_ID);
            return;
        }
        else
        {
            if ( IsLink == true )
            {
                GoogleConnectAfterProcess(IsOverWrite);
            }
            else
            {
                MainGame.Inst._state_login.Connect_Login();
            }
        }
        SavedData.Inst._user_stat.is_google_login = true;
        SavedData.Inst.SaveAll();
    }

    public void GoogleConnectAfterProcess( bool is_over_write )
    {
        // With overwrite, the server login reply supplies only user_index. Other local saved data
        // is left as it is, and nothing is saved in this branch.
        if (is_over_write == true)
        {
            SavedData.Inst._user_stat.is_google_login = true;

            local_user_info = HelperClass.GetUserInfoStruct();
            GameClient.Inst.ReqLogin(local_user_info, (net.ST_User_Info ret_user_info, string sos_game_version)=>
            {
                SavedData.Inst._user_stat.user_index = ret_user_info.user_index;
            });

        }
        else
        {
            SavedData.Inst._user_stat.is_google_login = true;

            local_user_info = HelperClass.GetUserInfoStruct();
            // Without overwrite, server data replaces local data: user info first, then hero info
            // for the returned user_index. Only when that request succeeds are fighter and
            // assassin info stored, everything saved, and the main menu opened with the saved hero
            // selected.
            GameClient.Inst.ReqLogin(local_user_info, ( net.ST_User_Info ret_user_info, string sos_game_version ) =>
            {
                HelperClass.UpdateLocalSavedUserIinfoFromServer( ret_user_info );

                // 서버에서 영웅 정보 읽어옴
                GameClient.Inst.ReqHeroInfo(ret_user_info.user_index, (bool ret_bool_hero_info, net_common.ST_Hero_Info ret_fighter_info, net_common.ST_Hero_Info ret_assassin_info) =>
                {
                    if (ret_bool_hero_info == true)
                    {
                        HelperClass.UpdateLocalSavedHeroInfoFromServer(ret_fighter_info, ret_assassin_info);
                        SavedData.Inst.SaveAll();

                        MainGame.Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
                        HERO_TYPE hero_type = SavedData.Inst._user_stat.selected_hero_type;
                        MainGame.Inst._state_main_menu.GetMainMenu().SelectHero(hero_type);
                    }

                });
            });
        }
    }

    private void OnPlayerDisconnected()
    {
        DevDebug.LogDevice("{0} - OnPlayerDisconnected()", TAG_GPS);
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Pauses during a connection attempt are not flagged, so the pending OnPlayerConnected
            // is not swallowed.
            if (IsConnectProcess == false)
            {
                IsGamePause = true;
            }
        }
    }

}
