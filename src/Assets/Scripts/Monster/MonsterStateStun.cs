/*
 * Freezes a stunned monster: on entry it plays the default animation and records the current
 * position, but its per-frame update and DoSetPos do nothing, so this state itself never moves the
 * transform.
 */
using UnityEngine;

public class MonsterStateStun : MonsterStateBase 
{
    // Use this for initialization
    protected override void DoInit(string obj_id) 
    {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
     	Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
    }

    protected override void DoEnter()
    {
        _monster_base.ChangeAni(_default_animation_type_enum, false);
        _cur_pos = _monster_base.TransformRef.position;
    }

    protected override void DoSetPos(Vector3 pos)
    {
    }


    // Update is called once per frame
    protected override void DoProcess() 
    {
    }

    protected override void DoExit()
    {
        
    }
}
