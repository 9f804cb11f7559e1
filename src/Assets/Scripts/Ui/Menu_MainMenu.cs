/*
 * Drives the main lobby menu: it finds its child widgets by path in DoAwake, downloads a banner
 * image and its target link, and redraws the currency, level, hero-job and background widgets from
 * SavedData each time DoRefreshUI runs. DoShow refreshes the screen, shows a one-time
 * version-mismatch toast and hides leftover cloned popups. The public *_new_check methods turn
 * "new" badges on from NewCheckManager flags and clear each flag once it has been shown.
 * DoOnButtonUp picks its action from the pressed object's name, hides the matching badge, and
 * opens shops, ads, the leaderboard or the banner link.
 */
using UnityEngine;
using System;
using System.Collections;
using DevelopeCommon;

public class Menu_MainMenu : Menu{
	protected UIButton 	_btn_left;
	protected UIButton 	_btn_right;
	
	protected UILabel 	_label_spirit;
	protected UILabel 	_label_crown;
	protected UILabel 	_label_heart;
	protected UILabel 	_label_heart_time;
	protected UILabel 	_label_Lv;
	
	protected UISprite 	_sp_job;
	protected UI2DSprite 	_sp_banner;
	protected UIButton		_btn_banner;
	/// <summary>
	/// Stays empty until the banner text download succeeds, so pressing the banner before then does
	/// nothing because IsWebUrl rejects it.
	/// </summary>
	protected string		banner_url = string.Empty;
	protected UILabel 	_lb_job;
	protected UILabel	_lb_google_id;
	protected UILabel	_lb_version;
	protected UILabel	_lb_pet_bubble;
	/// <summary>
	/// Static, so the pet speech-bubble line index is shared by every instance and keeps cycling
	/// when the menu is rebuilt.
	/// </summary>
	protected static int pet_bubblenum;
	//new check GameObject
	protected GameObject	_new_randombox; 
	protected GameObject	_new_hero; 
	protected GameObject	_new_bag; 
	protected GameObject	_new_achievement; 
	
	/// <summary>
	/// One background per map depth (1 to 6); DoRefreshUI keeps at most one of them active.
	/// </summary>
	protected GameObject back_1;
	protected GameObject back_2;
	protected GameObject back_3;
	protected GameObject back_4;
	protected GameObject back_5;
	protected GameObject back_6;
	/// <summary>
	/// Reused for both requests in Download; each new request replaces the previous one.
	/// </summary>
	protected  WWW www;
	protected  bool Is_webview_show;
	protected string url = "http://cdn.example/notice/01.html";
	/// <summary>
	/// Log-only handlers for web view events; each writes the message with its own prefix.
	/// </summary>
	protected void cb(string msg)
	{
		Debug.Log(string.Format("CallFromJS[{0}]", msg));
	}
	
	protected void err(string msg)
	{
		Debug.Log(string.Format("CallOnError[{0}]", msg));
	}
	
	protected void Id(string msg)
	{
		Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
	}
	
	protected void started(string msg)
	{
		Debug.Log(string.Format("CallOnStarted[{0}]", msg));
	}
	
	
	void  OnEnable(){
	}
	
	void  OnDisable(){
	}
	
	protected void SetMargin1(){
		int defHeight = 0;
		if(Screen.height > 720) {
			defHeight = Screen.height - 720;
		}
		
		int topMargin = 0;
		int bottomMargin = 0;
		if(defHeight > 0) {
			topMargin = defHeight/2;
			bottomMargin = defHeight/2;
		}
	}
	
	protected void SetMargin2(){
		float deviceRes = (float)Screen.height / (float)Screen.width;
		float defWidth = Screen.width * 0.5625f;
		
		int topMargin = 0;
		if(deviceRes > 0.5625f && 
		   (int)defWidth < Screen.height) {
			topMargin = Screen.height - (int)defWidth;
			topMargin = (int)(topMargin * 0.5f);
		}
		
		float NativeWidthRatio = 0.7992188f; //418.0f / 523.0f;
		float NativeHeightRatio = 0.108333334f; //52.0f / 480.0f;
		int leftMargin = (int)(Screen.width * NativeWidthRatio);
		int bottomMargin = (int)(defWidth * NativeHeightRatio);
		
		float NativeCloseWidthRatio = 0.1953125f;
		float NativeCloseHeightRatio = 0.11111111f;
		int rightMargin = (int)(Screen.width * (NativeWidthRatio + NativeCloseWidthRatio));
		rightMargin = Screen.width - rightMargin;
		int topMarginClose = (int)(defWidth * (NativeHeightRatio + NativeCloseHeightRatio));
		int bottomMarginClose = (int)defWidth - topMarginClose;
	}
	
