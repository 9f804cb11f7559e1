/*
 * Keeps one pool of NGUI tween-play objects per name, fills the pools from asset bundles and hands
 * out instances placed on the UI. Load starts asynchronous instantiation through
 * AssetBundleInstance. The callback makes the first loaded object the pool's template, parents it
 * under this manager, and then adds a clone of it. Each Play method takes an instance from the
 * pool, resets it with Wait, positions it (at the UI root, under a given transform, or over a 3D
 * world point) and starts it with a completion callback. A name must be loaded before it is
 * played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DevelopeCommon;

public class NguiTweenManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by the loaded GameObject's name, which the callback reads from obj.name rather than
    /// from the name passed to Load.
    /// </summary>
    private Dictionary<string, NguiTweenPool> _dic_tween_play_pool = new Dictionary<string, NguiTweenPool>();

    void Awake()
    {
        // Whichever instance runs Awake last is the one Inst returns, and Inst is null until some
        // Awake has run.
        Inst = this;

        TransformRef = this.transform;
    }

    // Use this for initialization
    void Start()
    {

    }

    #region TransformRef

    public Transform TransformRef
    {
        get;
        private set;
    }

    #endregion

    #region Inst
    public static NguiTweenManager Inst
    {
        get;
        private set;
    }
    #endregion

    public IEnumerator Load(string asset_bundle_name, string ngui_tween_play_name)
    {
        // Skips loading for a name already pooled, but still waits for one end of frame, so
        // callers can yield on it either way.
        if (false == _dic_tween_play_pool.ContainsKey(ngui_tween_play_name))
        {
            yield return StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(asset_bundle_name, ngui_tween_play_name, OnLoginAssetBundleInstanceCallback));
        }

        yield return new WaitForEndOfFrame();
    }

    private void OnLoginAssetBundleInstanceCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        string name = obj.name;
        NguiTweenPool sp = null;

        // The first object loaded under a name stays as the template that later clones copy;
        // loading again under the same name only adds another clone.
        if (false == _dic_tween_play_pool.ContainsKey(name))
        {
            sp = new NguiTweenPool();

            sp.SetOriginGameObject(obj);

            _dic_tween_play_pool.Add(name, sp);

            obj.transform.parent = TransformRef;
        }
        else
        {
            sp = _dic_tween_play_pool[name];
        }

        Ngui_Tween_Play tp = createNguiTweenPlay(obj);

        sp.AddNguiTweenPlay(tp);
    }

    public Ngui_Tween_Play GetNguiTweenPlay(string tw_name)
    {
        if (false == _dic_tween_play_pool.ContainsKey(tw_name))
        {
            DevDebug.Assert(false, "{0} Ngui_Tween_Play 없음", new object[] { tw_name });
            return null;
        }

        NguiTweenPool sp = _dic_tween_play_pool[tw_name];

       Ngui_Tween_Play tp = sp.GetNguiTweenPlay();

       // When the pool hands back no instance, a new clone of the template is made and registered,
       // so the pool grows on demand.
       if (tp == null)
       {
           tp = createNguiTweenPlay(sp.GetOriginGameObject());
           sp.AddNguiTweenPlay(tp);
       }

       return tp;
    }

    private Ngui_Tween_Play createNguiTweenPlay(GameObject go)
    {
        // Each clone lands under the layer-3 UI root with an identity local transform and is put
        // into its waiting state by Wait before being returned.
        GameObject obj = Object.Instantiate(go) as GameObject;
        Ngui_Tween_Play tp = new System.WeakReference(obj.GetComponent<Ngui_Tween_Play>()).Target as Ngui_Tween_Play;
        tp.TransformRef.parent = MainGame.Inst._ui_root_layer_3.transform;
        tp.TransformRef.localPosition = Vector3.zero;
        tp.TransformRef.localScale = Vector3.one;
        tp.TransformRef.localRotation = Quaternion.identity;
        tp.Wait();

        return tp;
    }

    public void WaitAll()
    {
        foreach (KeyValuePair<string, NguiTweenPool> kv in _dic_tween_play_pool)
        {
            NguiTweenPool sp = kv.Value;
            sp.Wait();
        }
    }

    #region play

    public void Play(string ngui_tween_name, System.Action call_back)
    {
        // The indexer throws KeyNotFoundException for a name never loaded, so the Play methods
        // fail here before GetNguiTweenPlay's assert and null return are reached.
        NguiTweenPool tp = _dic_tween_play_pool[ngui_tween_name];

        Ngui_Tween_Play ntp = GetNguiTweenPlay(ngui_tween_name);
        ntp.Wait();
        // Only this overload forces the NGUI3 layer; the other Play methods keep whatever layer
        // the instance already has.
        ntp.gameObject.layer = LayerMask.NameToLayer("NGUI3");
        ntp.TransformRef.localPosition = Vector3.zero;
        ntp.Play(call_back);
    }

    public void Play(string ngui_tween_name, string text, System.Action call_back)
    {
        NguiTweenPool tp = _dic_tween_play_pool[ngui_tween_name];

        Ngui_Tween_Play ntp = GetNguiTweenPlay(ngui_tween_name);
        ntp.Wait();
        ntp.SetText(text);
        ntp.TransformRef.localPosition = Vector3.zero;
        ntp.Play(call_back);
    }

    // 캐릭터에 효과
    public void PlayOn2DObject(string ngui_tween_name, Transform obj_tm, System.Action call_back)
    {
        NguiTweenPool tp = _dic_tween_play_pool[ngui_tween_name];

        Ngui_Tween_Play ntp = GetNguiTweenPlay(ngui_tween_name);
        ntp.Wait();
        // The instance is reparented under the target so it follows it, and none of these Play
        // methods moves a reused instance back out.
        ntp.TransformRef.parent = obj_tm;
        ntp.TransformRef.localPosition = Vector3.zero;
        ntp.Play(call_back);
    }

    // 3D Object 대상에 효과
    public void PlayOn3DObject(string ngui_tween_name, Vector3 pos, System.Action call_back)
    {
        // For critical, the first child named critical(Clone) under UI Root_Layer3 is hidden
        // before another critical instance plays.
        if (ngui_tween_name == "critical")
        {
            Transform tranCritical = GameObject.Find("UI Root_Layer3").transform;
            Transform critical = tranCritical.Find("critical(Clone)");
            if (critical != null)
            {
                critical.gameObject.SetActive(false);
            }
        }

        NguiTweenPool tp = _dic_tween_play_pool[ngui_tween_name];

        Ngui_Tween_Play ntp = GetNguiTweenPlay(ngui_tween_name);
        ntp.Wait();

        // The world point goes to screen space through the main camera, then to a world point of
        // the NGUI camera at depth 0, so the effect appears over the 3D object on screen.
        Vector3 screen_pos = Camera.main.WorldToScreenPoint(pos);
        ntp.TransformRef.position = MainGame.Inst.NguiCameera.ScreenToWorldPoint(new Vector3(screen_pos.x, screen_pos.y, 0.0f));
        ntp.Play(call_back);
    }
    #endregion
}
