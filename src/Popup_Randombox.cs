/*
 * Popup for one random-box slot that shows a countdown, a crown price and the open options.
 * Callers set the static _SlotNumber and _menu_randombox, then call SetRemainTime, SetReqCrown and
 * SetDialogButton. SetRemainTime computes the remaining seconds and crownRatio and starts the
 * countdown. Update then ticks the countdown once per second while IsUpdate is true. The crown
 * price is ceil(reqCrown * crownRatio). The buttons can close the popup, start the slot timer, pay
 * crowns, or request a rewarded ad.
 */
using System;
using UnityEngine;
using DevelopeCommon;

public class Popup_Randombox : MonoBehaviour
{
	/// <summary>
	/// These fields hold the countdown state shown as HH:MM:SS. start_s is the Time.time of the
	/// last tick.
	/// </summary>
	private int left_hour;
	private int left_minute;
	private int left_second;
	private float start_s;
	/// <summary>
	/// This static is shared by every instance, and all slot lookups in this class read it.
	/// </summary>
	public static int _SlotNumber {
		set;
		get;
	}
	public static Menu_MainMenu_RandomBox _menu_randombox
	{
		set;
		get;
	}

	UILabel _content;
	/// <summary>
	/// The ratio starts at 1.0, which means full price until SetRemainTime runs. The Update ticks
	/// don't recompute it.
	/// </summary>
	private float crownRatio = 1.0f;

	/// <summary>
	/// Update gates the countdown on this flag. Awake sets it to false and SetRemainTime sets it.
	/// </summary>
	public bool IsUpdate
	{
		set;
		get;
	}


	public Popup_Randombox()
	{

	}


	void Awake()
	{

		IsUpdate = false;
		_content = transform.Find("lb_contents").gameObject.GetComponent<UILabel>();
		ResetBtnEvent();

	}

	void ResetBtnEvent()
	{
		UIButton[] _buttons = transform.GetComponentsInChildren<UIButton>();

		foreach (var _button in _buttons)
		{
			UIEventListener.Get(_button.gameObject).onClick = OnButtonUp;
		}
	}


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (IsUpdate == false)
			return;

