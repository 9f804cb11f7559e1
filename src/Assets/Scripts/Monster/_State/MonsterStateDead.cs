/*
 * Death sequence: entry records the kill for daily missions and achievements, plays DEAD, faces
 * the target, tints the monster and adds its spirit bonus to the stage total. Two seconds later a
 * delayed callback spawns that many coins at the bip root, resets the tint, counts a mid-boss kill
 * for objects on the semiboss layer and starts the fade. DoProcess keeps the monster at its entry
 * position plus an optional death-curve offset and raises the cutoff until the instance is set
 * inactive.
 */
using UnityEngine;
using DevelopeCommon;

public class MonsterStateDead : MonsterStateBase {

    // ani_curve_translate사용
    protected bool _is_ani_curve;

    protected string _animation_curve_ani_key = string.Empty;
    protected float _time_accum;
    protected Vector3 _curve_pos = Vector3.zero;

    // 마지막 스턴 지나고 Awake() 함수 호출할때 마지막 위치 유지위함
    protected Vector3 _stumble_curve_pos_to_delete = Vector3.zero;

    protected bool _is_cut_off;
    protected float _cut_off;

    protected Scriptable_Monster_Element scriptable_monster_element;

    protected override void DoInit(string obj_id) {
        Scriptable_Monster scriptable_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
        scriptable_monster_element = scriptable_monster.GetElement(obj_id);

        _is_ani_curve = scriptable_monster_element.is_dead_ani_curve;

        
        if(_is_ani_curve) {
            _animation_curve_ani_key = _monster_base.GetAnimationName(_default_animation_type_enum);
        }
    }
    
    protected override void DoEnter() {

        DailyMission.Inst.AddMissionCount(MISSION_TYPE.MONSTER_KILL, 1);
        AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.MONSTER_KILL, 1);
        _monster_base.ChangeAni(MONSTER_ANIMATION_TYPE.DEAD, false);

        _stumble_curve_pos_to_delete = Vector3.zero;

        _is_cut_off = false; ;
        _cut_off = 0.0f;

        _time_accum = 0.0f;
        _curve_pos = Vector3.zero;

        Vector3 pos = _monster_base.TargetTm.position;

        if(pos.x > _transform.position.x) {
            _transform.forward = Vector3.right;
        } else {
            _transform.forward = Vector3.left;
        }

        _monster_base.SetColor(new Color(10f,10f,10f));


        // The weight is truncated toward zero, so 2.7 yields 2 spirits and 2 coins.
        int spirit_count = (int) scriptable_monster_element.spirit_bonus_weight;

        StaticClass_InGame.SPIRIT_COUNT += spirit_count;

        DevelopeCommon.DelayFunCallScale.Inst.CallBack(2.0f, default(DevelopeCommon.DelayParam), delegate (DevelopeCommon.DelayParam param) {
            _is_cut_off = true;

            // The curve is sampled once more at the current accumulated time when the fade starts.
            _curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key, _time_accum);
            _curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key, _time_accum);

            Transform spawn_point = DevCommon.GetBipRootTransform(_monster_base.TransformRef);

            // Bosses pass 2 as the last SpawnCoin argument, other monsters 1.
            if (_monster_base.Is_Boss)
            {
                CoinCreator.Inst.SpawnCoin(spawn_point.position, spirit_count, false, 2f);
            } else
            {
                CoinCreator.Inst.SpawnCoin(spawn_point.position, spirit_count, false, 1f);
            }

            _monster_base.SetColor(new Color(0, 0, 0));

            if (_game_object.layer == LayerMask.NameToLayer("semiboss"))
            {
                DailyMission.Inst.AddMissionCount(MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL, 1);
                AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.MIDDLE_BOSS_MONSTER_KILL, 1);
            }
        });
    }
    

    protected override void DoProcess() {
        float delta_time = Time.deltaTime;

        _monster_base.TransformRef.position = _cur_pos;

        if(_is_ani_curve) {
            _time_accum += Time.deltaTime;

            _curve_pos.x = AnimationCurveData.Inst.GetX(_animation_curve_ani_key, _time_accum);
            _curve_pos.y = AnimationCurveData.Inst.GetY(_animation_curve_ani_key, _time_accum);
        }

        // Without a curve _curve_pos stays zero and the monster stays at its entry position.
        if(_monster_base.TransformRef.forward == Vector3.right) {
            _monster_base.TransformRef.position = _cur_pos + _curve_pos;
        } else if(_monster_base.TransformRef.forward == Vector3.left) {
            _monster_base.TransformRef.position = _cur_pos - _curve_pos;
        }

        if(_is_cut_off) {
            // The cutoff rises 0.5 per second, going from 0 to 1 in 2 seconds; the status check
            // makes the switch to INACTIVE happen once.
            _cut_off += delta_time * 0.5f;
            _monster_base.SetCutoff(_cut_off);

            if(_cut_off >= 1.0f && _monster_base.GetInstanceStatus() == INSTANCE_STATUS.ACTIVE) {
                _monster_base.SetInstanceStaus(INSTANCE_STATUS.INACTIVE);
            }
        }
    }


    /// <summary>
    /// Leaving the state puts the monster back on y = 0, dropping any vertical curve offset.
    /// </summary>
    protected override void DoExit() {        
        Vector3 pos = _transform.position;
        pos.y = 0.0f;
        _transform.position = pos;

        _monster_base.SetColor(new Color(0, 0, 0));
    }
}
