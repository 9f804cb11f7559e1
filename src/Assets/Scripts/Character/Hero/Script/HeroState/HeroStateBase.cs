/*
 * Template base for hero states. Init caches the object's Animation, Transform and Hero, reads the
 * default animation's state and length, then calls DoInit. Enter resets per-entry timing and
 * captures the position before DoEnter, while Process and Exit wrap DoProcess and DoExit. Process
 * also reports the end of the default animation through the callback given to Init, once per
 * entry. SetEnum has to run before Init because Init looks up the animation by the default
 * animation type.
 */
using UnityEngine;
using System;

public class HeroStateBase : INoBehaviour
{
    protected HERO_STATE _hero_state_enum;

    protected GameObject _game_object;
    protected Animation _animation;    
    protected Transform _transform;

    protected Hero _parent_hero;
    protected HERO_ANIMATION_TYPE _default_animation_type_enum;
    protected AnimationState _animation_state;
    protected float _ani_length;

    protected float _defalut_ani_speed = 1f;
    protected float _ani_speed = 1f;

    protected Vector3 _cur_pos = Vector3.zero;

    protected IStatCommon i_stat_hero;
    
    /// <summary>
    /// Called from Process when accumulated time reaches the animation length; it is invoked
    /// without a null check, so Init needs a non-null callback.
    /// </summary>
    private System.Action< HERO_STATE, HERO_ANIMATION_TYPE> _call_back_ani_end = null;

    private bool _is_ani_end_callback_invoked = false;
    private float _ani_time_accum = 0f;

	public HeroStateBase()
	{
	}

    public HERO_STATE GetStateEnum()
    {
        return _hero_state_enum;
    }

    public void SetEnum(
                    HERO_STATE hero_state_enum,
                    HERO_ANIMATION_TYPE animation_type_enum
                )
    {
        _hero_state_enum = hero_state_enum;
        _default_animation_type_enum = animation_type_enum;
    }

	public void Init(GameObject go, string obj_id, System.Action<HERO_STATE, HERO_ANIMATION_TYPE> call_back_ani_end)
	{
        _game_object = new WeakReference(go).Target as GameObject;
        
        _animation = new WeakReference(go.GetComponent<Animation>()).Target as Animation;
        _transform = new WeakReference(go.GetComponent<Transform>()).Target as Transform;
        _parent_hero = new WeakReference(go.GetComponent<Hero>()).Target as Hero;
        i_stat_hero = _parent_hero;

        _call_back_ani_end = call_back_ani_end;
    
        DevelopeCommon.DevDebug.Assert( _parent_hero != null, "{0} : _hero_main is null", go.name );

        // Only the default animation's state is cached, so the speed methods change that clip
        // alone.
        _animation_state = _animation[_parent_hero.GetAnimationName(_default_animation_type_enum)];

        _cur_pos = _transform.position;

        _ani_length = _parent_hero.GetAniLength(_default_animation_type_enum);

	    DoInit(obj_id);
	}

	public void Enter()
	{
        _is_ani_end_callback_invoked = false;
        _ani_time_accum = 0f;
        
        _cur_pos = _transform.position;

        DoEnter();
	}

	public void Process()
	{
        // Scaled time: at _ani_speed 2, a 1.0 s animation reports its end after 0.5 s of real
        // time.
        float ani_delta = Time.deltaTime * _ani_speed;
        _ani_time_accum += ani_delta;

        if(!_is_ani_end_callback_invoked && _ani_time_accum >= _ani_length )
        {
            _call_back_ani_end(_hero_state_enum, _default_animation_type_enum);
            _is_ani_end_callback_invoked = true;
        }

        DoProcess();
	}

	public void Exit()
	{
	    DoExit();
	}

    public void SetPos(Vector3 pos)
    {
        DoSetPos(pos);
    }

    #region animation speed
    public void SetDefaultAnimationSpeed(float default_ani_speed)
    {
        _defalut_ani_speed = default_ani_speed;
    }

    public float GetDefaultAnimationSpeed()
    {
        return _defalut_ani_speed;
    }

    public void ApplyAnimationSpeedByRatio(float ani_speed_ratio)
    {
        // The ratio applies to the default speed, not the current one: default 1.2 with ratio 0.5
        // gives 0.6, and repeated calls don't compound.
        _ani_speed = _defalut_ani_speed * ani_speed_ratio;
        _animation_state.speed = _ani_speed;
    }

    public void ApplyDefaultAnimationSpeed()
    {
        _ani_speed = _defalut_ani_speed;
        _animation_state.speed = _ani_speed;
    }

    public float GetAttackMultiplyRatio()
    {
        return DoGetAttackMultiplyRatio();
    }

    #endregion


    public void OnScriptDisable()
    {
        DoOnScriptDisable();
    }


    protected virtual void	DoInit(string obj_id)
	{
    }

    protected virtual void	DoEnter()
	{
	}

	protected virtual void	DoProcess()
	{
    }

	protected virtual void	DoExit()
	{
    }

    protected virtual void DoSetPos(Vector3 pos)
    {
    }

    /// <summary>
    /// States without an attack multiplier report 0.
    /// </summary>
    protected virtual float DoGetAttackMultiplyRatio()
    {
        return 0f;
    }

    protected virtual void DoOnScriptDisable()
    {

    }
}
