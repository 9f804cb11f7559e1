/*
 * Loads a JSON array of level and required-spirit pairs into an array and finds a pair by level.
 * SetData replaces the whole array and must run before GetElement or GetArray.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Pet_Upgrade_Spirit_Element
{
    public int					level;
	public int					required_spirit;
}

public class Scriptable_Pet_Upgrade_Spirit : ScriptableObject , IScriptableObject
{
	public Scriptable_Pet_Upgrade_Spirit_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Pet_Upgrade_Spirit_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Pet_Upgrade_Spirit_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			// Each row must have level first and required_spirit second. An empty value becomes 0,
			// and any other text must parse as an integer.
			if( json.keys[count] == "level" )	_arr_data[i].level = json.list[count].str.Length <= 0 ? 0 : int.Parse( json.list[count].str );
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "required_spirit" )	_arr_data[i].required_spirit = json.list[count].str.Length <= 0 ? 0 : int.Parse( json.list[count].str );
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	/// <summary>
	/// Returns the first row with that level, or null when no row matches.
	/// </summary>
	public Scriptable_Pet_Upgrade_Spirit_Element GetElement( int level )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( level == _arr_data[i].level )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : level Not found" , level ) );
		return null;
	}

	public Scriptable_Pet_Upgrade_Spirit_Element[] GetArray()
	{
		return _arr_data;
	}


}
