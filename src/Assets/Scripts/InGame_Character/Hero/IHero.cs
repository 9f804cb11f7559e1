using UnityEngine;

public interface IHero
{
    Transform GetTransform();
    bool IsAttacking();
    bool IsHitting();
    void CollisionMonsterWeapon(MonsterBase monster_base);
    void CollisionOtherAutoHero(HeroAuto other_hero_auto);
    void CollisionBoss(Collider collider);
    void CollisionGimmick(GimmickBase gimmick_base);
    void DamagedByValue(float damage, bool is_critical);
    HERO_AUTO_STATE GetCurrentAutoState();
}
