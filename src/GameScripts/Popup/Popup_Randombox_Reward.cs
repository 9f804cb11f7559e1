/*
 * Shows the rewards from a random box as ten labels. Awake finds the labels item_1 to item_10
 * under item_back by path, and routes clicks on every child UIButton to OnButtonUp. SetRewardItem
 * writes each field of a RewardItem into its matching label. Pressing btn_ok removes the popup and
 * deactivates this object.
 */
using System;
using UnityEngine;
using DevelopeCommon;

public class Popup_Randombox_Reward : MonoBehaviour
{
	Transform item1Label;
	Transform item2Label;
	Transform item3Label;
	Transform item4Label;
	Transform item5Label;
	Transform item6Label;
	Transform item7Label;
	Transform item8Label;
	Transform item9Label;
	Transform item10Label;

    public Popup_Randombox_Reward()
    {

	}

	void Awake(){

		// Transform.Find returns null for a missing path, so SetRewardItem would then throw a
		// NullReferenceException when it calls GetComponent on that label.
		item1Label = transform.Find("item_back/item_1/Label");
		item2Label = transform.Find("item_back/item_2/Label");
		item3Label = transform.Find("item_back/item_3/Label");
		item4Label = transform.Find("item_back/item_4/Label");
		item5Label = transform.Find("item_back/item_5/Label");
		item6Label = transform.Find("item_back/item_6/Label");
		item7Label = transform.Find("item_back/item_7/Label");
		item8Label = transform.Find("item_back/item_8/Label");
		item9Label = transform.Find("item_back/item_9/Label");
		item10Label = transform.Find("item_back/item_10/Label");
		ResetBtnEvent();

    }

	void ResetBtnEvent()
	{
		UIButton[] _buttons = transform.GetComponentsInChildren<UIButton>();

		foreach (var _button in _buttons)
		{
			// Assigning onClick replaces any earlier handler on that button instead of adding
			// another one.
			UIEventListener.Get(_button.gameObject).onClick = OnButtonUp;
		}
	}

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Buttons with any name other than btn_ok are ignored.
	/// </summary>
	public void OnButtonUp(GameObject go)
	{
		if (go.name.Equals("btn_ok"))
		{
			MainGame.Inst.RemovePopup();
			Debug.Log("btn_ok");


			gameObject.SetActive (false);
		}
	}
	public void SetRewardItem(RewardItem _Rewarditem){
		
		// The first two fields get a "+" prefix and the rest an "x" prefix. For example,
		// spirit_rand 5 shows "+5" and ele_fire_rand 3 shows "x3".
		item1Label.GetComponent<UILabel>().text = "+" + _Rewarditem.spirit_rand;
		item2Label.GetComponent<UILabel>().text = "+" + _Rewarditem.heart_rand;
		item3Label.GetComponent<UILabel>().text = "x" + _Rewarditem.ele_fire_rand;
		item4Label.GetComponent<UILabel>().text = "x" + _Rewarditem.ele_wind_rand;
		item5Label.GetComponent<UILabel>().text = "x" + _Rewarditem.ele_earth_rand;
		item6Label.GetComponent<UILabel>().text = "x" + _Rewarditem.ele_water_rand;
		item7Label.GetComponent<UILabel>().text = "x" + _Rewarditem.con_spirit_rand;
		item8Label.GetComponent<UILabel>().text = "x" + _Rewarditem.con_exp_rand;
		item9Label.GetComponent<UILabel>().text = "x" + _Rewarditem.con_grinder_rand;
		item10Label.GetComponent<UILabel>().text = "x" + _Rewarditem.con_refinekit_rand;

	}
	/// <summary>
	/// Plain holder with one int per label, in the same order as item1Label to item10Label.
	/// </summary>
	public class RewardItem
	{
		public int spirit_rand;
		public int heart_rand;
		public int ele_fire_rand;
		public int ele_wind_rand;
		public int ele_earth_rand;
		public int ele_water_rand;
		public int con_spirit_rand;
		public int con_exp_rand;
		public int con_grinder_rand;
		public int con_refinekit_rand;
	}
}
