/*
 * Serializable record of a weapon part's resource name, name key, effect and upgrade count.
 */
using UnityEngine;
using System;

[Serializable]
public class Scriptable_Weapon_Parts_Element {

	public string 				res_name = string.Empty;
	public string 				name_key = string.Empty;
	public string 				effect = string.Empty;
	public int 					upgrade_count = 0;
}
