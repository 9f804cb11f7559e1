using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnObjectManager : MonoBehaviour
{
    public static SpawnObjectManager Inst { get; private set; }

    List<string> _list_loading_names = new List<string>();

    void Awake()
    {
        Inst = this;
    }

    // start_stage ~ end_stage 에서 스폰되는 몬스터들을 미리 로딩해서 MonsterManager 에 등록
    public IEnumerator Loading(int start_stage, int end_stage)
    {
        Scriptable_Stage scriptable_stage = MainGame.Inst.GetScriptableObject("stage") as Scriptable_Stage;
        Scriptable_Spawn_Monsters scriptable_spawn_monsters = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;

        for (int i = start_stage; i <= end_stage; i++)
        {
            Scriptable_Stage_Element stage_ele = scriptable_stage.GetElement(string.Format("stage_{0}", i));
            if (stage_ele == null)
                continue;

            string[] spawn_monsters_ids = { stage_ele.spawn_monsters_1, stage_ele.spawn_monsters_2, stage_ele.spawn_monsters_3, stage_ele.spawn_monsters_4, stage_ele.spawn_monsters_5 };
            for (int j = 0; j < spawn_monsters_ids.Length; j++)
            {
                if (string.IsNullOrEmpty(spawn_monsters_ids[j]))
                    continue;

                Scriptable_Spawn_Monsters_Element spawn_monsters_ele = scriptable_spawn_monsters.GetElement(spawn_monsters_ids[j]);
                if (spawn_monsters_ele == null)
                    continue;

                for (int k = 0; k < spawn_monsters_ele._arr_infos.Length; k++)
                {
                    string obj_id = spawn_monsters_ele._arr_infos[k].obj_id;
                    if (MonsterManager.Inst.IsMonsterLoaded(obj_id) || _list_loading_names.Contains(obj_id))
                        continue;

                    _list_loading_names.Add(obj_id);
                    yield return AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_monster", obj_id, OnMonsterInstanceCallback);
                }
            }
        }
    }

    void OnMonsterInstanceCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        obj.transform.position = CONSTANT.INVALID_POS;
        obj.SetActive(false);
        MonsterManager.Inst.RegisterMonsterGameobject(obj);
    }
}
