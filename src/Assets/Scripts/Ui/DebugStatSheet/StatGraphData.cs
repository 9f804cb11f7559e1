/*
 * Turns an integer input into a stat value by sampling AnimationCurves assigned in the Inspector
 * to hero, monster, weapon and armor data elements. Awake publishes the instance through the
 * static Inst field and collects the hero and monster elements into lists that the name-based
 * lookups search. GetGraphValue routes a request by ATTDEF_TYPE and CREATURE_TYPE to a per-kind
 * lookup, and then to a per-stat getter. GetEquipGraphValue instead picks the weapon or armor by
 * HERO_TYPE. Every getter reads a curve, an x scale, a y scale, a loop flag and an init offset
 * from the element, passes the first four to getRetValue and adds the offset, so lookups need
 * Awake to have run first.
 */
using System.Collections.Generic;
using DevelopeCommon;
using UnityEngine;

/// <summary>
/// MonoBehaviour whose serialized fields hold the curve data elements, and whose methods evaluate
/// those curves on request.
/// </summary>
public class StatGraphData : MonoBehaviour
{
	public string _version = "1.0";

	public bool _is_console_attack_damage;

	public bool _is_console_attack_sucess;

	public StatGraphHeroDataElement _hero_1;

	public StatGraphHeroDataElement _hero_2;

	public StatGraphWeaponDataElement _hero_1_weapon;

	public StatGraphArmorDataElement _hero_1_armor;

	public StatGraphWeaponDataElement _hero_2_weapon;

	public StatGraphArmorDataElement _hero_2_armor;

	/// <summary>
	/// Korean display label marking the start of a group in the Inspector; none of the methods here
	/// read these category strings.
	/// </summary>
	[ShowOnlyAttribute]
	public string category_heroLevel = "히어로 레벨";

	[ShowOnlyAttribute]
	public string category_equipments = "히어로 장비";

	[ShowOnlyAttribute]
	public string category_elite = "정예";

	/// <summary>
	/// Monster data elements are found by the element's name in get_Monster_Value, not by this
	/// field name, so renaming a field does not change which key matches it.
	/// </summary>
	public StatGraphMonsterDataElement mon_elite_1141;

	public StatGraphMonsterDataElement mon_elite_1144;

	public StatGraphMonsterDataElement mon_elite_1193;

	public StatGraphMonsterDataElement mon_elite_1210;

	public StatGraphMonsterDataElement mon_elite_1223;

	public StatGraphMonsterDataElement mon_elite_1294;

	public StatGraphMonsterDataElement mon_elite_1312;

	public StatGraphMonsterDataElement mon_elite_1313;

	public StatGraphMonsterDataElement mon_elite_1350;

	public StatGraphMonsterDataElement mon_elite_4013;

	public StatGraphMonsterDataElement mon_elite_4014;

	public StatGraphMonsterDataElement mon_elite_4015;

	public StatGraphMonsterDataElement mon_elite_5010;

	public StatGraphMonsterDataElement mon_elite_5040;

	public StatGraphMonsterDataElement mon_elite_5180;

	public StatGraphMonsterDataElement mon_elite_1018;

	public StatGraphMonsterDataElement mon_elite_1068;

	public StatGraphMonsterDataElement mon_elite_1238;

	public StatGraphMonsterDataElement mon_elite_1168;

	public StatGraphMonsterDataElement mon_elite_1158;

	[ShowOnlyAttribute]
	public string category_magic = "마법";

	public StatGraphMonsterDataElement mon_magic_1051;

	public StatGraphMonsterDataElement mon_magic_1200;

	[ShowOnlyAttribute]
	public string category_milli_normal = "밀리 일반";

	[ShowOnlyAttribute]
	public string category_milli_assault = "밀리 돌격";

	public StatGraphMonsterDataElement mon_mili_1000;

	public StatGraphMonsterDataElement mon_mili_1002;

	public StatGraphMonsterDataElement mon_mili_1003;

	public StatGraphMonsterDataElement mon_mili_1010;

	public StatGraphMonsterDataElement mon_mili_1013;

	public StatGraphMonsterDataElement mon_mili_1054;

	public StatGraphMonsterDataElement mon_mili_1060;

	public StatGraphMonsterDataElement mon_mili_1063;

	public StatGraphMonsterDataElement mon_mili_1072;

	public StatGraphMonsterDataElement mon_mili_1150;

	public StatGraphMonsterDataElement mon_mili_1160;

	public StatGraphMonsterDataElement mon_mili_1183;

	public StatGraphMonsterDataElement mon_mili_1190;

	public StatGraphMonsterDataElement mon_mili_1220;

	public StatGraphMonsterDataElement mon_mili_1222;

	public StatGraphMonsterDataElement mon_mili_1230;

	public StatGraphMonsterDataElement mon_mili_1243;

	public StatGraphMonsterDataElement mon_mili_1252;

	public StatGraphMonsterDataElement mon_mili_1280;

	public StatGraphMonsterDataElement mon_mili_1380;

	/// <summary>
	/// These elite elements are declared inside the melee group but are still registered in Awake,
	/// so they are searchable like the others.
	/// </summary>
	public StatGraphMonsterDataElement mon_elite_1320;

