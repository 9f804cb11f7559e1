/*
 * Keeps one hero's progress (stat points, equipment points, five skill ids, clear and challenge
 * counts for six bosses, and pet level) and stores it in PlayerPrefs as one encrypted JSON string.
 * Save writes every persisted value as a string field in a fixed order, encrypts the printed JSON
 * with the caller's common_key and stores it under key. Load decrypts with the same key and reads
 * the values back by position, so Save and Load must list the fields in the same order. The
 * Increase methods add one point at a time.
 */
using UnityEngine;
using DevelopeCommon;
using System;

[System.Serializable]
public class HeroStat
{
	/// <summary>
	/// PlayerPrefs entry name used by both Save and Load; it must be set before either is called,
	/// and it is not itself part of the saved data.
	/// </summary>
	public string key = string.Empty;

	/// <summary>
	/// hero_type and hero_name are not written by Save or restored by Load, so they must be set by
	/// the caller each session.
	/// </summary>
	public HERO_TYPE hero_type;

	public int stat_enchant_count;

	public int level_index;

	public int exp;

	public int hp_stat_point;
	public int attack_stat_point;
	public int defence_stat_point;
	public int critical_ratio_stat_point;
	public int critical_probability_stat_point;
	public int avoid_stat_point;
	public int accuracy_stat_point;
	public int critical_defence_ratio_point;

	public int weapon_stat_point;
	public int armor_stat_point;

	public string hero_name = string.Empty;

	/// <summary>
	/// These defaults are what a first Save stores when no entry exists yet, and they remain in use
	/// until a successful Load replaces them.
	/// </summary>
	public string hero_skill_1 = "id_skill_f_1_1";
	public string hero_skill_2 = "id_skill_f_2_1";
	public string hero_skill_3 = "id_skill_f_3_1";
	public string hero_skill_4 = "id_skill_f_4_1";
	public string hero_skill_5 = "id_skill_f_5_1";

	/// <summary>
	/// The six clear counts are saved and loaded in order 1 to 6, followed by the six challenge
	/// counts.
	/// </summary>
	public int stage_boss_1_clear_count;
	public int stage_boss_2_clear_count;
	public int stage_boss_3_clear_count;
	public int stage_boss_4_clear_count;
	public int stage_boss_5_clear_count;
	public int stage_boss_6_clear_count;

	public int stage_boss_1_challenge_count;
	public int stage_boss_2_challenge_count;
	public int stage_boss_3_challenge_count;
	public int stage_boss_4_challenge_count;
	public int stage_boss_5_challenge_count;
	public int stage_boss_6_challenge_count;

	public int pet_level;

	/// <summary>
	/// common_key must match the key later passed to Load, or decryption will not yield the JSON
	/// that Load expects.
	/// </summary>
	public void Save(string common_key)
	{
		JSONObject jsonObj = new JSONObject(JSONObject.Type.STRING);

		// Ints are stored as decimal text so that every entry's str can be turned back into a
		// number with int.Parse in Load.
		jsonObj.AddField("stat_enchant_count", stat_enchant_count.ToString());
		jsonObj.AddField("level_index", level_index.ToString());
		jsonObj.AddField("exp", exp.ToString());

		jsonObj.AddField("hp_stat_point", hp_stat_point.ToString ());
		jsonObj.AddField("attack_stat_point", attack_stat_point.ToString ());
		jsonObj.AddField("defence_stat_point", defence_stat_point.ToString ());
		jsonObj.AddField("critical_ratio_stat_point", critical_ratio_stat_point.ToString ());
		jsonObj.AddField("critical_probability_stat_point", critical_probability_stat_point.ToString ());
		jsonObj.AddField("avoid_stat_point", avoid_stat_point.ToString ());
		jsonObj.AddField("accuracy_stat_point", accuracy_stat_point.ToString ());
		jsonObj.AddField("critical_defence_ratio_point", critical_defence_ratio_point.ToString ());

		jsonObj.AddField("weapon_stat_point", weapon_stat_point.ToString ());
		jsonObj.AddField("armor_stat_point", armor_stat_point.ToString ());


		jsonObj.AddField("hero_skill_1", hero_skill_1);
		jsonObj.AddField("hero_skill_2", hero_skill_2);
		jsonObj.AddField("hero_skill_3", hero_skill_3);
		jsonObj.AddField("hero_skill_4", hero_skill_4);
		jsonObj.AddField("hero_skill_5", hero_skill_5);

		jsonObj.AddField("stage_boss_1_clear_count", stage_boss_1_clear_count.ToString());
		jsonObj.AddField("stage_boss_2_clear_count", stage_boss_2_clear_count.ToString());
		jsonObj.AddField("stage_boss_3_clear_count", stage_boss_3_clear_count.ToString());
		jsonObj.AddField("stage_boss_4_clear_count", stage_boss_4_clear_count.ToString());
		jsonObj.AddField("stage_boss_5_clear_count", stage_boss_5_clear_count.ToString());
		jsonObj.AddField("stage_boss_6_clear_count", stage_boss_6_clear_count.ToString());

		jsonObj.AddField("stage_boss_1_challenge_count", stage_boss_1_challenge_count.ToString());
		jsonObj.AddField("stage_boss_2_challenge_count", stage_boss_2_challenge_count.ToString());
		jsonObj.AddField("stage_boss_3_challenge_count", stage_boss_3_challenge_count.ToString());
		jsonObj.AddField("stage_boss_4_challenge_count", stage_boss_4_challenge_count.ToString());
		jsonObj.AddField("stage_boss_5_challenge_count", stage_boss_5_challenge_count.ToString());
		jsonObj.AddField("stage_boss_6_challenge_count", stage_boss_6_challenge_count.ToString());

		jsonObj.AddField("pet_level", pet_level.ToString());

		// The JSON is printed in compact form before it is encrypted, so PlayerPrefs never holds
		// the plain field values.
		string save_str = DevCommon.EncryptString(common_key, jsonObj.Print(false));

		PlayerPrefs.SetString(key, save_str);
	}

