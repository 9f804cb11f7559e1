/*
 * Hooks each active UIButton in this object's hierarchy, at Start, so its click calls OnButtonUp
 * with that button's GameObject, which forwards it to MainGame.Inst.OnButtonUp if an instance
 * exists.
 */
using UnityEngine;

public class ButtonHandlerLink : MonoBehaviour
{
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        foreach (var btn in transform.GetComponentsInChildren<UIButton>())
        {
            var evtDele = new EventDelegate(this, "OnButtonUp");
            evtDele.parameters[0] = new EventDelegate.Parameter(btn.gameObject);

            EventDelegate.Add(btn.onClick, evtDele);
        }
    }

    public void OnButtonUp(GameObject go)
    {
        if (null != MainGame.Inst)
        {
            MainGame.Inst.OnButtonUp(go);
        }
    }

}
