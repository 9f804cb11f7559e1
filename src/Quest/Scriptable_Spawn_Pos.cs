/*
 * Builds spawn position sets from a JSON array. Each row holds an id, a clear condition with an
 * optional time-out, and fifty pos_N cells turned into x/delay pairs. SetData counts the filled
 * cells first, sizes _arr_infos, then fills it, and GetElement finds a set by id.
 */
using UnityEngine;
using DevelopeCommon;
using System.Globalization;

[System.Serializable]
public class Scriptable_Spawn_Pos_Info
{
    public float				x;
	public float				delay;
}

[System.Serializable]
public class Scriptable_Spawn_Pos_Element
{
    public Scriptable_Spawn_Pos_Info[]	_arr_infos;
	public string				id = System.String.Empty;
	public string				clear_condition = System.String.Empty;
	/// <summary>
	/// Stays -1 when the clear_condition cell is empty or has no part after a comma.
	/// </summary>
	public float				clear_time_out = -1f;
}

public class Scriptable_Spawn_Pos : ScriptableObject
{
	public Scriptable_Spawn_Pos_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Spawn_Pos_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;
		string param = string.Empty;
		string[] param2;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Spawn_Pos_Element();
			
			json = jsonarray.list[ i ];
			// Index 0 is skipped: id sits at 1, clear_condition at 2, and pos_1 to pos_50 at 3 to
			// 52.
			count = 1;
			
			if( json.keys[count] == "id" )	_arr_data[i].id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			param = string.Empty;
			if( json.keys[count] == "clear_condition" )	param = json.list[count].str;
			else Debug.LogError( "weird" );
			
			// "kill_all,30" gives clear_condition "kill_all" and clear_time_out 30. "kill_all"
			// alone keeps the -1 time-out.
			if( param.Length > 0 ) 
			{
				param = DevCommon.RemoveSpace(param);
				param2 = param.Split(',');

				_arr_data[i].clear_condition = param2[0];
				if( param2.Length >= 2 )_arr_data[i].clear_time_out = float.Parse( param2[1], CultureInfo.InvariantCulture );
			}
			
			count++;
			
			// array count
			int temp_count = count;
			int array_count = 0;
			for( int j = 0; j < 50; j++ )
			{
				string par_name = string.Format("pos_{0}" , j+1 );
				
				if( json.keys[temp_count] == par_name ) param = json.list[temp_count].str;
				else Debug.LogError( "weird" );
				
				if( param.Length > 0 ) array_count++;
				
				temp_count++;
			}
			
			_arr_data[i]._arr_infos = new Scriptable_Spawn_Pos_Info[array_count];
			
			// The loop stops once k reaches array_count, so columns after the last counted cell
			// are not read.
			for( int j = 0, k = 0; j < 50 && k < array_count; j++ )
			{
				Scriptable_Spawn_Pos_Info info = new Scriptable_Spawn_Pos_Info();
				
				string par_name = string.Format("pos_{0}" , j+1 );
				if( json.keys[count] == par_name ) param = json.list[count].str;
				else Debug.LogError( "weird" );

				if( param.Length > 0 )
				{
					param = DevCommon.RemoveSpace(param);
					param2 = param.Split(',');

					// A cell "1.5,0.2" becomes x 1.5 and delay 0.2. The invariant culture makes a
					// dot the decimal mark in any locale.
					info.x = float.Parse( param2[0], CultureInfo.InvariantCulture );
					info.delay = float.Parse( param2[1], CultureInfo.InvariantCulture );
				
					_arr_data[i]._arr_infos[k++] = info;
				}
				
				count++;
			}
			


		}
	}
		
	public Scriptable_Spawn_Pos_Element GetElement( string id )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( id.Equals( _arr_data[i].id ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : {0} Not found" , id ) );
		return null;
	}


}
