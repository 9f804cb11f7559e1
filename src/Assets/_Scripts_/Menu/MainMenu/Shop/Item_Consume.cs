/*
 * Binds a shop consumable row: it finds the name label, the cost label and the icon under a given
 * transform, and stores the item shown there with its type and crown price. Because it is a
 * struct, SetData changes only the copy it is called on, so a caller must keep and reuse the same
 * stored value to read the data back.
 */
using System;
using UnityEngine;

public struct Item_Consume
{
    public UILabel _label;
    UILabel _lb_cost;
    public UISprite _icon;

    Scriptable_Item_Element _item_element;
    ITEM_TYPE _item_type;

    int _crown_cost;

    public Item_Consume(Transform parent)
    {
        _label = new WeakReference(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "lb_name").GetComponent<UILabel>()).Target as UILabel;
        _lb_cost = new WeakReference(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "lb_cost").GetComponent<UILabel>()).Target as UILabel;
        _icon = new WeakReference(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "icon").GetComponent<UISprite>()).Target as UISprite;

        _item_element = null;
        _item_type = ITEM_TYPE.NONE;

        _crown_cost = 0;
    }

    public void SetData(string icon_name, string str, Scriptable_Item_Element item_element)
    {
        // An empty icon name keeps whatever sprite the row already shows.
        if (icon_name.Length > 0)
        {
            _icon.spriteName = icon_name;
        }

        _label.text = str;

        _item_element = item_element;
        // item_element must not be null, since its type and price are read here.
        _item_type = item_element.item_type;

        _crown_cost = item_element.buy_price;
        // The price is inserted into a localized format string, so the text follows the current
        // language.
        _lb_cost.text = string.Format(HelperClass.GetText(ENUM_TEXT.id_test_shop_crown_price), _crown_cost);
    }

    public ITEM_TYPE GetItemType()
    {
        return _item_type;
    }

    public Scriptable_Item_Element GetItemElement()
    {
        return _item_element;
    }

    public int GetCrownCost()
    {
        return _crown_cost;
    }
}
