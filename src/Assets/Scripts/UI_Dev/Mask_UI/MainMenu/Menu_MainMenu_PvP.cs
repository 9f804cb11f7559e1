/*
 * Runs the PvP panel of the main menu: it shows the player's record and weekly rank, and on start
 * it builds an opponent from level tables rather than from a live player. DoAwake caches the NGUI
 * widgets and groups six level tables by level index into the dictionaries that the start button
 * later reads. DoStart and DoShow copy the saved win, lose and score into the shared pvp_info and
 * redraw it; DoShow also asks the PvP client for weekly rank and rewards when the user is logged
 * in with Google. The start handler uses the higher of the two heroes' levels plus one. It picks a
 * random table and a random entry, writes the matching fighter and assassin rows into
 * StaticClass_InGame, switches to the game state and spends one PvP count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;
using net_common;

/// <summary>
/// Relies on the Menu base calling DoAwake before any button event, because the start handler
/// indexes the dictionaries that DoAwake fills.
/// </summary>
public class Menu_MainMenu_PvP : Menu
{
    /// <summary>
    /// Static, so the reward list received from the server outlives this menu instance;
    /// ReqPvPReward replaces the whole list on each successful reply.
    /// </summary>
    static public List<net_common.ST_PvP_Info.ST_PvP_Reward> _list_pvp_reward = new List<net_common.ST_PvP_Info.ST_PvP_Reward>();

    /// <summary>
    /// Set in DoLinkStateToMenu with an "as" cast, so it is null when the parent state is not a
    /// StateMainMenu; the reward button calls through it.
    /// </summary>
    private StateMainMenu _state_main_menu;

    /// <summary>
    /// Scroll view, grid and a template item found by name in DoAwake; the template is hidden at
    /// once.
    /// </summary>
    UIScrollView _scroll_view;
    UIGrid _grid;
    Transform _scroll_companion_item;

    /// <summary>
    /// Labels and sprite of the player's own weekly rank row, filled from week_my_rank in
    /// refreshUI.
    /// </summary>
    UILabel _lb_my_level;
    UILabel _lb_my_id;
    UILabel _lb_my_point;
    UILabel _lb_my_rank;
    UISprite _sp_my_rank;
    /// <summary>
    /// Shows the win/lose record through a localized format string with two placeholders.
    /// </summary>
    UILabel _lb_win_lose;
    UILabel _lb_pvp_point;
    UILabel _lb_pvp_count;

    /// <summary>
    /// Emptied at the start of each refreshUI: each item's Delete is called, then the list is
    /// cleared.
    /// </summary>
    List<Rank_Item> _list_rank_item = new List<Rank_Item>();

    /// <summary>
    /// Each of the six dictionaries maps a parsed level_index to the table entries with that level,
    /// in table order; the start button reads the list for one level and takes one of its first
    /// five entries.
    /// </summary>
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_difficult = new Dictionary<int, List<Scriptable_Lv_Element>>();
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_normal_2 = new Dictionary<int, List<Scriptable_Lv_Element>>();
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_normal_1 = new Dictionary<int, List<Scriptable_Lv_Element>>();
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_normal = new Dictionary<int, List<Scriptable_Lv_Element>>();
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_easy_1 = new Dictionary<int, List<Scriptable_Lv_Element>>();
    public Dictionary<int, List<Scriptable_Lv_Element>> _pvp_user_dic_easy = new Dictionary<int, List<Scriptable_Lv_Element>>();

    /// <summary>
    /// Shared between DoStart, DoShow and the server callback: win, lose and points come from local
    /// save data, while week_my_rank is only replaced when the server replies.
    /// </summary>
    net_common.ST_PvP_Info pvp_info = new net_common.ST_PvP_Info();

    /// <summary>
    /// Caches widget references and builds the six level dictionaries; everything here is done once
    /// per menu instance.
    /// </summary>
    protected override void DoAwake()
    {
        // DevCommon looks up a descendant by exact name, so renaming "scroll_view", "grid" or
        // "item_root" in the prefab breaks these lookups.
        _scroll_view = DevCommon.FindHierachyTmByNameEquals(this._transform, "scroll_view").GetComponent<UIScrollView>();
        _grid = DevCommon.FindHierachyTmByNameEquals(this._transform, "grid").GetComponent<UIGrid>();
        _scroll_companion_item = DevCommon.FindHierachyTmByNameEquals(_scroll_view.transform, "item_root");
        // The item template stays inactive so it does not show as a real row.
        _scroll_companion_item.gameObject.SetActive(false);

        // Transform.Find paths are relative to this menu, so the prefab hierarchy under
        // "rank/item" must match these strings.
        _lb_my_level = this.transform.Find("rank/item/lb_my_level").gameObject.GetComponent<UILabel>();
        _lb_my_id = this.transform.Find("rank/item/lb_my_id").gameObject.GetComponent<UILabel>();
        _lb_my_point = this.transform.Find("rank/item/lb_my_point").gameObject.GetComponent<UILabel>();
        _lb_my_rank = this.transform.Find("rank/item/rank/Sprite/Label").gameObject.GetComponent<UILabel>();
        _sp_my_rank = this.transform.Find("rank/item/rank/Sprite").gameObject.GetComponent<UISprite>();

        //pvp
        _lb_pvp_point  = this.transform.Find("Text_Box/Point").gameObject.GetComponent<UILabel>();
        // "Text_Box/Count" holds the win/lose text and "Text_Box2/Count" holds the remaining PvP
        // entries.
        _lb_win_lose = this.transform.Find("Text_Box/Count").gameObject.GetComponent<UILabel>();
        _lb_pvp_count = this.transform.Find("Text_Box2/Count").gameObject.GetComponent<UILabel>();

        // Each table is loaded by name and cast with "as"; a missing or mistyped asset gives null
        // and the loops below then throw on GetArray.
        Scriptable_Lv_difficult scriptable_lv_difficult = MainGame.Inst.GetScriptableObject("Lv_difficult") as Scriptable_Lv_difficult;
        Scriptable_Lv_normal_2 scriptable_lv_normal_2 = MainGame.Inst.GetScriptableObject("Lv_normal_2") as Scriptable_Lv_normal_2;
        Scriptable_Lv_normal_1 scriptable_lv_normal_1 = MainGame.Inst.GetScriptableObject("Lv_normal_1") as Scriptable_Lv_normal_1;
        Scriptable_Lv_normal scriptable_lv_normal = MainGame.Inst.GetScriptableObject("Lv_normal") as Scriptable_Lv_normal;
        Scriptable_Lv_easy_1 scriptable_lv_easy_1 = MainGame.Inst.GetScriptableObject("Lv_easy_1") as Scriptable_Lv_easy_1;
        Scriptable_Lv_easy scriptable_lv_easy = MainGame.Inst.GetScriptableObject("Lv_easy") as Scriptable_Lv_easy;


        //난이도 어려움 리스트 세팅
        for (int i = 0; i < scriptable_lv_difficult.GetArray().Length; i++)
        {
            // Builds a multimap: the first entry for a level creates its list, and later entries
            // with the same level append to it. For example, entries with level_index "3", "3",
            // "4" give key 3 with two entries and key 4 with one.
            Scriptable_Lv_Element[] temp_level_difficult_list = scriptable_lv_difficult.GetArray();
            // int.Parse throws FormatException when level_index is not a plain integer, which
            // stops the rest of DoAwake.
            int temp_key = int.Parse(temp_level_difficult_list[i].level_index);

            if (_pvp_user_dic_difficult.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_difficult_list[i];
                _pvp_user_dic_difficult[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_difficult_list[i]);
                _pvp_user_dic_difficult.Add(temp_key, temp_dic);
            }
        }




        //일반 리스트 세팅
        for (int i = 0; i < scriptable_lv_normal.GetArray().Length; i++)
        {
            // Same grouping as the difficult table, applied to the normal table.
            Scriptable_Lv_Element[] temp_level_normal_list = scriptable_lv_normal.GetArray();
            int temp_key = int.Parse(temp_level_normal_list[i].level_index);

            if (_pvp_user_dic_normal.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_normal_list[i];
                _pvp_user_dic_normal[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_normal_list[i]);
                _pvp_user_dic_normal.Add(temp_key, temp_dic);
            }
        }


        //일반1 리스트 세팅
        for (int i = 0; i < scriptable_lv_normal_1.GetArray().Length; i++)
        {
            // Same grouping, applied to the normal_1 table.
            Scriptable_Lv_Element[] temp_level_normal_list = scriptable_lv_normal_1.GetArray();
            int temp_key = int.Parse(temp_level_normal_list[i].level_index);

            if (_pvp_user_dic_normal_1.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_normal_list[i];
                _pvp_user_dic_normal_1[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_normal_list[i]);
                _pvp_user_dic_normal_1.Add(temp_key, temp_dic);
            }
        }



        //일반2 리스트 세팅
        for (int i = 0; i < scriptable_lv_normal_2.GetArray().Length; i++)
        {
            // Same grouping, applied to the normal_2 table.
            Scriptable_Lv_Element[] temp_level_normal_list = scriptable_lv_normal_2.GetArray();
            int temp_key = int.Parse(temp_level_normal_list[i].level_index);

            if (_pvp_user_dic_normal_2.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_normal_list[i];
                _pvp_user_dic_normal_2[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_normal_list[i]);
                _pvp_user_dic_normal_2.Add(temp_key, temp_dic);
            }
        }



        //쉬움 리스트 세팅
        for (int i = 0; i < scriptable_lv_easy.GetArray().Length; i++)
        {
            // Same grouping, applied to the easy table.
            Scriptable_Lv_Element[] temp_level_easy_list = scriptable_lv_easy.GetArray();
            int temp_key = int.Parse(temp_level_easy_list[i].level_index);

            if (_pvp_user_dic_easy.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_easy_list[i];
                _pvp_user_dic_easy[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_easy_list[i]);
                _pvp_user_dic_easy.Add(temp_key, temp_dic);
            }
        }



        //쉬움1 리스트 세팅
        for (int i = 0; i < scriptable_lv_easy_1.GetArray().Length; i++)
        {
            // Same grouping, applied to the easy_1 table.
            Scriptable_Lv_Element[] temp_level_easy_list = scriptable_lv_easy_1.GetArray();
            int temp_key = int.Parse(temp_level_easy_list[i].level_index);

            if (_pvp_user_dic_easy_1.ContainsKey(temp_key))
            {
                Scriptable_Lv_Element temp_data = temp_level_easy_list[i];
                _pvp_user_dic_easy_1[temp_key].Add(temp_data);

            }
            else
            {
                List<Scriptable_Lv_Element> temp_dic = new List<Scriptable_Lv_Element>();
                temp_dic.Add(temp_level_easy_list[i]);
                _pvp_user_dic_easy_1.Add(temp_key, temp_dic);
            }
        }
    }

    /// <summary>
    /// First fill of the panel, using only local save data; week_my_rank is still its default value
    /// here, so the rank row shows default fields until the server replies.
    /// </summary>
    protected override void DoStart()
    {

        // Copies win, lose and score from the saved user stats so the panel matches the last saved
        // result.
        pvp_info.win = SavedData.Inst._user_stat.pvp_win;
        pvp_info.lose = SavedData.Inst._user_stat.pvp_lose;
        pvp_info.pvp_point = SavedData.Inst._user_stat.pvp_score;

        refreshUI(pvp_info);
    }

    /// <summary>
    /// Runs each time the menu is shown, so a record changed by a finished match is shown again
    /// before any server reply arrives.
    /// </summary>
    protected override void DoShow()
    {

        pvp_info.win = SavedData.Inst._user_stat.pvp_win;
        pvp_info.lose = SavedData.Inst._user_stat.pvp_lose;
        pvp_info.pvp_point = SavedData.Inst._user_stat.pvp_score;

        refreshUI(pvp_info);

        // 보상 목록은 PvP 서버 정보에서 받음
        if (SavedData.Inst._user_stat.is_google_login)
        {
            // Reuses an open PvP connection; otherwise it connects first and requests the info
            // from the connect callback, which calls ReqPvPReward without checking ret_bool.
            if (PVPClient.Inst.Is_Pvp_Connected)
                ReqPvPReward();
            else
                PVPClient.Inst.Connect(MainGame.Inst.GetServerAddr(), 14003, "sos_pvp_server", (bool ret_bool) => ReqPvPReward());
        }
    }

    /// <summary>
    /// Asks the PvP client for server-side info; only the reward list and the weekly rank are taken
    /// from the reply, while win, lose and points keep their local values.
    /// </summary>
    void ReqPvPReward()
    {
        // The reply arrives through a callback, so refreshUI may run after the panel has already
        // been redrawn by DoShow.
        PVPClient.Inst.ReqPVPInfo((bool ret_bool, ST_PvP_Info ret_pvp_info) =>
        {
            if (ret_bool)
            {
                // Copies the reply's list into a new list, so later changes to the reply object do
                // not reach the static list; on failure the old list and rank stay.
                _list_pvp_reward = new List<ST_PvP_Info.ST_PvP_Reward>(ret_pvp_info.list_reward);
                pvp_info.week_my_rank = ret_pvp_info.week_my_rank;
                refreshUI(pvp_info);
            }
        });
    }

    /// <summary>
    /// Redraws the whole panel from the given info: remaining count, own rank row, rank badge,
    /// points and win/lose record.
    /// </summary>
    void refreshUI(ST_PvP_Info result_pvp_info)
    {
        // The "/10" after the remaining count is a fixed string, not read from PvPCountManager.
        _lb_pvp_count.text = PvPCountManager.Inst.GetCount().ToString() + "/10";

        for (int i = 0; i < _list_rank_item.Count; i++)
        {
            _list_rank_item[i].Delete();
        }
        _list_rank_item.Clear();

        // Reads the nested week_my_rank of the argument, which is always the shared pvp_info in
        // this class.
        _lb_my_level.text = "Lv." + result_pvp_info.week_my_rank.max_level;
        _lb_my_id.text = result_pvp_info.week_my_rank.user_id;
        _lb_my_point.text = result_pvp_info.week_my_rank.pvp_point.ToString();
        _lb_my_rank.text = result_pvp_info.week_my_rank.ranking.ToString();

        // Ranks 1 to 3 get their own badge sprite with the number label hidden; any other value, 0
        // and negatives included, gets the plain box sprite with the number shown.
        switch (result_pvp_info.week_my_rank.ranking)
        {
            case 1:
                {
                    _sp_my_rank.spriteName = "rank1";
                    _lb_my_rank.gameObject.SetActive(false);
                }
                break;
            case 2:
                {
                    _sp_my_rank.spriteName = "rank2";
                    _lb_my_rank.gameObject.SetActive(false);
                }
                break;
            case 3:
                {
                    _sp_my_rank.spriteName = "rank3";
                    _lb_my_rank.gameObject.SetActive(false);
                }
                break;
            // Turns the number label back on, because an earlier refresh with a top-three rank may
            // have hidden it.
            default:
                {
                    _sp_my_rank.spriteName = "Popup_Inventory_02_box";
                    _lb_my_rank.gameObject.SetActive(true);
                }
                break;
        }

        // Points shown here come from the local save data copied in DoStart or DoShow, not from
        // the server reply.
        int major_pvp_score = result_pvp_info.pvp_point;

        int win = result_pvp_info.win;
        int lose = result_pvp_info.lose;

        //pvp
        _lb_pvp_point.text = major_pvp_score.ToString();
        // The localized text must hold two format slots, filled with wins first and losses second.
        _lb_win_lose.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_menu_record), win, lose);
        
        
    }

    protected override void DoUpdate()
    {

    }

    /// <summary>
    /// Links this menu to its owning state; needs to run before the reward button is pressed.
    /// </summary>
    protected override void DoLinkStateToMenu()
    {
        _state_main_menu = _parent_state as StateMainMenu;
    }

    /// <summary>
    /// Buttons are told apart by GameObject name, so prefab button names must match these strings
    /// exactly.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        // Removes the popup entry from MainGame before hiding, with 0.3f passed to Show.
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
        else if (go.name.Equals("btn_reward"))
        {
            // Opens the reward popup through the owning state; the reward data it can use is the
            // static list filled by ReqPvPReward.
            _state_main_menu.PvPRewardPopup();
        }
        else if (go.name.Equals("btn_pvp_start"))
        {
            // With no entries left, only a warning toast is shown; no opponent is built and no
            // count is spent.
            if (PvPCountManager.Inst.GetCount() <= 0)
            {
                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_rsp_warning_into), true);
            }
            else
            {
                // From here the opponent is built from level tables; the assets are loaded again
                // by name, while the level lists come from the dictionaries built in DoAwake.
                AudioController.Play(MainGame.Inst.GetSound("SOUND_EVENT_BTN"));

                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_pvp_enter_start), true);
                //list 받아오기
                Scriptable_Lv_difficult scriptable_lv_difficult = MainGame.Inst.GetScriptableObject("Lv_difficult") as Scriptable_Lv_difficult;
                Scriptable_Lv_normal_2 scriptable_lv_normal_2 = MainGame.Inst.GetScriptableObject("Lv_normal_2") as Scriptable_Lv_normal_2;
                Scriptable_Lv_normal_1 scriptable_lv_normal_1 = MainGame.Inst.GetScriptableObject("Lv_normal_1") as Scriptable_Lv_normal_1;
                Scriptable_Lv_normal scriptable_lv_normal = MainGame.Inst.GetScriptableObject("Lv_normal") as Scriptable_Lv_normal;
                Scriptable_Lv_easy_1 scriptable_lv_easy_1 = MainGame.Inst.GetScriptableObject("Lv_easy_1") as Scriptable_Lv_easy_1;
                Scriptable_Lv_easy scriptable_lv_easy = MainGame.Inst.GetScriptableObject("Lv_easy") as Scriptable_Lv_easy;

                //list에서 레벨 찾기(pvp상대 현재레벨이 나오도록)
                int fighter_level_index = SavedData.Inst._hero_stat_1.level_index;
                // The opponent level follows the stronger of the player's two heroes. For example,
                // fighter level 4 and assassin level 6 give level_index 6, so pvp_level is 7.
                int assaciner_level_index = SavedData.Inst._hero_stat_2.level_index;
                int level_index = fighter_level_index;

                if (fighter_level_index < assaciner_level_index)
                {
                    level_index = assaciner_level_index;
                }

                // Each of the six dictionaries must hold key pvp_level, or the indexing below
                // throws KeyNotFoundException before any opponent is chosen.
                int pvp_level = level_index + 1;

                // All six lists are fetched before the random pick, so every table needs an entry
                // list at this level even though only one is used.
                List<Scriptable_Lv_Element> pvp_difficult_level = _pvp_user_dic_difficult[pvp_level];
                List<Scriptable_Lv_Element> pvp_normal_2_level = _pvp_user_dic_normal_2[pvp_level];
                List<Scriptable_Lv_Element> pvp_normal_1_level = _pvp_user_dic_normal_1[pvp_level];
                List<Scriptable_Lv_Element> pvp_normal_level = _pvp_user_dic_normal[pvp_level];
                List<Scriptable_Lv_Element> pvp_easy_1_level = _pvp_user_dic_easy_1[pvp_level];
                List<Scriptable_Lv_Element> pvp_easy_level = _pvp_user_dic_easy[pvp_level];

                // Starting ids that each case below overwrites with the pair derived from the
                // chosen entry.
                int fighter_id = 1000001;
                int assassin_id = 1000002;


                // Stay null if no case runs; every case reads two rows from the same table it
                // picked from.
                Scriptable_Lv_Element user_fighter = null;
                Scriptable_Lv_Element user_assaciner = null;

                //위에 리스트에서 나올 레벨 확률
                int level_rate = UnityEngine.Random.Range(1, 7);

                //난이도에 맞는 1번 ~ 5번
                int rank_rate = UnityEngine.Random.Range(0, 5);

                // rank_rate is drawn from 0 to 4, so the chosen list needs at least five entries
                // or the index throws ArgumentOutOfRangeException.
                Scriptable_Lv_Element pvp_user_level = null;

                int chara_hero_id = 1000001;

                // level_rate is drawn from 1 to 6 with Random.Range's exclusive upper bound, so
                // each of the six cases below is equally likely.
                Debug.Log("pvpuser_type : " + level_rate);

                // Cases map 1 to difficult, 2 to normal_2, 3 to normal_1, 4 to normal, 5 to easy_1
                // and 6 to easy.
                switch (level_rate)
                {
                    case 1:
                        {
                            pvp_user_level = pvp_difficult_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            // Fighter and assassin are paired by consecutive hero ids, with the
                            // odd id as fighter. For example, hero_id 7 gives fighter 7 and
                            // assassin 8, and hero_id 8 gives the same pair.
                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }

                            // The pair's full rows are looked up by hero id in the same table as
                            // the chosen entry; GetElement must find both for the stat copy below.
                            user_fighter = scriptable_lv_difficult.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_difficult.GetElement(assassin_id.ToString());
                        }
                        break;
                    case 2:
                        {
                            pvp_user_level = pvp_normal_2_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }


                            user_fighter = scriptable_lv_normal_2.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_normal_2.GetElement(assassin_id.ToString());
                        }
                        break;
                    case 3:
                        {
                            pvp_user_level = pvp_normal_1_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }

                            user_fighter = scriptable_lv_normal_1.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_normal_1.GetElement(assassin_id.ToString());
                        }
                        break;
                    case 4:
                        {
                            pvp_user_level = pvp_normal_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }

                            user_fighter = scriptable_lv_normal.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_normal.GetElement(assassin_id.ToString());
                        }
                        break;
                    case 5:
                        {
                            pvp_user_level = pvp_easy_1_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }

                            user_fighter = scriptable_lv_easy_1.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_easy_1.GetElement(assassin_id.ToString());
                        }
                        break;
                    case 6:
                        {
                            pvp_user_level = pvp_easy_level[rank_rate];

                            chara_hero_id = int.Parse(pvp_user_level.hero_id);

                            if (chara_hero_id % 2 != 0)
                            {
                                fighter_id = chara_hero_id;
                                assassin_id = chara_hero_id + 1;
                            }
                            else
                            {
                                fighter_id = chara_hero_id - 1;
                                assassin_id = chara_hero_id;
                            }

                            user_fighter = scriptable_lv_easy.GetElement(fighter_id.ToString());
                            user_assaciner = scriptable_lv_easy.GetElement(assassin_id.ToString());
                        }
                        break;
                }

                // Only the fighter row supplies the opponent's pet, user id and displayed level;
                // the assassin row supplies only its own hero stats.
                Debug.Log("pvp hero_id " + user_fighter.hero_id);
                Debug.Log("pvp pet_type " + user_fighter.pet_type);

                //상대방 펫, 펫레벨
                Debug.Log("pvp hero level " + pvp_user_level.level_index);

                // The table stores pet type and pet level one-based while these statics are
                // zero-based; for example, pet_type "3" gives index 2.
                StaticClass_InGame.PVP_PET_INDEX = int.Parse(user_fighter.pet_type) - 1;
                StaticClass_InGame.PVP_PET_LEVEL = int.Parse(user_fighter.pet_level) - 1;
                // Enemy hero level comes from the fighter row, not from the higher of the pair.
                StaticClass_InGame.PVP_ENEMY_USER_ID = user_fighter.user_index;
                StaticClass_InGame.PVP_ENEMY_HERO_LEVEL = int.Parse(user_fighter.level_index);

                
                // Both structs are reset to default first, so fields not set below keep no values
                // from an earlier PvP match.
                StaticClass_InGame.PVP_FIGHTER_INFO = default(net_common.ST_Hero_Info);
                StaticClass_InGame.PVP_ASSASSIN_INFO = default(net_common.ST_Hero_Info);

                // Each stat is parsed from the table's string fields; any non-integer string
                // throws here, after the pet and enemy statics have already been written.
                StaticClass_InGame.PVP_FIGHTER_INFO.user_index = int.Parse(user_fighter.hero_id);
                StaticClass_InGame.PVP_FIGHTER_INFO.hero_type = int.Parse(user_fighter.hero_type);
                StaticClass_InGame.PVP_FIGHTER_INFO.level_index = int.Parse(user_fighter.level_index);
                StaticClass_InGame.PVP_FIGHTER_INFO.hp_stat_point = int.Parse(user_fighter.hp_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.attack_stat_point = int.Parse(user_fighter.attack_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.defence_stat_point = int.Parse(user_fighter.defence_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.critical_ratio_stat_point = int.Parse(user_fighter.critical_ratio_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.critical_probability_stat_point = int.Parse(user_fighter.critical_probability_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.avoid_stat_point = int.Parse(user_fighter.avoid_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.accuracy_stat_point = int.Parse(user_fighter.accuracy_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.critical_defence_ratio_point = int.Parse(user_fighter.critical_defence_ratio_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.weapon_stat_point = int.Parse(user_fighter.weapon_stat_point);
                StaticClass_InGame.PVP_FIGHTER_INFO.armor_stat_point = int.Parse(user_fighter.armor_stat_point);

                // Same copy for the assassin row, field by field in the same order as the fighter.
                StaticClass_InGame.PVP_ASSASSIN_INFO.user_index = int.Parse(user_assaciner.hero_id);
                StaticClass_InGame.PVP_ASSASSIN_INFO.hero_type = int.Parse(user_assaciner.hero_type);
                StaticClass_InGame.PVP_ASSASSIN_INFO.level_index = int.Parse(user_assaciner.level_index);
                StaticClass_InGame.PVP_ASSASSIN_INFO.hp_stat_point = int.Parse(user_assaciner.hp_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.attack_stat_point = int.Parse(user_assaciner.attack_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.defence_stat_point = int.Parse(user_assaciner.defence_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.critical_ratio_stat_point = int.Parse(user_assaciner.critical_ratio_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.critical_probability_stat_point = int.Parse(user_assaciner.critical_probability_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.avoid_stat_point = int.Parse(user_assaciner.avoid_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.accuracy_stat_point = int.Parse(user_assaciner.accuracy_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.critical_defence_ratio_point = int.Parse(user_assaciner.critical_defence_ratio_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.weapon_stat_point = int.Parse(user_assaciner.weapon_stat_point);
                StaticClass_InGame.PVP_ASSASSIN_INFO.armor_stat_point = int.Parse(user_assaciner.armor_stat_point);


                //gamemode pvp setting
                MainGame.Inst.Game_Mode = GAME_MODE.PVP;
                // The mode must be set before the state change so the game state starts in PvP
                // mode with the statics above already filled.
                MainGame.Inst.ChangeState(CONSTANT.STATE_GAME);

                // The count is spent only after the opponent data and state change succeed; an
                // exception earlier in this handler leaves the count unchanged.
                PvPCountManager.Inst.ConsumCount();

                // Hides this menu with 0.3f passed to Show, without the RemovePopup call that the
                // close button makes.
                Show(false, 0.3f);
            }
        }
    }


}
