/*
 * Holds a template object and a list of Ngui_Tween_Play instances so an idle tween can be reused.
 * GetNguiTweenPlay hands out the first one whose IsPlaying is false, and Wait stops every
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiTweenPool
{
    private GameObject _origin_game_object;
    private List<Ngui_Tween_Play> _list_tween_play = new List<Ngui_Tween_Play>();
    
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

    public Ngui_Tween_Play GetNguiTweenPlay()
    {
        for (int i = 0; i < _list_tween_play.Count; i++)
        {
            Ngui_Tween_Play tp = _list_tween_play[i];

            if (false == tp.IsPlaying)
            {
                return tp;
            }
        }

        // Null means every pooled tween is playing or none was added, so the caller must create
        // and add one.
        return null;
    }

    public void AddNguiTweenPlay(Ngui_Tween_Play tp)
    {
        _list_tween_play.Add(tp);
    }

    public void Wait()
    {
        for (int i = 0; i < _list_tween_play.Count; i++)
        {
            Ngui_Tween_Play tp = _list_tween_play[i];
            tp.Wait();
        }
    }
}
