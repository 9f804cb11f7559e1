/*
 * Holds a score and a user id on a component. Awake makes the component reachable through Inst,
 * and OnDestroy clears that reference again.
 */
using UnityEngine;
using LitJson;

public class UserInfo : MonoBehaviour
{
    public  long _score     = 0;
    public  string _user_id = string.Empty;

    public static UserInfo Inst { get; protected set; }

    private void Awake()
    {
        Inst = this;
    }

    public void OnDestroy()
    {
        Inst = null;
    }

    private void Start()
    {

    }

    private void Update()
    {
        
    }
}
