using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FxEffectManager : MonoBehaviour
{
    private Dictionary<string, List<FxMakerController>> _dic_fx_pool = new Dictionary<string, List<FxMakerController>>();

    void Awake()
    {
        Inst = this;

        TransformRef = this.transform;
    }

    #region Inst
    public static FxEffectManager Inst
    {
        get;
        private set;
    }
    #endregion

    #region TransformRef
    public Transform TransformRef
    {
        get;
        private set;
    }
    #endregion

    public IEnumerator Load(string asset_bundle_name, string fx_name, System.Action callback = null)
    {
        if (false == _dic_fx_pool.ContainsKey(fx_name))
        {
            yield return AssetBundleInstance.Inst.InstantiateGameObjectAsync(asset_bundle_name, fx_name, OnFxAssetBundleInstanceCallback);
        }

        if (callback != null && _dic_fx_pool.ContainsKey(fx_name))
        {
            callback();
        }
    }

    private void OnFxAssetBundleInstanceCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        List<FxMakerController> list_fx = null;

        if (false == _dic_fx_pool.TryGetValue(asset_name, out list_fx))
        {
            list_fx = new List<FxMakerController>();

            _dic_fx_pool.Add(asset_name, list_fx);
        }

        obj.transform.parent = TransformRef;

        FxMakerController fx = obj.GetComponent<FxMakerController>();
        fx.Recycle(true);

        list_fx.Add(fx);
    }

    #region GetFx
    // 재생 중이 아닌 것을 주고, 모두 재생 중이면 하나 더 만든다. 로드 안 된 이름이면 null
    public FxMakerController GetFx(string fx_name)
    {
        List<FxMakerController> list_fx = null;

        if (false == _dic_fx_pool.TryGetValue(fx_name, out list_fx))
        {
            return null;
        }

        for (int i = 0; i < list_fx.Count; i++)
        {
            if (false == list_fx[i].IsPlaying)
            {
                return list_fx[i];
            }
        }

        FxMakerController fx = createFx(list_fx[0].gameObject);

        list_fx.Add(fx);

        return fx;
    }

    private FxMakerController createFx(GameObject go)
    {
        GameObject obj = Object.Instantiate(go, TransformRef) as GameObject;
        obj.name = go.name;
        FxMakerController fx = obj.GetComponent<FxMakerController>();
        fx.Recycle(true);

        return fx;
    }
    #endregion

    #region RecycleAll
    public void RecycleAll()
    {
        foreach (var kv in _dic_fx_pool)
        {
            List<FxMakerController> list_fx = kv.Value;

            for (int i = 0; i < list_fx.Count; i++)
            {
                list_fx[i].Recycle(true);
            }
        }
    }
    #endregion
}
