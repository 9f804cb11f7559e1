/*
 * Runs a stage's monster waves as a sequence of templates built by DoParse from up to five
 * spawn-position/spawn-monster table pairs. DoSpawnMonsters starts the next template and resets
 * the wave clock. Each DoProcess tick, entries whose delay has elapsed are queued, and
 * DoLateProcess then creates the monsters or giant-ball gimmicks for them. When the last tracked
 * monster of a fully released template dies, DoMonsterDead starts the next template. After the
 * final template, it starts a brief slow-motion and, in stage mode, broadcasts the end-of-game
 * events.
 */
using UnityEngine;
using DevelopeCommon;
using System.Collections.Generic;


[System.Serializable]
public class MonsterSpawnWave : MonsterSpawnBase
{
	private Scriptable_Monster		_scriptable_monster;

	/// <summary>
	/// Template currently being released; it stays set to the previous template when
	/// DoSpawnMonsters runs out of templates.
	/// </summary>
	private MonsterSpawnTemplate	_cur_monster_pawn_template;

	/// <summary>
	/// Templates in the order DoParse adds them; _play_index points at the next one to start.
	/// </summary>
	private List<MonsterSpawnTemplate>	_list_monster_template = new List<MonsterSpawnTemplate>();

	/// <summary>
	/// Seconds since the current template started, compared against each entry's _delay.
	/// </summary>
	private float	_time_accum;

	/// <summary>
	/// Entries released during this tick's DoProcess, handed to DoLateProcess and cleared at the
	/// start of the next release pass.
	/// </summary>
	private List<ObjectSpawnInfo>	_list_this_tick_monster_spawn = new List<ObjectSpawnInfo>();

	private int	_play_index;

	/// <summary>
	/// Live monsters of the current template; gimmicks are not added here, so they never hold back
	/// wave completion.
	/// </summary>
	private	List<MonsterBase>	_list_cur_spawned_monster = new List<MonsterBase>();

	/// <summary>
	/// Slow-motion state set by SlowScreenStart and cleared in DoProcess once the effect time has
	/// passed.
	/// </summary>
	bool	_isTimeScale;

	float	_timeScaleStart;

	float	_effect_life_time;

	public MonsterSpawnWave () {
	}

	protected override void DoSetTarget() {
	}

	protected override void DoSpawnMonsters() {
		_scriptable_monster = MainGame.Inst.GetScriptableObject( "monster" ) as Scriptable_Monster;

		// Hands the manager this same list instance, so its view follows later Add/Remove calls
		// without reassignment.
		MonsterSpawnManager.Inst.CurSpawnedList = _list_cur_spawned_monster;

		_list_cur_spawned_monster.Clear();

		_time_accum = 0;

		// With no templates left, the clock is still reset but the previous template stays
		// current.
		if ( _play_index >= _list_monster_template.Count ) {
			return;
		}

		_cur_monster_pawn_template = _list_monster_template[_play_index++];
	}

	protected override void DoReset_InGame_Exit() 
	{
		_list_this_tick_monster_spawn.Clear();
	}

	/// <summary>
	/// Activates every monster currently tracked for this wave; takes a DelayParam so it can serve
	/// as a delayed callback.
	/// </summary>
	void Dealyed_Monster_Sapwn( DevelopeCommon.DelayParam obj ) {
		for ( int i = 0 ; i < _list_cur_spawned_monster.Count ; ++i ) { 
			_list_cur_spawned_monster[ i ].SetInstanceStaus( INSTANCE_STATUS.ACTIVE );
		}
	}

	protected override void DoProcess() {
		// Time.time runs on scaled time, so at timeScale 0.3 an effect time of 0.5 lasts about 0.5
		// / 0.3 ≈ 1.67 real seconds before normal speed returns.
		if( _isTimeScale && _timeScaleStart + _effect_life_time < Time.time ){
			Time.timeScale = 1.0f;
			_isTimeScale = false;
		}

		Hero hero_main = MainGame.Inst.HeroMain;

		// Targeting and spawning are skipped entirely while there is no main hero, so the wave
		// clock does not advance then.
		if ( hero_main != null ) {
			check_Nearest_Monster( hero_main );

			monster_Sapwn_By_Excel();
		}

		// Holding left Control and pressing Z adds float.MaxValue HP to every tracked monster.
		if ( Input.GetKey( KeyCode.LeftControl ) ) {
			if ( Input.GetKeyDown( KeyCode.Z ) ) {
				for ( int i = 0 ; i < _list_cur_spawned_monster.Count ; ++i ) {
					MonsterBase mb = _list_cur_spawned_monster[ i ];
					mb.AddFloatStat( STAT_TYPE.HP , float.MaxValue );
				}
			}
		}
	}

