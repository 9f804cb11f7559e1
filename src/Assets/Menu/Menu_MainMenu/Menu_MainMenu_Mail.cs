/*
 * Shows the mail popup, one row per mail, each row cloned from a hidden template under a scroll
 * grid. Menu_MainMenu_Mail builds Mail_Item rows from HelperClass.GetDataMail_ToArray() on show
 * and on refresh, with _list_data_mail in the same order. Accepting a mail removes its Data_Mail
 * from that shared list and sends the remaining mail to the server as a string. On reply it stores
 * the returned mail string, adds each "TYPE,count" item to inventory, and rebuilds the rows.
 */
using DevelopeCommon;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One mail row: it caches the row's widgets, draws a Data_Mail into them, and handles that row's
/// accept button.
/// </summary>
public class Mail_Item
{
    Menu_MainMenu_Mail _menu_mail;

    GameObject _gameobject;
    UISprite _sp_mail_type;
    UILabel _lb_mail_title;
    UILabel _lb_mail_content;
    GameObject _item1;
    GameObject _item2;
    GameObject _item3;
    UIButton _btn_accept;
    Data_Mail _data_mail;
    
    public Mail_Item(Transform _transform, Menu_MainMenu_Mail menu_mail)
    {
        _menu_mail = menu_mail;
        _gameobject = _transform.gameObject;
        _sp_mail_type = _transform.FindHierachyTmByNameEquals("cash_mail").GetComponent<UISprite>();
        _lb_mail_title = _transform.FindHierachyTmByNameEquals("lb_mail_title").GetComponent<UILabel>();
        // The content label is the child named "Label" under the title label.
        _lb_mail_content = _lb_mail_title.transform.Find("Label").gameObject.GetComponent<UILabel>();
        _item1 = _transform.FindHierachyTmByNameEquals("Item1").gameObject;
        _item2 = _transform.FindHierachyTmByNameEquals("Item2").gameObject;
        _item3 = _transform.FindHierachyTmByNameEquals("Item3").gameObject;
        _btn_accept = _transform.FindHierachyTmByNameEquals("btn_accept").GetComponent<UIButton>();
        // Routes accept clicks on this row to OnClick.
        _btn_accept.Custom_OnClick = new System.Action<GameObject>(OnClick);
    }

    void OnClick(GameObject obj)
    {
        // Keeps the item list before removal, because the server callback grants these items
        // later.
        List<string> get_item = _data_mail.item_list;

        List<Data_Mail> data_mail = _menu_mail.GetDataMailList();
        // GetDataMailList returns the menu's own list, so this removal changes _list_data_mail
        // directly. mail_str then describes only the mail that is left.
        data_mail.Remove(_data_mail);

        string mail_str = HelperClass.GetDataMail_ToString(data_mail);
        GameClient.Inst.ReqMailAccept(
            SavedData.Inst._user_stat.user_id, mail_str,
            
            delegate(string ret_mail_str)
            {
                // The string the server returns replaces the stored mail before the items are
                // granted.
                SavedData.Inst._user_stat.mail = ret_mail_str;

                for (int i = 0; i < get_item.Count; ++i)
                {
                    string[] item_type_str_arr = get_item[i].Split(',');

                    // Each entry has the form "TYPE,count": "HEART,5" adds 5 of ITEM_TYPE.HEART.
                    // Enum.Parse throws if the name is not an ITEM_TYPE member.
                    ITEM_TYPE item_type = (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), item_type_str_arr[0]);
                    int count = int.Parse(item_type_str_arr[1]);

                    SavedData.Inst.AddItem(item_type, count);
                    // Saves after each item is added, then refreshes how that item type is shown.
                    SavedData.Inst.SaveAll();
                    
                    HelperClass.Refresh_Get_Item(item_type);
                }

                // Rebuilds every row, which destroys this row's GameObject.
                _menu_mail.RefreshMail();
            });
    }

    public void Delete()
    {
        GameObject.Destroy(_gameobject);
    }

    public void SetData(string type, Data_Mail data_mail)
    {
        _data_mail = data_mail;

        // The "id_post_gift" type uses the push icon; every other type uses the cash icon.
        if(type == "id_post_gift")
        {
            _sp_mail_type.spriteName = "mail_push";
        }
        else
        {
            _sp_mail_type.spriteName = "mail_cash";
        }

        // The title and description come from the post_info table entry for this mail type,
        // through text keys.
        Scriptable_Post_info scriptable = MainGame.Inst.GetScriptableObject("post_info") as Scriptable_Post_info;

        Scriptable_Post_info_Element element = scriptable.GetElement(type);
        _lb_mail_title.text = HelperClass.GetText(element.title_key);
        _lb_mail_content.text = HelperClass.GetText(element.desc_key);

        // All three slots start hidden, and the loop shows one per item entry: entry i uses slot
        // Item{i+1}.
        _item1.SetActive(false);
        _item2.SetActive(false);
        _item3.SetActive(false);

        for (int i = 0; i < data_mail.item_list.Count; ++i)
        {
            string item = data_mail.item_list[i];
            string[] item_type_num = item.Split(',');

            GameObject obj = null;
            switch (i)
            {
                case 0:
                    obj = _item1;
                    break;
                case 1:
                    obj = _item2;
                    break;
                case 2:
                    obj = _item3;
                    break;
            }

            obj.SetActive(true);

            // Type names not listed here keep the template's sprite, but the count label below is
            // still set.
            switch (item_type_num[0])
            {
                case "CROWN":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "btn_crown";
                    break;
                case "SPIRIT":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "btn_soul";
                    break;
                case "HEART":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "btn_heart";
                    break;
                case "ELEMENTAL_FIRE":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "icon_elemental_fire";
                    break;
                case "ELEMENTAL_WIND":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "icon_elemental_wind";
                    break;
                case "ELEMENTAL_EARTH":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "icon_elemental_earth";
                    break;
                case "ELEMENTAL_WATER":
                    obj.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "icon_elemental_water";
                    break;
            }

            // The count is shown exactly as written after the comma.
            obj.transform.Find("Sprite/Label").gameObject.GetComponent<UILabel>().text = item_type_num[1];
        }
    }
}

