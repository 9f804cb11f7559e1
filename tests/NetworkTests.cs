using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The network jobs: Google sign-in through the stand-in auth and game servers (stubs/GameServer, started here) to the
// lobby with the server's mail, mail accept, the PvP rewards, and the failure path with no server.
public class NetworkTests : IDisposable
{
	const string MAIL = "id_post_gift,HEART,5/id_post_gift,ELEMENTAL_WATER,7/";
	static readonly string[] GoogleLogin = { "wait 5", "click btn_start_google", "click btn_yes" };

	readonly string _save = Path.Combine(Path.GetTempPath(), "network_tests_" + Guid.NewGuid().ToString("N"));
	Process _server;

	public void Dispose()
	{
		if (_server != null)
		{
			_server.Kill();
			_server.WaitForExit();
			_server.Dispose();
		}
		EngineLoop.Reset();
		if (Directory.Exists(_save)) Directory.Delete(_save, true);
	}

	// The server built beside these tests (same configuration), giving every new account MAIL.
	void StartServer()
	{
		var root = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(root.FullName, "Program.slnx"))) root = root.Parent;
		string build = Path.GetRelativePath(Path.Combine(root.FullName, "tests"), AppContext.BaseDirectory);
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(root.FullName, "stubs", "GameServer", build, "GameServer.dll"));
		info.ArgumentList.Add(MAIL);
		var ready = new ManualResetEventSlim();
		_server = new Process { StartInfo = info };
		_server.OutputDataReceived += (sender, e) => { if (e.Data == "ready") ready.Set(); };
		_server.Start();
		_server.BeginOutputReadLine();
		Assert.True(ready.Wait(10000), "the stand-in server did not start (ports 14000-14003 in use?)");
	}

	string Play(params string[] commands)
	{
		return Play(null, commands);
	}

	string Play(Action first, params string[] commands)
	{
		return GameTests.Play(_save, new FirstReader(string.Join("\n", commands), first));
	}

	// `first` runs before the first command, once the run's fresh statics are set
	class FirstReader : StringReader
	{
		Action _first;
		public FirstReader(string s, Action first) : base(s) { _first = first; }
		public override string ReadLine() { _first?.Invoke(); _first = null; return base.ReadLine(); }
	}

	static string[] GoogleLoginThenWait(params string[] last)
	{
		return GoogleLogin.Concat(new[] { "wait 10" }).Concat(last).ToArray();
	}

	// typed plainly: the answers come within the game time the client waits, and the lobby is entered once
	[Fact]
	public void GoogleLoginReachesTheLobbyWithTheServersAccountAndMail()
	{
		StartServer();
		string run = Play(GoogleLoginThenWait("look"));
		Assert.Single(Regex.Matches(run, "ui_main_menu_ab/Panel_Btn/btn_mail \\[button\\]"));
		Assert.Single(Regex.Matches(run, "ui_main_menu_daily_check/item_00/lb_day"));
		Assert.Contains("first guest id setting", run);
		Assert.Equal(1, SavedData.Inst._user_stat.user_index);
		Assert.Equal("guest_1", SavedData.Inst._user_stat.guest_id);
		Assert.Equal(MAIL, SavedData.Inst._user_stat.mail);
		Assert.True(SavedData.Inst._user_stat.is_google_login);
	}

	[Fact]
	public void AcceptingAMailGrantsItsItemsAndRemovesItOnTheServer()
	{
		StartServer();
		Play(GoogleLoginThenWait("click btn_mail", "wait 2", "click btn_accept", "wait 1"));	// the last row
		Assert.Equal(50 + 7, SavedData.Inst._user_stat.water_elemental);	// btn_start_google's starter items and the mail
		Assert.Equal("id_post_gift,HEART,5/", SavedData.Inst._user_stat.mail);	// what the server kept, in its reply
	}

	[Fact]
	public void APaidCrownPackPassesTheServersReceiptCheckAndIsGrantedOnce()
	{
		StartServer();
		string run;
		try { run = Play(() => UnityEngine.Purchasing.Store.TestStoreAnswersPaid = true, GoogleLoginThenWait("look", "click btn_shop", "wait 1", "click btn_crown", "click btn_purchase_crown_0", "wait 1")); }
		finally { UnityEngine.Purchasing.Store.TestStoreAnswersPaid = false; }
		int before = int.Parse(Regex.Match(run, "panel_crown/label \"(\\d+)\"").Groups[1].Value);
		var pack = (MainGame.Inst.GetScriptableObject("shop_tab_crwon_package") as Scriptable_Shop_Tab_Crwon_Package).GetArray()[0];
		var item = (MainGame.Inst.GetScriptableObject("item") as Scriptable_Item).GetElement(pack.item_id);
		Assert.Equal(ITEM_TYPE.CROWN, item.item_type);
		Assert.Equal(before + item.product_count, SavedData.Inst._user_stat.crown);
	}

	[Fact]
	public void PvpRewardListShowsWhatTheServerSent()
	{
		StartServer();
		string run = Play(GoogleLoginThenWait("click Right_btn", "wait 1", "click Center_btn", "wait 1", "click btn_reward", "wait 1", "look"));
		Assert.Contains("scroll_item0/lb_count \"500\"", run);
		Assert.Contains("scroll_item7/lb_count \"20\"", run);
	}

	[Fact]
	public void GoogleLoginWithNoServerToastsAndStillReachesTheLobby()
	{
		string run = Play(GoogleLogin.Concat(new[] { "wait 2.5", "look", "wait 4", "look" }).ToArray());
		Assert.Contains("인증 서버와 연결 되지 않았습니다.", run);
		Assert.Contains("ui_main_menu_ab/Panel_Btn/btn_mail [button]", run);
		Assert.False(SavedData.Inst._user_stat.is_google_login);
		Assert.Equal(-1, SavedData.Inst._user_stat.user_index);
	}
}
