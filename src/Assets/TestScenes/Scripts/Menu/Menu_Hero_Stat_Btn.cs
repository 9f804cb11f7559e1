/*
 * Wraps one hero stat button and its "arrow" sprite, so enabling the button also shows and
 * animates the arrow.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_Hero_Stat_Btn {

    UIButton _btn;
    UISprite _arrow;

	// Use this for initialization
	public Menu_Hero_Stat_Btn (Transform _transform) {
        _btn = _transform.GetComponent<UIButton>();
        _arrow = DevCommon.FindHierachyTmByNameEquals(_transform, "arrow").GetComponent<UISprite>();
	}

    public void EnableBtn(bool is_enable)
    {
        // Uses isEnabled, so the button's interactivity and colour state both follow the flag.
        _btn.isEnabled = is_enable;
        if (is_enable)
        {
            _arrow.enabled = true;
            // The sprite is reset to arrow_gold each time, and its tween is started on enable and
            // stopped on disable.
            _arrow.spriteName = "arrow_gold";
            DevCommon.TweenPlay(_arrow.transform, true);
        }
        else
        {
            _arrow.enabled = false ;
            DevCommon.TweenStop(_arrow.transform);
        }
    }
	
}
