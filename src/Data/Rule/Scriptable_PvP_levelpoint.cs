/*
 * Loads PvP level-to-point rows from a JSON array, keeping both values as strings, and looks a row
 * up by its Level text. SetData must be called before GetElement or GetArray.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_PvP_levelpoint_Element
{
	public string					Level = System.String.Empty;
	public string					PointValue = System.String.Empty;
}

public class Scriptable_PvP_levelpoint : ScriptableObject , IScriptableObject
{
	public Scriptable_PvP_levelpoint_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_PvP_levelpoint_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_PvP_levelpoint_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			// Level must be the first key in each row and PointValue the second. Neither is
			// converted to a number.
			if( json.keys[count] == "Level" )	_arr_data[i].Level = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "PointValue" )	_arr_data[i].PointValue = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	/// <summary>
	/// Returns the first row whose Level string equals the argument exactly, or null. The argument
	/// must not be null.
	/// </summary>
	public Scriptable_PvP_levelpoint_Element GetElement( string Level )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( Level.Equals( _arr_data[i].Level ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : Level Not found" , Level ) );
		return null;
	}

	public Scriptable_PvP_levelpoint_Element[] GetArray()
	{
		return _arr_data;
	}


}
