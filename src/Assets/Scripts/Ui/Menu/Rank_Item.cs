/*
 * Wraps one row of the PvP ranking list. The constructor finds the row's title, content, point and
 * rank labels plus the rank sprite, SetData fills them in, and Delete destroys the row's
 * GameObject.
 */
using UnityEngine;
using DevelopeCommon;

public class Rank_Item
{
    private Menu_MainMenu_PvP _menu_rank;
    private GameObject _gameobject;

    private UILabel _lb_title;
    private UILabel _lb_content;
    private UILabel _lb_point;
    private UISprite _sp_sprite;
    private UILabel _lb_rank;

    public Rank_Item(Transform _transform, Menu_MainMenu_PvP menu_mail)
    {
        _menu_rank = menu_mail;
        _gameobject = _transform.gameObject;
        _lb_title = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_title").GetComponent<UILabel>();
        _lb_content = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_content").GetComponent<UILabel>();
        _lb_point = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_point").GetComponent<UILabel>();
        _sp_sprite = DevCommon.FindHierachyTmByNameEquals(_transform, "btn").Find("Sprite").GetComponent<UISprite>();
        _lb_rank = _sp_sprite.transform.Find("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Ranks 1 to 3 use the rank1 to rank3 sprites and hide the number label. Every other rank,
    /// including 0 or a negative value, shows the number on the plain box sprite. The label text is
    /// set before the switch, so it is ready whenever the label is shown.
    /// </summary>
    public void SetData(string max_level, string user_id, string point, int rank)
    {
        _lb_title.text = "Lv." + max_level;
        _lb_content.text = user_id;
        _lb_point.text = point;
        _lb_rank.text = rank.ToString();

        switch (rank)
        {
            case 1:
                _sp_sprite.spriteName = "rank1";
                _lb_rank.gameObject.SetActive(false);
                break;
            case 2:
                _sp_sprite.spriteName = "rank2";
                _lb_rank.gameObject.SetActive(false);
                break;
            case 3:
                _sp_sprite.spriteName = "rank3";
                _lb_rank.gameObject.SetActive(false);
                break;
            default:
                _sp_sprite.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                break;
        }
    }

    public void Delete()
    {
        Object.Destroy(_gameobject);
    }
}
