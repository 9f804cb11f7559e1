// The start program: Unity's part and no more. It builds the game scene (Scene.cs), runs frames, and takes the
// player's input from standard input, one command a line:
//   click <button name or path end> | key <KeyCode>[+<KeyCode>...] | type <input name> <text> | wait <seconds> | look | quit
//   drag <object name> <dx> <dy> <seconds>
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 1 && args[0] == "--component") return Tools.Run(args[1], Console.In, Console.Out);
		Scene.Build();
		Player.Run(Console.In, Console.Out);
		return 0;
	}
}

public static class Player
{
	// Runs the commands until quit (or until the game quits); each command is followed by one frame.
	public static void Run(TextReader input, TextWriter output)
	{
		EngineLoop.Tick();
		string line;
		while (!EngineLoop.IsQuitRequested && (line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			output.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "click": Click(words.Length > 1 ? words[1] : "", output); break;
				case "key": // keys pressed together: key LeftControl+Z
					if (words.Length < 2) { output.WriteLine("usage: key <KeyCode>[+<KeyCode>...]"); break; }
					foreach (string key in words[1].Split('+'))
						if (Enum.TryParse(key, true, out KeyCode code)) Input.SetKeyDown(code);
						else output.WriteLine("unknown key: " + key);
					EngineLoop.Tick();
					break;
				case "type":
					if (words.Length < 2) output.WriteLine("usage: type <input name> <text>");
					else Type(words[1], words.Length > 2 ? words[2] : "", output);
					break;
				case "drag": Drag(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), output); break;
				case "wait":
					if (words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) EngineLoop.RunSeconds(seconds);
					else output.WriteLine("usage: wait <seconds>");
					break;
				case "look": Look(output); break;
				case "quit": Application.Quit(); break;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
			EngineLoop.Tick();
		}
		if (!EngineLoop.IsQuitRequested) Application.Quit();
		EngineLoop.Tick();
	}

	// by name, or by the end of its path: consume_item_0/icon is an icon whose parent is consume_item_0
	static T Active<T>(string name) where T : Component
	{
		string[] path = name.Split('/');
		return GameObject.AllRoots().SelectMany(r => r.GetComponentsInChildren<T>())
			.LastOrDefault(c => c.gameObject.activeInHierarchy && EndsWith(c.transform, path));
	}

	static bool EndsWith(Transform tm, string[] path)
	{
		for (int i = path.Length - 1; i >= 0; i--, tm = tm.parent)
			if (tm == null || tm.name != path[i]) return false;
		return true;
	}

	static void Click(string name, TextWriter output)
	{
		UIButton button = Active<UIButton>(name);
		if (button == null) output.WriteLine("no active button " + name);
		else
		{
			try { button.Click(); }
			catch (Exception e) { Debug.LogException(e); } // as Unity's event system: the handler's error is logged, the game goes on
		}
	}

	static void Type(string name, string text, TextWriter output)
	{
		UIInput field = Active<UIInput>(name);
		if (field == null) output.WriteLine("no active input " + name);
		else field.value = text;
	}

	// a touch as NGUI sends it: pressed, dragged by (dx, dy) spread over the held seconds, released
	static void Drag(string[] words, TextWriter output)
	{
		var n = new float[3];
		GameObject target = words.Length == 5 ? GameObject.Find(words[1]) : null;
		for (int i = 0; i < 3 && target != null; i++)
			if (!float.TryParse(words[i + 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n[i])) target = null;
		if (target == null) { output.WriteLine("no active object to drag: drag <object name> <dx> <dy> <seconds>"); return; }
		int frames = Math.Max(1, Mathf.CeilToInt(n[2] / EngineLoop.FrameTime - 0.001f));
		target.SendMessage("OnPress", true);
		for (int i = 0; i < frames && !EngineLoop.IsQuitRequested; i++) { target.SendMessage("OnDrag", new Vector2(n[0] / frames, n[1] / frames)); EngineLoop.Tick(); }
		target.SendMessage("OnPress", false);
	}

	// The screen: every active label and sprite under the UI roots.
	public static void Look(TextWriter output)
	{
		foreach (GameObject root in GameObject.AllRoots().Where(r => r.name.StartsWith("UI Root") && r.activeInHierarchy))
			Print(root.transform, "", output);
	}

	static void Print(Transform tm, string path, TextWriter output)
	{
		path = path.Length == 0 ? tm.name : path + "/" + tm.name;
		UILabel label = tm.GetComponent<UILabel>();
		UISprite sprite = tm.GetComponent<UISprite>();
		UIButton button = tm.GetComponent<UIButton>();
		if (label != null && label.enabled) output.WriteLine(path + " \"" + label.text + "\"");
		else if (button != null) output.WriteLine(path + (button.isEnabled ? " [button]" : " [button, disabled]"));
		else if (sprite != null && sprite.enabled) output.WriteLine(path + " [" + sprite.spriteName + "]");
		for (int i = 0; i < tm.childCount; i++)
			if (tm.GetChild(i).gameObject.activeSelf) Print(tm.GetChild(i), path, output);
	}
}
