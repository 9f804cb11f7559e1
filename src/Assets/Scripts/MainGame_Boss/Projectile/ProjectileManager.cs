/*
 * Loads projectile objects from asset bundles and keeps one ProjectileFxPool per object name,
 * handing out idle instances by name. Load starts an asynchronous instantiation whose callback
 * makes the first object of a name the pool's template and adds a clone to that pool.
 * GetProjectile reuses an idle clone or makes a new one from the template, and RecycleAll recycles
 * every instance in every pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileManager : MonoBehaviour 
{
    private Dictionary<string, ProjectileFxPool> _dic_projectile_pool = new Dictionary<string, ProjectileFxPool>();

    void Awake()
    {
        Inst = this;

        TransformRef = this.transform;
    }

    // Use this for initialization
    void Start() 
    {
	
    }

    #region Inst
    public static ProjectileManager Inst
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

    public IEnumerator Load(string asset_bundle_name, string projectile_name)
    {
        if (false == _dic_projectile_pool.ContainsKey(projectile_name))
        {
            StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(asset_bundle_name, projectile_name, OnLoginAssetBundleInstanceCallback));
        }

        // The caller resumes once this frame ends. The instantiation started above runs as its own
        // coroutine and may not have finished by then.
        yield return new WaitForEndOfFrame();
    }

    private void OnLoginAssetBundleInstanceCallback(GameObject obj, string asset_bundle_name, string asset_name)
    {
        string name = obj.name;
        ProjectileFxPool sp = null;

        if (false == _dic_projectile_pool.ContainsKey(name))
        {
            sp = new ProjectileFxPool();

            sp.SetOriginGameObject(obj);

            _dic_projectile_pool.Add(name, sp);

            // A later object with the same name does not replace the template; it only serves as
            // the source for one more clone.
            obj.transform.parent = TransformRef;
        }
        else
        {
            sp = _dic_projectile_pool[name];
        }

        Projectile tp = createProjectile(obj);

        sp.AddProjectile(tp);
    }

    #region GetProjectile
    public Projectile GetProjectile(string projectile_name)
    {
        if (false == _dic_projectile_pool.ContainsKey(projectile_name))
        {
            // Null when nothing has loaded under this name yet.
            return null;
        }

        ProjectileFxPool sp = _dic_projectile_pool[projectile_name];

        Projectile p = sp.GetProjectile();

        if (p == null)
        {
            p = createProjectile(sp.GetOriginGameObject());

            sp.AddProjectile(p);
        }

        return p;
    }

    private Projectile createProjectile(GameObject go)
    {
        GameObject obj = Object.Instantiate(go) as GameObject;
        // Unity appends "(Clone)" to instantiated names. Restoring the template name keeps clones
        // named the same as their pool key.
        obj.name = go.name;
        Projectile p = new System.WeakReference(obj.GetComponent<Projectile>()).Target as Projectile;
        p.transform.parent = TransformRef;
        p.Stop();

        return p;
    }
    #endregion

    #region RecycleAll
    public void RecycleAll()
    {
        foreach (var kv in _dic_projectile_pool)
        {
            ProjectileFxPool sp = kv.Value;

            sp.RecycleAll();
        }
    }
    #endregion
}
