using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle modes, driven from the lobby as the start program drives them, then the rules the fights rest on.
public class BattleTests : IDisposable
{
	readonly string _save = Path.Combine(Path.GetTempPath(), "battle_tests_" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		EngineLoop.Reset();
		GameTests.FreshStatics();
		if (Directory.Exists(_save)) Directory.Delete(_save, true);
	}

	// The player's input, with checks between the commands: an Action runs when the program reads past it.
	class Script : TextReader
	{
		readonly Queue<object> _items;
		public Script(IEnumerable<object> items) { _items = new Queue<object>(items); }
		public override string ReadLine()
		{
			while (_items.Count > 0 && _items.Peek() is Action) ((Action)_items.Dequeue())();
			return _items.Count > 0 ? (string)_items.Dequeue() : null;
		}
	}

	// one run of the program on this test's save: what the player saw and what the game logged
	string Run(params object[] script)
	{
		return GameTests.Play(_save, new Script(script));
	}

	// guest login, the daily check closed, then the script
	string Play(params object[] script)
	{
		return Run(GameTests.GuestLogin.Concat(new object[] { "click btn_close", "wait 1" }).Concat(script).ToArray());
	}

	static readonly object[] StageOne = { "click Center_btn", "wait 2", "click btn_normal_stage_1", "wait 2", "click btn_normal_stage_start", "wait 8",
		"click character_back", "wait 1", "click villein_back" };

	// the first raid is open on Mondays, Thursdays and Sundays; on the other days the test opens its button as those days do
	static readonly Action FirstRaidOpen = () => GameObject.Find("UI Root_Layer2/ui_select_boss_stage/btn_boss_1").GetComponent<UIButton>().isEnabled = true;

	static object[] Then(object[] first, params object[] then) { return first.Concat(then).ToArray(); }

	// a first run leaves a level 99 fighter in the save; the second run logs in again and starts the first boss raid
	string PlayBossWithAStrongHero(params object[] script)
	{
		Play("quit");
		SavedData.Inst._hero_stat_1.level_index = 99;
		SavedData.Inst.SaveAll();
		return Run(Then(new object[] { "wait 5", "click btn_start_guest_center", "wait 6", "click Left_btn", "wait 1", "click Center_btn", "wait 2",
			FirstRaidOpen, "look", "click btn_boss_1", "wait 2", "click btn_normal_stage_start" }, script));
	}

	static void Clean(string run)
	{
		Assert.DoesNotContain("[error]", run);
		Assert.DoesNotContain("no active button", run);
	}

	[Fact]
	public void NormalStageOnAutoClearsBothWavesAndSavesTheSuccessResult()
	{
		string run = Play(Then(StageOne, "wait 40", "look"));
		Clean(run);
		Assert.Contains("ui_game_result_sucess/btn_to_next_stage [button]", run);
		Assert.Contains("ui_game_result_sucess/content/label_clear_time \"0 : ", run);	// the stage's minute, less what was left
		Assert.Contains("ui_game_ab/label_main \"" + HelperClass.GetText(ENUM_TEXT.id_text_game_win) + "\"", run);
		Assert.Equal(19, SavedData.Inst._user_stat.heart);
		Assert.Equal(1, SavedData.Inst._game_stat.current_stage_index_n);
		Assert.True(StageStarSaveManager.Inst.GetStagePlay(0, 1));
		Assert.True(SavedData.Inst._user_stat.spirit_count > 100);
		Assert.Equal(SlotBoxKind.gold_box, RandomBoxSlotManager.Inst.GetSlot(0).boxkind);
	}

	[Fact]
	public void ManualAttacksHitMonstersAndTheHerosDeathShowsTheFailResult()
	{
		var script = Then(StageOne, "click btn_lobby_auto", "wait 3").ToList();
		for (int i = 0; i < 6; i++) script.AddRange(new[] { "click btn_attack", "wait 0.5" });
		script.AddRange(new[] { "click btn_skill_01", "wait 1", "look", "wait 150", "look", "click btn_to_lobby", "wait 5" });
		string run = Play(script.ToArray());
		Clean(run);
		Assert.Contains("combo_back/combo_object_1/number \"1\"", run);
		Assert.Contains("btn_skill_01/label \"45\"", run);
		Assert.Contains("ui_game_result_fail/btn_to_replay [button]", run);
		Assert.Contains("ui_game_ab/label_main \"" + HelperClass.GetText(ENUM_TEXT.id_text_game_lose) + "\"", run);
		Assert.True(MainGame.Inst.IsSameState(MainGame.Inst._state_main_menu));
		Assert.Equal(0, SavedData.Inst._game_stat.current_stage_index_n);
	}

