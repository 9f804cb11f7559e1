/*
 * Runs the in-game state. On entry it builds a list of asset bundle key/name pairs for the current
 * mode, hero and pet, and loads them all at once. When the last load reports back, it instantiates
 * each pair and wires the instance into the scene by its object name. Once the instance count
 * reaches the number started, a delayed step links hero, pet, background and menu, hides the
 * loading screen when the hero finishes loading, and starts stage, boss raid, PvP or infinite
 * play. Broadcaster events open result popups, which are instantiated once and reused afterwards,
 * while PvP swaps heroes by HP threshold or tag button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DevelopeCommon;

/// <summary>
/// DoInit fills allLeaderboards from every value of this enum, and SetResultValueInfinity submits
/// scores only to the first entry.
/// </summary>
public enum LeaderboardNames
{
	best_stage_fever1
}

[System.Serializable]
public class StateGame : State
{
	private Menu_Game _menu_game = null;
	/// <summary>
	/// Every pair needed for this entry. A pair stays here until its instance callback removes it,
	/// so that callback ignores any object whose pair is no longer listed.
	/// </summary>
	private List<Key_Value> _list_game_asset_bundle_instance = new List<Key_Value>();
	/// <summary>
	/// Working copy of the instance list, drained by the load callback; the number of pairs left
	/// drives the loading progress.
	/// </summary>
	private List<Key_Value> _list_game_asset_bundle_to_Load = new List<Key_Value>();

	/// <summary>
	/// Number of loads started, fixed when the copy is made; the load callback compares against it
	/// to detect the last load.
	/// </summary>
	private int _max_ingame_load_count = 0;
	/// <summary>
	/// Incremented once per accepted instance callback; when it equals the max count, the finishing
	/// step runs.
	/// </summary>
	private int _asset_bundle_instance_count = 0;
	/// <summary>
	/// Incremented once per instantiation started, skipping monsters and gimmicks their managers
	/// already report as loaded.
	/// </summary>
	private int _asset_bundle_instance_max_count = 0;
	
	private BackScroll _back_scroll = null;
	private Pet _pet = null;

	// 리더보드 id 리스트
	LeaderboardNames[] allLeaderboards;

	/// <summary>
	/// Cached PvP heroes, one per type. A tag swap reuses a cached hero instead of instantiating it
	/// again.
	/// </summary>
	private Hero _pvp_my_hero_fighter = null;
	private Hero _pvp_my_hero_assasin = null;
	private Hero _pvp_enemy_hero_fighter = null;
	private Hero _pvp_enemy_hero_assasin = null;
	private Pet _pet_pvp = null;

	/// <summary>
	/// Each flag lets its PvP enemy-swap threshold in DoProcess fire only once per entry; DoEnter
	/// resets both.
	/// </summary>
	private bool _is_pvp_tag1 = false;
	private bool _is_pvp_tag2 = false;

	private Menu_Game_Result_Sucess _menu_result_success = null;
	private Menu_Game_Result_Fail _menu_result_fail = null;
	private Menu_Game_Result_Infinity _menu_result_infinity = null;
	private Menu_Boss_Result_Sucess _menu_result_boss = null;
	private Menu_Game_Narration _menu_narration = null;

	/// <summary>
	/// Set by SetPetNameToLoad and also used to recognise the pet instance by its object name. If
	/// no pet type matches, the previous value is kept, which is empty on first use.
	/// </summary>
	private string _pet_to_load_str = string.Empty;

	public StateGame ()
	{
	}
	
	public Menu_Game_Result_Sucess GetResultSucess()
	{
		return _menu_result_success;
	}

	public Menu_Game_Result_Infinity GetInfinityResult()
	{
		return _menu_result_infinity;
	}

	/// <summary>
	/// Runs before entry. With the single enum member, allLeaderboards ends up holding just
	/// best_stage_fever1.
	/// </summary>
	protected override void DoInit()
	{
		int numLeaderboards = System.Enum.GetValues(typeof(LeaderboardNames)).Length;
		allLeaderboards = new LeaderboardNames[numLeaderboards];
		for (int i = 0; i < numLeaderboards; i++) {
			allLeaderboards[i] = (LeaderboardNames)i;
		}

		SetStateStr(CONSTANT.STATE_GAME);

		// Each handler below returns early unless this state is the current one, so these events
		// do nothing while other states run.
		Broadcaster.EnableListener(GAME_EVENT.HERO_DEAD, OnGameEvent_HeroDead );
		Broadcaster.EnableListener(GAME_EVENT.BOSS_DEAD, OnGameEvent_BossDead );
		Broadcaster.EnableListener(GAME_EVENT.ALL_MONSTER_DEAD_GAMEOVER, OnGameEvent_AllMonsterDeadGameOver);
	}

	/// <summary>
	/// Clears both bundle lists so a re-entry rebuilds them from scratch, resets the player's
	/// cached PvP heroes, enemy pet and tag flags, then starts the loading coroutine.
	/// </summary>
	protected override void DoEnter()
	{
		MainGame.Inst.Game_Section = GAME_SECTION.INGAME;
	
		_list_game_asset_bundle_to_Load.Clear();
		_list_game_asset_bundle_instance.Clear();

		_pvp_my_hero_fighter = null;
		_pvp_my_hero_assasin = null;

		_pet_pvp = null;

		_is_pvp_tag1 = false;
		_is_pvp_tag2 = false;
		
		StartCoroutine(Load_InGame_Assetbundles());
	}

	private IEnumerator Load_InGame_Assetbundles()
	{
		

		// The static flag makes the head and debuff UI bundles load only on the first entry. It is
		// set as soon as the pairs are queued, not when they finish loading.
		if(!StaticClass_InGame.IS_INGAME_COMMON_ASSET_LOADED)
		{
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_ui", "ui_game_head_ui_ab"));
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_ui", "ui_game_debuff_ui_ab"));
			StaticClass_InGame.IS_INGAME_COMMON_ASSET_LOADED = true;
		}


		// These two bundles are queued on every entry, whatever the mode.
		_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_ui", "ui_game_ab"));
		_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_background", "background"));

		// Stage and boss raid queue every monster name HelperClass returns plus mon_etc_1391;
		// infinite mode queues only mon_etc_1391; PvP queues no monster.
		if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID) 
		{
			IList<string> monster_names = HelperClass.GetMonsterNamesToSpawn();

			for(int i = 0; i < monster_names.Count; i++)
			{
				string monster_name = monster_names[i];
				_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_monster", monster_name));
			}
			
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_monster", "mon_etc_1391"));
		}
		
		if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE) 
		{
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_monster", "mon_etc_1391"));
		}


		// The hero bundle follows the saved hero type; any type other than fighter or assassin
		// queues no hero bundle.
		HERO_TYPE cur_hero_type = SavedData.Inst._user_stat.selected_hero_type;

		if(cur_hero_type == HERO_TYPE.FIGHTER)
		{
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_pc", "pc_m_1_ab"));
		}
		else if(cur_hero_type == HERO_TYPE.ASSASSIN)
		{
			_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_pc", "pc_f_1_ab"));
		}

		// Must run before the pet pair is added, because the pair uses the name it sets.
		SetPetNameToLoad();

		_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_pet", _pet_to_load_str));
		_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_gimmick", "gimmick_box"));
		_list_game_asset_bundle_instance.Add (new Key_Value ("ab_inst_gimmick", "giant_ball_skull"));



		// The copy is taken only after the instance list is complete, so the max count covers
		// every queued pair.
		_list_game_asset_bundle_to_Load.AddRange(_list_game_asset_bundle_instance);

		_max_ingame_load_count = _list_game_asset_bundle_to_Load.Count;

		


		LoadingUI.Inst.Show (true);
		LoadingUI.Inst.SetTitle ("Entering");
		LoadingUI.Inst.SetMaxLoadingCount (_max_ingame_load_count);
		LoadingUI.Inst.SetLoading (0);


		// Waits 0.1 s of scaled time, since WaitForSeconds follows Time.timeScale, before any load
		// starts.
		yield return new WaitForSeconds (0.1f);



		// Every load runs as its own coroutine at the same time, so the callbacks below may arrive
		// in any order.
		for(int i = 0; i < _list_game_asset_bundle_to_Load.Count;i++)
		{
			string key = _list_game_asset_bundle_to_Load[i].GetKey();
			string value = _list_game_asset_bundle_to_Load[i].GetValue();

			StartCoroutine(AssetBundleInstance.Inst.LoadAssetbundleAsync(key, value, OnInGameAssetBundleLoadCallback));
		}

		// Resets the current combo for the new round once all loads have been started.
		Menu_Game_NumericCombo.combo_count = 0;
	}




	/// <summary>
	/// Maps the equipped pet type PET_1..PET_4 to the bundle names pet_1..pet_4.
	/// </summary>
	private void SetPetNameToLoad()
	{
		ITEM_TYPE cur_pet_type = SavedData.Inst._user_stat.cur_equipped_pet;

		if(cur_pet_type == ITEM_TYPE.PET_1)
		{
			_pet_to_load_str = "pet_1";
		}
		else if(cur_pet_type == ITEM_TYPE.PET_2)
		{
			_pet_to_load_str = "pet_2";
		}
		else if(cur_pet_type == ITEM_TYPE.PET_3)
		{
			_pet_to_load_str = "pet_3";
		}
		else if(cur_pet_type == ITEM_TYPE.PET_4)
		{
			_pet_to_load_str = "pet_4";
		}
	}

	/// <summary>
	/// Each finished load removes its pair from the working copy, and progress is the max count
	/// minus the pairs left. For example, a max of 9 with 2 pairs left shows 7.
	/// </summary>
	private void OnInGameAssetBundleLoadCallback(string asset_bundle_name, string asset_name)
	{
		
		_list_game_asset_bundle_to_Load.Remove(new Key_Value(asset_bundle_name, asset_name));
		int loaded_count = _max_ingame_load_count - _list_game_asset_bundle_to_Load.Count;
		
		LoadingUI.Inst.SetLoading (loaded_count);


		// Only the load that empties the working copy gets here. After a 0.6 s delay from
		// DelayFunCallScale, every listed pair is instantiated.
		if (loaded_count == _max_ingame_load_count) 
		{
			DelayFunCallScale.Inst.CallBack (0.6f, default(DelayParam), delegate(DelayParam param) 
			{
				for(int i = 0; i < _list_game_asset_bundle_instance.Count;i++)
				{
					string key = _list_game_asset_bundle_instance[i].GetKey();
					string value = _list_game_asset_bundle_instance[i].GetValue();

					// Monsters and gimmicks already known to their managers are skipped. Their
					// pairs stay in the instance list and are never counted toward the max.
					if(MonsterManager.Inst.IsMonsterLoaded (value))
					{
						continue;
					}

					if(GimmickManager.Inst.IsGimmickLoaded (value))
					{
						continue;
					}

					// The max is raised before each instantiation starts, and the instance
					// callback later compares its own count against it.
					_asset_bundle_instance_max_count++;
					
					StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync(key, value, OnAssetBundleInstance_InGame_Callback));	
				}
			});
		
		}
	}

	/// <summary>
	/// Forwards to the game menu, which exists only after the ui_game_ab instance has been wired.
	/// </summary>
	public void SetNarration(bool narration)
	{
		_menu_game.SetNarration(narration);
	}

	
	/// <summary>
	/// Accepts an instance only if its pair is still listed. Removing the pair prevents a second
	/// callback for the same pair from being counted, then the object is dispatched by name.
	/// </summary>
	private void OnAssetBundleInstance_InGame_Callback(GameObject obj, string asset_bundle_name, string asset_name)
	{
		bool is_remove_success = _list_game_asset_bundle_instance.Remove (new Key_Value (asset_bundle_name, asset_name));

		if (false == is_remove_success) 
		{
			return;
		}


		// Any object whose name contains mon_ is a monster. It is parked at the invalid position,
		// deactivated and handed to MonsterManager.
		if (obj.name.Contains ("mon_")) 
		{
			
			obj.transform.position = CONSTANT.INVALID_POS;
			obj.SetActive (false);
			MonsterManager.Inst.RegisterMonsterGameobject (obj);
		} 
		else if (obj.name.Equals ("ui_game_head_ui_ab")) 
		{
			// UI objects go under UI layer 1 with their local transform reset, so they sit at the
			// layer origin with unit scale and no rotation.
			obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			
			HeadUI.Inst.SetHeadUITransform(obj);
		} 
		else if (obj.name.Equals ("ui_game_debuff_ui_ab")) 
		{
			obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			
			DebuffUI.Inst.SetDebuffUITransform(obj);
		} 
		else if (obj.name.Equals ("ui_game_ab")) 
		{
			obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			
			
			// The game menu is registered with the game state through LinkMenu, queued for
			// deletion when play ends, and given to ComboChainManager.
			_menu_game = obj.AddComponent<Menu_Game> () as Menu_Game;
		
			MainGame.Inst._state_game.LinkMenu(_menu_game);
			MainGame.Inst.AddIngameObjectToDelete(obj);
			
			ComboChainManager.Inst.Menu_Game_Ref = _menu_game;
		} 

		else if (obj.name.Equals ("pc_m_1_ab")
		         || obj.name.Equals ("pc_f_1_ab")) 
		{
			
			// The player hero starts under manual control with no auto target, at the origin,
			// facing right.
			MainGame.Inst.HeroMain = obj.AddComponent<Hero> () as Hero;
			MainGame.Inst.HeroMain.SetAutoController (false);
			MainGame.Inst.HeroMain.SetAutoTargetTm(null);
			MainGame.Inst.HeroMain.SetPos (Vector3.zero);
			MainGame.Inst.HeroMain.SetDir (DIR.RIGHT);
			
			
			Character_Parts parts = obj.AddComponent<Character_Parts> () as Character_Parts;
			
			parts.SetHeroInterface (MainGame.Inst.HeroMain);
			
			HERO_TYPE my_hero_type = SavedData.Inst._user_stat.selected_hero_type;
			
			MainGame.Inst.HeroMain.Hero_type = my_hero_type;

			// The hero is also cached in the PvP slot for its type, so a later tag back to this
			// type skips loading.
			if(my_hero_type == HERO_TYPE.FIGHTER)
			{
				HelperClass.ChangeMyHeroAppearence(my_hero_type, parts);
				
				StartCoroutine(MainGame.Inst.HeroMain.Init ("pc_m_1_ab", false,null));

				_pvp_my_hero_fighter = MainGame.Inst.HeroMain;
			}
			else if(my_hero_type == HERO_TYPE.ASSASSIN)
			{
				HelperClass.ChangeMyHeroAppearence(my_hero_type, parts);
				
				StartCoroutine(MainGame.Inst.HeroMain.Init ("pc_f_1_ab", false,null));

				_pvp_my_hero_assasin = MainGame.Inst.HeroMain;
			}
			

			
			// The camera follows the hero object's transform.
			Camera_Move.Inst.SetHeroTm_Me(obj.transform);
			
			MainGame.Inst.AddIngameObjectToDelete(obj);
		} 
		else if(obj.name.Equals("background"))
		{
			// The background gets a shader reset and a scroller with its texture changed; the
			// scroller follows the hero once the finishing step sets its target.
			obj.AddComponent<ShaderReset>();
			_back_scroll = obj.AddComponent<BackScroll>() as BackScroll;
			_back_scroll.ChangeTexture();
			
			MainGame.Inst.AddIngameObjectToDelete(obj);
		}
		else if(obj.name.Equals(_pet_to_load_str))
		{
			_pet = obj.AddComponent<Pet>() as Pet;
			MainGame.Inst.AddIngameObjectToDelete(obj);
		}
		else if(obj.name.Equals("gimmick_box"))
		{
			// Gimmicks are parked off screen, inactive, and handed to GimmickManager like
			// monsters.
			obj.transform.position = CONSTANT.INVALID_POS;
			obj.SetActive (false);
			GimmickManager.Inst.RegisterGimmickGameobject (obj);
		}
		else if(obj.name.Equals("giant_ball_skull"))
		{
			obj.transform.position = CONSTANT.INVALID_POS;
			obj.SetActive (false);
			GimmickManager.Inst.RegisterGimmickGameobject (obj);
		}


		// Counts every accepted instance, including names that no branch above matched.
		_asset_bundle_instance_count++;
		
		if(_asset_bundle_instance_count == _asset_bundle_instance_max_count)
		{
			// Runs 0.5 s after the last instance arrives. It links skill buttons, background and
			// pet to the hero, then starts the mode.
			DelayFunCallScale.Inst.CallBack (0.5f, default(DelayParam), delegate(DelayParam param) {
				_menu_game.SetSkillBtns();

				_back_scroll.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
				
				
				// The pet follows the hero and is stored on it only if a pet instance was wired.
				if(_pet != null)
				{
					_pet.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
					MainGame.Inst.HeroMain.PetRef = _pet;
				}

				// Runs alongside the mode start below and hides the loading screen once the hero
				// reports that its loading is done.
				StartCoroutine(Coroutine_Loading_Screen_Disable());


				if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID) {
					// For example, BOSS_STAGE_NUM 3 gives the stage id s_boss_3.
					string boss_stage_num = string.Format ("s_boss_{0}", StaticClass_InGame.BOSS_STAGE_NUM);
					
					BossSpawnManager.Inst.SetStage (boss_stage_num);

					SavedData.Inst.BossStageChallenge ();
				} else if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE) {
					NarrationManager.Inst.NarrationDataCreate ();

					List<Scriptable_Stage_narration_Element> narration_data_list = NarrationManager.Inst.GetNarration_ElementList (StaticClass_InGame.STAGE_NORMAL);

					// Narration plays only when the current stage has narration data and
					// GetStagePlay reports it as not yet played. Otherwise monsters spawn at once.
					bool narration_exist = true;
					
					if (narration_data_list == null) {
						narration_exist = false;
					}

					bool stage_play = StageStarSaveManager.Inst.GetStagePlay (StaticClass_InGame.MAP_INDEX, StaticClass_InGame.STAGE_INDEX_PLAY);


					if (narration_exist && (stage_play == false)) {
						NarrationManager.Inst.ResetNarrationIndex ();
						// The narration menu is instantiated the first time and reused on later
						// entries.
						if (_menu_narration == null) {
							StartCoroutine (AssetBundleInstance.Inst.InstantiateGameObjectAsync ("ab_inst_ui", "ui_game_narration", OnNarrationMenu));
						} else {
							MainGame.Inst.AddPopup (PopupKind.Narration, _menu_narration.gameObject);	
							
							_menu_narration.Show (true, 1);	
						}
						
						_menu_game.SetNarration (true);
					
					} else {
						MonsterSpawnManager.Inst.Play_Stage (StaticClass_InGame.STAGE_NORMAL);
					}
				} 
				else if(MainGame.Inst.Game_Mode == GAME_MODE.PVP)
				{
					// Both enemy heroes are instantiated. The fighter becomes the active enemy,
					// and the assassin is hidden after its Init.
					StartCoroutine (AssetBundleInstance.Inst.InstantiateGameObjectAsync ("ab_inst_pc", "pc_m_1_ab", OnAssetBundleInstance_PVP_EnemyHero));
					StartCoroutine (AssetBundleInstance.Inst.InstantiateGameObjectAsync ("ab_inst_pc", "pc_f_1_ab", OnAssetBundleInstance_PVP_EnemyHero));


					string pet_name = string.Empty;

					// PVP_PET_INDEX 0..3 maps to pet_1..pet_4; any other index leaves the name
					// empty.
					if(StaticClass_InGame.PVP_PET_INDEX == 0)
					{
						pet_name = "pet_1";
					}
					else if(StaticClass_InGame.PVP_PET_INDEX == 1)
					{
						pet_name = "pet_2";
					}
					else if(StaticClass_InGame.PVP_PET_INDEX == 2)
					{
						pet_name = "pet_3";
					}
					else if(StaticClass_InGame.PVP_PET_INDEX == 3)
					{
						pet_name = "pet_4";
					}


					StartCoroutine (AssetBundleInstance.Inst.InstantiateGameObjectAsync ("ab_inst_pet", pet_name, OnAssetBundleInstance_PVP_Pet));



					// Uses realtimeSinceStartup, so the PvP start time does not depend on time
					// scale.
					StaticClass_InGame.PVP_START_TIME = Time.realtimeSinceStartup;
				} 
				else if(MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
				{
					// For example, INFINITY_START_ROUND 5 gives stage_5. The hero is also reset to
					// the origin facing right before the stage is set.
					string init_stage_str = "stage_" + StaticClass_InGame.INFINITY_START_ROUND;
					
					MainGame.Inst.HeroMain.Move_Dir = DIR.CENTER;
					MainGame.Inst.HeroMain.SetAutoTargetTm(null);
					MainGame.Inst.HeroMain.SetPos (Vector3.zero);
					MainGame.Inst.HeroMain.SetDir (DIR.RIGHT);
					
					InfiniteSpawnManager.Inst.SetStage(init_stage_str, true);
				}

			});
		}
		
	}
	/// <summary>
	/// Parents the object under UI layer 3 without resetting its local transform.
	/// </summary>
	private void OnVS(GameObject obj, string asset_bundle_name, string asset_name)
	{
		obj.transform.parent = MainGame.Inst._ui_root_layer_3.transform;
	}

	/// <summary>
	/// First-time setup of the narration menu; later shows reuse _menu_narration.
	/// </summary>
	private void OnNarrationMenu(GameObject obj, string asset_bundle_name, string asset_name)
	{
		
		_menu_narration = obj.AddComponent<Menu_Game_Narration>() as Menu_Game_Narration;
		_menu_narration.Show(true, 1);
			
		obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		MainGame.Inst.AddPopup(PopupKind.Narration, _menu_narration.gameObject);	
	}

	/// <summary>
	/// Handles a tag-button hero that had to be instantiated. The new type is the opposite of the
	/// current main hero's type, and the old hero is only deactivated, not destroyed.
	/// </summary>
	private void OnAssetBundleInstance_PVP_MyHero_ByTagBtn(GameObject obj, string asset_bundle_name, string asset_name)
	{
		HERO_TYPE tag_hero_type;
		
		if(MainGame.Inst.HeroMain.Hero_type == HERO_TYPE.FIGHTER)
		{
			tag_hero_type = HERO_TYPE.ASSASSIN;
		}
		else
		{
			tag_hero_type = HERO_TYPE.FIGHTER;
		}
		
		
		MainGame.Inst.HeroMain.GameObjectRef.SetActive(false);
		
		MainGame.Inst.HeroMain = obj.AddComponent<Hero> () as Hero;
		MainGame.Inst.HeroMain.Hero_type = tag_hero_type;
		
		MainGame.Inst.HeroMain.SetAutoController (true);
		// The tagged-in hero fights on its own, targeting the enemy, and stands at the enemy
		// position plus the tag offset.
		MainGame.Inst.HeroMain.SetAutoTargetTm(MainGame.Inst.HeroPVP.TransformRef);
		
		MainGame.Inst.HeroMain.SetPos (MainGame.Inst.HeroPVP.GetPos() + CONSTANT.PVP_TAG_HERO_POS_OFFSET);
		
		MainGame.Inst.HeroMain.SetDir (DIR.RIGHT);
		
		
		
		Character_Parts parts = obj.AddComponent<Character_Parts> () as Character_Parts;
		
		parts.SetHeroInterface (MainGame.Inst.HeroMain);
		
		
		
		
		// Caches the new hero in the slot for its type, so the next tag to this type goes through
		// ChangeHeroWithoutLoading.
		if(tag_hero_type == HERO_TYPE.FIGHTER)
		{
			HelperClass.ChangeMyHeroAppearence(tag_hero_type, parts);
			
			StartCoroutine(MainGame.Inst.HeroMain.Init (asset_name, false,null));

			_pvp_my_hero_fighter = MainGame.Inst.HeroMain;
		}
		else if(tag_hero_type == HERO_TYPE.ASSASSIN)
		{
			HelperClass.ChangeMyHeroAppearence(tag_hero_type, parts);
			
			StartCoroutine(MainGame.Inst.HeroMain.Init (asset_name, false,null));

			_pvp_my_hero_assasin = MainGame.Inst.HeroMain;
		}
		

		Camera_Move.Inst.SetHeroTm_Me(obj.transform);
		
		MainGame.Inst.AddIngameObjectToDelete(obj);


		// The enemy, pet and background all switch their target to the new main hero.
		MainGame.Inst.HeroPVP.SetAutoTargetTm(MainGame.Inst.HeroMain.TransformRef);
		_pet.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
		_back_scroll.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
	}
	
	/// <summary>
	/// Called once for each enemy bundle. The hero type comes from the asset name: pc_f_1_ab is the
	/// assassin, any other name the fighter.
	/// </summary>
	private void OnAssetBundleInstance_PVP_EnemyHero(GameObject obj, string asset_bundle_name, string asset_name)
	{
		MainGame.Inst.AddIngameObjectToDelete(obj);

		Hero pvp_enemy_hero = null;
		
		pvp_enemy_hero = obj.AddComponent<Hero> () as Hero;
		pvp_enemy_hero.Hero_type = asset_name.Equals("pc_f_1_ab") ? HERO_TYPE.ASSASSIN : HERO_TYPE.FIGHTER;
		pvp_enemy_hero.Is_AI_Player = true;
		pvp_enemy_hero.SetAutoController (true);
		pvp_enemy_hero.SetAutoTargetTm (MainGame.Inst.HeroMain.TransformRef);
		
		// Both enemies start at x = 15, facing right.
		pvp_enemy_hero.SetPos (new Vector3(15,  0f, 0f));
		pvp_enemy_hero.SetDir (DIR.RIGHT);
		
		Character_Parts parts = obj.AddComponent<Character_Parts> () as Character_Parts;
		
		parts.SetHeroInterface (pvp_enemy_hero);
		parts._asset_bundle_name = "ab_inst_pc";


		// The fighter becomes HeroPVP, and the player's hero switches to auto control aimed at it.
		if(asset_name.Equals("pc_m_1_ab"))
		{
			_pvp_enemy_hero_fighter = pvp_enemy_hero;

			HelperClass.ChangeEnemyHeroAppearence(pvp_enemy_hero.Hero_type, parts);


			StartCoroutine(pvp_enemy_hero.Init (asset_name, true,null));
			MainGame.Inst.HeroPVP = pvp_enemy_hero;
			MainGame.Inst.HeroMain.SetAutoController (true);
			MainGame.Inst.HeroMain.SetAutoTargetTm (MainGame.Inst.HeroPVP.TransformRef);


			// The enemy pet and the fighter may arrive in either order. Whichever arrives second
			// links the pet to the enemy, which is why OnAssetBundleInstance_PVP_Pet makes the
			// same check.
			if(this._pet_pvp != null)
			{
				_pet_pvp.SetTargetTm(MainGame.Inst.HeroPVP.TransformRef);
			}
		}
		else if(asset_name.Equals("pc_f_1_ab"))
		{
			_pvp_enemy_hero_assasin = pvp_enemy_hero;

			HelperClass.ChangeEnemyHeroAppearence(pvp_enemy_hero.Hero_type, parts);
			
			// The assassin is passed to Init with a callback that deactivates it, keeping it in
			// reserve until ChangePVPHero brings it in.
			StartCoroutine(pvp_enemy_hero.Init (asset_name, true,()=>{_pvp_enemy_hero_assasin.gameObject.SetActive(false);}));
		}
	}

	/// <summary>
	/// Queues the enemy pet for deletion and aims it at HeroPVP if the enemy fighter is already
	/// set.
	/// </summary>
	private void OnAssetBundleInstance_PVP_Pet(GameObject obj, string asset_bundle_name, string asset_name)
	{
		MainGame.Inst.AddIngameObjectToDelete(obj);
		
		_pet_pvp = obj.AddComponent<Pet>() as Pet;

		if(MainGame.Inst.HeroPVP != null)
		{
			_pet_pvp.SetTargetTm(MainGame.Inst.HeroPVP.TransformRef);
		}
	}
	
	private IEnumerator Coroutine_Loading_Screen_Disable()
	{
		// Polls every 0.1 s until the main hero reports that all its loading is complete.
		while (MainGame.Inst.HeroMain.Is_All_Loading_Completed == false) 
		{
			yield return new WaitForSeconds (0.1f);
		}
		
		LoadingUI.Inst.Show (false, 0.5f);
		
		MainGame.Inst.Rest_InGame_Start();


		Camera_Move.Inst.SetNormalCamera();

		// Set only after the loading screen starts hiding and the camera is reset.
		MainGame.Inst.iS_GAME_PLAY_READY = true;


		if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE)
		{
			// The title is one-based, so STAGE_INDEX_IN_MAP 0 shows STAGE 1.
			int stage_index_play = StaticClass_InGame.STAGE_INDEX_IN_MAP;
			string stage_title = string.Format("STAGE {0}", stage_index_play + 1);

			NguiTweenManager.Inst.Play("normal_stage_title", stage_title, ()=>{});
		}
		else if(MainGame.Inst.Game_Mode ==  GAME_MODE.PVP)
		{
			NguiTweenManager.Inst.Play("VS", ()=>{});
		}

		// Outside PvP, the saved auto-control setting is restored. When
		// Menu_MainMenu_GameStart.count is above 9, the coroutine ends without enabling it.
		if(MainGame.Inst.Game_Mode != GAME_MODE.PVP &&  SavedData.Inst._user_stat.is_auto_control)
		{
			if(Menu_MainMenu_GameStart.count > 9)
			{
				yield break;
			}

			HelperClass.SetAutoController(true);		
		}
	}

	/// <summary>
	/// Outside PvP, the main hero retargets the nearest monster every frame. In PvP, the enemy is
	/// swapped at two HP thresholds.
	/// </summary>
	protected override void DoProcess()
	{
		
		if(MainGame.Inst.Game_Mode != GAME_MODE.PVP)
		{
			if(MainGame.Inst.HeroMain != null && MonsterSpawnManager.Inst.NearestMonster != null)
			{
				MainGame.Inst.HeroMain.SetAutoTargetTm(MonsterSpawnManager.Inst.NearestMonster.TransformRef);
			}
		}
		else
		{
			// The first swap happens once the current enemy drops below half of its initial HP.
			// For example, an initial 1000 HP falling to 480 triggers it.
			if(_is_pvp_tag1 == false && MainGame.Inst.HeroPVP != null && MainGame.Inst.HeroPVP.GetFloatStat(STAT_TYPE.HP)  < MainGame.Inst.HeroPVP.GetInitHP() * 0.5f)
			{
				ChangePVPHero();
				
				_is_pvp_tag1 = true;
			}
			
			// The second swap needs HP below 10% but above zero. It reads the current HeroPVP,
			// which after the first swap is the other enemy measured against its own initial HP.
			if(_is_pvp_tag2 == false && MainGame.Inst.HeroPVP != null && 
			   MainGame.Inst.HeroPVP.GetFloatStat(STAT_TYPE.HP)  < MainGame.Inst.HeroPVP.GetInitHP() * 0.1f && MainGame.Inst.HeroPVP.GetFloatStat(STAT_TYPE.HP) > 0f)
			{
				ChangePVPHero();
				
				_is_pvp_tag2 = true;
			}
		}
	}

	/// <summary>
	/// Toggles HeroPVP between the two cached enemies. Any enemy other than the fighter is replaced
	/// by the fighter, and the menu shows the new type.
	/// </summary>
	private void ChangePVPHero()
	{
		MainGame.Inst.HeroPVP.GameObjectRef.SetActive(false);
		
		if(MainGame.Inst.HeroPVP == this._pvp_enemy_hero_fighter)
		{
			MainGame.Inst.HeroPVP = _pvp_enemy_hero_assasin;
			_menu_game.SetPvPEnemyInfo(HERO_TYPE.ASSASSIN);
		}
		else
		{
			MainGame.Inst.HeroPVP = _pvp_enemy_hero_fighter;
			_menu_game.SetPvPEnemyInfo(HERO_TYPE.FIGHTER);
		}
		
		
		MainGame.Inst.HeroPVP.GameObjectRef.SetActive(true);
		MainGame.Inst.HeroPVP.SetAutoController(true);
		
		MainGame.Inst.HeroPVP.SetAutoTargetTm(MainGame.Inst.HeroMain.TransformRef);
		
		// The new enemy appears at the player's position minus the tag offset, and both sides
		// retarget each other and the enemy pet.
		Vector3 new_pvp_hero_pos = MainGame.Inst.HeroMain.GetPos() + -CONSTANT.PVP_TAG_HERO_POS_OFFSET;
		MainGame.Inst.HeroPVP.SetPos(new_pvp_hero_pos);
		MainGame.Inst.HeroMain.SetAutoTargetTm(MainGame.Inst.HeroPVP.TransformRef);

		_pet_pvp.SetTargetTm(MainGame.Inst.HeroPVP.TransformRef);
	}

	protected override void DoExit ()
	{
		MainGame.Inst.Reset_InGame_Exit ();
	}


	/// <summary>
	/// Handles two kinds of touch. A skill button background whose parent names the skill checks
	/// its elemental cost, and a consume item icon toggles that item.
	/// </summary>
	void ConsumeItemTouch(GameObject go)
	{
		ITEM_TYPE popup_item_type = ITEM_TYPE.NONE;
		
		
		if(go.name.Contains("back"))
		{
			bool elemental_cost_insufficient = false;
			string transform_name = go.transform.parent.name;

			HeroStat heroStat = SavedData.Inst.GetCurSelectedHeroStat();
			Scriptable_HeroSkill scriptable_elemental_cost = (MainGame.Inst.GetScriptableObject ("hero_skill") as Scriptable_HeroSkill);	//manage skill cost table

			// The parent name picks the element. For example, a cost of 5 with 3 water owned sets
			// the flag and opens the pause popup for water. A name outside these cases leaves the
			// flag false and does nothing.
			switch(transform_name)
			{
			case "btn_skill_01":
				popup_item_type = ITEM_TYPE.ELEMENTAL_WATER;
				elemental_cost_insufficient = (scriptable_elemental_cost.GetElement(heroStat.hero_skill_1).elemental_cost > SavedData.Inst._user_stat.water_elemental);
				break;
			case "btn_skill_02":
				popup_item_type = ITEM_TYPE.ELEMENTAL_WIND;
				elemental_cost_insufficient = (scriptable_elemental_cost.GetElement(heroStat.hero_skill_2).elemental_cost > SavedData.Inst._user_stat.wind_elemental);
				break;
			case "btn_skill_03":
				popup_item_type = ITEM_TYPE.ELEMENTAL_FIRE;
				elemental_cost_insufficient = (scriptable_elemental_cost.GetElement(heroStat.hero_skill_3).elemental_cost > SavedData.Inst._user_stat.fire_elemental);
				break;
			case "btn_skill_04":
				popup_item_type = ITEM_TYPE.ELEMENTAL_EARTH;
				elemental_cost_insufficient = (scriptable_elemental_cost.GetElement(heroStat.hero_skill_4).elemental_cost > SavedData.Inst._user_stat.earth_elemental);
				break;
				
				
			}	
			
			if(elemental_cost_insufficient)
			{
				MainGame.Inst.PausePopup(popup_item_type, true);
			}
			
		}
		else if(go.name.Equals("icon"))
		{
			int item_count = 0;
			
			string transform_name = go.transform.parent.name;
			
			// A parent name outside these four cases leaves the type NONE and the count zero, so
			// it reaches PausePopup with NONE.
			switch(transform_name)
			{
			case "consume_item_0":
				popup_item_type = ITEM_TYPE.CONSUME_EXP;
				item_count = SavedData.Inst._user_stat.consume_exp;
				break;
				
			case "consume_item_1":
				popup_item_type = ITEM_TYPE.CONSUME_GRINDER;
				item_count = SavedData.Inst._user_stat.consume_grinder;
				break;
				
			case "consume_item_2":
				popup_item_type = ITEM_TYPE.CONSUME_REFINE_KIT;
				item_count = SavedData.Inst._user_stat.consume_refine_kit;
				break;
				
			case "consume_item_3":
				popup_item_type = ITEM_TYPE.CONSUME_SPIRIT;
				item_count = SavedData.Inst._user_stat.consume_spirit;
				break;
			}	
			
			// With none of the item owned, a popup opens instead of toggling the item.
			if(item_count == 0)
			{
				MainGame.Inst.PausePopup(popup_item_type, true);
			}
			else
			{
				string item_str_on_off = string.Empty;
				
				switch(popup_item_type)
				{
				case ITEM_TYPE.CONSUME_EXP:
					item_str_on_off = "STIGMA_1";
					break;
				case ITEM_TYPE.CONSUME_GRINDER:
					item_str_on_off = "GRINDER_1";
					break;
				case ITEM_TYPE.CONSUME_REFINE_KIT:
					item_str_on_off = "REFINE_KIT_1";
					break;
				case ITEM_TYPE.CONSUME_SPIRIT:
					item_str_on_off = "SOUL_AMPLIFICATION_1";
					break;
				}
				
				// Toggles the item's string in CONSUME_ITEM_LIST: an existing entry is removed, a
				// missing one is added, then the game menu UI is refreshed.
				if(StaticClass_InGame.CONSUME_ITEM_LIST.Contains(item_str_on_off))
				{	
					StaticClass_InGame.CONSUME_ITEM_LIST.Remove(item_str_on_off);
				}
				else
				{	
					switch(popup_item_type)
					{
					case ITEM_TYPE.CONSUME_EXP:
						StaticClass_InGame.CONSUME_ITEM_LIST.Add("STIGMA_1");
						break;
					case ITEM_TYPE.CONSUME_GRINDER:
						StaticClass_InGame.CONSUME_ITEM_LIST.Add("GRINDER_1");
						break;
					case ITEM_TYPE.CONSUME_REFINE_KIT:
						StaticClass_InGame.CONSUME_ITEM_LIST.Add("REFINE_KIT_1");
						break;
					case ITEM_TYPE.CONSUME_SPIRIT:
						StaticClass_InGame.CONSUME_ITEM_LIST.Add("SOUL_AMPLIFICATION_1");
						break;
					}
					
				}
				MainGame.Inst._state_game.GetMenuGame().ConsumeItemRefreshUI();
			}
		}
	}
	/// <summary>
	/// Every mode routes the touch through ConsumeItemTouch, and PvP also handles the tag button.
	/// </summary>
	protected override void DoOnButtonUp (GameObject go)
	{
		if (MainGame.Inst.Game_Mode == GAME_MODE.STAGE) 
		{	
			ConsumeItemTouch(go);
		} 
		else if (MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID) 
		{
			ConsumeItemTouch(go);
		} 
		else if(MainGame.Inst.Game_Mode == GAME_MODE.PVP)
		{
			ConsumeItemTouch(go);
			
			//tag 버튼
			if(go.name.Equals("btn_pvp_tag"))
			{
				Hero mainhero = MainGame.Inst.HeroMain;
				
				string to_change_asset_name = string.Empty;
				
				HERO_TYPE tag_hero_type = HERO_TYPE.NONE;
				
				if(mainhero.Hero_type == HERO_TYPE.FIGHTER)
				{
					tag_hero_type = HERO_TYPE.ASSASSIN;
				}
				else
				{
					tag_hero_type = HERO_TYPE.FIGHTER;
				}
				
				// The skill buttons switch to the incoming type before the hero itself changes.
				_menu_game.SetPvPSkillBtns(tag_hero_type);
				
				
				if(mainhero.Hero_type == HERO_TYPE.FIGHTER)
				{
					to_change_asset_name = "pc_f_1_ab";
					
					// A cached hero of the target type is swapped in without loading. Otherwise
					// its bundle is instantiated and OnAssetBundleInstance_PVP_MyHero_ByTagBtn
					// finishes the swap.
					if(_pvp_my_hero_assasin != null)
					{
						ChangeHeroWithoutLoading(_pvp_my_hero_assasin);
						return;
					}
				}
				else
				{
					to_change_asset_name = "pc_m_1_ab";

					if(_pvp_my_hero_fighter != null)
					{
						ChangeHeroWithoutLoading(_pvp_my_hero_fighter);
						return;
					}
				}
				
				StartCoroutine (AssetBundleInstance.Inst.InstantiateGameObjectAsync ("ab_inst_pc", to_change_asset_name, OnAssetBundleInstance_PVP_MyHero_ByTagBtn));
			}
		}
		else if (MainGame.Inst.Game_Mode == GAME_MODE.INFINITE) 
		{
			ConsumeItemTouch(go);
		} 
	}


	/// <summary>
	/// Hides the current main hero and activates the cached one at the enemy position plus the tag
	/// offset, in its move state and animation. The enemy, camera, pet and background are then
	/// retargeted to it.
	/// </summary>
	private void ChangeHeroWithoutLoading(Hero to_chage_hero)
	{
		MainGame.Inst.HeroMain.GameObjectRef.SetActive(false);

		MainGame.Inst.HeroMain = to_chage_hero;
		
		MainGame.Inst.HeroMain.GameObjectRef.SetActive(true);
		
		MainGame.Inst.HeroMain.SetAutoController (true);
		
		MainGame.Inst.HeroMain.SetPos (MainGame.Inst.HeroPVP.GetPos() + CONSTANT.PVP_TAG_HERO_POS_OFFSET);
		MainGame.Inst.HeroMain.ChangeState (HERO_STATE.MOVE);
		MainGame.Inst.HeroMain.ChangeAni (HERO_ANIMATION_TYPE.MOVE);

		MainGame.Inst.HeroPVP.SetAutoTargetTm(MainGame.Inst.HeroMain.TransformRef);

		
		Camera_Move.Inst.SetHeroTm_Me(MainGame.Inst.HeroMain.TransformRef);
		
		_pet.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
		_back_scroll.SetTargetTm(MainGame.Inst.HeroMain.TransformRef);
	}



	protected override void DoOnInputSubmit (GameObject go, string str_input)
	{
	}

	protected override void DoOnInputChanged (GameObject go)
	{
	}
	
	/// <summary>
	/// The as-cast gives null when the menu is not a Menu_Game.
	/// </summary>
	protected override void DoLinkMenu(Menu menu)
	{
		_menu_game  = menu as Menu_Game;
	}

	public Menu_Game GetMenuGame()
	{
		return _menu_game;
	}

	/// <summary>
	/// Victory path for all monsters dead. It ignores the event outside this state, then marks the
	/// win, resets debuffs and clears the fire warning.
	/// </summary>
	private void OnGameEvent_AllMonsterDeadGameOver()
	{
		if (false == MainGame.Inst.IsSameState (this)) 
		{
			return;	
		}
		
		_menu_game.SetWinOrLoseText (true);

		
		DebuffManager.Inst.Reset ();
		_menu_game.Debuff_Warning (DebuffManager.debuff_type.fire, false);
		
		// After 2 s it clears the stage, saves, and shows the success popup, instantiating it the
		// first time and reusing it afterwards.
		DelayFunCallScale.Inst.CallBack (2f, default(DelayParam), delegate(DelayParam param) 
		                                 {

			SavedData.Inst.ClearStage();
			SavedData.Inst.AddVersionUp();
			SavedData.Inst.SaveAll();

			if(_menu_result_success == null)
			{
				StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_game_result_sucess", OnResultSuccessMenu));
			}
			else
			{
				MainGame.Inst.AddPopup (PopupKind.Result_sucess, _menu_result_success.gameObject);
				_menu_result_success.Show(true, 1f);
				
				SetResultValueSuccess(_menu_result_success.gameObject);
				
			}
			
			PlaymakerManager.Inst.ShowNumericCombo(false);
		});

		// Runs right away, 2 s before the delayed ClearStage and SaveAll.
		SavedData.Inst.AddExp(Calc.GetStageClearExp());
	}

	private void SetResultValueSuccess(GameObject obj)
	{
		// A STAGE_INDEX_IN_MAP of 99 is treated differently from every other stage index by
		// Stage_Check.
		if(StaticClass_InGame.STAGE_INDEX_IN_MAP == 99)
		{
			obj.GetComponent<Menu_Game_Result_Sucess>().Stage_Check(false);
		}
		else
		{
			obj.GetComponent<Menu_Game_Result_Sucess>().Stage_Check(true);
		}

		// The best combo is updated with this round's combo before it is shown.
		if(Menu_Game_NumericCombo.max_combo_count < Menu_Game_NumericCombo.combo_count)
		{
			Menu_Game_NumericCombo.max_combo_count = Menu_Game_NumericCombo.combo_count;
		}

		System.Text.StringBuilder time = new System.Text.StringBuilder(10);
		// Clear time is 60 minus the menu's current seconds, shown as minutes : two-digit seconds.
		// For example, 15.5 remaining gives 44.5 elapsed, displayed as 0 : 44.
		time.AppendFormat("{0} : {1:00}", (int)((60f - _menu_game.GetCurrentTimeSecond())/ 60f),  (int)((60f - _menu_game.GetCurrentTimeSecond()) % 60f));

		obj.GetComponent<Menu_Game_Result_Sucess> ().clearTime.text = time.ToString();
		obj.GetComponent<Menu_Game_Result_Sucess> ().maxCombo.text = Menu_Game_NumericCombo.max_combo_count.ToString();


		// Spirit gained is the count picked up this round plus the stage bonus, scaled by
		// SPIRIT_RATE in stage and boss modes. For example, 120 - 100 = 20, plus 5 bonus gives 25,
		// and a rate of 1.2 gives 30.
		int result_spirit = StaticClass_InGame.SPIRIT_COUNT - StaticClass_InGame.START_SPIRIT_COUNT;
		float bonus_spirit = EtcGraphData.Inst.GetSpririt(StaticClass_InGame.STAGE_INDEX);
		
		
		result_spirit += (int)bonus_spirit;
		
		if(MainGame.Inst.Game_Mode == GAME_MODE.STAGE || MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID)
		{
			result_spirit = (int)(result_spirit * MainGame.Inst.HeroMain.GetFloatStat (STAT_TYPE.SPIRIT_RATE));
		}

		SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, result_spirit);
		
		// The scaled amount is also added to SPIRIT_COUNT, besides being saved and sent to
		// missions and achievements.
		StaticClass_InGame.SPIRIT_COUNT += result_spirit;

		obj.GetComponent<Menu_Game_Result_Sucess> ().lb_getSpirit.text = result_spirit.ToString();
		
		DailyMission.Inst.AddMissionCount(MISSION_TYPE.SPIRIT_GET, result_spirit);
		AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.SPIRIT_GET, result_spirit);


		obj.GetComponent<Menu_Game_Result_Sucess> ().getExp.text = Calc.GetStageClearExp().ToString("f0");
		

		obj.GetComponent<Menu_Game_Result_Sucess>().SetStar( _menu_game.GetCurrentTimeSecond());

		MainGame.Inst._ui_root_layer_2.transform.Find("ui_exp").gameObject.GetComponent<MenuExp>().RefreshUI();
		

		// The free button shows only when hearts are 4 or fewer; the same rule applies to the fail
		// popup.
		if (SavedData.Inst._user_stat.heart <= 4)
		{
			obj.GetComponent<Menu_Game_Result_Sucess>().free_btn.SetActive(true);
		}
		else
		{
			obj.GetComponent<Menu_Game_Result_Sucess>().free_btn.SetActive(false);
		}
		
	}

	private void SetResultValueFail(GameObject obj)
	{
		if (SavedData.Inst._user_stat.heart <= 4)
		{
			obj.GetComponent<Menu_Game_Result_Fail>().free_btn.SetActive(true);
		}
		else
		{
			obj.GetComponent<Menu_Game_Result_Fail>().free_btn.SetActive(false);
		}
	}

	

	/// <summary>
	/// First-time setup of the success popup; later results reuse _menu_result_success.
	/// </summary>
	private void OnResultSuccessMenu(GameObject obj, string asset_bundle_name, string asset_name)
	{
		_menu_result_success = obj.AddComponent<Menu_Game_Result_Sucess> () as Menu_Game_Result_Sucess;

		_menu_result_success.Show(true, 1f);
		
		obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
			
		SetResultValueSuccess(obj);
		
		MainGame.Inst.AddPopup (PopupKind.Result_sucess, _menu_result_success.gameObject);
	}

	/// <summary>
	/// Fills the boss result popup and grants its rewards. Clear time is copied from the menu's
	/// time label.
	/// </summary>
	private void BossResultValue(GameObject obj)
	{
		if(Menu_Game_NumericCombo.max_combo_count < Menu_Game_NumericCombo.combo_count)
		{
			Menu_Game_NumericCombo.max_combo_count = Menu_Game_NumericCombo.combo_count;
		}

		obj.GetComponent<Menu_Boss_Result_Sucess> ().clearTime.text = _menu_game.GetCurrentTime().text;
		obj.GetComponent<Menu_Boss_Result_Sucess> ().maxCombo.text = Menu_Game_NumericCombo.max_combo_count.ToString();
		

		string stage_id = string.Format("s_boss_{0}", StaticClass_InGame.BOSS_STAGE_NUM);

		Scriptable_Stage_Boss scriptable_boss = (MainGame.Inst.GetScriptableObject ("stage_boss") as Scriptable_Stage_Boss);
		
		Scriptable_Stage_Boss_Element boss_element = scriptable_boss.GetElement (stage_id);
		

		
		string elemental_type_1 = boss_element.elemental_type1;
		
		// The count field is a "min,max" pair with spaces removed. Random.Range on ints excludes
		// the max, so the +1 makes it inclusive; for example, "3,5" yields 3, 4 or 5.
		string[] elemental_count_1 = DevelopeCommon.DevCommon.RemoveSpace (boss_element.elemental_count1).Split (',');
		
		int elemental_count_min_1 = int.Parse (elemental_count_1[0]);
		int elemental_count_max_1 = int.Parse (elemental_count_1[1]);
		
		int result_count_1 = UnityEngine.Random.Range (elemental_count_min_1, elemental_count_max_1+1);
		
		obj.GetComponent<Menu_Boss_Result_Sucess> ().count1.text = result_count_1.ToString();
		
		// Only earth, water and fire are recognised here. Any other type string sets no sprite and
		// grants nothing, although the count is still displayed.
		switch (elemental_type_1) 
		{
		case "ELEMENTAL_EARTH" : 
			obj.GetComponent<Menu_Boss_Result_Sucess> ().elemental1.spriteName = "icon_elemental_earth";
			SavedData.Inst.AddItem (ITEM_TYPE.ELEMENTAL_EARTH, result_count_1);		
			break;
			
		case "ELEMENTAL_WATER" : 
			obj.GetComponent<Menu_Boss_Result_Sucess> ().elemental1.spriteName = "icon_elemental_water";
			SavedData.Inst.AddItem (ITEM_TYPE.ELEMENTAL_WATER, result_count_1);		
			break;
			
		case "ELEMENTAL_FIRE" : 
			obj.GetComponent<Menu_Boss_Result_Sucess> ().elemental1.spriteName = "icon_elemental_fire";
			SavedData.Inst.AddItem (ITEM_TYPE.ELEMENTAL_FIRE, result_count_1);		
			break;
		}

		// The second reward reuses the first pair's min and max variables and is always granted as
		// wind.
		string[] elemental_count_2 = DevelopeCommon.DevCommon.RemoveSpace (boss_element.elemental_count2).Split (',');
		
		elemental_count_min_1 = int.Parse (elemental_count_2[0]);
		elemental_count_max_1 = int.Parse (elemental_count_2[1]);
		
		int result_count_2 = UnityEngine.Random.Range (elemental_count_min_1, elemental_count_max_1+1);
		
		obj.GetComponent<Menu_Boss_Result_Sucess> ().count2.text = result_count_2.ToString();
		
		obj.GetComponent<Menu_Boss_Result_Sucess> ().elemental2.spriteName = "icon_elemental_wind";
		SavedData.Inst.AddItem (ITEM_TYPE.ELEMENTAL_WIND, result_count_2);		
    }

	private void OnResultSuccessBoss(GameObject obj, string asset_bundle_name, string asset_name)
	{
		_menu_result_boss = obj.AddComponent<Menu_Boss_Result_Sucess> () as Menu_Boss_Result_Sucess;
		
		_menu_result_boss.Show(true, 1f);
		
		obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;

		BossResultValue(obj);
		
		MainGame.Inst.AddPopup (PopupKind.Result_boss, _menu_result_boss.gameObject);
	}

	/// <summary>
	/// After 2 s, records play time and best combo, then shows the infinity result popup, creating
	/// it on first use.
	/// </summary>
	public void Infinity_FinalRound()
	{
		DelayFunCallScale.Inst.CallBack (2f, default(DelayParam), delegate(DelayParam param) 
		{
			Menu_MainMenu_Infinity.play_time = _menu_game.GetCurrentTimeSecond();

			if(Menu_Game_NumericCombo.max_combo_count < Menu_Game_NumericCombo.combo_count)
			{
				Menu_Game_NumericCombo.max_combo_count = Menu_Game_NumericCombo.combo_count;
			}
			
			if(_menu_result_infinity == null)
			{
				StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_infinity_result_fail", OnResultFailInfinity));
			}
			else
			{	
				SetResultValueInfinity(_menu_result_infinity.gameObject);

				MainGame.Inst.AddPopup (PopupKind.Result_infinity, _menu_result_infinity.gameObject);	
				
				_menu_result_infinity.Show(true, 1f);
			}
			
			
		});
	}

	/// <summary>
	/// Defeat path, ignored outside this state. After 2 s, infinite mode shows the infinity result
	/// and every other mode shows the fail popup, each created once and reused.
	/// </summary>
	private void OnGameEvent_HeroDead()
	{
		if (false == MainGame.Inst.IsSameState (this)) 
		{
			return;	
		}
			
		_menu_game.SetWinOrLoseText (false);

		DelayFunCallScale.Inst.CallBack (2f, default(DelayParam), delegate(DelayParam param) 
		                                 {

			if(MainGame.Inst.Game_Mode == GAME_MODE.INFINITE)
			{
				Menu_MainMenu_Infinity.play_time = _menu_game.GetCurrentTimeSecond();
				
				if(Menu_Game_NumericCombo.max_combo_count < Menu_Game_NumericCombo.combo_count)
				{
					Menu_Game_NumericCombo.max_combo_count = Menu_Game_NumericCombo.combo_count;
				}
				
				if(_menu_result_infinity == null)
				{
					StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_infinity_result_fail", OnResultFailInfinity));
				}
				else
				{	
					SetResultValueInfinity(_menu_result_infinity.gameObject);
					
					MainGame.Inst.AddPopup (PopupKind.Result_infinity, _menu_result_infinity.gameObject);	
					
					_menu_result_infinity.Show(true, 1f);
				}
				
			}
			else
			{
				if(_menu_result_fail == null)
				{
					StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_game_result_fail", OnResultFailMenu));
				}
				else
				{
					SetResultValueFail(_menu_result_fail.gameObject);

					MainGame.Inst.AddPopup (PopupKind.Result_fail, _menu_result_fail.gameObject);	
				
					_menu_result_fail.Show(true, 1f);
				}
			}
			

			PlaymakerManager.Inst.ShowNumericCombo(false);
		});
	}

	/// <summary>
	/// First-time setup of the infinity result popup.
	/// </summary>
	private void OnResultFailInfinity(GameObject obj, string asset_bundle_name, string asset_name)
	{
		_menu_result_infinity = obj.AddComponent<Menu_Game_Result_Infinity> () as Menu_Game_Result_Infinity;
		
		_menu_result_infinity.Show(true, 1f);
		
		obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		SetResultValueInfinity (obj);
		
		MainGame.Inst.AddPopup (PopupKind.Result_infinity, _menu_result_infinity.gameObject);
	}

	void SetResultValueInfinity(GameObject obj)
	{
		// Resurrection is offered only while infinite_index is below 125.
		if(SavedData.Inst._user_stat.infinite_index < 125)
		{
			obj.GetComponent<Menu_Game_Result_Infinity>().SetResurrection(true);
		}
		else
		{
			obj.GetComponent<Menu_Game_Result_Infinity>().SetResurrection(false);
		}

		float _time = _menu_game.GetCurrentTimeSecond ();

		int accum = obj.GetComponent<Menu_Game_Result_Infinity> ().AccumulateScore ();

		// Score is the accumulated score minus truncated play seconds plus best combo, floored at
		// zero. For example, 500 - 42 + 30 = 488.
		int accum_score = (accum - (int)_time + Menu_Game_NumericCombo.max_combo_count);

		if(accum_score < 0)
		{
			accum_score = 0;
		}

		Debug.Log ("accum_score : " + accum);
		Debug.Log ("my_score : " + accum_score);

		// Submits only to the first leaderboard, which DoInit filled from the enum.
		if (allLeaderboards.Length > 0) {
			Debug.Log("allLeaderboards[0] : " + allLeaderboards[0]);
			GameServices.Instance.SubmitScore (accum_score, allLeaderboards[0], null);
		}
	}
	private void OnResultFailMenu(GameObject obj, string asset_bundle_name, string asset_name)
	{
		_menu_result_fail = obj.AddComponent<Menu_Game_Result_Fail> () as Menu_Game_Result_Fail;

		_menu_result_fail.Show(true, 1f);
		
		obj.transform.parent = MainGame.Inst._ui_root_layer_1.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;

		SetResultValueFail(obj);
		
		
		MainGame.Inst.AddPopup (PopupKind.Result_fail, _menu_result_fail.gameObject);
	}


	/// <summary>
	/// Only shows the win text; the boss result popup comes from BossResultSucess.
	/// </summary>
	private void OnGameEvent_BossDead()
  	{
		if (false == MainGame.Inst.IsSameState (this)) 
		{
			return;	
		}
		
		_menu_game.SetWinOrLoseText (true);

	
	}

	/// <summary>
	/// Public entry for the boss result. It creates the popup on first use, otherwise refills and
	/// reshows it, and hides the combo display either way.
	/// </summary>
	public void BossResultSucess()
	{
		if(_menu_result_boss == null)
		{
			StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_boss_result_sucess", OnResultSuccessBoss));
		}
		else
		{
			BossResultValue(_menu_result_boss.gameObject);
			MainGame.Inst.AddPopup (PopupKind.Result_boss, _menu_result_boss.gameObject);	
			
			_menu_result_boss.Show(true, 1f);
		}
		
		PlaymakerManager.Inst.ShowNumericCombo(false);
	}

	/// <summary>
	/// Passing the main hero returns HeroPVP; passing any other hero, including null, returns the
	/// main hero.
	/// </summary>
	public Hero GetOppositeHero(Hero self_hero)
	{
		if(self_hero == MainGame.Inst.HeroMain)
		{
			return MainGame.Inst.HeroPVP;
		}

		return MainGame.Inst.HeroMain;
	}

}
