/*
 * Holds spawn entries for infinite-mode stages, built from spawn-position and spawn-monster data,
 * and groups them into templates by list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct InfiniteSpawnInfo
{
    public string _obj_id;
    public bool is_hero_pivot;
    public float _start_x_pos;
    public float _delay;
    public MONSTER_STATE _monster_init_state;
    public bool Is_Spawned
    {
        get;
        set;
    }

    /// <summary>
    /// Offsets the data's x by the stage start, e.g. x 5 at start 100 gives 105.
    /// </summary>
    public void SetDataPos(Scriptable_Spawn_Pos_Info s_info, float start_pos)
    {
        _start_x_pos = s_info.x + start_pos;
        _delay = s_info.delay;
    }

    public void SetDataMonster(Scriptable_Spawn_Monster_Info s_monster_info)
    {
        _obj_id = s_monster_info.obj_id;

        // MONSTER_STATE는 ENUM임. 따라서 별도로 해줘야 함. 우리가 예쁘게 스트링으로 받으므로.
        if (s_monster_info.state == "patrol")
            _monster_init_state = MONSTER_STATE.MOVE;
    }
}


/// <summary>
/// Being a struct, a default instance has a null list, so the int constructor must be used before
/// adding entries; copies share the same list.
/// </summary>
public struct InfiniteSpawnInfoTemplate
{
    private int _template_count;
    public List<InfiniteSpawnInfo> _list_infinite_spawn_info;

    public InfiniteSpawnInfoTemplate(int template_count)
    {
        _template_count = template_count;
        _list_infinite_spawn_info = new List<InfiniteSpawnInfo>();
    }

    public void AddInfiniteSpawnInfo(InfiniteSpawnInfo spawn_info)
    {
        // Entries are structs, so the list stores copies; later changes to the caller's value,
        // such as Is_Spawned, do not reach the list.
        _list_infinite_spawn_info.Add(spawn_info);
    }
}
