/*
 * Slides this object along X from zero at _move_speed per second. Key 1 resets it to zero, and the
 * up and down arrows change the speed by 0.2, which can go negative and reverse the motion.
 */
using DevelopeCommon;
using UnityEngine;

public class Test_Monster_Move : MonoBehaviour
{
    [ShowOnly]
    public string _help = "1번키를 누르면 원위치";
    Transform _transform;

    float _x = 0;

    public float _move_speed = 1.0f;
    void Awake()
    {
        _transform = this.transform;
    }

    void Start()
    {
        
    }

    void Update()
    {
        _x += Time.deltaTime * _move_speed;

        _transform.X(_x);


        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            _x = 0;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _move_speed += 0.2f;
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _move_speed -= 0.2f;
        }
    }
}