	/// <summary>
	/// Returns false both when no entry exists and when the stored data cannot be read back.
	/// Returns true only if all 30 values were restored.
	/// </summary>
	public bool Load(string common_key)
	{
		// On a first run the current values, such as the default skill ids, are written at once,
		// so the next Load finds an entry.
		if (!PlayerPrefs.HasKey(key))
		{
			Save(common_key);

			return false;
		}

		string str = PlayerPrefs.GetString(key);

		string decrypt_str = DevCommon.DecryptString(common_key, str);

		// Field names are not looked up. Values are taken by index from jsonObj.list, so adding or
		// reordering a field in Save without the same change here shifts every later value.
		JSONObject jsonObj = new JSONObject(decrypt_str);

		bool success = true;

		try
		{
			int ii = 0;

			// ii advances once per field. stat_enchant_count is index 0, and pet_level, the last
			// one, is index 29.
			this.stat_enchant_count = int.Parse(jsonObj.list[ii++].str);
			this.level_index = int.Parse(jsonObj.list[ii++].str);
			this.exp = int.Parse(jsonObj.list[ii++].str);

			this.hp_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.attack_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.defence_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.critical_ratio_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.critical_probability_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.avoid_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.accuracy_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.critical_defence_ratio_point = int.Parse(jsonObj.list[ii++].str);

			this.weapon_stat_point = int.Parse(jsonObj.list[ii++].str);
			this.armor_stat_point = int.Parse(jsonObj.list[ii++].str);


			this.hero_skill_1 = jsonObj.list[ii++].str;
			this.hero_skill_2 = jsonObj.list[ii++].str;
			this.hero_skill_3 = jsonObj.list[ii++].str;
			this.hero_skill_4 = jsonObj.list[ii++].str;
			this.hero_skill_5 = jsonObj.list[ii++].str;

			this.stage_boss_1_clear_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_2_clear_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_3_clear_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_4_clear_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_5_clear_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_6_clear_count = int.Parse(jsonObj.list[ii++].str);

			this.stage_boss_1_challenge_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_2_challenge_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_3_challenge_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_4_challenge_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_5_challenge_count = int.Parse(jsonObj.list[ii++].str);
			this.stage_boss_6_challenge_count = int.Parse(jsonObj.list[ii++].str);

			this.pet_level = int.Parse(jsonObj.list[ii++].str);
		}
		catch (Exception)
		{
			// A bad number, a missing entry or an index past the list end lands here. Fields
			// assigned before the failing entry keep their new values, and later ones keep their
			// old values.
			success = false;
		}

		return success;
	}
	public void IncreaseWeapon()
	{
		weapon_stat_point += 1;
	}

	public void IncreaseArmor()
	{
		armor_stat_point += 1;
	}

	/// <summary>
	/// Adds one point to the matching stat and returns true. For example, with hp_stat_point at 3,
	/// Increase(STAT_TYPE.HP) makes it 4. Any other type changes nothing and returns false. Weapon
	/// and armor points are raised only through their own methods.
	/// </summary>
	public bool Increase(STAT_TYPE stat_type)
	{
		if (stat_type == STAT_TYPE.ACCURACY)
		{
			accuracy_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.ATTACK)
		{
			attack_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.AVOID)
		{
			avoid_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
		{
			critical_probability_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
		{
			critical_ratio_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.DEFENCE)
		{
			defence_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.HP)
		{
			hp_stat_point += 1;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
		{
			critical_defence_ratio_point += 1;
		}
		else
			return false;

		return true;
	}
}
