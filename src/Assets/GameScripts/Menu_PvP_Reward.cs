/*
 * Popup that lists PvP rank rewards as scrolling rows. DoAwake caches the scroll view and grid,
 * and hides the "item_root" template so that only its clones are visible. Each DoShow rebuilds
 * every row from Menu_MainMenu_PvP._list_pvp_reward. The close button removes the popup and hides
 * the menu with a 0.3 argument.
 */
using System.Collections.Generic;
using System;
using DevelopeCommon;
using UnityEngine;


public class Menu_PvP_Reward : Menu
{
    private StateMainMenu _state_main_menu;

    private UIScrollView _scroll_view;
    private UIGrid _grid;
    private Transform _scroll_companion_item;
    /// <summary>
    /// Holds the row wrappers from the last refresh so that they can be deleted before new rows are
    /// built.
    /// </summary>
    private List<RankReward_Item> _list_rankreward_item = new List<RankReward_Item>();


    public Menu_PvP_Reward()
    {

    }

    protected override void DoAwake()
    {
        _scroll_view = DevCommon.FindHierachyTmByNameEquals(_transform, "scroll_view").GetComponent<UIScrollView>();
        _grid = DevCommon.FindHierachyTmByNameEquals(_transform, "grid").GetComponent<UIGrid>();

        _scroll_companion_item = DevCommon.FindHierachyTmByNameEquals(_scroll_view.transform, "item_root");
        _scroll_companion_item.gameObject.SetActive(false);

    }

    protected override void DoStart()
    {

    }

    protected override void DoShow()
    {

		refreshUI ();

    }

	void refreshUI() {

		// The old rows are deleted before the list is cleared, so repeated shows don't stack
		// duplicate rows.
		for( int i=0; i<_list_rankreward_item.Count; i++ ) {

			_list_rankreward_item [i].Delete ();

		}
		_list_rankreward_item.Clear ();

		for( int i=0; i< Menu_MainMenu_PvP._list_pvp_reward.Count; i++ ) {

			// Each clone is parented next to the template and named scroll_item0, scroll_item1 and
			// so on. The scale is then forced to one.
			Transform trans = DevCommon.InstantiateFromMemory (_scroll_companion_item, string.Format ("scroll_item{0}", i), 
				Vector3.zero, Quaternion.identity, _scroll_companion_item.parent);
			trans.localScale = Vector3.one;

			RankReward_Item item = new RankReward_Item (trans, this);

			// The rank is 1-based: entry 0 is bound as rank 1.
			item.SetData (i + 1, Menu_MainMenu_PvP._list_pvp_reward [i]);

			_list_rankreward_item.Add (item);
		}

		// Layout is deferred. The grid is repositioned after 0.01 s, and the scroll position is
		// reset to the top-left 0.04 s after that.
		DelayFunCallScale.Inst.CallBack(0.01f, new DelayParam(), param =>
		{
			_grid.Reposition();
		});

		DelayFunCallScale.Inst.CallBack(0.05f, new DelayParam(), param =>
		{
			_scroll_view.SetDragAmount(0f, 0f, false);
		});

	}

    protected override void DoUpdate()
    {

    }

    protected override void DoLinkStateToMenu()
    {
        _state_main_menu = _parent_state as StateMainMenu;
    }

    protected override void DoOnButtonUp(GameObject go)
    {


        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false, 0.3f);
        }
    }
}
