using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The lobby jobs (jobs.md B1-B17, G4), driven as the start program drives them (GameTests.Play), then the rules
// they rest on: costs and refusals, daily limits, once-only rewards, timers.
public class LobbyTests : IDisposable
{
	readonly string _save = Path.Combine(Path.GetTempPath(), "lobby_tests_" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		EngineLoop.Reset();
		if (Directory.Exists(_save)) Directory.Delete(_save, true);
	}

	static UserStat User => SavedData.Inst._user_stat;
	static GameStat Game => SavedData.Inst._game_stat;

	// A first run of a new player to the lobby (the day's check shown, then closed), then the player's commands.
	string Lobby(params string[] commands) =>
		GameTests.Play(_save, GameTests.GuestLogin.Concat(new[] { "key Escape", "wait 1" }).Concat(commands).ToArray());

	// A first run to the lobby (unless there was one), the save then changed as earlier play would have left it, and
	// a run of the returning player, the same day.
	string Again(Action seed, params string[] commands)
	{
		if (!Directory.Exists(_save)) Lobby();
		seed();
		SavedData.Inst.SaveAll();
		PlayerPrefs.Save();
		return GameTests.Play(_save, new[] { "wait 5", "click btn_start_guest_center", "wait 2" }.Concat(commands).ToArray());
	}

	[Fact]
	public void LobbyShowsTheSavedCurrenciesAndSwitchesHeroes()
	{
		string run = Lobby("look", "click btn_right", "wait 1", "look", "click btn_left", "wait 1");
		Assert.Contains("panel_spirit/label \"100\"", run);
		Assert.Contains("panel_crown/label \"5\"", run);
		Assert.Contains("panel_heart/label \"20\"", run);
		Assert.Contains("panel_banner/sp_banner [button]", run);
		Assert.Contains("Panel_Info/Job \"Top lobby assassin\"", run);
		Assert.Contains("Panel_Info/Sprite/Sprite [assassin_icon]", run);
		Assert.Contains("panel_hero/btn_left [button]", run);
		Assert.Equal(HERO_TYPE.FIGHTER, User.selected_hero_type);
	}

	[Fact]
	public void StatPointsAndSpiritBuyHeroGrowthUntilTheyRunOut()
	{
		string run = Again(() => { User.spirit_count = 600; SavedData.Inst._hero_stat_1.stat_enchant_count = 1; },
			"click btn_hero", "wait 1", "look", "click btn_attack", "wait 1", "look", "click btn_weapon_upgrade", "wait 1",
			"click btn_weapon_upgrade", "click skill_2", "look");
		HeroStat hero = SavedData.Inst._hero_stat_1;
		Assert.Equal(new[] { 1, 0, 1 }, new[] { hero.attack_stat_point, hero.stat_enchant_count, hero.weapon_stat_point });
		Assert.Equal(0, User.spirit_count);
		Assert.Contains("ui_hero_ab/btn_attack [button]", run);
		Assert.Contains("lb_stat_enchant_count \"Stat points 0\"", run);
		Assert.Contains("ui_hero_ab/btn_attack [button, disabled]", run);
		Assert.Contains("ui_hero_ab/btn_weapon_upgrade [button, disabled]", run);
		Assert.Contains("lb_skill_title \"Skill fighter name 02\"", run);
	}