	void monster_Sapwn_By_Excel() {
		float dt = Time.deltaTime;

		// Time is accumulated even when no template is active.
		_time_accum += dt;

		if ( _cur_monster_pawn_template == null ) {
			return;
		}

		_list_this_tick_monster_spawn.Clear();

		for ( int i = 0 ; i < _cur_monster_pawn_template._list_monster_spawn_info.Count ; ++i ) {
			ObjectSpawnInfo info = _cur_monster_pawn_template._list_monster_spawn_info[ i ];

			if ( info.Is_Spawned ) {
				continue;
			}

			// Example: with delays 0, 2 and 5, the first entry is released on the first tick, the
			// second once _time_accum reaches 2, and the third at 5; Is_Spawned keeps each from
			// being queued twice.
			if ( _time_accum >= info._delay ) {
				info.Is_Spawned = true;
				_list_this_tick_monster_spawn.Add( info );

				// The template is flagged complete in the tick where the entry at the last list
				// index is released.
				if ( i == _cur_monster_pawn_template._list_monster_spawn_info.Count - 1 ) {
					_cur_monster_pawn_template.is_all_spawned = true;
				}
			}
		}
	}

	/// <summary>
	/// Publishes the closest living tracked monster to the manager, comparing squared distances to
	/// avoid square roots; the result is reset to null first, so it stays null when nothing
	/// qualifies.
	/// </summary>
	void check_Nearest_Monster( Hero hero_main ) {
		Vector3 hero_main_pos = hero_main.GetPos();

		float nearest_dist2 = float.MaxValue;

		Vector3	nearest_monster_pos = Vector3.zero;

		MonsterBase nearest_monster = null;

		MonsterSpawnManager.Inst.NearestMonster		= null;

		MonsterSpawnManager.Inst.NearestMonsterPos	= Vector3.zero;

		for ( int i = 0 ; i < _list_cur_spawned_monster.Count ; ++i ) {
			MonsterBase mb = _list_cur_spawned_monster[ i ];
 
			// Monsters with HP at or below zero are ignored even while still in the list.
			if ( mb.GetFloatStat( STAT_TYPE.HP ) <= 0 ) {
				continue;
			}
		
			float dist2;

			Vector3 vtDist = hero_main.GetPos() - mb.GetPos();
			dist2 = vtDist.sqrMagnitude;
			
			if( dist2 < nearest_dist2 ) {
				nearest_dist2 = dist2;
				nearest_monster = mb;
				nearest_monster_pos = mb.GetPos();
			}
		}

		// In BOSS_RAID with no living wave monsters, nearest_dist2 stays float.MaxValue, so any
		// existing boss wins the comparison below.
		if ( nearest_monster != null || ( MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID && MainGame.Inst.Boss_Monster_Ref != null ) ) {
		
			if ( MainGame.Inst.Game_Mode == GAME_MODE.STAGE ) {

				MonsterSpawnManager.Inst.NearestMonster		= nearest_monster;

				MonsterSpawnManager.Inst.NearestMonsterPos	= nearest_monster_pos;

			} else if ( MainGame.Inst.Game_Mode == GAME_MODE.BOSS_RAID ) {

				// Example: wave monster at distance 3 (squared 9) and boss at distance 2 (squared
				// 4) makes the boss the target; modes other than STAGE and BOSS_RAID publish
				// nothing.
				float	raid_dist2 = ( hero_main.GetPos() - MainGame.Inst.Boss_Monster_Ref.GetPos() ).sqrMagnitude;

				if ( raid_dist2 < nearest_dist2 ) {
					MonsterSpawnManager.Inst.NearestMonster		= MainGame.Inst.Boss_Monster_Ref;

					MonsterSpawnManager.Inst.NearestMonsterPos	= MainGame.Inst.Boss_Monster_Ref.GetPos();

				} else {

					MonsterSpawnManager.Inst.NearestMonster		= nearest_monster;

					MonsterSpawnManager.Inst.NearestMonsterPos	= nearest_monster_pos;
				}

			}
		}
	}

