using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The start and lobby jobs, driven as the start program drives them: the scene, frames, and the player's commands.
public class GameTests : IDisposable
{
	readonly string _save = Path.Combine(Path.GetTempPath(), "game_tests_" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		EngineLoop.Reset();
		if (Directory.Exists(_save)) Directory.Delete(_save, true);
	}

	// Each run is a new process: the game's statics (carousel index, in-game flags, counters, listeners) start at the
	// values they had before any test ran; the few collections among them start empty again.
	static readonly List<KeyValuePair<FieldInfo, object>> s_initial_statics = new List<KeyValuePair<FieldInfo, object>>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void TakeInitialStatics()
	{
		foreach (Type type in typeof(MainGame).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")))
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly) s_initial_statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
	}

	internal static void FreshStatics()
	{
		foreach (var pair in s_initial_statics)
		{
			object value = pair.Value;
			if (value != null && !(value is string) && !value.GetType().IsValueType) value = Activator.CreateInstance(value.GetType());
			pair.Key.SetValue(null, value);
		}
	}

	// One run of the program on this test's save: what the player saw and what the game logged.
	public static string Play(string save, params string[] commands)
	{
		return Play(save, new StringReader(string.Join("\n", commands)));
	}

	public static string Play(string save, TextReader input)
	{
		EngineLoop.Reset();
		FreshStatics();
		Application.persistentDataPath = save;
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Scene.Build();
			Player.Run(input, output);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static readonly string[] GuestLogin = { "wait 5", "click btn_start_guest", "wait 1", "click btn_yes", "wait 6" };

	[Fact]
	public void BootLoadsTheTablesAndShowsTheLoginScreen()
	{
		string run = Play(_save, "wait 5", "look");
		Assert.DoesNotContain("[error]", run);
		Assert.Contains("ui_login_menu_ab/btn_start_guest [button]", run);
		Assert.Contains("[audio] music bm_intro_01", run);
		Assert.NotNull(MainGame.Inst.GetScriptableObject("pvp_levelpoint"));
		Assert.NotEqual(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_game_over));
	}

	[Fact]
	public void GuestLoginReachesTheLobbyWithItsLabelsFromTheSave()
	{
		string run = Play(_save, GuestLogin[0], GuestLogin[1], GuestLogin[2], GuestLogin[3], GuestLogin[4], "look");
		Assert.DoesNotContain("[error]", run);
		Assert.Contains("ui_main_menu_ab", run);
		Assert.Contains("ui_exp", run);
		Assert.Contains("[audio] music bm_lobby_01", run);
		Assert.True(SavedData.Inst._user_stat.is_first_lobby);
		Assert.Equal(50, SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_FIRE));
	}

	[Fact]
	public void NicknameIsSavedOnYesAndTheUnchangedTextIsRefused()
	{
		string run = Play(_save, "wait 5", "click btn_confirm", "wait 1", "look", "type Input Hero1", "click btn_confirm", "wait 1", "click btn_yes", "wait 1");
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_invalid_input), run);
		Assert.Equal("Hero1", SavedData.Inst._user_stat.nick_name);
		Assert.True(File.Exists(Path.Combine(_save, "HeartInfo.dat")));
	}

	[Fact]
	public void LaterRunsStartWithWhatTheFirstSaved()
	{
		Play(_save, "wait 5", "type Input Hero2", "click btn_confirm", "wait 1", "click btn_yes", "wait 1",
			GuestLogin[1], GuestLogin[2], GuestLogin[3], GuestLogin[4], "quit");
		Play(_save, "wait 5", "click btn_start_guest_center", "wait 6", "quit");
		string third = Play(_save, "wait 5", "look");
		Assert.Equal("Hero2", SavedData.Inst._user_stat.nick_name);
		Assert.Equal(50, SavedData.Inst.GetInvenItemCount(ITEM_TYPE.ELEMENTAL_FIRE));
		Assert.Contains("btn_start_guest_center [button]", third);
		Assert.True(File.Exists(Path.Combine(_save, "PvPCount.dat")));
		string stored = PlayerPrefs.GetString(SavedData.Inst._user_stat.key);
		SavedData.Inst.SaveAll();
		Assert.NotEqual(stored, PlayerPrefs.GetString(SavedData.Inst._user_stat.key));	// the same save, written with a fresh IV
	}

	[Fact]
	public void BackKeyInTheLobbyClosesThePopupThenAsksToQuitAndYesQuits()
	{
		string run = Play(_save, GuestLogin[0], GuestLogin[1], GuestLogin[2], GuestLogin[3], GuestLogin[4], "key Escape", "wait 1", "key Escape", "wait 1", "look", "click btn_yes", "wait 1");
		Assert.Contains(HelperClass.GetText(ENUM_TEXT.id_text_game_over), run);
		Assert.True(EngineLoop.IsQuitRequested);
	}
}
