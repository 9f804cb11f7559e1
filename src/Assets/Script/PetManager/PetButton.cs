/*
 * Drives one pet entry in the pet UI. The constructor finds the icon, lock, cover, labels and
 * optional buy icon by name under the parent, and renames the lock object. SetData stores the pet
 * element, fills the labels and icon, and looks up the buy price by pet type. SetLevel reuses that
 * stored element, so it must come after SetData. The lock sprite's enabled flag doubles as the
 * lock state that IsLock reads back.
 */
using UnityEngine;

public class PetButton
{
    private UISprite _icon;
    private UISprite _lock;
    private UISprite _cover;
    private UILabel _label_1;
    private UILabel _label_2;

    private Transform _buy_icon;
    private UILabel _buy_price;

    private Scriptable_Pet_Element _sc_pet_eleement;

    private string name = string.Empty;

    private UnityEngine.Transform _transform;

    private ITEM_TYPE itemtype;

    public PetButton(UnityEngine.Transform parent, UnityEngine.Transform transform)
    {
        _transform = transform;
        name = parent.name;
        _icon = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "sp_icon").GetComponent<UISprite>();
        _lock = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "btn_lock").GetComponent<UISprite>();
        _cover = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "sp_cover").GetComponent<UISprite>();
        _label_1 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "label_1").GetComponent<UILabel>();
        _label_2 = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "label_2").GetComponent<UILabel>();

        // When no buy_icon exists, _buy_price stays null and SetData skips the price.
        _buy_icon = DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "buy_icon");
        if (_buy_icon != null)
        {
            _buy_price = _buy_icon.Find("Label").GetComponent<UILabel>();
        }
        // Appends the number parsed from the parent's name, so the lock object becomes btn_lock_
        // followed by that number.
        int index = DevelopeCommon.DevCommon.ParseDigit(parent.name);
        string buffer = _lock.gameObject.name;
        _lock.gameObject.name = buffer + "_" + index;
    }

    public void BuyIconActive(bool isActive)
    {
        _buy_icon.gameObject.SetActive(isActive);
    }

    public void SetData(Scriptable_Pet_Element sc_pet_elemenet, int level)
    {
        _sc_pet_eleement = sc_pet_elemenet;
        itemtype = _sc_pet_eleement.pet_type;
        // For level 5 this shows the localized pet name followed by ", lv5".
        _label_1.text = string.Format("{0}, lv{1}", HelperClass.GetText(_sc_pet_eleement.name), level);
        _label_2.text = string.Format(HelperClass.GetText(_sc_pet_eleement.desc));

        _icon.spriteName = _sc_pet_eleement.icon;

        // Buy price comes from the item table entry matching this pet's type.
        Scriptable_Item sc_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
        if (_buy_price != null)
        {
            _buy_price.text = sc_item.GetElementByType(itemtype).buy_price.ToString();
        }
    }

    public Scriptable_Pet_Element GetData()
    {
        return _sc_pet_eleement;
    }

    public void SetPetCoverEnable(bool is_enable)
    {
        _cover.enabled = is_enable;
    }

    public void SetPetLock(bool is_lock)
    {
        _lock.enabled = is_lock;

        if (!is_lock)
        {
            // Looks under _transform, not the parent; unlocking hides this child, and locking
            // again never re-activates it.
            if (_transform.Find("Sprite") != null)
            {
                _transform.Find("Sprite").gameObject.SetActive(false);
            }
        }
    }

    public bool IsLock()
    {
        if (_lock.enabled == true) return true;
        return false;
    }

    public void SetLevel(int level)
    {
        // Uses the element stored by SetData.
        _label_1.text = string.Format("{0}, lv{1}", HelperClass.GetText(_sc_pet_eleement.name), level);
    }
}