	/// <summary>
	/// Fetches the banner image first, then its link text, one after the other; a failed request
	/// skips only its own step. The sprite is cut from the 250x80 region at the texture's
	/// bottom-left, with a bottom-left pivot and 100 pixels per unit, and one copy is shared by the
	/// banner sprite and all four button states.
	/// </summary>
	protected IEnumerator Download()    //Coroutine start
	{
		
		//다운
		www = new WWW("http://cdn.example/notice/origin-google.jpg");
		yield return www;    //Wait for the result
		if ((www.isDone) && (www.error == null)) //성공
		{
			Sprite spt = Sprite.Create(www.texture, new Rect(0, 0, 250, 80), new Vector2(0,0), 100);
			Sprite copySpr = UnityEngine.Object.Instantiate(spt);
			_sp_banner.sprite2D = copySpr;
			_btn_banner.normalSprite2D = copySpr;
			_btn_banner.pressedSprite2D = copySpr;
			_btn_banner.disabledSprite2D = copySpr;
			_btn_banner.hoverSprite2D = copySpr;
		}
		
		www = new WWW("http://cdn.example/notice/origin-google.txt");
		yield return www;    //Wait for the result
		if ((www.isDone) && (www.error == null)) //성공
		{
			banner_url = www.text;
		}
	}
	
	/// <summary>
	/// Accepts only absolute http or https addresses after trimming whitespace; null, empty,
	/// relative paths and other schemes such as mailto all return false.
	/// </summary>
	private static bool IsWebUrl(string value)
	{
		if(string.IsNullOrEmpty(value)){
			return false;
		}
		Uri uri;
		if(!Uri.TryCreate(value.Trim(), UriKind.Absolute, out uri)){
			return false;
		}
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
	}
	
	protected override void DoAwake(){
		Debug.Log("Screen.width" + Screen.width);
		Debug.Log("Screen.height" + Screen.height);
		// The coroutine runs only up to its first yield here, before it touches any field, so the
		// child lookups below are finished by the time the download resumes and writes to
		// _sp_banner and _btn_banner.
		StartCoroutine(Download());
		_btn_left 		= DevCommon.GetChild(_transform, "panel_hero/btn_left").GetComponent<UIButton>();
		_btn_right 		= DevCommon.GetChild(_transform, "panel_hero/btn_right").GetComponent<UIButton>();

		_label_spirit 	= DevCommon.GetChild(_transform, "panel_spirit/label").GetComponent<UILabel>();
		_label_crown 	= DevCommon.GetChild(_transform, "panel_crown/label").GetComponent<UILabel>();
		_label_heart  	= DevCommon.GetChild(_transform, "panel_heart/label").GetComponent<UILabel>();
		_label_heart_time  	= DevCommon.GetChild(_transform, "panel_heart/Time/Label").GetComponent<UILabel>();
		_label_Lv 		= DevCommon.GetChild(_transform, "Panel_Info/Lv").GetComponent<UILabel>();
		
		_sp_job 		= DevCommon.GetChild(_transform, "Panel_Info/Sprite/Sprite").GetComponent<UISprite>();

		_sp_banner 		= DevCommon.GetChild(_transform, "panel_banner/sp_banner").GetComponent<UI2DSprite>();
		// The banner's image and its click target are two components on the same object,
		// sp_banner.
		_btn_banner 		= DevCommon.GetChild(_transform, "panel_banner/sp_banner").GetComponent<UIButton>();
		_lb_job 		= DevCommon.GetChild(_transform, "Panel_Info/Job").GetComponent<UILabel>();
		_lb_google_id 		= DevCommon.GetChild(_transform, "Panel_Info/google_id").GetComponent<UILabel>();
		_lb_version     = DevCommon.GetChild(_transform, "Panel_Info/version").GetComponent<UILabel>();
		_lb_pet_bubble  = DevCommon.GetChild(_transform, "panel_hero/pet_bubble/Label").GetComponent<UILabel>();

		// The heart labels are handed to HeartChargeManager before it recalculates the heart
		// count.
		HeartChargeManager.Inst.SetHeartLabel(_label_heart);
		HeartChargeManager.Inst.SetChargeLabel(_label_heart_time);
		HeartChargeManager.Inst.CurrentTimeHeartCountCalc();

		back_1 = DevCommon.GetChild(_transform, "background_1").gameObject;
		back_2 = DevCommon.GetChild(_transform, "background_2").gameObject;
		back_3 = DevCommon.GetChild(_transform, "background_3").gameObject;
		back_4 = DevCommon.GetChild(_transform, "background_4").gameObject;
		back_5 = DevCommon.GetChild(_transform, "background_5").gameObject;
		back_6 = DevCommon.GetChild(_transform, "background_6").gameObject;

		// All backgrounds start hidden; DoRefreshUI turns on the one that matches the current map.
		back_1.SetActive(false);
		back_2.SetActive(false);
		back_3.SetActive(false);
		back_4.SetActive(false);
		back_5.SetActive(false);
		back_6.SetActive(false);

		_new_randombox 	= DevCommon.GetChild(_transform, "Panel_Btn/btn_randombox/New").gameObject;
		_new_hero 		= DevCommon.GetChild(_transform, "Panel_Btn/btn_hero/hero_new").gameObject;
		_new_bag 		= DevCommon.GetChild(_transform, "Panel_Btn/btn_bag/bag_new").gameObject;
		_new_achievement = DevCommon.GetChild(_transform, "panel_mission/mission_new").gameObject;
		
		_lb_google_id.text = StaticClass.GOOGLE_USER_ID;
		_lb_version.text = "ver." + Application.version;
		
		
	}
	
