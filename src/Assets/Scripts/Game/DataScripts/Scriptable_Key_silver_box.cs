/*
 * Holds rows of a table as Unity-serializable records with four string fields. SetData fills them
 * from a JSON array, and then GetElement reads one row by index or GetArray returns them all. Both
 * readers work on the array that SetData builds or that the asset already holds from
 * serialization.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Key_silver_box_Element {
	public string	index		= string.Empty;
	public string	item_type		= string.Empty;
	public string	min		= string.Empty;
	public string	max		= string.Empty;
}

public class Scriptable_Key_silver_box : ScriptableObject, IScriptableObject {
	public Scriptable_Key_silver_box_Element[]	_arr_data;

	/// <summary>
	/// Replaces the array with one record for each top-level JSON element. Keys are matched by
	/// position, so each element must list index, item_type, min and max first and in that order. A
	/// key in the wrong place logs an error and leaves that field as string.Empty.
	/// </summary>
	public void SetData( string json_data_txt ) {
		JSONObject jsonObject = new JSONObject(json_data_txt);
		_arr_data = new Scriptable_Key_silver_box_Element[jsonObject.list.Count];

		for(int i=0;i<jsonObject.list.Count;i++) {
			_arr_data[i] = new Scriptable_Key_silver_box_Element();
			JSONObject _Key_silver_box = jsonObject.list[i];
			int j = 0;

			if (_Key_silver_box.keys[j] == "index")
				_arr_data[i].index	= _Key_silver_box.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Key_silver_box.keys[j] == "item_type")
				_arr_data[i].item_type	= _Key_silver_box.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Key_silver_box.keys[j] == "min")
				_arr_data[i].min	= _Key_silver_box.list[j].str;
			else
				Debug.LogError("weird");
			j++;

			if (_Key_silver_box.keys[j] == "max")
				_arr_data[i].max	= _Key_silver_box.list[j].str;
			else
				Debug.LogError("weird");
			j++;
		}
	}

	/// <summary>
	/// Returns the first record whose index equals the argument, or logs and returns null when
	/// there is none; a null argument throws.
	/// </summary>
	public Scriptable_Key_silver_box_Element GetElement( string index ) {
		for(int i=0;i<_arr_data.Length;i++) {
			if( index.Equals( _arr_data[i].index ) )
				return _arr_data[i];
		}

		Debug.Log( string.Format("GetElement() : index Not found", index) );
		return null;
	}

	public Scriptable_Key_silver_box_Element[] GetArray() {
		return _arr_data;
	}
}
