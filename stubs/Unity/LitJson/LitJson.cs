// Stand-in for LitJson (not available): JsonReader/JsonMapper/JsonData/JsonWriter as PlayerPrefJson calls them, handing the work to Newtonsoft.Json.
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonReader
	{
		internal readonly string _json;
		public JsonReader(string json_text) { _json = json_text; }
	}

	public class JsonData
	{
		readonly JToken _token;
		internal JsonData(JToken token) { _token = token; }

		public JsonData this[int index] => new JsonData(((JArray)_token)[index]);
		public JsonData this[string prop_name] => new JsonData(((JObject)_token)[prop_name] ?? throw new System.Collections.Generic.KeyNotFoundException(prop_name));

		/// a string reads as itself; anything else as its JSON text
		public override string ToString() => _token.Type == JTokenType.String ? (string)_token : _token.ToString(Newtonsoft.Json.Formatting.None);
	}

	public static class JsonMapper
	{
		public static JsonData ToObject(JsonReader reader) => new JsonData(JToken.Parse(reader._json));
	}

	public class JsonWriter
	{
		readonly Newtonsoft.Json.JsonTextWriter _writer;

		public JsonWriter(StringBuilder sb)
		{
			_writer = new Newtonsoft.Json.JsonTextWriter(new StringWriter(sb)) { Formatting = Newtonsoft.Json.Formatting.None };
		}

		public void WriteArrayStart() => _writer.WriteStartArray();
		public void WriteArrayEnd() { _writer.WriteEndArray(); _writer.Flush(); }
		public void WriteObjectStart() => _writer.WriteStartObject();
		public void WriteObjectEnd() { _writer.WriteEndObject(); _writer.Flush(); }
		public void WritePropertyName(string property_name) => _writer.WritePropertyName(property_name);
		public void Write(string str) => _writer.WriteValue(str);
	}
}
