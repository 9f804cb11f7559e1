/*
 * Static helpers that read game tables through MainGame.Inst.GetScriptableObject and player
 * progress through SavedData.Inst, and turn them into what other systems need: localized text,
 * configured projectiles and UI effects, the monster resources a stage spawns, encoded stage
 * indices, appearance part names chosen by upgrade points, net_common structs built from saved
 * data and written back into it, mail strings, the daily reward check, and hero stats with pet and
 * item bonuses. Init has to run before GetText yields anything but an empty string.
 * GetDataMail_ToArray and GetDataMail_ToString reuse static buffers, so each call overwrites what
 * the previous call left in them. The methods that take server data write into SavedData and then
 * persist it with SaveAll.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

using DevelopeCommon;
using System.Globalization;

/// <summary>
/// A static class, so its three fields are shared by every caller; being static and non-generic is
/// also what lets it host the DateTime extension method GetWeekNumberOfMonth.
/// </summary>
public static class HelperClass
{
    /// <summary>
    /// Text table cached by Init; it stays null until then, and GetText checks it so that it
    /// returns an empty string instead of failing.
    /// </summary>
    private static Scriptable_Text _scriptable_text = null;
    /// <summary>
    /// Scratch list that GetDataMail_ToArray clears and refills on every call; callers only ever
    /// get a copy of it through ToArray.
    /// </summary>
    private static List<Data_Mail> _list_data_mail = new List<Data_Mail>();
    /// <summary>
    /// Scratch builder for GetDataMail_ToString, reset by setting Length to 0 instead of allocating
    /// a new one; 500 is only the starting capacity and it grows for longer mail strings.
    /// </summary>
    private static StringBuilder _sb_data_mail = new StringBuilder(500);

	#region HelperClass Functions

    /// <summary>
    /// Has to run once MainGame.Inst can supply the "text" table; calling it again simply re-reads
    /// the table. If the object stored under "text" is not a Scriptable_Text, the as-cast leaves
    /// the field null and GetText keeps returning empty strings.
    /// </summary>
    public static void Init()
    {
        _scriptable_text = MainGame.Inst.GetScriptableObject("text") as Scriptable_Text;
    }
    /// <summary>
    /// Looks up the text for an enum key and turns the two-character sequence backslash plus n
    /// stored in the table into a real line break, so an entry typed as Line1\nLine2 displays on
    /// two lines.
    /// </summary>
    public static string GetText(ENUM_TEXT enum_text)
    {
        // Covers calls made before Init, or after an Init whose cast produced null.
        if(_scriptable_text == null)
        {
            return string.Empty;
        }

        string return_str = _scriptable_text.GetText(enum_text);
        // Replace returns a new string, so the text held by the table keeps its escaped form and
        // the conversion is redone on every call.
        return_str = return_str.Replace("\\n", "\n");
        
        return return_str;
    }

    /// <summary>
    /// String overload for callers that hold the key name rather than the enum value. Enum.Parse
    /// here is case-sensitive and throws ArgumentException for a name that is not an ENUM_TEXT
    /// member, so only exact member names work.
    /// </summary>
    public static string GetText(string enum_str)
    {
        ENUM_TEXT enum_text = (ENUM_TEXT)Enum.Parse(typeof(ENUM_TEXT), enum_str);
        return GetText(enum_text);
    }

	/// <summary>
	/// Plays a named effect over a UI element: the effect comes from FxEffectManager, is
	/// re-parented under the third UI root layer, moved to the "NGUI3" layer and started at the
	/// element's world position.
	/// </summary>
	public static void PlayUIFx(GameObject go, string fx_name)
	{
		FxMakerController fx = FxEffectManager.Inst.GetFx(fx_name);
        // Re-parenting happens before the layer change and before Play, so the effect is already
        // part of the UI root hierarchy when it starts.
        fx.transform.parent = MainGame.Inst._ui_root_layer_3.transform;
		
		// The layer is looked up by name on every call; Unity's NameToLayer returns -1 when no
		// layer of that name exists.
		DevCommon.ChangeAllLayers(fx.gameObject, LayerMask.NameToLayer("NGUI3"));
		// The world position of go is passed, not a local one, so the effect lands over the
		// element however deeply it is nested in the UI.
		fx.Play(go.transform.position);
	}
	#endregion

   
    #region HIT EFFECT

    /// <summary>
    /// Builds a projectile that carries a status effect in three steps: find the row for the id in
    /// the "projectile" table, take a projectile for that row's resource_object_id and configure it
    /// from the row, then look up the status effect property row and register it as the sender
    /// property together with the owner's object type.
    /// </summary>
    public static Projectile GetStatusEffectProjectile(IStatCommon parent_stat_common, string _projectile_id, OBJECT_TYPE parent_object_type)
    {
        // Tables are fetched by name on every call here, unlike the text table, which Init caches
        // once.
        Scriptable_Projectile scriptable_projectile = MainGame.Inst.GetScriptableObject("projectile") as Scriptable_Projectile;
        Scriptable_Projectile_Element projectile_ele = scriptable_projectile.GetElement(_projectile_id);

        // Instances are requested by resource_object_id, so several projectile rows that share a
        // resource get the same kind of object and differ only through what SetInfo applies.
        Projectile projectile = ProjectileManager.Inst.GetProjectile(projectile_ele.resource_object_id);
        projectile.SetInfo(parent_stat_common, projectile_ele);
        // is_instant_stop is copied as its own step after SetInfo has run.
        projectile.IsInstantStop = projectile_ele.is_instant_stop;

        Scriptable_StatusEffect_Property scriptable_status_effect_property =
            MainGame.Inst.GetScriptableObject("status_effect_property") as Scriptable_StatusEffect_Property;
        // Status_Effect_Id is read from the projectile only after SetInfo has run, so this lookup
        // uses whatever value the projectile holds at that point; swapping the two steps would
        // change which id is looked up.
        Scriptable_StatusEffect_Property_Element status_effect_property_ele = scriptable_status_effect_property.GetElement(projectile.Status_Effect_Id);
        // parent_object_type is passed straight through to the sender property.
        projectile.SetStatusEffectSenderProperty(status_effect_property_ele, parent_object_type);

        return projectile;
    }

	#endregion

    /// <summary>
    /// Collects the distinct monster resource ids the current mode will spawn, in first-seen order.
    /// Boss raid reads the boss row for BOSS_STAGE_NUM and its one spawn group; every other game
    /// mode reads the normal stage row for STAGE_NORMAL and its spawn group slots.
    /// </summary>
    public static IList<string> GetMonsterNamesToSpawn()
    {
        List<string> monster_names = new List<string>();

        if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
        {
            Scriptable_Stage_Boss scriptable_stage_boss = MainGame.Inst.GetScriptableObject("stage_boss") as Scriptable_Stage_Boss;
            // Boss stage ids are built from the number, so a BOSS_STAGE_NUM of 3 gives "s_boss_3".
            string stage_boss_id = string.Format("s_boss_{0}", StaticClass_InGame.BOSS_STAGE_NUM);
            Scriptable_Stage_Boss_Element stage_boss_ele = scriptable_stage_boss.GetElement(stage_boss_id);
            // The boss resource is added first and without a duplicate check, so in boss raid mode
            // it is always at index 0 of the result.
            monster_names.Add(stage_boss_ele.boss_res);

            Scriptable_Spawn_Monsters scriptable_spawn_monsters = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;
            // Only the single spawn group named by the boss row's spawn_monster field is read in
            // this mode.
            Scriptable_Spawn_Monsters_Element spawn_monsters_ele = scriptable_spawn_monsters.GetElement(stage_boss_ele.spawn_monster);

            for (int i = 0; i < spawn_monsters_ele._arr_infos.Length; i++)
            {
                string obj_id = spawn_monsters_ele._arr_infos[i].obj_id;
                // The Contains check keeps each id once; a group that lists the same obj_id twice,
                // or repeats the boss resource, adds nothing new.
                if (!monster_names.Contains(obj_id))
                {
                    monster_names.Add(obj_id);
                }
            }
        }
        else
        {
            Scriptable_Stage scriptable_stage = MainGame.Inst.GetScriptableObject("stage") as Scriptable_Stage;
            Scriptable_Stage_Element stage_ele = scriptable_stage.GetElement(StaticClass_InGame.STAGE_NORMAL);

            // A stage row has five fixed spawn group slots; null or empty slots are skipped so
            // only filled groups are looked up. For example, slots "g1", "", "g3", null, ""
            // produce the ids g1 and g3.
            List<string> spawn_monsters_ids = new List<string>();
            if (!string.IsNullOrEmpty(stage_ele.spawn_monsters_1))
                spawn_monsters_ids.Add(stage_ele.spawn_monsters_1);
            if (!string.IsNullOrEmpty(stage_ele.spawn_monsters_2))
                spawn_monsters_ids.Add(stage_ele.spawn_monsters_2);
            if (!string.IsNullOrEmpty(stage_ele.spawn_monsters_3))
                spawn_monsters_ids.Add(stage_ele.spawn_monsters_3);
            if (!string.IsNullOrEmpty(stage_ele.spawn_monsters_4))
                spawn_monsters_ids.Add(stage_ele.spawn_monsters_4);
            if (!string.IsNullOrEmpty(stage_ele.spawn_monsters_5))
                spawn_monsters_ids.Add(stage_ele.spawn_monsters_5);

            Scriptable_Spawn_Monsters scriptable_spawn_monsters = MainGame.Inst.GetScriptableObject("spawn_monsters") as Scriptable_Spawn_Monsters;

            // Groups are merged in slot order, and an id found in several groups keeps the
            // position of its first occurrence.
            for (int i = 0; i < spawn_monsters_ids.Count; i++)
            {
                Scriptable_Spawn_Monsters_Element spawn_monsters_ele = scriptable_spawn_monsters.GetElement(spawn_monsters_ids[i]);

                for (int j = 0; j < spawn_monsters_ele._arr_infos.Length; j++)
                {
                    string obj_id = spawn_monsters_ele._arr_infos[j].obj_id;
                    if (!monster_names.Contains(obj_id))
                    {
                        monster_names.Add(obj_id);
                    }
                }
            }
        }

        // A new list is built on every call, so callers may change the result without affecting
        // other calls.
        return monster_names;
    }

    /// <summary>
    /// Encodes a stage as difficulty * 600 + map * 100 + stage_count, using the in-game
    /// DIFFICULTY_INDEX and MAP_INDEX. For example, difficulty 2, map 3 and stage 7 give 1200 + 300
    /// + 7 = 1507. Each index maps to one distinct number only while stage_count stays below 100
    /// and the map index below 6.
    /// </summary>
    public static int GetSelectedStageByStageInput(int stage_count)
    {
        int selected_stage = StaticClass_InGame.DIFFICULTY_INDEX * 6 * 100 + StaticClass_InGame.MAP_INDEX * 100 + stage_count;
        return selected_stage;
    }

    /// <summary>
    /// Same encoding as GetSelectedStageByStageInput, but from saved progress: the current
    /// difficulty picks which of the three map and stage field pairs (_n, _d, _h) is used. For
    /// example, difficulty 1 with current_map_index_d 2 and current_stage_index_d 4 gives 600 + 200
    /// + 4 = 804.
    /// </summary>
    public static int GetCurrentStageToConvertedToalStageIndex()
    {
        int total_stage_index = 0;
        // Reads the saved progress, not the in-game selection that GetSelectedStageByStageInput
        // uses.
        GameStat game_stat = SavedData.Inst._game_stat;

        // Only difficulties 0, 1 and 2 have a case; any other value matches none of them and the
        // method returns 0.
        switch (game_stat.current_difficulty_index)
        {
            case 0:
                // With difficulty 0 the first term is 0, so the result is just map * 100 + stage,
                // for example 3 * 100 + 5 = 305.
                total_stage_index = game_stat.current_difficulty_index * 6 * 100 + game_stat.current_map_index_n * 100 + game_stat.current_stage_index_n;
                break;
            case 1:
                total_stage_index = game_stat.current_difficulty_index * 6 * 100 + game_stat.current_map_index_d * 100 + game_stat.current_stage_index_d;
                break;
            case 2:
                total_stage_index = game_stat.current_difficulty_index * 6 * 100 + game_stat.current_map_index_h * 100 + game_stat.current_stage_index_h;
                break;
        }

        return total_stage_index;
    }

    /// <summary>
    /// The same formula applied to explicit arguments, with no range checks; for example (0, 5, 12)
    /// gives 512 and (2, 0, 1) gives 1201.
    /// </summary>
    public static int GetCurrentStageToConvertedToalStageIndexByInput(int difficultiy_index, int map_index, int stage_index)
    {
        return difficultiy_index * 6 * 100 + map_index * 100 + stage_index;
    }
	    
    /// <summary>
    /// Picks the weapon model resource for a PVP opponent from the named weapon parts table, using
    /// the upgrade points in the opponent's hero info rather than local save data. It follows the
    /// same selection rule as GetWeaponPartsName.
    /// </summary>
    public static string GetPVPWeaponPartsName(string weapon_scriptable_object_name, net_common.ST_Hero_Info hero_info)
    {
        Scriptable_Weapon_Parts scriptable_weapon_parts = MainGame.Inst.GetScriptableObject(weapon_scriptable_object_name) as Scriptable_Weapon_Parts;
        Scriptable_Weapon_Parts_Element[] weapon_parts_eles = scriptable_weapon_parts.GetArray();
        int weapon_stat_upgrade_point = hero_info.weapon_stat_point;
        // The last row is the default, kept when the points exceed every row's upgrade_count. An
        // empty table makes this index -1 and throws before any search.
        string result_parts_name = weapon_parts_eles[weapon_parts_eles.Length - 1].res_name;

        // Takes the first row in array order whose upgrade_count is at least the points. For
        // example, with counts 10, 20, 30: 15 points pick the second row, exactly 10 points pick
        // the first because the test is <=, and 35 points match nothing and keep the last row.
        for (int i = 0; i < weapon_parts_eles.Length; i++)
        {
            if (weapon_stat_upgrade_point <= weapon_parts_eles[i].upgrade_count)
            {
                result_parts_name = weapon_parts_eles[i].res_name;
                break;
            }
        }

        // Debug check that the chosen row has a non-empty res_name; result_parts_name is not
        // reassigned after it, so the return value is the same either way.
        DevDebug.Assert(result_parts_name != string.Empty, "Error : {0} : weapon_stat_upgrade_point = {1}", weapon_scriptable_object_name, weapon_stat_upgrade_point);

        return result_parts_name;
    }
    
    /// <summary>
    /// Same threshold search as GetPVPWeaponPartsName for the local player: the table name picks
    /// the weapon family, while weapon_stat_point of the hero currently selected in SavedData picks
    /// the row.
    /// </summary>
    public static string GetWeaponPartsName(string weapon_scriptable_object_name)
    {
        Scriptable_Weapon_Parts scriptable_weapon_parts = 
            MainGame.Inst.GetScriptableObject(weapon_scriptable_object_name) as Scriptable_Weapon_Parts;
        Scriptable_Weapon_Parts_Element[] weapon_parts_eles = scriptable_weapon_parts.GetArray();
        int weapon_stat_upgrade_point = SavedData.Inst.GetCurSelectedHeroStat().weapon_stat_point;

        // The last row is the fallback for points above every threshold, as in the PVP variant.
        string result_parts_name = weapon_parts_eles[weapon_parts_eles.Length - 1].res_name;

        for (int i = 0; i < weapon_parts_eles.Length; i++)
        {
            if (weapon_stat_upgrade_point <= weapon_parts_eles[i].upgrade_count)
            {
                result_parts_name = weapon_parts_eles[i].res_name;
                break;
            }
        }

        DevDebug.Assert(result_parts_name != string.Empty, "Error : {0} : weapon_stat_upgrade_point = {1}", weapon_scriptable_object_name, weapon_stat_upgrade_point);
        
        return result_parts_name;
    }
    
    /// <summary>
    /// Returns the effect column of the same row GetPVPWeaponPartsName would choose for these
    /// inputs, so the model and its effect come from one tier. There is no assert here, so an empty
    /// effect is returned as it is.
    /// </summary>
    public static string GetPVPWeaponPartsEffectName(string weapon_scriptable_object_name, net_common.ST_Hero_Info hero_info)
    {
        Scriptable_Weapon_Parts scriptable_weapon_parts = MainGame.Inst.GetScriptableObject(weapon_scriptable_object_name) as Scriptable_Weapon_Parts;
        Scriptable_Weapon_Parts_Element[] weapon_parts_eles = scriptable_weapon_parts.GetArray();
        int weapon_stat_upgrade_point = hero_info.weapon_stat_point;

        string result_parts_name = weapon_parts_eles[weapon_parts_eles.Length - 1].effect;

        for (int i = 0; i < weapon_parts_eles.Length; i++)
        {
            if (weapon_stat_upgrade_point <= weapon_parts_eles[i].upgrade_count)
            {
                result_parts_name = weapon_parts_eles[i].effect;
                break;
            }
        }

        return result_parts_name;
    }
    
    /// <summary>
    /// Effect counterpart of GetWeaponPartsName for the selected hero, with the same
    /// first-row-at-or-above rule and the last row as fallback.
    /// </summary>
    public static string GetWeaponPartsEffectName(string weapon_scriptable_object_name)
    {
        Scriptable_Weapon_Parts scriptable_weapon_parts =
            MainGame.Inst.GetScriptableObject(weapon_scriptable_object_name) as Scriptable_Weapon_Parts;
        Scriptable_Weapon_Parts_Element[] weapon_parts_eles = scriptable_weapon_parts.GetArray();
        int weapon_stat_upgrade_point = SavedData.Inst.GetCurSelectedHeroStat().weapon_stat_point;

        string result_parts_name = weapon_parts_eles[weapon_parts_eles.Length - 1].effect;

        for (int i = 0; i < weapon_parts_eles.Length; i++)
        {
            if (weapon_stat_upgrade_point <= weapon_parts_eles[i].upgrade_count)
            {
                result_parts_name = weapon_parts_eles[i].effect;
                break;
            }
        }

        return result_parts_name;
    }
    
    /// <summary>
    /// Chooses an armor resource for a PVP opponent: one row is selected by the opponent's
    /// armor_stat_point, then the requested part type picks its upper, lower or hair column.
    /// </summary>
    public static string GetPVPArmorPartsName(string equip_scriptable_object_name, EQUIP_PART_TYPE equip_part_type, net_common.ST_Hero_Info hero_info)
    {
        Scriptable_Equip_Parts scriptable_equip_parts = MainGame.Inst.GetScriptableObject(equip_scriptable_object_name) as Scriptable_Equip_Parts;
        Scriptable_Equip_Parts_Element[] armor_parts_eles = scriptable_equip_parts.GetArray();
        int armor_stat_upgrade_point = hero_info.armor_stat_point;

        // All three columns are read from the same row, so up, down and hair always come from one
        // upgrade tier.
        string result_parts_name_up = armor_parts_eles[armor_parts_eles.Length - 1].res_name_up;
        string result_parts_name_down = armor_parts_eles[armor_parts_eles.Length - 1].res_name_down;
        string result_parts_name_hair = armor_parts_eles[armor_parts_eles.Length - 1].res_name_hair;

        // Same rule as the weapon lookups: the first row whose upgrade_count is at least the
        // points, otherwise the last row.
        for (int i = 0; i < armor_parts_eles.Length; i++)
        {
            if (armor_stat_upgrade_point <= armor_parts_eles[i].upgrade_count)
            {
                result_parts_name_up = armor_parts_eles[i].res_name_up;
                result_parts_name_down = armor_parts_eles[i].res_name_down;
                result_parts_name_hair = armor_parts_eles[i].res_name_hair;
                break;
            }
        }

        // Only UP, DOWN and HAIR have a column; any other part type gets an empty string, after
        // the full search has already run.
        if(equip_part_type == EQUIP_PART_TYPE.UP)
        {
            return result_parts_name_up;
        }
        else if(equip_part_type == EQUIP_PART_TYPE.DOWN)
        {
            return result_parts_name_down;
        }
        else if(equip_part_type == EQUIP_PART_TYPE.HAIR)
        {
            return result_parts_name_hair;
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Local-player counterpart of GetPVPArmorPartsName, reading armor_stat_point from the hero
    /// currently selected in SavedData.
    /// </summary>
    public static string GetArmorPartsName(string equip_scriptable_object_name, EQUIP_PART_TYPE equip_part_type)
    {
        Scriptable_Equip_Parts scriptable_equip_parts = 
            MainGame.Inst.GetScriptableObject(equip_scriptable_object_name) as Scriptable_Equip_Parts;
        Scriptable_Equip_Parts_Element[] armor_parts_eles = scriptable_equip_parts.GetArray();
        int armor_stat_upgrade_point = SavedData.Inst.GetCurSelectedHeroStat().armor_stat_point;

        string result_parts_name_up = armor_parts_eles[armor_parts_eles.Length - 1].res_name_up;
        string result_parts_name_down = armor_parts_eles[armor_parts_eles.Length - 1].res_name_down;
        string result_parts_name_hair = armor_parts_eles[armor_parts_eles.Length - 1].res_name_hair;

        for (int i = 0; i < armor_parts_eles.Length; i++)
        {
            if (armor_stat_upgrade_point <= armor_parts_eles[i].upgrade_count)
            {
                result_parts_name_up = armor_parts_eles[i].res_name_up;
                result_parts_name_down = armor_parts_eles[i].res_name_down;
                result_parts_name_hair = armor_parts_eles[i].res_name_hair;
                break;
            }
        }

        if (equip_part_type == EQUIP_PART_TYPE.UP)
        {
            return result_parts_name_up;
        }
        else if (equip_part_type == EQUIP_PART_TYPE.DOWN)
        {
            return result_parts_name_down;
        }
        else if (equip_part_type == EQUIP_PART_TYPE.HAIR)
        {
            return result_parts_name_hair;
        }

        return string.Empty;
    }

	 
	/// <summary>
	/// Returns the spirit a pet upgrade needs at pet_level, using the level directly as the row key
	/// in the "pet_upgrade_spirit" table.
	/// </summary>
	public static int GetPetCost(int pet_level)
	{
		Scriptable_Pet_Upgrade_Spirit scriptable_pet_upgrade_spirit = MainGame.Inst.GetScriptableObject("pet_upgrade_spirit") as Scriptable_Pet_Upgrade_Spirit;
		Scriptable_Pet_Upgrade_Spirit_Element scriptable_pet_upgrade_spirit_ele = scriptable_pet_upgrade_spirit.GetElement(pet_level);
		int require_spirit = scriptable_pet_upgrade_spirit_ele.required_spirit;
		
		return require_spirit;
	}

    /// <summary>
    /// Switches the main hero between automatic and manual control. The hero's controller changes
    /// at once, while the menu's auto indicator and the follow-up state are applied in a callback
    /// after a 0.1 delay through DelayFunCallScale.
    /// </summary>
    public static void SetAutoController(bool is_auto)
    {
        if (is_auto)
        {
			MainGame.Inst.HeroMain.SetAutoController(true);
            
            // A fresh DelayParam is passed, but neither callback reads its param argument.
            DelayFunCallScale.Inst.CallBack(0.1f,new DelayParam(),
             (param) => 
             {
                 // The game state is fetched inside the callback, when it fires, not when
                 // SetAutoController was called.
                 var stat_game = (StateGame)MainGame.Inst.GetState(CONSTANT.STATE_GAME);

                 stat_game.GetMenuGame().SetAutoBlink(true);
                 
                 // Auto mode starts aimed at the nearest monster as found when the callback runs;
                 // with no monster the target is set to null.
                 MainGame.Inst.HeroMain.SetAutoTargetTm(MonsterSpawnManager.Inst.NearestMonster != null ?
                    MonsterSpawnManager.Inst.NearestMonster.TransformRef : null);
             });
        }
        else
        {
            MainGame.Inst.HeroMain.SetAutoController(false);


            DelayFunCallScale.Inst.CallBack(0.1f, new DelayParam(),
                (param) =>
                {
                    var stat_game = (StateGame)MainGame.Inst.GetState(CONSTANT.STATE_GAME);
                    stat_game.GetMenuGame().SetAutoBlink(false);
                    // The move direction is reset in the delayed callback, 0.1 after the
                    // controller switch, not at the moment of switching.
                    MainGame.Inst.HeroMain.Move_Dir = DIR.CENTER;
                });
        }
    }
    
	#region NET Common
	
    /// <summary>
    /// Packs the local user and progress data into a fresh ST_User_Info for the network layer;
    /// UpdateLocalSavedUserIinfoFromServer is its inverse for the fields both sides share.
    /// </summary>
    public static net_common.ST_User_Info GetUserInfoStruct()
    {
        net_common.ST_User_Info user_info = new net_common.ST_User_Info();

        user_info.user_index = SavedData.Inst._user_stat.user_index;
        user_info.user_id = SavedData.Inst._user_stat.user_id;
        user_info.nick_name = SavedData.Inst._user_stat.nick_name;
        user_info.guest_id = SavedData.Inst._user_stat.guest_id;
        user_info.version = SavedData.Inst._user_stat.version;
        user_info.spirit = SavedData.Inst._user_stat.spirit_count;
        user_info.crown = SavedData.Inst._user_stat.crown;
        user_info.heart = SavedData.Inst._user_stat.heart;
        user_info.fire_elemental = SavedData.Inst._user_stat.fire_elemental;
        user_info.wind_elemental = SavedData.Inst._user_stat.wind_elemental;
        user_info.earth_elemental = SavedData.Inst._user_stat.earth_elemental;
        user_info.consume_spirit = SavedData.Inst._user_stat.consume_spirit;
        user_info.consume_exp = SavedData.Inst._user_stat.consume_exp;
        user_info.consume_grinder = SavedData.Inst._user_stat.consume_grinder;
        user_info.consume_refine_kit = SavedData.Inst._user_stat.consume_refine_kit;
        user_info.pet_1_level = SavedData.Inst._user_stat.pet_1_level;
        user_info.pet_2_level = SavedData.Inst._user_stat.pet_2_level;
        user_info.pet_3_level = SavedData.Inst._user_stat.pet_3_level;
        user_info.pet_4_level = SavedData.Inst._user_stat.pet_4_level;
        user_info.mail = SavedData.Inst._user_stat.mail;
        // gcm_id comes from StaticClass, not from the saved user stats, and the inverse method
        // does not write it back.
        user_info.gcm_id = StaticClass.GCM_REGISTRATION_ID;
        user_info.ABC_count = SavedData.Inst._user_stat.ABC_count;
        user_info.ABC_win = SavedData.Inst._user_stat.ABC_win;
        // The clear_* fields are filled from the current_* progress indices of each difficulty (n,
        // d, h), with stage and map kept separate.
        user_info.clear_stage_n = SavedData.Inst._game_stat.current_stage_index_n;
        user_info.clear_map_n = SavedData.Inst._game_stat.current_map_index_n;
        user_info.clear_stage_d = SavedData.Inst._game_stat.current_stage_index_d;
        user_info.clear_map_d = SavedData.Inst._game_stat.current_map_index_d;
        user_info.clear_stage_h = SavedData.Inst._game_stat.current_stage_index_h;
        user_info.clear_map_h = SavedData.Inst._game_stat.current_map_index_h;

        // Infinity mode records come from the game stats, not the user stats.
        user_info.infinity_time = SavedData.Inst._game_stat.infinity_time;
        user_info.infinity_combo = SavedData.Inst._game_stat.infinity_combo;
        user_info.infinity_stage = SavedData.Inst._game_stat.infinity_stage;
    
        return user_info;
    }

    /// <summary>
    /// Overwrites the local user and progress fields with the server's values and then persists
    /// them with SaveAll; any saved field not listed here keeps its local value.
    /// </summary>
    public static void UpdateLocalSavedUserIinfoFromServer(net_common.ST_User_Info user_info)
    {
        SavedData.Inst._user_stat.user_index = user_info.user_index;
        SavedData.Inst._user_stat.user_id = user_info.user_id;
        SavedData.Inst._user_stat.nick_name = user_info.nick_name;
        SavedData.Inst._user_stat.guest_id = user_info.guest_id;
        SavedData.Inst._user_stat.version = user_info.version;
        SavedData.Inst._user_stat.spirit_count = user_info.spirit;
        SavedData.Inst._user_stat.crown = user_info.crown;
        SavedData.Inst._user_stat.heart = user_info.heart;
        SavedData.Inst._user_stat.fire_elemental = user_info.fire_elemental;
        SavedData.Inst._user_stat.wind_elemental = user_info.wind_elemental;
        SavedData.Inst._user_stat.earth_elemental = user_info.earth_elemental;
        SavedData.Inst._user_stat.consume_spirit = user_info.consume_spirit;
        SavedData.Inst._user_stat.consume_exp = user_info.consume_exp;
        SavedData.Inst._user_stat.consume_grinder = user_info.consume_grinder;
        SavedData.Inst._user_stat.consume_refine_kit = user_info.consume_refine_kit;
        SavedData.Inst._user_stat.pet_1_level = user_info.pet_1_level;
        SavedData.Inst._user_stat.pet_2_level = user_info.pet_2_level;
        SavedData.Inst._user_stat.pet_3_level = user_info.pet_3_level;
        SavedData.Inst._user_stat.pet_4_level = user_info.pet_4_level;
        // The mail string is stored exactly as received; GetDataMail_ToArray later parses it from
        // _user_stat.mail.
        SavedData.Inst._user_stat.mail = user_info.mail;
        SavedData.Inst._user_stat.ABC_count = user_info.ABC_count;
        SavedData.Inst._user_stat.ABC_win = user_info.ABC_win;
        SavedData.Inst._game_stat.current_stage_index_n = user_info.clear_stage_n;
        SavedData.Inst._game_stat.current_map_index_n = user_info.clear_map_n;
        SavedData.Inst._game_stat.current_stage_index_d = user_info.clear_stage_d;
        SavedData.Inst._game_stat.current_map_index_d = user_info.clear_map_d;
        SavedData.Inst._game_stat.current_stage_index_h = user_info.clear_stage_h;
        SavedData.Inst._game_stat.current_map_index_h = user_info.clear_map_h;

        SavedData.Inst._game_stat.infinity_time = user_info.infinity_time;
        SavedData.Inst._game_stat.infinity_combo = user_info.infinity_combo;
        SavedData.Inst._game_stat.infinity_stage = user_info.infinity_stage;

        // SaveAll is called after every assignment above, so what it saves includes all of them.
        SavedData.Inst.SaveAll();
    }
    
    /// <summary>
    /// Builds a ST_Hero_Info from the saved stats of one hero: FIGHTER reads _hero_stat_1 and
    /// ASSASSIN reads _hero_stat_2. For any other type the struct is returned as constructed, with
    /// no field assigned here.
    /// </summary>
    public static net_common.ST_Hero_Info GetHeroInfoStruct(HERO_TYPE hero_type)
    {
        net_common.ST_Hero_Info hero_info = new net_common.ST_Hero_Info();

        if (hero_type == HERO_TYPE.FIGHTER)
        {
            hero_info.user_index = SavedData.Inst._user_stat.user_index;
            // hero_type is stored as the enum's integer value.
            hero_info.hero_type = (int)hero_type;
            hero_info.stat_enchant_count = SavedData.Inst._hero_stat_1.stat_enchant_count;
            hero_info.level_index = SavedData.Inst._hero_stat_1.level_index;
            hero_info.exp = SavedData.Inst._hero_stat_1.exp;
            hero_info.hp_stat_point = SavedData.Inst._hero_stat_1.hp_stat_point;
            hero_info.attack_stat_point = SavedData.Inst._hero_stat_1.attack_stat_point;
            hero_info.defence_stat_point = SavedData.Inst._hero_stat_1.defence_stat_point;
            hero_info.critical_ratio_stat_point = SavedData.Inst._hero_stat_1.critical_defence_ratio_point;
            hero_info.critical_probability_stat_point = SavedData.Inst._hero_stat_1.critical_probability_stat_point;
            hero_info.avoid_stat_point = SavedData.Inst._hero_stat_1.avoid_stat_point;
            hero_info.accuracy_stat_point = SavedData.Inst._hero_stat_1.accuracy_stat_point;
            hero_info.critical_defence_ratio_point = SavedData.Inst._hero_stat_1.critical_defence_ratio_point;
            hero_info.weapon_stat_point = SavedData.Inst._hero_stat_1.weapon_stat_point;
            hero_info.armor_stat_point = SavedData.Inst._hero_stat_1.armor_stat_point;

            // The six boss raids map by number: raid_N_challenge and raid_N_clear carry
            // stage_boss_N_challenge_count and stage_boss_N_clear_count.
            hero_info.raid_1_challenge = SavedData.Inst._hero_stat_1.stage_boss_1_challenge_count;
            hero_info.raid_1_clear = SavedData.Inst._hero_stat_1.stage_boss_1_clear_count;

            hero_info.raid_2_challenge = SavedData.Inst._hero_stat_1.stage_boss_2_challenge_count;
            hero_info.raid_2_clear = SavedData.Inst._hero_stat_1.stage_boss_2_clear_count;

            hero_info.raid_3_challenge = SavedData.Inst._hero_stat_1.stage_boss_3_challenge_count;
            hero_info.raid_3_clear = SavedData.Inst._hero_stat_1.stage_boss_3_clear_count;

            hero_info.raid_4_challenge = SavedData.Inst._hero_stat_1.stage_boss_4_challenge_count;
            hero_info.raid_4_clear = SavedData.Inst._hero_stat_1.stage_boss_4_clear_count;

            hero_info.raid_5_challenge = SavedData.Inst._hero_stat_1.stage_boss_5_challenge_count;
            hero_info.raid_5_clear = SavedData.Inst._hero_stat_1.stage_boss_5_clear_count;

            hero_info.raid_6_challenge = SavedData.Inst._hero_stat_1.stage_boss_6_challenge_count;
            hero_info.raid_6_clear = SavedData.Inst._hero_stat_1.stage_boss_6_clear_count;
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            // Same field mapping as the fighter branch, sourced from _hero_stat_2.
            hero_info.user_index = SavedData.Inst._user_stat.user_index;
            hero_info.hero_type = (int)hero_type;
            hero_info.stat_enchant_count = SavedData.Inst._hero_stat_2.stat_enchant_count;
            hero_info.level_index = SavedData.Inst._hero_stat_2.level_index;
            hero_info.exp = SavedData.Inst._hero_stat_2.exp;
            hero_info.hp_stat_point = SavedData.Inst._hero_stat_2.hp_stat_point;
            hero_info.attack_stat_point = SavedData.Inst._hero_stat_2.attack_stat_point;
            hero_info.defence_stat_point = SavedData.Inst._hero_stat_2.defence_stat_point;
            hero_info.critical_ratio_stat_point = SavedData.Inst._hero_stat_2.critical_defence_ratio_point;
            hero_info.critical_probability_stat_point = SavedData.Inst._hero_stat_2.critical_probability_stat_point;
            hero_info.avoid_stat_point = SavedData.Inst._hero_stat_2.avoid_stat_point;
            hero_info.accuracy_stat_point = SavedData.Inst._hero_stat_2.accuracy_stat_point;
            hero_info.critical_defence_ratio_point = SavedData.Inst._hero_stat_2.critical_defence_ratio_point;
            hero_info.weapon_stat_point = SavedData.Inst._hero_stat_2.weapon_stat_point;
            hero_info.armor_stat_point = SavedData.Inst._hero_stat_2.armor_stat_point;

            hero_info.raid_1_challenge = SavedData.Inst._hero_stat_2.stage_boss_1_challenge_count;
            hero_info.raid_1_clear = SavedData.Inst._hero_stat_2.stage_boss_1_clear_count;

            hero_info.raid_2_challenge = SavedData.Inst._hero_stat_2.stage_boss_2_challenge_count;
            hero_info.raid_2_clear = SavedData.Inst._hero_stat_2.stage_boss_2_clear_count;

            hero_info.raid_3_challenge = SavedData.Inst._hero_stat_2.stage_boss_3_challenge_count;
            hero_info.raid_3_clear = SavedData.Inst._hero_stat_2.stage_boss_3_clear_count;

            hero_info.raid_4_challenge = SavedData.Inst._hero_stat_2.stage_boss_4_challenge_count;
            hero_info.raid_4_clear = SavedData.Inst._hero_stat_2.stage_boss_4_clear_count;

            hero_info.raid_5_challenge = SavedData.Inst._hero_stat_2.stage_boss_5_challenge_count;
            hero_info.raid_5_clear = SavedData.Inst._hero_stat_2.stage_boss_5_clear_count;

            hero_info.raid_6_challenge = SavedData.Inst._hero_stat_2.stage_boss_6_challenge_count;
            hero_info.raid_6_clear = SavedData.Inst._hero_stat_2.stage_boss_6_clear_count;
        }
        
        return hero_info;
    }

    /// <summary>
    /// Applies both heroes from one server reply: the fighter into _hero_stat_1 and the assassin
    /// into _hero_stat_2, the same slots GetHeroInfoStruct reads, then saves once for both.
    /// </summary>
    public static void UpdateLocalSavedHeroInfoFromServer(net_common.ST_Hero_Info fighter_info, net_common.ST_Hero_Info assassin_info)
    {
        UpdateLocalSavedHeroStat(SavedData.Inst._hero_stat_1, fighter_info);
        UpdateLocalSavedHeroStat(SavedData.Inst._hero_stat_2, assassin_info);

        SavedData.Inst.SaveAll();
    }

    // critical_ratio_stat_point 는 GetHeroInfoStruct 가 critical_defence_ratio_point 로 보내므로 받지 않음
    static void UpdateLocalSavedHeroStat(HeroStat hero_stat, net_common.ST_Hero_Info hero_info)
    {
        // user_index and hero_type in the struct are not copied back; the caller chooses the
        // target HeroStat, so the struct's own hero_type is never consulted.
        hero_stat.stat_enchant_count = hero_info.stat_enchant_count;
        hero_stat.level_index = hero_info.level_index;
        hero_stat.exp = hero_info.exp;
        hero_stat.hp_stat_point = hero_info.hp_stat_point;
        hero_stat.attack_stat_point = hero_info.attack_stat_point;
        hero_stat.defence_stat_point = hero_info.defence_stat_point;
        hero_stat.critical_probability_stat_point = hero_info.critical_probability_stat_point;
        hero_stat.avoid_stat_point = hero_info.avoid_stat_point;
        hero_stat.accuracy_stat_point = hero_info.accuracy_stat_point;
        hero_stat.critical_defence_ratio_point = hero_info.critical_defence_ratio_point;
        hero_stat.weapon_stat_point = hero_info.weapon_stat_point;
        hero_stat.armor_stat_point = hero_info.armor_stat_point;

        // Reverse of the raid mapping in GetHeroInfoStruct: each raid_N field goes back into the
        // matching stage_boss_N count.
        hero_stat.stage_boss_1_challenge_count = hero_info.raid_1_challenge;
        hero_stat.stage_boss_1_clear_count = hero_info.raid_1_clear;
        hero_stat.stage_boss_2_challenge_count = hero_info.raid_2_challenge;
        hero_stat.stage_boss_2_clear_count = hero_info.raid_2_clear;
        hero_stat.stage_boss_3_challenge_count = hero_info.raid_3_challenge;
        hero_stat.stage_boss_3_clear_count = hero_info.raid_3_clear;
        hero_stat.stage_boss_4_challenge_count = hero_info.raid_4_challenge;
        hero_stat.stage_boss_4_clear_count = hero_info.raid_4_clear;
        hero_stat.stage_boss_5_challenge_count = hero_info.raid_5_challenge;
        hero_stat.stage_boss_5_clear_count = hero_info.raid_5_clear;
        hero_stat.stage_boss_6_challenge_count = hero_info.raid_6_challenge;
        hero_stat.stage_boss_6_clear_count = hero_info.raid_6_clear;
    }

	#endregion

    
    #region ----Daily Reward               
    /// <summary>
    /// Extension method giving the week of the month counted in Monday-based weeks, where week 1
    /// starts on the first Monday of the month and days before that Monday are counted from the
    /// previous month's first Monday. For example, in a month whose 1st is a Wednesday the first
    /// Monday is the 6th, so the 20th gives (20 - 6) / 7 + 1 = 3, while the 3rd is counted against
    /// the previous month.
    /// </summary>
    public static int GetWeekNumberOfMonth(this DateTime date)
    {
        // Drops the time of day so the difference below is a whole number of days.
        date = date.Date;
        DateTime firstMonthDay = new DateTime(date.Year, date.Month, 1);
        
        // (8 - DayOfWeek) % 7 is the number of days from the 1st to the first Monday, with Sunday
        // as 0: a Sunday 1st gives 1, Monday 0, Tuesday 6 and Saturday 2.
        DateTime firstMonthMonday = firstMonthDay.AddDays((8 - (int)firstMonthDay.DayOfWeek) % 7);
        if (firstMonthMonday > date)
        {
            // One step back is always enough: a date before this month's first Monday is at most
            // six days into the month, and the previous month's first Monday lies before it.
            firstMonthDay = firstMonthDay.AddMonths(-1);
            firstMonthMonday = firstMonthDay.AddDays((8 - (int)firstMonthDay.DayOfWeek) % 7);
        }
        // Integer division by 7 counts whole weeks since that Monday and the +1 makes the first
        // week 1; for example 13 days after the Monday gives 13 / 7 + 1 = 2.
        return (date - firstMonthMonday).Days / 7 + 1;
    }

    /// <summary>
    /// Decides whether a daily reward may be claimed now, by comparing today with the saved
    /// weekday, day of month and week number. It does not update those saved values; the only thing
    /// it may write is a reset of daily_reward_count.
    /// </summary>
    public static bool IsDailyReawardPossible()
    {
        // Uses DateTime.Now, so the answer follows the device's local clock and time zone.
        System.DateTime cur_refresh_time = System.DateTime.Now;
        System.DayOfWeek cur_day_of_week = cur_refresh_time.DayOfWeek;

        // 한 달 계산함수
        int week_of_month = GetWeekNumberOfMonth(cur_refresh_time);

        // With no saved weekday yet the reward is allowed straight away.
        if (!string.IsNullOrEmpty(SavedData.Inst._game_stat.saved_day_of_week))
        {
            // A new day requires both the weekday name and the day of month to differ from the
            // saved ones; saved Monday the 3rd against today Monday the 10th counts as the same
            // day, because the weekday name matches.
            bool is_refresh = false;
            
            // 요일횟수 초기화
            if (SavedData.Inst._game_stat.saved_day_of_week != cur_day_of_week.ToString()
                && SavedData.Inst._game_stat.saved_day != cur_refresh_time.Day)
            {
                // On a new day the weekly count resets only when the week number differs from
                // saved_week, and that reset is saved at once with SaveAll.
                if (week_of_month != SavedData.Inst._game_stat.saved_week)
                {
                    SavedData.Inst._game_stat.daily_reward_count = 0;
                    SavedData.Inst.SaveAll();
                }
                // A new day allows the reward whether or not the week changed.
                is_refresh = true;
            }
            
            if (is_refresh)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        // Reached only when a weekday has been saved and today does not count as a new day.
        return false;
    }
    #endregion

    /// <summary>
    /// Maps a collected currency to a REFRESH_UI_ALL broadcast whose payload names the counter that
    /// changed; item types other than CROWN, SPIRIT and HEART send nothing.
    /// </summary>
    public static void Refresh_Get_Item(ITEM_TYPE item_type)
    {
        if(item_type == ITEM_TYPE.CROWN)
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
        else if (item_type == ITEM_TYPE.SPIRIT)
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.SPIRIT);
        else if (item_type == ITEM_TYPE.HEART)
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.HEART);
    }

    /// <summary>
    /// Parses _user_stat.mail into Data_Mail records. The string holds entries separated by '/',
    /// each a mail type followed by item and count pairs separated by ','. For example,
    /// "archive,CROWN,10,HEART,2/" splits into "archive,CROWN,10,HEART,2" and an empty piece that
    /// is skipped; the first becomes mail_type "archive" with items "CROWN,10" and "HEART,2".
    /// </summary>
    public static Data_Mail[] GetDataMail_ToArray()
    {
        // The shared list is cleared first so that records from an earlier call are not returned
        // again.
        _list_data_mail.Clear();

        string mail_str = SavedData.Inst._user_stat.mail;

        // '/' 로 자르면 Data Mail개수
        string[] data_mail_member_list = mail_str.Split('/');

        // 쪼개진 배열 수 만큼 반복
        for (int i = 0; i < data_mail_member_list.Length; i++)
        {
            // 공백이면 skip
            if (string.IsNullOrEmpty(data_mail_member_list[i]))
                continue;

            // ','로 <타입, 아이템타입, 수량> 튜플정보 쪼개기
            string[] data_temp_member_list = data_mail_member_list[i].Split(',');
            
            // An entry has to hold one type plus complete pairs; with 5 fields this yields 2
            // pairs, read from indexes 1 and 2, then 3 and 4.
            int tuple_length = data_temp_member_list.Length;

            // 2로 나누면 튜플의 개수 (mail_type 한 칸은 나눗셈에서 버려짐)
            tuple_length /= 2;     // Item_type Count로 나누기

            // 리스트에 넣어줄 Data_Mail
            Data_Mail data_mail = new Data_Mail();

            // Data_Mail내부변수 mail type
            string mail_type = data_temp_member_list[0];
            // Index 0 is always the mail type, even when the entry has no items, in which case the
            // item list stays empty.
            data_mail.mail_type = mail_type;

            // tuple_length 만큼 루프돌아서 list_item add해주기
            int item_type_count_index = 1;

            for (int j = 0; j < tuple_length; j++)
            {
                string item_type = data_temp_member_list[item_type_count_index];
                // int.Parse throws FormatException on a non-numeric count, which aborts the whole
                // parse. Parsing also normalizes the text, so a count written as "007" is stored
                // back as "7".
                int item_count = int.Parse(data_temp_member_list[item_type_count_index + 1]);
                // Items are kept as "type,count" strings, the form GetDataMail_ToString writes
                // back out unchanged.
                string tuple_temp = item_type + "," + item_count;

                data_mail.item_list.Add(tuple_temp);

                item_type_count_index += 2;
            }

            _list_data_mail.Add(data_mail);    // 리스트에 추가
        }

        // ToArray copies the list, so the array the caller holds is unaffected when the next call
        // clears the shared list.
        return _list_data_mail.ToArray();
    }

    /// <summary>
    /// Inverse of GetDataMail_ToArray: writes each record as its mail type, then ",item" for every
    /// stored item string, then "/". For example, a record "archive" with items "CROWN,10" and
    /// "HEART,2" becomes "archive,CROWN,10,HEART,2/", which parses back to the same record.
    /// </summary>
    public static string GetDataMail_ToString(List<Data_Mail> list)
    {
        // The shared builder still holds the previous call's text, so its Length is set to 0
        // first; this empties it without releasing its buffer.
        _sb_data_mail.Length = 0;                // 스트링빌더 초기화

        int max_i = list.Count;

        for (int i = 0; i < max_i; i++)
        {
            int max_j = list[i].item_list.Count;

            _sb_data_mail.AppendFormat("{0}", list[i].mail_type); // mail_type ex) archive

            // j만큼 append
            for (int j = 0; j < max_j; j++)
            {
                string str_temp = list[i].item_list[j];

                _sb_data_mail.AppendFormat(",{0}", str_temp); // 데이터 입력
            }

            // Every record, the last one included, ends with '/', so any non-empty output ends in
            // '/' and the parser skips the empty piece this leaves after the last split.
            _sb_data_mail.AppendFormat("/");   // 쪼개질 위치 '/'
        }

        // An empty list produces an empty string.
        return _sb_data_mail.ToString();
    }


    /// <summary>
    /// Fills character_parts with the local hero's asset names: the bundle "ab_inst_pc", then
    /// weapon, weapon effect and three armor parts from the tables of the given hero type. The stat
    /// points behind those choices come from the hero currently selected in SavedData, whatever
    /// hero_type is passed.
    /// </summary>
    public static void ChangeMyHeroAppearence(HERO_TYPE hero_type, Character_Parts character_parts)
    {

        // The bundle name is set before the type check, so it is assigned even for hero types
        // neither branch handles.
        character_parts._asset_bundle_name = "ab_inst_pc";

        if (hero_type == HERO_TYPE.FIGHTER)
        {
            character_parts._ab_name_weapon = GetWeaponPartsName("weapon_fighter");
            character_parts._ab_weapon_effect_name = GetWeaponPartsEffectName("weapon_fighter");

            // Each armor part repeats the full table search; all three use the same
            // armor_stat_point, so they come from one tier.
            character_parts._ab_name_up = GetArmorPartsName("equip_fighter", EQUIP_PART_TYPE.UP);
            character_parts._ab_name_down = GetArmorPartsName("equip_fighter", EQUIP_PART_TYPE.DOWN);
            character_parts._ab_name_hair = GetArmorPartsName("equip_fighter", EQUIP_PART_TYPE.HAIR);
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            character_parts._ab_name_weapon = GetWeaponPartsName("weapon_assassin");
            character_parts._ab_weapon_effect_name = GetWeaponPartsEffectName("weapon_assassin");

            character_parts._ab_name_up = GetArmorPartsName("equip_assassin", EQUIP_PART_TYPE.UP);
            character_parts._ab_name_down = GetArmorPartsName("equip_assassin", EQUIP_PART_TYPE.DOWN);
            character_parts._ab_name_hair = GetArmorPartsName("equip_assassin", EQUIP_PART_TYPE.HAIR);
        }
    }

    
    /// <summary>
    /// PVP counterpart of ChangeMyHeroAppearence: same tables and bundle, but the upgrade points
    /// come from the opponent infos held in StaticClass_InGame, PVP_FIGHTER_INFO or
    /// PVP_ASSASSIN_INFO.
    /// </summary>
    public static void ChangeEnemyHeroAppearence(HERO_TYPE hero_type, Character_Parts character_parts)
    {
        character_parts._asset_bundle_name = "ab_inst_pc";

        if (hero_type == HERO_TYPE.FIGHTER)
        {
            character_parts._ab_name_weapon = GetPVPWeaponPartsName("weapon_fighter", StaticClass_InGame.PVP_FIGHTER_INFO);
            character_parts._ab_weapon_effect_name = GetPVPWeaponPartsEffectName("weapon_fighter", StaticClass_InGame.PVP_FIGHTER_INFO);
            
            character_parts._ab_name_up = GetPVPArmorPartsName("equip_fighter", EQUIP_PART_TYPE.UP, StaticClass_InGame.PVP_FIGHTER_INFO);
            character_parts._ab_name_down = GetPVPArmorPartsName("equip_fighter", EQUIP_PART_TYPE.DOWN, StaticClass_InGame.PVP_FIGHTER_INFO);
            character_parts._ab_name_hair = GetPVPArmorPartsName("equip_fighter", EQUIP_PART_TYPE.HAIR, StaticClass_InGame.PVP_FIGHTER_INFO);
        }
        else if (hero_type == HERO_TYPE.ASSASSIN)
        {
            character_parts._ab_name_weapon = GetPVPWeaponPartsName("weapon_assassin", StaticClass_InGame.PVP_ASSASSIN_INFO);
            character_parts._ab_weapon_effect_name = GetPVPWeaponPartsEffectName("weapon_assassin", StaticClass_InGame.PVP_ASSASSIN_INFO);

            character_parts._ab_name_up = GetPVPArmorPartsName("equip_assassin", EQUIP_PART_TYPE.UP, StaticClass_InGame.PVP_ASSASSIN_INFO);
            character_parts._ab_name_down = GetPVPArmorPartsName("equip_assassin", EQUIP_PART_TYPE.DOWN, StaticClass_InGame.PVP_ASSASSIN_INFO);
            character_parts._ab_name_hair = GetPVPArmorPartsName("equip_assassin", EQUIP_PART_TYPE.HAIR, StaticClass_InGame.PVP_ASSASSIN_INFO);
        }
    }


    /// <summary>
    /// Reads the saved level of one of the four pets; any other item type, NONE included, gives 0.
    /// </summary>
    private static int GetPetLevel(ITEM_TYPE pet_type)
    {
        int petLevel = 0;

        switch (pet_type)
        {
            case ITEM_TYPE.PET_1: petLevel = SavedData.Inst._user_stat.pet_1_level; break;
            case ITEM_TYPE.PET_2: petLevel = SavedData.Inst._user_stat.pet_2_level; break;
            case ITEM_TYPE.PET_3: petLevel = SavedData.Inst._user_stat.pet_3_level; break;
            case ITEM_TYPE.PET_4: petLevel = SavedData.Inst._user_stat.pet_4_level; break;
        }

        return petLevel;
    }


    /// <summary>
    /// Sets the live stats of a hero object from saved data in three passes whose order matters.
    /// First each core stat is set to its base value plus its equipment value. Then the equipped
    /// pet raises stats by a fraction of their current value, so it has to follow the first pass.
    /// Last, every consumable in CONSUME_ITEM_LIST writes its value to its stat.
    /// </summary>
    public static void SetHeroStat(HeroStat cur_selected_stat, IStatCommon i_stat_common)
    {
        //HP
        i_stat_common.SetFloatStat(STAT_TYPE.HP,
            Calc.GetHeroStatValue(STAT_TYPE.HP, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.HP, cur_selected_stat),
            true);
        //Critical Multiplier
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_RATIO,
            Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_RATIO, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, cur_selected_stat));
        //Critical Rate
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY,
            Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_PROBABILITY, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, cur_selected_stat));
        //Evasion
        i_stat_common.SetFloatStat(STAT_TYPE.AVOID,
            Calc.GetHeroStatValue(STAT_TYPE.AVOID, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.AVOID, cur_selected_stat));
        //Defense
        i_stat_common.SetFloatStat(STAT_TYPE.DEFENCE,
            Calc.GetHeroStatValue(STAT_TYPE.DEFENCE, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.DEFENCE, cur_selected_stat));
        //Attack
        i_stat_common.SetFloatStat(STAT_TYPE.ATTACK,
            Calc.GetHeroStatValue(STAT_TYPE.ATTACK, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.ATTACK, cur_selected_stat));
        //Accuracy
        i_stat_common.SetFloatStat(STAT_TYPE.ACCURACY,
            Calc.GetHeroStatValue(STAT_TYPE.ACCURACY, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.ACCURACY, cur_selected_stat));
        //Critical Defence
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO,
            Calc.GetHeroStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, cur_selected_stat) + Calc.GetHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, cur_selected_stat));


        // 펫, 아이템이 가지고 있는 User Stat을 적용시켜준다.
        // 비율은 Stat Type의 마지막에 Rate이 붙어서
        i_stat_common.SetFloatStat(STAT_TYPE.SPIRIT_RATE, 1f);
        // SPIRIT_RATE and these three rates start at 1; a pet bonus then adds 1 * bonus, so the
        // rate ends at 1 + bonus. For example, SPIRIT_RATE with a pet value of 0.2 at level 1 ends
        // at 1.2.
        i_stat_common.SetFloatStat(STAT_TYPE.EXP_RATE, 1f);
        i_stat_common.SetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE, 1f);
        i_stat_common.SetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE, 1f);

        // 펫에 대한 유저 스탯 효과 강화단계를 추가함.
        // 기존 펫 효과는 1단계 때 100% 적용된 상태이며 단계마다 0.002씩 증가하는 형태임.
        // * 예 :: 공격력 1.2배 -> 1.202배 -> 1.204배 -> 1.206배 -> (...)
        ITEM_TYPE pet_type = SavedData.Inst._user_stat.cur_equipped_pet;
        Scriptable_Pet scriptable_pet = MainGame.Inst.GetScriptableObject("pet") as Scriptable_Pet;
        // cur_equipped_pet is used directly as the key into the pet table.
        Scriptable_Pet_Element scriptable_pet_ele = scriptable_pet.GetElement(pet_type);
        string str_values = scriptable_pet_ele.values;
        int petLevel = 0;

        string str_stat_type = scriptable_pet_ele.stat_type;
        // The pet row holds two parallel comma lists, stat names and values, matched by position;
        // spaces are removed before splitting, so "ATTACK, HP" with "0.2, 0.1" pairs ATTACK with
        // 0.2 and HP with 0.1.
        string[] str_stat_type_list = DevCommon.RemoveSpace(str_stat_type).Split(',');
        string[] str_values_list = DevCommon.RemoveSpace(str_values).Split(',');

        // Each listed stat gets bonus = value + (level - 1) * 0.002, where levels 0 and 1 both add
        // nothing, and the stat grows by its current value times that bonus. For example, ATTACK
        // 100 with value 0.2 at level 3 gives 0.204, so ATTACK becomes 120.4.
        for (int stat_type_i = 0; stat_type_i < str_stat_type_list.Length; stat_type_i++)
        {
            string cur_stat_type = str_stat_type_list[stat_type_i];

            petLevel = GetPetLevel(pet_type);

            float apply_stat_per = 0f;

			// Names must match a case exactly; an unknown name falls through and changes nothing.
			// A values list shorter than the stat list makes the indexing throw.
			switch (cur_stat_type)
            {
                case "ATTACK":
                    // Values are parsed with the invariant culture, so '.' is the decimal
                    // separator whatever the device locale.
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    // The bonus is based on the stat's value at this moment; if a pet lists the
                    // same stat twice, the second entry multiplies the already raised value.
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ATTACK) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ATTACK, apply_stat_per);
                    break;
                case "DEFENCE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.DEFENCE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.DEFENCE, apply_stat_per);
                    break;
                case "HP":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.HP) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.HP, apply_stat_per);
                    break;
                case "ACCURACY":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ACCURACY) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ACCURACY, apply_stat_per);
                    break;
                case "AVOID":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.AVOID) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.AVOID, apply_stat_per);
                    break;
                case "CRITICAL_PROBABILITY":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_PROBABILITY, apply_stat_per);
                    break;
                case "CRITICAL_DEFENCE_RATIO":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO, apply_stat_per);
                    break;
                case "CRITICAL_RATIO":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_RATIO) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_RATIO, apply_stat_per);
                    break;
                case "SPIRIT_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.SPIRIT_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.SPIRIT_RATE, apply_stat_per);
                    break;
                case "EXP_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.EXP_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.EXP_RATE, apply_stat_per);
                    break;
                case "ATTACK_PROPERY_RATE":
					str_values_list = DevCommon.RemoveSpace(str_values).Split(',');
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE, apply_stat_per);
                    break;
                case "DEFENCE_PROPERTY_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE, apply_stat_per);
                    break;
            }
        }



		// 아이템 효과 적용시키는 코드
		Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
		// Consumables run last and go through SetFloatStat, where the pet pass used AddFloatStat;
		// for a stat both touch, the item's write comes after the pet bonus.
		for (int item_type_i = 0; item_type_i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; item_type_i++)
		{
			string item_type_str = StaticClass_InGame.CONSUME_ITEM_LIST[item_type_i];
			Scriptable_Item_Element scriptable_item_ele = scriptable_item.GetElement(item_type_str);
			STAT_TYPE item_stat_type = scriptable_item_ele.stat_type;
            // Each item row holds a single value, parsed with the invariant culture like the pet
            // values.
            float item_value = float.Parse(scriptable_item_ele.values, CultureInfo.InvariantCulture);
            i_stat_common.SetFloatStat(item_stat_type, item_value);
		}
    }

    /// <summary>
    /// Same three passes as SetHeroStat for a PVP opponent: core stats from the opponent's
    /// ST_Hero_Info through the PVP calculators with hero_type, then the pet bonus, then
    /// consumables.
    /// </summary>
    public static void SetPVPHeroStat(net_common.ST_Hero_Info cur_selected_stat, HERO_TYPE hero_type, IStatCommon i_stat_common)
    {
        //HP
        i_stat_common.SetFloatStat(STAT_TYPE.HP,
            Calc.GetPVPHeroStatValue(STAT_TYPE.HP, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.HP, hero_type, cur_selected_stat),
            true);
        //Critical Multiplier
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_RATIO,
            Calc.GetPVPHeroStatValue(STAT_TYPE.CRITICAL_RATIO, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.CRITICAL_RATIO, hero_type, cur_selected_stat));
        //Critical Rate
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY,
            Calc.GetPVPHeroStatValue(STAT_TYPE.CRITICAL_PROBABILITY, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.CRITICAL_PROBABILITY, hero_type, cur_selected_stat));
        //Evasion
        i_stat_common.SetFloatStat(STAT_TYPE.AVOID,
            Calc.GetPVPHeroStatValue(STAT_TYPE.AVOID, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.AVOID, hero_type, cur_selected_stat));
        //Defense
        i_stat_common.SetFloatStat(STAT_TYPE.DEFENCE,
            Calc.GetPVPHeroStatValue(STAT_TYPE.DEFENCE, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.DEFENCE, hero_type, cur_selected_stat));
        //Attack
        i_stat_common.SetFloatStat(STAT_TYPE.ATTACK,
            Calc.GetPVPHeroStatValue(STAT_TYPE.ATTACK, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.ATTACK, hero_type, cur_selected_stat));
        //Accuracy
        i_stat_common.SetFloatStat(STAT_TYPE.ACCURACY,
            Calc.GetPVPHeroStatValue(STAT_TYPE.ACCURACY, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.ACCURACY, hero_type, cur_selected_stat));
        //Critical Defence
        i_stat_common.SetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO,
            Calc.GetPVPHeroStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero_type, cur_selected_stat) + Calc.GetPVPHeroEquipStatValue(STAT_TYPE.CRITICAL_DEFENCE_RATIO, hero_type, cur_selected_stat));


        // 펫, 아이템이 가지고 있는 User Stat을 적용시켜준다.
        // 비율은 Stat Type의 마지막에 Rate이 붙어서
        i_stat_common.SetFloatStat(STAT_TYPE.SPIRIT_RATE, 1f);
        i_stat_common.SetFloatStat(STAT_TYPE.EXP_RATE, 1f);
        i_stat_common.SetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE, 1f);
        i_stat_common.SetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE, 1f);

        // 펫에 대한 유저 스탯 효과 강화단계를 추가함.
        // 기존 펫 효과는 1단계 때 100% 적용된 상태이며 단계마다 0.002씩 증가하는 형태임.
        // * 예 :: 공격력 1.2배 -> 1.202배 -> 1.204배 -> 1.206배 -> (...)
        ITEM_TYPE pet_type = ITEM_TYPE.NONE;
        // PVP_PET_INDEX 0 to 3 selects PET_1 to PET_4; any other index leaves NONE, which is then
        // used as the pet table key.
        switch (StaticClass_InGame.PVP_PET_INDEX)
        {
            case 0: pet_type = ITEM_TYPE.PET_1; break;
            case 1: pet_type = ITEM_TYPE.PET_2; break;
            case 2: pet_type = ITEM_TYPE.PET_3; break;
            case 3: pet_type = ITEM_TYPE.PET_4; break;
        }
        Scriptable_Pet scriptable_pet = MainGame.Inst.GetScriptableObject("pet") as Scriptable_Pet;
        Scriptable_Pet_Element scriptable_pet_ele = scriptable_pet.GetElement(pet_type);
        string str_values = scriptable_pet_ele.values;
        int petLevel = 0;

        string str_stat_type = scriptable_pet_ele.stat_type;
        string[] str_stat_type_list = DevCommon.RemoveSpace(str_stat_type).Split(',');
        string[] str_values_list = DevCommon.RemoveSpace(str_values).Split(',');



        for (int stat_type_i = 0; stat_type_i < str_stat_type_list.Length; stat_type_i++)
        {
            string cur_stat_type = str_stat_type_list[stat_type_i];

            // The pet level comes from GetPetLevel, which reads the local SavedData user stats,
            // not the opponent's info; with NONE it is 0 and no level bonus is added.
            petLevel = GetPetLevel(pet_type);

            float apply_stat_per = 0f;

			switch (cur_stat_type)
            {
                case "ATTACK":
                    // Same bonus formula as in SetHeroStat; for example, value 0.1 at level 6
                    // gives 0.1 + 5 * 0.002 = 0.11 of the current stat.
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ATTACK) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ATTACK, apply_stat_per);
                    break;
                case "DEFENCE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.DEFENCE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.DEFENCE, apply_stat_per);
                    break;
                case "HP":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.HP) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.HP, apply_stat_per);
                    break;
                case "ACCURACY":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ACCURACY) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ACCURACY, apply_stat_per);
                    break;
                case "AVOID":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.AVOID) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.AVOID, apply_stat_per);
                    break;
                case "CRITICAL_PROBABILITY":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_PROBABILITY) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_PROBABILITY, apply_stat_per);
                    break;
                case "CRITICAL_DEFENCE_RATIO":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_DEFENCE_RATIO, apply_stat_per);
                    break;
                case "CRITICAL_RATIO":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.CRITICAL_RATIO) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.CRITICAL_RATIO, apply_stat_per);
                    break;
                case "SPIRIT_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.SPIRIT_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.SPIRIT_RATE, apply_stat_per);
                    break;
                case "EXP_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.EXP_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.EXP_RATE, apply_stat_per);
                    break;
                case "ATTACK_PROPERY_RATE":
                    str_values_list = DevCommon.RemoveSpace(str_values).Split(',');
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.ATTACK_PROPERY_RATE, apply_stat_per);
                    break;
                case "DEFENCE_PROPERTY_RATE":
                    apply_stat_per = (float.Parse(str_values_list[stat_type_i], CultureInfo.InvariantCulture) + ((petLevel - 1 >= 0 ? petLevel - 1 : 0) * 0.002f));
                    apply_stat_per = i_stat_common.GetFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE) * apply_stat_per;
                    i_stat_common.AddFloatStat(STAT_TYPE.DEFENCE_PROPERTY_RATE, apply_stat_per);
                    break;
            }
        }


		// 아이템 효과 적용시키는 코드
		Scriptable_Item scriptable_item = MainGame.Inst.GetScriptableObject("item") as Scriptable_Item;
		// The consumables come from the same StaticClass_InGame.CONSUME_ITEM_LIST that SetHeroStat
		// uses, applied with the same overwrite.
		for (int item_type_i = 0; item_type_i < StaticClass_InGame.CONSUME_ITEM_LIST.Count; item_type_i++)
		{
			string item_type_str = StaticClass_InGame.CONSUME_ITEM_LIST[item_type_i];
			Scriptable_Item_Element scriptable_item_ele = scriptable_item.GetElement(item_type_str);
			STAT_TYPE item_stat_type = scriptable_item_ele.stat_type;
            float item_value = float.Parse(scriptable_item_ele.values, CultureInfo.InvariantCulture);
            i_stat_common.SetFloatStat(item_stat_type, item_value);
		}
    }
    
}
