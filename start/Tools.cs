// The start's tool host (--component <Name>): one scene-attached tool component instead of the game, with what its
// test scene held: the objects of start/scene/<Name>.view (when there is one), each component's settings from
// start/scene/<type name>.json, and the references the scene wired; the tools that live in the game scene
// (UnitTestSos, SpawnObjectManagerTest, ErrorUI) get the game scene too. Then the player's commands, plus
// `press <button text>` (an OnGUI button) and `type <n> <text>` (the n-th OnGUI text field, from 0); `look` prints the
// OnGUI texts, the host's active objects (position, rotation, playing clip, label) and the fields of the tool's object.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Tools
{
	static readonly string Dir = Path.Combine(AppContext.BaseDirectory, "scene");
	static GameObject s_root;
	static Component s_tool;

	/// the component's serialized settings, as its scene carries them
	public static void Settings(Component c)
	{
		string file = Path.Combine(Dir, c.GetType().Name + ".json");
		if (File.Exists(file)) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), c);
	}

	public static int Run(string name, TextReader input, TextWriter output)
	{
		Host(name);
		Player.Run(new Commands(input, output), output);
		return 0;
	}

	public static void Host(string name)
	{
		Type type = typeof(MainGame).Assembly.GetType(name) ?? throw new ArgumentException("no component " + name);
		s_root = File.Exists(Path.Combine(Dir, name + ".view")) ? Object.Instantiate(AssetBundle.LoadFromFile(Dir).LoadAsset<GameObject>(name)) : new GameObject(name);
		s_root.SetActive(false);
		s_tool = s_root.GetComponentsInChildren<MonoBehaviour>(true).FirstOrDefault(c => c.GetType() == type) ?? s_root.AddComponent(type);
		foreach (var c in s_root.GetComponentsInChildren<MonoBehaviour>(true)) Settings(c);
		Wire(s_tool);
		// the tool's objects come first; SpawnObjectManagerTest loads from the tables at Start: the login state loads them first
		bool tables = name == "SpawnObjectManagerTest";
		if (!tables) s_root.SetActive(true);
		if (tables || name == "UnitTestSos" || name == "ErrorUI") Scene.Build();
		while (tables && MainGame.Inst._state_login.GetLoginObject() == null && Time.frameCount < 3000) EngineLoop.Tick();
		s_root.SetActive(true);
	}

	// the references the test scene wired in the inspector
	static void Wire(Component tool)
	{
		var anim = tool.GetComponent<Animation>();
		switch (tool)
		{
			case Test_AnimationCurveData_Main t:
				foreach (var f in t.GetType().GetFields().Where(f => f.FieldType == typeof(AnimationCurveTestElement)))
					((AnimationCurveTestElement)f.GetValue(t))._test_obj = s_root.transform.Find("test_obj");
				break;
			case Test_Effect_Rotate t: t.attack_clip = anim.clip; t.fx = t.GetComponentInChildren<FxMakerController>(true); break;
			case Test_Hero_Attack t: t._ani_clip_idle = anim["idle"].clip; t._ani_clip_attack = anim["attack_1"].clip; break;
			case Test_Hero_Move t:
				t._ani_clip_idle = anim["idle"].clip; t._ani_clip_move = anim["move"].clip;
				t._back_scroll = s_root.GetComponentInChildren<BackScroll>(true);
				break;
			case Test_NguiTweenPlay t:
				t.ngui_tween_play = Prefab("ab_inst_ngui_effect", "critical").GetComponent<Ngui_Tween_Play>();
				break;
			case Test_Projectile_Main t: t._projectile = Prefab("ab_inst_projectile", "stone").GetComponent<Projectile>(); break;
			case JsonTest t: t.json_data = AssetBundle.LoadFromFile(Dir).LoadAsset<TextAsset>("stage_through_records"); break;
			case ErrorUI t:
				t.GetComponentInChildren<UIButton>(true).onClick.Add(new EventDelegate(t, "OnQuitByError"));
				Console.SetOut(new ErrorLog(Console.Out));
				break;
		}
	}

	static GameObject Prefab(string bundle, string asset) => Object.Instantiate(AssetBundle.LoadFromFile(bundle).LoadAsset<GameObject>(asset), s_root.transform);

	// the scene's log hook: a logged error shows the error screen
	class ErrorLog : TextWriter
	{
		readonly TextWriter _out;
		public ErrorLog(TextWriter output) { _out = output; }
		public override Encoding Encoding => _out.Encoding;
		public override void Write(char value) => _out.Write(value);
		public override void WriteLine(string value)
		{
			_out.WriteLine(value);
			if (value != null && value.StartsWith("[error]") && ErrorUI.Inst != null) ErrorUI.Inst.Show(value);
		}
	}

	// ---- look ----
	static string[] s_clips;

	static void Look(TextWriter output)
	{
		foreach (string text in GUILayout.Frame) output.WriteLine("[gui] " + text);
		Print(s_root.transform, "", output);
		foreach (var c in s_tool.GetComponents<MonoBehaviour>().Where(c => c.GetType().Assembly == typeof(MainGame).Assembly && c.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null))
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (Show(f.GetValue(c)) is string value) output.WriteLine(c.GetType().Name + "." + f.Name + " = " + value);
		if (MainGame.Inst != null) Player.Look(output);
	}

	static void Print(Transform tm, string path, TextWriter output)
	{
		if (!tm.gameObject.activeSelf) return;
		path = path.Length == 0 ? tm.name : path + "/" + tm.name;
		s_clips ??= Directory.GetFiles(Dir, "*.view").SelectMany(f => Regex.Matches(File.ReadAllText(f), @"Animation\(([^)]*)\)"))
			.SelectMany(m => m.Groups[1].Value.Split(',')).Select(c => c.Split('=')[0]).ToArray();
		var anim = tm.GetComponent<Animation>();
		string clip = anim == null ? null : s_clips.FirstOrDefault(anim.IsPlaying);
		var label = tm.GetComponent<UILabel>();
		Vector3 euler = tm.rotation.eulerAngles;
		output.WriteLine(path + " " + tm.position + (euler != Vector3.zero ? " rotation " + euler : "") + (clip != null ? " playing " + clip : "") + (label != null ? " \"" + label.text + "\"" : ""));
		for (int i = 0; i < tm.childCount; i++) Print(tm.GetChild(i), path, output);
	}

	// a field as the inspector shows it: values, strings and collections of them
	static string Show(object v)
	{
		if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + (Show(d[k]) is string s ? ": " + s : ""))) + "}";
		if (v is IList l && !(v is Array)) return l.Cast<object>().All(x => Show(x) != null) ? "[" + string.Join(", ", l.Cast<object>()) + "]" : null;
		return v is string || v is Vector3 || v != null && (v.GetType().IsPrimitive || v.GetType().IsEnum) ? v.ToString() : null;
	}

	// the player's commands, with the tool host's own: press, type <n> <text>, look
	class Commands : TextReader
	{
		readonly TextReader _input;
		readonly TextWriter _output;
		public Commands(TextReader input, TextWriter output) { _input = input; _output = output; }

		public override string ReadLine()
		{
			string line;
			while (!EngineLoop.IsQuitRequested && (line = _input.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				int field = -1;
				bool is_field = words.Length > 1 && words[0] == "type" && int.TryParse(words[1], out field);
				if (words.Length == 0 || words[0] != "press" && words[0] != "look" && !is_field) return line;
				_output.WriteLine("> " + line.Trim());
				if (words[0] == "press") GUILayout.PressButton(line.Trim().Substring(5).Trim());
				else if (is_field) GUILayout.SetTextField(field, words.Length > 2 ? words[2] : "");
				else Look(_output);
				EngineLoop.Tick();
			}
			return null;
		}
	}
}