public class Menu_MainMenu_Mail : Menu
{
    /// <summary>
    /// Every panel under the popup is disabled in DoAwake and re-enabled only by DoShow's last
    /// delayed callback.
    /// </summary>
    UIPanel[] _ui_panel_arr;
    UIScrollView _scroll_view;
    UIGrid _grid;
    /// <summary>
    /// The hidden template row; clones are placed under its parent, the grid's content.
    /// </summary>
    Transform _scroll_companion_item;

    List<Mail_Item> _list_mail_item = new List<Mail_Item>();
    List<Data_Mail> _list_data_mail = new List<Data_Mail>();
    protected override void DoAwake()
    {
        _ui_panel_arr = _transform.GetComponentsInChildren<UIPanel>(true);
        _scroll_view = _transform.FindHierachyTmByNameEquals("scroll_view").GetComponent<UIScrollView>();
        _grid = _transform.FindHierachyTmByNameEquals("grid").GetComponent<UIGrid>();
        _scroll_companion_item = _scroll_view.transform.FindHierachyTmByNameEquals("item_root");

        _scroll_companion_item.gameObject.SetActive(false);

        for (int i = 0; i < _ui_panel_arr.Length; ++i)
            _ui_panel_arr[i].enabled = false;

        // Tweening is controlled by hand: ManualEnable is called once the rows are laid out.
        _is_menu_tween_manual_control = true;
    }

    void Delayed_SetDragAmount(DelayParam obj)
    {
    }

    protected override void DoStart()
    {
        
    }

    /// <summary>
    /// Destroys the old rows and clones one row per mail. It then lays them out in steps: grid
    /// reposition at 0.01 s, scroll reset to the top at 0.05 s, and panels enabled with the tween
    /// started at 0.1 s.
    /// </summary>
    protected override void DoShow()
    {
        _list_data_mail.Clear();

        for (int i = 0; i < _list_mail_item.Count; ++i)
        {
            _list_mail_item[i].Delete();
        }
        _list_mail_item.Clear();

        Data_Mail[] data_mail_arr = HelperClass.GetDataMail_ToArray();

        for (int i = 0; i < data_mail_arr.Length; ++i)
        {
            // Clones are named scroll_item0, scroll_item1 and so on, and their scale is reset to
            // one after creation.
            Transform new_transform = DevCommon.InstantiateFromMemory(
                    _scroll_companion_item,
                    string.Format("scroll_item{0}", i),
                    Vector3.zero, Quaternion.identity, _scroll_companion_item.parent);

            new_transform.localScale = Vector3.one;

            Mail_Item mail_item = new Mail_Item(new_transform, this);
            mail_item.SetData(data_mail_arr[i].mail_type, data_mail_arr[i]);
            _list_mail_item.Add(mail_item);

            _list_data_mail.Add(data_mail_arr[i]);
        }

        DelayFunCallScale.Inst.CallBack(0.01f, default(DelayParam), delegate
        {
            _grid.Reposition();
        }); 
        DelayFunCallScale.Inst.CallBack(0.05f, default(DelayParam), delegate
        {
            _scroll_view.SetDragAmount(0f, 0f, false);
        });
        DelayFunCallScale.Inst.CallBack(0.1f, default(DelayParam), delegate
        {
            for (int i = 0; i < _ui_panel_arr.Length; ++i)
                _ui_panel_arr[i].enabled = true;

            ManualEnable();
        });
    }

    protected override void DoUpdate()
    {
       
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        // Returns at once on a null object, before the name is read.
        if (go == null)
            return;

        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            Show(false);
            return;
        }
    }
  
    /// <summary>
    /// Returns the live list, not a copy, so Mail_Item can remove accepted mail from it.
    /// </summary>
    public List<Data_Mail> GetDataMailList()
    {
        return _list_data_mail;
    }

    /// <summary>
    /// Rebuilds the rows like DoShow but without delays. It resets the scroll straight away and
    /// re-enables the grid instead of calling Reposition, and it leaves the panels and tween as
    /// they are.
    /// </summary>
    public void RefreshMail()
    { 
        _list_data_mail.Clear();

        for (int i = 0; i < _list_mail_item.Count; ++i)
        {
            _list_mail_item[i].Delete();
        }
        _list_mail_item.Clear();

        Data_Mail[] data_mail_arr = HelperClass.GetDataMail_ToArray();

        for (int i = 0; i < data_mail_arr.Length; ++i)
        {
            Transform new_transform = DevCommon.InstantiateFromMemory(
                   _scroll_companion_item,
                   string.Format("scroll_item{0}", i),
                   Vector3.zero, Quaternion.identity, _scroll_companion_item.parent);

            new_transform.localScale = Vector3.one;

            Mail_Item mail_item = new Mail_Item(new_transform, this);
            mail_item.SetData(data_mail_arr[i].mail_type, data_mail_arr[i]);
            _list_mail_item.Add(mail_item);

            _list_data_mail.Add(data_mail_arr[i]);
        }

        _scroll_view.SetDragAmount(0f, 0f, false);

        _scroll_view.transform.Find("grid").gameObject.GetComponent<UIGrid>().enabled = true;
    }
}
