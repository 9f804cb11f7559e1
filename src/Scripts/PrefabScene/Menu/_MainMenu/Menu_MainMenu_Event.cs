/*
 * Drives the weekly event popup: it highlights today's entry among seven day sprites and shows
 * that day's event text. DoAwake finds the widgets, selects the only tab, dims all seven days and
 * undims the one matching the current weekday. DoShow rebuilds five scroll entries by cloning a
 * template, then lays out the grid and resets the scroll position through delayed callbacks.
 * Clicking a day button only swaps the description text.
 */
using System;
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

public class Menu_MainMenu_Event : Menu
{
    private UIScrollView _scroll_view;
    private UIGrid _grid;
    private Transform _scroll_companion_item;
    private UILabel _event_desc;
    /// <summary>
    /// One dark overlay per day, numbered 1 for Monday through 7 for Sunday.
    /// </summary>
    private UISprite _sp_1_day_dark;
    private UISprite _sp_2_day_dark;
    private UISprite _sp_3_day_dark;
    private UISprite _sp_4_day_dark;
    private UISprite _sp_5_day_dark;
    private UISprite _sp_6_day_dark;
    private UISprite _sp_7_day_dark;
    /// <summary>
    /// Clones made by the last DoShow, destroyed at the start of the next one.
    /// </summary>
    private List<GameObject> _scroll_list_item = new List<GameObject>();
    /// <summary>
    /// Holds one tab; ShowTab still loops so more tabs can be selected the same way.
    /// </summary>
    private List<Menu_Event_Tab> _list_menu_event_tab = new List<Menu_Event_Tab>();

    protected override void DoAwake()
    {
        _scroll_view = DevCommon.FindHierachyTmByNameEquals(_transform, "scroll_view").GetComponent<UIScrollView>();
        var scroll_item_root = DevCommon.FindHierachyTmByNameEquals(_scroll_view.transform, "item_root");

        _grid = DevCommon.FindHierachyTmByNameEquals(_transform, "grid").GetComponent<UIGrid>();
        _scroll_companion_item = DevCommon.FindHierachyTmByNameEquals(_scroll_view.transform, "item_root");
        _event_desc = DevCommon.FindHierachyTmByNameEquals(_transform, "event_desc").GetComponent<UILabel>();
        _sp_1_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_1_day_dark").GetComponent<UISprite>();
        _sp_2_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_2_day_dark").GetComponent<UISprite>();
        _sp_3_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_3_day_dark").GetComponent<UISprite>();
        _sp_4_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_4_day_dark").GetComponent<UISprite>();
        _sp_5_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_5_day_dark").GetComponent<UISprite>();
        _sp_6_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_6_day_dark").GetComponent<UISprite>();
        _sp_7_day_dark = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_7_day_dark").GetComponent<UISprite>();
        // Tab clicks go to OnTabclick, which selects the clicked tab through ShowTab.
        _list_menu_event_tab.Add(new Menu_Event_Tab(
            DevCommon.FindHierachyTmByNameEquals(_transform, "btn_day_event"),
            DevCommon.FindHierachyTmByNameEquals(_transform, "tab_day_event"),
            OnTabclick));
        ShowTab(_list_menu_event_tab[0].GetGameObject());
        // All days start dimmed so that only today's overlay is hidden after the switch.
        _sp_1_day_dark.gameObject.SetActive(true);
        _sp_2_day_dark.gameObject.SetActive(true);
        _sp_3_day_dark.gameObject.SetActive(true);
        _sp_4_day_dark.gameObject.SetActive(true);
        _sp_5_day_dark.gameObject.SetActive(true);
        _sp_6_day_dark.gameObject.SetActive(true);
        _sp_7_day_dark.gameObject.SetActive(true);

        // The weekday is read once on awake, so the highlight does not change on later shows; for
        // example Sunday undims overlay 7 and shows the daily07 text.
        switch (DateTime.Now.DayOfWeek)
        {
            case DayOfWeek.Monday:
                _sp_1_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily01_desc);
                break;

            case DayOfWeek.Tuesday:
                _sp_2_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily02_desc);
                break;

            case DayOfWeek.Wednesday:
                _sp_3_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily03_desc);
                break;

            case DayOfWeek.Thursday:
                _sp_4_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily04_desc);
                break;

            case DayOfWeek.Friday:
                _sp_5_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily05_desc);
                break;

            case DayOfWeek.Saturday:
                _sp_6_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily06_desc);
                break;

            case DayOfWeek.Sunday:
                _sp_7_day_dark.gameObject.SetActive(false);
                _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily07_desc);
                break;
        }
    }

    private void Delayed_SetDragAmount(DelayParam obj)
    {
    }

    protected override void DoShow()
    {
        // Removing the previous clones keeps repeated shows from piling up entries.
        for (var i = 0; i < _scroll_list_item.Count; ++i)
        {
            Destroy(_scroll_list_item[i]);
        }

        _scroll_list_item.Clear();

        // Creates five entries named scroll_item0 to scroll_item4 under the template's parent,
        // next to the template.
        for (var i = 0; i < 5; ++i)
        {
            Transform item = DevCommon.InstantiateFromMemory(_scroll_companion_item,
                String.Format("scroll_item{0}", i), Vector3.zero, Quaternion.identity, _scroll_companion_item.parent);
            // Scale is set to one so each clone keeps its normal size under the parent.
            item.localScale = Vector3.one;
            _scroll_list_item.Add(item.gameObject);
        }

        // The template is hidden so that only the clones appear in the list.
        _scroll_companion_item.gameObject.SetActive(false);

        // The grid is laid out after 0.01 seconds and the scroll view is moved back to its start
        // at 0.1 seconds, so the reset happens after the new entries are placed.
        DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), param => { _grid.Reposition(); });
        DelayFunCallScale.Inst.CallBack(0.1f, new DelayParam(),
            param => { _scroll_view.SetDragAmount(0f, 0f, false); });
    }

    protected override void DoStart()
    {
    }

    protected override void DoUpdate()
    {
    }

    private void OnTabclick(GameObject obj)
    {
        ShowTab(obj);
    }

    /// <summary>
    /// Compares by GameObject identity: the matching tab is selected and all others are deselected,
    /// and if nothing matches, every tab ends up deselected.
    /// </summary>
    private void ShowTab(GameObject obj)
    {
        for (var i = 0; i < _list_menu_event_tab.Count; i++)
        {
            if (_list_menu_event_tab[i].GetGameObject() == obj)
            {
                _list_menu_event_tab[i].Select(true);
            }
            else
            {
                _list_menu_event_tab[i].Select(false);
            }
        }
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        // Closing removes the popup from MainGame and hides it over 0.3 seconds.
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
            
        else if(go.name.Equals("btn_1_day"))
        {
            // Day buttons change only the text; the dark overlays still mark the day found on
            // awake.
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily01_desc);
        }
        else if (go.name.Equals("btn_2_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily02_desc);
        }
        else if (go.name.Equals("btn_3_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily03_desc);
        }
        else if (go.name.Equals("btn_4_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily04_desc);
        }
        else if (go.name.Equals("btn_5_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily05_desc);
        }
        else if (go.name.Equals("btn_6_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily06_desc);
        }
        else if (go.name.Equals("btn_7_day"))
        {
            _event_desc.text = HelperClass.GetText(ENUM_TEXT.id_text_daily07_desc);
        }
    }
}
