/*
 * Builds the pet table from a JSON array of rows and then answers lookups by id or by pet type.
 * SetData must run before GetElement or GetArray, because both read _arr_data and SetData rebuilds
 * it from scratch on every call. Each row is read by key position, not by key name.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Pet_Element
{
    public string				id = System.String.Empty;
	public string				comment = System.String.Empty;
	public ITEM_TYPE			pet_type;
	public string				name = System.String.Empty;
	public string				desc = System.String.Empty;
	public string				desc_detail = System.String.Empty;
	public string				icon = System.String.Empty;
	public int					require_spirit;
	public string				values = System.String.Empty;
	public string				stat_type = System.String.Empty;
}

public class Scriptable_Pet : ScriptableObject , IScriptableObject
{
	public Scriptable_Pet_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Pet_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Pet_Element();
			
			json = jsonarray.list[ i ];
			// Keys must come in exactly this order: id, pet_type, comment, name, desc,
			// desc_detail, icon, require_spirit, values, stat_type. This order differs from the
			// field order above. A key out of place is logged and its field keeps its default. A
			// row with fewer than ten keys makes keys[count] go out of range.
			count = 0;
			
			if( json.keys[count] == "id" )	_arr_data[i].id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			// Enum.Parse throws when the text is not an ITEM_TYPE member name, and that aborts the
			// whole load.
			if( json.keys[count] == "pet_type" )	_arr_data[i].pet_type = (ITEM_TYPE)System.Enum.Parse( typeof(ITEM_TYPE) , json.list[count].str );
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "comment" )	_arr_data[i].comment = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "name" )	_arr_data[i].name = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "desc" )	_arr_data[i].desc = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "desc_detail" )	_arr_data[i].desc_detail = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "icon" )	_arr_data[i].icon = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			// An empty value reads as 0, so "" gives 0 and "15" gives 15. Any other text must be a
			// valid integer, or int.Parse throws.
			if( json.keys[count] == "require_spirit" )	_arr_data[i].require_spirit = json.list[count].str.Length <= 0 ? 0 : int.Parse( json.list[count].str );
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "values" )	_arr_data[i].values = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "stat_type" )	_arr_data[i].stat_type = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			

		}
	}
		
	/// <summary>
	/// This is a linear, case-sensitive scan that returns the first matching row, or null if none
	/// matches. The id argument must not be null.
	/// </summary>
	public Scriptable_Pet_Element GetElement( string id )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( id.Equals( _arr_data[i].id ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : id Not found" , id ) );
		return null;
	}

	/// <summary>
	/// If several rows share a pet_type, only the earliest one can be reached through this
	/// overload.
	/// </summary>
	public Scriptable_Pet_Element GetElement( ITEM_TYPE pet_type )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( pet_type == _arr_data[i].pet_type )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : pet_type Not found" , pet_type ) );
		return null;
	}

	public Scriptable_Pet_Element[] GetArray()
	{
		return _arr_data;
	}


}
