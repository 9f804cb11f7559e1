/*
 * Plays a stage's narration as a popup: each line comes from NarrationManager at its current
 * index. The line is shown on either the player panel or the monster panel, and DoUpdate types it
 * out one character at a time. Enabling the object starts the current line. A tap on a panel
 * advances the shared narration index, which either starts the next line or closes the popup and
 * starts the stage. StartNarration and DoUpdate share the typing state (cur_word, cur_str_idx,
 * total_length, word_time, cur_lb_narration), so StartNarration must run before the first typing
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;

public class Menu_Game_Narration : Menu {
    GameObject _player_back;
    GameObject _monster_back;

    UISprite _sp_player;
    UILabel _lb_player_name;
    
    UISprite _sp_monster;
    UILabel _lb_monster_name;

    UILabel _lb_player_narration;
    UILabel _lb_monster_narration;

    /// <summary>
    /// Caches the two panels and their children by fixed hierarchy paths. Each panel holds an icon,
    /// a name label, a narration label and a narration_button that carries both a TweenScale and a
    /// TweenAlpha, so each ts/ta pair refers to the same object.
    /// </summary>
    protected override void DoAwake ()
    {
        _player_back = transform.Find("character_back").gameObject;
        _monster_back = transform.Find("villein_back").gameObject;
        
        _sp_player = transform.Find ("character_back/character").GetComponent<UISprite> ();
        _lb_player_name = transform.Find ("character_back/Label").GetComponent<UILabel> ();
        _lb_player_narration = transform.Find ("character_back/narration_label").GetComponent<UILabel> ();
        
        _sp_monster = transform.Find ("villein_back/villein").GetComponent<UISprite> ();
        _lb_monster_name = transform.Find ("villein_back/Label").GetComponent<UILabel> ();
        _lb_monster_narration = transform.Find ("villein_back/narration_label").GetComponent<UILabel> ();

        _player_ts1 = transform.Find ("character_back/narration_button").GetComponent<TweenScale> ();
        _player_ta1 = transform.Find ("character_back/narration_button").GetComponent<TweenAlpha> ();
        _monster_ts1 = transform.Find ("villein_back/narration_button").GetComponent<TweenScale> ();
        _monster_ta1 = transform.Find ("villein_back/narration_button").GetComponent<TweenAlpha> ();
    }
    
    void Delayed_SetDragAmount (DelayParam obj)
    {
    }
    
    protected override void DoStart ()
    {
        
    }

    /// <summary>
    /// Full text of the current line, the number of characters shown so far, the line's length, and
    /// the time of the last typing step.
    /// </summary>
    private string cur_word = string.Empty;
    
    private int cur_str_idx = 0;

    private int total_length = 0;

    private float word_time = 0;

    TweenScale _player_ts1;
    TweenAlpha _player_ta1;
    TweenScale _monster_ts1;
    TweenAlpha _monster_ta1;

    /// <summary>
    /// Label of whichever panel StartNarration chose; DoUpdate writes the typed text into it.
    /// </summary>
    UILabel cur_lb_narration;

    /// <summary>
    /// Every 0.07 s one more character is revealed. For a three-letter line, the first three steps
    /// show 1, 2 and 3 characters. The fourth step (index 4, which is length + 1) shows the
    /// narration buttons once, and later steps only keep raising the index.
    /// </summary>
    protected override void DoUpdate ()
    {
        if( word_time + 0.07f < Time.time )
        {
            cur_str_idx++;
            if( cur_str_idx > total_length )
            {
                if( cur_str_idx == total_length+1)
                {
                    this._player_ts1.gameObject.SetActive (true);
                    this._player_ta1.gameObject.SetActive (true);
                    this._monster_ts1.gameObject.SetActive (true);
                    this._monster_ta1.gameObject.SetActive (true);
                }
            }
            else 
            {
                cur_lb_narration.text = cur_word.Substring(0,cur_str_idx);
            }
            word_time = Time.time;
        }
    }

    void OnEnable()
    {
        StartNarration ();
    }
    
    /// <summary>
    /// Hides the buttons until the line is fully typed, then picks the panel by is_character. The
    /// name label is filled from character_narration.
    /// </summary>
    void StartNarration()
    {
        this._player_ts1.gameObject.SetActive (false);
        this._player_ta1.gameObject.SetActive (false);
        this._monster_ts1.gameObject.SetActive (false);
        this._monster_ta1.gameObject.SetActive (false);
        List<Scriptable_Stage_narration_Element> li_elm = NarrationManager.Inst.GetNarration_ElementList(StaticClass_InGame.STAGE_NORMAL);
        int idx = NarrationManager.Inst.GetNarrationIndex();
        Scriptable_Stage_narration_Element cur_elm = li_elm[idx];
        if(cur_elm.is_character)
        {
            _player_back.SetActive(true);
            _monster_back.SetActive(false);
            this._sp_player.spriteName = cur_elm.character_icon;
            this._lb_player_name.text = HelperClass.GetText(cur_elm.character_narration);
            cur_lb_narration = _lb_player_narration;
        }
        else
        {
            _player_back.gameObject.SetActive(false);
            _monster_back.gameObject.SetActive(true);
            this._sp_monster.spriteName = cur_elm.character_icon;
            this._lb_monster_name.text = HelperClass.GetText(cur_elm.character_narration);
            cur_lb_narration = _lb_monster_narration;
        }
        
        cur_word = HelperClass.GetText(cur_elm.narration);
        total_length = cur_word.Length;
        // Index 0 makes the label start empty, and resetting word_time delays the first character
        // by one 0.07 s step.
        this.cur_str_idx = 0;
        cur_lb_narration.text = cur_word.Substring(0,cur_str_idx);
       
        this.word_time = Time.time;
    }

    
    /// <summary>
    /// Returns this popup's object so the caller can tell from activeSelf whether the narration
    /// ended and the popup closed.
    /// </summary>
    public GameObject Back_Btn_Narration()
    {
        NarrationManager.Inst.SetNextNarrationIndex();
        if( NarrationManager.Inst.IsNarrationEnd() )
        {
            gameObject.SetActive(false);
            MainGame.Inst._state_game.SetNarration(false);
            MonsterSpawnManager.Inst.Play_Stage(StaticClass_InGame.STAGE_NORMAL);
        }
        else
        {
            this._player_ts1.gameObject.SetActive (false);
            this._player_ta1.gameObject.SetActive (false);
            this._monster_ts1.gameObject.SetActive (false);
            this._monster_ta1.gameObject.SetActive (false);
            StartNarration();
        }


        return this.gameObject;
    }
   
    protected override void DoOnButtonUp (GameObject go)
    {
        // Tapping either panel advances the narration even while a line is still being typed. Once
        // the popup has deactivated itself, it is also removed through MainGame.RemovePopup.
        if (go.name.Equals ("character_back")||go.name.Equals("villein_back"))
        {
            if (Back_Btn_Narration().activeSelf == false) MainGame.Inst.RemovePopup();
        }
    }
}
