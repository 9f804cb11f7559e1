/*
 * Keeps one MonsterPool per monster template, keyed by the template GameObject's name, and hands
 * out monsters from it. A template must be registered with RegisterMonsterGameobject before
 * GetMonster can serve that name; otherwise GetMonster asserts and returns null. When the pool has
 * no usable instance, createMonster clones the template under the manager's transform, adds the
 * script for the requested type, calls Init and adds the result to the pool. The static Inst is
 * set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopeCommon;


public class MonsterManager : MonoBehaviour 
{
	public static MonsterManager Inst {get; private set;}
	private Transform _transform;
	
	public Dictionary<string,MonsterPool> _dic_monster_pool = new Dictionary<string,MonsterPool>();
	
	Vector3 _nearest_pos = Vector3.zero;
	
	
	void Awake()
	{
		Inst = this;
		_transform = new System.WeakReference(GetComponent<Transform>()).Target as Transform;
	}
	
	void Start () 
	{
	}
	
	public bool IsMonsterLoaded(string monster_name)
	{
		if(_dic_monster_pool.ContainsKey(monster_name))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A second template with an already registered name is ignored, so the first one registered
	/// stays the source for clones.
	/// </summary>
	public void RegisterMonsterGameobject(GameObject monster_object)
	{
		if(_dic_monster_pool.ContainsKey(monster_object.name))
		{
			return ;
		}
			
		MonsterPool mp = new MonsterPool();
		mp.SetOriginGameObject(monster_object);
		
		_dic_monster_pool.Add(monster_object.name,mp);
	}
	
	/// <summary>
	/// For boss and normal types, a pooled monster whose Is_Boss flag does not match the requested
	/// type is dropped and a new one is created instead. MONSTER_ETC gets no such check.
	/// </summary>
	public MonsterBase GetMonster(MONSTER_SCRIPT_TYPE monster_script_type,string monster_name)
	{
		if(_dic_monster_pool.ContainsKey(monster_name) == false)
		{
			DevelopeCommon.DevDebug.Assert(false, "GetMonster() 에서 {0} 이 없습니다.",monster_name);
			return null;
		}

		MonsterPool pool = _dic_monster_pool[monster_name];

		MonsterBase monster_base = pool.GetMonster();		
		
		if(monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_BOSS || monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_NORMAL)
		{
			if(monster_base != null)
			{
				if(monster_base.Is_Boss != (monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_BOSS))
				{
					monster_base = null;
				}
			}

		}

		if(monster_base == null)
		{
			monster_base = createMonster(pool.GetOriginGameObject(),monster_script_type,monster_name);
			pool.AddMonster(monster_base);
		}
		
		return monster_base;
	}

	/// <summary>
	/// All three script types follow the same steps: clone, parent to the manager, activate, add
	/// the script, then Init with the name. Any other type returns null.
	/// </summary>
	private MonsterBase createMonster(GameObject go,MONSTER_SCRIPT_TYPE monster_script_type,string monster_name)
	{
		GameObject new_go = GameObject.Instantiate(go) as GameObject;

		if(monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_NORMAL)
		{
			new_go.transform.parent = _transform;
			new_go.SetActive(true);

			MonsterNormal mn =
			 new System.WeakReference(new_go.AddComponent<MonsterNormal>()).Target as MonsterNormal;

			mn.Init(monster_name);

            if (new_go.layer == LayerMask.NameToLayer("semiboss"))
            {

            }

            return mn;
		}
		else if(monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_BOSS)
		{
			new_go.transform.parent = _transform;
			new_go.SetActive(true);
			
			MonsterBoss mb = 
			new System.WeakReference(new_go.AddComponent<MonsterBoss>()).Target as MonsterBoss;

			mb.Init(monster_name);
			
			return mb;
		}
		else if(monster_script_type == MONSTER_SCRIPT_TYPE.MONSTER_ETC)
		{
			new_go.transform.parent = _transform;
			new_go.SetActive(true);
			
			MonsterEtc monster_etc = 
			new System.WeakReference(new_go.AddComponent<MonsterEtc>()).Target as MonsterEtc;
			
			monster_etc.Init(monster_name);
			
			return monster_etc;
		}
		
		return null;
	}
	
	/// <summary>
	/// Delegates to RecycleAll on every registered pool.
	/// </summary>
	public void RecycleAll()
	{
		foreach(KeyValuePair<string,MonsterPool> kvp in _dic_monster_pool)
		{
			kvp.Value.RecycleAll();
		}
	}
	
}
