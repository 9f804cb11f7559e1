using UnityEngine;

public interface IHeroAuto
{
    Transform GetSelfTm();
    Transform GetAutoTargetTm();
    HERO_STATE GetHeroState();
    void Auto_ChangeMoveState();
    void Auto_MoveLeft();
    void Auto_MoveRight();
    void Auto_MoveCenter();
    void Auto_Attack();
    void Auto_Skill(int skill_index);
}
