using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LobbyScratch
{
	[Fact]
	public void Scratch()
	{
		string save = "/tmp/lobby/scratch_save";
		if (Directory.Exists(save)) Directory.Delete(save, true);
		var cmds = File.ReadAllLines("/tmp/lobby/cmds.txt");
		int split = Array.IndexOf(cmds, "---");
		string seed = File.ReadAllText("/tmp/lobby/seed.txt").Trim();
		var first = new System.Collections.Generic.List<string>(GameTests.GuestLogin) { "key Escape", "wait 1" };
		string run1 = GameTests.Play(save, first.ToArray());
		foreach (var line in seed.Split('\n'))
		{
			if (line.Trim().Length == 0) continue;
			var kv = line.Split('=', 2);
			if (kv[0].Trim() == "box") { RandomBoxSlotManager.Inst.InsertSlotInfo((SlotBoxKind)Enum.Parse(typeof(SlotBoxKind), kv[1].Trim())); continue; }
			var parts = kv[0].Trim().Split('.');
			object target = parts[0] == "user" ? SavedData.Inst._user_stat : parts[0] == "game" ? SavedData.Inst._game_stat : parts[0] == "hero1" ? SavedData.Inst._hero_stat_1 : (object)SavedData.Inst._hero_stat_2;
			var f = target.GetType().GetField(parts[1]);
			f.SetValue(target, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1].Trim()) : Convert.ChangeType(kv[1].Trim(), f.FieldType));
		}
		SavedData.Inst.SaveAll();
		PlayerPrefs.Save();
		string run2 = GameTests.Play(save, cmds);
		File.WriteAllText("/tmp/lobby/out.txt", run2);
	}
}
