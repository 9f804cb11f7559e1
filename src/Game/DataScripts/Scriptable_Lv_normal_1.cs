/*
 * Declares an element type that adds no members to Scriptable_Lv_Element.
 */
using UnityEngine;

[System.Serializable]
public class Scriptable_Lv_normal_1_Element : Scriptable_Lv_Element {

}
