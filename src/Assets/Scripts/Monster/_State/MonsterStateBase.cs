/*
 * Common base for the monster states, where each public entry point forwards to a virtual hook
 * that subclasses override. Init caches the GameObject, Animation, Transform and MonsterBase,
 * looks up the AnimationState of the default animation type, then runs DoInit; Enter refreshes the
 * anchor position before DoEnter. SetEnum must be called before Init, since Init uses the
 * animation type it sets. The speed methods set _ani_speed, which subclasses use to scale their
 * timers.
 */
using UnityEngine;
using System;

using DevelopeCommon;

public class MonsterStateBase : INoBehaviour {
    protected MONSTER_STATE _monster_state_enum;
    protected GameObject _game_object;
    protected Animation _animation;
    protected Transform _transform;
    protected MonsterBase _monster_base;

    protected MONSTER_ANIMATION_TYPE _default_animation_type_enum;

    protected AnimationState _animation_state;

    protected float _defalut_ani_speed = 1.0f;
    protected float _ani_speed = 1.0f;
    /// <summary>
    /// Both speed methods keep this as the reciprocal of _ani_speed.
    /// </summary>
    protected float _ani_speed_inverse = 1.0f;

    /// <summary>
    /// Anchor position, refreshed on Init and every Enter; subclasses pin or move the monster from
    /// it.
    /// </summary>
    protected Vector3 _cur_pos = Vector3.zero;


    public MONSTER_STATE GetStateEnum() {
        return _monster_state_enum;
    }

    public void Init(GameObject go, string obj_id) {
        _game_object = new WeakReference(go).Target as GameObject;
        _animation = new WeakReference(go.GetComponent<Animation>()).Target as Animation;
        _transform = new WeakReference(go.GetComponent<Transform>()).Target as Transform;
        _monster_base = new WeakReference(go.GetComponent<MonsterBase>()).Target as MonsterBase;

        DevDebug.Assert(_monster_base != null, "{0} : _monster_base is null", go.name);

        // Looked up once, so a later SetEnum does not change which AnimationState the speed
        // methods scale.
        _animation_state = _animation[_monster_base.GetAnimationName(_default_animation_type_enum)];
        _cur_pos = _transform.position;

        DoInit(obj_id);
    }

    public void SetEnum(MONSTER_STATE monster_state_enum, MONSTER_ANIMATION_TYPE animation_type_enum) {
        _monster_state_enum = monster_state_enum;
        _default_animation_type_enum = animation_type_enum;
    }

    public void SetDefaultAnimationSpeed(float default_ani_speed) {
        DevDebug.Assert(default_ani_speed > 0.0f, "SetDefaultAnimationSpeed 이상함 : default_ani_speed = {0}", default_ani_speed);
        _defalut_ani_speed = default_ani_speed;
    }

    public float GetDefaultAnimationSpeed() {
        return _defalut_ani_speed;
    }


    /// <summary>
    /// The effective speed is the default times the ratio: default 1.2 with ratio 0.5 gives 0.6 and
    /// an inverse of about 1.67. Without an animation state nothing changes, including _ani_speed.
    /// </summary>
    public void ApplyAnimationSpeedByRatio(float ani_speed_ratio) {
        if(_animation_state == null) {
            return;
        }

        DevDebug.Assert(ani_speed_ratio > 0.0f, "SetAnimationSpeed 값 이상함 : ani_speed_ratio = {0}", ani_speed_ratio);
        DevDebug.Assert(_defalut_ani_speed > 0.0f, "SetAnimationSpeed 값 이상함 : _defalut_ani_speed = {0}", _defalut_ani_speed);

        _ani_speed = _defalut_ani_speed * ani_speed_ratio;
        _ani_speed_inverse = 1.0f / _ani_speed;
        _animation_state.speed = _ani_speed;
    }

    public void ApplyDefaultAnimationSpeed() {
        if(_animation_state == null) {
            return;
        }

        _ani_speed = _defalut_ani_speed;
        _ani_speed_inverse = 1.0f / _ani_speed;
        _animation_state.speed = _ani_speed;
    }


    /// <summary>
    /// Faces right only when the target is strictly to the right; equal x faces left.
    /// </summary>
    protected void TowardTarget() {
        Vector3 pos = _monster_base.TargetTm.position;

        if(pos.x > _transform.position.x) {
            _transform.forward = Vector3.right;
        } else {
            _transform.forward = Vector3.left;
        }
    }

    public void Enter() {
        _cur_pos = _transform.position;
        DoEnter();
    }

    public void SetPos(Vector3 pos) {
        DoSetPos(pos);
    }

    public void Process() {
        DoProcess();
    }



    public void Exit() {
        DoExit();
    }

    public void OnScriptDisable() {
        DoOnScripttDisable();
    }


    protected virtual void DoInit(string obj_id) {

    }



    protected virtual void DoEnter() {
    }

    protected virtual void DoSetPos(Vector3 pos) {
    }

    protected virtual void DoProcess() {

    }

    protected virtual void DoExit() {

    }

    protected virtual void DoOnScripttDisable() {

    }



}
