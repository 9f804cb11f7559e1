/*
 * Runs the options popup: a sound toggle, a Google login button, a Synobsys popup and the language
 * buttons. DoAwake hides the Google button once logged in and checks the toggle for the saved
 * language. A language button writes that language to both the saved user stat and
 * MainGame.text_nation, broadcasts REFRESH_UI_ALL, and leaves only its own toggle checked.
 * GameServerConnectCheck chains auth connect, game-server request, disconnect and game connect
 * through nested callbacks; nothing in this file calls it.
 */
using DevelopeCommon;
using UnityEngine;

public class Menu_MainMenu_Option : Menu
{
    /// <summary>
    /// The sound checkbox; its isChecked is read when Sound_Checkbox is released.
    /// </summary>
    UIToggle toggle;
    GameObject google_btn;
    
    protected override void DoAwake()
    {
        toggle = this.transform.Find("Sound/Sound_Checkbox").GetComponent<UIToggle>();

        google_btn = this.transform.Find("google").gameObject;

        if (SavedData.Inst._user_stat.is_google_login)
        {
            google_btn.SetActive(false);
        }

        // A saved language with no case here, such as SPAIN, leaves every toggle as it is.
        switch(SavedData.Inst._user_stat.language)
        {
            case TEXT_NATION.KOREA:
                GetComponent<OptionToggle>()._togglle_kor.isChecked = true;
                break;

            case TEXT_NATION.USA:
                GetComponent<OptionToggle>()._togglle_eng.isChecked = true;
                break;

            case TEXT_NATION.JAPAN:
                GetComponent<OptionToggle>()._togglle_jpn.isChecked = true;
                break;

            case TEXT_NATION.CHINA:
                GetComponent<OptionToggle>()._togglle_cn.isChecked = true;
                break;

            case TEXT_NATION.TAIWAN:
                GetComponent<OptionToggle>()._togglle_tw.isChecked = true;
                break;

            case TEXT_NATION.THAILAND:
                GetComponent<OptionToggle>()._togglle_thai.isChecked = true;
                break;

        }
    }

    void Delayed_SetDragAmount(DelayParam obj)
    {
    }

    protected override void DoStart()
    {
        
    }

    protected override void DoUpdate()
    {
       
    }

    /// <summary>
    /// Each step runs only if the one before it reports success, and each failure is only logged,
    /// except an auth failure, which also opens a toast. The game connect uses the address the
    /// game-server request leaves in StaticClass.GAME_SERVER_ADDRESS.
    /// </summary>
    void GameServerConnectCheck()
    {
        DevDebug.LogDevice("인증 서버 연결 시도 : {0}", MainGame.Inst.GetServerAddr());
        GameClient.Inst.ConnectAuth(MainGame.Inst.GetServerAddr(), 14000, "sos_auth_server", delegate(bool ret_bool)
        {
            if (ret_bool)
            {
                GameClient.Inst.ReqGameServer("KR", delegate(bool ret_bool_2)
                {
                    if (ret_bool_2)
                    {
                        GameClient.Inst.Disconnect(delegate(bool ret_bool_3)
                        {
                            if (ret_bool_3)
                            {
                                // Spaces are removed from the stored address before connecting.
                                string target_game_server_address = DevCommon.RemoveSpace(StaticClass.GAME_SERVER_ADDRESS);
                                DevDebug.LogDevice("게임 서버 주소 = {0}", target_game_server_address);
                                GameClient.Inst.ConnectGame(target_game_server_address, 14001, "sos_game_server", delegate(bool ret_bool_4)
                                {
                                    DevDebug.LogDevice("LidgrenClient.Inst.ConnectGame 콜백 : ret_bool_4 = {0}", ret_bool_4);
                                    if (ret_bool_4)
                                    {
                                        // Only after the game connect succeeds does this start
                                        // Google Play services and set IS_GAME_SERVER_CONNECTED.
                                        PluginManager.Inst.Init_GooglePlayService(true, false, true);
                                        DevDebug.LogDevice("게임 서버와 연결됨");
                                        StaticClass.IS_GAME_SERVER_CONNECTED = true;
                                    }
                                    else
                                    {
                                        DevDebug.LogDevice("게임 서버와 연결 안됨");
                                    }
                                });
                            }
                        });

                        // This is logged as soon as Disconnect is requested, before its callback
                        // runs.
                        DevDebug.LogDevice("게임 서버 정보 획득 성공");
                    }
                    else
                    {
                        DevDebug.LogDevice("게임 서버 정보 획득 실패");
                    }
                });
            }
            else
            {
                DevDebug.LogDevice("인증 서버와 연결 안됨");
                ToastMessage.Inst.Open("정보", "인증 서버와 연결 되지 않았습니다.", true);
            }
        });

       
    }

