/*
 * Wraps a pet upgrade button: it keeps the spirit cost and shows it through a localized format
 * string, toggles the button's enabled state, and shows or hides its object. GetUpgradeSpiritCost
 * returns the last cost set, or 0 before any call.
 */
using UnityEngine;

public class PetUpgradeButton
{
    private GameObject _gameobject;
    private UIButton _btn;
    private UILabel _lb_cost;
    private int _upgrade_spirit_cost;

    public PetUpgradeButton(UnityEngine.Transform parent)
    {
        _gameobject = parent.gameObject;
        _btn = parent.GetComponent<UIButton>();
        _lb_cost = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "lb_cost").GetComponent<UILabel>();
    }

    public void SetPetUpgradeSpiritCost(int cost)
    {
        _upgrade_spirit_cost = cost;
        _lb_cost.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_text_pet_upgrade_required_spirit), _upgrade_spirit_cost);
    }

    public void SetActive(bool is_active)
    {
        _gameobject.SetActive(is_active);
    }

    public int GetUpgradeSpiritCost()
    {
        return _upgrade_spirit_cost;
    }

    public void EnableButton(bool is_enable)
    {
        _btn.isEnabled = is_enable;
    }
}