	protected override void DoStart(){

	}

	protected override void DoShow(){
		// An empty event name updates every label without playing any effect.
		RefreshUI(string.Empty);
		if(StaticClass.IS_SERVER_CLIENT_VERSION_SAME == false) {
			// The flag is set back to true before the toast is scheduled, so the warning appears
			// only once per mismatch; the toast opens 0.3 seconds later.
			StaticClass.IS_SERVER_CLIENT_VERSION_SAME = true;
			DelayFunCallScale.Inst.CallBack(0.3f, new DelayParam(), p=>{
				ToastMessage.Inst.Open("안내", "클라이언트와 서버가 버전이 서로 다릅니다.", true);	
			});
		}
		Transform uiroot = GameObject.Find("UI Root_Layer3").transform;
		for (int i = 0 ; i < uiroot.childCount ; i++) {
			Transform ppp = uiroot.GetChild(i);
		    // Unity adds "(Clone)" to the names of instantiated objects, so this hides every
		    // active popup instance left under that root when the lobby appears.
		    if (ppp.name.Contains("Clone") && ppp.gameObject.activeSelf) 
			{
		        ppp.gameObject.SetActive(false);
				Debug.Log("Off --> " + ppp.name);
		    }
		}
	}

	protected override void DoUpdate(){
		
	}

	protected override void DoRefreshUI(string event_name){
		// Only the label named by the event gets the effect; any other name, including empty, just
		// redraws the texts.
		if(event_name == GAME_EVENT.CROWN){
			HelperClass.PlayUIFx(_label_crown.gameObject, "fx_mob1200_air_dmg");
		}else if(event_name == GAME_EVENT.HEART){
			HelperClass.PlayUIFx(_label_heart.gameObject, "fx_mob1200_air_dmg");
		}else if(event_name == GAME_EVENT.SPIRIT){
			HelperClass.PlayUIFx(_label_spirit.gameObject, "fx_mob1200_air_dmg");
		}
		_label_spirit.text 	= string.Format(HelperClass.GetText(ENUM_TEXT.id_text_main_spirit),SavedData.Inst._user_stat.spirit_count );
		_label_crown.text 	= string.Format(HelperClass.GetText(ENUM_TEXT.id_text_main_crwon),SavedData.Inst._user_stat.crown );
		_label_heart.text 	= string.Format(HelperClass.GetText(ENUM_TEXT.id_text_main_heart),SavedData.Inst._user_stat.heart );
		// level_index is zero-based, so an index of 0 shows "Lv.1".
		_label_Lv.text 		= "Lv." + (SavedData.Inst.GetCurSelectedHeroStat().level_index + 1);
		// Advances the bubble line on every refresh and wraps after 13: from 0 it goes to 1, and
		// from 13 it goes to 14 and resets to 1, so the keys run id_text_pet_growth1 to
		// id_text_pet_growth13.
		pet_bubblenum++;
		if(pet_bubblenum > 13){
			pet_bubblenum = 1;
		}
		if(_lb_pet_bubble != null){
			_lb_pet_bubble.parent.gameObject.SetActive(true);
			_lb_pet_bubble.text = HelperClass.GetText("id_text_pet_growth" + pet_bubblenum);
		}
		
		// The fighter shows only the right arrow and the assassin only the left; any other hero
		// type leaves the icon, job text and arrows as they were.
		if (SavedData.Inst._user_stat.selected_hero_type == HERO_TYPE.FIGHTER){
			_sp_job.spriteName = "fighter_icon";
			_lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);
			
			_btn_left.gameObject.SetActive(false);
			_btn_right.gameObject.SetActive(true);
		}
		
