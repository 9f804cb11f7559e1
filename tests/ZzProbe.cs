using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzProbe
{
	readonly ITestOutputHelper _o; public ZzProbe(ITestOutputHelper o) { _o = o; }
	[Fact]
	public void Probe()
	{
		string save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zz_" + Guid.NewGuid().ToString("N"));
		var log = new List<string>();
		Action s = () => {
			var h = MainGame.Inst.HeroMain;
			var mons = MonsterSpawnManager.Inst.CurSpawnedList;
			log.Add($"f{Time.frameCount} x={h.TransformRef.position.x:0.00} st={h.GetStateEnum()} dir={h.Move_Dir} mons={(mons==null?"null":string.Join(",", mons.Select(m => m.GetFloatStat(STAT_TYPE.HP))))}");
		};
		var cmds = new List<object>(GameTests.GuestLogin) { "click btn_close", "wait 1", "click Center_btn", "wait 2", "click btn_normal_stage_1", "wait 2", "click btn_normal_stage_start", "wait 8",
			"click character_back", "wait 1", "click villein_back", "click btn_lobby_auto", "wait 3", s, "key Keypad1", s, "wait 1", s, "key Keypad6", s, "wait 2", s, "key J", s, "key J", s, "key L", s, "wait 1", s,
			"key LeftControl+Z", s, "key Z", s, "key Keypad5", s, "wait 2", s, "key Keypad2", s, "wait 2", s, "look" };
		var items = new Queue<object>(cmds);
		var reader = new R(items);
		EngineLoop.Reset(); GameTests.FreshStatics(); Application.persistentDataPath = save;
		var output = new System.IO.StringWriter(); var c = Console.Out; Console.SetOut(output);
		try { Scene.Build(); Player.Run(reader, output); } finally { Console.SetOut(c); }
		foreach (var l in log) _o.WriteLine(l);
		_o.WriteLine(output.ToString().Substring(Math.Max(0, output.ToString().Length - 12000)));
	}
	class R : System.IO.TextReader { Queue<object> q; public R(Queue<object> q) { this.q = q; }
		public override string ReadLine() { while (q.Count > 0 && q.Peek() is Action) ((Action)q.Dequeue())(); return q.Count > 0 ? (string)q.Dequeue() : null; } }
}