	public StatGraphMonsterDataElement mon_elite_1330;

	public StatGraphMonsterDataElement mon_elite_1340;

	public StatGraphMonsterDataElement mon_mili_1020;

	public StatGraphMonsterDataElement mon_mili_1021;

	public StatGraphMonsterDataElement mon_mili_1032;

	public StatGraphMonsterDataElement mon_mili_1053;

	public StatGraphMonsterDataElement mon_mili_1090;

	public StatGraphMonsterDataElement mon_mili_1092;

	public StatGraphMonsterDataElement mon_mili_1111;

	public StatGraphMonsterDataElement mon_mili_1132;

	public StatGraphMonsterDataElement mon_mili_1182;

	public StatGraphMonsterDataElement mon_mili_1240;

	public StatGraphMonsterDataElement mon_mili_1281;

	public StatGraphMonsterDataElement mon_mili_1290;

	public StatGraphMonsterDataElement mon_mili_1291;

	public StatGraphMonsterDataElement mon_mili_1382;

	[ShowOnlyAttribute]
	public string category_range = "레인지";

	public StatGraphMonsterDataElement mon_range_1001;

	public StatGraphMonsterDataElement mon_range_1024;

	public StatGraphMonsterDataElement mon_range_1061;

	public StatGraphMonsterDataElement mon_range_1071;

	public StatGraphMonsterDataElement mon_range_1130;

	public StatGraphMonsterDataElement mon_range_1231;

	public StatGraphMonsterDataElement mon_range_1234;

	public StatGraphMonsterDataElement mon_range_1251;

	public StatGraphMonsterDataElement mon_range_1284;

	[ShowOnlyAttribute]
	public string category_etc = "기타";

	public StatGraphMonsterDataElement mon_etc_1391;

	[ShowOnlyAttribute]
	public string category_15 = "보스";

	/// <summary>
	/// Boss elements take part in the same name-based monster lookup as regular monsters.
	/// </summary>
	public StatGraphMonsterDataElement _boss_1;

	public StatGraphMonsterDataElement _boss_2;

	public StatGraphMonsterDataElement _boss_3;

	public StatGraphMonsterDataElement _boss_4;

	public StatGraphMonsterDataElement _boss_5;

	public StatGraphMonsterDataElement _boss_6;

	[ShowOnlyAttribute]
	public string category_dungeon_boss = "던전보스";

	/// <summary>
	/// Dungeon boss elements, also added to the monster list in Awake.
	/// </summary>
	public StatGraphMonsterDataElement _mon_boss_6000;

	public StatGraphMonsterDataElement _mon_boss_6010;

	public StatGraphMonsterDataElement _mon_boss_6020;

	public StatGraphMonsterDataElement _mon_boss_6030;

	public StatGraphMonsterDataElement _mon_boss_6040;

	public StatGraphMonsterDataElement _mon_boss_6050;

	/// <summary>
	/// Set in Awake and cleared on quit; if several instances wake, the last one to run Awake is
	/// the one stored here.
	/// </summary>
	public static StatGraphData Inst;

	/// <summary>
	/// Filled once in Awake from _hero_1 and _hero_2; get_Hero_Value searches it in this order.
	/// </summary>
	private List<StatGraphHeroDataElement> _list_hero_graph = new List<StatGraphHeroDataElement>();

	/// <summary>
	/// Filled once in Awake; its order is the search order, so if two elements share a name, the
	/// one added earlier wins the lookup.
	/// </summary>
	private List<StatGraphMonsterDataElement> _list_monster_graph = new List<StatGraphMonsterDataElement>();

