/*
 * Resolves hits from a hero's combo weapon trigger. Unity calls the trigger methods, and
 * checkCollision routes each contact by game mode. In PVP, a weapon whose owner is a HeroAuto
 * reports one contact per enter/exit cycle to the struck hero. Otherwise the struck object's layer
 * chooses between monster damage and gimmick-box breaking. Both non-PVP paths act only while
 * MainGame.Inst.HeroMain reports an attack, and damage uses the main hero's stats rather than the
 * hero set through SetHeroInterface.
 */
using UnityEngine;

using System;

public class HeroWeapon_Combo : MonoBehaviour
{
    private Transform _transform = null;
    private IHero _parent_hero_interface = null;

    /// <summary>
    /// Latch used only by the PVP path: it is cleared on the first contact and set again in
    /// OnTriggerExit, so a hero is reported once while the colliders overlap.
    /// </summary>
    private bool _is_check_collision = true;

    
    public HeroWeapon_Combo()
    {
    }


    private void Awake()
    {
        _transform = this.transform;
    }



    private void Start()
    {
    }


    /// <summary>
    /// Call this before any PVP contact: collision_PVP casts this interface to HeroAuto and reports
    /// nothing when it is null or of another type.
    /// </summary>
    internal void SetHeroInterface( IHero parent_hero_interface )
    {
        _parent_hero_interface = parent_hero_interface;
    }

    public void OnTriggerEnter(Collider other)
    {
        checkCollision(other);
    }

    /// <summary>
    /// Stay fires on every physics step while the colliders overlap. The PVP latch and each
    /// monster's DamagedByHeroAttackEnum check stop these repeats from reporting or damaging again.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerExit(Collider other)
    {
        _is_check_collision = true;
    }


    private void checkCollision( Collider other )
    {
        if (MainGame.Inst == null)
            return;

        if (MainGame.Inst.Game_Mode == GAME_MODE.PVP)
            collision_PVP(other);
        else
            collision_normal(other);
    }

    private void collision_PVP( Collider other )
    {
        if (_is_check_collision == false)
            return;

        _is_check_collision = false;

        IHero hit_hero = other.gameObject.GetComponent<IHero>();
        HeroAuto hit_auto_hero = _parent_hero_interface as HeroAuto;
        if (hit_auto_hero == null)
            return;
        hit_hero.CollisionOtherAutoHero(hit_auto_hero);
    }

    private void collision_normal( Collider other )
    {
        LayerMask layer_monster = LayerMask.NameToLayer("monster");
        LayerMask layer_semiboss = LayerMask.NameToLayer("semiboss");
        LayerMask layer_boss = LayerMask.NameToLayer("boss");
        LayerMask layer_gimmick_box = LayerMask.NameToLayer("gimmick_box");
        LayerMask target_layer = other.gameObject.layer;

        if (target_layer == layer_monster
             || target_layer == layer_semiboss
             || target_layer == layer_boss
            )
        {
            collision_With_Monster(other);
        }
        else if (target_layer == layer_gimmick_box)
        {
            collision_With_GimmickBox(other);

            Debug.Log("collision heroweapon_combo gimmick box");
        }
    }

    private void collision_With_GimmickBox(Collider other)
    {
        Hero hero_main = MainGame.Inst.HeroMain;
        if (hero_main.IsAttack == false)
        {
            return;
        }

        GimmickBox gimmick = other.gameObject.GetComponent<GimmickBox>();
        // Unity's integer Range excludes its upper bound, so case_index is 1 to 8.
        int case_index = UnityEngine.Random.Range(1, 9);

        GimmickEffectManager.Inst.RandomEffect( gimmick, case_index );
        gimmick.SetInstanceStaus( INSTANCE_STATUS.INACTIVE );

    }

    private void collision_With_Monster(Collider other)
    {
        Hero hero_main = MainGame.Inst.HeroMain;
        if (hero_main.IsAttack)
        {
            HERO_STATE hero_state = hero_main.GetStateEnum();

            // The monster component sits on the parent of the struck collider's transform.
            MonsterBase monster = other.transform.parent.gameObject.GetComponent<MonsterBase>();
            // A monster takes one hit per hero state. If the combo's current state matches the one
            // that last damaged it, repeat trigger frames are skipped, while the next combo step's
            // state can hit again.
            if (monster != null &&
                monster.DamagedByHeroAttackEnum != hero_state &&
                monster.GetMonsterStateEnum() != MONSTER_STATE.DEAD)
            {
                monster.DamagedByHeroAttackEnum = hero_state;

                IStatCommon p = hero_main;
                IStatCommon e = monster;
                bool is_critical = false;
                int tmp_damage = (int)Calc.AttackDamage(p, e, out is_critical);

                if (is_critical == true)
                {
                    NguiTweenManager.Inst.PlayOn3DObject(
                        "critical",
                        (other.transform.position) + (Vector3.up * 3f),
                        null);
                }



                // Scales the base damage by the attacker's multiply ratio and adds the result. For
                // example, 100 with ratio 0.5 becomes 150, and ratio 0 leaves it unchanged; each
                // cast truncates.
                tmp_damage += (int)(tmp_damage * p.GetAttackMultiplyRatio());   // skill에 의한 추가 데미지

                // Damage is applied as a negative HP delta.
                monster.AddFloatStat(STAT_TYPE.HP, -tmp_damage);
            }
        }
    }
}
