/*
 * Wraps one hero skill button built from a skill table element. A "label" child marks an elemental
 * skill: its count comes from the saved inventory, and the button locks with the touch overlay
 * while the count is below the element's cost. Without a label it is an action button, and Use
 * spends nothing. Use deducts the cost, saves at once and re-reads the count. The fill methods
 * expose the main sprite's fillAmount so the caller can drive a cooldown.
 */
using UnityEngine;

using DevelopeCommon;

public class Skill_Btn  {

	private GameObject _gameobject = null;

	private ITEM_TYPE _elemental_type = ITEM_TYPE.NOT_ELEMENTAL;

	private UIButton _btn = null;
	private UISprite _sp_btn = null;
	private UISprite _sp_btn_back = null;
	private UISprite _sp_touch = null;
	private UISprite _sp_lock = null;
	
	private UISprite _sp_elemental_icon = null;
	private UILabel _lb_elemental_count = null;

	private int _cur_elemental = 0;
	private int _cost_elemental = 0;

	private bool _is_action_skill_btn = false;

	private string icon_name;

	public Skill_Btn(Transform parent, Scriptable_HeroSkill_Element element)
	{
		_gameobject = parent.gameObject;
		_elemental_type = element.elemental_type;

		_btn = parent.GetComponent<UIButton>();
		_sp_btn = parent.GetComponent<UISprite>();
		_sp_btn_back = parent.FindHierachyTmByNameEquals("back").GetComponent<UISprite>();
		// The touch child is optional, and later overlay updates in this method and EnableButton
		// check for null.
		if ( parent.FindHierachyTmByNameEquals("touch") != null)
		{
			_sp_touch = parent.FindHierachyTmByNameEquals("touch").GetComponent<UISprite>();	
		}

		_sp_lock = _sp_btn_back.transform.FindHierachyTmByNameEquals("lock").GetComponent<UISprite>();

		icon_name = element.icon;


		if( parent.FindHierachyTmByNameEquals("elemental") != null)
			_sp_elemental_icon = parent.FindHierachyTmByNameEquals("elemental").GetComponent<UISprite>();

		// Only the four elemental types pick an icon; NOT_ELEMENTAL or any other type leaves the
		// elemental sprite as it is.
		if( _elemental_type == ITEM_TYPE.ELEMENTAL_EARTH )
			_sp_elemental_icon.spriteName = "icon_elemental_earth";
		else if( _elemental_type == ITEM_TYPE.ELEMENTAL_FIRE )
			_sp_elemental_icon.spriteName = "icon_elemental_fire";
		else if( _elemental_type == ITEM_TYPE.ELEMENTAL_WATER )
			_sp_elemental_icon.spriteName = "icon_elemental_water";
		else if( _elemental_type == ITEM_TYPE.ELEMENTAL_WIND )
			_sp_elemental_icon.spriteName = "icon_elemental_wind";


		_sp_btn.spriteName = element.icon;
		_sp_btn_back.spriteName = element.icon;

		_btn.normalSprite = element.icon;
		_btn.hoverSprite = element.icon;
		_btn.pressedSprite = element.icon;
		_btn.disabledSprite = element.icon;

		if( _sp_touch != null )
			_sp_touch.enabled =false;

		if( parent.FindHierachyTmByNameEquals("label") != null)
			_lb_elemental_count = parent.FindHierachyTmByNameEquals("label").GetComponent<UILabel>();
	
		// Whether a label child exists decides the mode. For action buttons cur and cost both stay
		// 0, so IsOperation returns true and the cost check in EnableButton never blocks.
		if( _lb_elemental_count != null )
		{
			_cur_elemental = SavedData.Inst.GetInvenItemCount(_elemental_type);
			_cost_elemental = element.elemental_cost;

			_lb_elemental_count.text = _cur_elemental.ToString();

			// Example: 2 in the inventory against a cost of 3 starts the button disabled with the
			// overlay shown.
			if( _cur_elemental < _cost_elemental )
			{
				_btn.isEnabled = false;
				_sp_touch.enabled = true;
			}
				
		}else{
			_is_action_skill_btn = true;
		}


	}

	/// <summary>
	/// Puts the original skill icon back on every sprite and button state and refreshes the count
	/// from saved data.
	/// </summary>
	public void ResetUsedElemental()
	{
		_sp_btn.spriteName = icon_name;
		_sp_btn_back.spriteName = icon_name;

		_btn.normalSprite = icon_name;
		_btn.hoverSprite = icon_name;
		_btn.pressedSprite = icon_name;
		_btn.disabledSprite = icon_name;

		_cur_elemental = SavedData.Inst.GetInvenItemCount(_elemental_type);
		_lb_elemental_count.text = _cur_elemental.ToString();
	}
	
	public void EnableButton( bool is_enable)
	{


		// The cost check overrides the argument: with 1 held and a cost of 3, EnableButton(true)
		// still leaves the button disabled.
		if (_cost_elemental > _cur_elemental)
		{
			_btn.isEnabled = false;
			_sp_touch.enabled = true;
			return;
		}

		_btn.isEnabled = is_enable;

		// While the hero's attack is out of control the overlay is left unchanged, even though the
		// button state itself was updated.
		if( _sp_touch != null )
			if( MainGame.Inst.HeroMain.IsAttackOutOfControl() == false)
				_sp_touch.enabled = (is_enable == false);
	}

	public void SkillLock(bool is_lock)
	{
		_sp_lock.gameObject.SetActive(is_lock);
	}

	public void FillAmound( float fill_amount)
	{
		_sp_btn.fillAmount = fill_amount;
	}

	public void AddFillAmound( float fill_amount)
	{
		_sp_btn.fillAmount += fill_amount;
	}

	public float GetFillAmount()
	{
		return _sp_btn.fillAmount;
	}

	public void Use()
	{
		if( _is_action_skill_btn == false )
		{
			// Passing the negated cost to AddItem deducts it, and SaveAll stores the new total
			// immediately. The count is then read back rather than computed.
			SavedData.Inst.AddItem(_elemental_type, -_cost_elemental);
			SavedData.Inst.SaveAll();
			
			_cur_elemental = SavedData.Inst.GetInvenItemCount(_elemental_type);
			_lb_elemental_count.text = _cur_elemental.ToString();
			
			// Example: 5 held, cost 3 leaves 2, and 3 > 2 locks the button after this use.
			if( _cost_elemental > _cur_elemental )
			{
				_btn.isEnabled = false;
				_sp_touch.enabled = true;
			}
		}	
	}

	public bool IsOperation()
	{
		// Equal amounts pass: 3 held against a cost of 3 returns true.
		if( _cost_elemental > _cur_elemental )
		{
			return false;
		}

		return true;
	}
}