	// the start's click takes the end of a path among buttons of the same name; a command missing its word answers its usage
	[Fact]
	public void ClickByPathUsesTheFirstConsumableAndTheWaterSkillsItemPause()
	{
		Action noWater = () => { SavedData.Inst._user_stat.water_elemental = 0; SavedData.Inst._user_stat.crown = 20; };
		string run = Play(new object[] { noWater }.Concat(Then(StageOne, "click btn_lobby_auto", "wait 1", "click consume_item_0/icon", "wait 1", "look",
			"click btn_skill_01/back", "wait 1", "look", "click btn_buy_crown", "wait 1", "key", "wait x", "look")).ToArray());
		Clean(run);
		string[] screens = run.Split("> look");
		Assert.Contains("consume_icon_root/consume_item_0/glow", screens[1]);
		Assert.DoesNotContain("consume_item_3/glow", screens[1]);
		Assert.Contains("ui_game_pause/btn_buy_crown [button]", screens[2]);
		Assert.Contains("> key\nusage: key", screens[2]);
		Assert.Contains("> wait x\nusage: wait <seconds>", screens[2]);
		Assert.Contains("btn_skill_01/label \"100\"", screens[3]);
	}

	// the in-game menu is destroyed with the stage: its fail result does not come back over the lobby
	[Fact]
	public void TimedOutStageLeftForTheLobbyStaysLeft()
	{
		string run = Play(Then(StageOne, "click btn_lobby_auto", "wait 70", "click btn_to_lobby", "wait 8", "look"));
		Clean(run);
		string lobby = run.Split("> look")[1];
		Assert.Contains("ui_main_menu_ab/panel_dungeon/Center_btn [button]", lobby);
		Assert.DoesNotContain("ui_game_result_fail", lobby);
	}

	[Fact]
	public void PauseStopsTheClockContinueResumesAndLobbyGivesUp()
	{
		string run = Play(Then(StageOne, "wait 1", "click btn_lobby", "wait 1", "look", "wait 5", "look",
			"click btn_to_continue", "wait 2", "key Escape", "wait 1", "look", "click btn_to_lobby", "wait 5"));
		Clean(run);
		string[] screens = run.Split("> look");
		string Timer(string screen) => screen.Split('\n').First(l => l.StartsWith("UI Root_Layer1/ui_game_ab/label_timer "));
		Assert.Contains("ui_game_pause/btn_to_continue [button]", screens[1]);
		Assert.Equal(Timer(screens[1]), Timer(screens[2]));
		Assert.Contains("ui_game_pause/btn_to_lobby [button]", screens[3]);
		Assert.NotEqual(Timer(screens[2]), Timer(screens[3]));
		Assert.True(MainGame.Inst.IsSameState(MainGame.Inst._state_main_menu));
		Assert.Equal(1f, Time.timeScale);
	}

