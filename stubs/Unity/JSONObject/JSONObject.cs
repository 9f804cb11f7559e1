// Stand-in for the JSONObject asset (not available): a JSON tree (keys kept in order) parsed with System.Text.Json, printed back with Print().
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float n;
	public long i;
	public bool b;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
		if (t == Type.OBJECT) keys = new List<string>();
	}

	public JSONObject(string str) : this(str, -2, false, false) { }

	/// maxDepth, storeExcessLevels and strict are the asset's parsing options; the whole tree is always read
	public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
	{
		if (string.IsNullOrWhiteSpace(str)) return;
		try
		{
			using var doc = JsonDocument.Parse(str, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
			Read(doc.RootElement);
		}
		catch (JsonException e)
		{
			UnityEngine.Debug.LogWarning("JSONObject: improper JSON: " + e.Message);
		}
	}

	JSONObject(JsonElement e) => Read(e);

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				n = (float)e.GetDouble();
				i = e.TryGetInt64(out long l) ? l : (long)e.GetDouble();
				break;
			case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (var item in e.EnumerateArray()) list.Add(new JSONObject(item));
				break;
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (var p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
			default: type = Type.NULL; break;
		}
	}

	public JSONObject this[int index] => list[index];

	/// adds a string field; a value that is not an object becomes an (empty) object first
	public void AddField(string name, string val)
	{
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			list = new List<JSONObject>();
			keys = new List<string>();
		}
		keys.Add(name);
		list.Add(new JSONObject(Type.STRING) { str = val });
	}

	public string Print(bool pretty = false)
	{
		var sb = new StringBuilder();
		Write(sb, pretty, 0);
		return sb.ToString();
	}

	public override string ToString() => Print();

	void Write(StringBuilder sb, bool pretty, int depth)
	{
		switch (type)
		{
			case Type.STRING: WriteString(sb, str); break;
			case Type.NUMBER:
				sb.Append(n == i ? i.ToString(CultureInfo.InvariantCulture) : n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.NULL: sb.Append("null"); break;
			default:
				bool obj = type == Type.OBJECT;
				sb.Append(obj ? '{' : '[');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					if (pretty) sb.Append('\n').Append('\t', depth + 1);
					if (obj) { WriteString(sb, keys[k]); sb.Append(pretty ? " : " : ":"); }
					list[k].Write(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
				sb.Append(obj ? '}' : ']');
				break;
		}
	}

	static void WriteString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s ?? "")
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
