/*
 * Turns a monster weapon's trigger contact with a hero into either a dodge or a hit, with at most
 * one outcome per attack window. A contact is ignored unless the owning monster is in an attack
 * state and its Is_Attack_Possible flag is set. Both outcomes clear that flag, and a hit also sets
 * Is_Ever_Attacked, so repeated stay frames do not hit twice.
 */
using UnityEngine;


public class MonsterWeapon : MonoBehaviour
{
    private MonsterBase _monster_base = null;

    private static int call_count = 0;

    
    public MonsterWeapon()
    {
    }


    private void Start()
    {
    }


    /// <summary>
    /// Call this before any trigger fires, because checkCollision reads the monster directly on
    /// every contact.
    /// </summary>
    public void SetMonsterBase( MonsterBase monster_base )
    {
        _monster_base = monster_base;
    }

    public void OnTriggerEnter(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerStay(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerExit(Collider other)
    {
    }



    private void checkCollision(Collider other)
    {
        call_count++;

        if (_monster_base.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_1 &&
            _monster_base.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_2 &&
            _monster_base.GetMonsterStateEnum() != MONSTER_STATE.ATTACK_CHAIN)
        {
            return;
        }

        if (_monster_base.Is_Attack_Possible == false)
            return;

        IStatCommon p = other.GetComponent<IStatCommon>();
        IStatCommon e = _monster_base;
        // A false result means the hero dodged. AvoidHash makes the "avoid" popup show once per
        // hero, and a repeat dodge returns before Is_Attack_Possible is cleared.
        if (Calc.CheckAttackSuccess(e, p) == false)
        {
            Hero hero = other.gameObject.GetComponent<Hero>();
            if (_monster_base.AvoidHash.ContainsKey(hero) == true)
                return;

            _monster_base.AvoidHash.Add(hero, true);
            NguiTweenManager.Inst.PlayOn3DObject(
                "avoid",
                (other.transform.position) + (Vector3.up * 1.5f),
                null);

            _monster_base.Is_Attack_Possible = false;
        }
        else
        {
            if (_monster_base.Is_Ever_Attacked == true)
                return;

            _monster_base.Is_Ever_Attacked = true;

            IHero hero_2 = other.gameObject.GetComponent<IHero>();
            hero_2.CollisionMonsterWeapon( _monster_base );

            _monster_base.Is_Attack_Possible = false;
        }
    }

}
