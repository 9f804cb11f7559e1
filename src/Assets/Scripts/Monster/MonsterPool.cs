/*
 * Pools monster instances and stores the object to clone, handing out those whose status is
 * inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;


/*
 * @brief 몬스터용 Pool Class
 */
public class MonsterPool 
{
	private GameObject _monster_object_for_instantiate;
	
	List<MonsterBase> _list_monster = new List<MonsterBase>();
	
	
	public void SetOriginGameObject(GameObject go)
	{
		_monster_object_for_instantiate = go;
	}
	
	public GameObject GetOriginGameObject()
	{
		return _monster_object_for_instantiate;
	}
	
	/// <summary>
	/// Returns the first inactive monster in insertion order, or null; status is unchanged, so
	/// repeated calls return the same one.
	/// </summary>
	public MonsterBase GetMonster()
	{
		for(int i=0;i<_list_monster.Count;i++)
		{
			MonsterBase mb = _list_monster[i];
			
			if(mb.GetInstanceStatus() == INSTANCE_STATUS.INACTIVE)
			{
				return _list_monster[i];
			}
		}
		
		return null;
	}
	
	public void AddMonster(MonsterBase monster_base)
	{
		_list_monster.Add(monster_base);
	}
	
	/// <summary>
	/// Marks every pooled monster inactive so GetMonster can reuse it.
	/// </summary>
	public void RecycleAll()
	{
		for(int i=0;i<_list_monster.Count;i++)
		{
			_list_monster[i].SetInstanceStaus(INSTANCE_STATUS.INACTIVE);
		}
	}
}
