/*
 * Drives a three-slot box screen backed by the RandomBoxSlotManager singleton. DoAwake finds the
 * slot objects and installs one countdown timer per slot in that manager. Each full refresh first
 * reconciles every slot's running countdown with the clock (SlotSetting) and then redraws it
 * (UIShow). Slot clicks either open a dialog for a filled, unopened slot or reset an opened one,
 * passing the slot index through the static Popup_Randombox._SlotNumber, which the open_time_start
 * and box_open refresh events read back. The static IsTimeChecking flag records whether a
 * countdown is running, and while it is set every State marker is hidden.
 */
using DevelopeCommon;
using System;
using UnityEngine;

public class Menu_MainMenu_RandomBox : Menu
{
	/// <summary>
	/// Static, so it is shared across instances; this menu sets it, and its timers clear it when a
	/// countdown ends.
	/// </summary>
	public static bool IsTimeChecking
	{
		get;
		set;
	}

	protected override void DoAwake()
	{
		this._slot1_box = DevCommon.FindHierachyTmByNameEquals(this._transform, "slot1_box").gameObject;
		this._slot2_box = DevCommon.FindHierachyTmByNameEquals(this._transform, "slot2_box").gameObject;
		this._slot3_box = DevCommon.FindHierachyTmByNameEquals(this._transform, "slot3_box").gameObject;
		// Timer index 0..2 matches the slot index used by GetSlot; each timer writes its countdown
		// into Open/lb_name and its crown count into label_crown/Label of its own slot.
		RandomBoxSlotManager.Inst._slot1_Timer = new Menu_MainMenu_RandomBoxTimer(0, this, this._slot1_box.transform.Find("Open/lb_name").GetComponent<UILabel>(), this._slot1_box.transform.Find("label_crown/Label").GetComponent<UILabel>());
		RandomBoxSlotManager.Inst._slot2_Timer = new Menu_MainMenu_RandomBoxTimer(1, this, this._slot2_box.transform.Find("Open/lb_name").GetComponent<UILabel>(), this._slot2_box.transform.Find("label_crown/Label").GetComponent<UILabel>());
		RandomBoxSlotManager.Inst._slot3_Timer = new Menu_MainMenu_RandomBoxTimer(2, this, this._slot3_box.transform.Find("Open/lb_name").GetComponent<UILabel>(), this._slot3_box.transform.Find("label_crown/Label").GetComponent<UILabel>());
		Menu_MainMenu_RandomBox.IsTimeChecking = false;
	}

	protected override void DoStart()
	{
		// An empty event name is the case DoRefreshUI handles as a full rebuild of all three
		// slots.
		base.RefreshUI(string.Empty);
	}

	protected override void DoShow()
	{
	}

	protected override void DoUpdate()
	{
	}

	/// <summary>
	/// Stops only the ticking of the chosen timer and leaves the slot data unchanged; indexes
	/// outside 0..2 do nothing.
	/// </summary>
	public void SlotTimerStop(int slotnum)
	{
		switch (slotnum)
		{
		case 0:
			RandomBoxSlotManager.Inst._slot1_Timer.IsUpdate = false;
			break;
		case 1:
			RandomBoxSlotManager.Inst._slot2_Timer.IsUpdate = false;
			break;
		case 2:
			RandomBoxSlotManager.Inst._slot3_Timer.IsUpdate = false;
			break;
		}
	}

