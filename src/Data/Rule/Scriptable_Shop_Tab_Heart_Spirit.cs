/*
 * Fills this asset with heart spirit shop tab rows, each an id and an item_id, parsed from a JSON
 * array. It offers lookup by id and access to the whole array.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Shop_Tab_Heart_Spirit_Element
{
	public string				id = System.String.Empty;
	public string				item_id = System.String.Empty;
}

public class Scriptable_Shop_Tab_Heart_Spirit : ScriptableObject , IScriptableObject
{
	public Scriptable_Shop_Tab_Heart_Spirit_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Shop_Tab_Heart_Spirit_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		// The row count of the JSON array sets the array length. Each row needs id at key 0 and
		// item_id at key 1, or an error is logged.
		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Shop_Tab_Heart_Spirit_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			if( json.keys[count] == "id" )	_arr_data[i].id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "item_id" )	_arr_data[i].item_id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	public Scriptable_Shop_Tab_Heart_Spirit_Element GetElement( string id )
	{
		// Linear first-match search. A duplicate id later in the array is never returned, and no
		// match logs and returns null.
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( id.Equals( _arr_data[i].id ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : id Not found" , id ) );
		return null;
	}

	public Scriptable_Shop_Tab_Heart_Spirit_Element[] GetArray()
	{
		return _arr_data;
	}


}