	/// <summary>
	/// Builds the search lists before any lookup can run. The weapon and armor elements are not
	/// listed because get_weapon_Value and get_armor_Value pick them with fixed string keys
	/// instead.
	/// </summary>
	private void Awake()
	{
		// Publishes the instance first, so other scripts can reach it through Inst from their own
		// Awake or Start calls that run after this one.
		Inst = this;
		_list_hero_graph.Add(_hero_1);
		_list_hero_graph.Add(_hero_2);
		// The insertion order below mixes the groups; it affects only which element wins when
		// names collide, not the value of any single lookup.
		_list_monster_graph.Add(mon_elite_1141);
		_list_monster_graph.Add(mon_elite_1144);
		_list_monster_graph.Add(mon_elite_1193);
		_list_monster_graph.Add(mon_elite_1210);
		_list_monster_graph.Add(mon_elite_1223);
		_list_monster_graph.Add(mon_elite_1294);
		_list_monster_graph.Add(mon_elite_1312);
		_list_monster_graph.Add(mon_elite_1313);
		_list_monster_graph.Add(mon_elite_1350);
		_list_monster_graph.Add(mon_elite_4013);
		_list_monster_graph.Add(mon_elite_4014);
		_list_monster_graph.Add(mon_elite_4015);
		_list_monster_graph.Add(mon_elite_5010);
		_list_monster_graph.Add(mon_elite_5040);
		_list_monster_graph.Add(mon_elite_5180);
		_list_monster_graph.Add(mon_elite_1018);
		_list_monster_graph.Add(mon_elite_1068);
		_list_monster_graph.Add(mon_elite_1238);
		_list_monster_graph.Add(mon_elite_1168);
		_list_monster_graph.Add(mon_elite_1158);
		_list_monster_graph.Add(mon_magic_1051);
		_list_monster_graph.Add(mon_magic_1200);
		_list_monster_graph.Add(mon_mili_1002);
		_list_monster_graph.Add(mon_mili_1003);
		_list_monster_graph.Add(mon_mili_1020);
		_list_monster_graph.Add(mon_mili_1021);
		_list_monster_graph.Add(mon_mili_1032);
		_list_monster_graph.Add(mon_mili_1054);
		_list_monster_graph.Add(mon_mili_1060);
		_list_monster_graph.Add(mon_mili_1063);
		_list_monster_graph.Add(mon_mili_1072);
		_list_monster_graph.Add(mon_mili_1220);
		_list_monster_graph.Add(mon_mili_1222);
		_list_monster_graph.Add(mon_mili_1230);
		_list_monster_graph.Add(mon_mili_1240);
		_list_monster_graph.Add(mon_mili_1243);
		_list_monster_graph.Add(mon_range_1001);
		_list_monster_graph.Add(mon_range_1024);
		_list_monster_graph.Add(mon_range_1071);
		_list_monster_graph.Add(mon_range_1231);
		_list_monster_graph.Add(mon_range_1251);
		_list_monster_graph.Add(_boss_1);
		_list_monster_graph.Add(_boss_2);
		_list_monster_graph.Add(_boss_3);
		_list_monster_graph.Add(_boss_4);
		_list_monster_graph.Add(_boss_5);
		_list_monster_graph.Add(_boss_6);
		_list_monster_graph.Add(_mon_boss_6000);
		_list_monster_graph.Add(_mon_boss_6010);
		_list_monster_graph.Add(_mon_boss_6020);
		_list_monster_graph.Add(_mon_boss_6030);
		_list_monster_graph.Add(_mon_boss_6040);
		_list_monster_graph.Add(_mon_boss_6050);
		_list_monster_graph.Add(mon_mili_1000);
		_list_monster_graph.Add(mon_mili_1010);
		_list_monster_graph.Add(mon_mili_1013);
		_list_monster_graph.Add(mon_mili_1090);
		_list_monster_graph.Add(mon_mili_1092);
		_list_monster_graph.Add(mon_mili_1111);
		_list_monster_graph.Add(mon_mili_1132);
		_list_monster_graph.Add(mon_mili_1182);
		_list_monster_graph.Add(mon_mili_1183);
		_list_monster_graph.Add(mon_mili_1190);
		_list_monster_graph.Add(mon_mili_1252);
		_list_monster_graph.Add(mon_mili_1280);
		_list_monster_graph.Add(mon_mili_1281);
		_list_monster_graph.Add(mon_mili_1290);
		_list_monster_graph.Add(mon_mili_1291);
		_list_monster_graph.Add(mon_mili_1380);
		_list_monster_graph.Add(mon_mili_1382);
		_list_monster_graph.Add(mon_range_1061);
		_list_monster_graph.Add(mon_range_1130);
		_list_monster_graph.Add(mon_range_1234);
		_list_monster_graph.Add(mon_range_1284);
		_list_monster_graph.Add(mon_etc_1391);
		_list_monster_graph.Add(mon_mili_1053);
		_list_monster_graph.Add(mon_mili_1150);
		_list_monster_graph.Add(mon_mili_1160);
		_list_monster_graph.Add(mon_elite_1320);
		_list_monster_graph.Add(mon_elite_1330);
		_list_monster_graph.Add(mon_elite_1340);
	}