    /// <summary>
    /// Unchecks all six language toggles, so the caller can then check exactly one.
    /// </summary>
    void check_reset()
    {
        GetComponent<OptionToggle>()._togglle_kor.isChecked = false;
        GetComponent<OptionToggle>()._togglle_eng.isChecked = false;
        GetComponent<OptionToggle>()._togglle_jpn.isChecked = false;
        GetComponent<OptionToggle>()._togglle_cn.isChecked = false;
        GetComponent<OptionToggle>()._togglle_tw.isChecked = false;
        GetComponent<OptionToggle>()._togglle_thai.isChecked = false;
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false);
            return;
        }

        // Is_Volume follows the checkbox: unchecking stops all audio, and checking starts the
        // lobby music again. This branch has no return, but none of the later name checks can
        // match.
        if (go.name.Equals("Sound_Checkbox"))
        {
            MainGame.Inst.Is_Volume = toggle.isChecked;

            if(!toggle.isChecked)
            {
                AudioController.StopAll();
            }
            else
            {
                AudioController.PlayMusic(MainGame.Inst.GetSound("SOUND_BM_LOBBY_01"));
            }
        }

        if (go.name.Equals("google"))
        {
            // Starts Google Play services with all three flags false, unlike the connect path,
            // which passes true, false, true.
            PluginManager.Inst.Init_GooglePlayService(false, false, false);
        }

        //소노브스 추가 데이터
        if(go.name.Equals("synobsys"))
        {
            MainGame.Inst._state_main_menu.Popup_Synobsys();
        }

        if (go.name.Equals("btn_korean"))
        {
            // The chained assignment sets the saved language and the live text_nation to the same
            // value.
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.KOREA;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            // check_reset runs after the broadcast, then only this language's toggle is checked
            // again.
            check_reset();
            GetComponent<OptionToggle>()._togglle_kor.isChecked = true;
            return;
        }

        if (go.name.Equals("btn_english"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.USA;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            check_reset();
            GetComponent<OptionToggle>()._togglle_eng.isChecked = true;
            return;
        }

        if (go.name.Equals("btn_japanese"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.JAPAN;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            check_reset();
            GetComponent<OptionToggle>()._togglle_jpn.isChecked = true;
            return;
        }

        if (go.name.Equals("btn_china"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.CHINA;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            check_reset();
            GetComponent<OptionToggle>()._togglle_cn.isChecked = true;
            return;
        }

        if (go.name.Equals("btn_taiwan"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.TAIWAN;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            check_reset();
            GetComponent<OptionToggle>()._togglle_tw.isChecked = true;
            return;
        }

        if (go.name.Equals("btn_thai"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.THAILAND;
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            check_reset();
            GetComponent<OptionToggle>()._togglle_thai.isChecked = true;
            return;
        }

        // The Spain branch sets and broadcasts the language but checks no toggle, so all six are
        // left unchecked.
        if (go.name.Equals("btn_spain"))
        {
            SavedData.Inst._user_stat.language = MainGame.Inst.text_nation = TEXT_NATION.SPAIN;

            check_reset();
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, string.Empty);

            return;
        }

        // Names that match no branch, such as Sound_Checkbox, google and synobsys, end up here.
        return;

    }
}
