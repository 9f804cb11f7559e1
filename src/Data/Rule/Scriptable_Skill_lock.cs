/*
 * Loads a JSON array of integer pairs, index and lv, into an array and finds a pair by index.
 * SetData must run first, and it replaces any earlier data.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Skill_lock_Element
{
    public int					index;
	public int					lv;
}

public class Scriptable_Skill_lock : ScriptableObject , IScriptableObject
{
	public Scriptable_Skill_lock_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Skill_lock_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Skill_lock_Element();
			
			json = jsonarray.list[ i ];
			count = 0;
			
			// index must be the first key and lv the second. An empty value becomes 0, and other
			// text must be an integer or int.Parse throws.
			if( json.keys[count] == "index" )	_arr_data[i].index = json.list[count].str.Length <= 0 ? 0 : int.Parse( json.list[count].str );
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "lv" )	_arr_data[i].lv = json.list[count].str.Length <= 0 ? 0 : int.Parse( json.list[count].str );
			else Debug.LogError( "weird" );
			count++;


		}
	}
		
	/// <summary>
	/// Compares integer values. The first match wins, and null means no row has that index.
	/// </summary>
	public Scriptable_Skill_lock_Element GetElement( int index )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( index.Equals( _arr_data[i].index ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : index Not found" , index ) );
		return null;
	}

	/// <summary>
	/// Returns the live array, not a copy.
	/// </summary>
	public Scriptable_Skill_lock_Element[] GetArray()
	{
		return _arr_data;
	}


}
