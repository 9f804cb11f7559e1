/*
 * Base class for the hero's states. HeroAuto calls SetEnum through addState, then Init once and
 * SetTargetTm once a target is known. ChangeState then calls Enter and Exit, and Update calls
 * Process each frame. The public methods do the shared work and then hand off to the protected Do
 * hooks that each state overrides.
 */
using DevelopeCommon;
using UnityEngine;

public class HeroAutoStateBase 
{
    protected HERO_AUTO_STATE _hero_auto_state_enum;

    protected GameObject _game_object;
    protected Animation _animation;
    protected Transform _transform;
    
    protected HeroAuto _hero_auto;

    protected HERO_ANIMATION_TYPE _default_animation_type_enum;

    public HERO_AUTO_STATE GetAutoStateEnum()
    {
        return _hero_auto_state_enum;
    }

    protected Transform _target_transform;                                      //  타겟의 cur_tm

    protected Vector3 _cur_pos = Vector3.zero;

    /// <summary>
    /// Needs a HeroAuto on the same GameObject, and the assert reports when it is missing. _cur_pos
    /// starts as the object's position. DoInit runs last, so subclasses see these fields already
    /// set.
    /// </summary>
    public void Init(GameObject go, string obj_id)
    {
        _game_object = new System.WeakReference(go).Target as GameObject;
        _animation = new System.WeakReference(go.GetComponent<Animation>()).Target as Animation;
        _transform = new System.WeakReference(go.GetComponent<Transform>()).Target as Transform;
        
        _hero_auto = new System.WeakReference(go.GetComponent<HeroAuto>()).Target as HeroAuto;


        DevDebug.Assert(_hero_auto != null, "{0} : _monster_base is null", go.name);

        _cur_pos = _transform.position;

        DoInit(obj_id);
    }

    /// <summary>
    /// Called by HeroAuto.SetTargetHero for every state. Movement reads this transform every frame.
    /// </summary>
    public void SetTargetTm(Transform target_transform)
    {
        _target_transform = target_transform;
    }

    public void SetEnum(HERO_AUTO_STATE hero_auto_state_enum, HERO_ANIMATION_TYPE animation_type_enum)
    {
        _hero_auto_state_enum = hero_auto_state_enum;
        _default_animation_type_enum = animation_type_enum;
    }

    /// <summary>
    /// Resets _cur_pos to the current position before the subclass's entry step runs, so a state
    /// that moves from _cur_pos starts where the hero stands now.
    /// </summary>
    public void Enter()
    {
        _cur_pos = _transform.position;
        DoEnter();

    }
    public void Process()
    {
        DoProcess();
    }
    public void Exit()
    {
        DoExit();
    }


    protected virtual void DoInit(string obj_id)
    {

    }

    protected virtual void DoEnter()
    {

    }

    protected virtual void DoProcess()
    {

    }

    protected virtual void DoExit()
    {

    }


}
