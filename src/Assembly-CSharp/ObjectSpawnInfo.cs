/*
 * Serializable record of one spawn: x position, delay, object id and starting state.
 */
using System;

[Serializable]
public class ObjectSpawnInfo
{
    public bool is_hero_pivot;
    public float _start_x_pos;
    public float _delay;
    public MONSTER_STATE _monster_init_state;
    public string _obj_id = string.Empty;

    public bool Is_Spawned { get; set; }

    public void SetDataPos(Scriptable_Spawn_Pos_Info s_info, float start_pos)
    {
        // The template's x is offset by start_pos, so x 3 with start_pos 10 gives 13.
        _start_x_pos = s_info.x + start_pos;
        _delay = s_info.delay;
    }

    public void SetDataMonster(Scriptable_Spawn_Monster_Info s_monster_info)
    {
        _obj_id = s_monster_info.obj_id;
        // Only "patrol" changes the state; any other value leaves the previous state unchanged.
        if (s_monster_info.state == "patrol")
        {
            _monster_init_state = MONSTER_STATE.MOVE;
        }
    }
}
