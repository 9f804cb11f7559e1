/*
 * Key 1 fires the linked Projectile through PlayToTarget with a null target, HERO and MONSTER
 * types, the inspector start position and velocity, and 9.8.
 */
using UnityEngine;

public class Test_Projectile_Main : MonoBehaviour
{
    public Projectile _projectile;
    public Vector3 _start_pos = Vector3.zero;
    public Vector3 _velocity = Vector3.zero;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            this._projectile.PlayToTarget(null, OBJECT_TYPE.HERO, OBJECT_TYPE.MONSTER,  _start_pos, _velocity, 9.8f);
        }
    }
}
