/*
 * Binds an in-app purchase row: it sets the name and icon under a given transform and records
 * which item it shows and that item's type. Unlike the other shop rows it stores no price and has
 * no cost label. As a struct, SetData affects only the copy it is called on.
 */
using System;
using UnityEngine;

public struct Item_InApp
{
    UILabel _label;
    UISprite _icon;

    Scriptable_Item_Element _item_element;
    ITEM_TYPE _item_type;

    public Item_InApp(Transform parent)
    {
        _label = new WeakReference(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "lb_name").GetComponent<UILabel>()).Target as UILabel;
        _icon = new WeakReference(DevelopeCommon.DevCommon.FindHierachyTmByNameEquals(parent, "icon").GetComponent<UISprite>()).Target as UISprite;

        _item_element = null;
        _item_type = ITEM_TYPE.NONE;
    }

    public void SetData(string icon_name, string str, Scriptable_Item_Element item_element)
    {
        // An empty icon name keeps the current sprite; item_element must not be null.
        if (icon_name.Length > 0)
        {
            _icon.spriteName = icon_name;
        }

        _label.text = str;

        _item_element = item_element;
        _item_type = item_element.item_type;
    }

    public ITEM_TYPE GetItemType()
    {
        return _item_type;
    }

    public Scriptable_Item_Element GetItemElement()
    {
        return _item_element;
    }
}
