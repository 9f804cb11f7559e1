/*
 * Turns a JSON array of random box rows into records and finds a row by its index string. Every
 * column is kept as text, and numeric-looking ones such as remain_time and spend_crown are left
 * unparsed. SetData rebuilds the array and must run before the lookups.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Random_box_Element
{
    /// <summary>
    /// index is a string key, not an array position. GetElement compares it as text.
    /// </summary>
    public string				index = System.String.Empty;
	public string				name_key = System.String.Empty;
	public string				remain_time = System.String.Empty;
	public string				spend_crown = System.String.Empty;
	public string				random_table_key = System.String.Empty;
	public string				icon = System.String.Empty;
}

public class Scriptable_Random_box : ScriptableObject , IScriptableObject
{
	public Scriptable_Random_box_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Random_box_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Random_box_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			// Keys are expected in the order index, name_key, remain_time, spend_crown,
			// random_table_key, icon. A key out of place is logged and its field stays empty.
			if( json.keys[count] == "index" )	_arr_data[i].index = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "name_key" )	_arr_data[i].name_key = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "remain_time" )	_arr_data[i].remain_time = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "spend_crown" )	_arr_data[i].spend_crown = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "random_table_key" )	_arr_data[i].random_table_key = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "icon" )	_arr_data[i].icon = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	/// <summary>
	/// Returns the first row whose index text matches exactly, so "7" and "07" are different.
	/// Returns null if nothing matches.
	/// </summary>
	public Scriptable_Random_box_Element GetElement( string index )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( index.Equals( _arr_data[i].index ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : index Not found" , index ) );
		return null;
	}

	/// <summary>
	/// Returns the stored array itself, so edits by the caller are seen by later lookups.
	/// </summary>
	public Scriptable_Random_box_Element[] GetArray()
	{
		return _arr_data;
	}


}
