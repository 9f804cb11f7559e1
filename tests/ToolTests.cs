using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The scene-attached tools, hosted as the start's --component hosts them, on the shipped scene settings.
public class ToolTests : IDisposable
{
	public ToolTests() { EngineLoop.Reset(); }
	public void Dispose() { EngineLoop.Reset(); }

	// what the start's `press <text>` and `type <n> <text>` do: the next frame's OnGUI sees them
	static void Press(string text) { GUILayout.PressButton(text); EngineLoop.Tick(); }
	static void Type(int field, string text) { GUILayout.SetTextField(field, text); EngineLoop.Tick(); }

	[Fact]
	public void StatGraphCheckerShowsWhatTheGameReadsForTheHeroAndListsEveryTableMonster()
	{
		Tools.Host("StatGraphDataChecker");
		EngineLoop.Tick();
		Press("1 : pc_m_1_ab");
		Type(2, "7");
		Press("체력");
		var hero = new HeroStat { key = "pc_m_1_ab", level_index = 3, hp_stat_point = 4 };
		Assert.Equal(1700f, Calc.GetHeroStatValue(STAT_TYPE.HP, hero));
		Assert.Contains("7스탯 포인트 : 체력 값 = " + Calc.GetHeroStatValue(STAT_TYPE.HP, hero), GUILayout.Frame);

		foreach (string table in new[] { "monster", "boss" })
			foreach (JToken row in JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AssetBundles", "ab_text_scriptable", table + ".json")))["SetData"])
			{
				string key = (string)row["stat_graph_key"];
				Assert.Contains(GUILayout.Frame, text => text.EndsWith(" : " + key));
				Assert.True(StatGraphData.Inst.GetGraphValue(key, STAT_TYPE.HP, 0, CREATURE_TYPE.MONSTER) > 0, key);
			}
	}

	[Fact]
	public void CurveTestMovesItsObjectAlongTheShippedCurve()
	{
		Tools.Host("Test_AnimationCurveData_Main");
		EngineLoop.Tick();
		Input.SetKeyDown(KeyCode.S);
		EngineLoop.RunFrames(9);
		float time = 9 * EngineLoop.FrameTime;
		Vector3 pos = GameObject.Find("test_obj").transform.position;
		Assert.Equal(AnimationCurveData.Inst.GetX("m_mu_mb_skill01", time), pos.x, 4);
		Assert.Equal(AnimationCurveData.Inst.GetY("m_mu_mb_skill01", time), pos.y, 4);
		Assert.Equal(3f, AnimationCurveData.Inst.GetX("m_mu_mb_skill01", 0.6f), 4);
		Assert.Equal(1f, AnimationCurveData.Inst.GetY("m_mu_mb_skill01", 0.3f), 4);
		Assert.Equal(0f, AnimationCurveData.Inst.GetY("mon_1000_attack01", 0.3f));
		Assert.True(pos.x > 0f && pos.x < 3f);
	}
}
