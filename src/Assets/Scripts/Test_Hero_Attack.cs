/*
 * Test control for a hero. Key 1 crossfades to the attack clip and, after the attack state's
 * length, back to idle. Holding the left or right arrow moves it along X at 5 units per second.
 */
using DevelopeCommon;
using UnityEngine;

public class Test_Hero_Attack : MonoBehaviour
{
    public AnimationClip _ani_clip_attack;
    public AnimationClip _ani_clip_idle;
    Transform _transform;

    Animation _animation;
    AnimationState _ani_state_attack;

    Vector3 _cur_pos = Vector3.zero;
    void Awake()
    {
        _animation = GetComponent<Animation>();
        // Cached once so that the attack state's length can serve as the delay before returning to
        // idle.
        _ani_state_attack = _animation[_ani_clip_attack.name];
        _transform = GetComponent<Transform>();

        _cur_pos = _transform.position;
    }

    void Start()
    {
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            _animation.CrossFade(_ani_clip_attack.name);

            DelayFunCallScale.Inst.CallBack(_ani_state_attack.length, (param) =>
            {
                _animation.CrossFade(_ani_clip_idle.name);
            });
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            _cur_pos.x -= Time.deltaTime * 5f;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            _cur_pos.x += Time.deltaTime * 5f;
        }

        _transform.position = _cur_pos;
    }
}
