/*
 * A reusable projectile that flies along a parabola, damages the first valid target it touches and
 * then hides itself. SetInfo fills the damage multiplier, hit effect and status effect id from
 * scriptable data. PlayToTarget activates the object, resets its state and starts a coroutine that
 * moves it each frame with DevCommon.GetParabola. Flight ends when the position drops below y = 0,
 * after LIFT_TIME seconds, or on a trigger hit handled by checkCollision; _is_collide is the
 * shared flag that stops both the flight loop and further hits. The end goes through Stop, either
 * at once or after the trail fades, depending on IsInstantStop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DevelopeCommon;

public class Projectile : MonoBehaviour, IStatusEffectSender
{
    public PROJECTILE_TYPE _projectile_type;

    public AnimationCurve _curve;
    
    private DIR _dir;

    private GameObject _gameobject;
    private Transform _transform;
    private TrailRenderer _trail_renderer;

    /// <summary>
    /// The shooter. Its own collider is ignored, its IStatCommon supplies the attacker side of the
    /// damage formula, and no hits are handled while it is null.
    /// </summary>
    private GameObject _owner;
    
    private float _mul_value;

    /// <summary>
    /// Seconds since launch; fed to the parabola and compared against LIFT_TIME.
    /// </summary>
    private float _time_accum;

    /// <summary>
    /// Cached from the trail in Awake; stays 0 when there is no TrailRenderer, which makes the
    /// first wait of the delayed stop zero seconds.
    /// </summary>
    private float _trail_life_time;

    private float _gravity;

    private Scriptable_StatusEffect_Property_Element _status_effect_property;

    /// <summary>
    /// Set when the flight reaches ground or timeout, or on a hit; it ends the flight loop and
    /// blocks repeated damage from OnTriggerStay.
    /// </summary>
    private bool _is_collide = false;

    private const float LIFT_TIME = 3.0f;

    private FxMakerController _fx_controller;

    private Scriptable_Projectile_Element _scriptable_projectile_element;

    private float _x_scale = 10.0f;

    private float _y_scale = 5.0f;

    private Vector3 _start_pos = Vector3.zero;

    private List<MeshRenderer> _list_mesh_renderer = new List<MeshRenderer>();

    private Vector3 _cur_pos = Vector3.zero;

    private Vector3 _velocity = Vector3.zero;

    private Vector3 _forward = Vector3.zero;

    #region status method 
        
    public string Status_Effect_Id { get; private set; }
    
    /// <summary>
    /// Multiplier applied to Calc.AttackDamage's result on a hit; it comes from the status effect
    /// element's projectile_value.
    /// </summary>
    public float Projectile_Damage { get; private set; }

    public float Damage { get; private set; }

    public float Range { get; private set; }

    public float Velocity { get; private set; }

    public bool Is_Parabola { get; private set; }
    
    public string Hit_Fx { get; private set; }
    
    public OBJECT_TYPE Target_Object_Type
    { get; set; }

    public OBJECT_TYPE Parent_Object_Type
    { get; set; }

    #endregion

    #region Name
    public string GetName()
    {
        return _gameobject.name;
    }
    #endregion

    /// <summary>
    /// Stores the element and writes the shooter's object type onto it, so readers of
    /// GetStatusEffectSenderProperty get the sender's type with it.
    /// </summary>
    public void SetStatusEffectSenderProperty(Scriptable_StatusEffect_Property_Element element, OBJECT_TYPE parent_object_type)
    {
        _status_effect_property = element;
        _status_effect_property._parent_object_type = parent_object_type;
    }

    public Scriptable_StatusEffect_Property_Element GetStatusEffectSenderProperty()
    {
        return _status_effect_property;
    }

    #region GetTransform
    public Transform GetTransform()
    {
        return _transform;
    }
    #endregion

    #region IsPlaying
    public bool IsPlaying
    {
        get;

        set;
    }
    #endregion

    #region IsInstantStop
    /// <summary>
    /// When true, the end of flight calls Stop at once; otherwise Coroutine_Delayed_Stop lets the
    /// trail fade first.
    /// </summary>
    public bool IsInstantStop
    {
        get;

        set;
    }
    #endregion

    void Awake()
    {
        _gameobject = this.gameObject;

        _transform = this.transform;

        // Renderers, including those on children, are collected once so every launch can re-enable
        // the ones a delayed stop hid.
        _list_mesh_renderer.AddRange(GetComponentsInChildren<MeshRenderer>());

        _trail_renderer = GetComponentInChildren<TrailRenderer>();

        if (_trail_renderer != null)
        {
            _trail_life_time = _trail_renderer.time;
        }

        _fx_controller = GetComponent<FxMakerController>();

        IsInstantStop = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 목표지점을 향해 이동
    /// </summary>
    public void PlayToTarget(GameObject owner, OBJECT_TYPE parent_object_type, 
        OBJECT_TYPE target_object_type, Vector3 start_pos, 
        Vector3 velocity, float gravity)
    {
        _owner = owner;
        Parent_Object_Type = parent_object_type;
        Target_Object_Type = target_object_type;

        _gameobject.SetActive(true);

        _start_pos = start_pos;

        // The start height is clamped to at least 1.0. For example, a start at y = 0.3 launches
        // from y = 1.0, keeping the projectile well above the y < 0 end test at launch.
        if (_start_pos.y < 1.0f)
        {
            _start_pos.y = 1.0f;
        }

        _velocity = velocity;

        _gravity = gravity;

        _time_accum = 0.0f;

        if (_list_mesh_renderer.Count > 0)
        {
            for (int i = 0; i < _list_mesh_renderer.Count; i++)
            {
                _list_mesh_renderer[i].enabled = true;
            }
        }

        if (_trail_renderer != null)
        {
            _trail_renderer.enabled = true;
        }

        IsPlaying = true;

        _is_collide = false;
        
        _cur_pos = _start_pos;

        _transform.position = _cur_pos;

        // Facing is only left or right, chosen by the sign of velocity.x; at x = 0 the previous
        // facing is kept.
        if (velocity.x > 0.0f)
        {
            _forward = Vector3.right;
        }
        else if (velocity.x < 0.0f)
        {
            _forward = Vector3.left;
        }

        if (_fx_controller != null)
        {
            _fx_controller.Play();
        }

        StartCoroutine(Coroutine_Projectile_Pross());
    }

    private IEnumerator Coroutine_Projectile_Pross()
    {
        while (false == _is_collide)
        {
            // Each step waits for the end of frame first, so the first position update comes one
            // frame after launch.
            yield return new WaitForEndOfFrame();

            _transform.forward = _forward;

            _time_accum += Time.deltaTime;

            // The position is recomputed from the launch values and total elapsed time rather than
            // from the previous position.
            _cur_pos = DevCommon.GetParabola(_start_pos, _velocity, _time_accum, _gravity);

            _transform.position = _cur_pos;

            // Ends the flight below ground, or after LIFT_TIME seconds even if the projectile is
            // still airborne.
            if (_cur_pos.y < 0.0f || 
                _time_accum > LIFT_TIME)
            {
                _is_collide = true;

                if (IsInstantStop)
                {
                    Stop();
                }
                else
                {
                    StartCoroutine(Coroutine_Delayed_Stop());
                }

                break;
            }
        }
    }

    public void Stop()
    {
        // A configured hit sound plays after hit_delay whenever Stop runs, including when flight
        // ends by ground or timeout without a hit.
        if (_scriptable_projectile_element != null &&
            string.IsNullOrEmpty(_scriptable_projectile_element.hit_sound) == false)
        {
            DelayCallbackManager.DelayCallback(_scriptable_projectile_element.hit_delay,
                () =>
                {
                    AudioController.Play(_scriptable_projectile_element.hit_sound);
                });
        }

        // Deactivating the object also halts any coroutine still running on it, and IsPlaying then
        // reads false.
        _gameobject.SetActive(false);

        IsPlaying = false;
    }

    // 재시용
    public void Recycle()
    {
        Stop();
    }

    #region collider
    public void OnTriggerEnter(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerStay(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerExit(Collider other)
    { }

    private void checkCollision(Collider other)
    {
        // Ignores contacts while unowned, contacts with the shooter itself, and any contact after
        // a hit has already been handled.
        if (_owner == null ||
            _owner == other.gameObject ||
            _is_collide)
        {
            return;
        }

        IStatCommon stat = other.gameObject.
            GetComponent<IStatCommon>();

        // The stat may sit on the collider's parent (for example a child hitbox), so one level up
        // is checked when the collider has none.
        if (stat == null && other.transform.parent != null)
        {
            stat = other.transform.parent.gameObject.
                GetComponent<IStatCommon>();
        }

        // Dead targets, and targets of the shooter's own object type, are passed through with no
        // effect.
        if (stat != null && 
            stat.GetFloatStat(STAT_TYPE.HP) <= 0.0f)
        {
            return;
        }

        if (stat != null && 
            stat.GetObjectType() == Parent_Object_Type)
        {
            return;
        }

        IStatCommon owner_stat = _owner.GetComponent<IStatCommon>();

        bool is_critical;

        // The formula result is scaled by the projectile multiplier; for example, a base of 40
        // with Projectile_Damage 1.5 deals 60.
        float damage = Calc.AttackDamage(owner_stat, stat,
            out is_critical);

        damage *= Projectile_Damage;

        // Colliders with no IStatCommon on themselves or their parent take no damage and do not
        // set _is_collide, so the projectile keeps flying through them.
        if (stat == null)
        {
            return;
        }

        stat.SetDamage(damage);

        // Set right after damage so that OnTriggerStay in later frames and the flight loop both
        // stop.
        _is_collide = true;

        IStatusEffectReceiver receiver = other.gameObject.
            GetComponent<IStatusEffectReceiver>();

        if (receiver == null && other.transform.parent != null)
        {
            receiver = other.transform.parent.gameObject.
                GetComponent<IStatusEffectReceiver>();

        }

        if (receiver != null)
        {
            // The projectile itself is passed as the sender under the COLLIDER trigger, so the
            // receiver can read its status effect data.
            receiver.ApplyStatusEffect(
                this, STATUS_EFFECT_TRIGGER.COLLIDER,
                0.0f);
        }

        if (false == string.IsNullOrEmpty(Hit_Fx))
        {
            FxEffectManager.Inst.GetFx(Hit_Fx).Play(other.transform.position);
        }

        if (_fx_controller != null)
        {
            _fx_controller.Stop(true);
        }

        // Unity does not start coroutines on an inactive object, so the stop is only started while
        // the object is still active.
        if (_gameobject.activeSelf)
        {
            if (IsInstantStop)
            {
                Stop();
            }
            else
            {
                StartCoroutine(Coroutine_Delayed_Stop());
            }
        }
    }
    #endregion

    private IEnumerator Coroutine_Delayed_Stop()
    {
        // Meshes vanish immediately while the trail fades over its own lifetime; the object
        // deactivates one second after the trail is turned off.
        if (_list_mesh_renderer.Count > 0)
        {
            for (int i = 0; i < _list_mesh_renderer.Count; i++)
            {
                _list_mesh_renderer[i].enabled = false;
            }
        }

        yield return new WaitForSeconds(_trail_life_time);

        if (_trail_renderer != null)
        {
            _trail_renderer.enabled = false;
        }

        yield return new WaitForSeconds(1.0f);

        Stop();
    }

    #region SetInfo
    /// <summary>
    /// Must run before any hit, since Projectile_Damage and Hit_Fx come from here. It reads the
    /// status_effect_property scriptable object from MainGame and sets Damage to ack_pow_up_value
    /// times the parent's ATTACK stat, for example 1.2 × 50 = 60.
    /// </summary>
    public void SetInfo(IStatCommon parent_stat_common,
        Scriptable_Projectile_Element scriptable_projectile_element)
    {
        _scriptable_projectile_element = scriptable_projectile_element;

        Status_Effect_Id = scriptable_projectile_element.status_effect_id;

        Scriptable_StatusEffect_Property property = MainGame.Inst
            .GetScriptableObject("status_effect_property")
            as Scriptable_StatusEffect_Property;

        Scriptable_StatusEffect_Property_Element element = property
            .GetElement(scriptable_projectile_element.status_effect_id);

        Damage = element.ack_pow_up_value * parent_stat_common.
            GetFloatStat(STAT_TYPE.ATTACK);

        Projectile_Damage = element.projectile_value;

        Range = scriptable_projectile_element.range;
        Velocity = scriptable_projectile_element.velocity;
        Is_Parabola = scriptable_projectile_element.is_parabola;
        Hit_Fx = scriptable_projectile_element.hit_fx;
    }
    #endregion
}