	/// <summary>
	/// Redraws one slot from its SlotInfo in one of four states: empty, counting down, opened, or
	/// filled but not started. All icons and glows are hidden first, so only the one matching
	/// boxkind is turned back on; a boxkind outside the three cases shows no icon.
	/// </summary>
	private void UIShow(GameObject slot, RandomBoxSlotManager.SlotInfo info)
	{
		if (!info.IsEmpty)
		{
			slot.transform.Find("Open").gameObject.SetActive(true);
			slot.transform.Find("label_crown").gameObject.SetActive(true);
			slot.transform.Find("Empty").gameObject.SetActive(false);
			slot.transform.Find("bronze_icon").gameObject.SetActive(false);
			slot.transform.Find("silver_icon").gameObject.SetActive(false);
			slot.transform.Find("gold_icon").gameObject.SetActive(false);
			slot.transform.Find("bronze_icon/Glow").gameObject.SetActive(false);
			slot.transform.Find("silver_icon/Glow").gameObject.SetActive(false);
			slot.transform.Find("gold_icon/Glow").gameObject.SetActive(false);
			switch (info.boxkind)
			{
			case SlotBoxKind.bronze_box:
				slot.transform.Find("bronze_icon").gameObject.SetActive(true);
				break;
			case SlotBoxKind.silver_box:
				slot.transform.Find("silver_icon").gameObject.SetActive(true);
				break;
			case SlotBoxKind.gold_box:
				slot.transform.Find("gold_icon").gameObject.SetActive(true);
				break;
			}
			if (info.GetTimerChecking())
			{
				// Elapsed seconds since the countdown began, in the manager's real-time seconds. A
				// negative value means the stored start lies ahead of the current time, and the
				// slot is then marked open and the screen refreshed.
				int realTimeToSecond = RandomBoxSlotManager.Inst.GetRealTimeToSecond();
				float num = (float)(realTimeToSecond - info.boxOpenTime);
				if (num < 0f)
				{
					info.SetTimeChecking(false);
					Menu_MainMenu_RandomBox.IsTimeChecking = false;
					info.IsOpen = true;
					base.RefreshUI(string.Empty);
				}
				else
				{
					// Remaining seconds are clamped at zero so the label never shows a negative
					// time.
					float num2 = (float)info.openRemainTime - num;
					if (num2 < 0f)
					{
						num2 = 0f;
					}
					int num3;
					int num4;
					int num5;
					Menu_MainMenu_RandomBoxTimer.GetDevideSecond((int)num2, out num3, out num4, out num5);
					string text = num3.ToString();
					if (num3 < 10)
					{
						text = "0" + text;
					}
					string text2 = num4.ToString();
					if (num4 < 10)
					{
						text2 = "0" + text2;
					}
					string text3 = num5.ToString();
					if (num5 < 10)
					{
						text3 = "0" + text3;
					}
					// Crowns still required shrink in proportion to the time left and are rounded
					// up. With reqCrown 10, openRemainTime 3600 and 900 seconds elapsed, 2700/3600
					// = 0.75, and 7.5 rounds up to 8. A result above reqCrown is handled the same
					// way as a negative elapsed time.
					int num6 = Mathf.CeilToInt((float)info.reqCrown * (num2 / (float)info.openRemainTime));
					if (num6 > info.reqCrown)
					{
						info.SetTimeChecking(false);
						Menu_MainMenu_RandomBox.IsTimeChecking = false;
						info.IsOpen = true;
						base.RefreshUI(string.Empty);
						return;
					}
					// Only bronze boxes show the crown count while counting down; silver and gold
					// hide the crown label.
					if (info.boxkind == SlotBoxKind.bronze_box)
					{
						slot.transform.Find("label_crown/Label").gameObject.GetComponent<UILabel>().text = num6.ToString();
					}
					else
					{
						slot.transform.Find("label_crown").gameObject.SetActive(false);
					}
					slot.transform.Find("Open/lb_name").gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
					{
						text,
						":",
						text2,
						":",
						text3
					});
				}
			}
			else if (info.IsOpen)
			{
				// Opened state: the crown count reads 0, the back sprite and text switch to the
				// open look, and the glow of the matching icon is shown.
				slot.transform.Find("label_crown/Label").gameObject.GetComponent<UILabel>().text = "0";
				slot.transform.Find("Open").gameObject.GetComponent<UISprite>().spriteName = "randombox_open_labelback";
				slot.transform.Find("Open/lb_name").gameObject.GetComponent<UILabel>().text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_radom_box_OPEN), new object[0]);
				switch (info.boxkind)
				{
				case SlotBoxKind.bronze_box:
					slot.transform.Find("bronze_icon/Glow").gameObject.SetActive(true);
					break;
				case SlotBoxKind.silver_box:
					slot.transform.Find("silver_icon/Glow").gameObject.SetActive(true);
					break;
				case SlotBoxKind.gold_box:
					slot.transform.Find("gold_icon/Glow").gameObject.SetActive(true);
					break;
				}
			}
			else
			{
				// Filled but not started: bronze boxes show the whole reqCrown, and the full
				// openRemainTime is shown as HH:MM:SS on the time backing sprite.
				if (info.boxkind == SlotBoxKind.bronze_box)
				{
					slot.transform.Find("label_crown/Label").gameObject.GetComponent<UILabel>().text = info.reqCrown.ToString();
				}
				else
				{
					slot.transform.Find("label_crown").gameObject.SetActive(false);
				}
				int num7;
				int num8;
				int num9;
				// GetDevideSecond splits seconds into hours, minutes and seconds, and each part
				// below 10 gets a leading zero, so 3725 seconds reads 01:02:05.
				Menu_MainMenu_RandomBoxTimer.GetDevideSecond(info.openRemainTime, out num7, out num8, out num9);
				string text4 = num7.ToString();
				if (num7 < 10)
				{
					text4 = "0" + text4;
				}
				string text5 = num8.ToString();
				if (num8 < 10)
				{
					text5 = "0" + text5;
				}
				string text6 = num9.ToString();
				if (num9 < 10)
				{
					text6 = "0" + text6;
				}
				slot.transform.Find("Open").gameObject.GetComponent<UISprite>().spriteName = "randombox_time_back";
				slot.transform.Find("Open/lb_name").gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
				{
					text4,
					":",
					text5,
					":",
					text6
				});
			}
		}
		else
		{
			// Empty slot: only the Empty child stays visible.
			slot.transform.Find("Open").gameObject.SetActive(false);
			slot.transform.Find("label_crown").gameObject.SetActive(false);
			slot.transform.Find("Empty").gameObject.SetActive(true);
			slot.transform.Find("bronze_icon").gameObject.SetActive(false);
			slot.transform.Find("silver_icon").gameObject.SetActive(false);
			slot.transform.Find("gold_icon").gameObject.SetActive(false);
			slot.transform.Find("bronze_icon/Glow").gameObject.SetActive(false);
			slot.transform.Find("silver_icon/Glow").gameObject.SetActive(false);
			slot.transform.Find("gold_icon/Glow").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// State markers appear only while no countdown runs, and then only on slots that are filled
	/// and not yet opened.
	/// </summary>
	private void _ShowActiveLabel()
	{
		if (!Menu_MainMenu_RandomBox.IsTimeChecking)
		{
			RandomBoxSlotManager.SlotInfo slot = RandomBoxSlotManager.Inst.GetSlot(0);
			if (!slot.IsOpen)
			{
				if (!slot.IsEmpty)
				{
					this._slot1_box.transform.Find("State").gameObject.SetActive(true);
				}
				else
				{
					this._slot1_box.transform.Find("State").gameObject.SetActive(false);
				}
			}
			else
			{
				this._slot1_box.transform.Find("State").gameObject.SetActive(false);
			}
			slot = RandomBoxSlotManager.Inst.GetSlot(1);
			if (!slot.IsOpen)
			{
				if (!slot.IsEmpty)
				{
					this._slot2_box.transform.Find("State").gameObject.SetActive(true);
				}
				else
				{
					this._slot2_box.transform.Find("State").gameObject.SetActive(false);
				}
			}
			else
			{
				this._slot2_box.transform.Find("State").gameObject.SetActive(false);
			}
			slot = RandomBoxSlotManager.Inst.GetSlot(2);
			if (!slot.IsOpen)
			{
				if (!slot.IsEmpty)
				{
					this._slot3_box.transform.Find("State").gameObject.SetActive(true);
				}
				else
				{
					this._slot3_box.transform.Find("State").gameObject.SetActive(false);
				}
			}
			else
			{
				this._slot3_box.transform.Find("State").gameObject.SetActive(false);
			}
		}
		else
		{
			this._slot1_box.transform.Find("State").gameObject.SetActive(false);
			this._slot2_box.transform.Find("State").gameObject.SetActive(false);
			this._slot3_box.transform.Find("State").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reconciles a slot whose countdown is marked as running with the current time before the slot
	/// is drawn. It either ends the countdown through SetSlotOpen or restarts the slot's timer with
	/// the seconds still left and sets IsTimeChecking. Slots not marked as checking are left
	/// untouched.
	/// </summary>
	private void SlotSetting(int slotidx, RandomBoxSlotManager.SlotInfo info)
	{
		if (info.GetTimerChecking())
		{
			DateTime now = DateTime.Now;
			// Only the day of the month is compared with openDay; any difference ends the
			// countdown without computing the elapsed time.
			if (now.Day != info.openDay)
			{
				RandomBoxSlotManager.Inst.SetSlotOpen(slotidx, false, false);
			}
			else
			{
				int realTimeToSecond = RandomBoxSlotManager.Inst.GetRealTimeToSecond();
				int num = realTimeToSecond - info.boxOpenTime;
				// Example: boxOpenTime 1000, a current time of 1600 and openRemainTime 1800 give
				// 600 seconds elapsed and 1200 left, so the timer restarts at 00:20:00.
				int num2 = info.openRemainTime - num;
				Debug.Log(string.Concat(new object[]
				{
					slotidx,
					" info.boxOpenTime : ",
					info.boxOpenTime
				}));
				Debug.Log(string.Concat(new object[]
				{
					slotidx,
					" curRealTime : ",
					realTimeToSecond
				}));
				Debug.Log(string.Concat(new object[]
				{
					slotidx,
					" info.openRemainTime : ",
					info.openRemainTime
				}));
				Debug.Log(string.Concat(new object[]
				{
					slotidx,
					" 흘러간 시간 : ",
					num
				}));
				Debug.Log(string.Concat(new object[]
				{
					slotidx,
					" currentRemainTime : ",
					num2
				}));
				// A countdown that has already run out, or whose start lies in the future, goes to
				// SetSlotOpen instead of restarting a timer.
				if (num2 < 0)
				{
					RandomBoxSlotManager.Inst.SetSlotOpen(slotidx, false, false);
				}
				else if (num < 0)
				{
					RandomBoxSlotManager.Inst.SetSlotOpen(slotidx, false, false);
				}
				else
				{
					// Indexes outside 0..2 start no timer but still set IsTimeChecking.
					switch (slotidx)
					{
					case 0:
						RandomBoxSlotManager.Inst._slot1_Timer.SetTimer(num2);
						break;
					case 1:
						RandomBoxSlotManager.Inst._slot2_Timer.SetTimer(num2);
						break;
					case 2:
						RandomBoxSlotManager.Inst._slot3_Timer.SetTimer(num2);
						break;
					}
					Menu_MainMenu_RandomBox.IsTimeChecking = true;
				}
			}
		}
	}

	/// <summary>
	/// An empty event name rebuilds all slots. open_time_start and box_open update only the slot
	/// whose index is in Popup_Randombox._SlotNumber, and any other event name does nothing.
	/// </summary>
	protected override void DoRefreshUI(string event_name)
	{
		if (string.IsNullOrEmpty(event_name))
		{
			RandomBoxSlotManager.SlotInfo slot = null;
			slot = RandomBoxSlotManager.Inst.GetSlot(0);
			// SlotSetting runs before UIShow for each slot, so the countdown state is settled
			// before the slot is drawn.
			this.SlotSetting(0, slot);
			this.UIShow(this._slot1_box, slot);
			slot = RandomBoxSlotManager.Inst.GetSlot(1);
			this.SlotSetting(1, slot);
			this.UIShow(this._slot2_box, slot);
			slot = RandomBoxSlotManager.Inst.GetSlot(2);
			this.SlotSetting(2, slot);
			this.UIShow(this._slot3_box, slot);
			// State markers are updated last, after every SlotSetting call has had its chance to
			// set IsTimeChecking.
			this._ShowActiveLabel();
			return;
		}
		if (event_name == "open_time_start")
		{
			int slotNumber = Popup_Randombox._SlotNumber;
			RandomBoxSlotManager.SlotInfo slotInfo = RandomBoxSlotManager.Inst.GetSlot(slotNumber);
			switch (slotNumber)
			{
			case 0:
				this.UIShow(this._slot1_box, slotInfo);
				// The timer starts from the full openRemainTime, and raising IsTimeChecking below
				// hides every State marker.
				RandomBoxSlotManager.Inst._slot1_Timer.SetTimer(slotInfo.openRemainTime);
				break;
			case 1:
				this.UIShow(this._slot2_box, slotInfo);
				RandomBoxSlotManager.Inst._slot2_Timer.SetTimer(slotInfo.openRemainTime);
				break;
			case 2:
				this.UIShow(this._slot3_box, slotInfo);
				RandomBoxSlotManager.Inst._slot3_Timer.SetTimer(slotInfo.openRemainTime);
				break;
			}
			Menu_MainMenu_RandomBox.IsTimeChecking = true;
			this._ShowActiveLabel();
		}
		else if (event_name == "box_open")
		{
			int slotNumber = Popup_Randombox._SlotNumber;
			RandomBoxSlotManager.SlotInfo slotInfo = RandomBoxSlotManager.Inst.GetSlot(slotNumber);
			RandomBoxSlotManager.Inst.ResetSlot(slotNumber);
			// The info is fetched again after ResetSlot, so the slot is drawn from its state after
			// the reset.
			slotInfo = RandomBoxSlotManager.Inst.GetSlot(slotNumber);
			switch (slotNumber)
			{
			case 0:
				this.UIShow(this._slot1_box, slotInfo);
				RandomBoxSlotManager.Inst._slot1_Timer.IsUpdate = false;
				break;
			case 1:
				this.UIShow(this._slot2_box, slotInfo);
				RandomBoxSlotManager.Inst._slot2_Timer.IsUpdate = false;
				break;
			case 2:
				this.UIShow(this._slot3_box, slotInfo);
				RandomBoxSlotManager.Inst._slot3_Timer.IsUpdate = false;
				break;
			}
			this._ShowActiveLabel();
		}
	}

	/// <summary>
	/// Handles clicks by object name. Every click first registers this menu in
	/// Popup_Randombox._menu_randombox, and clicks on an empty slot do nothing further.
	/// </summary>
	protected override void DoOnButtonUp(GameObject go)
	{
		Popup_Randombox._menu_randombox = this;
		if (go.name.Equals("btn_close"))
		{
			MainGame.Inst.RemovePopup();
			base.Show(false, 0.3f);
		}
		else if (go.name.Equals("slot1_box"))
		{
			if (!RandomBoxSlotManager.Inst.GetSlot(0).IsEmpty)
			{
				// The slot index is published before the dialog is shown or created, so the later
				// open_time_start and box_open refresh events read this slot.
				Popup_Randombox._SlotNumber = 0;
				if (!RandomBoxSlotManager.Inst.GetSlot(0).IsOpen)
				{
					// The dialog is built from the asset bundle only on the first click, and
					// OnRandomBoxCallback caches it. Later clicks reactivate the cached dialog,
					// refresh its button, remaining time and crown text, and register it as a
					// popup again.
					if (this.dialog_randombox == null)
					{
						base.StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_dialogue_randombox", new Action<GameObject, string, string>(this.OnRandomBoxCallback)));
					}
					else
					{
						this.dialog_randombox.gameObject.SetActive(true);
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetDialogButton();
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetRemainTime();
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetReqCrown();
						MainGame.Inst.AddPopup(PopupKind.RandomBox_dialogue, this.dialog_randombox.gameObject);
					}
				}
				else
				{
					// An opened slot is handled without the dialog: SetSlotOpen and ResetSlot are
					// called on it and the slot is redrawn. _SlotNumber was just set to 0, so only
					// the slot1_box branch below is taken.
					RandomBoxSlotManager.Inst.SetSlotOpen(Popup_Randombox._SlotNumber, true, false);
					RandomBoxSlotManager.Inst.ResetSlot(Popup_Randombox._SlotNumber);
					int num = Popup_Randombox._SlotNumber;
					if (num != 0)
					{
						if (num != 1)
						{
							if (num == 2)
							{
								this.UIShow(this._slot3_box, RandomBoxSlotManager.Inst.GetSlot(0));
							}
						}
						else
						{
							this.UIShow(this._slot2_box, RandomBoxSlotManager.Inst.GetSlot(0));
						}
					}
					else
					{
						this.UIShow(this._slot1_box, RandomBoxSlotManager.Inst.GetSlot(0));
					}
				}
			}
		}
		else if (go.name.Equals("slot2_box"))
		{
			if (!RandomBoxSlotManager.Inst.GetSlot(1).IsEmpty)
			{
				Popup_Randombox._SlotNumber = 1;
				if (!RandomBoxSlotManager.Inst.GetSlot(1).IsOpen)
				{
					if (this.dialog_randombox == null)
					{
						base.StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_dialogue_randombox", new Action<GameObject, string, string>(this.OnRandomBoxCallback)));
					}
					else
					{
						this.dialog_randombox.gameObject.SetActive(true);
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetDialogButton();
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetRemainTime();
						this.dialog_randombox.GetComponent<Popup_Randombox>().SetReqCrown();
						MainGame.Inst.AddPopup(PopupKind.RandomBox_dialogue, this.dialog_randombox.gameObject);
					}
				}
				else
				{
					// Same as the slot1_box case with index 1, so only the slot2_box branch is
					// taken.
					RandomBoxSlotManager.Inst.SetSlotOpen(Popup_Randombox._SlotNumber, true, false);
					RandomBoxSlotManager.Inst.ResetSlot(Popup_Randombox._SlotNumber);
					int num2 = Popup_Randombox._SlotNumber;
					if (num2 != 0)
					{
						if (num2 != 1)
						{
							if (num2 == 2)
							{
								this.UIShow(this._slot3_box, RandomBoxSlotManager.Inst.GetSlot(1));
							}
						}
						else
						{
							this.UIShow(this._slot2_box, RandomBoxSlotManager.Inst.GetSlot(1));
						}
					}
					else
					{
						this.UIShow(this._slot1_box, RandomBoxSlotManager.Inst.GetSlot(1));
					}
				}
			}
		}
		else if (go.name.Equals("slot3_box") && !RandomBoxSlotManager.Inst.GetSlot(2).IsEmpty)
		{
			Popup_Randombox._SlotNumber = 2;
			if (!RandomBoxSlotManager.Inst.GetSlot(2).IsOpen)
			{
				if (this.dialog_randombox == null)
				{
					base.StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_dialogue_randombox", new Action<GameObject, string, string>(this.OnRandomBoxCallback)));
				}
				else
				{
					this.dialog_randombox.gameObject.SetActive(true);
					this.dialog_randombox.GetComponent<Popup_Randombox>().SetDialogButton();
					this.dialog_randombox.GetComponent<Popup_Randombox>().SetRemainTime();
					this.dialog_randombox.GetComponent<Popup_Randombox>().SetReqCrown();
					MainGame.Inst.AddPopup(PopupKind.RandomBox_dialogue, this.dialog_randombox.gameObject);
				}
			}
			else
			{
				// Same handling for index 2; the switch lands on slot3_box.
				RandomBoxSlotManager.Inst.SetSlotOpen(Popup_Randombox._SlotNumber, true, false);
				RandomBoxSlotManager.Inst.ResetSlot(Popup_Randombox._SlotNumber);
				switch (Popup_Randombox._SlotNumber)
				{
				case 0:
					this.UIShow(this._slot1_box, RandomBoxSlotManager.Inst.GetSlot(2));
					break;
				case 1:
					this.UIShow(this._slot2_box, RandomBoxSlotManager.Inst.GetSlot(2));
					break;
				case 2:
					this.UIShow(this._slot3_box, RandomBoxSlotManager.Inst.GetSlot(2));
					break;
				}
			}
		}
	}

	/// <summary>
	/// Completes the first asynchronous dialog load. The Popup_Randombox component added here is
	/// cached in dialog_randombox for reuse and filled with button, remaining time and crown text.
	/// The object is then placed under this menu's parent at unit scale and registered as a popup.
	/// </summary>
	private void OnRandomBoxCallback(GameObject obj, string asset_bundle_name, string asset_name)
	{
		this.dialog_randombox = new WeakReference(obj.AddComponent<Popup_Randombox>()).Target as Popup_Randombox;
		this.dialog_randombox.GetComponent<Popup_Randombox>().SetDialogButton();
		this.dialog_randombox.GetComponent<Popup_Randombox>().SetRemainTime();
		this.dialog_randombox.GetComponent<Popup_Randombox>().SetReqCrown();
		obj.transform.parent = base.transform.parent;
		obj.SetActive(true);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(1f, 1f, 1f);
		MainGame.Inst.AddPopup(PopupKind.RandomBox_dialogue, this.dialog_randombox.gameObject);
		Debug.Log("OnRandomBoxCallback");
	}

	private Popup_Randombox dialog_randombox;

	private GameObject _slot1_box;

	private GameObject _slot2_box;

	private GameObject _slot3_box;
}
