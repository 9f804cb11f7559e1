using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DevelopeCommon;
using net_common;
using UnityEngine;
using Xunit;

// The rules of the shared UI_Base helpers (delay queues, broadcaster, hierarchy finders) and of StructByte.
public class RuleTests
{
	static DelayFunCallScale NewScaleQueue()
	{
		EngineLoop.Reset();
		return new GameObject("delay").AddComponent<DelayFunCallScale>();
	}

	[Fact]
	public void ScaleQueueFiresInTimeOrderWithTheParamNotBefore()
	{
		var queue = NewScaleQueue();
		var fired = new List<string>();
		var param = new DelayParam();
		DelayParam got = null;
		queue.CallBack(0.3f, p => fired.Add("c"));
		queue.CallBack(0.1f, param, p => { fired.Add("a"); got = p; });
		queue.CallBack(0.2f, p => fired.Add("b1"));
		queue.CallBack(p => fired.Add("b2"), 0.2f);

		EngineLoop.RunFrames(2);	// 0.067 s
		Assert.Empty(fired);
		EngineLoop.RunFrames(2);	// 0.133 s
		Assert.Equal(new[] { "a" }, fired);
		Assert.Same(param, got);
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal(new[] { "a", "b1", "b2", "c" }, fired);
		Time.timeScale = 1f;
	}

	[Fact]
	public void ScaleQueueDropsCancelledAndClearedCallbacks()
	{
		var queue = NewScaleQueue();
		var fired = new List<string>();
		Action<DelayParam> gone = p => fired.Add("gone");
		Action<DelayParam> kept = p => fired.Add("kept");
		queue.CallBack(0.1f, gone);
		queue.CallBack(0.2f, gone);
		queue.CallBack(0.1f, kept);
		queue.Cancel(gone);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(new[] { "kept" }, fired);

		queue.CallBack(0.1f, kept);
		queue.ClearAll();
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(new[] { "kept" }, fired);
		Time.timeScale = 1f;
	}

	[Fact]
	public void ScaleQueuePausesWhileTimeScaleIsZero()
	{
		var queue = NewScaleQueue();
		int calls = 0;
		queue.CallBack(0.1f, p => calls++);
		Time.timeScale = 0f;
		EngineLoop.RunSeconds(1f);
		Assert.Equal(0, calls);

		Time.timeScale = 1f;
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void TimeChangeNodeFiresOnceAfterTheDelayItsOwnerProcesses()
	{
		EngineLoop.Reset();
		var pool = new GameObject("delay").AddComponent<DelayFunCallTimeChange>();
		int first = 0, second = 0;
		var param = new DelayParam();
		DelayParam got = null;
		DelayFunCallTimeChangeNode node = pool.CallBack(0.5f, param, p => { first++; got = p; });
		DelayFunCallTimeChangeNode other = pool.CallBack(0.5f, null, p => second++);
		Assert.NotSame(node, other);

		node.Process(0.3f);
		Assert.Equal(0, first);
		node.Process(0.3f);
		Assert.Equal(1, first);
		Assert.Same(param, got);
		node.Process(1f);
		Assert.Equal(1, first);
		Assert.Equal(0, second);	// the other node runs only on its own owner's time
		Time.timeScale = 1f;
	}

	[Fact]
	public void BroadcasterCallsOnlyEnabledListeners()
	{
		var hits = new List<string>();
		Call late = () => hits.Add("late");
		Call a = () => { hits.Add("a"); Broadcaster.DisableListener("rule_ev", late); };
		Call off = () => hits.Add("off");
		Broadcaster.EnableListener("rule_ev", a);
		Broadcaster.EnableListener("rule_ev", a);
		Broadcaster.EnableListener<GAME_EVENT>("rule_ev", off);
		Broadcaster.EnableListener("rule_ev", late);
		Broadcaster.DisableListener("rule_ev", off);
		Broadcaster.SendEvent("rule_ev");
		Broadcaster.SendEvent("rule_nobody");
		Assert.Equal(new[] { "a" }, hits);	// once, and "late" was disabled during the send

		var args = new List<string>();
		Action<string> on = s => args.Add(s);
		Action<string> gone = s => args.Add("gone:" + s);
		Broadcaster<string>.EnableListener("rule_ev_arg", on);
		Broadcaster<string>.EnableListener("rule_ev_arg", gone);
		Broadcaster<string>.DisableListener("rule_ev_arg", gone);
		Broadcaster<string>.SendEvent("rule_ev_arg", "crown");
		Assert.Equal(new[] { "crown" }, args);
	}

	[Fact]
	public void HierarchyFindersReachNestedInactiveChildrenOrReturnNull()
	{
		EngineLoop.Reset();
		var root = new GameObject("Root").transform;
		var mid = new GameObject("Mid").transform;
		var bone = new GameObject("Bip01 Head").transform;
		mid.SetParent(root);
		bone.SetParent(mid);
		new GameObject("Other").transform.SetParent(root);
		mid.gameObject.SetActive(false);

		Assert.Same(bone, root.FindHierachyTmByNameEquals("Bip01 Head"));
		Assert.Same(bone, root.FindHierachyTmByNameContains("Head"));
		Assert.Null(root.FindHierachyTmByNameEquals("Head"));
		Assert.Null(root.FindHierachyTmByNameContains("Tail"));
		Time.timeScale = 1f;
	}

	[Fact]
	public void StructByteRoundTripsNetStructs()
	{
		var hero = new ST_Hero_Info { user_index = 7, hero_type = 2, exp = 1234, raid_6_clear = 9 };
		byte[] bytes = hero.StructToByte();
		Assert.Equal(Marshal.SizeOf(typeof(ST_Hero_Info)), bytes.Length);
		Assert.Equal(hero, bytes.ByteToStruct<ST_Hero_Info>());

		var pvp = new ST_PvP_Info { win = 3, lose = 1, pvp_point = 40 };
		pvp.week_my_rank.ranking = 5;
		pvp.week_my_rank.user_id = "hero_01";
		pvp.week_my_rank.pvp_point = 40;
		ST_PvP_Info back = pvp.StructToByte().ByteToStruct<ST_PvP_Info>();
		Assert.Equal(3, back.win);
		Assert.Equal(5, back.week_my_rank.ranking);
		Assert.Equal("hero_01", back.week_my_rank.user_id);
		Assert.Equal(40, back.week_my_rank.pvp_point);
	}
}
