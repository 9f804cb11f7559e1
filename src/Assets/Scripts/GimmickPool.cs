using UnityEngine;
using System.Collections.Generic;

/*
 * @brief 기믹용 Pool Class
 */
public class GimmickPool
{
	private GameObject _gimmick_object_for_instantiate;

	List<GimmickBase> _list_gimmick = new List<GimmickBase>();

	public void SetOriginGameObject(GameObject go)
	{
		_gimmick_object_for_instantiate = go;
	}

	public GameObject GetOriginGameObject()
	{
		return _gimmick_object_for_instantiate;
	}

	public GimmickBase GetGimmick()
	{
		for(int i=0;i<_list_gimmick.Count;i++)
		{
			if(_list_gimmick[i].GetInstanceStatus() == INSTANCE_STATUS.INACTIVE)
			{
				return _list_gimmick[i];
			}
		}

		return null;
	}

	public void AddGimmick(GimmickBase gimmick_base)
	{
		_list_gimmick.Add(gimmick_base);
	}

	public void RecycleAll()
	{
		for(int i=0;i<_list_gimmick.Count;i++)
		{
			_list_gimmick[i].SetInstanceStaus(INSTANCE_STATUS.INACTIVE);
		}
	}
}