	/// <summary>
	/// Materialises the entries queued this tick; ids containing "mon_" become pooled monsters,
	/// "gm_giant_ball" becomes a configured gimmick, and any other id produces nothing.
	/// </summary>
	protected override void DoLateProcess() {
		bool is_boss = false;

		Scriptable_Monster_Element	s_monster_element = null;

		for ( int i = 0 ; i < _list_this_tick_monster_spawn.Count ; ++i ) {
			ObjectSpawnInfo info = _list_this_tick_monster_spawn[ i ];

			MONSTER_SCRIPT_TYPE	mst = MONSTER_SCRIPT_TYPE.NONE;

			s_monster_element = _scriptable_monster.GetElement( info._obj_id );

			if ( s_monster_element.is_boss ) {
				mst = MONSTER_SCRIPT_TYPE.MONSTER_BOSS;
			} else {
				mst = MONSTER_SCRIPT_TYPE.MONSTER_NORMAL;
			}

			string id = info._obj_id;

			if ( id.Contains( "mon_" ) ) {

				MonsterBase mb = MonsterManager.Inst.GetMonster( mst , id );

				mb.SetInstanceStaus( INSTANCE_STATUS.ACTIVE );

				if ( info.is_hero_pivot ) {
					// _start_x_pos is an x offset added to the hero's current position when the
					// entry is hero-pivoted, otherwise an absolute x on the ground line.
					mb.SetPos( new Vector3( info._start_x_pos , 0 , 0 ) + MainGame.Inst.HeroMain.TransformRef.position );
				} else {
					mb.SetPos( new Vector3( info._start_x_pos , 0 , 0 ) );
				}

				_list_cur_spawned_monster.Add( mb );
			
			} else if ( id.Equals( "gm_giant_ball" ) ) {
				
				Scriptable_Gimmick		scriptable_gimmick = MainGame.Inst.GetScriptableObject( "gimmick" ) as Scriptable_Gimmick;
				
				Scriptable_Gimmick_Element scriptable_gimmick_element = scriptable_gimmick.GetElement( id );
		
				Scriptable_StatusEffect_Property	s_statuseffect_property = MainGame.Inst.GetScriptableObject( "status_effect_property" ) as Scriptable_StatusEffect_Property;
			
				Scriptable_StatusEffect_Property_Element	s_statuseffect_property_element = s_statuseffect_property.GetElement( scriptable_gimmick_element.status_effect_id );

				GimmickGiantBall	giant_ball = GimmickManager.Inst.GetGimmick( scriptable_gimmick_element.type , scriptable_gimmick_element.resource_object_id ) as GimmickGiantBall;

				giant_ball.SetInstanceStaus( INSTANCE_STATUS.ACTIVE );

				if ( info.is_hero_pivot ) {
					// Giant balls are placed 1.5 units above the ground line, using the same pivot
					// rule as monsters.
					giant_ball.SetPos( new Vector3( info._start_x_pos , 1.5f , 0 ) + MainGame.Inst.HeroMain.TransformRef.position );
				} else {
					giant_ball.SetPos( new Vector3( info._start_x_pos , 1.5f , 0 ) );
				}

				giant_ball.Scriptable_Gimmick_Element_Ref = scriptable_gimmick_element;

				giant_ball.SetStatusEffectSenderProperty( s_statuseffect_property_element , OBJECT_TYPE.MONSTER );

				// A reused gimmick object may already carry a collider, so it is reset instead of
				// adding a second one.
				if( giant_ball.GameObjectRef.GetComponent<GimmickCollider>() == null ){
					giant_ball.GameObjectRef.AddComponent( typeof(GimmickCollider) );
				}
				else{
					giant_ball.GameObjectRef.GetComponent<GimmickCollider>().Reset();
				}
			}
		}
	}

	/// <summary>
	/// Sets the game to 30% speed until DoProcess sees that effect_life_time of scaled time has
	/// passed since this call.
	/// </summary>
	public void SlowScreenStart( float effect_life_time ){
		Time.timeScale = 0.3f;
		
		_timeScaleStart = Time.time;

		_isTimeScale = true;

		_effect_life_time = effect_life_time;
	}
	
	protected override void DoMonsterDead( MonsterBase dead_monster ) {
		if ( dead_monster.Is_Gimmick_Monster ) {
			return;
		}

		// Completion is checked after removal, so the last death of a fully released template is
		// the one that advances the wave.
		_list_cur_spawned_monster.Remove( dead_monster );

		if ( _cur_monster_pawn_template.is_all_spawned && _list_cur_spawned_monster.Count == 0 ) {
			if ( _play_index < _list_monster_template.Count ) {

				SpawnMonsters();

			} else {
				// Final template cleared: slow-motion starts, and in stage mode the game-over
				// event is sent before GAME_END.
				SlowScreenStart( 0.5f );

				if ( MainGame.Inst.Game_Mode == GAME_MODE.STAGE ) {
					Broadcaster.SendEvent( GAME_EVENT.ALL_MONSTER_DEAD_GAMEOVER );

					Broadcaster.SendEvent( GAME_EVENT.GAME_END );

				}
			}
		}
	}

	void Delayed_Monster_Respawn( DevelopeCommon.DelayParam obj ) {
		SpawnMonsters();
	}

