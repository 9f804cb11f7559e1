/*
 * Builds monster spawn sets from a JSON array. Each row has an id and fifty mon_N cells, and only
 * the filled cells become Scriptable_Spawn_Monster_Info entries. SetData counts the filled cells
 * to size the array, then fills it.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_Spawn_Monster_Info
{
	public string					obj_id = System.String.Empty;
	public string					state = System.String.Empty;
}

[System.Serializable]
public class Scriptable_Spawn_Monsters_Element
{
	public Scriptable_Spawn_Monster_Info[]	_arr_infos;
	public string					id = System.String.Empty;
}

public class Scriptable_Spawn_Monsters : ScriptableObject
{
	public Scriptable_Spawn_Monsters_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Spawn_Monsters_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;
		string param = string.Empty;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Spawn_Monsters_Element();
			
			json = jsonarray.list[ i ];
			// Key index 0 is skipped. Id sits at 1 and mon_1 to mon_50 at 2 to 51, so each row
			// needs at least 52 keys.
			count = 1;
			
			if( json.keys[count] == "id" )	_arr_data[i].id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			param = string.Empty;
			
			// array count
			int temp_count = count;
			int array_count = 0;
			// The counting pass walks these columns with temp_count, so count still points at
			// mon_1 for the filling pass.
			for( int j = 0; j < 50; j++ )
			{
				string par_name = string.Format("mon_{0}" , j+1 );
				
				if( json.keys[temp_count] == par_name ) param = json.list[temp_count].str;
				else Debug.LogError( "weird" );
				
				if( param.Length > 0 ) array_count++;
				
				temp_count++;
			}
			
			_arr_data[i]._arr_infos = new Scriptable_Spawn_Monster_Info[array_count];
			
			for( int j = 0, k = 0; j < 50; j++ )
			{
				Scriptable_Spawn_Monster_Info info = new Scriptable_Spawn_Monster_Info();
				
				string par_name = string.Format("mon_{0}" , j+1 );
				
				param = string.Empty;
				if( json.keys[count] == par_name ) param = json.list[count].str;
				else Debug.LogError( "weird" );
				
				// A cell reads "obj,state": "m01,idle" gives obj_id "m01" and state "idle", and
				// the comma is required.
				if( param.Length > 0 ) 
				{
					param = DevCommon.RemoveSpace(param);
					string[] param2 = param.Split(',');

					info.obj_id = param2[0];
					info.state = param2[1];
				}
				
				// Filled cells are packed in order with empties skipped. With only mon_1 and mon_3
				// set, _arr_infos[0] is mon_1 and _arr_infos[1] is mon_3.
				if( param.Length > 0 ) _arr_data[i]._arr_infos[k++] = info;
				
				count++;
			}
			


		}
	}
		
	public Scriptable_Spawn_Monsters_Element GetElement( string id )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( id.Equals( _arr_data[i].id ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : {0} Not found" , id ) );
		return null;
	}


}
