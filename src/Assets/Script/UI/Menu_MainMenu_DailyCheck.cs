/*
 * Shows a seven-day attendance calendar and, when a daily reward is due, grants it. Node_Daily
 * wraps one day cell: its icon, item name, day label and a check mark that is either animated or
 * shown still. Menu_MainMenu_DailyCheck builds the seven cells in DoStart from the daily_check and
 * item tables. It then either claims today's reward through Process_Daily_Reward or marks the days
 * already claimed. Claiming raises the saved count at once, but the item grant, the toast and the
 * saving of today's date happen only after a one-second delay.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;


public class Node_Daily
{
    int _index;
    UILabel _lb_day;
    UISprite _sp_icon;
    UISprite _sp_check;
    UILabel _lb_item_desc;

    Scriptable_Item_Element _element;
    int _count;

    public Node_Daily(int index, Transform _transform)
    {
        _index = index;

        _lb_day = _transform.FindHierachyTmByNameEquals("lb_day").GetComponent<UILabel>();

        _sp_icon = _transform.FindHierachyTmByNameEquals("sp_icon").GetComponent<UISprite>();
        _sp_check = _transform.FindHierachyTmByNameEquals("sp_check").GetComponent<UISprite>();

        _lb_item_desc = _transform.FindHierachyTmByNameEquals("lb_item_desc").GetComponent<UILabel>();

        // The check mark starts hidden, and the menu turns it on for claimed days.
        _sp_check.enabled = false;
    }

    public void SetData(Scriptable_Item_Element element, int count)
    {
        _element = element;
        _count = count;

        _sp_icon.spriteName = element.icon;
        _lb_item_desc.text = HelperClass.GetText(element.name_key);
        // The day label shows index + 1, so the cell at index 0 reads as day 1.
        _lb_day.text = string.Format(string.Format(HelperClass.GetText(ENUM_TEXT.id_text_day), _index + 1), new object[0]);
    }

    public void PlayDailyCheckEffect()
    {
        _sp_check.enabled = true;
        // Shows the mark and starts its tween, the animated form used for the day just claimed.
        _sp_check.transform.TweenPlay(true);
    }

    public void DailyChecked()
    {
        _sp_check.enabled = true;
        // Full alpha and a stopped tween leave a still, fully visible mark, whatever animation ran
        // before.
        _sp_check.alpha = 1.0f;
        _sp_check.transform.TweenStop();
    }
}

public class Menu_MainMenu_DailyCheck : Menu
{
    Scriptable_DailyCheck _sc_daily_check;
    Scriptable_Item _sc_item;

    List<Node_Daily> _list_node_daily = new List<Node_Daily>();
    protected override void DoAwake()
    {
    }

    protected override void DoStart()
    {
        // The tables are loaded here in DoStart, not in DoAwake, so the tables and cells exist
        // only after Start has run.
        _sc_daily_check = MainGame.Inst.GetScriptableObject("daily_check") as Scriptable_DailyCheck;
        _sc_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;

        // Table keys run from id_day_1 to id_day_7, while cell objects run from item_00 to
        // item_06, so day key i+1 pairs with cell i.
        for (int i = 0; i < 7; i++)
		{
            string id_day_text = string.Format("id_day_{0}", i + 1);

            Scriptable_DailyCheck_Element element = _sc_daily_check.GetElement(id_day_text);

            string item_text = string.Format("item_0{0}", i);

		    Transform item_transform = _transform.FindHierachyTmByNameEquals(item_text);

            Node_Daily node_daily = new Node_Daily(i, item_transform);

            Scriptable_Item_Element returned_item = _sc_item.GetElement(element.item_id);

            node_daily.SetData(returned_item, element.count);

            _list_node_daily.Add(node_daily);
        }

        //날짜 확인
        if(HelperClass.IsDailyReawardPossible())
        {
            // When a reward is due, the same step also resets ABC_count to 3 and clears the four
            // mission flags.
            SavedData.Inst._user_stat.ABC_count = 3;
            Process_Daily_Reward();
            SavedData.Inst._game_stat.is_mission_1_completed = false;
            SavedData.Inst._game_stat.is_mission_2_completed = false;
            SavedData.Inst._game_stat.is_mission_3_completed = false;
            SavedData.Inst._game_stat.is_mission_4_completed = false;
        }
        else
        {
            /// Daily Check Reawarded Point
            int reward_count = SavedData.Inst._game_stat.daily_reward_count;

            // Marks the first daily_reward_count cells. The count must stay at 7 or below to index
            // within the seven cells.
            for (int i = 0; i < reward_count; i++)
            {
                _list_node_daily[i].DailyChecked();
            }
        }
    }

    void Process_Daily_Reward()
    {
        // The saved count rises before any UI work, and the new value names today's day. For
        // example, a stored 2 becomes 3, checks cells 0 to 2 and animates cell 2.
        int reward_count = ++SavedData.Inst._game_stat.daily_reward_count;

        for (int i = 0; i < reward_count; i++)
        {
            _list_node_daily[i].DailyChecked();
        }

        // This runs after DailyChecked stopped the tween on this cell, so the newest cell ends up
        // animated while earlier ones stay still.
        _list_node_daily[reward_count - 1].PlayDailyCheckEffect();

        DelayFunCallScale.Inst.CallBack(1.0f, new DelayParam(), (param) =>
        {
            // reward_count is captured, so the delayed grant uses today's key, for example
            // id_day_3.
            string id_day_text = string.Format("id_day_{0}", reward_count);

            Scriptable_DailyCheck_Element element = _sc_daily_check.GetElement(id_day_text);

            Scriptable_Item_Element returned_item = _sc_item.GetElement(element.item_id);

            ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText(ENUM_TEXT.id_text_msg_product_get), HelperClass.GetText(returned_item.name_key)),  true);

            if (returned_item.item_type == ITEM_TYPE.PACKAGE
                || returned_item.item_type == ITEM_TYPE.DAILY_PACKAGE_1)
            {
                //각각의 값으 집어 넣는다.
                string[] reward_items = DevCommon.RemoveSpace(returned_item.values).Split(',');

                // After spaces are removed, values holds key and count pairs, so a,3,b,5 yields
                // two items. Integer division drops an unpaired trailing entry, and int.Parse
                // throws on a count that is not a number.
                for (int i = 0; i < reward_items.Length / 2; i++)
                {
                    int getitem = i * 2;

                    string element_key = reward_items[getitem];
                    int item_count = int.Parse(reward_items[getitem + 1]);

                    Scriptable_Item_Element return_target_item = _sc_item.GetElement(element_key);

                    ITEM_TYPE target_item_type = return_target_item.item_type;

                    SavedData.Inst.AddItem(target_item_type, item_count);

                    HelperClass.Refresh_Get_Item(target_item_type);
                }

                SavedData.Inst.SaveAll();
            }
            else
            {
                ITEM_TYPE what_type = returned_item.item_type;

                // The granted amount is the day's count times the item's product_count; for
                // example, 2 times 10 gives 20.
                SavedData.Inst.AddItem(what_type, element.count * returned_item.product_count);

                SavedData.Inst.SaveAll();

                // Only crown, spirit and heart rewards send a refresh event here.
                if (what_type == ITEM_TYPE.CROWN)
            	{
            		Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
            	}
                else if(what_type == ITEM_TYPE.SPIRIT)
            	{
            		Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
            	}
                else if(what_type == ITEM_TYPE.HEART)
            	{
            		Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.HEART);
            	}
            }

            // After the grant, today's day of the month, week of the month and weekday are stored,
            // then saved.
            System.DateTime now = System.DateTime.Now;

            System.DayOfWeek day_of_week = now.DayOfWeek;
            int week_num_of_month = now.GetWeekNumberOfMonth();

            SavedData.Inst.SaveDayOfWeek(now.Day, week_num_of_month, day_of_week);

            SavedData.Inst.SaveAll();
        });
    }

    protected override void DoShow()
    {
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
