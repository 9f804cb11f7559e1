/*
 * Wraps one boss selection button found by name under a given root. The constructor resolves the
 * sprite, its button, the lock overlay and two labels once. The other methods only restyle those
 * cached references for the locked or unlocked state, the boss name and the clear count.
 */
using System;
using DevelopeCommon;
using UnityEngine;

[Serializable]
public struct BossBtn
{
	public BossBtn(Transform t, int boss_num)
	{
		// For boss_num 3 the searched child is named btn_boss_3; the lock, name and clear-count
		// children are then looked up under that button rather than under t.
		string text = string.Format("btn_boss_{0}", boss_num);
		this._sp_btn = new WeakReference(DevCommon.FindHierachyTmByNameEquals(t, text).GetComponent<UISprite>()).Target as UISprite;
		this._btn = new WeakReference(this._sp_btn.GetComponent<UIButton>()).Target as UIButton;
		this._lock_go = DevCommon.FindHierachyTmByNameEquals(this._sp_btn.transform, "lock").gameObject;
		this._label = new WeakReference(DevCommon.FindHierachyTmByNameEquals(this._sp_btn.transform, "name").GetComponent<UILabel>()).Target as UILabel;
		this._label_boss_stage_clear_count = new WeakReference(DevCommon.FindHierachyTmByNameEquals(this._sp_btn.transform, "lb_clear_count").GetComponent<UILabel>()).Target as UILabel;
		this._is_selected = false;
	}

	public void UnLock()
	{
		this._sp_btn.color = Color.white;
		this._btn.isEnabled = true;
		this._lock_go.SetActive(false);
	}

	public void Lock()
	{
		// Grey tint, disabled input and a visible lock overlay together mark the boss as
		// unavailable; UnLock reverses all three.
		this._sp_btn.color = Color.gray;
		this._btn.isEnabled = false;
		this._lock_go.SetActive(true);
	}

	public void SetData(string boss_name)
	{
		this._label.text = boss_name;
	}

	public void SetBossStageClearCount(int boss_stage_clear_count)
	{
		this._label_boss_stage_clear_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_boss_stage_clear_count), boss_stage_clear_count);
	}

	public UISprite _sp_btn;

	public UIButton _btn;

	public GameObject _lock_go;

	public UILabel _label;

	public UILabel _label_boss_stage_clear_count;

	private bool _is_selected;
}
