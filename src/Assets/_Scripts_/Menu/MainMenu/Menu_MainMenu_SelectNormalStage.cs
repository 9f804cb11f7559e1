/*
 * Drives the stage-select popup of the main menu: a scroll list of 100 stage nodes, three
 * difficulty buttons, six map buttons and five page jump buttons, all read from and written to
 * SavedData.Inst._game_stat. DoAwake clones the stage nodes once and keeps the UI panels disabled.
 * DoShow enables them after a delay and calls refreshUI, which recomputes lock, selection and star
 * state from saved progress. Button presses in DoOnButtonUp update the saved selection, save it,
 * and call refreshUI again. Scroll positions are applied through delayed callbacks, so they land
 * after the list has been laid out and refreshed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu_MainMenu_SelectNormalStage : Menu
{
    /// <summary>
    /// Every UIPanel under this menu, inactive ones included; kept disabled from DoAwake until the
    /// delayed callback in DoShow enables them.
    /// </summary>
    UIPanel[] _ui_panel_arr;

    UIScrollView _scrol_view;
    /// <summary>
    /// Template row that DoAwake clones 100 times and then deactivates.
    /// </summary>
    Transform _scroll_item_tm;

    StateMainMenu _state_main_menu;

    DifficultyBtn _btn_difficulty_normal;
    DifficultyBtn _btn_difficulty_hard;
    DifficultyBtn _btn_difficulty_hell;

    MapBtn _btn_map_1;
    MapBtn _btn_map_2;
    MapBtn _btn_map_3;
    MapBtn _btn_map_4;
    MapBtn _btn_map_5;
    MapBtn _btn_map_6;

    /// <summary>
    /// The "on" child of each page indicator; at most one is left active, and all are hidden when
    /// the list is dragged or a stage is pressed.
    /// </summary>
    GameObject _page_1;
    GameObject _page_2;
    GameObject _page_3;
    GameObject _page_4;
    GameObject _page_5;


    /// <summary>
    /// Panel enable delay for the first show only; the DoShow callback sets it to 0 so later shows
    /// schedule with no delay.
    /// </summary>
    float _delay_show_time = 0.3f;

    /// <summary>
    /// One node per stage in 1-based stage order; list index i holds stage i+1, so any index into
    /// it must be 0..99.
    /// </summary>
    List<StageNode> _list_stage_scroll_node = new List<StageNode>();

    int _difficulty_selected_index;

    List<MapBtn> _list_map_btn = new List<MapBtn>();
    /// <summary>
    /// Shared scratch value: SetStar, check_MapBtns_Lock and the shortcut handler all overwrite it.
    /// </summary>
    int _map_index;

    public Menu_MainMenu_SelectNormalStage() : base()
    {
    }

    /// <summary>
    /// A manual drag leaves the list off any fixed page, so every page indicator is cleared.
    /// </summary>
    void OnDragStart()
    {
        _page_1.SetActive(false);
        _page_2.SetActive(false);
        _page_3.SetActive(false);
        _page_4.SetActive(false);
        _page_5.SetActive(false);
    }

    /// <summary>
    /// Shows 0 to 3 lit stars on row t from the star record for the saved ui_map_selected and the
    /// 1-based stageidx; a null record or a star value outside 1..3 leaves all three off. It also
    /// overwrites _map_index with the map progress of the active difficulty as a side effect.
    /// </summary>
    void SetStar(Transform t, int stageidx)
    {
        GameObject star1on = t.Find("star1/star_on").gameObject;
        GameObject star2on = t.Find("star2/star_on").gameObject;
        GameObject star3on = t.Find("star3/star_on").gameObject;

        switch (StaticClass_InGame.DIFFICULTY_INDEX)
        {
            case 0: _map_index = SavedData.Inst._game_stat.current_map_index_n; break;
            case 1: _map_index = SavedData.Inst._game_stat.current_map_index_d; break;
            case 2: _map_index = SavedData.Inst._game_stat.current_map_index_h; break;
        }

        // Stars are read for the map currently selected in the UI, not for _map_index.
        StageStarSaveManager.StageStarInfo star = StageStarSaveManager.Inst.GetStageStar(SavedData.Inst._game_stat.ui_map_selected, stageidx);
        // All stars are cleared first so a row reused for another map does not keep stars from the
        // previous one.
        star1on.SetActive(false);
        star2on.SetActive(false);
        star3on.SetActive(false);

        if (star != null)
        {
            switch (star.star)
            {
                case 1:
                    star1on.SetActive(true);
                    break;
                case 2:
                    star1on.SetActive(true);
                    star2on.SetActive(true);
                    break;
                case 3:
                    star1on.SetActive(true);
                    star2on.SetActive(true);
                    star3on.SetActive(true);
                    break;
            }
        }
    }

    protected override void DoAwake()
    {
        // Passing true includes inactive children, so panels on hidden pages are collected too.
        _ui_panel_arr = _transform.GetComponentsInChildren<UIPanel>(true);

        _scrol_view = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "scroll_view").GetComponent<UIScrollView>();
        _scroll_item_tm = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "scroll_item").GetComponent<Transform>();

        // Any drag clears the page indicators.
        _scrol_view.onDragStarted = OnDragStart;

        _page_1 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "page1").Find("on").gameObject;
        _page_2 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "page2").Find("on").gameObject;
        _page_3 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "page3").Find("on").gameObject;
        _page_4 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "page4").Find("on").gameObject;
        _page_5 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(_transform, "page5").Find("on").gameObject;

        // Builds the 100 stage rows as siblings of the template, named scroll_item_1 to
        // scroll_item_100.
        for (int i = 0; i < 100; i++)
        {
            Transform child_tm = DevelopeCommon.DevCommon.InstantiateFromMemory(_scroll_item_tm, string.Format("scroll_item_{0}", (i + 1)), Vector3.zero, Quaternion.identity, _scroll_item_tm.parent);

            UILabel label_title = DevelopeCommon.DevCommon.GetChild(child_tm, "btn_normal_stage/lb_title").GetComponent<UILabel>();
            label_title.text = string.Format("STAGE {0}", (i + 1));

            UISprite sprite_stage = DevelopeCommon.DevCommon.GetChild(child_tm, "btn_normal_stage").GetComponent<UISprite>();
            UISprite sprite_lock = DevelopeCommon.DevCommon.GetChild(child_tm, "sp_lock").GetComponent<UISprite>();

            // Stages 30, 60 and 90 get the semiboss icon and stage 100 the boss icon, both at
            // 125x125; every other stage uses the normal button at 104x106, with the lock sprite
            // matched to the same size.
            if (i + 1 == 30 || i + 1 == 60 || i + 1 == 90)
            {
                sprite_stage.spriteName = "Stage_Icon_01_semiboss";
                sprite_lock.spriteName = "Stage_Icon_01_semiboss";

                sprite_stage.SetRect(0, 0, 125, 125);
                sprite_stage.transform.localPosition = new Vector3(0, 0, 0);

                sprite_lock.SetRect(0, 0, 125, 125);
                sprite_lock.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (i + 1 == 100)
            {
                sprite_stage.spriteName = "Stage_Icon_01_boss";
                sprite_lock.spriteName = "Stage_Icon_01_boss";

                sprite_stage.SetRect(0, 0, 125, 125);
                sprite_stage.transform.localPosition = new Vector3(0, 0, 0);

                sprite_lock.SetRect(0, 0, 125, 125);
                sprite_lock.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                sprite_stage.spriteName = "btn_stage";
                sprite_lock.spriteName = "difficult_4";

                sprite_stage.SetRect(0, 0, 104, 106);
                sprite_stage.transform.localPosition = new Vector3(0, 0, 0);

                sprite_lock.SetRect(0, 0, 104, 106);
                sprite_lock.transform.localPosition = new Vector3(0, 0, 0);
            }


            UIButton btn_stage = DevelopeCommon.DevCommon.GetChild(child_tm, "btn_normal_stage").GetComponent<UIButton>();
            // The 1-based stage number is appended to the button name; DoOnButtonUp parses that
            // number back out to know which stage was pressed.
            btn_stage.name = string.Format("{0}_{1}", btn_stage.name, (i + 1));

            SetStar(child_tm, i + 1);

            StageNode node = new StageNode();
            node.Set(child_tm);

            _list_stage_scroll_node.Add(node);
        }

        // The template is hidden after cloning so only the 100 generated rows remain visible.
        _scroll_item_tm.gameObject.SetActive(false);

        _btn_difficulty_normal = new DifficultyBtn(_transform, 0);
        _btn_difficulty_hard = new DifficultyBtn(_transform, 1);
        _btn_difficulty_hell = new DifficultyBtn(_transform, 2);

        // Each map button is added to _list_map_btn in order, so list index i is map i, matching
        // ui_map_selected.
        _btn_map_1 = new MapBtn(_transform, 0);
        _list_map_btn.Add(_btn_map_1);

        _btn_map_2 = new MapBtn(_transform, 1);
        _list_map_btn.Add(_btn_map_2);

        _btn_map_3 = new MapBtn(_transform, 2);
        _list_map_btn.Add(_btn_map_3);

        _btn_map_4 = new MapBtn(_transform, 3);
        _list_map_btn.Add(_btn_map_4);

        _btn_map_5 = new MapBtn(_transform, 4);
        _list_map_btn.Add(_btn_map_5);

        _btn_map_6 = new MapBtn(_transform, 5);
        _list_map_btn.Add(_btn_map_6);

        _difficulty_selected_index = SavedData.Inst._game_stat.ui_difficulty_selected;
        _map_index = SavedData.Inst._game_stat.ui_map_selected;

        for (int i = 0; i < _ui_panel_arr.Length; i++)
        {
            _ui_panel_arr[i].enabled = false;
        }

        // The base menu's show tween is driven manually here; DoShow calls ManualEnable once the
        // panels are enabled.
        _is_menu_tween_manual_control = true;

        int current_stage_index = 0;

        // The in-game difficulty is synced from the saved UI selection before the initial focus
        // stage is chosen.
        StaticClass_InGame.DIFFICULTY_INDEX = SavedData.Inst._game_stat.ui_difficulty_selected;

        switch (StaticClass_InGame.DIFFICULTY_INDEX)
        {
            case 0:current_stage_index = SavedData.Inst._game_stat.current_stage_index_n;break;
            case 1:current_stage_index = SavedData.Inst._game_stat.current_stage_index_d;break;
            case 2:current_stage_index = SavedData.Inst._game_stat.current_stage_index_h; break;

        }

        // Initial highlight: halo and target on the furthest stage for the difficulty. This must
        // be 0..99 or the index is out of range; check_StageNode_Lock clears and reapplies these
        // marks on every refresh.
        StageNode node_last = _list_stage_scroll_node[current_stage_index];
        node_last._sp_halo.enabled = true;
        _list_stage_scroll_node[current_stage_index]._sp_target.enabled = true;

        // Scroll is applied after 0.2s, once the newly cloned rows are laid out. The drag amount
        // is roughly stage/100: index 40 gives 0.4, index 95 gives (95+1)/100 = 0.96, and 99 snaps
        // to the end at 1.0.
        DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.2f, new DevelopeCommon.DelayParam(), (DevelopeCommon.DelayParam param) =>
        {
            if (current_stage_index == 99)
                _scrol_view.SetDragAmount(1f, 0f, false);
            else if (current_stage_index > 88)
                _scrol_view.SetDragAmount((current_stage_index + 1) / 100f, 0f, false);
            else
                _scrol_view.SetDragAmount(current_stage_index / 100f, 0f, false);
        }
        );
    }

    protected override void DoStart()
    {
    }



    /// <summary>
    /// Each time the object is enabled, the UI map selection is reset to the map progress of the
    /// highest reached difficulty (current_difficulty_index), and the in-game map index follows it.
    /// </summary>
    private void OnEnable()
    {
        switch (SavedData.Inst._game_stat.current_difficulty_index)
        {
            case 0:
                SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_n;
                break;
            case 1:
                SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_d;
                break;
            case 2:
                SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_h;
                break;
        }

        StaticClass_InGame.MAP_INDEX = SavedData.Inst._game_stat.ui_map_selected;
    }

    /// <summary>
    /// Panels are enabled and ManualEnable called in a delayed callback, while the UI state is
    /// refreshed immediately, so the list is already correct when it becomes visible.
    /// </summary>
    protected override void DoShow()
    {
        DevelopeCommon.DelayFunCallScale.Inst.CallBack(_delay_show_time, new DevelopeCommon.DelayParam(), (DevelopeCommon.DelayParam p) =>
        {
            for (int i = 0; i < _ui_panel_arr.Length; i++)
            {
                _ui_panel_arr[i].enabled = true;
            }
            ManualEnable();
            _delay_show_time = 0f;
        }
        );


        _difficulty_selected_index = SavedData.Inst._game_stat.ui_difficulty_selected;

        refreshUI();
    }

    /// <summary>
    /// Lock passes run before selection passes, and stars are applied last over the finished node
    /// states.
    /// </summary>
    void refreshUI()
    {
        check_DifficultyBtns_Lock();
        check_MapBtns_Lock();
        check_StageNode_Lock();

        check_DifficultyBtn_Select();
        check_MapBtns_Select();

        check_Stage_Star();
    }

    void check_MapBtns_Select()
    {
        // Map buttons are highlighted from the saved UI selection, so a value outside 0..5 leaves
        // every button unselected.
        int selected_index = SavedData.Inst._game_stat.ui_map_selected;

        for (int i = 0; i < _list_map_btn.Count; i++)
        {
            MapBtn map_btn = _list_map_btn[i];
            if (i == selected_index)
            {
                map_btn.Select(true);
            }
            else
            {
                map_btn.Select(false);
            }
        }
    }

    /// <summary>
    /// Unlocks map buttons up to and including the map progress of the active in-game difficulty.
    /// For example, a progress of 2 unlocks maps 0, 1 and 2 and locks 3 to 5.
    /// </summary>
    void check_MapBtns_Lock()
    {
        int current_difficulty_index = SavedData.Inst._game_stat.current_difficulty_index;

        switch (StaticClass_InGame.DIFFICULTY_INDEX)
        {
            case 0:
                _map_index = SavedData.Inst._game_stat.current_map_index_n;

                break;
            case 1:
                _map_index = SavedData.Inst._game_stat.current_map_index_d;

                break;
            case 2:
                _map_index = SavedData.Inst._game_stat.current_map_index_h;

                break;
        }

        for (int i = 0; i < _list_map_btn.Count; i++)
        {
            MapBtn map_btn = _list_map_btn[i];

            if (i <= _map_index)
                map_btn.UnLock(false);
            else
                map_btn.Lock(false);

        }
    }



    /// <summary>
    /// Refreshes the stars on every stage row for the currently selected map.
    /// </summary>
    void check_Stage_Star()
    {
        int current_map_index = HelperClass.GetCurrentStageToConvertedToalStageIndex();

        for (int i = 0; i < _list_stage_scroll_node.Count; i++)
        {
            StageNode node = _list_stage_scroll_node[i];

            SetStar(node.Get(), i + 1);
        }
    }


    /// <summary>
    /// Sets lock, title, halo and target state on every stage node, then scrolls to a focus stage.
    /// A lower difficulty than the highest reached, or an earlier map than the reached one, shows
    /// all 100 stages unlocked and focuses stage index 99 without a target marker. Otherwise the
    /// saved furthest stage for that map bounds the unlocked range and gets both halo and target.
    /// </summary>
    void check_StageNode_Lock()
    {
        int current_map_index = HelperClass.GetCurrentStageToConvertedToalStageIndex();

        int current_stage_index = 0;

        bool is_focus_flag = false;

        for (int all_stage_index = 0; all_stage_index < _list_stage_scroll_node.Count; all_stage_index++)
        {
            StageNode node = _list_stage_scroll_node[all_stage_index];

            // Halo and target are cleared on every node here; only the final focus node gets them
            // back after the loop.
            node._sp_halo.enabled = false;
            node._sp_target.enabled = false;


            int current_difficulty_index = SavedData.Inst._game_stat.current_difficulty_index;

            // Difficulty below the highest one reached is fully cleared, so no stage is locked.
            if (SavedData.Inst._game_stat.ui_difficulty_selected < current_difficulty_index)
            {
                node._sp_lock.enabled = false;
                node._sp_lock2.enabled = false;
                node._sp_black.enabled = false;
                node._go_title.SetActive(true);

                current_stage_index = 99;
            }
            else
            {
                int current_map_index_for_stage_select = 0;
                // Map progress is taken for the difficulty selected in the UI, not the highest one
                // reached.
                switch (SavedData.Inst._game_stat.ui_difficulty_selected)
                {
                    case 0:
                        current_map_index_for_stage_select = SavedData.Inst._game_stat.current_map_index_n; break;
                    case 1:
                        current_map_index_for_stage_select = SavedData.Inst._game_stat.current_map_index_d; break;
                    case 2:
                        current_map_index_for_stage_select = SavedData.Inst._game_stat.current_map_index_h; break;

                }

                if (SavedData.Inst._game_stat.ui_map_selected < current_map_index_for_stage_select)
                {
                    node._sp_lock.enabled = false;
                    node._sp_lock2.enabled = false;
                    node._sp_black.enabled = false;
                    node._go_title.SetActive(true);

                    current_stage_index = 99;
                }
                else
                {
                    // The selected map is the one in progress, so the list focuses on the reached
                    // stage with a target marker.
                    is_focus_flag = true;

                    // The furthest stage is looked up by the reached difficulty and the selected
                    // difficulty's map progress. A map value outside 0..5 leaves the previous
                    // value in place.
                    switch(current_difficulty_index)
                    {
                        case 0:
                            switch (current_map_index_for_stage_select)
                            {
                                case 0:
                                    current_stage_index = SavedData.Inst._game_stat.n_m1_stage;
                                    break;
                                case 1:
                                    current_stage_index = SavedData.Inst._game_stat.n_m2_stage;
                                    break;
                                case 2:
                                    current_stage_index = SavedData.Inst._game_stat.n_m3_stage;
                                    break;
                                case 3:
                                    current_stage_index = SavedData.Inst._game_stat.n_m4_stage;
                                    break;
                                case 4:
                                    current_stage_index = SavedData.Inst._game_stat.n_m5_stage;
                                    break;
                                case 5:
                                    current_stage_index = SavedData.Inst._game_stat.n_m6_stage;
                                    break;
                            }
                            break;
                        case 1:
                            switch (current_map_index_for_stage_select)
                            {
                                case 0:
                                    current_stage_index = SavedData.Inst._game_stat.d_m1_stage;
                                    break;
                                case 1:
                                    current_stage_index = SavedData.Inst._game_stat.d_m2_stage;
                                    break;
                                case 2:
                                    current_stage_index = SavedData.Inst._game_stat.d_m3_stage;
                                    break;
                                case 3:
                                    current_stage_index = SavedData.Inst._game_stat.d_m4_stage;
                                    break;
                                case 4:
                                    current_stage_index = SavedData.Inst._game_stat.d_m5_stage;
                                    break;
                                case 5:
                                    current_stage_index = SavedData.Inst._game_stat.d_m6_stage;
                                    break;
                            }
                            break;
                        case 2:
                            switch (current_map_index_for_stage_select)
                            {
                                case 0:
                                    current_stage_index = SavedData.Inst._game_stat.h_m1_stage;
                                    break;
                                case 1:
                                    current_stage_index = SavedData.Inst._game_stat.h_m2_stage;
                                    break;
                                case 2:
                                    current_stage_index = SavedData.Inst._game_stat.h_m3_stage;
                                    break;
                                case 3:
                                    current_stage_index = SavedData.Inst._game_stat.h_m4_stage;
                                    break;
                                case 4:
                                    current_stage_index = SavedData.Inst._game_stat.h_m5_stage;
                                    break;
                                case 5:
                                    current_stage_index = SavedData.Inst._game_stat.h_m6_stage;
                                    break;
                            }
                            break;

                    }

                    

                    // Example: a saved stage value of 40 unlocks nodes 0..40 with titles shown,
                    // and locks 41..99 with titles hidden.
                    if (all_stage_index <= current_stage_index)
                    {
                        node._sp_lock.enabled = false;
                        node._sp_lock2.enabled = false;
                        node._sp_black.enabled = false;
                        node._go_title.SetActive(true);
                    }

                    else
                    {
                        node._sp_lock.enabled = true;
                        node._sp_lock2.enabled = true;
                        node._sp_black.enabled = false;
                        node._go_title.SetActive(false);
                    }
                }
            }
        }

        // The value from the last loop pass decides the focus node; it must be 0..99 to index the
        // list.
        int type_index = current_stage_index;

        StageNode node_last = _list_stage_scroll_node[type_index];
        node_last._sp_halo.enabled = true;

        if (is_focus_flag)
        {
            StageNode node = _list_stage_scroll_node[type_index];
            node._sp_target.enabled = true;
        }
        else
        {
            _list_stage_scroll_node[type_index]._sp_target.enabled = false;
        }

        // Same delayed scroll mapping as in DoAwake: 40 gives 0.4, 95 gives 0.96, 99 gives 1.0.
        DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.2f, new DevelopeCommon.DelayParam(), (DevelopeCommon.DelayParam param) =>
        {
            if (type_index == 99)
                _scrol_view.SetDragAmount(1f, 0f, false);
            else if (type_index > 88)
                _scrol_view.SetDragAmount((type_index + 1) / 100f, 0f, false);
            else
                _scrol_view.SetDragAmount(type_index / 100f, 0f, false);
        }
        );
    }

    /// <summary>
    /// Unlocks difficulty buttons up to the highest reached: a value of 1 unlocks normal and hard
    /// and locks hell. Values outside 0..2 leave every button as it was.
    /// </summary>
    void check_DifficultyBtns_Lock()
    {
        int current_index = SavedData.Inst._game_stat.current_difficulty_index;

        if (current_index == 0)
        {
            _btn_difficulty_normal.UnLock();
            _btn_difficulty_hard.Lock();
            _btn_difficulty_hell.Lock();
        }
        else if (current_index == 1)
        {
            _btn_difficulty_normal.UnLock();
            _btn_difficulty_hard.UnLock();
            _btn_difficulty_hell.Lock();
        }
        else if (current_index == 2)
        {
            _btn_difficulty_normal.UnLock();
            _btn_difficulty_hard.UnLock();
            _btn_difficulty_hell.UnLock();
        }
    }

    /// <summary>
    /// Highlights the difficulty saved as the UI selection; values outside 0..2 change nothing.
    /// </summary>
    void check_DifficultyBtn_Select()
    {
        int current_index = SavedData.Inst._game_stat.ui_difficulty_selected;

        if (current_index == 0)
        {
            _btn_difficulty_normal.Select(true);
            _btn_difficulty_hard.Select(false);
            _btn_difficulty_hell.Select(false);
        }
        else if (current_index == 1)
        {
            _btn_difficulty_normal.Select(false);
            _btn_difficulty_hard.Select(true);
            _btn_difficulty_hell.Select(false);
        }
        else if (current_index == 2)
        {
            _btn_difficulty_normal.Select(false);
            _btn_difficulty_hard.Select(false);
            _btn_difficulty_hell.Select(true);
        }
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoLinkStateToMenu()
    {
        // The cast yields null if the parent state is not a StateMainMenu; stage selection and
        // closing both call into it.
        _state_main_menu = _parent_state as StateMainMenu;
    }





    /// <summary>
    /// Dispatches by the pressed object's name. Stage buttons, the close button, the difficulty and
    /// page buttons, and the map shortcuts are matched in three separate chains, so a name is
    /// tested against each chain.
    /// </summary>
    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Contains("btn_normal_stage"))
        {
            // The number appended in DoAwake is 1-based, so digit 1 is list index 0.
            int digit = DevelopeCommon.DevCommon.ParseDigit(go.name);
            int stage_index = digit - 1;

            StaticClass_InGame.STAGE_INDEX_IN_MAP = stage_index;

            StaticClass_InGame.STAGE_INDEX_PLAY = digit;

            // A locked node shows a localized toast instead of starting the stage; the static
            // stage indices are set either way.
            if (_list_stage_scroll_node[stage_index]._sp_lock.enabled)
            {
                ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_stage_lock), true);
            }
            else
            {
                _state_main_menu.SelectStage(digit);
            }

            _page_1.SetActive(false);
            _page_2.SetActive(false);
            _page_3.SetActive(false);
            _page_4.SetActive(false);
            _page_5.SetActive(false);
        }
        else if (go.name.Equals("btn_close_normal_stage"))
        {
            // The popup is removed from the game's stack before the parent state closes the menu.
            MainGame.Inst.RemovePopup();
            _state_main_menu.CloseMenuNormalState();
        }

        if (go.name.Equals("btn_difficulty_normal"))
        {
            StaticClass_InGame.DIFFICULTY_INDEX = 0;
            _difficulty_selected_index = 0;
            // Each difficulty button stores the choice in three places (the static in-game index,
            // this field and the saved UI selection). It also moves the map selection to that
            // difficulty's map progress, then saves and refreshes.
            SavedData.Inst._game_stat.ui_difficulty_selected = _difficulty_selected_index;

            SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_n;

            // AddVersionUp is called before every SaveAll in this menu.
            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            _btn_difficulty_normal.Select(true);
            _btn_difficulty_hard.Select(false);
            _btn_difficulty_hell.Select(false);

            refreshUI();
        }
        else if (go.name.Equals("btn_difficulty_hard"))
        {
            StaticClass_InGame.DIFFICULTY_INDEX = 1;
            _difficulty_selected_index = 1;
            SavedData.Inst._game_stat.ui_difficulty_selected = _difficulty_selected_index;

            SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_d;

            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            _btn_difficulty_normal.Select(false);
            _btn_difficulty_hard.Select(true);
            _btn_difficulty_hell.Select(false);

            refreshUI();
        }
        else if (go.name.Equals("btn_difficulty_hell"))
        {
            StaticClass_InGame.DIFFICULTY_INDEX = 2;
            _difficulty_selected_index = 2;
            SavedData.Inst._game_stat.ui_difficulty_selected = _difficulty_selected_index;

            SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_h;

            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            _btn_difficulty_normal.Select(false);
            _btn_difficulty_hard.Select(false);
            _btn_difficulty_hell.Select(true);

            refreshUI();
        }
        else if (go.name.Contains("page"))
        {
            _page_1.SetActive(false);
            _page_2.SetActive(false);
            _page_3.SetActive(false);
            _page_4.SetActive(false);
            _page_5.SetActive(false);

            // Page 1 to 5 maps to a drag amount of 0, 0.25, 0.5, 0.75 or 1.0; any other digit
            // leaves value at 0 with no page lit.
            float value = 0f;
            int digit = DevelopeCommon.DevCommon.ParseDigit(go.name);

            switch (digit)
            {
                case 1:
                    value = 0f;
                    _page_1.SetActive(true);
                    break;
                case 2:
                    value = 25f;
                    _page_2.SetActive(true);
                    break;
                case 3:
                    value = 50f;
                    _page_3.SetActive(true);
                    break;
                case 4:
                    value = 75f;
                    _page_4.SetActive(true);
                    break;
                case 5:
                    value = 100f;
                    _page_5.SetActive(true);
                    break;
            }

            // Delayed by 0.2s like the other scroll changes; the lambda captures the value chosen
            // above.
            DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.2f, new DevelopeCommon.DelayParam(), (DevelopeCommon.DelayParam param) =>
            {
                _scrol_view.SetDragAmount(value / 100f, 0f, false);
            }
            );
        }

        // Map shortcut buttons: digit 1..6 becomes map index 0..5. It is stored as the in-game and
        // UI map, saved, highlighted, and the whole UI is refreshed before the effect plays on the
        // pressed button.
        if (go.name.Contains("btn_short_cut_"))
        {
            int digit = DevelopeCommon.DevCommon.ParseDigit(go.name);
            _map_index = digit - 1;
            StaticClass_InGame.MAP_INDEX = _map_index;

            SavedData.Inst._game_stat.ui_map_selected = _map_index;

            SavedData.Inst.AddVersionUp();
            SavedData.Inst.SaveAll();

            switch (digit)
            {
                case 1:
                    selectMapBtn(_btn_map_1);
                    break;
                case 2:
                    selectMapBtn(_btn_map_2);
                    break;
                case 3:
                    selectMapBtn(_btn_map_3);
                    break;
                case 4:
                    selectMapBtn(_btn_map_4);
                    break;
                case 5:
                    selectMapBtn(_btn_map_5);
                    break;
                case 6:
                    selectMapBtn(_btn_map_6);
                    break;
            }

            refreshUI();

            HelperClass.PlayUIFx(go, "fx_situation_dark_dot");
        }
    }

    /// <summary>
    /// Clears the selection on all six map buttons, then selects only the given one.
    /// </summary>
    void selectMapBtn(MapBtn selected_map_btn)
    {
        for (int i = 0; i < _list_map_btn.Count; i++)
        {
            _list_map_btn[i].Select(false);
        }

        selected_map_btn.Select(true);
    }
}
