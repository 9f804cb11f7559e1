/*
 * Acts as the single scene-wide controller that switches between the login, main menu and battle
 * states and keeps a stack of open popups. It also handles the Escape key, the pause popup, queued
 * advertisement rewards, and the boss and PVP result events. Awake registers and initialises the
 * states and sets MainGame.Inst, which every other call here reaches through. Start moves to the
 * login state and subscribes to the game events. Each Update does four things in order: it grants
 * at most one queued reward, handles Escape by popping the top popup, runs the current state's
 * Process, and freezes time once the pause popup has reached full scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

using UnityEngine.SceneManagement;


public class MainGame : MonoBehaviour {

  /// <summary>
  /// Awake forces this to false on mobile devices, and nothing else in this class reads it.
  /// </summary>
  public bool _is_debug = true;

  public TEXT_NATION text_nation = TEXT_NATION.KOREA;

  // UI Root Layer
  public GameObject _ui_root_layer_1;
  public GameObject _ui_root_layer_2;
  public GameObject _ui_root_layer_3;
  //
  // SERVER LIST
  public SERVER_TYPE _server_type;
  public string _server_amazon = "game-server.example";
  public string _server_test_1 = "192.168.0.2";
  public string _server_test_2 = "192.168.0.12";
  // root
  public GameObject _world_root;
  public Camera _ngui_camera;
  public Camera NguiCameera {
    get {
      return _ngui_camera;
    }
  }

  //
  // state
  public List<State> _list_state = new List<State>();
  /// <summary>
  /// setGameState sets this to _state_main_menu before the first ChangeState call, so ChangeState
  /// always has a state to Exit.
  /// </summary>
  private State _current_state;
  public StateLogin      _state_login;      // login
  public StateMainMenu   _state_main_menu;   // main
  public StateGame   _state_game;   // battle
  //
  // Battle, PVP Camera, Scene Switch
  public GAME_SECTION Game_Section { get; set; }
  //
  public GAME_MODE Game_Mode { get; set; }
  //
  // Battle
  public Hero HeroMain { get; set; }
  public Hero HeroPVP { get; set; }
  public Hero OpponentHeroMain { get; set; }
  //
  public MonsterBoss Boss_Monster_Ref { get; set; }
  //
  // PVP
  public bool Is_PVP_Ready { get; set; }
  // 
  // Game Play
  public bool iS_GAME_PLAY_READY { get; set; }
  //
  // Sound
  public bool Is_Volume { get; set; }
  /// <summary>
  /// Popups are kept last in, first out, so the Escape handling in Update always closes the most
  /// recently pushed popup first.
  /// </summary>
  public void AddPopup(PopupKind kind, GameObject go)
  {
    PopupInfo tmp = new PopupInfo();
    tmp.kind = kind;
    tmp.popup = go;
    _popup_stack.Push(tmp);
  }

  /// <summary>
  /// Returns null when the stack is empty. Update only calls this after GetStackCount has returned
  /// a nonzero count.
  /// </summary>
  public PopupInfo RemovePopup()
  {
    if(_popup_stack.Count <= 0)
      return  null;
    PopupInfo tmp = _popup_stack.Pop();

    PopupKind kind = tmp.kind;

    return tmp;
  }

  public int GetStackCount() {
    return _popup_stack.Count;
  }

  /// <summary>
  /// ChangeState calls this on every successful switch, so open popups never carry over into the
  /// next state.
  /// </summary>
  public void StackClear() {
    _popup_stack.Clear();
  }

  public Stack<PopupInfo> _popup_stack = new Stack<PopupInfo>();

  //
  public class PopupInfo
  {
    public PopupKind kind;
    public GameObject popup;
  }

  Dictionary<string, ScriptableObject> _dic_scriptable_object = new Dictionary<string, ScriptableObject>();
  /// <summary>
  /// Objects registered here are destroyed and the list is emptied by DeleteIngameObjects. The
  /// lobby list below is handled the same way by DeleteLobbyObjects.
  /// </summary>
  List<GameObject> _list_to_delete_ingame_object = new List<GameObject>();
  List<GameObject> _list_to_delete_lobby_object = new List<GameObject>();
  DailyMission _daily_mission = new DailyMission();
  // sound
  private Scriptable_Sound _sc_sound;

  //
  public static MainGame Inst { get; protected set; }

  /// <summary>
  /// Inst is assigned first so that the State.Init calls inside setGameState, and anything they
  /// trigger, can already reach MainGame.Inst.
  /// </summary>
  private void Awake() {
    MainGame.Inst = this;

    Application.runInBackground = true;

    StaticClass.Reset();
    //
    setGameState();

    if (DevelopeCommon.DevCommon.IsMobile())
    {
      _is_debug = false;
    }
    // Caps rendering at 27 frames per second on every platform.
    Application.targetFrameRate = 27;
    //
    // PVP Camera, Scene Switch
    Is_PVP_Ready = false;
    Is_Volume = true;

    Game_Section = GAME_SECTION.LOBBY;


    // Leaderboard
    int leaderboardCount = System.Enum.GetValues(typeof(LeaderboardNames)).Length;
    allLeaderboards = new LeaderboardNames[ leaderboardCount ];
    for (int i = 0; i < leaderboardCount; ++i){
      allLeaderboards[i] = (LeaderboardNames) i;
    }
  }

  //
  // state Process
  void Start() {
    // The login state becomes current here, so the main menu state set up in setGameState receives
    // its Exit call first.
    ChangeState(CONSTANT.STATE_LOGIN);

    DevelopeCommon.Broadcaster.EnableListener<GAME_EVENT>(GAME_EVENT.BOSS_DEAD, new DevelopeCommon.Call(OnGameEvent_BossDead));
    DevelopeCommon.Broadcaster.EnableListener<GAME_EVENT>(GAME_EVENT.PVP_WIN, new DevelopeCommon.Call(OnGameEvent_PVPWin));
    DevelopeCommon.Broadcaster.EnableListener<GAME_EVENT>(GAME_EVENT.PVP_LOSE, new DevelopeCommon.Call(OnGameEvent_PVPLose));
  }

  void OnApplicationQuit() {

  }


  public void AddDebug(string format, params object[] args){
  }

  /// <summary>
  /// Grants the reward named by the static _reward. slot is only used by the randombox branch.
  /// Every branch then saves all data and refreshes the main menu UI when it exists.
  /// </summary>
  void Reward(int slot) {
    switch (_reward) {
      case "heart": {
          // Grants 12 hearts, then disables shop button index 2 and the game start button so the
          // same advertisement reward cannot be claimed again from those screens.
          ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_reward_heart"), 12));
          //
          SavedData.Inst.AddItem(ITEM_TYPE.HEART, 12);
          //
          if(_state_main_menu.GetShop() != null){
            _state_main_menu.GetShop().BtnActive(2, false);
          }
          if(_state_main_menu.GetGameStart() != null){
            _state_main_menu.GetGameStart().BtnActive(false);
          }
        }
        break;
      case "challenge": {
          ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_reward_challenge"), 1));
          //
          SavedData.Inst._user_stat.ABC_count += 1;
          _state_main_menu.GetABC().Challenge_Count_Refresh();
      }
        break;
      case "randombox":
        // Closes the top popup and opens the given random box slot with both flags set.
        RemovePopup().popup.SetActive(false);
        RandomBoxSlotManager.Inst.SetSlotOpen(slot, true, true);
        Popup_Randombox._menu_randombox.RefreshUI("box_open");
        break;
      case "resurrection":
        HeroMain.Resurrection();
        break;
      case "spirit":
        if (Game_Mode == GAME_MODE.INFINITE) {
          // Parses the label from its third character onward. A label made of a two-character
          // prefix followed by 150 grants 150 spirit.
          SavedData.Inst.reward_spirit(int.Parse(_state_game.GetInfinityResult()._lb_spirit.text.Substring(2)));
          _state_game.GetInfinityResult().BtnActive(false);
        } else {
          SavedData.Inst.reward_spirit(int.Parse(_state_game.GetResultSucess().lb_getSpirit.text));
          _state_game.GetResultSucess().BtnActive(false);
        }
        break;
      case "crown":
        ToastMessage.Inst.Open(string.Empty, string.Format(HelperClass.GetText("id_text_reward_crown"), 1));
        SavedData.Inst.AddItem(ITEM_TYPE.CROWN, 1);
        // Also turns off PluginManager.Inst.IsAdvertisement.
        PluginManager.Inst.IsAdvertisement = false;
        break;
      default:// 일시정지 창의 광고 : "autostop" 또는 아이템 (ITEM_TYPE 이름), 크라운 없이
        if (_reward == "autostop") {
          game_pause.BuyAuto(false);
        } else {
          game_pause.BuyItemCrown(_reward, false);
        }
        // The pause popup froze time, so the scale is restored before the pause popup is popped
        // and hidden over 0.3 seconds.
        Time.timeScale = 1.0f;
        RemovePopup();
        game_pause.Show(false, 0.3f);
        break;
    }
    SavedData.Inst.SaveAll();

    if (Inst._state_main_menu.GetMainMenu() != null){
      Inst._state_main_menu.GetMainMenu().RefreshUI(GAME_EVENT.REFRESH_UI_ALL);
    }
  }
  /// <summary>
  /// _reward selects what the next Reward call grants. reward_queue holds the slot numbers that
  /// UpdateRewardQueue passes to Reward.
  /// </summary>
  public static string _reward                             = string.Empty;
  public static Queue<int> reward_queue                    = new Queue<int>();


  public void ResetRewardQueue()
  {
    // Blocks UpdateRewardQueue until Is_Wait is cleared again.
    Is_Wait = true;
  }

  /// <summary>
  /// Runs every frame and does nothing until SavedData, GameClient and MainGame all exist. Each
  /// time Is_Wait is false it grants at most one queued reward and then re-arms the wait. For
  /// example, with three slots queued and Is_Wait cleared once, one reward is granted and two
  /// remain until Is_Wait is cleared again.
  /// </summary>
  public void UpdateRewardQueue() {
    if(SavedData.Inst == null) {
      return;
    } else if(GameClient.Inst == null) {
      return;
    } else if (Inst == null) {
      return;
    }

    if(!Is_Wait) {
      if (reward_queue.Count > 0) {
        Reward(reward_queue.Dequeue());// 큐를 Dequeue 한 후 Reward 함수 호출
        Debug.Log("UpdateRewardQueue Dequeue");
      }

      Is_Wait = true;// 다시 Wait 상태로 돌려놓음
      return;

    }

  }
  /// <summary>
  /// Nothing in this class sets this to false, so releasing a queued reward depends on code
  /// elsewhere clearing it.
  /// </summary>
  public bool Is_Wait = true;

  void Update() {

    //
    UpdateRewardQueue();

    // 백키 처리
    if(Input.GetKeyDown(KeyCode.Escape)) {
      // 백키 입력
      //
      // 팝업 Open 상태
      if(Inst.GetStackCount() == 0) {
        // With no popup open, Escape pauses during battle. In any other state it asks for
        // confirmation before quitting.
        if(_current_state == _state_game) {
          Inst.PausePopup();
        }
        else{
          Dialogue.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_game_over), DIALOGUE_TYPE.YES_NO, (ret_bool) => {
            if(ret_bool){

              // The flag is set before Application.Quit so that other code can tell the shutdown
              // was requested by the player.
              StaticClass_InGame.IS_APPLICATION_QUIT = true;
 
              Application.Quit();
            }
          }, string.Empty);
        }
      } else {
        //
        PopupInfo popup = Inst.RemovePopup();

        if(_current_state == _state_game){
          //
          PopupKind kind = popup.kind;
  
          switch (kind) {
            case PopupKind.Narration: {
              // While the narration object stays active, the popup is pushed back and Update
              // returns early. That skips hiding the popup, the current state's Process and the
              // pause check for this frame.
              GameObject goStoryPrologue = popup.popup.GetComponent<Menu_Game_Narration>().Back_Btn_Narration();
              if(goStoryPrologue.activeSelf) {
                // if Narration in PLAYING, do return
                Inst.AddPopup(popup.kind, popup.popup);
                return;
              }
          }
              break;
            case PopupKind.Pause: {
          
              // Undoes the timeScale of 0 that the pause freeze set in Update.
              Time.timeScale = 1.0f;
              }
              break;

            case PopupKind.Result_sucess: {
              // Advances all three stage counters. When STAGE_INDEX reaches a multiple of 100, the
              // map index for the current difficulty (0, 1 or 2) advances and that difficulty's
              // stage index resets. For example, going from 99 to 100 on difficulty 1 increments
              // current_map_index_d. Any other difficulty value leaves the maps unchanged.
              StaticClass_InGame.STAGE_INDEX_PLAY++;
              StaticClass_InGame.STAGE_INDEX++;
              StaticClass_InGame.STAGE_INDEX_IN_MAP++;
            if(StaticClass_InGame.STAGE_INDEX % 100 == 0) {
              switch(SavedData.Inst._game_stat.current_difficulty_index) {
                case 0:{
                  SavedData.Inst._game_stat.current_map_index_n += 1;
                  SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_n;
                  SavedData.Inst._game_stat.current_stage_index_n = 0;
                }break;
                case 1:{
                  SavedData.Inst._game_stat.current_map_index_d += 1;
                  SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_d;
                  SavedData.Inst._game_stat.current_stage_index_d = 0;
                }break;
                case 2:{
                  SavedData.Inst._game_stat.current_map_index_h += 1;
                  SavedData.Inst._game_stat.ui_map_selected = SavedData.Inst._game_stat.current_map_index_h;
                  SavedData.Inst._game_stat.current_stage_index_h = 0;
                }break;
              }
              SavedData.Inst.SaveAll();
            }
              // Every result popup and the PVP dialogue leave battle the same way:
              // Delayed_GameOver returns to the main menu after a 1.0 delay.
              DevelopeCommon.DelayFunCallScale.Inst.CallBack(Inst.Delayed_GameOver, 1.0f);
            }break;
            // "Result_fail",
            case PopupKind.Result_fail: {

              DevelopeCommon.DelayFunCallScale.Inst.CallBack(Inst.Delayed_GameOver, 1.0f);
            }break;
            // "Result_infinity",
            case PopupKind.Result_infinity: {

              DevelopeCommon.DelayFunCallScale.Inst.CallBack(Inst.Delayed_GameOver, 1.0f);
            }break;
            // "Result_boss",
            case PopupKind.Result_boss: {

              DevelopeCommon.DelayFunCallScale.Inst.CallBack(Inst.Delayed_GameOver, 1.0f);
            }break;
            // "Dialogue_pvp",
            case PopupKind.Dialogue_pvp: {
              DevelopeCommon.DelayFunCallScale.Inst.CallBack(Inst.Delayed_GameOver, 1.0f);
            }break;
          }

        }
        // Hides the popup that was popped. The Narration early return is the only path that skips
        // this.
        popup.popup.SetActive(false);

      }
    }
    if(_current_state != null) {
      _current_state.Process();
    }

    // Time freezes only once at least 0.1 seconds have passed since the pause request and the
    // pause object's local scale is exactly 1 on x and y. pause_start is then cleared, so the
    // freeze happens once per request.
    if(pause_start)
      if(touchTime + 0.1f < Time.time)
        if(game_pause != null) {
          Vector3 v = game_pause.transform.localScale;

          if(v.x == 1.0f)
            if(game_pause.transform.localScale.y == 1.0f) {
              Time.timeScale = 0.0f;
              pause_start = false;
            }
        }
  }
  /// <summary>
  /// Returns null until the pause prefab has finished loading through OnPause.
  /// </summary>
  public Menu_Game_Pause GetPause() {
    return game_pause;
  }

  private Menu_Game_Pause game_pause;

  // Instantiate Menu_Game_Pause
  void OnPause(GameObject obj, string asset_bundle_name, string asset_name) {
    game_pause = new System.WeakReference(obj.AddComponent<Menu_Game_Pause>()).Target as Menu_Game_Pause;
    game_pause.Show(true);

    obj.transform.parent = Inst._ui_root_layer_1.transform;

    obj.transform.localPosition = Vector3.zero;
    obj.transform.localScale = Vector3.one;
    obj.transform.localRotation = Quaternion.identity;

    if(!_is_auto) {
      game_pause.SetBtn(_is_item, _type);
    } else {
      game_pause.SetBtnAuto();
    }

    Inst.AddPopup(PopupKind.Pause, game_pause.gameObject);
  }


  /// <summary>
  /// These fields carry the pause arguments across the asynchronous load so that OnPause can apply
  /// them when the object arrives.
  /// </summary>
  bool _is_item = false,
  _is_auto = false;
  ITEM_TYPE _type;


  // Pause - Method
  public void PausePopup(ITEM_TYPE type = ITEM_TYPE.NONE, bool is_item = false) {
    // Restart Button, lock
    if(StaticClass_InGame.IS_GAME_OVER) {
      return;
    }

    _is_item = is_item;
    _is_auto = false;
    _type = type;
    //
    if(game_pause == null) {
      StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_game_pause", OnPause));
    } else {
      game_pause.SetBtn(_is_item, _type);
      Inst.AddPopup(PopupKind.Pause, game_pause.gameObject);
      game_pause.Show(true);
    }
    //
    // touchTime & pause_start - Pausing
    touchTime = Time.time;
    pause_start = true;
  }

  /// <summary>
  /// Same flow as PausePopup, but the buttons are set to auto mode.
  /// </summary>
  public void PausePopupAuto() {
    //
    _is_auto = true;
    //
    if(game_pause == null) {
      StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_game_pause", OnPause));
    } else {
      game_pause.SetBtnAuto();
      Inst.AddPopup(PopupKind.Pause, game_pause.gameObject);
      game_pause.Show(true);
    }
    //
    // touchTime & pause_start - Pausing
    touchTime = Time.time;
    pause_start = true;
  }

  // Pausing Stop in Instantiate
  private float touchTime;
  private bool pause_start;

  /// <summary>
  /// Forwards the press to the current state first, then handles the shared battle buttons by
  /// GameObject name. Attack and skill presses are ignored once the main hero's HP is 0 or below.
  /// </summary>
  public void OnButtonUp(GameObject go) {
    if (go == null){
      return;
    }
    if(null != _current_state) {
      _current_state.OnButtonUp(go);
    }

    #region Lobby common btn

    if(go.name.Equals("btn_lobby")) { // if Normal Battle - Set PausePopup Active
      Inst.PausePopup();
    }
    else if(go.name.Equals("btn_lobby_pvp")) { // if PVP Battle - Set PausePopup Active
      Inst.PausePopup();
    }
    else if(go.name.Equals("btn_lobby_auto")) { // if Battle - Set Auto Boolean State
      // Outside PVP, turning auto off is also persisted in is_auto_control. In PVP the controller
      // is toggled without saving.
      if(Inst.Game_Mode != GAME_MODE.PVP) {
        if(!_state_game.GetMenuGame().IsAutoBlink()) {
          _state_game.GetMenuGame().AutoBtnContinue();
        } else {
          HelperClass.SetAutoController(false);
          SavedData.Inst._user_stat.is_auto_control = false;
        }


        SavedData.Inst.SaveAll();
      } else {
        if(!_state_game.GetMenuGame().IsAutoBlink()) {
          HelperClass.SetAutoController(true);
        } else {
          HelperClass.SetAutoController(false);
        }
      }
    }
    else if(go.name.Equals("btn_lobby_auto_skill")) {
      if(!_state_game.GetMenuGame().IsAutoSkill()) {
        _state_game.GetMenuGame().SetAutoSkill(true);
      } else {
        _state_game.GetMenuGame().SetAutoSkill(false);
      }
    }
    else if(go.name.Equals("btn_zoom")) { // btn_zoom
      if(!_state_game.GetMenuGame().IsZoom()) {
        _state_game.GetMenuGame().SetZoom(true, CAMERA_EFFECT.ZOOM);
      } else {
        _state_game.GetMenuGame().SetZoom(false, CAMERA_EFFECT.ZOOM);
      }
    }

    #endregion

    if(HeroMain != null && HeroMain.GetFloatStat(STAT_TYPE.HP) <= 0) {
      return;
    }

    // GetScriptableObject throws if "skill_lock" was never registered through AddScriptableObject.
    Scriptable_Skill_lock skill_lock = Inst.GetScriptableObject("skill_lock") as Scriptable_Skill_lock;

    if (go.name.Equals("btn_attack")) {
      if (HeroMain != null) {
        HeroMain.OnBtn_Attack();
      }
    } else if (go.name.Equals("btn_skill_01")) {
      // Skills 1 to 4 are gated by level. If element 1 requires lv 5 and the selected hero's
      // level_index is 3, the press is ignored. Skill 5 has no gate.
      if(skill_lock.GetElement(1).lv > SavedData.Inst._cur_selected_hero.level_index) {
        return;
      }
      if (HeroMain != null) {
        HeroMain.OnBtn_Skill_1();
      }
    } else if (go.name.Equals("btn_skill_02")) {
      if(skill_lock.GetElement(2).lv > SavedData.Inst._cur_selected_hero.level_index) {
        return;
      }
      if (HeroMain != null) {
        HeroMain.OnBtn_Skill_2();
      }
    } else if (go.name.Equals("btn_skill_03")) {
      if(skill_lock.GetElement(3).lv > SavedData.Inst._cur_selected_hero.level_index) {
        return;
      }
      if (HeroMain != null) {
        HeroMain.OnBtn_Skill_3();
      }
    } else if (go.name.Equals("btn_skill_04")) {
      if(skill_lock.GetElement(4).lv > SavedData.Inst._cur_selected_hero.level_index) {
        return;
      }
      if (HeroMain != null) {
        HeroMain.OnBtn_Skill_4();
      }
    } else if (go.name.Equals("btn_skill_05")) {
      if (HeroMain != null) {
        HeroMain.OnBtn_Skill_5();
      }
    }
  }

  /// <summary>
  /// Input submit and change events are only forwarded to the current state.
  /// </summary>
  public void OnInputSubmit(GameObject go, string str_input) {
    if(null != _current_state) {
      _current_state.OnInputSubmit(go, str_input);
    }
  }
  public void OnInputChanged(GameObject go) {
    if(null != _current_state) {
      _current_state.OnInputChanged(go);
    }
  }

#region E

  /// <summary>
  /// Music is chosen from Game_Mode before the switch, so Game_Mode must be set before entering a
  /// game state. If no registered state matches str_state, the current state stays unchanged, but
  /// the music and login cleanup steps still run. Asking for the current state again makes it Exit
  /// and then Enter.
  /// </summary>
  public void ChangeState(string str_state) {
    // Fade - out state
    if(str_state == CONSTANT.STATE_MAIN_MENU) {
      // The login object is destroyed 0.3 seconds later rather than immediately, which leaves a
      // short delay before it disappears.
      DevelopeCommon.DelayFunCallScale.Inst.CallBack(0.3f, default(DevelopeCommon.DelayParam), (param) => {
        if(null != Inst._state_login.GetLoginObject()) {
          GameObject.Destroy(Inst._state_login.GetLoginObject());
        }
      });
    }
    //
    // Sound
    if(str_state.Equals(CONSTANT.STATE_GAME) || str_state.Equals(CONSTANT.STATE_GAME_P2P)) {
      switch(Inst.Game_Mode) {
        case GAME_MODE.INFINITE:
        AudioController.PlayMusic(Inst.GetSound("SOUND_BM_INFINITY"));
        break;
        case GAME_MODE.PVP:
        AudioController.PlayMusic(Inst.GetSound("SOUND_BM_PVP"));
        break;
        case GAME_MODE.BOSS_RAID:
        AudioController.PlayMusic(Inst.GetSound("SOUND_BM_RAID"));
        break;
        default:
        // boss1 ~ 4
        AudioController.PlayMusic(Inst.GetSound("SOUND_BM_BATTLE_01"));
        break;
      }
    }

    for(int i = 0; i < _list_state.Count; i++) {
      if(_list_state[i].GetStateStr() == str_state) {
        _current_state.Exit();
        _current_state = _list_state[i];
        _current_state.Enter();
        StackClear();
      }
    }
  }

  public bool IsSameState(State state) {
    if(_current_state == state) {
      return true;
    }
    return false;
  }

#endregion



  /// <summary>
  /// Registers and Inits all three states in order, then makes the main menu current without
  /// calling its Enter.
  /// </summary>
  private void setGameState() {
    _list_state.Add(_state_main_menu);
    _list_state.Add(_state_login);
    _list_state.Add(_state_game);

    // init
    for(int i = 0; i < _list_state.Count; ++i) {
      State state = _list_state[i];
      state.Init();
    }
    _current_state = _state_main_menu;
  }

  public void DungeonSelectUI(string name) {
    _state_main_menu.DungeonSelectUI(name);
  }

  public State GetState(string state_name) {
    for(int i = 0; i < _list_state.Count; ++i) {
      if(_list_state[i].GetStateStr().Equals(state_name)) {
        return _list_state[i];
      }
    }

    // An unknown name triggers the assert and returns null, so callers must handle null.
    DevelopeCommon.DevDebug.Assert(false, "GetState is invalid : {0}", state_name);
    return null;
  }

  /// <summary>
  /// Clears the singleton so that UpdateRewardQueue and other Inst users stop reaching a destroyed
  /// instance.
  /// </summary>
  public void OnDestroy() {
    MainGame.Inst = null;
  }

  public UnityEngine.ScriptableObject GetScriptableObject(string scriptable_object_name) {
    // A missing key throws KeyNotFoundException instead of returning null.
    return _dic_scriptable_object[scriptable_object_name];
  }

  public void AddScriptableObject(string scriptable_object_name, UnityEngine.ScriptableObject scriptable_object) {
    // Adding a name that is already registered throws ArgumentException.
    _dic_scriptable_object.Add(scriptable_object_name, scriptable_object);
  }
  //
  //

  public void AddIngameObjectToDelete(GameObject obj) {
    _list_to_delete_ingame_object.Add(obj);
  }
  /// <summary>
  /// Destroys every registered object and empties the list, so each object is destroyed once per
  /// registration.
  /// </summary>
  public void DeleteIngameObjects() {
    for(int i = 0; i < _list_to_delete_ingame_object.Count; i++) {
      Component.Destroy(_list_to_delete_ingame_object[i]);
    }
    _list_to_delete_ingame_object.Clear();
  }


  public void AddLobbyObjectToDelete(GameObject obj) {
    _list_to_delete_lobby_object.Add(obj);
  }
  public void DeleteLobbyObjects() {
    for(int i = 0; i < _list_to_delete_lobby_object.Count; i++) {
      Component.Destroy(_list_to_delete_lobby_object[i]);
    }
    _list_to_delete_lobby_object.Clear();
  }

  /// <summary>
  /// Matches the DelayFunCallScale callback signature so it can be scheduled after result popups
  /// close.
  /// </summary>
  public void Delayed_GameOver(DevelopeCommon.DelayParam obj) {
    Inst.ChangeState(CONSTANT.STATE_MAIN_MENU);
  }

  /// <summary>
  /// Tears down battle state on exit. It returns pooled effects, monsters, gimmicks and head UI,
  /// clears pending delayed calls and time locks, resets in-game statics and helpers, destroys the
  /// registered in-game objects, clears the battle flags, and forces a garbage collection.
  /// </summary>
  public void Reset_InGame_Exit() {
    FxEffectManager.Inst.RecycleAll();

    BossSpawnManager.Inst.Reset_Exit();
    MonsterManager.Inst.RecycleAll();
    MonsterSpawnManager.Inst.Reset_InGame_Exit();
    GimmickManager.Inst.RecycleAll();

    HeadUI.Inst.RecycleAll();

    DevelopeCommon.DelayFunCallScale.Inst.ClearAll();
    
    DevelopeCommon.DelayFunCallTimeChange.Inst.ReleaseLockAll();

    StaticClass_InGame.Reset_Exit();

    ComboChainManager.Inst.Reset_Exit();

    CoinCreator.Inst.Reset_Exit();

    DeleteIngameObjects();
    Boss_Monster_Ref = null;
    Is_PVP_Ready = false;
    iS_GAME_PLAY_READY = false;

    System.GC.Collect();
  }

  /// <summary>
  /// Clears only delayed calls, time locks, combo chains and coins at battle start. The pools and
  /// registered objects are left untouched.
  /// </summary>
  public void Rest_InGame_Start() {
    DevelopeCommon.DelayFunCallScale.Inst.ClearAll();
    
    DevelopeCommon.DelayFunCallTimeChange.Inst.ReleaseLockAll();

    ComboChainManager.Inst.Reset_Start();

    CoinCreator.Inst.Reset_Start();
  }

  /// <summary>
  /// Returns the configured address for _server_type. Any type other than the first two falls
  /// through to _server_test_2.
  /// </summary>
  public string GetServerAddr() {
    if(_server_type == SERVER_TYPE.SERVER_AMAZON) {
      return _server_amazon;
    } else if(_server_type == SERVER_TYPE.SERVER_TEST_1) {
      return _server_test_1;
    } else {
      return _server_test_2;
    }
  }

  public void LoadFx(string fx_name, System.Action callback = null) {
    // Runs the effect load as a coroutine on this object and passes callback through unchanged.
    StartCoroutine(FxEffectManager.Inst.Load("ab_inst_fx", fx_name, callback));
  }


  /// <summary>
  /// Marks the game over, records the boss clear, saves, kills the remaining monsters, and shows
  /// the boss result screen after 2.0.
  /// </summary>
  void  OnGameEvent_BossDead() {
    //
    StaticClass_InGame.IS_GAME_OVER = true;

    SavedData.Inst.BossStageClear();
    SavedData.Inst.AddVersionUp();
    SavedData.Inst.SaveAll();

    MonsterSpawnManager.Inst.AllMonsterDead();

    DevelopeCommon.DelayFunCallScale.Inst.CallBack(2.0f, default(DevelopeCommon.DelayParam), (param) =>{_state_game.BossResultSucess();});
  }

#region Leaderboard

  // List of all known leaderboards
  private LeaderboardNames[] allLeaderboards ;

#endregion // Leaderboard

  #region PVP

  /// <summary>
  /// Marks the game over, stamps the PVP end time, counts the win for missions and achievements,
  /// and opens the result dialogue after 3.0.
  /// </summary>
  private void OnGameEvent_PVPWin() {
    StaticClass_InGame.IS_GAME_OVER = true;
    StaticClass_InGame.PVP_END_TIME = Time.realtimeSinceStartup;

    DailyMission.Inst.AddMissionCount(MISSION_TYPE.PVP_WIN, 1);
    AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.PVP_WIN, 1);

    DevelopeCommon.DelayFunCallScale.Inst.CallBack(Delaeyd_OnGameEvent_PVPWin, 3.0f);
  }

  void Delaeyd_OnGameEvent_PVPWin(DevelopeCommon.DelayParam obj) {
    Dialogue.Inst.Open(HelperClass.GetText(ENUM_TEXT.id_text_pvp_game_result), HelperClass.GetText(ENUM_TEXT.id_text_pvp_win), DIALOGUE_TYPE.YES,
    (ret_bool) => {
      // Confirming the dialogue returns to the main menu after a further 1.0.
      DevelopeCommon.DelayFunCallScale.Inst.CallBack(1.0f, default(DevelopeCommon.DelayParam), (param)=>{ Inst.ChangeState(CONSTANT.STATE_MAIN_MENU); } );
    }, string.Empty);

    Scriptable_PvP_levelpoint levelpoint = Inst.GetScriptableObject("pvp_levelpoint") as Scriptable_PvP_levelpoint;
    Scriptable_PvP_differential differential = Inst.GetScriptableObject("pvp_differential") as Scriptable_PvP_differential;
    int index = 0;
    // The differential row is always looked up with the key "0".
    Scriptable_PvP_differential_Element differential_element = differential.GetElement(index.ToString());

    float time = _state_game.GetMenuGame().GetCurrentTimeSecond();
    // The bonus is 30 minus the whole seconds elapsed, never below zero. 12.7 seconds gives 18,
    // and 45 seconds gives 0.
    int time_bonus = (30 - (int)time);
    if (time_bonus < 0) { 
      time_bonus = 0; 
    }

    // The score is 300 plus the level point for the hero's level_index plus the differential plus
    // the time bonus. For example, a point of "20", a diff of "5" and 12.7 seconds give 300 + 20 +
    // 5 + 18 = 343. int.Parse throws FormatException on non-numeric text.
    int value = 300 +
      (int.Parse(levelpoint.GetArray()[SavedData.Inst.GetCurSelectedHeroStat().level_index].PointValue) +
      (int.Parse(differential_element.DiffValue) + (time_bonus)));
    SavedData.Inst._user_stat.pvp_score += value;

    // Submits the running pvp_score, not this match's gain, and only when the enum defines at
    // least two leaderboards.
    if (allLeaderboards.Length > 1){
      UnityEngine.Debug.Log("allLeaderboards[1] : " + allLeaderboards[1]);
      GameServices.Instance.SubmitScore(
        SavedData.Inst._user_stat.pvp_score,
        allLeaderboards[1],
        null  
      );
    }

    SavedData.Inst._user_stat.pvp_win++;


    // Pushing the dialogue as Dialogue_pvp means Escape on it also goes through Delayed_GameOver.
    Inst.AddPopup(PopupKind.Dialogue_pvp, Dialogue.Inst.gameObject);
    Dialogue.Inst.SetInfo(60, Color.green);
  }

  private void OnGameEvent_PVPLose() {
    StaticClass_InGame.IS_GAME_OVER = true;
    StaticClass_InGame.PVP_END_TIME = Time.realtimeSinceStartup;

    // The loss dialogue opens after 1.0 and is pushed the same way as the win dialogue, with a
    // different info value and colour.
    DevelopeCommon.DelayFunCallScale.Inst.CallBack(1.0f, default(DevelopeCommon.DelayParam), (param) => {
      Dialogue.Inst.Open(HelperClass.GetText(ENUM_TEXT.id_text_pvp_game_result), HelperClass.GetText(ENUM_TEXT.id_text_pvp_lose), DIALOGUE_TYPE.YES,
      (ret_bool) => {
      DevelopeCommon.DelayFunCallScale.Inst.CallBack(1.0f, default(DevelopeCommon.DelayParam), (param2) => { Inst.ChangeState(CONSTANT.STATE_MAIN_MENU); });
      }, string.Empty);
      //
      Inst.AddPopup(PopupKind.Dialogue_pvp, Dialogue.Inst.gameObject);
      Dialogue.Inst.SetInfo(40, Color.red);
    });

    //
    // Score
    Scriptable_PvP_levelpoint levelpoint = Inst.GetScriptableObject("pvp_levelpoint") as Scriptable_PvP_levelpoint;
    Scriptable_PvP_differential differential = Inst.GetScriptableObject("pvp_differential") as Scriptable_PvP_differential;
    int index = 0;
    Scriptable_PvP_differential_Element differential_element = differential.GetElement(index.ToString());

    int time_penalty = 0;
    // A loss still adds points, on a base of 100 with no time term. The same example values give
    // 100 + 20 + 5 + 0 = 125.
    int value = 100 + 
      (int.Parse(levelpoint.GetArray()[SavedData.Inst.GetCurSelectedHeroStat().level_index].PointValue) + 
      (int.Parse(differential_element.DiffValue) + (time_penalty)));
    SavedData.Inst._user_stat.pvp_score += value;

    SavedData.Inst._user_stat.pvp_lose++;
  }

#endregion // PVP

  public void SetSound(Scriptable_Sound sound) {
    _sc_sound = sound;
  }

  public string GetSound(string sound_id) {
    // SetSound must run before this is called. ChangeState calls it whenever it enters a game
    // state.
    return _sc_sound.GetElement(sound_id).file_name;
  }

}
