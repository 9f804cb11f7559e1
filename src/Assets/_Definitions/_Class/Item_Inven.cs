/*
 * Wraps one inventory slot's widgets, found by child name under a parent transform, together with
 * the item type it holds. The constructor calls Reset, so every widget starts hidden with type
 * NONE. SetData fills the icon from the "item" scriptable table and the count text.
 */
using UnityEngine;

using DevelopeCommon;

public class Item_Inven {
	UISprite 	_select; 
	UILabel 	_label; 
	UISprite 	_icon; 
	UISprite    _new;
	
	ITEM_TYPE 	_item_type; 
	
	public Item_Inven(Transform parent){ 
		_item_type = ITEM_TYPE.NONE;
		
		_label 	= DevCommon.FindHierachyTmByNameEquals(parent, "Label").GetComponent<UILabel>();
		_icon 	= DevCommon.FindHierachyTmByNameEquals(parent, "icon").GetComponent<UISprite>();
		_select = DevCommon.FindHierachyTmByNameEquals(parent, "select").GetComponent<UISprite>();
		_new = DevCommon.FindHierachyTmByNameEquals(parent, "new").GetComponent<UISprite>();
		Reset();
	}

	public void Reset(){ 
		_item_type = ITEM_TYPE.NONE;
		_label.enabled = false;
		_icon.enabled  = false; 
		_select.enabled = false;
		_new.enabled = false;
	}
	
	public string GetIconName(){
		return _icon.spriteName;
	}
	
	/// <summary>
	/// The count exists only as label text. Readers such as the abandon popup must parse it back
	/// into a number.
	/// </summary>
	public string GetItemCount(){
		return _label.text;
	}
	
	/// <summary>
	/// Shows the label and icon only. The select and new markers keep their current state.
	/// </summary>
	public void SetData(ITEM_TYPE item_type, int count){ 
		_label.enabled = true;
		_icon.enabled  = true; 
		
		Scriptable_Item item_scr = MainGame.Inst.GetScriptableObject ("item") as Scriptable_Item;
		Scriptable_Item_Element item_element = item_scr.GetElementByType (item_type) as Scriptable_Item_Element;
		
		_icon.spriteName = item_element.icon; 
		_label.text = count.ToString();
		_item_type = item_type;
	}
	
	public void Select(bool is_select){ 
		if(is_select){ 
			_select.enabled = true; 
		}else{ 
			_select.enabled= false; 
		}
	}
	
	public ITEM_TYPE GetItemType(){
		return _item_type;
	}
}
