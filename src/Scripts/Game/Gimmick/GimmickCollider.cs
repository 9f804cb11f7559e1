/*
 * Makes a gimmick react to the first hero that touches it. That contact turns off further checks,
 * sets the gimmick inactive, tells the hero which gimmick it hit, and plays the gimmick's
 * disappear effect at its position. Reset turns contact checks back on.
 */
using UnityEngine;

public class GimmickCollider : MonoBehaviour 
{
    /// <summary>
    /// Cleared by the first hero contact, so stay events can't trigger the gimmick twice.
    /// </summary>
    private bool _is_check_collision = true;

    void Start () {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if (_is_check_collision == false)
            return;

        checkCollision(other);
    }

    public void OnTriggerStay(Collider other)
    {
        if (_is_check_collision == false)
            return;

        checkCollision(other);
    }

    public void OnTriggerExit(Collider other)
    {
    }

    private void checkCollision(Collider other)
    {
        IHero hero = other.gameObject.GetComponent<IHero>();
        if (ReferenceEquals(hero, null) == false)
        {
            // Cleared before the calls below, so a stay event that arrives later is ignored.
            _is_check_collision = false;

            GimmickBase base_gimmick = this.GetComponent<GimmickBase>();
            base_gimmick.SetInstanceStaus(INSTANCE_STATUS.INACTIVE);

            hero.CollisionGimmick(base_gimmick);
            var fx = FxEffectManager.Inst.GetFx(base_gimmick.Scriptable_Gimmick_Element_Ref.disappear_fx);
            fx.Play(base_gimmick.TransformRef.position);
        }
    }

    /// <summary>
    /// Must be called before a reused gimmick can react again.
    /// </summary>
    public void Reset()
    {
        _is_check_collision = true;
    }

}
