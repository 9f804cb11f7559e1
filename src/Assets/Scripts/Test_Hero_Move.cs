/*
 * Moves a test hero along X with J and L at 10 units per second, crossfading between the move and
 * idle clips and turning it to face its direction of travel. Start hands its transform to
 * Camera_Move and to the BackScroll. A snaps it back to the origin.
 */
using DevelopeCommon;
using UnityEngine;

public class Test_Hero_Move : MonoBehaviour
{
    public BackScroll _back_scroll;
    public AnimationClip _ani_clip_idle;
    public AnimationClip _ani_clip_move;
    Transform _transform;

    Animation _animation;

    public DIR _move_dir = DIR.CENTER;
    Vector3 _cur_pos = Vector3.zero;
    float speed = 10f;
    void Awake()
    {
        _transform = this.transform;
        _animation = GetComponent<Animation>();
        _cur_pos = _transform.position;

    }

    void Start()
    {
        Camera_Move.Inst.SetHeroTm_Me(_transform);
        _back_scroll.SetTargetTm(_transform);
    }

    void Update()
    {
        float delta_time = Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.A))
        {
            _cur_pos = Vector3.zero;
        }

        // J is checked first, so it wins when both keys are held. The key-up branches only run on
        // a frame where neither key is held, so releasing J while L is down keeps the hero moving
        // right.
        if(Input.GetKey(KeyCode.J))
        {
            _move_dir = DIR.LEFT;
            _animation.CrossFade(_ani_clip_move.name);
        }
        else if (Input.GetKey(KeyCode.L))
        {
            _move_dir = DIR.RIGHT;
            _animation.CrossFade(_ani_clip_move.name);
        }
        else if (Input.GetKeyUp(KeyCode.J))
        {
            _move_dir = DIR.CENTER;
            _animation.CrossFade(_ani_clip_idle.name);
        }
        else if (Input.GetKeyUp(KeyCode.L))
        {
            _move_dir = DIR.CENTER;
            _animation.CrossFade(_ani_clip_idle.name);
        }

        if (_move_dir == DIR.LEFT)
        {
            _cur_pos.x -= delta_time * speed;
            _transform.forward = Vector3.left;
        }
        if (_move_dir == DIR.RIGHT)
        {
            _cur_pos.x += delta_time * speed;
            _transform.forward = Vector3.right;
        }

        _transform.position = _cur_pos;
    }
}