		// Each tick removes exactly one second, even if the frame gap was several seconds.
		if (start_s + 1 < Time.time)
		{
			left_second--;

			// The decrement borrows down the chain, so 01:00:00 becomes 00:59:59.
			if (left_second < 0)
			{
				left_second = 59;
				left_minute--;
				if (left_minute < 0)
				{
					left_minute = 59;
					left_hour--;
					// The popup hides itself once a tick goes below 00:00:00.
					if (left_hour < 0)
					{
						left_hour = 0;

						gameObject.SetActive (false);

						return;
					}
				}
			}

			start_s = Time.time;

			// Each field is padded to two digits, so 5 becomes "05".
			string _hour = left_hour.ToString ();
			if (left_hour < 10)
			{
				_hour = "0" + _hour;
			}
			string _min = left_minute.ToString ();
			if (left_minute < 10)
			{
				_min = "0" + _min;
			}
			string _sec = left_second.ToString ();
			if (left_second < 10)
			{
				_sec = "0" + _sec;
			}

			// Both time labels are optional, and each one is updated only if it is present.
			Transform _NODE = transform.Find ("btn_time");
			if (_NODE != null)
			{
				_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _hour + ":" + _min + ":" + _sec;
			}
			_NODE = transform.Find ("label_time");
			if (_NODE != null)
			{
				_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _hour + ":" + _min + ":" + _sec;
			}

		}
	}
	public void SetReqCrown(){
		#region
		RandomBoxSlotManager.SlotInfo _s = RandomBoxSlotManager.Inst.GetSlot (_SlotNumber);
		// For example, reqCrown 10 at ratio 0.25 gives 2.5, which rounds up to 3. The floor of 1
		// means a ratio of 0 still shows 1.
		float _c = _s.reqCrown * crownRatio;
		int _crown = Mathf.CeilToInt(_c);
		if (_crown < 1) _crown = 1;
		Transform _NODE = transform.Find ("btn_crown");
		if (_NODE != null)
		{
			_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _crown.ToString();
		}
		_NODE = transform.Find ("btn_crown_center");
		if (_NODE != null)
		{
			_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _crown.ToString();
		}
		#endregion
	}
	public void SetRemainTime()
	{
		
		RandomBoxSlotManager.SlotInfo _s = RandomBoxSlotManager.Inst.GetSlot (_SlotNumber);

		start_s = Time.time;


		// For example, now 1000, boxOpenTime 400 and openRemainTime 3600 give 600 seconds elapsed,
		// 3000 remaining, and a crownRatio of about 0.833.
		int _now_second = RandomBoxSlotManager.Inst.GetRealTimeToSecond ();
		float _going_second = _now_second - _s.boxOpenTime;

		float _remain_second = _s.openRemainTime - _going_second;

		if (_remain_second < 0)
			_remain_second = 0;

		// When the slot timer isn't running, the full time is shown, the ratio becomes 1 and the
		// countdown stays frozen.
		if (_s.GetTimerChecking () == false) {
			_remain_second = _s.openRemainTime;
			IsUpdate = false;
		} 
		else {
			IsUpdate = true;
		}

		crownRatio = _remain_second / _s.openRemainTime;

		// The cast drops fractional seconds before the value is split into the hour, minute and
		// second fields.
		Menu_MainMenu_RandomBoxTimer.GetDevideSecond ((int)_remain_second, out left_hour, out left_minute, out left_second);


		string _hour = left_hour.ToString ();
		if (left_hour < 10)
		{
			_hour = "0" + _hour;
		}
		string _min = left_minute.ToString ();
		if (left_minute < 10)
		{
			_min = "0" + _min;
		}
		string _sec = left_second.ToString ();
		if (left_second < 10)
		{
			_sec = "0" + _sec;
		}
		Transform _NODE = transform.Find ("btn_time");
		if (_NODE != null)
		{
			_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _hour + ":" + _min + ":" + _sec;
		}
		_NODE = transform.Find ("label_time");
		if (_NODE != null)
		{
			_NODE.Find ("Label").gameObject.GetComponent<UILabel> ().text = _hour + ":" + _min + ":" + _sec;
		}
	}
	public void SetDialogButton() {


		// The slot number is shown 1-based.
		_content.text = string.Format (HelperClass.GetText (ENUM_TEXT.id_text_radom_box_select_popup), _SlotNumber+1);

		RandomBoxSlotManager.SlotInfo _s = RandomBoxSlotManager.Inst.GetSlot (_SlotNumber);
		// Four layouts, set by the slot timer and the global IsTimeChecking. Timer and flag both
		// on: label_time plus btn_crown. Only one of the two on: btn_crown_center alone. Neither
		// on: btn_time plus btn_crown. In each layout, a boxkind other than 0 swaps the crown
		// button for btn_open_free.
		if (_s.GetTimerChecking ())
		{
			if (Menu_MainMenu_RandomBox.IsTimeChecking) 
			{
				transform.Find("btn_time").gameObject.SetActive(false);
				transform.Find("btn_crown_center").gameObject.SetActive(false);
				transform.Find("label_time").gameObject.SetActive(true);

				if( (int)_s.boxkind == 0)
				{
					transform.Find("btn_crown").gameObject.SetActive(true);
					transform.Find("btn_open_free").gameObject.SetActive(false);
				}else
				{
					transform.Find("btn_open_free").gameObject.SetActive(true);
					transform.Find("btn_crown").gameObject.SetActive(false);
				}

			} 
			else
			{
				transform.Find("btn_time").gameObject.SetActive(false);
				transform.Find("btn_crown").gameObject.SetActive(false);
				transform.Find("label_time").gameObject.SetActive(false);


				if( (int)_s.boxkind == 0)
				{
					transform.Find("btn_crown_center").gameObject.SetActive(true);
					transform.Find("btn_open_free").gameObject.SetActive(false);
				}else
				{
					transform.Find("btn_open_free").gameObject.SetActive(true);
					transform.Find("btn_crown_center").gameObject.SetActive(false);
				}

			}
		}
		else 
		{
			if (Menu_MainMenu_RandomBox.IsTimeChecking) {
				transform.Find("btn_time").gameObject.SetActive(false);
				transform.Find("btn_crown").gameObject.SetActive(false);
				transform.Find("label_time").gameObject.SetActive(false);

				if( (int)_s.boxkind == 0)
				{
					transform.Find("btn_crown_center").gameObject.SetActive(true);
					transform.Find("btn_open_free").gameObject.SetActive(false);
				}else
				{
					transform.Find("btn_open_free").gameObject.SetActive(true);
					transform.Find("btn_crown_center").gameObject.SetActive(false);
				}

			} else {
				transform.Find("btn_crown_center").gameObject.SetActive(false);
				transform.Find("label_time").gameObject.SetActive(false);
				transform.Find("btn_time").gameObject.SetActive(true);

				if( (int)_s.boxkind == 0)
				{
					transform.Find("btn_crown").gameObject.SetActive(true);
					transform.Find("btn_open_free").gameObject.SetActive(false);
				}else
				{
					transform.Find("btn_open_free").gameObject.SetActive(true);
					transform.Find("btn_crown").gameObject.SetActive(false);
				}

			}

		}

		// GetComponentsInChildren skips inactive objects by default, so buttons activated above
		// only get click handlers after this second wiring pass.
		ResetBtnEvent();
	}






	public void OnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
			MainGame.Inst.RemovePopup();
			gameObject.SetActive (false);

		} else 	if (go.name.Equals("btn_time"))
		{
			Debug.Log("btn_time");

			//슬롯 타이머 동작시키고
			RandomBoxSlotManager.Inst.StartSlotTimer(_SlotNumber);
			//화면 갱신시킨다
			_menu_randombox.RefreshUI("open_time_start");
			Menu_MainMenu_RandomBox.IsTimeChecking = true;
			MainGame.Inst.RemovePopup();
			gameObject.SetActive (false);


		}
		else if (go.name.Equals("btn_crown"))
		{
			Debug.Log("btn_crown");

			RandomBoxSlotManager.SlotInfo _s = RandomBoxSlotManager.Inst.GetSlot (_SlotNumber);

			// This price uses the crownRatio from the last SetRemainTime call and doesn't apply
			// the minimum of 1 used for the displayed price.
			float _c = _s.reqCrown * crownRatio;

			int _crown = Mathf.CeilToInt(_c);

			int ucrown = SavedData.Inst._user_stat.crown;
			// If there are too few crowns a toast is shown and the popup stays open. This handler
			// doesn't change _user_stat.crown itself.
			if (ucrown < _crown)
			{
				ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_msg_crown_lack), true);
				return;
			}

			RandomBoxSlotManager.Inst.SetSlotOpen (_SlotNumber, true, false);


			_menu_randombox.RefreshUI ("box_open");
			MainGame.Inst.RemovePopup();
			gameObject.SetActive (false);
		}else if (go.name.Equals("btn_open_free"))
		{

			// The popup stays open. The ad is requested with the tag "randombox" and this slot
			// number.
			MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("randombox", _SlotNumber);
		}
		else if (go.name.Equals("btn_crown_center"))
		{
			Debug.Log("btn_crown_center");

			// Same price check and slot-open sequence as btn_crown.
			RandomBoxSlotManager.SlotInfo _s = RandomBoxSlotManager.Inst.GetSlot (_SlotNumber);

			float _c = _s.reqCrown * crownRatio;

			int _crown = Mathf.CeilToInt(_c);


			int ucrown = SavedData.Inst._user_stat.crown;
			if (ucrown < _crown)
			{
				ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_msg_crown_lack), true);
				return;
			}

			RandomBoxSlotManager.Inst.SetSlotOpen (_SlotNumber, true, false);

			_menu_randombox.RefreshUI ("box_open");
			MainGame.Inst.RemovePopup();
			gameObject.SetActive (false);
		}
    }
}
