/*
 * Counts down one slot's remaining open time in hours, minutes and seconds. SetTimer splits a
 * second count and enables ticking. Each DoUpdate call then advances at most one second, once more
 * than a second has passed since the last tick, and redraws the time and crown labels. When the
 * countdown passes zero it marks the slot through RandomBoxSlotManager, refreshes the owning menu
 * and clears IsTimeChecking.
 */
using UnityEngine;

public class Menu_MainMenu_RandomBoxTimer
{
	public Menu_MainMenu_RandomBoxTimer(int slot, Menu_MainMenu_RandomBox parent, UILabel timeUI, UILabel crownUI)
	{
		this._slot = slot;
		this._parentSlot = parent;
		this._timeUI = timeUI;
		this._crownUI = crownUI;
	}

	public bool IsUpdate
	{
		get;
		set;
	}

	private void DoStart()
	{
		this.IsUpdate = false;
	}

	/// <summary>
	/// Crowns still required, scaled by remaining time over openRemainTime and rounded up. For
	/// example, reqCrown 5, openRemainTime 600 and 450 seconds elapsed give 150/600 × 5 = 1.25,
	/// which rounds up to 2.
	/// </summary>
	private int GetCrownByRatio()
	{
		RandomBoxSlotManager.SlotInfo slot = RandomBoxSlotManager.Inst.GetSlot(this._slot);
		int realTimeToSecond = RandomBoxSlotManager.Inst.GetRealTimeToSecond();
		float num = (float)(realTimeToSecond - slot.boxOpenTime);
		float num2 = (float)slot.openRemainTime - num;
		if (num2 < 0f)
		{
			num2 = 0f;
		}
		float num3 = num2 / (float)slot.openRemainTime;
		float f = num3 * (float)slot.reqCrown;
		return Mathf.CeilToInt(f);
	}

	public void DoUpdate()
	{
		if (!this.IsUpdate)
		{
			return;
		}
		// start_s is reset to the tick's time rather than advanced by one second, so each tick
		// waits at least a full second after the previous one.
		if (this.start_s + 1f < Time.time)
		{
			this.left_second--;
			if (this.left_second < 0)
			{
				this.left_second = 59;
				this.left_minute--;
				if (this.left_minute < 0)
				{
					this.left_minute = 59;
					this.left_hour--;
					// The countdown ends one tick after 00:00:00 is shown, when the borrow runs
					// past the hours. If no crowns remain by ratio, SetSlotTimeStop is also
					// called.
					if (this.left_hour < 0)
					{
						this.left_hour = 0;
						RandomBoxSlotManager.Inst.SetSlotOpen(this._slot, false, false);
						this._parentSlot.RefreshUI(string.Empty);
						Menu_MainMenu_RandomBox.IsTimeChecking = false;
						this.IsUpdate = false;
						int crownByRatio = this.GetCrownByRatio();
						if (crownByRatio <= 0)
						{
							RandomBoxSlotManager.Inst.SetSlotTimeStop(this._slot);
						}
						return;
					}
				}
			}
			this.start_s = Time.time;
			string text = this.left_hour.ToString();
			if (this.left_hour < 10)
			{
				text = "0" + text;
			}
			string text2 = this.left_minute.ToString();
			if (this.left_minute < 10)
			{
				text2 = "0" + text2;
			}
			string text3 = this.left_second.ToString();
			if (this.left_second < 10)
			{
				text3 = "0" + text3;
			}
			this._timeUI.text = string.Concat(new string[]
			{
				text,
				":",
				text2,
				":",
				text3
			});
			this._crownUI.text = this.GetCrownByRatio().ToString();
		}
	}

	/// <summary>
	/// Example: 3725 seconds becomes 62 minutes and 5 seconds, then 1 hour, 2 minutes and 5
	/// seconds.
	/// </summary>
	public void SetTimer(int second)
	{
		this.left_hour = 0;
		if (second < 60)
		{
			this.left_minute = 0;
			this.left_second = second;
		}
		else
		{
			this.left_minute = second / 60;
			this.left_second = second % 60;
		}
		if (this.left_minute < 60)
		{
			this.left_hour = 0;
		}
		else
		{
			this.left_hour = this.left_minute / 60;
			this.left_minute %= 60;
		}
		this.start_s = Time.time;
		this.IsUpdate = true;
	}

	public static void GetDevideSecond(int second, out int o_hour, out int o_minute, out int o_second)
	{
		if (second < 60)
		{
			o_minute = 0;
			o_second = second;
		}
		else
		{
			o_minute = second / 60;
			o_second = second % 60;
		}
		if (o_minute < 60)
		{
			o_hour = 0;
		}
		else
		{
			o_hour = o_minute / 60;
			o_minute %= 60;
		}
	}

	private int left_hour;

	private int left_minute;

	private int left_second;

	private float start_s;

	private int _slot;

	private Menu_MainMenu_RandomBox _parentSlot;

	private UILabel _timeUI;

	private UILabel _crownUI;
}
