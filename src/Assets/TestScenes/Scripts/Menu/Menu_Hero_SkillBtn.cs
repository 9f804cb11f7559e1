/*
 * Wraps one hero skill button, keeping its button component and a descendant "halo" sprite that
 * marks the selected skill.
 */
using UnityEngine;
using DevelopeCommon;

public class Menu_Hero_SkillBtn{

    UISprite _halo;
    UIButton _btn;

	// Use this for initialization
	public Menu_Hero_SkillBtn (Transform tm) {
        _btn = tm.GetComponent<UIButton>();
        // The halo is found by exact name anywhere under the button's transform.
        _halo = DevCommon.FindHierachyTmByNameEquals(tm, "halo").GetComponent<UISprite>();
	}

    public void Select(bool is_select)
    {
        if (is_select)
        {
            _halo.enabled = true;
        }
        else
        {
            _halo.enabled = false;
        }
    }

    /// <summary>
    /// Delegates the sprite swap to the shared DevCommon helper.
    /// </summary>
    public void ChangeNguiButtonSprite(string sprite_name)
    {
        DevCommon.ChangeNguiButtonSprite(_btn, sprite_name);
    }
        
	
}
