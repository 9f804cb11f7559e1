/*
 * Groups stage narration lines by stage name and tracks the reader's position in the current
 * stage's list. NarrationDataCreate fills the dictionary once. GetNarration_ElementList returns a
 * stage's list and records its length, which IsNarrationEnd compares with the index that
 * ResetNarrationIndex and SetNextNarrationIndex move.
 */
using System.Collections.Generic;
using UnityEngine;

public class NarrationManager : MonoBehaviour
{
    private bool Once = false;
    private int cur_narration_idx = 0;
    /// <summary>
    /// Starts at 1 and changes only when GetNarration_ElementList finds a stage, so call that
    /// method before relying on IsNarrationEnd.
    /// </summary>
    private int narration_count = 1;

    public static NarrationManager Inst { get; private set; }

    public Dictionary<string, List<Scriptable_Stage_narration_Element>> _narration_dic =
        new Dictionary<string, List<Scriptable_Stage_narration_Element>>();

    void Awake()
    {
        Inst = this;
    }

    public void NarrationDataCreate()
    {
        if (Once == false)
        {
            Scriptable_Stage_narration stage_narration = (MainGame.Inst.GetScriptableObject("stage_narration") as Scriptable_Stage_narration);

            Scriptable_Stage_narration_Element[] list = stage_narration.GetArray();
            for (int i = 0; i < list.Length; i++)
            {
                if (_narration_dic.ContainsKey(list[i].stage) == true)
                {
                    _narration_dic[list[i].stage].Add(list[i]);
                }
                else
                {
                    List<Scriptable_Stage_narration_Element> ele_list = new List<Scriptable_Stage_narration_Element>();

                    ele_list.Add(list[i]);

                    _narration_dic.Add(list[i].stage, ele_list);
                }
            }

            Once = true;
        }
    }

    public int GetNarrationIndex()
    {
        return cur_narration_idx;
    }

    public void ResetNarrationIndex()
    {
        cur_narration_idx = 0;
    }

    public void SetNextNarrationIndex()
    {
        cur_narration_idx++;
    }

    /// <summary>
    /// For a stage of 3 lines, indices 0 to 2 are not the end; after the third
    /// SetNextNarrationIndex the index is 3 and this returns true.
    /// </summary>
    public bool IsNarrationEnd()
    {
        if (narration_count <= cur_narration_idx)
            return true;
        return false;
    }

    public List<Scriptable_Stage_narration_Element> GetNarration_ElementList(string stage)
    {
        if (_narration_dic.ContainsKey(stage) == false)
        {
            // An unknown stage returns null and keeps the previous narration_count.
            return null;
        }

        narration_count = _narration_dic[stage].Count;
        return _narration_dic[stage];
    }
}
