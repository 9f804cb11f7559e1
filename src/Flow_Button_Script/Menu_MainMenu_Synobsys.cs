/*
 * Story popup whose scroll view drifts upward by 20 units per second until the player drags it.
 * The vertical position is always kept between 0 and max.
 */
using DevelopeCommon;
using UnityEngine;

public class Menu_MainMenu_Synobsys : Menu
{
    UIScrollView _scrollview;

	void Start () {
        _scrollview = DevCommon.FindHierachyTmByNameEquals(transform, "Scroll View").GetComponent<UIScrollView>();
        t = Time.time;
    }
    float t;
    bool is_touch;
    public int max = 1800;
	/// <summary>
	/// is_touch is only ever set to true in this class, so the first drag stops the auto-scroll for
	/// good. Even after that, a position outside 0..max is still pulled back. For example, 1795
	/// plus 20 × 0.5 gives 1805, which is clamped to 1800.
	/// </summary>
	void Update () {

        if (_scrollview.isDragging)
        {
            is_touch = true;
        }

        Vector3 newPos = _scrollview.transform.localPosition;
        newPos.y += 20 * Time.deltaTime;
        if (newPos.y > max)
        {
            newPos.y = max;
            _scrollview.transform.localPosition = newPos;
            return;
        }
        else if(newPos.y < 0)
        {
            newPos.y = 0;
            _scrollview.transform.localPosition = newPos;
            return;
        }
        if (is_touch == true)
            return;


        _scrollview.transform.localPosition = newPos;
    }

    protected override void DoOnButtonUp(GameObject go)
    {
        if (go.name.Equals("btn_close"))
        {
            MainGame.Inst.RemovePopup();
            gameObject.SetActive(false);
            AudioController.PlayMusic(MainGame.Inst.GetSound("SOUND_BM_LOBBY_01"));
        }
    }
}
