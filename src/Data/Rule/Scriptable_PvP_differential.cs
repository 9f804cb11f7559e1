/*
 * Loads PvP difference rows from a JSON array. Each row is a DiffLevel and DiffValue pair, both
 * kept as text. A row is found by its DiffLevel string, and SetData must run before any lookup.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_PvP_differential_Element
{
	public string					DiffLevel = System.String.Empty;
	public string					DiffValue = System.String.Empty;
}

public class Scriptable_PvP_differential : ScriptableObject , IScriptableObject
{
	public Scriptable_PvP_differential_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_PvP_differential_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_PvP_differential_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			// DiffLevel must be the first key and DiffValue the second. Both are copied as raw
			// strings, with no number parsing.
			if( json.keys[count] == "DiffLevel" )	_arr_data[i].DiffLevel = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "DiffValue" )	_arr_data[i].DiffValue = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	/// <summary>
	/// The match is exact and case-sensitive, so "3" does not find a row stored as "03". Returns
	/// null when nothing matches.
	/// </summary>
	public Scriptable_PvP_differential_Element GetElement( string DiffLevel )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( DiffLevel.Equals( _arr_data[i].DiffLevel ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : DiffLevel Not found" , DiffLevel ) );
		return null;
	}

	public Scriptable_PvP_differential_Element[] GetArray()
	{
		return _arr_data;
	}


}
