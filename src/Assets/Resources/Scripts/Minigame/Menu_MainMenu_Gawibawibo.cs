/*
 * Runs a three-choice hand game against an NPC in which the player stakes spirit, then doubles a
 * pending reward with each consecutive win. DoAwake caches the child widgets by name, and OnEnable
 * resets the streak and view each time the menu opens. DoOnButtonUp routes button presses: a fresh
 * start spends one ABC_count and the stake, and a choice button hands off to select_GawiBawiBo,
 * which reads the NPC pick and settles the round. DoUpdate runs the timed parts: the cycling
 * highlight while a choice is awaited, hiding the consume indicator, and reopening the round two
 * seconds after a draw. Exiting pays out cur_get_spirit when win_count is positive and saves
 * through SavedData.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_MainMenu_Gawibawibo : Menu
{
	/// <summary>
	/// NONE is the value before any pick and after retry; select_GawiBawiBo compares the other
	/// three, and each of them beats exactly one other.
	/// </summary>
	public enum GAWI_BAWI_BO
	{
		NONE = 0,
		GAWI,
		BAWI,
		BO,
	}

	private GameObject _btn_gawibawibo_root;
	private UIButton _btn_start;
	private UIButton _btn_close;
	private UIButton _btn_free;
	
	private UIButton _btn_gawi;
	private UIButton _btn_bawi;
	private UIButton _btn_bo;
	
	private Ngui_Tween_Play gawibawibo_left;
	private Ngui_Tween_Play gawibawibo_right;
	
	private UIButton _btn_retry;
	private UIButton _btn_quit;
	private UIButton _btn_quit_center;

	private Gawibawibo_Rotate npc;

	/// <summary>
	/// Stake deducted from spirit on each fresh start, and the base value that cur_get_spirit
	/// resets to.
	/// </summary>
	private int _batting_spirit = 100;

	private TextBox textbox;
	
	private Transform play_count;
	private UILabel challenge_count;

	private GameObject consume;
	/// <summary>
	/// Set when a fresh start shows the consume indicator; DoUpdate hides it once consumeLabelTime
	/// is more than 1.5 seconds old.
	/// </summary>
	private bool IsConsumeShow;
	private float consumeLabelTime;

	private Transform Desc;
	private UILabel continue_win;

	/// <summary>
	/// Length of the current win streak. While it is positive, exit pays out cur_get_spirit and
	/// start continues the streak without any charge.
	/// </summary>
	private int win_count;

	private GameObject get_sprit;

	private GameObject _desc_root;
	private GameObject _window_result;
	private TweenScale _tw_window_result;
	private UILabel _lb_result;

	private GAWI_BAWI_BO _gawi_bawi_bo;

	/// <summary>
	/// Reward the player collects by exiting now: 100, then 200 after one win, 400 after two, and
	/// so on.
	/// </summary>
	private int cur_get_spirit;

	/// <summary>
	/// Which highlight is shown while waiting for a choice: 1 for gawi, 2 for bawi, 3 for bo.
	/// </summary>
	private int select_effect_index = 1;

	private bool? _is_win = null;

	/// <summary>
	/// A draw sets these; DoUpdate reopens the round once drawwait is more than 2 seconds old.
	/// </summary>
	private bool isDrawCheck = false;
	private float drawwait = 0.0f;

	private TweenAlpha ts_gawi_effect;
	private TweenAlpha ts_bawi_effect;
	private TweenAlpha ts_bo_effect;
	private float select_effect_time = 0.0f;
	bool is_select_effect = false;

	/// <summary>
	/// Caches every child widget by name once, and the other methods assume these references are
	/// set. It also starts with the choice buttons locked and all highlights hidden.
	/// </summary>
	protected override void DoAwake()
	{
		npc = DevCommon.FindHierachyTmByNameEquals (_transform, "ai_player").GetComponent<Gawibawibo_Rotate> ();
		_btn_gawi = DevCommon.FindHierachyTmByNameEquals (_transform, "gawi_btn").GetComponent<UIButton> ();
		_btn_bawi = DevCommon.FindHierachyTmByNameEquals (_transform, "bawi_btn").GetComponent<UIButton> ();
		_btn_bo = DevCommon.FindHierachyTmByNameEquals (_transform, "bo_btn").GetComponent<UIButton> ();
		textbox = DevCommon.FindHierachyTmByNameEquals (_transform, "Text_Box").GetComponent<TextBox>();
		_btn_start = DevCommon.FindHierachyTmByNameEquals (_transform, "btn_start").GetComponent<UIButton>();
		
		_btn_close = DevCommon.FindHierachyTmByNameEquals (_transform, "btn_exit").GetComponent<UIButton>();
		_btn_free = DevCommon.FindHierachyTmByNameEquals (_transform, "btn_free").GetComponent<UIButton>();

		play_count = DevCommon.FindHierachyTmByNameEquals(_transform, "play_count");

		ts_gawi_effect = DevCommon.FindHierachyTmByNameEquals(_transform, "select_effect_gawi").GetComponent<TweenAlpha>();
		ts_bawi_effect = DevCommon.FindHierachyTmByNameEquals(_transform, "select_effect_bawi").GetComponent<TweenAlpha>();
		ts_bo_effect = DevCommon.FindHierachyTmByNameEquals(_transform, "select_effect_bo").GetComponent<TweenAlpha>();

		challenge_count = play_count.Find("Label").gameObject.GetComponent<UILabel>();

		// The consume indicator belongs to the Consume_Spirit component on the start button; this
		// menu only toggles it.
		consume = _btn_start.gameObject.GetComponent<Consume_Spirit>().consume;

		Desc = DevCommon.FindHierachyTmByNameEquals(_transform, "Win_Desc");
		continue_win = Desc.Find("Label").gameObject.GetComponent<UILabel>();

		get_sprit = _btn_close.transform.Find("Get_Spirit").gameObject;

		challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_count), SavedData.Inst._user_stat.ABC_count);
		setGawiBawiBoButtonEnable(false);
		ts_gawi_effect.gameObject.SetActive(false);
		ts_bawi_effect.gameObject.SetActive(false);
		ts_bo_effect.gameObject.SetActive(false);

		continue_win.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_currently), 0);

		cur_get_spirit = _batting_spirit;
	}

	void Delayed_SetDragAmount(DevelopeCommon.DelayParam obj)
	{
		
	}	

	/// <summary>
	/// Runs on every activation, so any streak and pending reward are cleared whenever the menu
	/// opens again. The choice icons start in their "(on)" look, and the NPC result art is hidden.
	/// </summary>
	void OnEnable()
	{
		_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(on)";
		_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(on)";
		_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(on)";
		_btn_start.transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = "START";
		_btn_close.transform.Find ("Label").gameObject.GetComponent<UILabel>().text = HelperClass.GetText(ENUM_TEXT.id_text_rsp_EXIT);

		npc.Objs[0].SetActive(false);
		npc.Objs[1].SetActive(false);
		npc.Objs[2].SetActive(false);

		npc.result_gawi.gameObject.SetActive (false);
		npc.result_bawi.gameObject.SetActive (false);
		npc.result_bo.gameObject.SetActive (false);
		npc.result_effect.gameObject.SetActive(false);

		textbox.result_desc.gameObject.SetActive(false);
		textbox.desc.gameObject.SetActive(true);

		win_count = 0;
		cur_get_spirit = _batting_spirit;
		continue_win.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_currently), 0);
		get_sprit.SetActive(false);
	}

	/// <summary>
	/// The free button appears only when ABC_count is exactly 0. The same check repeats in DoStart
	/// and after every round that is not a draw.
	/// </summary>
	protected override void DoShow()
	{
		if(SavedData.Inst._user_stat.ABC_count == 0){
			_btn_free.gameObject.SetActive(true);
		} else {
			_btn_free.gameObject.SetActive(false);
		}
	}

	protected override void DoStart()
	{
		if(SavedData.Inst._user_stat.ABC_count == 0){
			_btn_free.gameObject.SetActive(true);
		} else {
			_btn_free.gameObject.SetActive(false);
		}
	}

	protected override void DoUpdate()
	{
		// Advances the highlight every 0.1 seconds, hiding the previous one and showing the next.
		// Example: at index 3 it increments to 4, wraps to 1, hides bo and shows gawi.
		if(is_select_effect && select_effect_time + 0.1f < Time.time){
			select_effect_index++;
			if(select_effect_index == 4) {
				select_effect_index = 1;
			} 

			switch (select_effect_index) {
			case 1:
				ts_bo_effect.gameObject.SetActive(false);
				ts_gawi_effect.gameObject.SetActive(true);
				break;		
			case 2:
				ts_gawi_effect.gameObject.SetActive(false);
				ts_bawi_effect.gameObject.SetActive(true);
				break;		
			case 3:
				ts_bawi_effect.gameObject.SetActive(false);
				ts_bo_effect.gameObject.SetActive(true);
				break;		
			}
			select_effect_time = Time.time;
		}


		if(IsConsumeShow && consumeLabelTime + 1.5f < Time.time){
			IsConsumeShow = false;
			consume.SetActive(false);
		}
		// Restarts the choice after a draw without spending a challenge or spirit. Start and exit
		// stay disabled, so only a choice button can end the wait.
		if(isDrawCheck && drawwait + 2 < Time.time){
			Debug.Log("비긴 후 다시");
			ts_gawi_effect.gameObject.SetActive(true);
			select_effect_time = Time.time;
			is_select_effect = true;
			select_effect_index = 1;
			npc.SetPlay(true);
			setGawiBawiBoButtonEnable(true);
			_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(off)";
			_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(off)";
			_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(off)";
			npc.result_gawi.gameObject.SetActive (false);
			npc.result_bawi.gameObject.SetActive (false);
			npc.result_bo.gameObject.SetActive (false);
			npc.result_effect.gameObject.SetActive(false);
			_btn_start.isEnabled = false;
			_btn_close.isEnabled = false;
			isDrawCheck = false;
		}
	}

	/// <summary>
	/// Rewrites the challenge label from ABC_count, for callers that change that value outside this
	/// menu.
	/// </summary>
	public void Challenge_Count_Refresh(){
		challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_count), SavedData.Inst._user_stat.ABC_count);
	}

	/// <summary>
	/// Dispatches on the pressed object's name, and each branch returns after handling its button.
	/// </summary>
	protected override void DoOnButtonUp(GameObject go)
	{	
		if (go.name.Equals ("btn_exit")) {
			// Pays the streak reward only if at least one win is pending. ABC_win is reset to 0
			// and saved on every exit.
			if(win_count > 0) {
				SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, cur_get_spirit);
				SavedData.Inst.AddVersionUp();
				SavedData.Inst.SaveAll();
				
				Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
			}
			MainGame.Inst.RemovePopup ();
			gameObject.SetActive (false);
			SavedData.Inst._user_stat.ABC_win = 0;
			SavedData.Inst.AddVersionUp();
			SavedData.Inst.SaveAll();
			return;
		} 

		if (go.name.Equals ("btn_start")) {
			// At least 100 spirit is required before any state changes, even when continuing a
			// streak.
			if(SavedData.Inst._user_stat.spirit_count < 100) 
			{
				ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_not_enough_spirit),true);
				return;
			}
			
			get_sprit.SetActive(false);
			// Continuing a streak reopens the round without spending ABC_count or spirit; only the
			// reward already doubled is at risk.
			if(win_count > 0){
				npc.SetPlay(true);
				setGawiBawiBoButtonEnable(true);
				_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(off)";
				_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(off)";
				_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(off)";
				npc.result_gawi.gameObject.SetActive (false);
				npc.result_bawi.gameObject.SetActive (false);
				npc.result_bo.gameObject.SetActive (false);
				npc.result_effect.gameObject.SetActive(false);
				_btn_start.isEnabled = false;
				_btn_close.isEnabled = false;
				ts_gawi_effect.gameObject.SetActive(true);
				select_effect_time = Time.time;
				is_select_effect = true;
				select_effect_index = 1;
				return;
			}

			// A fresh start needs a remaining challenge and spends exactly one, updating the label
			// and briefly showing the consume indicator.
			if(SavedData.Inst._user_stat.ABC_count <= 0){
				ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_rsp_warning_into), true);
				return;
			}
			ts_gawi_effect.gameObject.SetActive(true);
			select_effect_time = Time.time;
			is_select_effect = true;
			select_effect_index = 1;
			SavedData.Inst._user_stat.ABC_count = SavedData.Inst._user_stat.ABC_count - 1;
			consumeLabelTime = Time.time;
			consume.SetActive(true);
			IsConsumeShow = true;
			challenge_count.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_count), SavedData.Inst._user_stat.ABC_count);
			npc.SetPlay(true);

			int sum = SavedData.Inst._user_stat.spirit_count;
			
			if(sum < 100) 
			{
				ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText(ENUM_TEXT.id_text_not_enough_spirit),100), true);
			} else {
				// Deducts the stake, saves, and broadcasts a spirit refresh before unlocking the
				// choice buttons. Start and exit stay disabled until the round resolves.
				SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, -_batting_spirit);
				SavedData.Inst.AddVersionUp();
				SavedData.Inst.SaveAll();
				Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
				setGawiBawiBoButtonEnable(true);
				_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(off)";
				_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(off)";
				_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(off)";
				npc.result_gawi.gameObject.SetActive (false);
				npc.result_bawi.gameObject.SetActive (false);
				npc.result_bo.gameObject.SetActive (false);
				npc.result_effect.gameObject.SetActive(false);

				textbox.result_desc.gameObject.SetActive(false);
				textbox.desc.gameObject.SetActive(true);

				_btn_start.isEnabled = false;
				_btn_close.isEnabled = false;
			}
			return;
		}
		
		// Each choice button records the pick before select_GawiBawiBo reads it.
		if (go.name.Equals ("gawi_btn")) {
			_gawi_bawi_bo = GAWI_BAWI_BO.GAWI;
			select_GawiBawiBo();
			return;
		} 

		if (go.name.Equals ("bawi_btn")) {
			_gawi_bawi_bo = GAWI_BAWI_BO.BAWI;
			select_GawiBawiBo();
			return;
		}

		if (go.name.Equals ("bo_btn")) {
			_gawi_bawi_bo = GAWI_BAWI_BO.BO;
			select_GawiBawiBo();
			return;
		}

		if (go.name.Equals ("btn_retry")) {
			_gawi_bawi_bo = GAWI_BAWI_BO.NONE;
			_btn_gawibawibo_root.SetActive(true);
			setGawiBawiBoButtonEnable(true);
			_window_result.SetActive(false);
			return;
		} 

		// Opens a rewarded ad under the "challenge" placement and hides the free button right
		// away, so it cannot be pressed twice.
		if (go.name.Equals ("btn_free")) {
			MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("challenge", -1);
			_btn_free.gameObject.SetActive(false);
			return;
		}
	}

	/// <summary>
	/// Settles a round. It stops the highlight and locks the choices, marks the player's pick
	/// "(on)", stops the NPC and reads its pick, then shows draw, win or loss. Finally it marks the
	/// NPC's choice art with the matching suffix.
	/// </summary>
	void select_GawiBawiBo()
	{
		is_select_effect = false;
		ts_gawi_effect.gameObject.SetActive(false);
		ts_bawi_effect.gameObject.SetActive(false);
		ts_bo_effect.gameObject.SetActive(false);

		setGawiBawiBoButtonEnable (false);
		_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(off)";
		_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(off)";
		_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(off)";
		npc.result_effect.gameObject.SetActive(true);

		switch (_gawi_bawi_bo) {
		case GAWI_BAWI_BO.GAWI:
			_btn_gawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_가위(on)";
			break;
		case GAWI_BAWI_BO.BAWI:
			_btn_bawi.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_주먹(on)";
			break;
		case GAWI_BAWI_BO.BO:
			_btn_bo.transform.Find ("Sprite").GetComponent<UISprite> ().spriteName = "icon_small_보(on)";
			break;
		}

		npc.SetPlay (false);
		textbox.result_desc.gameObject.SetActive(true);
		textbox.desc.gameObject.SetActive(false);

		GAWI_BAWI_BO npc_select = npc.GetNPCSelect ();
		Debug.Log ("npc select : " + npc_select);

		string index = string.Empty;
		// A draw changes no counters and leaves start and exit disabled; DoUpdate reopens the
		// choice two seconds later.
		if (_gawi_bawi_bo == npc_select) {
			Debug.Log ("비김");
			npc.result_effect.spriteName = "draw_effect";
			index = "(draw)";
			textbox.result_back.spriteName = "draw_text-effect";
			textbox.result_text.text = "DRAW!";
			isDrawCheck = true;
			drawwait = Time.time;
		} else {
			// GAWI beats BO, BAWI beats GAWI, and BO beats BAWI. Any other unequal pair is a loss.
			if (_gawi_bawi_bo == GAWI_BAWI_BO.GAWI && npc_select == GAWI_BAWI_BO.BO ||
				_gawi_bawi_bo == GAWI_BAWI_BO.BAWI && npc_select == GAWI_BAWI_BO.GAWI ||
				_gawi_bawi_bo == GAWI_BAWI_BO.BO && npc_select == GAWI_BAWI_BO.BAWI
				) {		
				Debug.Log ("이김");
				npc.result_effect.spriteName = "win_effect";
				index = "(win)";
				textbox.result_back.spriteName = "win_text-effect";
				textbox.result_text.text = "WIN!";
				_btn_start.isEnabled = true;
				_btn_close.isEnabled = true;
				win_count++;
				// Doubles the pending reward. Example: 100 becomes 200 after the first win, then
				// 400 and 800 after three wins in a row.
				cur_get_spirit = cur_get_spirit*2;
				_btn_start.transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = HelperClass.GetText(ENUM_TEXT.id_text_rsp_challenge);
				_btn_close.transform.Find ("Label").gameObject.GetComponent<UILabel>().text = HelperClass.GetText(ENUM_TEXT.id_text_rsp_giveup);
				textbox.result_desc.gameObject.GetComponent<UILabel>().text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_currently_spirit), cur_get_spirit);
				get_sprit.SetActive(true);
				DailyMission.Inst.AddMissionCount(MISSION_TYPE.GAWI_BAWI_BO_PLAY, 1);
			} else {
				// A loss resets the reward to 100 and the streak to 0, so the next start is a
				// fresh paid challenge.
				cur_get_spirit = 100;
				Debug.Log ("짐");
				npc.result_effect.spriteName = "lose_effect";
				index = "(lose)";
				textbox.result_back.spriteName = "lose_text-effect";
				textbox.result_text.text = "LOSE!";
				_btn_start.isEnabled = true;
				_btn_close.isEnabled = true;
				win_count = 0;
				_btn_start.transform.Find ("Label").gameObject.GetComponent<UILabel> ().text =  "START";
				_btn_close.transform.Find ("Label").gameObject.GetComponent<UILabel>().text = HelperClass.GetText(ENUM_TEXT.id_text_rsp_EXIT);
				textbox.result_desc.gameObject.GetComponent<UILabel>().text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_currently_spirit), 0);
			}

			
			if(SavedData.Inst._user_stat.ABC_count == 0) {
				_btn_free.gameObject.SetActive(true);
			} else {
				_btn_free.gameObject.SetActive(false);
			}

			// Stores the streak in ABC_win only when it exceeds the stored value. Exit resets
			// ABC_win to 0, so it holds the best streak since the last exit.
			if(SavedData.Inst._user_stat.ABC_win < win_count){
				SavedData.Inst._user_stat.ABC_win = win_count;
				SavedData.Inst.AddVersionUp();
				SavedData.Inst.SaveAll();
			}
			continue_win.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_rsp_currently), win_count);
		}

		// The suffix picked above ("(draw)", "(win)" or "(lose)") is appended to the big sprite
		// name of the NPC's choice, and only that choice's art is shown.
		switch (npc_select) {
		case GAWI_BAWI_BO.GAWI:
			npc.result_gawi.gameObject.SetActive (true);
			npc.result_gawi.spriteName = "icon_big_가위"+index;
			break;
		case GAWI_BAWI_BO.BAWI:
			npc.result_bawi.gameObject.SetActive (true);
			npc.result_bawi.spriteName = "icon_big_주먹"+index;
			break;
		case GAWI_BAWI_BO.BO:
			npc.result_bo.gameObject.SetActive (true);
			npc.result_bo.spriteName = "icon_big_보"+index;
			break;
		}
	}

	/// <summary>
	/// All three choice buttons are always toggled together.
	/// </summary>
	void setGawiBawiBoButtonEnable(bool is_enable){
		_btn_gawi.isEnabled = is_enable;
		_btn_bawi.isEnabled = is_enable;
		_btn_bo.isEnabled = is_enable;
	}
}
