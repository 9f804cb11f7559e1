/*
 * Runs the infinite-mode wave cycle. For a stage it collects the distinct monster object ids from
 * up to five monster slots and loads each asset bundle. It then instantiates the monsters, hides
 * them and registers them, and builds one queued wave template per filled spawn-position slot.
 * Each dequeued template becomes timed entries in _stack_spawn, which Update drains one per frame,
 * placing monsters around the hero. When the last live monster dies with nothing pending, the next
 * template starts. Once templates run out, the saved round index advances and SetStage reloads,
 * until index 125 calls Infinity_FinalRound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

public class InfiniteSpawnManager : MonoBehaviour
{
    /// <summary>
    /// Counts finished bundle loads; instantiation starts only when this equals the count of
    /// _list_monster_loading_names.
    /// </summary>
    private int _monster_loading_count;
    /// <summary>
    /// Counts finished instantiations, including objects whose name lacks "mon_"; reaching the name
    /// count builds the templates and starts the first wave.
    /// </summary>
    private int _monster_instance_count;
    private Scriptable_Stage_Infinite _cur_scriptable_infinte;
    private Scriptable_Infinite_Element _cur_infinite_element;
    private Scriptable_Spawn_Pos _scriptable_spawn_pos;
    private Scriptable_Spawn_Monsters _scriptable_spawn_monsters;
    /// <summary>
    /// Holds distinct object ids only, because AddMonster checks Contains before adding; its Count
    /// is the target both counters must reach.
    /// </summary>
    private List<string> _list_monster_loading_names = new List<string>();
    /// <summary>
    /// Live monsters placed by SpawnUpdate this stage; MonsterDead removes entries, and Update
    /// scans them for the nearest target.
    /// </summary>
    private List<MonsterBase> _list_cur_spawned_monster = new List<MonsterBase>();
    /// <summary>
    /// One template per filled spawn_pos slot, enqueued in slot order 1 to 5; each dequeue starts
    /// one wave.
    /// </summary>
    private Queue<InfiniteSpawnInfoTemplate> _queue_infinite_spawn_info_template = new Queue<InfiniteSpawnInfoTemplate>();
    /// <summary>
    /// Pending spawns; entries leave this list in whatever order their delays expire, not
    /// last-in-first-out.
    /// </summary>
    private List<Spawn_Info> _stack_spawn = new List<Spawn_Info>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after destruction.
    /// </summary>
    public static InfiniteSpawnManager Inst { get; private set; }

    /// <summary>
    /// Only assigned in spawn_NormalMonster, to the same list object as _list_cur_spawned_monster,
    /// so it stays null until a wave starts and then reflects later adds and removes.
    /// </summary>
    public List<MonsterBase> CurSpawnedList { get; set; }

    private void Awake()
    {
        Inst = this;
    }

    private void OnDestroy()
    {
        Inst = null;
        Broadcaster.DisableListener(GAME_EVENT.GAME_END, new Call(OnGameEnd));
    }

    private void Start()
    {
        Broadcaster.EnableListener(GAME_EVENT.GAME_END, new Call(OnGameEnd));
    }

    private void Update()
    {
        if (MainGame.Inst.Game_Mode != GAME_MODE.INFINITE)
        {
            return;
        }

        Hero hero = MainGame.Inst.HeroMain;
        if (hero == null)
        {
            return;
        }

        // Spawning runs before the nearest search, so a monster placed this frame can already be
        // chosen.
        SpawnUpdate();

        float nearest_sqr_dist = float.MaxValue;
        Vector3 nearest_pos = Vector3.zero;
        MonsterBase nearest_monster = null;
        // Cleared every frame so a dead or removed monster is never kept as the target.
        MonsterSpawnManager.Inst.NearestMonster = null;
        MonsterSpawnManager.Inst.NearestMonsterPos = Vector3.zero;

        for (int i = 0; i < _list_cur_spawned_monster.Count; i++)
        {
            MonsterBase monster = _list_cur_spawned_monster[i];
            // Dead monsters still in the list are skipped rather than removed here.
            if (monster.GetFloatStat(STAT_TYPE.HP) <= 0f)
            {
                continue;
            }

            // Squared distances keep the same ordering as real distances without a square root.
            float sqr_dist = (hero.GetPos() - monster.GetPos()).sqrMagnitude;
            if (sqr_dist < nearest_sqr_dist)
            {
                nearest_sqr_dist = sqr_dist;
                nearest_monster = monster;
                nearest_pos = monster.GetPos();
            }
        }

        // The boss competes only when a living normal monster was found; for example, a normal
        // monster at squared distance 25 and the boss at 9 makes the boss the target.
        if (nearest_monster != null && MainGame.Inst.Boss_Monster_Ref != null)
        {
            float boss_sqr_dist = (hero.GetPos() - MainGame.Inst.Boss_Monster_Ref.GetPos()).sqrMagnitude;
            if (boss_sqr_dist < nearest_sqr_dist)
            {
                MonsterSpawnManager.Inst.NearestMonster = MainGame.Inst.Boss_Monster_Ref;
                MonsterSpawnManager.Inst.NearestMonsterPos = MainGame.Inst.Boss_Monster_Ref.GetPos();
            }
            else
            {
                MonsterSpawnManager.Inst.NearestMonster = nearest_monster;
                MonsterSpawnManager.Inst.NearestMonsterPos = nearest_pos;
            }
        }
        else
        {
            // With no living normal monster this writes null and Vector3.zero, even if a boss
            // exists.
            MonsterSpawnManager.Inst.NearestMonster = nearest_monster;
            MonsterSpawnManager.Inst.NearestMonsterPos = nearest_pos;
        }
    }

    /// <summary>
    /// Fills _list_monster_loading_names from the five monster slots, skipping empty ones; it looks
    /// up its own copy of the spawn_monsters table instead of the cached field.
    /// </summary>
    private void GetMonsterNameToLoad(Scriptable_Infinite_Element infinite_element)
    {
        Scriptable_Spawn_Monsters spawn_monsters = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;
        if (!string.IsNullOrEmpty(infinite_element.spawn_monsters_1))
        {
            AddMonster(infinite_element.spawn_monsters_1, spawn_monsters);
        }
        if (!string.IsNullOrEmpty(infinite_element.spawn_monsters_2))
        {
            AddMonster(infinite_element.spawn_monsters_2, spawn_monsters);
        }
        if (!string.IsNullOrEmpty(infinite_element.spawn_monsters_3))
        {
            AddMonster(infinite_element.spawn_monsters_3, spawn_monsters);
        }
        if (!string.IsNullOrEmpty(infinite_element.spawn_monsters_4))
        {
            AddMonster(infinite_element.spawn_monsters_4, spawn_monsters);
        }
        if (!string.IsNullOrEmpty(infinite_element.spawn_monsters_5))
        {
            AddMonster(infinite_element.spawn_monsters_5, spawn_monsters);
        }
    }

    private void AddMonster(string spawn_monster_id, Scriptable_Spawn_Monsters spawn_monster)
    {
        Scriptable_Spawn_Monsters_Element element = spawn_monster.GetElement(spawn_monster_id);
        // Every info in the group adds its obj_id once, so two groups sharing an id still cause a
        // single load.
        for (int i = 0; i < element._arr_infos.Length; i++)
        {
            string obj_id = element._arr_infos[i].obj_id;
            if (!_list_monster_loading_names.Contains(obj_id))
            {
                _list_monster_loading_names.Add(obj_id);
            }
        }
    }

    /// <summary>
    /// first=true overwrites the saved index with INFINITY_START_ROUND; otherwise the saved index
    /// is reused. Example: index 9 gives the title "INFINITE STAGE 10", and round 10 is a multiple
    /// of 5, so the gimmick box is set.
    /// </summary>
    public void SetStage(string infinite_stage_id, bool first)
    {
        int round_index = 0;
        if (first)
        {
            round_index = SavedData.Inst._user_stat.infinite_index = StaticClass_InGame.INFINITY_START_ROUND;
        }
        else
        {
            round_index = SavedData.Inst._user_stat.infinite_index;
        }

        string stage_name = string.Format("INFINITE STAGE {0}", round_index + 1);

        int round_number = round_index + 1;
        if (round_number % 5 == 0)
        {
            GimmickManager.Inst.SetStageGimmickBox(GAME_MODE.INFINITE);
        }

        // The title tween plays 1.5 seconds after the call, with an empty completion callback.
        DelayCallbackManager.DelayCallback(1.5f, () =>
        {
            NguiTweenManager.Inst.Play("normal_stage_title", stage_name, () => { });
        });

        // The two tables are fetched once and reused by later stages.
        if (_scriptable_spawn_pos == null)
        {
            _scriptable_spawn_pos = MainGame.Inst.GetScriptableObject("spawn_pos") as Scriptable_Spawn_Pos;
        }
        if (_scriptable_spawn_monsters == null)
        {
            _scriptable_spawn_monsters = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;
        }

        // Clears per-stage progress before new loads start, so the counters compare only against
        // this stage's names.
        _queue_infinite_spawn_info_template.Clear();
        _list_monster_loading_names.Clear();
        _list_cur_spawned_monster.Clear();
        _monster_loading_count = 0;
        _monster_instance_count = 0;

        _cur_scriptable_infinte = MainGame.Inst.GetScriptableObject("stage_infinite") as Scriptable_Stage_Infinite;
        _cur_infinite_element = _cur_scriptable_infinte.GetElement(infinite_stage_id);
        GetMonsterNameToLoad(_cur_infinite_element);

        // Starts one async load per distinct name. With an empty list no load starts, so the
        // callbacks that build and start waves never run.
        for (int i = 0; i < _list_monster_loading_names.Count; i++)
        {
            StartCoroutine(AssetBundleInstance.Inst.LoadAssetbundleAsync("ab_inst_monster", _list_monster_loading_names[i], new Action<string, string>(OnInGameAssetBundleLoadCallback)));
        }
    }

    /// <summary>
    /// Each completed load is counted; only the last one starts instantiation of every name, so no
    /// monster is instantiated while any bundle is still loading.
    /// </summary>
    private void OnInGameAssetBundleLoadCallback(string asset_bundle_name, string asset_name)
    {
        _monster_loading_count++;
        if (_monster_loading_count == _list_monster_loading_names.Count)
        {
            for (int i = 0; i < _list_monster_loading_names.Count; i++)
            {
                string monster_name = _list_monster_loading_names[i];
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_monster", monster_name, new Action<GameObject, string, string>(OnAssetBundleInstance_InGame_Callback)));
            }
        }
    }

    private void OnAssetBundleInstance_InGame_Callback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        _monster_instance_count++;
        // Only objects named with "mon_" are parked at INVALID_POS, deactivated and registered
        // with MonsterManager.
        if (obj.name.Contains("mon_"))
        {
            obj.transform.position = CONSTANT.INVALID_POS;
            obj.SetActive(false);
            MonsterManager.Inst.RegisterMonsterGameobject(obj);
        }

        // After the last instance arrives, templates are queued for the slots that have a
        // spawn_pos, then the first wave is started.
        if (_monster_instance_count == _list_monster_loading_names.Count)
        {
            if (!string.IsNullOrEmpty(_cur_infinite_element.spawn_pos_1))
            {
                AddMonsterTemplate(1);
            }
            if (!string.IsNullOrEmpty(_cur_infinite_element.spawn_pos_2))
            {
                AddMonsterTemplate(2);
            }
            if (!string.IsNullOrEmpty(_cur_infinite_element.spawn_pos_3))
            {
                AddMonsterTemplate(3);
            }
            if (!string.IsNullOrEmpty(_cur_infinite_element.spawn_pos_4))
            {
                AddMonsterTemplate(4);
            }
            if (!string.IsNullOrEmpty(_cur_infinite_element.spawn_pos_5))
            {
                AddMonsterTemplate(5);
            }
            spawn_NormalMonster();
        }
    }

    /// <summary>
    /// Pairs the position group and monster group of the same slot. The i-th position info goes
    /// with the i-th monster info, so the position group needs at least as many infos as the
    /// monster group. Every entry uses the hero as pivot and start_pos_1 whatever the slot.
    /// </summary>
    private void AddMonsterTemplate(int template_count)
    {
        InfiniteSpawnInfoTemplate template = new InfiniteSpawnInfoTemplate(template_count);
        Scriptable_Spawn_Pos_Element pos_element = null;
        Scriptable_Spawn_Monsters_Element monsters_element = null;

        if (template_count == 1)
        {
            pos_element = _scriptable_spawn_pos.GetElement(_cur_infinite_element.spawn_pos_1);
            monsters_element = _scriptable_spawn_monsters.GetElement(_cur_infinite_element.spawn_monsters_1);
        }
        if (template_count == 2)
        {
            pos_element = _scriptable_spawn_pos.GetElement(_cur_infinite_element.spawn_pos_2);
            monsters_element = _scriptable_spawn_monsters.GetElement(_cur_infinite_element.spawn_monsters_2);
        }
        if (template_count == 3)
        {
            pos_element = _scriptable_spawn_pos.GetElement(_cur_infinite_element.spawn_pos_3);
            monsters_element = _scriptable_spawn_monsters.GetElement(_cur_infinite_element.spawn_monsters_3);
        }
        if (template_count == 4)
        {
            pos_element = _scriptable_spawn_pos.GetElement(_cur_infinite_element.spawn_pos_4);
            monsters_element = _scriptable_spawn_monsters.GetElement(_cur_infinite_element.spawn_monsters_4);
        }
        if (template_count == 5)
        {
            pos_element = _scriptable_spawn_pos.GetElement(_cur_infinite_element.spawn_pos_5);
            monsters_element = _scriptable_spawn_monsters.GetElement(_cur_infinite_element.spawn_monsters_5);
        }

        for (int i = 0; i < monsters_element._arr_infos.Length; i++)
        {
            Scriptable_Spawn_Pos_Info pos_info = pos_element._arr_infos[i];
            Scriptable_Spawn_Monster_Info monster_info = monsters_element._arr_infos[i];
            InfiniteSpawnInfo spawn_info = default(InfiniteSpawnInfo);
            spawn_info.is_hero_pivot = true;
            spawn_info.Is_Spawned = false;
            spawn_info.SetDataPos(pos_info, _cur_infinite_element.start_pos_1);
            spawn_info.SetDataMonster(monster_info);
            template.AddInfiniteSpawnInfo(spawn_info);
        }
        _queue_infinite_spawn_info_template.Enqueue(template);
    }

    private void spawn_NormalMonster()
    {
        // An empty queue means every wave of this stage has been started and cleared, so the round
        // ends here.
        if (_queue_infinite_spawn_info_template.Count == 0)
        {
            // Below 125 the round advances and is saved; at 125 the run ends. Example: index 124
            // becomes 125, and when stage_125's waves are done the final round is called.
            if (SavedData.Inst._user_stat.infinite_index < 125)
            {
                SavedData.Inst._user_stat.infinite_index++;
                SavedData.Inst.AddVersionUp();
                SavedData.Inst.SaveAll();
                MainGame.Inst.HeroMain.SetAutoTargetTm(null);

                int infinite_index = SavedData.Inst._user_stat.infinite_index;
                // On reaching rounds 20, 40, 60, 80 or 100, auto control is switched off and the
                // menu's auto stops.
                if (infinite_index == 20 || infinite_index == 40 || infinite_index == 60 || infinite_index == 80 || infinite_index == 100)
                {
                    HelperClass.SetAutoController(false);
                    MainGame.Inst._state_game.GetMenuGame().SetAutoStop();
                }

                MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefresh();
                MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefreshUI();

                // Hides the sprite and its "back" sprite for each child named gauge_inst_hp under
                // the head UI root.
                Transform head_ui = MainGame.Inst._ui_root_layer_1.transform.Find("ui_game_head_ui_ab");
                for (int i = 0; i < head_ui.childCount; i++)
                {
                    if (head_ui.GetChild(i).name == "gauge_inst_hp")
                    {
                        head_ui.GetChild(i).GetComponent<UISprite>().enabled = false;
                        head_ui.GetChild(i).Find("back").GetComponent<UISprite>().enabled = false;
                        Debug.Log("gauge_inst_hp hide");
                    }
                }

                // The new stage id comes from the incremented index, e.g. index 10 gives
                // "stage_10".
                string stage_id = string.Format("stage_{0}", SavedData.Inst._user_stat.infinite_index);
                SetStage(stage_id, false);
            }
            else
            {
                MainGame.Inst._state_game.Infinity_FinalRound();
            }
            return;
        }

        // Each info becomes a Spawn_Info stamped with the current time, so every delay counts from
        // the wave's start.
        InfiniteSpawnInfoTemplate template = _queue_infinite_spawn_info_template.Dequeue();
        for (int i = 0; i < template._list_infinite_spawn_info.Count; i++)
        {
            InfiniteSpawnInfo spawn_info = template._list_infinite_spawn_info[i];
            Spawn_Info info = new Spawn_Info();
            info._monster_id = spawn_info._obj_id;
            info._pos_x = spawn_info._start_x_pos;
            info._delay = spawn_info._delay;
            info._spawn_start_time = Time.time;
            _stack_spawn.Add(info);
        }
        CurSpawnedList = _list_cur_spawned_monster;
    }

    private void SpawnUpdate()
    {
        if (_stack_spawn.Count > 0)
        {
            Spawn_Info ready_info = null;
            // Takes the first entry whose delay has passed, so at most one monster appears per
            // frame. Three entries with delay 0 appear on three consecutive frames.
            for (int i = 0; i < _stack_spawn.Count; i++)
            {
                if (_stack_spawn[i]._spawn_start_time + _stack_spawn[i]._delay < Time.time)
                {
                    ready_info = _stack_spawn[i];
                    break;
                }
            }

            if (ready_info != null)
            {
                Scriptable_Monster s_monster = MainGame.Inst.GetScriptableObject("monster") as Scriptable_Monster;
                MONSTER_SCRIPT_TYPE script_type = MONSTER_SCRIPT_TYPE.NONE;
                Scriptable_Monster_Element monster_element = s_monster.GetElement(ready_info._monster_id);
                // The boss flag in the monster table picks the script type used to fetch the
                // pooled monster.
                if (monster_element.is_boss)
                {
                    script_type = MONSTER_SCRIPT_TYPE.MONSTER_BOSS;
                }
                else
                {
                    script_type = MONSTER_SCRIPT_TYPE.MONSTER_NORMAL;
                }

                MonsterBase monster = MonsterManager.Inst.GetMonster(script_type, ready_info._monster_id);
                monster.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
                // The x offset is added to the hero's position at spawn time, not at wave start,
                // with no y or z offset.
                monster.SetPos(new Vector3(ready_info._pos_x, 0f, 0f) + MainGame.Inst.HeroMain.TransformRef.position);
                _list_cur_spawned_monster.Add(monster);
                // The entry is removed only after the monster joins the live list, so the live
                // list and pending list are never both empty while a spawn is in progress.
                _stack_spawn.Remove(ready_info);
            }
        }
    }

    private void OnGameEnd()
    {
    }

    /// <summary>
    /// Called from outside when a monster dies; the next wave starts only when no live monster and
    /// no pending spawn remain.
    /// </summary>
    public void MonsterDead(MonsterBase dead_monster)
    {
        _list_cur_spawned_monster.Remove(dead_monster);
        if (_list_cur_spawned_monster.Count == 0 && _stack_spawn.Count == 0)
        {
            spawn_NormalMonster();
        }
    }

    /// <summary>
    /// Clears all stage state, including pending spawns, which SetStage leaves untouched.
    /// </summary>
    public void Reset()
    {
        _queue_infinite_spawn_info_template.Clear();
        _stack_spawn.Clear();
        _list_monster_loading_names.Clear();
        _list_cur_spawned_monster.Clear();
        _monster_loading_count = 0;
        _monster_instance_count = 0;
    }

    /// <summary>
    /// Clears only the live list; queued templates, pending spawns and counters stay.
    /// </summary>
    public void Reset_Exit()
    {
        _list_cur_spawned_monster.Clear();
    }

    /// <summary>
    /// A pending spawn that becomes ready once _spawn_start_time + _delay is below Time.time;
    /// _pos_x is an x offset from the hero.
    /// </summary>
    public class Spawn_Info
    {
        public string _monster_id;
        public float _pos_x;
        public float _spawn_start_time;
        public float _delay;
    }
}
