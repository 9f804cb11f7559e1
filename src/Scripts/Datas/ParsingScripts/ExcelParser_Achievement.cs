/*
 * Serializable row for one achievement, holding its mission type, index, name, condition value,
 * and reward with its count.
 */
using UnityEngine;



using LitJson;


[System.Serializable]
public class Scriptable_Achievement_Element
{
    public MISSION_TYPE     achievement_type;
    public int              index               = 0;
    public string           achievement_name    = string.Empty;
    public int              condition           = 0;

    public string           reward              = string.Empty;
    public int              reward_count        = 0;

}
