/*
 * Keeps one pool of gimmick objects per registered prototype name and, outside PVP play, places
 * one gimmick box at the hero's position once a timed delay has passed. SetStageGimmickBox arms
 * the timer for a game mode, and Update checks it each frame. GetGimmick hands out an instance
 * from a pool, or clones that pool's prototype when the pool returns none.
 * RegisterGimmickGameobject must have run for a name before GetGimmick can serve it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickManager : MonoBehaviour
{
    Transform _transform;
    float startTime = 0;
    float createTime = 0;
    /// <summary>
    /// Armed by SetStageGimmickBox and cleared after a box is spawned. startTime plus createTime is
    /// the earliest spawn moment.
    /// </summary>
    bool IsGimmickBoxCreate = false;

    /// <summary>
    /// Keyed by the registered prototype's GameObject name, which is also the resource id passed to
    /// GetGimmick.
    /// </summary>
    public Dictionary<string, GimmickPool> _dic_gimmick_pool = new Dictionary<string, GimmickPool>();
    public static GimmickManager Inst
    {
        get; private set;
    }

    void Awake()
    {
        Inst = this;
        _transform = new System.WeakReference(this.GetComponent<Transform>()).Target as Transform;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        StateGame state_game = MainGame.Inst.GetState(CONSTANT.STATE_GAME) as StateGame;

        // The timer only advances toward a spawn while the game state is current, a hero exists
        // and the mode is not PVP. Otherwise the frame is skipped, but the deadline keeps its
        // absolute time.
        if (state_game == null) return;
        if (MainGame.Inst.HeroMain == null) return;
        if (MainGame.Inst.IsSameState(state_game) == false) return;
        if (MainGame.Inst.Game_Mode == GAME_MODE.PVP) return;

        // Example: armed at 10s with createTime 17, the box appears on the first frame after 27s.
        if(IsGimmickBoxCreate && startTime+createTime<Time.time)
        {
            Debug.Log("gimmick create");
            Scriptable_Gimmick scriptable_gimmick = MainGame.Inst.GetScriptableObject("gimmick") as Scriptable_Gimmick;
            Scriptable_Gimmick_Element scriptable_gimmick_element = scriptable_gimmick.GetElement("gm_box");

            // Takes the gimmick type from the "gm_box" data and the instance from the
            // "gimmick_box" pool, so that name must already be registered.
            GimmickBox gimmick_box = Inst.GetGimmick(scriptable_gimmick_element.type, "gimmick_box") as GimmickBox;
            gimmick_box.Scriptable_Gimmick_Element_Ref = scriptable_gimmick_element;

            Vector3 hero_pos = MainGame.Inst.HeroMain.GetPos();
            gimmick_box.SetPos(hero_pos);

            gimmick_box.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);

            // Clearing the flag limits each arming to a single box.
            IsGimmickBoxCreate = false;
        }
    }

    public void SetStageGimmickBox(GAME_MODE gamemode)
    {
        if(gamemode.Equals(GAME_MODE.STAGE))
        {
            // The int overload of Random.Range excludes the upper bound, so the values run from 0
            // to 99. rand<50 therefore arms the box in half of stage starts.
            int rand = UnityEngine.Random.Range(0, 100);

            if(rand<50)
            {
                IsGimmickBoxCreate = true;
                startTime = Time.time;
                // The int overload gives 15 to 18 whole seconds of delay.
                createTime = UnityEngine.Random.Range(15, 19);

                Debug.Log("gimmick create setting");
            }
        }
        else if (gamemode.Equals(GAME_MODE.INFINITE))
        {
            IsGimmickBoxCreate = true;
            startTime = Time.time;
            // Infinite mode always arms, with a fixed two-second delay.
            createTime = 2f;

            Debug.Log("gimmick create setting");
        }
    }

    public bool IsGimmickLoaded(string monster_name)
    {
        if (_dic_gimmick_pool.ContainsKey(monster_name) == true)
            return true;

        return false;
    }

    //let game object register to gimmick pool
    public void RegisterGimmickGameobject(GameObject gimmick_object)
    {
        if (_dic_gimmick_pool.ContainsKey(gimmick_object.name))
        {
            DevelopeCommon.DevDebug.Assert(false, "{0} 는 이미 GimmickManager 에 등록되었습니다.", gimmick_object.name);
        }

        GimmickPool gimmick_pool = new GimmickPool();
        gimmick_pool.SetOriginGameObject(gimmick_object);
        // Dictionary.Add throws on a duplicate key, so each name can be registered only once.
        _dic_gimmick_pool.Add(gimmick_object.name, gimmick_pool);

        // Prototypes are parented under this manager, as are the clones made in createGimmick.
        gimmick_object.transform.parent = _transform;
    }

    public GimmickBase GetGimmick(string gimmick_type, string gimmick_resources_id)
    {
        if (_dic_gimmick_pool.ContainsKey(gimmick_resources_id) == false)
        {
            DevelopeCommon.DevDebug.Assert(false, "GetMonster() 에서 {0} 이 없습니다.", gimmick_resources_id);
            return null;
        }

        GimmickPool gimmick_pool = _dic_gimmick_pool[gimmick_resources_id];
        GimmickBase p = gimmick_pool.GetGimmick();
        if (p == null)
        {
            // When the pool returns nothing, a fresh clone is made and added to the pool for later
            // reuse.
            p = createGimmick(gimmick_pool.GetOriginGameObject(), gimmick_type, gimmick_resources_id);
            gimmick_pool.AddGimmick(p);
        }
        return p;
    }

    private GimmickBase createGimmick(GameObject go, string gimmick_type, string gimmick_resources_id)
    {
        GameObject instatiate = GameObject.Instantiate(go) as GameObject;
        
        // Only "box" and "giant_ball" get a component attached. Any other type returns null.
        if (gimmick_type.Equals("box"))
        {
            instatiate.transform.parent = _transform;
            instatiate.SetActive(true);
            GimmickBox ret = new System.WeakReference(instatiate.AddComponent<GimmickBox>()).Target as GimmickBox;
            ret.Init(gimmick_resources_id);
            return ret;
        }
        else if (gimmick_type.Equals("giant_ball"))
        {
            instatiate.transform.parent = _transform;
            instatiate.SetActive(true);
            GimmickGiantBall ret = new System.WeakReference(instatiate.AddComponent<GimmickGiantBall>()).Target as GimmickGiantBall;
            ret.Init(gimmick_resources_id);
            return ret;
        }
        return null;
    }

    public void RecycleAll()
    {
        // Each pool does its own recycling. Nothing is removed from the dictionary here.
        foreach (KeyValuePair<string, GimmickPool> Pair in _dic_gimmick_pool)
        {
            Pair.Value.RecycleAll();
        }
    }
}
