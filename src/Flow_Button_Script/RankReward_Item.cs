/*
 * One row of the PvP rank reward list. It finds its count label, rank sprite and rank label when
 * constructed. SetData fills the row in, and Delete destroys the row's GameObject.
 */
using DevelopeCommon;
using net_common;
using UnityEngine;

public class RankReward_Item
{
    private Menu_PvP_Reward _menu_rank;
    private GameObject _gameobject;
    private UILabel _lb_count;
    private UILabel _lb_rank;
    private UISprite _sp_rank;

	/// <summary>
	/// The rank sprite is the child named "Sprite" under "rank", and the rank label is that
	/// sprite's child named "Label".
	/// </summary>
	public RankReward_Item(Transform _transform,Menu_PvP_Reward menu_mail)
	{
        _menu_rank = menu_mail;
        _gameobject = _transform.gameObject;
        _lb_count = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_count").GetComponent<UILabel>();
        _sp_rank = DevCommon.FindHierachyTmByNameEquals(_transform, "rank").Find("Sprite").GetComponent<UISprite>();
        _lb_rank = _sp_rank.transform.Find("Label").GetComponent<UILabel>();
    }
    /// <summary>
    /// 보상 데이터 초기화
    /// </summary>
    /// <param name="ranking"></param>
    /// <param name="reward"></param>
    public void SetData(int ranking, ST_PvP_Info.ST_PvP_Reward reward)
    {
        _lb_count.text = reward.reward_count.ToString();

        switch (ranking)
        {
            case 1:
                {
                    _sp_rank.spriteName = "rank1";
                    _lb_rank.gameObject.SetActive(false);
                    break;
                }
            case 2:
                {
                    _sp_rank.spriteName = "rank2";
                    _lb_rank.gameObject.SetActive(false);
                    break;
                }
            case 3:
                {
                    _sp_rank.spriteName = "rank3";
                    _lb_rank.gameObject.SetActive(false);
                    break;
                }
            case 4:
                _sp_rank.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                _lb_rank.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_win_rating), 5);
                break;
            case 5:
                _sp_rank.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                _lb_rank.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_win_rating), 10);
                break;
            case 6:
                _sp_rank.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                _lb_rank.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_win_rating), 15);
                break;
            case 7:
                _sp_rank.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                _lb_rank.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_win_rating), 20);
                break;
            case 8:
                _sp_rank.spriteName = "Popup_Inventory_02_box";
                _lb_rank.gameObject.SetActive(true);
                _lb_rank.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pvp_win_rating), 30);
                break;
            default:
                break;
        }
    }
    public void Delete()
    {
        Object.Destroy(_gameobject);
    }
}
