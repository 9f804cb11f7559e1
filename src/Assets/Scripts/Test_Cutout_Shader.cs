/*
 * Key-driven test of a cutout material on every renderer under this object, with materials
 * gathered once in Awake. S plays a death clip, and a DelayFunCallScale callback after 1.6 starts
 * raising _Cutoff. A resets it to 0 with the idle clip. D or F set _Color, and a callback after
 * 0.1 sets it back to black. Update pushes cut_off to all materials every frame.
 */
using DevelopeCommon;
using System.Collections.Generic;
using UnityEngine;

public class Test_Cutout_Shader : MonoBehaviour
{
    protected List<Material> _list_material = new List<Material>();
    private Animation _animation;
    public float cut_off = 0;
    bool is_cut_off = false;

    void Awake()
    {
        foreach (var item in GetComponentsInChildren<Renderer>())
        {
            // Renderer.materials returns this renderer's own material instances, so the changes
            // below leave shared material assets untouched.
            var mats = item.materials;
            this._list_material.AddRange(mats);
        }
        _animation = GetComponent<Animation>();
    }

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            is_cut_off = false;
            cut_off = 0;
            _animation.Play("mon_1062_ani@mon_1062_idle");
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            _animation.Play("mon_1062_ani@mon_1062_dead");
            DelayFunCallScale.Inst.CallBack(1.6f, (param) =>
            {
                is_cut_off = true;
            });
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            SetColor(new Color(10, 0, 0));
            DelayFunCallScale.Inst.CallBack(DelayCall, 0.1f);
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            SetColor(new Color(10, 10, 10));
            DelayFunCallScale.Inst.CallBack(DelayCall, 0.1f);
        }

        if (is_cut_off)
        {
            // Grows by one per second, for example 0.5 half a second after the delay fires, with
            // no upper clamp here.
            cut_off += Time.deltaTime;
        }

        SetCutoff(cut_off);
    }

    void DelayCall(DelayParam obj)
    {
        SetColor(new Color(0, 0, 0));
    }

    public void SetCutoff(float cut_off)
    {
        for (int i = 0; i < this._list_material.Count; i++)
        {
            _list_material[i].SetFloat("_Cutoff", cut_off);
        }
    }

    protected void SetColor(Color col)
    {
        for (int i = 0; i < this._list_material.Count; i++)
        {
            _list_material[i].SetColor("_Color", col);
        }
    }
}
