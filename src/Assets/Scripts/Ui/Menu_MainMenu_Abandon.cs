/*
 * Shows one inventory item in a discard popup and removes all of it on confirm. SetAbandonItem
 * must be called before the confirm button is pressed, or type and count keep their defaults.
 */
using System;
using UnityEngine;

public class Menu_MainMenu_Abandon : Menu{
	UISprite _sp_icon;
	UILabel _lb_item;
	int count;
	ITEM_TYPE type;
	
	protected override void DoAwake(){
		_sp_icon = transform.Find("inapp_item/icon").GetComponent<UISprite>();
		_lb_item = transform.Find("back/label_item").GetComponent<UILabel>();
	}
	
	public void SetAbandonItem(Item_Inven item){
		Scriptable_Item skill_scr = MainGame.Inst.GetScriptableObject ("item") as Scriptable_Item;
		_sp_icon.spriteName = item.GetIconName();
		Scriptable_Item_Element element = skill_scr.GetElementByType (item.GetItemType()) as Scriptable_Item_Element;
		_lb_item.text = HelperClass.GetText (element.name_key);
		// The count comes back from the slot's label text. For example, "12" gives count 12, and
		// confirm then calls AddItem(type, -12). Text that is not an integer makes int.Parse
		// throw.
		count = int.Parse(item.GetItemCount());
		type = item.GetItemType();
	}
	
	protected override void DoRefreshUI(string event_name){
	
	}

	protected override void DoShow(){
	}

	protected override void DoStart(){}
	protected override void DoUpdate(){}

	protected override void DoOnButtonUp(GameObject go){
		if(go.name.Equals("btn_close")){
			MainGame.Inst.RemovePopup();
			Show(false, 0.3f);
				
		}
		if(go.name.Equals("btn_abandon_confirm")){
			SavedData.Inst.AddItem(type, -count);

			// Each RemovePopup result has its popup object deactivated, so one confirm closes two
			// popups.
			MainGame.PopupInfo popupInfo = MainGame.Inst.RemovePopup();
			popupInfo.popup.SetActive(false);
			popupInfo = MainGame.Inst.RemovePopup();
			popupInfo.popup.SetActive(false);
		}
	}
}
