/*
 * Turns a hero weapon's trigger contacts into attacks. In PVP mode it hits other heroes for the
 * hero set through SetHeroInterface; otherwise it hits monsters and gimmick boxes for
 * MainGame.Inst.HeroMain. Monster misses block further rolls on that monster through the hero's
 * AvoidHash. A per-frame timer briefly keeps the miss popup from repeating.
 */
using UnityEngine;

using System;
using DevelopeCommon;

public class HeroWeapon : MonoBehaviour
{
    private Transform _transform = null;
    private IHero _parent_hero_interface = null;
    private DelayFunCallTimeChangeNode _delay_node = null;
    /// <summary>
    /// Transform of the monster that last showed a "miss" popup; cleared 0.5 seconds later by the
    /// delay callback.
    /// </summary>
    private Transform _avoid_object = null;

    
    public HeroWeapon()
    {
    }


    private void Awake()
    {
        _transform = this.transform;
    }

    private void Start()
    {
        // The collider is on only when Game_Section is non-zero, so no trigger events reach this
        // weapon in section 0.
        if (MainGame.Inst.Game_Section == 0)
            gameObject.GetComponent<Collider>().enabled = false;
        else
            gameObject.GetComponent<Collider>().enabled = true;
    }

    private void Update()
    {
        // The delay timer advances only while this component updates, so pausing or disabling it
        // also holds back the clearing of _avoid_object.
        if (_delay_node != null)
            _delay_node.Process(Time.deltaTime);
    }


    internal void SetHeroInterface( IHero parent_hero_interface )
    {
        _parent_hero_interface = parent_hero_interface;
    }

    public void OnTriggerEnter(Collider other)
    {
        checkCollision(other);
    }

    public void OnTriggerStay(Collider other)
    {
        // Stay events fire on every physics step while the colliders overlap, so the target-side
        // checks below keep one swing from hitting over and over.
        checkCollision(other);
    }

    public void OnTriggerExit(Collider other)
    {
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
        // PVP hits need the parent hero; until SetHeroInterface is called, every contact is
        // ignored.
        if (_parent_hero_interface == null || _parent_hero_interface.IsAttacking() == false)
            return;

        if (other.transform == _parent_hero_interface.GetTransform())
            return;

        IHero other_hero = other.GetComponent<IHero>();
        // A hero already in its hit reaction can't be struck again.
        if ( other_hero == null || other_hero.IsHitting() )
            return;


        IStatCommon my_status = _parent_hero_interface.GetTransform().GetComponent<IStatCommon>();
        IStatCommon enemy_status = other.GetComponent<IStatCommon>();

        bool is_attack_success = Calc.CheckAttackSuccess( my_status, enemy_status );
        if (is_attack_success == false)
            return;

        bool is_critical = false;
        float damage = Calc.AttackDamage(my_status, enemy_status, out is_critical);
        
        if(is_critical)
        {
            // The critical flag from AttackDamage doubles the amount here, for example 40 becomes
            // 80.
            damage *= 2f;
        }

        other_hero.DamagedByValue(damage, is_critical);
    }



    private void collision_normal( Collider other )
    {
        LayerMask layer_monster = LayerMask.NameToLayer("monster");
        LayerMask layer_boss = LayerMask.NameToLayer("boss");
        LayerMask layer_semiboss = LayerMask.NameToLayer("semiboss");
        LayerMask layer_gimmick_box = LayerMask.NameToLayer("gimmick_box");
        LayerMask target_layer = other.gameObject.layer;

        // Layers other than these four fall through and are ignored.
        if (target_layer == layer_monster ||
            target_layer == layer_boss    ||
            target_layer == layer_semiboss)
        {
            collision_With_Monster(other);
        }
        else if (target_layer == layer_gimmick_box)
        {
            collision_With_GimmickBox(other);
        }
    }

    private void collision_With_GimmickBox(Collider other)
    {
        Hero hero_main = MainGame.Inst.HeroMain;
        // The attack check reads the main hero, not the hero that owns this weapon.
        if (hero_main.IsAttack == false)
        {
            return;
        }

        GimmickBox gimmick = other.gameObject.GetComponent<GimmickBox>();
        // The integer overload of Range excludes its upper bound, so case_index is 1 through 8.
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

            MonsterBase monster = other.GetComponent<MonsterBase>();
            // Falls back to the parent for monsters whose collider sits on a child object.
            if (monster == null)
                monster = other.transform.parent.GetComponent<MonsterBase>();
		
            // DamagedByHeroAttackEnum records the hero state that last hit the monster, so one
            // attack state damages a given monster at most once however long it overlaps.
            if (monster != null && 
                monster.DamagedByHeroAttackEnum != hero_state &&
                monster.GetMonsterStateEnum() != MONSTER_STATE.DEAD)
            {

                IStatCommon p = hero_main;
                IStatCommon e = monster;
                // A monster that has dodged once stays in AvoidHash, and the hero rolls no more
                // hits on it while it is there.
                if (hero_main.AvoidHash.ContainsKey(monster) == true)
                    return;
                if (Calc.CheckAttackSuccess(p, e) == false)
                {
                    // Comparing transforms keeps the entry and the popup from repeating while
                    // _avoid_object still holds this monster.
                    if (_avoid_object != other.transform)
                    {
                        hero_main.AvoidHash.Add(monster, true);
                        _avoid_object = other.transform;

                        NguiTweenManager.Inst.PlayOn3DObject(
                            "miss",
                            (other.transform.position) + (Vector3.up * 1.5f),
                            null);

                        // Releasing the pending node first leaves only one timer alive, so a stale
                        // callback can't clear a newer _avoid_object.
                        if (_delay_node != null)
                        {
                            _delay_node.ReleaseLock();
                            _delay_node = null;
                        }
                        _delay_node = DelayFunCallTimeChange.Inst.CallBack(
                            0.5f,
                            default(DelayParam),
                            param =>
                            {
                                _avoid_object = null;
                                _delay_node.ReleaseLock();
                                _delay_node = null;
                            });
                    }

                    return;
                }
                else
                {
                    monster.DamagedByHeroAttackEnum = hero_state;

                    bool is_critical = false;
                    // The cast truncates the damage toward zero before any scaling.
                    int tmp_damage = (int)Calc.AttackDamage( p, e, out is_critical );

                    if (is_critical == true)
                    {
                        NguiTweenManager.Inst.PlayOn3DObject(
                            "critical",
                            (other.transform.position) + (Vector3.up * 3f),
                            null);
                    }

                    Transform root_default = GameObject.Find("UI Root_Layer3").transform;
                    PlaymakerManager.Inst.SetNumericCombo();

                    // The skill ratio adds a fraction of the base, for example 100 + 100 × 0.2 =
                    // 120.
                    tmp_damage += (int)(tmp_damage * p.GetAttackMultiplyRatio());   // skill에 의한 추가 데미지

                    // The combo ratio then scales the total, for example 120 × 1.5 = 180,
                    // truncated again to an int.
                    tmp_damage = (int)(tmp_damage * Menu_Game_NumericCombo.combo_attack_ratio);

                    monster.Is_Critical_Damaged = is_critical;
                    // HP goes down by adding the negated damage.
                    monster.AddFloatStat( STAT_TYPE.HP, -tmp_damage );


                    if (hero_main != null)
                    {
                        HeroStateSkill skill_state = hero_main.Cur_Skill_State;
                        if (skill_state != null)
                        {
                            // The current skill can also put its status effects on the monster
                            // that was just hit.
                            skill_state.ApplyStatusEffectToByCollision( monster as IStatusEffectReceiver );
                        }
                    }
                }
            }
        }
    }
}
