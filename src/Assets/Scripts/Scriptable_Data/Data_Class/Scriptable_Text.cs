/*
 * Collects localized text rows from several JSON sources into one array. Each SetData_Text_ call
 * appends its rows after those already loaded, so the order of these calls decides each row's
 * position. GetText reads a row by position and picks the field for the current language. Sort can
 * reorder the rows by id, and GetElement finds a row by id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Scriptable_Text_Element {

	public string id = string.Empty;
	public string kr = string.Empty;
	public string us = string.Empty;
	public string tw = string.Empty;
	public string cn = string.Empty;
	public string jp = string.Empty;
	public string sp = string.Empty;
	public string th = string.Empty;
}
public class Scriptable_Text : ScriptableObject {

	public Scriptable_Text_Element[] _arr_data = null;
	/// <summary>
	/// Count of rows already filled. It is the insertion offset for the next load, and 0 makes the
	/// next load start a fresh array.
	/// </summary>
	public int _readed_count = 0;

	/// <summary>
	/// Every SetData_Text_ method forwards to the same appending loader. Only the call order
	/// distinguishes the sources in the combined array.
	/// </summary>
	public void SetData_Text_Item(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Interface(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Event(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Pet(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Mission(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Skill(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Narration(string json_data_txt)
	{
		setData (json_data_txt);
	}
	public void SetData_Text_Synobsys(string json_data_txt)
	{
		setData (json_data_txt);
	}

	/// <summary>
	/// Sorts the rows by id with string.CompareTo, which is culture-sensitive, and writes the
	/// sorted rows back into the same array. Any position-based reads through GetText then see the
	/// new order.
	/// </summary>
	public void Sort()
	{
		List<Scriptable_Text_Element> list = new List<Scriptable_Text_Element>();
		for(int i = 0; i < _arr_data.Length; i++ )
		{
			list.Add(_arr_data[i]);
		}
		list.Sort(delegate(Scriptable_Text_Element t1, Scriptable_Text_Element t2)
		          {
			return t1.id.CompareTo(t2.id);
		});

		for(int i = 0; i < _arr_data.Length; i++ )
		{
			_arr_data[i] = list[i];
		}
	}
	void setData(string json_data_txt)
	{
		JSONObject jsonData = new JSONObject(json_data_txt);

		// On the first load the array is sized to the JSON entry count. On later loads it is grown
		// by copying. For example, with 3 rows loaded and 2 arriving, the 3 rows are copied into a
		// new array of 5 and the new rows fill positions 3 and 4.
		if (_readed_count == 0)
		{
			_arr_data = new Scriptable_Text_Element[jsonData.list.Count ];
		}
		else
		{
			Scriptable_Text_Element[] temp = new Scriptable_Text_Element[_readed_count];
			Array.Copy(_arr_data , temp, _readed_count);
			_arr_data = new Scriptable_Text_Element[_readed_count + jsonData.list.Count];
			Array.Copy(temp , _arr_data, _readed_count);
		}

		for (int i = 0; i < jsonData.list.Count; i++)
		{
			JSONObject jsonData_item = jsonData[i];

			_arr_data[_readed_count + i] = new Scriptable_Text_Element();

			int key_index = 0;
			if (jsonData_item.keys[key_index] == "id")
			{
				_arr_data[_readed_count + i].id = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			// comment
			key_index++;
			
			
			// Position 1 is passed over without a name check, so kr must sit at position 2,
			// followed by us, tw, cn, jp, sp and th.
			if (jsonData_item.keys[key_index] == "kr")
			{
				_arr_data[_readed_count + i].kr = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_item.keys[key_index] == "us")
			{
				_arr_data[_readed_count + i].us = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_item.keys[key_index] == "tw")
			{
				_arr_data[_readed_count + i].tw = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_item.keys[key_index] == "cn")
			{
				_arr_data[_readed_count + i].cn = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_item.keys[key_index] == "jp")
			{
				_arr_data[_readed_count + i].jp = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;

			if (jsonData_item.keys[key_index] == "sp")
			{
				_arr_data[_readed_count + i].sp = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
			
			if (jsonData_item.keys[key_index] == "th")
			{
				_arr_data[_readed_count + i].th = jsonData_item[key_index].str;
			}
			else
			{
				Debug.LogError("weird");
			}
			key_index++;
		}

		// Advances the offset, so after loads of 3 and then 2 rows it is 5.
		_readed_count += jsonData.list.Count;	
	}
	
	/// <summary>
	/// Returns the first row whose id matches by ordinal comparison, or logs and returns null. The
	/// text_nation argument does not affect the result.
	/// </summary>
	public Scriptable_Text_Element GetElement(string id, TEXT_NATION text_nation)
	{
		for (int i = 0; i < _arr_data.Length; i++)
		{
			if (id.Equals(_arr_data[i].id))
			{
				return _arr_data[i];
			}
		}
		Debug.Log(string.Format("GetElement() : {0} Not found",  id));
		return null;
	}
	

	public Scriptable_Text_Element[] GetArray()
	{
		return _arr_data;
	}


	/// <summary>
	/// The enum value is used directly as an array position, so an ENUM_TEXT value of 5 reads
	/// _arr_data[5], whatever that row's id is. The field returned follows
	/// MainGame.Inst.text_nation. Any language not listed here returns an empty string.
	/// </summary>
	public string GetText(ENUM_TEXT enum_text)
	{
		int index = (int)enum_text;
		if ( MainGame.Inst.text_nation == TEXT_NATION.KOREA )
		{
			return _arr_data[index].kr;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.USA )
		{
			return _arr_data[index].us;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.CHINA )
		{
			return _arr_data[index].cn;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.JAPAN )
		{
			return _arr_data[index].jp;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.TAIWAN )
		{
			return _arr_data[index].tw;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.THAILAND )
		{
			return _arr_data[index].th;
		}
		else if ( MainGame.Inst.text_nation == TEXT_NATION.SPAIN )
		{
			return _arr_data[index].sp;
		}
		return string.Empty;
	}
}
