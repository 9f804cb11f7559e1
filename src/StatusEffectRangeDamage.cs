using UnityEngine;
using System.Collections.Generic;

public class StatusEffectRangeDamage : StatusEffectBase
{
    bool _is_attack_power_set;
    float _attack_power;
    bool _is_all_damage;

    protected override void DoAffect()
    {
        Vector3 center = _transform.position + _transform.forward * _sender_status_effect_property.range_damage_forward_point;

        if (string.IsNullOrEmpty(_sender_status_effect_property.range_damage_fx) == false)
        {
            FxMakerController fx = FxEffectManager.Inst.GetFx(_sender_status_effect_property.range_damage_fx);
            if (fx != null)
                fx.Play(center + new Vector3(0, _sender_status_effect_property.range_damage_fx_offset, 0));
        }

        float attack_power = _is_attack_power_set ? _attack_power : _i_stat_common.GetFloatStat(STAT_TYPE.ATTACK);
        float damage = attack_power * _sender_status_effect_property.range_damage_rate;

        if (damage > 0)
        {
            if (_is_all_damage || _i_stat_common.GetCreatureType() == CREATURE_TYPE.MONSTER)
                damageInRange(MainGame.Inst.HeroMain, center, damage);

            if (_is_all_damage)
            {
                List<MonsterBase> monsters = null;
                if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
                    monsters = MonsterSpawnManager.Inst.CurSpawnedList;
                else if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
                    monsters = InfiniteSpawnManager.Inst.CurSpawnedList;

                if (monsters != null)
                {
                    MonsterBase[] arr_monster = monsters.ToArray();
                    for (int i = 0; i < arr_monster.Length; i++)
                    {
                        if (arr_monster[i].GetInstanceStatus() == INSTANCE_STATUS.ACTIVE)
                            damageInRange(arr_monster[i], center, damage);
                    }
                }
            }
        }

        _is_attack_power_set = false;
        _is_all_damage = false;
        Is_Operation = false;
    }

    void damageInRange(IStatCommon target, Vector3 center, float damage)
    {
        if (target == null)
            return;

        if (Mathf.Abs((target as Component).transform.position.x - center.x) > _sender_status_effect_property.range_damage_radius)
            return;

        if (target.GetFloatStat(STAT_TYPE.HP) > 0)
            target.SetDamage(damage);
    }

    public void SetAttackPower(float attack_power)
    {
        _attack_power = attack_power;
        _is_attack_power_set = true;
    }

    public void SetAllDamage(bool is_all_damage)
    {
        _is_all_damage = is_all_damage;
    }
}
