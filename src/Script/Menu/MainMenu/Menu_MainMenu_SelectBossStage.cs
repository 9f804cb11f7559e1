/*
 * Shows six boss-stage buttons, unlocking them by the local day of the week and labelling each
 * with the selected hero's clear count every time the menu is shown. Presses on a boss button hand
 * its object name and on-screen title to the parent main-menu state to open the start popup; the
 * close button removes the popup and tells that state to close the boss menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopeCommon;

public class Menu_MainMenu_SelectBossStage : Menu
{
	private StateMainMenu _state_main_menu;

	private BossBtn _btn_boss_1;
	private BossBtn _btn_boss_2;
	private BossBtn _btn_boss_3;
	private BossBtn _btn_boss_4;
	private BossBtn _btn_boss_5;
	private BossBtn _btn_boss_6;

	private List<BossBtn> _list_map_btn = new List<BossBtn>();

	protected override void DoAwake()
	{
		// Numbers 1 to 6 passed here match the per-day switch and the clear-count fields read in
		// refreshUI.
		_btn_boss_1 = new BossBtn(_transform, 1);
		_list_map_btn.Add(_btn_boss_1);

		_btn_boss_2 = new BossBtn(_transform, 2);
		_list_map_btn.Add(_btn_boss_2);

		_btn_boss_3 = new BossBtn(_transform, 3);
		_list_map_btn.Add(_btn_boss_3);

		_btn_boss_4 = new BossBtn(_transform, 4);
		_list_map_btn.Add(_btn_boss_4);

		_btn_boss_5 = new BossBtn(_transform, 5);
		_list_map_btn.Add(_btn_boss_5);

		_btn_boss_6 = new BossBtn(_transform, 6);
		_list_map_btn.Add(_btn_boss_6);
	}

	protected override void DoStart()
	{
	}

	protected override void DoShow()
	{
		refreshUI();
	}

	void refreshUI()
	{
		// Uses the device's local clock, and only when the menu is shown, so a menu left open past
		// midnight keeps the previous day's locks until shown again.
		var date = System.DateTime.Now;
		var day_of_week = date.DayOfWeek;

		// Mondays and Thursdays open bosses 1 and 2, Tuesdays and Fridays 3 and 4, Wednesdays and
		// Saturdays 5 and 6; each weekday case sets all six buttons so no state carries over from
		// an earlier showing.
		switch (day_of_week)
		{
			case DayOfWeek.Monday:
				_btn_boss_1.UnLock();
				_btn_boss_2.UnLock();

				_btn_boss_3.Lock();
				_btn_boss_4.Lock();
				_btn_boss_5.Lock();
				_btn_boss_6.Lock();
				break;

			case DayOfWeek.Tuesday:
				_btn_boss_1.Lock();
				_btn_boss_2.Lock();

				_btn_boss_3.UnLock();
				_btn_boss_4.UnLock();

				_btn_boss_5.Lock();
				_btn_boss_6.Lock();
				break;

			case DayOfWeek.Wednesday:

				_btn_boss_1.Lock();
				_btn_boss_2.Lock();
				_btn_boss_3.Lock();
				_btn_boss_4.Lock();

				_btn_boss_5.UnLock();
				_btn_boss_6.UnLock();
				break;

			case DayOfWeek.Thursday:
				_btn_boss_1.UnLock();
				_btn_boss_2.UnLock();

				_btn_boss_3.Lock();
				_btn_boss_4.Lock();
				_btn_boss_5.Lock();
				_btn_boss_6.Lock();
				break;


			case DayOfWeek.Friday:
				_btn_boss_1.Lock();
				_btn_boss_2.Lock();
				_btn_boss_3.UnLock();
				_btn_boss_4.UnLock();
				_btn_boss_5.Lock();
				_btn_boss_6.Lock();
				break;

			case DayOfWeek.Saturday:
				_btn_boss_1.Lock();
				_btn_boss_2.Lock();
				_btn_boss_3.Lock();
				_btn_boss_4.Lock();

				_btn_boss_5.UnLock();
				_btn_boss_6.UnLock();
				break;


			// Sunday is the one day on which every boss is open.
			case DayOfWeek.Sunday:
				_btn_boss_1.UnLock();
				_btn_boss_2.UnLock();
				_btn_boss_3.UnLock();
				_btn_boss_4.UnLock();
				_btn_boss_5.UnLock();
				_btn_boss_6.UnLock();
				break;
		}

		

		// Clear counts come from whichever hero is currently selected, so they change when the
		// player switches hero.
		HeroStat user_stat = SavedData.Inst.GetCurSelectedHeroStat();

		_btn_boss_1.SetBossStageClearCount(user_stat.stage_boss_1_clear_count);
		_btn_boss_2.SetBossStageClearCount(user_stat.stage_boss_2_clear_count);
		_btn_boss_3.SetBossStageClearCount(user_stat.stage_boss_3_clear_count);
		_btn_boss_4.SetBossStageClearCount(user_stat.stage_boss_4_clear_count);
		_btn_boss_5.SetBossStageClearCount(user_stat.stage_boss_5_clear_count);
		_btn_boss_6.SetBossStageClearCount(user_stat.stage_boss_6_clear_count);
	}

	protected override void DoUpdate()
	{
	}

	protected override void DoLinkStateToMenu()
	{
		// Must run before any button press, since both branches of DoOnButtonUp call through this
		// reference.
		_state_main_menu = _parent_state as StateMainMenu;
	}

	protected override void DoOnButtonUp(GameObject go)
	{
		if (go.name.Contains("btn_boss_"))
		{
			// The popup title is taken from the label on the pressed button's child named "name",
			// so the button's own text and the popup stay in step.
			string stage_title = go.transform.Find("name").GetComponent<UILabel>().text;

			_state_main_menu.BossStartPopup(go.name, stage_title);
		}
		else
			if (go.name.Equals("btn_close_normal_stage"))
			{
				// The popup is removed first, then the state is told to close the boss menu.
				MainGame.Inst.RemovePopup();
				_state_main_menu.CloseMenuBossState();
			}


	}

}
