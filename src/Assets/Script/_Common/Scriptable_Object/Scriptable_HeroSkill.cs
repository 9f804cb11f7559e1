/*
 * Holds skill definitions parsed from one JSON table and looked up by id. SetData replaces
 * _arr_data with a new array of fresh elements, one per row. It then reads each row's cells by
 * position, checking each expected key and logging a mismatch. Empty cells leave field defaults,
 * while non-empty cells are converted to enums, ints or floats, and any failed conversion throws
 * and ends the load.
 */
using UnityEngine;
using DevelopeCommon;

[System.Serializable]
public class Scriptable_HeroSkill_Element
{
	public string id = string.Empty;
	public string skill_name = string.Empty;
	/// <summary>
	/// Enum fields are filled by upper-casing the cell and parsing it as a member name, so "fire"
	/// matches a member named FIRE. A name with no match throws.
	/// </summary>
	public SKILL_ACTION_TYPE skill_action_type;
	public string icon = string.Empty;
	public ITEM_TYPE elemental_type;
	public int elemental_cost;
	public string id_status_effect = string.Empty;
	public float[] barrage_apply_time_arr = new float[3];
	public string id_projectile = string.Empty;
	public float projectile_start_time;
	public BONE_TYPE projectile_attach_bone;
	public string effect_start_name = string.Empty;
	public float effect_start_time;
	public BONE_TYPE effect_start_attach_bone;
	public string effect_end_name = string.Empty;
	public float effect_end_time;
	public BONE_TYPE effect_end_attach_bone;
}


public class Scriptable_HeroSkill : ScriptableObject 
{
	public Scriptable_HeroSkill_Element[] _arr_data;

	public void SetData(string json_data_txt)
	{
		JSONObject data = new JSONObject(json_data_txt, -2, false, false);
		// Allocating here means a second SetData call discards all earlier elements, unlike
		// Scriptable_Hero, which writes into existing ones.
		_arr_data = new Scriptable_HeroSkill_Element[data.list.Count];

		for(int data_count = 0; data_count < data.list.Count; data_count++)
		{
			_arr_data[data_count] = new Scriptable_HeroSkill_Element();
			JSONObject parsing_data = data.list[data_count];
			int row_count = 0;
			string data_str = string.Empty;

			//아이디
			if(parsing_data.keys[row_count] == "id")
			{
				_arr_data[data_count].id = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//비고
			row_count++;
			
			//스킬이름
			if(parsing_data.keys[row_count] == "skill_name")
			{
				_arr_data[data_count].skill_name = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//스킬액션 타입
			if(parsing_data.keys[row_count] == "skill_action_type")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].skill_action_type = (SKILL_ACTION_TYPE)System.Enum.Parse(typeof(SKILL_ACTION_TYPE), parsing_data.list[row_count].str.ToUpper());
				}				
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//아이콘
			if(parsing_data.keys[row_count] == "icon")
			{
				_arr_data[data_count].icon = parsing_data.list[row_count].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//속성
			if(parsing_data.keys[row_count] == "elemental_type")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].elemental_type = (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), parsing_data.list[row_count].str.ToUpper());
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//속성
			if(parsing_data.keys[row_count] == "elemental_cost")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					// With no culture argument, int.Parse follows the current culture; a
					// non-integer cell such as "1.5" throws.
					_arr_data[data_count].elemental_cost = int.Parse(parsing_data.list[row_count].str);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//상태이상 효과
			if(parsing_data.keys[row_count] == "id_status_effect")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].id_status_effect = parsing_data.list[row_count].str;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//발사체 id
			if(parsing_data.keys[row_count] == "id_projectile")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].id_projectile = parsing_data.list[row_count].str;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//발사체 발사 시간
			if(parsing_data.keys[row_count] == "projectile_start_time")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					// InvariantCulture makes "." the decimal separator whatever the device locale.
					_arr_data[data_count].projectile_start_time = float.Parse(parsing_data.list[row_count].str, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//발사체 발사 스킨리 부착 위치
			if(parsing_data.keys[row_count] == "projectile_attach_bone")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].projectile_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), parsing_data.list[row_count].str.ToUpper());
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//이펙트 시작 이름
			if(parsing_data.keys[row_count] == "effect_start_name")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_start_name = parsing_data.list[row_count].str;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//이펙트 시작 시간
			if(parsing_data.keys[row_count] == "effect_start_time")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_start_time = float.Parse(parsing_data.list[row_count].str, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;

			//이펙트 시작 스켈리 부착 위치
			if(parsing_data.keys[row_count] == "effect_start_attach_bone")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_start_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), parsing_data.list[row_count].str.ToUpper());
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//이펙트 종료 이름
			if(parsing_data.keys[row_count] == "effect_end_name")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_end_name = parsing_data.list[row_count].str;
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//이펙트 종료 시간
			if(parsing_data.keys[row_count] == "effect_end_time")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_end_time = float.Parse(parsing_data.list[row_count].str, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
			
			//이펙트 종료 스킨리 부착 위치
			if(parsing_data.keys[row_count] == "effect_end_attach_bone")
			{
				if(!string.IsNullOrEmpty(parsing_data.list[row_count].str))
				{
					_arr_data[data_count].effect_end_attach_bone = (BONE_TYPE)System.Enum.Parse(typeof(BONE_TYPE), parsing_data.list[row_count].str.ToUpper());
				}
			}
			else
			{
				Debug.LogError("weird");
			}
			row_count++;
		}
	}
	
	/// <summary>
	/// Same lookup as Scriptable_Hero.GetElement: first exact match wins, and null is returned
	/// after an error log.
	/// </summary>
	public Scriptable_HeroSkill_Element GetElement(string id)
	{
		for(int i = 0 ; i < _arr_data.Length; i++)
		{
			if(id.Equals(_arr_data[i].id))
				return _arr_data[i];
		}
		Debug.LogError(string.Format("GetElement() : {0} Not found", id));
		return null;
	}
}
