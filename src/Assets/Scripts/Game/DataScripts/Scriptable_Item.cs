/*
 * Builds item rows from a JSON array text and then looks them up by id or by ITEM_TYPE; SetData
 * must run before any lookup.
 */
using UnityEngine;

public class Scriptable_Item : ScriptableObject, IScriptableObject {
	public Scriptable_Item_Element[]	_arr_data;

	public void SetData( string json_data_txt ) {
		JSONObject jsonObject = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Item_Element[jsonObject.list.Count];

		for(int i=0;i<jsonObject.list.Count;i++) {
			_arr_data[i] = new Scriptable_Item_Element();
			JSONObject _Item = jsonObject.list[i];
			// j steps through the row's keys and values together, so fields must come in exactly
			// this order; a wrong key logs an error, leaves that field unset and still advances j.
			int j = 0;

			if (_Item.keys[j] == "id")
				_arr_data[i].id	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "comment")
				_arr_data[i].comment	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "name_key")
				_arr_data[i].name_key	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "description_key")
				_arr_data[i].description_key	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			// Empty text gives 0 and "150" gives 150; non-numeric text makes int.Parse throw.
			if (_Item.keys[j] == "buy_price")
				_arr_data[i].buy_price	= _Item.list[j].str.Length <= 0 ? 0 : int.Parse(_Item.list[j].str);
			else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "icon")
				_arr_data[i].icon	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			// Enum.Parse needs an exact ITEM_TYPE member name and throws on empty or unknown text.
			if (_Item.keys[j] == "item_type")
				_arr_data[i].item_type	= (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), _Item.list[j].str);
			else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "product_count")
				_arr_data[i].product_count	= _Item.list[j].str.Length <= 0 ? 0 : int.Parse(_Item.list[j].str);
			else
				Debug.LogError("weird");
			j++;

			// Empty stat_type text is skipped, so the field keeps whatever value the new element
			// was constructed with; any other text must be an exact STAT_TYPE name.
			if (_Item.keys[j] == "stat_type") {
				if( _Item.list[j].str.Length > 0 )
					_arr_data[i].stat_type	= (STAT_TYPE)System.Enum.Parse(typeof(STAT_TYPE), _Item.list[j].str);
			} else
				Debug.LogError("weird");
			j++;

			if (_Item.keys[j] == "values")
				_arr_data[i].values	= _Item.list[j].str;
			else
				Debug.LogError("weird");
			j++;
		}
	}

	/// <summary>
	/// Linear search in array order: with duplicate ids the first row wins, and a miss logs and
	/// returns null.
	/// </summary>
	public Scriptable_Item_Element GetElement( string id ) {
		for(int i=0;i<_arr_data.Length;i++) {
			if( id.Equals( _arr_data[i].id ) )
				return _arr_data[i];
		}

		Debug.Log( string.Format("GetElement() : id Not found", id) );
		return null;
	}

	/// <summary>
	/// Hands out the stored array itself, so a caller's edits change this asset's data.
	/// </summary>
	public Scriptable_Item_Element[] GetArray() {
		return _arr_data;
	}

	/// <summary>
	/// Returns the first row of that type, or null without logging.
	/// </summary>
	public Scriptable_Item_Element GetElementByType(ITEM_TYPE item_type) {
		for (int i=0;i<_arr_data.Length;i++)
			if( _arr_data[i].item_type == item_type )
				return _arr_data[i];

		return null;
	}
}