		else if (SavedData.Inst._user_stat.selected_hero_type == HERO_TYPE.ASSASSIN){
			_sp_job.spriteName = "assassin_icon";
			_lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_assassin);
			
			_btn_left.gameObject.SetActive(true);
			_btn_right.gameObject.SetActive(false);
		}

		int depth_index = 0;
		// Each difficulty keeps its own zero-based map index. For example, difficulty 1 with
		// current_map_index_d of 2 gives depth 3, which shows back_3.
		switch (SavedData.Inst._game_stat.current_difficulty_index) {
		case 0: //노멀
        	depth_index = SavedData.Inst._game_stat.current_map_index_n + 1;
			break;
		case 1: //하드
			depth_index = SavedData.Inst._game_stat.current_map_index_d + 1;
			break;
		case 2: //헬
			depth_index = SavedData.Inst._game_stat.current_map_index_h + 1;
			break;
		}

		// Everything is hidden first so a change of map never leaves two backgrounds on; a depth
		// outside 1 to 6 leaves all of them hidden.
		back_1.SetActive(false);
		back_2.SetActive(false);
		back_3.SetActive(false);
		back_4.SetActive(false);
		back_5.SetActive(false);
		back_6.SetActive(false);
		switch (depth_index) {
		case 1:
        	back_1.SetActive(true);
			break;
		case 2:
        	back_2.SetActive(true);
			break;
		case 3:
        	back_3.SetActive(true);
			break;
		case 4:
        	back_4.SetActive(true);
			break;
		case 5:
			back_5.SetActive(true);
			break;
		case 6:
			back_6.SetActive(true);
			break;
		}
	}
	
	public  void randombox_new_check()
	{
		if(_new_randombox == null){
			return;
		}
		
		// With boxes waiting, the badge is shown only if the flag is raised, and the flag is
		// cleared so the next check will not raise it again; with zero boxes the badge is hidden
		// at once.
		if(RandomBoxSlotManager.Inst.RandomboxCount>0)
		{
			if(NewCheckManager.Inst.IsNewRandomBox)
			{
				_new_randombox.SetActive(true);
				NewCheckManager.Inst.IsNewRandomBox = false;
			}
		}
		else
		{
			_new_randombox.SetActive(false);
		}
	}
	
	public  void hero_new_check()
	{
		if(_new_hero == null){
			return;
		}
		
		// Costs in spirit for the next weapon and armor upgrade of the selected hero. If either
		// one is affordable (for example a cost of 50 with 60 spirit), the hero flag is raised.
		int weap_sp = EtcGraphData.Inst.GetSpiritForWeapon(SavedData.Inst._user_stat.selected_hero_type,SavedData.Inst.GetCurSelectedHeroStat().weapon_stat_point);
		int armor_sp = EtcGraphData.Inst.GetSpiritForArmor(SavedData.Inst._user_stat.selected_hero_type,SavedData.Inst.GetCurSelectedHeroStat().armor_stat_point);
		if(weap_sp <= SavedData.Inst._user_stat.spirit_count){
			NewCheckManager.Inst.IsNewHero = true;
		}	
		if(armor_sp <= SavedData.Inst._user_stat.spirit_count){
			NewCheckManager.Inst.IsNewHero = true;
		}
		
		// This method only ever shows the badge; it is hidden when the hero button is pressed.
		if(NewCheckManager.Inst.IsNewHero)
		{
			_new_hero.SetActive(true);
			NewCheckManager.Inst.IsNewHero = false;
		}
	}
	
	public  void bag_new_check()
	{
		// Shows the bag badge once per raised flag and clears the flag; pressing the bag button
		// hides it.
		if(NewCheckManager.Inst.IsNewBag)
		{
			_new_bag.SetActive(true);
			NewCheckManager.Inst.IsNewBag = false;
		}
	}
	
	public  void mail_new_check()
	{
		string mail_list = SavedData.Inst._user_stat.mail;
		
		// The mail field is a '/'-separated list; empty pieces, as from a leading, trailing or
		// doubled '/', are not counted as mail.
		string[] words = mail_list.Split('/');
		
		foreach(string word in words){
			if(string.IsNullOrEmpty(word)){
				continue;
			}
			//여기까지 오면 갯수가 있는 것 임.
			NewCheckManager.Inst.IsNewMail = true;
		}
		
		if(NewCheckManager.Inst.IsNewMail)
		{
			NewCheckManager.Inst.IsNewMail = false;
		}
	}
	
	//업적 완료하지 않은 것
	public  void achievement_new_check()
	{
		// Same show-once pattern as the bag badge; the mission button hides it.
		if(NewCheckManager.Inst.IsNewAchievement)
		{
			_new_achievement.SetActive(true);
			NewCheckManager.Inst.IsNewAchievement = false;
		}
	}

	public  void SelectHero(HERO_TYPE hero_type)
	{
		// The selection is stored first because GetCurSelectedHeroStat reads it, so the level
		// shown below belongs to the new hero.
		SavedData.Inst._user_stat.selected_hero_type = hero_type;

		_label_Lv.text 		= "Lv." + (SavedData.Inst.GetCurSelectedHeroStat().level_index + 1);
		if (hero_type == HERO_TYPE.FIGHTER){
			_sp_job.spriteName = "fighter_icon";
			_lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_fighter);
			
			_btn_left.gameObject.SetActive(false);
			_btn_right.gameObject.SetActive(true);
		}
		
		else if (hero_type == HERO_TYPE.ASSASSIN){
			_sp_job.spriteName = "assassin_icon";
			_lb_job.text = HelperClass.GetText(ENUM_TEXT.id_text_top_lobby_assassin);
			
			_btn_left.gameObject.SetActive(true);
			_btn_right.gameObject.SetActive(false);
		}
	}

	protected override void DoOnButtonUp(GameObject go){

		// Buttons are told apart by GameObject name, so renaming a button in the scene changes
		// which branch it takes; pressing a button with a badge also hides that badge.
		if(go.name.Equals("btn_randombox")){
			if(_new_randombox.activeSelf){
				_new_randombox.SetActive(false);
			}
		}else if(go.name.Equals("btn_mission")){
			if(_new_achievement.activeSelf){
				_new_achievement.SetActive(false);
			}
		}else if(go.name.Equals("btn_mail")){
		}else if(go.name.Equals("btn_bag")){
			if(_new_bag.activeSelf){
				_new_bag.SetActive(false);
			}
		}else if(go.name.Equals("btn_hero")){
			if(_new_hero.activeSelf){
				_new_hero.SetActive(false);
			}
		}else if(go.name.Equals("btn_free")){
			// The advertisement flag is raised before the rewarded ad is requested, with "crown"
			// and -1 as its arguments.
			PluginManager.Inst.IsAdvertisement = true;
			MainGame.Inst.gameObject.GetComponent<UnityAds>().ShowRewardedAd("crown", -1);
		}else if(go.name.Equals("btn_heart")){
			MainGame.Inst._state_main_menu.ShowShop(TAB_TYPE.HEART);
		}else if(go.name.Equals("btn_spirit")){
			MainGame.Inst._state_main_menu.ShowShop(TAB_TYPE.HEART);
		}else if(go.name.Equals("btn_crown")){
			MainGame.Inst._state_main_menu.ShowShop(TAB_TYPE.CROWN);
		}else if(go.name.Equals("pet_bubble")){
			_lb_pet_bubble.parent.gameObject.SetActive(false);
		}else if(go.name.Equals("sp_banner")){
			// Opens the downloaded link only when it is an http or https address; an empty or
			// failed download does nothing.
			if(IsWebUrl(banner_url)){
				Application.OpenURL(banner_url);
			}
		}else if(go.name.Equals("btn_rank")){
			GameServices.Instance.ShowLeaderboadsUI();
		}
	}
}
