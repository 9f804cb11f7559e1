/*
 * Keeps a template object and the Projectile instances cloned from it. GetProjectile returns the
 * first one whose IsPlaying is false, or null when all are busy. RecycleAll calls Recycle on each
 * instance whether or not it is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileFxPool
{
    private GameObject _origin_game_object;

    private List<Projectile> _list_projectile = new List<Projectile>();

    public void SetOriginGameObject(GameObject go)
    {
        _origin_game_object = go;

        // Places the template at (0, -100, 0); go must not be null.
        _origin_game_object.transform.position = new Vector3(0.0f, -100.0f, 0.0f);
    }

    public GameObject GetOriginGameObject()
    {
        return _origin_game_object;
    }

    public Projectile GetProjectile()
    {
        for (int i = 0; i < _list_projectile.Count; i++)
        {
            Projectile p = _list_projectile[i];

            if (false == p.IsPlaying)
            {
                return p;
            }
        }

        return null;
    }

    public void AddProjectile(Projectile projectile)
    {
        _list_projectile.Add(projectile);
    }

    public void RecycleAll()
    {
        for (int i = 0; i < _list_projectile.Count; i++)
        {
            Projectile projectile = _list_projectile[i];
            projectile.Recycle();
        }
    }
}
