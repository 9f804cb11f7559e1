/*
 * Shows the login screen's start buttons and a nickname entry, with the visible buttons chosen
 * from saved login flags when the menu awakens. Awake finds each child widget by name and records
 * the input label's initial text. Pressing btn_confirm rejects unchanged text, then opens a yes/no
 * dialogue. Only a yes answer saves the nickname, hides the nickname panel and calls
 * HeartChargeManager.Inst.FirstChagre.
 */
using UnityEngine;

using DevelopeCommon;

public class Menu_Login : Menu {
	
	protected GameObject _nick_name_root;
	protected UILabel _lb_hi_msg;
	protected UIInput _ui_input;
	protected UIButton _btn_confirm;
	protected UIButton _btn_guest;
	protected UIButton _btn_guest_center;
	protected UIButton _btn_google;
	protected UIButton _btn_google_center;
	protected string _init_input_string = string.Empty;
	
	protected override void DoAwake(){
		_nick_name_root = DevCommon.FindHierachyTmByNameEquals(_transform, "nick_name_root").gameObject;
		_lb_hi_msg = DevCommon.FindHierachyTmByNameEquals(_transform, "lb_hi_msg").GetComponent<UILabel>();
		_ui_input = DevCommon.FindHierachyTmByNameEquals(_transform, "Input").GetComponent<UIInput>();
		_btn_confirm = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_confirm").GetComponent<UIButton>();
		// Must run after _ui_input is found, because btn_confirm compares the current label text
		// against this captured text to spot untouched input.
		_init_input_string = _ui_input.label.text;
		_btn_guest = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_start_guest").GetComponent<UIButton>();
		_btn_guest_center = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_start_guest_center").GetComponent<UIButton>();
		_btn_google = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_start_google").GetComponent<UIButton>();
		_btn_google_center = DevCommon.FindHierachyTmByNameEquals(_transform, "btn_start_google_center").GetComponent<UIButton>();
		
		// A Google login clears the first-lobby flag, so the branches below can only pick the
		// centred Google button. The flag changes in memory only and is not saved here.
		if(SavedData.Inst._user_stat.is_google_login){
			SavedData.Inst._user_stat.is_first_lobby = false;
		}
		
		// Three layouts: first lobby shows only the centred guest button, a non-Google user gets
		// both side buttons, and a Google user gets only the centred Google button.
		if(SavedData.Inst._user_stat.is_first_lobby){
			_btn_guest.gameObject.SetActive(false);
			_btn_guest_center.gameObject.SetActive(true);
			_btn_google.gameObject.SetActive(false);
			_btn_google_center.gameObject.SetActive(false);
		}else if(!SavedData.Inst._user_stat.is_google_login){
			_btn_guest.gameObject.SetActive(true);	
			_btn_guest_center.gameObject.SetActive(false);
			_btn_google.gameObject.SetActive(true);	
			_btn_google_center.gameObject.SetActive(false);
		}else{
			_btn_guest.gameObject.SetActive(false);
			_btn_guest_center.gameObject.SetActive(false);
			_btn_google.gameObject.SetActive(false);
			_btn_google_center.gameObject.SetActive(true);		
		}
	}
	protected override void DoStart(){
	}
	protected override void DoUpdate(){
	}
	protected override void DoShow(){
	}

	protected override void DoOnButtonUp(GameObject go){
		if(go.name.Equals("btn_confirm")){
			if(_init_input_string.Equals(_ui_input.label.text)){
				ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_invalid_input), true);
				return;
			}
			
			// Empty text is ignored with no message, unless the initial text was also empty, in
			// which case the check above already showed the toast.
			if(_ui_input.label.text.Length > 0){
				// The label text is read when the callback runs, not when the button was pressed.
				// That text becomes both nick_name and user_id before SaveAll persists them.
				System.Action<bool> ret = delegate(bool ret_bool) {
					if(ret_bool == true) {
						SavedData.Inst._user_stat.nick_name = _ui_input.label.text;
						SavedData.Inst._user_stat.user_id = _ui_input.label.text;
						SavedData.Inst.SaveAll();
						_nick_name_root.SetActive(false);
						HeartChargeManager.Inst.FirstChagre();		
						ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_login_click_gamestart_btn), true);
					}
				};
				
				Dialogue.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_check_is_use_this_nickname), DIALOGUE_TYPE.YES_NO, ret, string.Empty, string.Empty, string.Empty);
			}
		}
		
	}

}
