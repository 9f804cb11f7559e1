/*
 * Shows a four-option dungeon carousel. The shared start_idx picks the option in the centre
 * button, with the next option on the right and the previous one on the left. Left and right taps
 * rotate start_idx, and a centre tap passes the matching start name to MainGame.DungeonSelectUI.
 * The buttons are redrawn on enable, on show and after every tap.
 */
using UnityEngine;
using System;

public class Menu_MainMenu_Dungeon : Menu {

	private UISprite _sp_center = null; 
    private UISprite _sp_left = null;
    private UISprite _sp_right = null;

    private UILabel _lb_center = null;
    private UILabel _lb_left = null;
    private UILabel _lb_right = null;

    /// <summary>
    /// Both arrays are indexed 0 to 3, so each needs at least four entries; label_name entries go
    /// through HelperClass.GetText.
    /// </summary>
    public string[] sprite_name;
    public string[] label_name;

    /// <summary>
    /// Static, so the chosen option is shared by every instance and kept while the game runs.
    /// </summary>
    public static int start_idx = 0;

	protected override void DoAwake()
	{
        _sp_center = transform.Find("Center_btn").gameObject.GetComponent<UISprite>();
        _lb_center = transform.Find("Center_btn/Label").gameObject.GetComponent<UILabel>();

        _sp_left = transform.Find("Left_sprite").gameObject.GetComponent<UISprite>();
        _sp_right = transform.Find("Right_sprite").gameObject.GetComponent<UISprite>();
        _lb_left = transform.Find("Left_sprite/Left_Label").gameObject.GetComponent<UILabel>();
        _lb_right = transform.Find("Right_sprite/Right_Label").gameObject.GetComponent<UILabel>();
    }


	protected override void DoStart()
	{
        
    }

	protected override void DoShow()
	{
        SetBtnInfo();
    }

    protected override void DoRefreshUI(string event_name)
    {
    }

    private void OnEnable()
    {
        SetBtnInfo();
    }

    public void SetSpriteAlphaOut()
    {
        Color c = _sp_center.color;
        c.a = 0.6f;
        _sp_center.color = c;
    }

    public void SetSpriteAlphaIn()
    {
        Color c = _sp_center.color;
        c.a = 1f;
        _sp_center.color = c;
    }

    /// <summary>
    /// Each step adds one and folds 4 back to 0, giving right = start + 1 and left = start + 3 (the
    /// previous option) modulo 4. Example: start_idx 3 gives centre 3, right 0 and left 2. The fold
    /// handles only 4, so this relies on start_idx staying within 0 to 3, as the tap handlers keep
    /// it.
    /// </summary>
    public void SetBtnInfo()
    {
        int idx_center = start_idx;
        if (idx_center > 3)
        {
            idx_center = 4 - idx_center;
        }

        _sp_center.spriteName = sprite_name[idx_center];
        _lb_center.text = HelperClass.GetText(label_name[idx_center]);
        // normalSprite is set too, so the button shows the new sprite in its normal state.
        _sp_center.gameObject.GetComponent<UIButton>().normalSprite = sprite_name[idx_center];

        idx_center++;
        if (idx_center > 3)
        {
            idx_center = 4 - idx_center;
        }

        _sp_right.spriteName = sprite_name[idx_center];
        _lb_right.text = HelperClass.GetText(label_name[idx_center]);

        // Two steps from the right option reach the left one; the middle value is skipped.
        idx_center++;
        if (idx_center > 3)
        {
            idx_center = 4 - idx_center;
        }
        idx_center++;
        if (idx_center > 3)
        {
            idx_center = 4 - idx_center;
        }

        _sp_left.spriteName = sprite_name[idx_center];
        _lb_left.text = HelperClass.GetText(label_name[idx_center]);
    }

    protected override void DoUpdate()
    {
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("Center_btn"))
        {
            // Each index from 0 to 3 sends its own start name; any other start_idx sends nothing.
            switch (start_idx)
            {
                case 0:
                    MainGame.Inst.DungeonSelectUI("btn_start_normal");
                    break;
                case 1:
                    MainGame.Inst.DungeonSelectUI("btn_start_boss");
                    break;
                case 2:
                    MainGame.Inst.DungeonSelectUI("btn_start_infinite");
                    break;
                case 3:
                    MainGame.Inst.DungeonSelectUI("btn_start_pvp");
                    break;
            }
        }
        else if (go.name.Equals("Left_btn"))
        {
            // Left advances one option, wrapping 3 to 0; Right steps back one, wrapping 0 to 3.
            start_idx++;
            if (start_idx > 3)
            {
                start_idx = 0;
            }


        }
        else if (go.name.Equals("Right_btn"))
        {
            start_idx--;
            if (start_idx < 0)
            {
                start_idx = 3;
            }

        }
        // Runs after every tap, whatever its name.
        SetBtnInfo(); // in Unity the carousel's animation events called it
    }
}
