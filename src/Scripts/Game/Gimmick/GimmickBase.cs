using UnityEngine;

public class GimmickBase : MonoBehaviour, IStatusEffectSender
{
    protected GameObject _gameobject;
    public GameObject GameObjectRef { get { return _gameobject; } }
    protected Transform _transform;
    public Transform TransformRef { get { return _transform; } }

    public string Obj_ID { get; protected set; }
    public Scriptable_Gimmick_Element Scriptable_Gimmick_Element_Ref { get; set; }

    protected INSTANCE_STATUS _instance_status;
    protected Scriptable_StatusEffect_Property_Element _status_effect_property;

    //======================================================
    // IStatusEffectSender
    //======================================================
    public string GetName()
    {
        return Obj_ID;
    }

    public Transform GetTransform()
    {
        return _transform;
    }

    public void SetStatusEffectSenderProperty(Scriptable_StatusEffect_Property_Element element, OBJECT_TYPE parent_object_type)
    {
        if (element == null)
            return;

        _status_effect_property = element;
        _status_effect_property._parent_object_type = parent_object_type;
    }

    public Scriptable_StatusEffect_Property_Element GetStatusEffectSenderProperty()
    {
        return _status_effect_property;
    }

    //======================================================
    public void Init(string obj_id)
    {
        _gameobject = gameObject;
        _transform = transform;
        Obj_ID = obj_id;
        _instance_status = INSTANCE_STATUS.INSTANTIATE;
        DoInit(obj_id);
    }

    public void SetInstanceStaus(INSTANCE_STATUS instance_status)
    {
        _instance_status = instance_status;
        if (instance_status == INSTANCE_STATUS.ACTIVE)
        {
            _gameobject.SetActive(true);
        }
        else
        {
            _gameobject.SetActive(false);
        }
        DoSetInstanceStaus();
    }

    public INSTANCE_STATUS GetInstanceStatus()
    {
        return _instance_status;
    }

    public void SetPos(Vector3 pos)
    {
        _transform.position = pos;
        DoSetPos(pos);
    }

    void Update()
    {
        if (_instance_status == INSTANCE_STATUS.ACTIVE)
            DoUpdate();
    }

    protected virtual void DoInit(string obj_id)
    {
    }

    protected virtual void DoSetInstanceStaus()
    {
    }

    protected virtual void DoSetPos(Vector3 pos)
    {
    }

    protected virtual void DoUpdate()
    {
    }
}
