/*
 * Runs a cooldown button. The sprite's fill climbs from 0 to 1 across calls to Process, and the
 * button stays disabled until the fill is full. A click on a full button empties the fill, which
 * starts the next round.
 */
using UnityEngine;

using DevelopeCommon;

public class PVPTagBtn  {

    private GameObject _gameobject = null;

    private UIButton _btn = null;
    private UISprite _btn_sprite = null;


    public PVPTagBtn(Transform _parent)
    {
        _gameobject = _parent.gameObject;
        _btn = _parent.GetComponent<UIButton>();
        _btn.isEnabled = false;

        _btn.Custom_OnClick = OnClick;
        _btn_sprite = _parent.GetComponent<UISprite>();
        _btn_sprite.fillAmount = 0;
    }

    private void OnClick(GameObject obj)
    {
        // A click on a partly filled sprite does nothing, so only a full button can restart the
        // cooldown.
        if (_btn_sprite.fillAmount < 1.0f)
            return;

        _btn_sprite.fillAmount = 0;
    }

    public void SetActive(bool is_active)
    {
        _gameobject.SetActive(is_active);
    }

    public void Process()
    {
        // While the object is inactive the fill does not grow, so the cooldown pauses while the
        // button is hidden.
        if (!_gameobject.activeSelf) return;

        if (_btn_sprite.fillAmount < 1.0f)
        {
            // At 0.1 per second of deltaTime, an empty fill needs about 10 seconds of Process
            // calls to reach 1.
            _btn_sprite.fillAmount += Time.deltaTime * 0.1f;
            _btn.isEnabled = false;
        }
        else
        {
            // Clamps any overshoot, for example 0.995 + 0.01 = 1.005 becomes 1, and only here is
            // the button re-enabled.
            _btn_sprite.fillAmount = 1.0f;
            _btn.isEnabled = true;
        }

    }
}
