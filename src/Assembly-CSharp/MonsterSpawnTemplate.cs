/*
 * Serializable spawn group with its spawn entries, an all-spawned flag and a clear condition.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MonsterSpawnTemplate
{
    public bool is_all_spawned;
    public string clear_condition = string.Empty;
    public List<ObjectSpawnInfo> _list_monster_spawn_info = new List<ObjectSpawnInfo>();
}
