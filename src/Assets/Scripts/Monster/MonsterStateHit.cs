/*
 * Plays the hit animation on entry and, once that animation's length has passed, switches the
 * monster to MOVE.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterStateHit : MonsterStateBase 
{
    /// <summary>
    /// Incremented on each enter and exit. A delayed callback acts only if the value it captured
    /// still matches, so callbacks from an earlier visit do nothing.
    /// </summary>
    private int _enter_serial = 0;

    // Use this for initialization
    protected override void DoInit(string obj_id) 
    {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
     	Scriptable_Monster_Element scriptable_monster_element = scriptable_monster.GetElement(obj_id);
    }

    protected override void DoEnter() 
    {
        _monster_base.ChangeAni(_default_animation_type_enum, true);
        _cur_pos = _monster_base.TransformRef.position;
        int enter_serial = ++_enter_serial;

        DevelopeCommon.DelayFunCallScale.Inst.CallBack(_monster_base.GetAniLength(_default_animation_type_enum), default(DelayParam), (param) =>
        {
            if (enter_serial == _enter_serial)
                _monster_base.ChangeState(MONSTER_STATE.MOVE);
        });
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
        // For example, enter sets the serial to 3 and exit makes it 4, so the pending callback
        // sees 3 ≠ 4 and skips.
        _enter_serial++;
    }
}