	// a fresh level 1 fighter on auto beats the first boss in about 80 s; with auto off and no input the boss wins
	[Fact]
	public void BossRaidOnAutoWithAFreshHeroEndsInTheBossResultAndSavesTheClear()
	{
		string run = Play("click Left_btn", "wait 1", "click Center_btn", "wait 2", FirstRaidOpen, "look", "click btn_boss_1", "wait 2", "click btn_normal_stage_start", "wait 100", "look");
		Clean(run);
		Assert.Contains("ui_select_boss_stage/btn_boss_1 [button]", run);
		Assert.Contains("ui_boss_result_sucess/content/sprite_reward_element1/icon [icon_elemental_fire]", run);
		Assert.Contains("ui_boss_result_sucess/content/label_nujeok_combo \"" + Menu_Game_NumericCombo.max_combo_count + "\"", run);
		Assert.Equal(1, SavedData.Inst._hero_stat_1.stage_boss_1_clear_count);
		Assert.Equal(1, SavedData.Inst._hero_stat_1.stage_boss_1_challenge_count);
		Assert.Equal(18, SavedData.Inst._user_stat.heart);
		Assert.True(SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_FIRE) > 50);
		Assert.Contains("ui_game_result_fail/btn_to_replay [button]", Run("wait 5", "click btn_start_guest_center", "wait 6", "click Left_btn", "wait 1", "click Center_btn",
			"wait 2", FirstRaidOpen, "click btn_boss_1", "wait 2", "click btn_normal_stage_start", "wait 3", "click btn_lobby_auto", "wait 150", "look"));
	}

	[Fact]
	public void InfiniteRoundsRunUntilTheHeroDiesAndTheBestRoundIsSaved()
	{
		string run = Play("click Left_btn", "wait 1", "click Left_btn", "wait 1", "click Center_btn", "wait 2", "click btn_short_cut_1", "wait 2",
			"click btn_normal_stage_start", "wait 60", "look");
		Clean(run);
		Assert.Contains("ui_infinity_result_fail/btn_to_resurrection [button]", run);
		Assert.Contains("[leaderboard] submit best_stage_fever1", run);
		Assert.Equal(15, SavedData.Inst._user_stat.heart);
		Assert.True(SavedData.Inst._game_stat.infinity_stage >= 1);
		Assert.Equal(SavedData.Inst._user_stat.infinite_index, SavedData.Inst._game_stat.infinity_stage);
	}

	// the resurrection ad at the infinite result: when it ends the hero stands again with full hp in the round it fell in
	[Fact]
	public void ResurrectionAdGoesOnFromTheSameRoundWithFullHp()
	{
		int round = -1;
		float hp = 0, full = -1;
		string run = Play("click Left_btn", "wait 1", "click Left_btn", "wait 1", "click Center_btn", "wait 2", "click btn_short_cut_1", "wait 2",
			"click btn_normal_stage_start", "wait 60", (Action)(() => round = SavedData.Inst._user_stat.infinite_index), "click btn_to_resurrection", "wait 1.2",
			(Action)(() => { hp = MainGame.Inst.HeroMain._cur_hp; full = MainGame.Inst.HeroMain._hp; }), "look");
		Clean(run);
		Assert.Equal(full, hp);
		Assert.NotEqual(HERO_STATE.DIE, MainGame.Inst.HeroMain.GetStateEnum());
		Assert.False(StaticClass_InGame.IS_GAME_OVER);
		Assert.Equal(round, SavedData.Inst._user_stat.infinite_index);
		Assert.DoesNotContain("ui_infinity_result_fail", run.Substring(run.LastIndexOf("> look")));
	}

	[Fact]
	public void PvpAgainstTheAiOpponentEndsInItsDialogueWithTheScoreSaved()
	{
		string run = Play("click Right_btn", "wait 1", "click Center_btn", "wait 2", "click btn_pvp_start", "wait 20", "click btn_pvp_tag",
			"wait 60", "look", "click btn_yes", "wait 5");
		Clean(run);
		Assert.Contains("ui_game_ab/PvP_Panel_Info/UserID", run);
		Assert.Contains("ui_dialogue/lb_title \"" + HelperClass.GetText(ENUM_TEXT.id_text_pvp_game_result) + "\"", run);
		Assert.Equal(1, SavedData.Inst._user_stat.pvp_win + SavedData.Inst._user_stat.pvp_lose);
		Assert.True(SavedData.Inst._user_stat.pvp_score > 0);
		Assert.Equal(9, PvPCountManager.Inst.GetCount());
		Assert.Equal(HERO_TYPE.ASSASSIN, SavedData.Inst._user_stat.selected_hero_type);	// the tag switched the fighter out
		Assert.True(MainGame.Inst.IsSameState(MainGame.Inst._state_main_menu));
	}

	[Fact]
	public void PvpAttacksThatMissDealNoDamage()
	{
		var hp = new List<float>();
		Action blind = () =>
		{
			foreach (var hero in new[] { MainGame.Inst.HeroMain, MainGame.Inst.HeroPVP })
			{
				hero.SetFloatStat(STAT_TYPE.ACCURACY, 0);
				hp.Add(hero._cur_hp);
			}
		};
		Play("click Right_btn", "wait 1", "click Center_btn", "wait 2", "click btn_pvp_start", "wait 3", blind, "wait 20", blind, "quit");
		Assert.Equal(hp.Take(2), hp.Skip(2));
	}

	[Fact]
	public void AutoButtonsHandTheHeroToAutoControllerAndBack()
	{
		var auto = new List<bool>();
		Action record = () => auto.Add(MainGame.Inst.HeroMain.IsAutoControl());
		string run = Play(Then(StageOne, "wait 2", record, "look", "click btn_lobby_auto", "wait 1", record, "look",
			"click btn_lobby_auto_skill", "wait 1", "look", "click btn_lobby_auto", "wait 1", record));
		Clean(run);
		string[] screens = run.Split("> look");
		Assert.Equal(new[] { true, false, true }, auto);
		Assert.Contains("btn_lobby_auto/auto_blink []", screens[1]);
		Assert.Contains("ui_game_ab/btn_attack [button, disabled]", screens[1]);
		Assert.DoesNotContain("auto_blink", screens[2]);
		Assert.Contains("ui_game_ab/btn_attack [button]", screens[2]);
		Assert.Contains("btn_lobby_auto_skill/auto_skill []", screens[3]);
		Assert.True(SavedData.Inst._user_stat.is_auto_control);
	}

	// debug keys, off mobile (MainGame._is_debug): Keypad1 attacks, Keypad6 casts skill 1, J/L step, Ctrl+Z makes the wave unkillable, the FPS label
	[Fact]
	public void DebugKeysAttackCastStepAndFillTheWavesHpWithTheFpsShown()
	{
		var seen = new List<string>();
		Action record = () => seen.Add(MainGame.Inst.HeroMain.GetStateEnum() + " " + MainGame.Inst.HeroMain.TransformRef.position.x.ToString("0.00")
			+ " " + MonsterSpawnManager.Inst.CurSpawnedList.Min(m => m.GetFloatStat(STAT_TYPE.HP)));
		string run = Play(Then(StageOne, "click btn_lobby_auto", "wait 3", "key Keypad1", record, "wait 1", "key Keypad6", record, "wait 2",
			"key J", "key J", record, "key L", record, "key LeftControl+Z", record, "look"));
		Clean(run);
		Assert.Equal(new[] { "ATTACK_1 0.00 100", "SKILL_1 0.00 58", "MOVE -0.67 58", "MOVE -0.33 58", "MOVE -0.33 " + float.MaxValue }, seen);
		Assert.Contains("btn_skill_01/label \"45\"", run);
		Assert.Contains("ui_game_ab/label_fps \"FPS : 30\"", run);
	}

	// hearts: a start spends one and stamps HeartInfo.dat; a later run adds one per 5 minutes since the stamp, the lobby's countdown one more, up to 20
	void StampHearts(int heart, DateTime at, int remain_minutes = 4)
	{
		SavedData.Inst._user_stat.heart = heart;
		SavedData.Inst.SaveAll();
		using (var w = new BinaryWriter(File.Create(Path.Combine(_save, "HeartInfo.dat"))))
			foreach (int v in new[] { at.Day, at.Hour, at.Minute, at.Second, remain_minutes, 30 }) w.Write(v);
	}

	[Fact]
	public void HeartsComeBackOnePerFiveMinutesAcrossRunsUpToTwenty()
	{
		Play(Then(StageOne, "quit"));
		Assert.Equal(19, SavedData.Inst._user_stat.heart);
		Assert.True(File.Exists(Path.Combine(_save, "HeartInfo.dat")));
		DateTime before = DateTime.Now.AddMinutes(-12);
		StampHearts(14, before);
		string later = Run("wait 5", "click btn_start_guest_center", "wait 6", "look", "wait 160", "look", "quit");
		Clean(later);
		string[] screens = later.Split("> look");
		Assert.Contains("panel_heart/label \"" + (before.Day == DateTime.Now.Day ? 16 : 20) + "\"", screens[1]);	// a new day fills them
		Assert.Contains("panel_heart/label \"" + (before.Day == DateTime.Now.Day ? 17 : 20) + "\"", screens[2]);
		DateTime past_countdown = DateTime.Now.AddMinutes(-8);	// more minutes gone than the countdown had left
		StampHearts(14, past_countdown, 1);
		string over = Run("wait 5", "click btn_start_guest_center", "wait 6", "look", "quit");
		bool same_day = past_countdown.Day == DateTime.Now.Day;
		Assert.Contains("panel_heart/label \"" + (same_day ? 16 : 20) + "\"", over);
		Assert.Contains("panel_heart/Time/Label \"" + (same_day ? "03:" : "--:--"), over);	// the next heart is 11.5 minutes after the stamp
		StampHearts(19, DateTime.Now.AddMinutes(-12));
		Run("wait 5", "click btn_start_guest_center", "wait 6", "quit");
		Assert.Equal(20, SavedData.Inst._user_stat.heart);
	}

	// ---- rules ----

	class Stats : IStatCommon
	{
		public readonly Dictionary<STAT_TYPE, float> Values = new Dictionary<STAT_TYPE, float>();
		public CREATURE_TYPE GetCreatureType() { return CREATURE_TYPE.MONSTER; }
		public OBJECT_TYPE GetObjectType() { return OBJECT_TYPE.MONSTER; }
		public string GetName() { return "stats"; }
		public float GetFloatStat(STAT_TYPE stat_type) { float v; return Values.TryGetValue(stat_type, out v) ? v : 0f; }
		public void SetFloatStat(STAT_TYPE stat_type, float val, bool is_first_set = false) { Values[stat_type] = val; }
		public void AddFloatStat(STAT_TYPE stat_type, float val) { Values[stat_type] = GetFloatStat(stat_type) + val; }
		public float GetAttackMultiplyRatio() { return 0f; }
		public bool SetDamage(float damage) { AddFloatStat(STAT_TYPE.HP, -damage); return true; }
	}

	static Stats NewStats(float attack, float defence, float accuracy, float avoid, float critical_probability, float critical_ratio)
	{
		var s = new Stats();
		s.Values[STAT_TYPE.HP] = 100;
		s.Values[STAT_TYPE.ATTACK] = attack;
		s.Values[STAT_TYPE.DEFENCE] = defence;
		s.Values[STAT_TYPE.ACCURACY] = accuracy;
		s.Values[STAT_TYPE.AVOID] = avoid;
		s.Values[STAT_TYPE.CRITICAL_PROBABILITY] = critical_probability;
		s.Values[STAT_TYPE.CRITICAL_RATIO] = critical_ratio;
		return s;
	}

	[Fact]
	public void CalcHitsWhenAccuracyBeatsAvoidAndCutsDamageByDefenceWithCriticalsAdded()
	{
		EngineLoop.Reset();
		new GameObject("stat").AddComponent<StatGraphData>();
		var sure = NewStats(100, 0, 200, 0, 0, 0);
		var dodger = NewStats(0, 0, 0, 60, 0, 0);
		var target = NewStats(0, 20, 0, 0, 0, 0);
		Assert.True(Enumerable.Range(0, 50).All(i => Calc.CheckAttackSuccess(sure, target)));
		Assert.True(Enumerable.Range(0, 50).All(i => Calc.CheckAttackSuccess(NewStats(100, 0, 50, 0, 0, 0), dodger) == false));
		int hits = Enumerable.Range(0, 1000).Count(i => Calc.CheckAttackSuccess(NewStats(100, 0, 90, 0, 0, 0), dodger));	// 90 - 60: 30%
		Assert.InRange(hits, 250, 350);

		bool critical;
		Assert.Equal(80f, Calc.AttackDamage(sure, target, out critical));	// 100 - 100 * 20%
		Assert.False(critical);
		var critical_hitter = NewStats(100, 0, 100, 0, 200, 50);
		Assert.Equal(130f, Calc.AttackDamage(critical_hitter, target, out critical));	// 100 + 50% - 20%
		Assert.True(critical);
		Assert.Equal(0f, Calc.AttackDamage(null, target, out critical));
	}

	class Receiver : MonoBehaviour, IStatusEffectReceiver
	{
		public readonly List<STATUS_EFFECT_PROPERTY> Exits = new List<STATUS_EFFECT_PROPERTY>();
		public bool ApplyStatusEffect(IStatusEffectSender s, STATUS_EFFECT_TRIGGER t, float d) { return true; }
		public Transform GetBoneTm(BONE_TYPE bone_type) { return transform; }
		public Transform GetTm() { return transform; }
		public void OnStatusEffectExit(STATUS_EFFECT_PROPERTY p) { Exits.Add(p); }
	}

	[Fact]
	public void StatusEffectsLastTheirTimeThenReportTheirExit()
	{
		EngineLoop.Reset();
		var receiver = new GameObject("receiver").AddComponent<Receiver>();
		var property = new Scriptable_StatusEffect_Property_Element { stun_time = 1f, poison_time = 3.5f, poison_damage = 0.5f, knock_back_time = 0.5f, knock_back_power = 4f };
		var stats = NewStats(0, 0, 0, 0, 0, 0);
		var stun = new StatusEffectStun();
		var poison = new StatusEffectPoison();
		var knockback = new StatusEffectKnockback();
		poison.SetGimmick();
		poison.SetAttackPower(10);
		receiver.transform.forward = Vector3.right;
		stun.Affect(receiver.transform, stats, receiver, property);
		poison.Affect(receiver.transform, stats, receiver, property);
		knockback.Affect(receiver.transform, stats, receiver, property);
		var effects = new StatusEffectBase[] { stun, poison, knockback };
		for (int frame = 0; frame < 150; frame++)
		{
			foreach (var effect in effects) if (effect.Is_Operation) effect.Process();
			EngineLoop.Tick();
		}
		Assert.Equal(new[] { STATUS_EFFECT_PROPERTY.KNOCK_BACK, STATUS_EFFECT_PROPERTY.STUN, STATUS_EFFECT_PROPERTY.POISON }, receiver.Exits);
		Assert.Equal(85f, stats.GetFloatStat(STAT_TYPE.HP));	// three ticks of 10 * 0.5
		Assert.InRange(receiver.transform.position.x, -2.2f, -1.9f);	// pushed back 4 units/s for 0.5 s
		Assert.True(effects.All(e => !e.Is_Operation));
	}

	// the goblin a gimmick box lets out: a stun stops it, then it runs on and idles as before
	[Fact]
	public void AStunnedGoblinStandsThenRunsOn()
	{
		MonsterBase goblin = null;
		var states = new List<string>();
		Action record = () => states.Add(goblin.GetCurState().GetType().Name);
		Action stun = () =>
		{
			goblin = MonsterManager.Inst.GetMonster(MONSTER_SCRIPT_TYPE.MONSTER_ETC, "mon_etc_1391");
			goblin.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
			goblin.SetPos(MainGame.Inst.HeroMain.TransformRef.position + Vector3.right * 5);
			var property = new Scriptable_StatusEffect_Property_Element { stun = STATUS_EFFECT_PROPERTY.STUN, stun_trigger = STATUS_EFFECT_TRIGGER.COLLIDER, stun_time = 1f };
			GimmickBase box = GimmickManager.Inst.GetGimmick("box", "gimmick_box");
			box.SetStatusEffectSenderProperty(property, OBJECT_TYPE.MONSTER);
			((IStatusEffectReceiver)goblin).ApplyStatusEffect(box, STATUS_EFFECT_TRIGGER.COLLIDER, 0f);
			record();
		};
		Clean(Play(Then(StageOne, "click btn_lobby_auto", "wait 1", stun, "wait 1.5", record, "wait 2.5", record)));
		Assert.Equal(new[] { "MonsterStateStun", "MonsterStateEscape", "MonsterStateIdle" }, states);
	}

	// a giant ball rolls over what isn't the hero and is spent on the hero
	[Fact]
	public void GiantBallPassesAMonsterAndIsSpentOnTheHero()
	{
		var states = new List<INSTANCE_STATUS>();
		Action roll = () =>
		{
			GimmickBase ball = GimmickManager.Inst.GetGimmick("giant_ball", "giant_ball_skull");
			ball.SetInstanceStaus(INSTANCE_STATUS.ACTIVE);
			ball.Scriptable_Gimmick_Element_Ref = ((Scriptable_Gimmick)MainGame.Inst.GetScriptableObject("gimmick")).GetElement("gm_giant_ball");
			ball.SetStatusEffectSenderProperty(((Scriptable_StatusEffect_Property)MainGame.Inst.GetScriptableObject("status_effect_property")).GetElement("se_knock_back"), OBJECT_TYPE.MONSTER);
			var trigger = ball.GameObjectRef.AddComponent<GimmickCollider>();
			trigger.OnTriggerEnter(MonsterSpawnManager.Inst.CurSpawnedList[0].GetComponent<Collider>());
			states.Add(ball.GetInstanceStatus());
			trigger.OnTriggerEnter(MainGame.Inst.HeroMain.GetComponent<Collider>());
			states.Add(ball.GetInstanceStatus());
		};
		Clean(Play(Then(StageOne, "click btn_lobby_auto", "wait 2.5", roll)));
		Assert.Equal(new[] { INSTANCE_STATUS.ACTIVE, INSTANCE_STATUS.INACTIVE }, states);
	}

	[Fact]
	public void SpawnWavesFollowTheStageRowsAndTheLastKillEndsTheStage()
	{
		bool ended = false;
		List<MonsterBase> spawned = null;
		var waves = new List<string>();
		Action kill_all = () =>
		{
			spawned = MonsterSpawnManager.Inst.CurSpawnedList;
			waves.Add(string.Join(" ", spawned.Select(m => m.name + (m.TransformRef.position.x > 0 ? "@right" : "@left"))));
			foreach (var m in spawned.ToArray()) m.AddFloatStat(STAT_TYPE.HP, -10000);
		};
		string run = Play(Then(StageOne, (Action)(() => DevelopeCommon.Broadcaster.EnableListener(GAME_EVENT.ALL_MONSTER_DEAD_GAMEOVER, () => ended = true)),
			"click btn_lobby_auto", "wait 2.5", kill_all, "wait 3", (Action)(() => Assert.False(ended)), kill_all, "wait 1"));
		Clean(run);
		Assert.Equal(new[] { "mon_mili_1000@right mon_mili_1000@right mon_mili_1000@left",	// sp_3 (6, 8, -7) x sm_melee_3
			"mon_mili_1000@right mon_range_1001@left mon_mili_1000@right mon_range_1001@left" }, waves);	// sp_4 (6, -6, 9, -9) x sm_mixed_4
		Assert.True(ended);
		Assert.Empty(spawned);
	}

	[Fact]
	public void ComboChainOpensWhenTheHeroLosesAQuarterAndTheRightKeysCutTheBoss()
	{
		float boss_hp = 0, boss_hp_after = 0;
		bool early = true, success = false, second = false;
		HERO_STATE hero_state = HERO_STATE.NONE;
		Func<float, bool> open_and_answer = hp_ratio =>
		{
			Hero hero = MainGame.Inst.HeroMain;
			hero._cur_hp = hero._hp * hp_ratio;
			EngineLoop.RunFrames(2);
			foreach (int i in new[] { 1, 2, 3 })
			{
				string key = GameObject.Find("UI Root_Layer1/ui_game_ab/panel_combo_chain/combo_panel/combo_0" + i + "/Label").GetComponent<UILabel>().text;
				ComboChainManager.Inst.SetComboKey((SKILL_BTN_TYPE)Enum.Parse(typeof(SKILL_BTN_TYPE), "SKILL_" + key));
			}
			return ComboChainManager.Inst.IsAllComboSuccess();
		};
		Action first = () =>
		{
			ComboChainManager.Inst.SetComboKey(SKILL_BTN_TYPE.SKILL_1);	// the chain is not open yet: ignored
			early = ComboChainManager.Inst.IsAllComboSuccess();
			boss_hp = MainGame.Inst.Boss_Monster_Ref.GetFloatStat(STAT_TYPE.HP);
			success = open_and_answer(0.7f);
		};
		string run = PlayBossWithAStrongHero("wait 3", "click btn_lobby_auto", "wait 0.5", first, "wait 0.6",
			(Action)(() => { boss_hp_after = MainGame.Inst.Boss_Monster_Ref.GetFloatStat(STAT_TYPE.HP); hero_state = MainGame.Inst.HeroMain.GetStateEnum(); }),
			"wait 0.6", (Action)(() => second = open_and_answer(0.45f)));	// after a success the next chain opens at half the hp
		Clean(run);
		Assert.False(early);
		Assert.True(success);
		Assert.True(second);
		Assert.True(boss_hp - boss_hp_after >= (int)(boss_hp * 0.05f));	// the chain's cut: 5% of the boss's hp
		Assert.Equal(HERO_STATE.COMBO_SUCCESS, hero_state);
	}
}
