/*
 * Builds projectile definitions from a JSON array of rows and looks them up by id. SetData reads
 * each row's cells by fixed position. It parses numbers with the invariant culture and flags by
 * their text, and GetElement scans the resulting array.
 */
using UnityEngine;
using DevelopeCommon;
using System.Globalization;

[System.Serializable]
public class Scriptable_Projectile_Element
{
    public string				id = System.String.Empty;
	public string				resource_object_id = System.String.Empty;
	public string				status_effect_id = System.String.Empty;
	public float				range;
	public float				velocity;
	public bool					is_parabola;
	public bool					is_instant_stop;
	public string				hit_fx = System.String.Empty;
	public string				hit_sound = System.String.Empty;
	public float				hit_delay;
}

public class Scriptable_Projectile : ScriptableObject
{
	public Scriptable_Projectile_Element[]	_arr_data;
	public void SetData( string json_data_txt )
	{
		var jsonarray = new JSONObject(json_data_txt); // best case -2
		_arr_data = new Scriptable_Projectile_Element[ jsonarray.list.Count ];
		
		JSONObject json = null;
		int count = 0;

		for( int i = 0; i < jsonarray.list.Count; i++ )
		{
			_arr_data[i] = new Scriptable_Projectile_Element();
			
			json = jsonarray.list[ i ];
			// Reading starts at key index 1, so the cell at index 0 is never read. The cells id
			// through hit_sound must follow at indices 1 to 9 in this order.
			count = 1;
			
			if( json.keys[count] == "id" )	_arr_data[i].id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "resource_object_id" )	_arr_data[i].resource_object_id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "status_effect_id" )	_arr_data[i].status_effect_id = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			// An empty range cell becomes 0. Velocity below has no such fallback, so its cell must
			// hold a number such as "12.5".
			if( json.keys[count] == "range" )	_arr_data[i].range = !string.IsNullOrEmpty(json.list[count].str) ? float.Parse( json.list[count].str , CultureInfo.InvariantCulture) : 0f;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "velocity" )	_arr_data[i].velocity = float.Parse( json.list[count].str , CultureInfo.InvariantCulture);
			else Debug.LogError( "weird" );
			count++;
			
			// This is a case-insensitive match on "TRUE": "true" or "True" give true, and any
			// other text, empty included, gives false.
			if( json.keys[count] == "is_parabola" )	_arr_data[i].is_parabola = json.list[count].str.ToUpper() == "TRUE" ? true : false ;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "is_instant_stop" )	_arr_data[i].is_instant_stop = json.list[count].str.ToUpper() == "TRUE" ? true : false ;
			else Debug.LogError( "weird" );
			count++;
			
			if( json.keys[count] == "hit_fx" )	_arr_data[i].hit_fx = json.list[count].str;
			else Debug.LogError( "weird" );
			count++;
			
			string hit_sound = string.Empty;
			if( json.keys[count] == "hit_sound" )	hit_sound = json.list[count].str;
			else Debug.LogError( "weird" );
			
			// A filled cell is "sound,delay": "hit_a,0.3" yields hit_sound "hit_a" and hit_delay
			// 0.3. It needs a comma because param[1] is read. An empty cell leaves hit_sound empty
			// and hit_delay 0.
			if( hit_sound.Length > 0 )
			{
				hit_sound = DevCommon.RemoveSpace( hit_sound );
				string[] param = hit_sound.Split(',');

				_arr_data[i].hit_sound = param[0];
				_arr_data[i].hit_delay = float.Parse( param[1] , CultureInfo.InvariantCulture);
			}
			
			count++;


		}
	}
		
	public Scriptable_Projectile_Element GetElement( string id )
	{
		for( int i=0; i<_arr_data.Length; i++ )
		{
			if( id.Equals( _arr_data[i].id ) == true )	return _arr_data[i];
		}
		Debug.Log( string.Format("GetElement() : {0} Not found" , id ) );
		return null;
	}


}