	[Fact]
	public void PetsUpgradeForSpiritAndAreBoughtWithTheirCurrency()
	{
		string run = Again(() => User.spirit_count = 3100, "click btn_pet", "wait 1", "click btn_pet_upgrade", "wait 1",
			"click btn_item_btn_2", "click btn_pet_buy", "wait 1", "click btn_yes", "wait 1", "look",
			"click btn_item_btn_1", "click btn_pet_buy", "wait 1", "click btn_yes", "wait 1", "click btn_item_btn_1", "wait 1", "look");
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), run);
		Assert.Contains("item_2/label_1 \"Pet name 2, lv1\"", run);
		Assert.Equal(new[] { 2, 1, 0 }, new[] { User.pet_1_level, User.pet_2_level, User.pet_3_level });
		Assert.Equal(3100 - 70 - 3000, User.spirit_count);
		Assert.Equal(ITEM_TYPE.PET_2, User.cur_equipped_pet);
	}

	[Fact]
	public void BagShowsTheItemAndAbandonRemovesIt()
	{
		string run = Lobby("click btn_bag", "wait 1", "click item_slot_0", "look", "click btn_delete", "wait 1", "look",
			"click btn_abandon_confirm", "wait 1", "click btn_bag", "wait 1", "look");
		Assert.Contains("ui_main_menu_bag/lb_name \"1 fire element\"", run);
		Assert.Contains("ui_main_menu_abandon/back/label_item \"1 fire element\"", run);
		Assert.Contains("item_slot_0/icon [icon_elemental_wind]", run);
		Assert.Equal(0, SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_FIRE));
	}

	[Fact]
	public void ShopSellsForCrownsAndRefusesWhenTooFew()
	{
		string run = Again(() => User.crown = 25, "click btn_shop", "wait 1", "click btn_item", "wait 1",
			"click btn_purchase_item_0", "wait 1", "click Right", "click Right", "look", "click btn_purchase_confirm", "wait 1",
			"click btn_heart", "click btn_purchase_heart_0", "wait 1", "click btn_purchase_confirm", "wait 1", "look");
		Assert.Contains("inapp_item/count \"2\"", run);
		Assert.Contains("inapp_item/lb_price_crown \"20\"", run);
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_shop_not_enough_crwon), run);
		Assert.Contains("panel_crown/label \"5\"", run);
		Assert.Equal(5, User.crown);
		Assert.Equal(22, SavedData.Inst.GetInvenItemCount(ITEM_TYPE.CONSUME_EXP));
		Assert.Equal(20, User.heart);
	}

	[Fact]
	public void InAppPurchaseTheStoreDoesNotPayGrantsNothing()
	{
		string run = Lobby("click btn_shop", "wait 1", "click btn_purchase_crown_0", "click btn_purchase_crown_3", "wait 1");
		Assert.Contains("UnityIAP purchase failed (not paid) : 10002", run);
		Assert.Contains("UnityIAP purchase failed (not paid) : 20001", run);
		Assert.Equal(5, User.crown);
	}

	[Fact]
	public void MailListsWhatTheSaveHolds()
	{
		string run = Again(() => User.mail = "id_post_gift,CROWN,10,HEART,5/id_post_purchase,SPIRIT,100/", "click btn_mail", "wait 1", "look");
		Assert.Contains("scroll_item0/lb_mail_title \"Post title gift\"", run);
		Assert.Contains("scroll_item0/Item2/Sprite/Label \"5\"", run);
		Assert.Contains("scroll_item1/cash_mail [mail_cash]", run);
		Assert.Contains("scroll_item1/Item1/Sprite [btn_soul]", run);
	}

	[Fact]
	public void EventDayButtonsShowTheirText()
	{
		string run = Lobby("click btn_event", "wait 1", "click btn_3_day", "look", "click btn_7_day", "look");
		Assert.Contains("tab_day_event/event_desc \"Daily03 desc\"", run);
		Assert.Contains("tab_day_event/event_desc \"Daily07 desc\"", run);
	}

	[Fact]
	public void OptionsMuteTheSoundSwitchTheLanguageAndPlayTheSynopsis()
	{
		string run = Lobby("click btn_option", "wait 1", "click Sound_Checkbox", "click btn_korean", "wait 1", "look",
			"click synobsys", "wait 1", "look");
		Assert.Contains("[audio] stop all", run);
		Assert.False(MainGame.Inst.Is_Volume);
		Assert.Contains("Panel_Info/Job \"파이터\"", run);
		Assert.Equal(TEXT_NATION.KOREA, User.language);
		Assert.Contains("[audio] music bm_synobsys", run);
		Assert.Contains("ui_main_menu_synopsys/btn_close [button]", run);
	}

	// The opponent's hand turns every few frames while a round is on; the log says which it showed.
	[Fact]
	public void RockPaperScissorsWinDoublesTheBetAndExitCashesIt()
	{
		string run = Lobby("click btn_gawi_bawi_bo", "wait 1", "click btn_start", "wait 1", "click bawi_btn", "wait 1", "look", "click btn_exit", "wait 1");
		string npc = Regex.Match(run, @"npc select : (\w+)").Groups[1].Value;
		string result = npc == "GAWI" ? "WIN!" : npc == "BAWI" ? "DRAW!" : "LOSE!";
		Assert.Contains("result_back/result_text \"" + result + "\"", run);
		Assert.Contains("play_count/Label \"Tries left 2\"", run);
		Assert.Equal(result == "WIN!" ? 100 - 100 + 200 : 0, User.spirit_count);
	}

	[Fact]
	public void RockPaperScissorsNeedsATryAndTheBet()
	{
		string run = Again(() => User.ABC_count = 0, "click btn_gawi_bawi_bo", "wait 1", "click btn_start", "look");
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_rsp_warning_into), run);
		Assert.Equal(100, User.spirit_count);
		run = Again(() => { User.spirit_count = 99; User.ABC_count = 3; }, "click btn_gawi_bawi_bo", "wait 1", "click btn_start", "look");
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_not_enough_spirit), run);
		Assert.Equal(new[] { 99, 3 }, new[] { User.spirit_count, User.ABC_count });
		// a streak left saved by an earlier popup gives no free round
		Again(() => { User.spirit_count = 100; User.ABC_win = 2; }, "click btn_gawi_bawi_bo", "wait 1", "click btn_start", "wait 1");
		Assert.Equal(new[] { 0, 2 }, new[] { User.spirit_count, User.ABC_count });
	}

	[Fact]
	public void DailyCheckPaysOnceADay()
	{
		string first = GameTests.Play(_save, GameTests.GuestLogin.Concat(new[] { "look" }).ToArray());
		Assert.Contains("ui_main_menu_daily_check/item_00/lb_day \"Day 1\"", first);
		Assert.Equal(new[] { 5, 1, 3 }, new[] { User.crown, Game.daily_reward_count, User.ABC_count });
		string same_day = Again(() => { }, "look", "click btn_dayily_check", "wait 1", "look");
		Assert.DoesNotContain("ui_main_menu_daily_check", same_day.Substring(0, same_day.IndexOf("click btn_dayily_check")));
		Assert.Contains("ui_main_menu_daily_check/item_00/sp_check []", same_day);
		Assert.Equal(new[] { 5, 1 }, new[] { User.crown, Game.daily_reward_count });
		DateTime yesterday = DateTime.Now.AddDays(-1);
		Again(() => SavedData.Inst.SaveDayOfWeek(yesterday.Day, HelperClass.GetWeekNumberOfMonth(DateTime.Now), yesterday.DayOfWeek), "wait 1");
		Assert.Equal(new[] { 5, 2, 100 + 100 }, new[] { User.crown, Game.daily_reward_count, User.spirit_count });
	}

	[Fact]
	public void MissionCountsRiseFromPlay()
	{
		Lobby("click Center_btn", "wait 1", "click btn_normal_stage_1", "wait 1", "click btn_use_0", "click btn_normal_stage_start", "wait 0.5");
		int[] heart_use = { Game.mission_1_type == MISSION_TYPE.HEART_USE ? Game.mission_1_cur_count : 0, Game.mission_2_type == MISSION_TYPE.HEART_USE ? Game.mission_2_cur_count : 0,
			Game.mission_3_type == MISSION_TYPE.HEART_USE ? Game.mission_3_cur_count : 0, Game.mission_4_type == MISSION_TYPE.HEART_USE ? Game.mission_4_cur_count : 0 };
		Assert.Equal(1, heart_use.Sum());
		Assert.Equal(1, Game.achievement_2_cur_count);
		Assert.Equal(19, User.heart);
	}

	[Fact]
	public void CompletedMissionAndAchievementPayOnce()
	{
		string run = Again(() => { Game.mission_1_cur_count = Game.mission_1_total_count; Game.achievement_1_numeric_count = Game.achievement_1_total_count; },
			"click btn_mission", "wait 1", "click item1", "click item1", "wait 1", "look",
			"click btn_achievements", "wait 1", "click all_get", "wait 1", "look", "click all_get", "wait 1");
		Assert.True(Game.is_mission_1_completed);
		Assert.Equal(2, Game.achievement_1_index);
		Assert.Equal(5 + 5 + 5, User.crown);
		Assert.Contains("scroll_all_item1/lb_gauge \"10 / 30\"", run);
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_achievment_complete), run);
	}

	[Fact]
	public void RandomBoxOpensForCrownsOrWhenItsTimerRunsOut()
	{
		string run = Again(() => { User.crown = 30; RandomBoxSlotManager.Inst.InsertSlotInfo(SlotBoxKind.bronze_box); RandomBoxSlotManager.Inst.InsertSlotInfo(SlotBoxKind.bronze_box); },
			"click btn_randombox", "wait 1", "look", "click slot1_box", "wait 1", "click btn_crown", "wait 1", "look", "click btn_ok", "wait 1");
		var crowns = (MainGame.Inst.GetScriptableObject("key_bronze_box") as Scriptable_Key_bronze_box).GetElement("0");
		Assert.Contains("slot1_box/Open/lb_name \"00:10:00\"", run);
		Assert.Contains("ui_dialogue_randombox_reward/item_back/item_1/Label", run);
		Assert.InRange(User.crown - (30 - 10), int.Parse(crowns.min), int.Parse(crowns.max));
		Assert.True(RandomBoxSlotManager.Inst.GetSlot(0).IsEmpty);
		int before = User.crown;
		run = GameTests.Play(_save, "wait 5", "click btn_start_guest_center", "wait 2", "click btn_randombox", "wait 1", "click slot2_box", "wait 1",
			"click btn_time", "wait 1", "look", "wait 620", "look", "click slot2_box", "wait 1");
		Assert.Contains("slot2_box/Open/lb_name \"00:09:59\"", run);
		Assert.Contains("slot2_box/Open/lb_name \"Open\"", run);
		Assert.True(RandomBoxSlotManager.Inst.GetSlot(1).IsEmpty);
		Assert.InRange(User.crown - before, int.Parse(crowns.min), int.Parse(crowns.max));
	}

	// the free open's ad: when it ends the box opens without crowns, the dialogue closes and its rewards are in the bag
	[Fact]
	public void RandomBoxOpensFreeAfterItsAd()
	{
		string run = Again(() => RandomBoxSlotManager.Inst.InsertSlotInfo(SlotBoxKind.silver_box),
			"click btn_randombox", "wait 1", "click slot1_box", "wait 1", "click btn_open_free", "wait 2", "look");
		var shown = Enumerable.Range(3, 8).Select(i => int.Parse(Regex.Match(run, "item_back/item_" + i + "/Label \"x(\\d+)\"").Groups[1].Value));
		var bag = new[] { ITEM_TYPE.ELEMENTAL_FIRE, ITEM_TYPE.ELEMENTAL_WIND, ITEM_TYPE.ELEMENTAL_EARTH, ITEM_TYPE.ELEMENTAL_WATER,
			ITEM_TYPE.CONSUME_SPIRIT, ITEM_TYPE.CONSUME_EXP, ITEM_TYPE.CONSUME_GRINDER, ITEM_TYPE.CONSUME_REFINE_KIT }.Select(SavedData.Inst.GetInvenItemCount);
		Assert.Equal(shown.Select((n, i) => n + (i < 4 ? 50 : 20)), bag);
		Assert.InRange(User.crown - 5, 2, 6);	// the box's crowns, none spent
		Assert.True(RandomBoxSlotManager.Inst.GetSlot(0).IsEmpty);
		Assert.DoesNotContain("ui_dialogue_randombox/", run.Substring(run.LastIndexOf("> look")));
	}

	[Fact]
	public void EnoughExpLevelsTheHeroUpAndGrantsStatPoints()
	{
		string run = Again(() => SavedData.Inst._hero_stat_1.exp = 100, "look", "click btn_hero", "wait 1", "look");
		HeroStat hero = SavedData.Inst._hero_stat_1;
		Assert.Contains("Panel_Info/Lv \"Lv.2\"", run);
		Assert.Contains("lb_contents \"You reached level 2\"", run);
		Assert.Equal(new[] { 1, 0 }, new[] { hero.level_index, hero.exp });
		Assert.True(hero.stat_enchant_count > 0);
		Assert.Contains("lb_stat_enchant_count \"Stat points " + hero.stat_enchant_count + "\"", run);
	}

	[Fact]
	public void RankShowsTheScoresTheGameServicesHold()
	{
		// signed in from the options, an infinite run submits its score, and the rank button shows it
		string run = Lobby("click btn_option", "wait 1", "click google", "wait 4", "key Escape", "wait 1", "click Left_btn", "wait 1",
			"click Left_btn", "wait 1", "click Center_btn", "wait 2", "click btn_short_cut_1", "wait 2", "click btn_normal_stage_start",
			"wait 60", "click btn_to_lobby", "wait 6", "click btn_rank");
		Assert.Contains("[leaderboard] 1 score(s)", run);
		Assert.Contains("[leaderboard] best_stage_fever1 Player ", run);
	}

	[Fact]
	public void RewardedAdGrantsThroughTheRewardQueue()
	{
		string run = Again(() => User.ABC_count = 0, "click btn_gawi_bawi_bo", "wait 1", "click btn_free", "wait 2", "look");
		Assert.Contains("lb_contents \"1 more challenge\"", run);
		Assert.Contains("play_count/Label \"Tries left 1\"", run);
		Assert.Equal(1, User.ABC_count);
	}

	[Fact]
	public void DungeonCarouselPicksTheMode()
	{
		Menu_MainMenu_Dungeon.start_idx = 0;
		string run = Lobby("click Left_btn", "click Center_btn", "wait 1", "look", "click btn_close_normal_stage", "click Right_btn", "click Right_btn", "click Center_btn", "wait 1", "look");
		Assert.Contains("ui_select_boss_stage/btn_boss_1/name \"Raid boss1\"", run);
		Assert.Contains("panel_dungeon/Center_btn/Label \"" + HelperClass.GetText("id_text_main_raid") + "\"", run);	// the labels follow the pick
		Assert.Contains("ui_main_menu_pvp", run);
		Assert.Equal(3, Menu_MainMenu_Dungeon.start_idx);
		Menu_MainMenu_Dungeon.start_idx = 0;
	}

	// The network goes down while the lobby shows: the player can't type that, so the commands' reader does it.
	[Fact]
	public void NetworkIconFollowsReachability()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = _save;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;	// up, whatever the machine's state
		var screen = new StringWriter();
		Scene.Build();
		Player.Run(new NetworkDrops(GameTests.GuestLogin.Concat(new[] { "look", "drop", "wait 2", "look" })), screen);
		string run = screen.ToString();
		Assert.Contains("network_check/Sprite [wifi_on]", run.Substring(0, run.IndexOf("> wait 2")));
		Assert.Contains("network_check/Sprite [wifi_off]", run.Substring(run.IndexOf("> wait 2")));
	}

	class NetworkDrops : TextReader
	{
		readonly Queue<string> _lines;
		public NetworkDrops(IEnumerable<string> lines) { _lines = new Queue<string>(lines); }
		public override string ReadLine()
		{
			if (_lines.Count > 0 && _lines.Peek() == "drop") { _lines.Dequeue(); Application.internetReachability = NetworkReachability.NotReachable; }
			return _lines.Count > 0 ? _lines.Dequeue() : null;
		}
	}
}