	/// <summary>
	/// Rebuilds the template list from up to five numbered slots in slot order, skipping any slot
	/// whose spawn_pos id is empty, and rewinds playback to the first template.
	/// </summary>
	protected override void DoParse( Scriptable_Stage_Element s_stage_element ) {
		_list_monster_template.Clear();

		_list_this_tick_monster_spawn.Clear();

		_play_index = 0;

		Scriptable_Spawn_Pos		s_spawn_pos = MainGame.Inst.GetScriptableObject( "spawn_pos" ) as Scriptable_Spawn_Pos;

		Scriptable_Spawn_Monsters	s_spawn_monsters = MainGame.Inst.GetScriptableObject( "spawn_monsters" ) as Scriptable_Spawn_Monsters;

		if ( s_stage_element.spawn_pos_1.Length > 0 ) {
			Scriptable_Spawn_Pos_Element s_spawn_pos_element = s_spawn_pos.GetElement( s_stage_element.spawn_pos_1 );
		
			Scriptable_Spawn_Monsters_Element s_spawn_monsters_element = s_spawn_monsters.GetElement( s_stage_element.spawn_monsters_1 );
		
			addMonsterTemplate( s_spawn_pos_element , s_spawn_monsters_element , s_stage_element.start_pos_1 , s_stage_element.is_hero_pivot_1 );
		}

		if ( s_stage_element.spawn_pos_2.Length > 0 ) {
			Scriptable_Spawn_Pos_Element s_spawn_pos_element = s_spawn_pos.GetElement( s_stage_element.spawn_pos_2 );

			Scriptable_Spawn_Monsters_Element s_spawn_monsters_element = s_spawn_monsters.GetElement( s_stage_element.spawn_monsters_2 );

			addMonsterTemplate( s_spawn_pos_element , s_spawn_monsters_element , s_stage_element.start_pos_2 , s_stage_element.is_hero_pivot_2 );
		}

		if ( s_stage_element.spawn_pos_3.Length > 0 ) {
			Scriptable_Spawn_Pos_Element s_spawn_pos_element = s_spawn_pos.GetElement( s_stage_element.spawn_pos_3 );

			Scriptable_Spawn_Monsters_Element s_spawn_monsters_element = s_spawn_monsters.GetElement( s_stage_element.spawn_monsters_3 );

			addMonsterTemplate( s_spawn_pos_element , s_spawn_monsters_element , s_stage_element.start_pos_3 , s_stage_element.is_hero_pivot_3 );
		}

		if ( s_stage_element.spawn_pos_4.Length > 0 ) {
			Scriptable_Spawn_Pos_Element s_spawn_pos_element = s_spawn_pos.GetElement( s_stage_element.spawn_pos_4 );

			Scriptable_Spawn_Monsters_Element s_spawn_monsters_element = s_spawn_monsters.GetElement( s_stage_element.spawn_monsters_4 );

			addMonsterTemplate( s_spawn_pos_element , s_spawn_monsters_element , s_stage_element.start_pos_4 , s_stage_element.is_hero_pivot_4 );
		}

		if ( s_stage_element.spawn_pos_5.Length > 0 ) {
			Scriptable_Spawn_Pos_Element s_spawn_pos_element = s_spawn_pos.GetElement( s_stage_element.spawn_pos_5 );

			Scriptable_Spawn_Monsters_Element s_spawn_monsters_element = s_spawn_monsters.GetElement( s_stage_element.spawn_monsters_5 );

			addMonsterTemplate( s_spawn_pos_element , s_spawn_monsters_element , s_stage_element.start_pos_5 , s_stage_element.is_hero_pivot_5 );
		}
	}

	/// <summary>
	/// Pairs the position and monster infos by index into one template; the position array must
	/// have at least as many entries as the monster array, whose length sets the entry count.
	/// </summary>
	void addMonsterTemplate( 
		Scriptable_Spawn_Pos_Element s_spawn_pos_element , 
		Scriptable_Spawn_Monsters_Element s_spawn_monsters_element ,
		float start_pos ,
		bool is_hero_pivot ) {

		MonsterSpawnTemplate mt = new MonsterSpawnTemplate();

		mt.clear_condition = s_spawn_pos_element.clear_condition;

		for ( int i = 0 ; i < s_spawn_monsters_element._arr_infos.Length ; ++i ) {
			Scriptable_Spawn_Pos_Info s_spawn_pos_elem_info = s_spawn_pos_element._arr_infos[ i ];

			Scriptable_Spawn_Monster_Info s_spawn_monsters_elem_info = s_spawn_monsters_element._arr_infos[ i ];

			ObjectSpawnInfo info = new ObjectSpawnInfo();

			info.is_hero_pivot = is_hero_pivot;

			info.Is_Spawned = false;

			// start_pos and is_hero_pivot apply to every entry of this template.
			info.SetDataPos( s_spawn_pos_elem_info , start_pos );

			info.SetDataMonster( s_spawn_monsters_elem_info );

			mt._list_monster_spawn_info.Add( info );
		}
		
		_list_monster_template.Add( mt );
	}
}
