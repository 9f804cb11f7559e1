/*
 * In boss raid mode, keeps one list of the boss and the normal monsters spawned around the hero,
 * and every frame publishes the nearest living one to MonsterSpawnManager. SetStage spawns the
 * boss and starts a timer chain that spawns a wave each interval until the game-end event cancels
 * it. MonsterDead and Reset_Exit shrink or empty that same list.
 */
using System.Collections.Generic;
using DevelopeCommon;

using UnityEngine;

public class BossSpawnManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
    /// it is destroyed.
    /// </summary>
    public static BossSpawnManager Inst {get; private set;}
    private void Awake()
    {
        Inst = this;
    }

    private Scriptable_Stage_Boss_Element _boss_element;

    /// <summary>
    /// Passed by reference to MonsterSpawnManager in SetStage, so additions and removals here are
    /// seen through that reference.
    /// </summary>
    private List<MonsterBase> _list_cur_spawned_monster = new List<MonsterBase>();

	private void OnDestroy()
	{
        Inst = null;

        Broadcaster.DisableListener(GAME_EVENT.GAME_END, OnGameEnd);
	}

	void Start () 
    {
        Broadcaster.EnableListener(GAME_EVENT.GAME_END, OnGameEnd);
    }

    // Update is called once per frame
    void Update () 
    {
        if (MainGame.Inst.Game_Mode != GAME_MODE.BOSS_RAID)
            return;

        Hero hero = MainGame.Inst.HeroMain;

        if (hero == null)
            return;

        Vector3 hero_pos = hero.GetPos();
        // Squared distances keep the same order as real distances, so no square root is needed.
        float nearest_sqr_mag = float.MaxValue;
        Vector3 nearest_monster_pos = Vector3.zero;
        MonsterBase nearest_monster = null;

        // Cleared every frame so an old target does not survive when nothing qualifies or an early
        // return follows.
        MonsterSpawnManager.Inst.NearestMonster = null;
        MonsterSpawnManager.Inst.NearestMonsterPos = Vector3.zero;

        for (int i=0; i< _list_cur_spawned_monster.Count; i++)
        {
            MonsterBase monster_base = _list_cur_spawned_monster[i];
            
            // Dead monsters stay listed until MonsterDead removes them, so they are skipped here.
            if (monster_base.GetFloatStat(STAT_TYPE.HP) <= 0.0f)
                continue;

            float distance_sqr = (hero.GetPos() - monster_base.GetPos()).sqrMagnitude;
            
            if(distance_sqr < nearest_sqr_mag)
            {
                nearest_sqr_mag = distance_sqr;
                nearest_monster = monster_base;
                nearest_monster_pos = monster_base.GetPos();
            }
        }

        if (MainGame.Inst.Boss_Monster_Ref == null)
            return;

        // find nearest monster 
        if(nearest_monster != null)
        {
            // Uses strict less-than, so on a tie the loop's pick is kept.
            float distance_sqr = (hero.GetPos() - MainGame.Inst.Boss_Monster_Ref.GetPos()).sqrMagnitude;

            if(distance_sqr < nearest_sqr_mag)       // 보스가 제일 가까우면 보스가 nearest_monster
            {
                MonsterSpawnManager.Inst.NearestMonster = MainGame.Inst.Boss_Monster_Ref;
                MonsterSpawnManager.Inst.NearestMonsterPos = MainGame.Inst.Boss_Monster_Ref.GetPos();
            }
            else
            {
                MonsterSpawnManager.Inst.NearestMonster = nearest_monster;
                MonsterSpawnManager.Inst.NearestMonsterPos = nearest_monster_pos;
            }
        }
	}
    public void SetStage(string boss_stage)
    {
        MonsterSpawnManager.Inst.CurSpawnedList = _list_cur_spawned_monster;

        Scriptable_Stage_Boss scriptable_boss = MainGame.Inst.GetScriptableObject("stage_boss") as Scriptable_Stage_Boss;
        _boss_element = scriptable_boss.GetElement(boss_stage);

        MonsterBase boss_monster = MonsterManager.Inst.GetMonster(MONSTER_SCRIPT_TYPE.MONSTER_BOSS, _boss_element.boss_res);
        boss_monster.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
        // The boss goes to a fixed world x of 10, while normal monsters are offset from the hero.
        boss_monster.SetPos(new Vector3(10.0f, 0.0f, 0.0f));
        _list_cur_spawned_monster.Add(boss_monster);

        if (_boss_element.is_init_sapwn)
            spawn_NormalMonster();

        DelayFunCallScale.Inst.CallBack(_boss_element.mob_spawn_time_interval, default(DelayParam), Delayed_Monster_Spawn);
    }

    private void Delayed_Monster_Spawn(DelayParam param)
    {
        spawn_NormalMonster();
        // Each call schedules the next one, making an endless chain that only the Cancel in
        // OnGameEnd stops.
        DelayFunCallScale.Inst.CallBack(_boss_element.mob_spawn_time_interval, default(DelayParam), Delayed_Monster_Spawn);
    }

    private void spawn_NormalMonster()
    {
        Scriptable_Spawn_Pos scriptable_pos_ref = MainGame.Inst.GetScriptableObject("spawn_pos") as Scriptable_Spawn_Pos;
     	Scriptable_Spawn_Pos_Element pos_element = scriptable_pos_ref.GetElement(_boss_element.spawn_pos);

        Scriptable_Spawn_Monsters scriptable_monster = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;
        Scriptable_Spawn_Monsters_Element monster_element = scriptable_monster.GetElement(_boss_element.spawn_monster);

        MonsterBase spawned_monster = null;

        // Position i pairs with monster i, so the position entry needs at least as many items as
        // the monster entry.
        for (int i=0; i< monster_element._arr_infos.Length; i++)
        {
            string monster_id = monster_element._arr_infos[i].obj_id;

            spawned_monster = MonsterManager.Inst.GetMonster(MONSTER_SCRIPT_TYPE.MONSTER_NORMAL, monster_id);
            float x= pos_element._arr_infos[i].x;
            spawned_monster.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
            // The offset is along x only, relative to where the hero stands at spawn time.
            spawned_monster.SetPos(new Vector3(x, 0.0f, 0.0f) + MainGame.Inst.HeroMain.TransformRef.position);
            _list_cur_spawned_monster.Add(spawned_monster);
        }
    }

    private void OnGameEnd()
    {
        DelayFunCallScale.Inst.Cancel(Delayed_Monster_Spawn);
    }

    public void MonsterDead(MonsterBase dead_monster)
    {
        _list_cur_spawned_monster.Remove(dead_monster);
    }
    public void Reset_Exit()
    {
        _list_cur_spawned_monster.Clear();
    }
}