	/// <summary>
	/// Drops the static reference when the application quits so that Inst does not outlive the
	/// component.
	/// </summary>
	private void OnApplicationQuit()
	{
		Inst = null;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Computes an equipment stat for a hero class without a string key: the stat decides between
	/// weapon (attack, accuracy, critical probability, critical ratio) and armor (defence, HP,
	/// avoid, critical defence ratio), and hero_type decides which hero's element is used. Only
	/// FIGHTER maps to hero 1 and only ASSASSIN to hero 2. The result equals what get_weapon_Value
	/// or get_armor_Value return for the matching key and stat.
	/// </summary>
	public float GetEquipGraphValue(STAT_TYPE stat_type, int input_value, HERO_TYPE hero_type)
	{
		StatGraphWeaponDataElement statGraphWeaponDataElement = null;
		StatGraphArmorDataElement statGraphArmorDataElement = null;
		AnimationCurve animationCurve = null;
		// Holds the element's init offset, added after the curve is sampled.
		float num = 0f;
		float x_value_scale = 0f;
		float y_value_scale = 0f;
		bool loop = false;
		// Each branch below copies the same five values (curve, init, x scale, y scale, loop flag)
		// from the chosen element, so that a single getRetValue call at the end can serve every
		// stat.
		if (stat_type == STAT_TYPE.ATTACK)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphWeaponDataElement = _hero_1_weapon;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphWeaponDataElement = _hero_2_weapon;
			}
			// Attack reads the fields suffixed _1, as get_Attack does too.
			animationCurve = statGraphWeaponDataElement._graph_attack_1;
			num = statGraphWeaponDataElement._attack_init;
			x_value_scale = statGraphWeaponDataElement._attack_x_value_scale_1;
			y_value_scale = statGraphWeaponDataElement._attack_y_value_scale_1;
			loop = statGraphWeaponDataElement._attack_loop_1;
		}
		else if (stat_type == STAT_TYPE.ACCURACY)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphWeaponDataElement = _hero_1_weapon;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphWeaponDataElement = _hero_2_weapon;
			}
			animationCurve = statGraphWeaponDataElement._graph_accuracy;
			num = statGraphWeaponDataElement._accuracy_init;
			x_value_scale = statGraphWeaponDataElement._accuracy_x_value_scale;
			y_value_scale = statGraphWeaponDataElement._accuracy_y_value_scale;
			loop = statGraphWeaponDataElement._accuracy_loop;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_PROBABILITY)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphWeaponDataElement = _hero_1_weapon;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphWeaponDataElement = _hero_2_weapon;
			}
			animationCurve = statGraphWeaponDataElement._graph_critical_probability;
			num = statGraphWeaponDataElement._critical_probability_init;
			x_value_scale = statGraphWeaponDataElement._critical_probability_x_value_scale;
			y_value_scale = statGraphWeaponDataElement._critical_probability_y_value_scale;
			loop = statGraphWeaponDataElement._critical_probability_loop;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_RATIO)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphWeaponDataElement = _hero_1_weapon;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphWeaponDataElement = _hero_2_weapon;
			}
			animationCurve = statGraphWeaponDataElement._graph_critical_ratio;
			num = statGraphWeaponDataElement._critical_ratio_init;
			x_value_scale = statGraphWeaponDataElement._critical_ratio_x_value_scale;
			y_value_scale = statGraphWeaponDataElement._critical_ratio_y_value_scale;
			loop = statGraphWeaponDataElement._critical_ratio_loop;
		}
		else if (stat_type == STAT_TYPE.DEFENCE)
		{
			// From here on the stats are armor-side, so the armor element is selected instead of
			// the weapon.
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphArmorDataElement = _hero_1_armor;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphArmorDataElement = _hero_2_armor;
			}
			animationCurve = statGraphArmorDataElement._graph_defence;
			num = statGraphArmorDataElement._defence_init;
			x_value_scale = statGraphArmorDataElement._defence_x_value_scale;
			y_value_scale = statGraphArmorDataElement._defence_y_value_scale;
			loop = statGraphArmorDataElement._defence_loop;
		}
		else if (stat_type == STAT_TYPE.HP)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphArmorDataElement = _hero_1_armor;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphArmorDataElement = _hero_2_armor;
			}
			animationCurve = statGraphArmorDataElement._graph_hp;
			num = statGraphArmorDataElement._hp_init;
			x_value_scale = statGraphArmorDataElement._hp_x_value_scale;
			y_value_scale = statGraphArmorDataElement._hp_y_value_scale;
			loop = statGraphArmorDataElement._hp_loop;
		}
		else if (stat_type == STAT_TYPE.AVOID)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphArmorDataElement = _hero_1_armor;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphArmorDataElement = _hero_2_armor;
			}
			animationCurve = statGraphArmorDataElement._graph_avoid;
			num = statGraphArmorDataElement._avoid_init;
			x_value_scale = statGraphArmorDataElement._avoid_x_value_scale;
			y_value_scale = statGraphArmorDataElement._avoid_y_value_scale;
			loop = statGraphArmorDataElement._avoid_loop;
		}
		else if (stat_type == STAT_TYPE.CRITICAL_DEFENCE_RATIO)
		{
			if (hero_type == HERO_TYPE.FIGHTER)
			{
				statGraphArmorDataElement = _hero_1_armor;
			}
			else if (hero_type == HERO_TYPE.ASSASSIN)
			{
				statGraphArmorDataElement = _hero_2_armor;
			}
			animationCurve = statGraphArmorDataElement._graph_critical_defence_ratio;
			num = statGraphArmorDataElement._critical_defence_ratio_init;
			x_value_scale = statGraphArmorDataElement._critical_defence_ratio_x_value_scale;
			y_value_scale = statGraphArmorDataElement._critical_defence_ratio_y_value_scale;
			loop = statGraphArmorDataElement._critical_defence_ratio_loop;
		}
		// Curve contribution plus the flat init offset. For example, with a sampled value of 7.2
		// and an init of 5, the method returns 12.2.
		float num2 = getRetValue(input_value, animationCurve, x_value_scale, y_value_scale, loop);
		num2 += num;
		return num2;
	}

	/// <summary>
	/// Public entry point for keyed lookups. With attdef_type NONE, creature_type picks the hero or
	/// monster search and any other creature type returns 0. With WEAPON or ARMOR, creature_type is
	/// ignored and graph_key must be one of the fixed equipment keys, such as "hero_1_weapon".
	/// </summary>
	public float GetGraphValue(string graph_key, STAT_TYPE stat_type, int input_value, CREATURE_TYPE creature_type, ATTDEF_TYPE attdef_type = ATTDEF_TYPE.NONE)
	{
		float result = 0f;
		if (attdef_type == ATTDEF_TYPE.NONE)
		{
			if (creature_type == CREATURE_TYPE.HERO)
			{
				result = get_Hero_Value(graph_key, stat_type, input_value);
			}
			else if (creature_type == CREATURE_TYPE.MONSTER)
			{
				result = get_Monster_Value(graph_key, stat_type, input_value);
			}
		}
		else if (attdef_type == ATTDEF_TYPE.WEAPON)
		{
			result = get_weapon_Value(graph_key, stat_type, input_value);
		}
		else if (attdef_type == ATTDEF_TYPE.ARMOR)
		{
			result = get_armor_Value(graph_key, stat_type, input_value);
		}
		return result;
	}

	/// <summary>
	/// Linear search of the monster list, comparing each element's name to graph_key with
	/// string.Equals, which is ordinal and case-sensitive. When nothing matches, it reports through
	/// DevDebug.Assert and returns 0. Otherwise it dispatches on stat_type, and any stat not listed
	/// in the switch yields 0.
	/// </summary>
	private float get_Monster_Value(string graph_key, STAT_TYPE stat_type, int input_value)
	{
		StatGraphMonsterDataElement statGraphMonsterDataElement = null;
		for (int i = 0; i < _list_monster_graph.Count; i++)
		{
			if (_list_monster_graph[i].name.Equals(graph_key))
			{
				statGraphMonsterDataElement = _list_monster_graph[i];
				// Stops at the first match, so the earliest list entry with that name wins.
				break;
			}
		}
		if (statGraphMonsterDataElement == null)
		{
			DevelopeCommon.DevDebug.Assert(false, "StatGraphData {0} 가 없음", graph_key);
			return 0f;
		}
		float result = 0f;
		switch (stat_type)
		{
		case STAT_TYPE.HP:
			result = get_HP(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.DEFENCE:
			result = get_Defence(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.ATTACK:
			result = get_Attack(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.ACCURACY:
			result = get_Accuracy(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.AVOID:
			result = get_Avoid(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_PROBABILITY:
			result = get_Critical_Probability(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_RATIO:
			result = get_Critical_Ratio(statGraphMonsterDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
			result = get_Critical_Defence_Ratio(statGraphMonsterDataElement, input_value);
			break;
		}
		return result;
	}

	/// <summary>
	/// Selects a weapon element by one of two fixed keys, "hero_1_weapon" or "hero_2_weapon", then
	/// evaluates only the attack-side stats. Any other stat_type, such as DEFENCE, returns 0
	/// without reading the element.
	/// </summary>
	private float get_weapon_Value(string graph_key, STAT_TYPE stat_type, int input_value)
	{
		StatGraphWeaponDataElement statGraphWeaponDataElement = null;
		switch (graph_key)
		{
		case "hero_1_weapon":
			statGraphWeaponDataElement = _hero_1_weapon;
			break;
		case "hero_2_weapon":
			statGraphWeaponDataElement = _hero_2_weapon;
			break;
		}
		float result = 0f;
		switch (stat_type)
		{
		case STAT_TYPE.ATTACK:
			result = get_Attack(statGraphWeaponDataElement, input_value);
			break;
		case STAT_TYPE.ACCURACY:
			result = get_Accuracy(statGraphWeaponDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_PROBABILITY:
			result = get_Critical_Probability(statGraphWeaponDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_RATIO:
			result = get_Critical_Ratio(statGraphWeaponDataElement, input_value);
			break;
		}
		return result;
	}

	/// <summary>
	/// Armor counterpart of get_weapon_Value: it accepts the keys "hero_1_armor" and "hero_2_armor"
	/// and only the defence-side stats (defence, HP, avoid, critical defence ratio). Other stats
	/// return 0.
	/// </summary>
	private float get_armor_Value(string graph_key, STAT_TYPE stat_type, int input_value)
	{
		StatGraphArmorDataElement statGraphArmorDataElement = null;
		switch (graph_key)
		{
		case "hero_1_armor":
			statGraphArmorDataElement = _hero_1_armor;
			break;
		case "hero_2_armor":
			statGraphArmorDataElement = _hero_2_armor;
			break;
		}
		float result = 0f;
		switch (stat_type)
		{
		case STAT_TYPE.DEFENCE:
			result = get_Defence(statGraphArmorDataElement, input_value);
			break;
		case STAT_TYPE.HP:
			result = get_HP(statGraphArmorDataElement, input_value);
			break;
		case STAT_TYPE.AVOID:
			result = get_Avoid(statGraphArmorDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
			result = get_Critical_Defence_Ratio(statGraphArmorDataElement, input_value);
			break;
		}
		return result;
	}

	/// <summary>
	/// Same search-then-dispatch flow as get_Monster_Value, but over the two hero elements. Heroes
	/// carry all eight stats, so every case listed there is also handled here.
	/// </summary>
	private float get_Hero_Value(string graph_key, STAT_TYPE stat_type, int input_value)
	{
		StatGraphHeroDataElement statGraphHeroDataElement = null;
		for (int i = 0; i < _list_hero_graph.Count; i++)
		{
			if (_list_hero_graph[i].name.Equals(graph_key))
			{
				statGraphHeroDataElement = _list_hero_graph[i];
				break;
			}
		}
		if (statGraphHeroDataElement == null)
		{
			// A missing key is reported and answered with 0 rather than an exception, so callers
			// receive 0 for an unknown hero name.
			DevelopeCommon.DevDebug.Assert(false, "animation_curve_key {0} 가 없음", graph_key);
			return 0f;
		}
		float result = 0f;
		switch (stat_type)
		{
		case STAT_TYPE.HP:
			result = get_HP(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.DEFENCE:
			result = get_Defence(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.ATTACK:
			result = get_Attack(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.ACCURACY:
			result = get_Accuracy(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.AVOID:
			result = get_Avoid(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_PROBABILITY:
			result = get_Critical_Probability(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_RATIO:
			result = get_Critical_Ratio(statGraphHeroDataElement, input_value);
			break;
		case STAT_TYPE.CRITICAL_DEFENCE_RATIO:
			result = get_Critical_Defence_Ratio(statGraphHeroDataElement, input_value);
			break;
		}
		return result;
	}

	/// <summary>
	/// Each stat has one getter per element type that carries it: defence-side stats for armor,
	/// hero and monster elements, and attack-side stats for weapon, hero and monster elements. The
	/// overloads differ only in parameter type and all compute getRetValue(...) + init.
	/// </summary>
	private float get_Critical_Defence_Ratio(StatGraphArmorDataElement element, int input_value)
	{
		AnimationCurve graph_critical_defence_ratio = element._graph_critical_defence_ratio;
		float x_value_scale = element._critical_defence_ratio_x_value_scale;
		float y_value_scale = element._critical_defence_ratio_y_value_scale;
		bool loop = element._critical_defence_ratio_loop;
		float num = getRetValue(input_value, graph_critical_defence_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_defence_ratio_init;
	}

	private float get_Critical_Defence_Ratio(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_critical_defence_ratio = element._graph_critical_defence_ratio;
		float x_value_scale = element._critical_defence_ratio_x_value_scale;
		float y_value_scale = element._critical_defence_ratio_y_value_scale;
		bool loop = element._critical_defence_ratio_loop;
		float num = getRetValue(input_value, graph_critical_defence_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_defence_ratio_init;
	}

	private float get_Critical_Defence_Ratio(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_critical_defence_ratio = element._graph_critical_defence_ratio;
		float x_value_scale = element._critical_defence_ratio_x_value_scale;
		float y_value_scale = element._critical_defence_ratio_y_value_scale;
		bool loop = element._critical_defence_ratio_loop;
		float num = getRetValue(input_value, graph_critical_defence_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_defence_ratio_init;
	}

	/// <summary>
	/// Critical ratio getter for weapons; the hero and monster overloads below use the same
	/// computation.
	/// </summary>
	private float get_Critical_Ratio(StatGraphWeaponDataElement element, int input_value)
	{
		AnimationCurve graph_critical_ratio = element._graph_critical_ratio;
		float x_value_scale = element._critical_ratio_x_value_scale;
		float y_value_scale = element._critical_ratio_y_value_scale;
		bool loop = element._critical_ratio_loop;
		float num = getRetValue(input_value, graph_critical_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_ratio_init;
	}

	private float get_Critical_Ratio(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_critical_ratio = element._graph_critical_ratio;
		float x_value_scale = element._critical_ratio_x_value_scale;
		float y_value_scale = element._critical_ratio_y_value_scale;
		bool loop = element._critical_ratio_loop;
		float num = getRetValue(input_value, graph_critical_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_ratio_init;
	}

	private float get_Critical_Ratio(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_critical_ratio = element._graph_critical_ratio;
		float x_value_scale = element._critical_ratio_x_value_scale;
		float y_value_scale = element._critical_ratio_y_value_scale;
		bool loop = element._critical_ratio_loop;
		float num = getRetValue(input_value, graph_critical_ratio, x_value_scale, y_value_scale, loop);
		return num + element._critical_ratio_init;
	}

	/// <summary>
	/// Critical probability getter for weapons; it samples the curve scaled by the element's own
	/// scales, then adds _critical_probability_init.
	/// </summary>
	private float get_Critical_Probability(StatGraphWeaponDataElement element, int input_value)
	{
		AnimationCurve graph_critical_probability = element._graph_critical_probability;
		float x_value_scale = element._critical_probability_x_value_scale;
		float y_value_scale = element._critical_probability_y_value_scale;
		bool loop = element._critical_probability_loop;
		float num = getRetValue(input_value, graph_critical_probability, x_value_scale, y_value_scale, loop);
		return num + element._critical_probability_init;
	}

	private float get_Critical_Probability(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_critical_probability = element._graph_critical_probability;
		float x_value_scale = element._critical_probability_x_value_scale;
		float y_value_scale = element._critical_probability_y_value_scale;
		bool loop = element._critical_probability_loop;
		float num = getRetValue(input_value, graph_critical_probability, x_value_scale, y_value_scale, loop);
		return num + element._critical_probability_init;
	}

	private float get_Critical_Probability(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_critical_probability = element._graph_critical_probability;
		float x_value_scale = element._critical_probability_x_value_scale;
		float y_value_scale = element._critical_probability_y_value_scale;
		bool loop = element._critical_probability_loop;
		float num = getRetValue(input_value, graph_critical_probability, x_value_scale, y_value_scale, loop);
		return num + element._critical_probability_init;
	}

	/// <summary>
	/// Avoid getter for armor, with the same structure as the hero and monster versions that
	/// follow.
	/// </summary>
	private float get_Avoid(StatGraphArmorDataElement element, int input_value)
	{
		AnimationCurve graph_avoid = element._graph_avoid;
		float x_value_scale = element._avoid_x_value_scale;
		float y_value_scale = element._avoid_y_value_scale;
		bool loop = element._avoid_loop;
		float num = getRetValue(input_value, graph_avoid, x_value_scale, y_value_scale, loop);
		return num + element._avoid_init;
	}

	private float get_Avoid(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_avoid = element._graph_avoid;
		float x_value_scale = element._avoid_x_value_scale;
		float y_value_scale = element._avoid_y_value_scale;
		bool loop = element._avoid_loop;
		float num = getRetValue(input_value, graph_avoid, x_value_scale, y_value_scale, loop);
		return num + element._avoid_init;
	}

	private float get_Avoid(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_avoid = element._graph_avoid;
		float x_value_scale = element._avoid_x_value_scale;
		float y_value_scale = element._avoid_y_value_scale;
		bool loop = element._avoid_loop;
		float num = getRetValue(input_value, graph_avoid, x_value_scale, y_value_scale, loop);
		return num + element._avoid_init;
	}

	/// <summary>
	/// Accuracy getter for weapons; the hero and monster overloads mirror it on their own fields.
	/// </summary>
	private float get_Accuracy(StatGraphWeaponDataElement element, int input_value)
	{
		AnimationCurve graph_accuracy = element._graph_accuracy;
		float x_value_scale = element._accuracy_x_value_scale;
		float y_value_scale = element._accuracy_y_value_scale;
		bool loop = element._accuracy_loop;
		float num = getRetValue(input_value, graph_accuracy, x_value_scale, y_value_scale, loop);
		return num + element._accuracy_init;
	}

	private float get_Accuracy(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_accuracy = element._graph_accuracy;
		float x_value_scale = element._accuracy_x_value_scale;
		float y_value_scale = element._accuracy_y_value_scale;
		bool loop = element._accuracy_loop;
		float num = getRetValue(input_value, graph_accuracy, x_value_scale, y_value_scale, loop);
		return num + element._accuracy_init;
	}

	private float get_Accuracy(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_accuracy = element._graph_accuracy;
		float x_value_scale = element._accuracy_x_value_scale;
		float y_value_scale = element._accuracy_y_value_scale;
		bool loop = element._accuracy_loop;
		float num = getRetValue(input_value, graph_accuracy, x_value_scale, y_value_scale, loop);
		return num + element._accuracy_init;
	}

	/// <summary>
	/// Attack uses the _1 set of curve, scale and loop fields on every element type, matching
	/// GetEquipGraphValue.
	/// </summary>
	private float get_Attack(StatGraphWeaponDataElement element, int input_value)
	{
		AnimationCurve graph_attack_ = element._graph_attack_1;
		float x_value_scale = element._attack_x_value_scale_1;
		float y_value_scale = element._attack_y_value_scale_1;
		bool loop = element._attack_loop_1;
		float num = getRetValue(input_value, graph_attack_, x_value_scale, y_value_scale, loop);
		return num + element._attack_init;
	}

	private float get_Attack(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_attack_ = element._graph_attack_1;
		float x_value_scale = element._attack_x_value_scale_1;
		float y_value_scale = element._attack_y_value_scale_1;
		bool loop = element._attack_loop_1;
		float num = getRetValue(input_value, graph_attack_, x_value_scale, y_value_scale, loop);
		return num + element._attack_init;
	}

	private float get_Attack(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_attack_ = element._graph_attack_1;
		float x_value_scale = element._attack_x_value_scale_1;
		float y_value_scale = element._attack_y_value_scale_1;
		bool loop = element._attack_loop_1;
		float num = getRetValue(input_value, graph_attack_, x_value_scale, y_value_scale, loop);
		return num + element._attack_init;
	}

	/// <summary>
	/// Defence getter for armor; the hero and monster versions below read the same-named fields on
	/// their types.
	/// </summary>
	private float get_Defence(StatGraphArmorDataElement element, int input_value)
	{
		AnimationCurve graph_defence = element._graph_defence;
		float x_value_scale = element._defence_x_value_scale;
		float y_value_scale = element._defence_y_value_scale;
		bool loop = element._defence_loop;
		float num = getRetValue(input_value, graph_defence, x_value_scale, y_value_scale, loop);
		return num + element._defence_init;
	}

	private float get_Defence(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_defence = element._graph_defence;
		float x_value_scale = element._defence_x_value_scale;
		float y_value_scale = element._defence_y_value_scale;
		bool loop = element._defence_loop;
		float num = getRetValue(input_value, graph_defence, x_value_scale, y_value_scale, loop);
		return num + element._defence_init;
	}

	private float get_Defence(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_defence = element._graph_defence;
		float x_value_scale = element._defence_x_value_scale;
		float y_value_scale = element._defence_y_value_scale;
		bool loop = element._defence_loop;
		float num = getRetValue(input_value, graph_defence, x_value_scale, y_value_scale, loop);
		return num + element._defence_init;
	}

	/// <summary>
	/// HP getter for armor, with the curve result offset by _hp_init.
	/// </summary>
	private float get_HP(StatGraphArmorDataElement element, int input_value)
	{
		AnimationCurve graph_hp = element._graph_hp;
		float x_value_scale = element._hp_x_value_scale;
		float y_value_scale = element._hp_y_value_scale;
		bool loop = element._hp_loop;
		float num = getRetValue(input_value, graph_hp, x_value_scale, y_value_scale, loop);
		return num + element._hp_init;
	}

	private float get_HP(StatGraphHeroDataElement element, int input_value)
	{
		AnimationCurve graph_hp = element._graph_hp;
		float x_value_scale = element._hp_x_value_scale;
		float y_value_scale = element._hp_y_value_scale;
		bool loop = element._hp_loop;
		float num = getRetValue(input_value, graph_hp, x_value_scale, y_value_scale, loop);
		return num + element._hp_init;
	}

	private float get_HP(StatGraphMonsterDataElement element, int input_value)
	{
		AnimationCurve graph_hp = element._graph_hp;
		float x_value_scale = element._hp_x_value_scale;
		float y_value_scale = element._hp_y_value_scale;
		bool loop = element._hp_loop;
		float num = getRetValue(input_value, graph_hp, x_value_scale, y_value_scale, loop);
		return num + element._hp_init;
	}

	/// <summary>
	/// Maps input_value onto the curve's x axis by dividing by x_value_scale, then scales the
	/// curve's output by y_value_scale. Without looping, x is capped at 1, so inputs beyond one x
	/// scale give the curve's value at 1. With looping, the curve repeats: each whole period adds
	/// the value at 1, and the remainder is sampled from the start of the curve. Example: input 25,
	/// x scale 10, y scale 3, curve(1) = 1, curve(0.5) = 0.4 gives 1 * 2 * 3 + 0.4 * 3 = 7.2.
	/// </summary>
	private static float getRetValue(int input_value, AnimationCurve graph, float x_value_scale, float y_value_scale, bool is_loop)
	{
		float result = 0f;
		// Float division: with x_value_scale 0, a positive input gives +Infinity, and in the
		// non-loop branch that is capped to 1 below.
		float num = (float)input_value / x_value_scale;
		if (is_loop)
		{
			// The cast truncates toward zero, so for -0.5 the whole part is 0, not -1.
			int num2 = (int)num;
			// Value accumulated by complete periods, each worth the curve's height at x = 1, times
			// the y scale.
			float num3 = graph.Evaluate(1f) * (float)num2 * y_value_scale;
			// True for any non-negative x; it is false only when x is negative and not a whole
			// number, because truncation toward zero leaves a negative remainder.
			if (num - (float)num2 >= 0f)
			{
				// Keeps only the fractional part, for example 2.5 becomes 0.5, so the curve is
				// sampled within its first period.
				num -= (float)num2;
				float num4 = graph.Evaluate(num);
				result = num3 + num4 * y_value_scale;
			}
			else
			{
				// Negative x is sampled directly without removing whole periods. For example, -0.5
				// evaluates the curve at -0.5 and adds nothing from num3, since the whole part is
				// 0.
				float num4 = graph.Evaluate(num);
				result = num3 + num4 * y_value_scale;
			}
		}
		else
		{
			// Only an upper cap applies: x above 1 is held at 1, while negative x is passed to
			// Evaluate unchanged.
			if (num > 1f)
			{
				num = 1f;
			}
			result = graph.Evaluate(num) * y_value_scale;
		}
		return result;
	}

	/// <summary>
	/// Returns the list itself rather than a copy, so any change a caller makes alters what
	/// get_Hero_Value searches.
	/// </summary>
	public List<StatGraphHeroDataElement> GetHeroList()
	{
		return _list_hero_graph;
	}

	/// <summary>
	/// Direct accessors for the four equipment elements that get_weapon_Value and get_armor_Value
	/// select by key.
	/// </summary>
	public StatGraphWeaponDataElement GetHero1Weapon()
	{
		return _hero_1_weapon;
	}

	public StatGraphArmorDataElement GetHero1Armor()
	{
		return _hero_1_armor;
	}

	public StatGraphWeaponDataElement GetHero2Weapon()
	{
		return _hero_2_weapon;
	}

	public StatGraphArmorDataElement GetHero2Armor()
	{
		return _hero_2_armor;
	}

	/// <summary>
	/// Returns the live monster list; adding or removing entries changes the results of
	/// get_Monster_Value.
	/// </summary>
	public List<StatGraphMonsterDataElement> GetMonsterList()
	{
		return _list_monster_graph;
	}
}
