using UnityEngine;

public class GimmickGiantBall : GimmickBase
{
    const float _recycle_distance = 40.0f;

    Vector3 _dir = Vector3.left;

    protected override void DoSetPos(Vector3 pos)
    {
        if (MainGame.Inst.HeroMain != null && MainGame.Inst.HeroMain.TransformRef.position.x > pos.x)
            _dir = Vector3.right;
        else
            _dir = Vector3.left;

        _transform.forward = _dir;
    }

    protected override void DoUpdate()
    {
        float move_speed = Scriptable_Gimmick_Element_Ref != null ? Scriptable_Gimmick_Element_Ref.move_speed : 0.0f;
        _transform.position += _dir * move_speed * Time.deltaTime;

        if (MainGame.Inst.HeroMain != null &&
            Mathf.Abs(_transform.position.x - MainGame.Inst.HeroMain.TransformRef.position.x) > _recycle_distance)
        {
            SetInstanceStaus(INSTANCE_STATUS.INACTIVE);
        }
    }
}
