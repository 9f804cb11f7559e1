/*
 * Declares the serializable fields of one item entry: its id, text keys, icon, price, type, count,
 * stat type and raw values string.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Item_Element
{
	public string id = string.Empty;
	public string comment = string.Empty;
	public string name_key = string.Empty;
	public string description_key = string.Empty;
	public string icon = string.Empty;
	public int buy_price;
	public ITEM_TYPE item_type;
	public int product_count;
	public STAT_TYPE stat_type;
	public string values = string.Empty;
}
