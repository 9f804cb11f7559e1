/*
 * Ranking popup with ten text rows and a user-info label. DoAwake finds the labels
 * "scroll_ranking/grid/item (i)/lb item (i)" for i from 1 to 10, blanks them, and stores them at
 * list indexes 0 to 9.
 */
using UnityEngine;
using DevelopeCommon;
using System.Collections.Generic;

public class Popup_Ranking : Menu
{

    public Popup_Ranking()
    {

	}

	public UILabel _local_lb_user_info;

	private List<UILabel> _list_item = new List<UILabel>();

    protected override void DoAwake()
    {

		for (int i = 1; i <= 10; i++)
		{
			string _name = string.Format ("scroll_ranking/grid/item ({0})/lb item ({0})", i);

			GameObject _go = DevCommon.GetChild (_transform, _name);
			UILabel _lb = _go.GetComponent<UILabel> ();
			_lb.text = string.Empty;
			_list_item.Add (_lb);
		}

	}

	public void ClearDatas()
	{
		for (int i = 0; i < _list_item.Count; i++) {
			
			_list_item [i].text = string.Empty;

		}

	}

	/// <summary>
	/// index is zero-based, so 0 fills "item (1)". An index outside 0 to 9 throws. The id is
	/// wrapped in an NGUI colour tag, for example "[00ff00]abc[-] 1200".
	/// </summary>
	public void SetData(int index, string user_id, long score){
		
		string str = string.Format("[00ff00]{0}[-] {1}", user_id, score);
		_list_item [index].text = str;

	}

	public void ClearUserInfo() {

		_local_lb_user_info.text = string.Empty;

	}

	public void SetUserInfo(string str){
		_local_lb_user_info.text = str;
	}
}
