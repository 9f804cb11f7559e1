using System;
using System.IO;
using UnityEngine;
using Xunit;

// The data tables: a table is read from its JSON rows by the class's own parser.
public class TableTests
{
	static string Bundle(string name)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AssetBundles", "ab_text_scriptable", name + ".json"));
	}

	[Fact]
	public void SoundTableLoadsItsRowsThroughSetData()
	{
		var table = ScriptableObject.CreateInstance<Scriptable_Sound>();
		table.SetData(Bundle("sound"));
		Assert.NotEmpty(table.GetArray());
		Assert.NotNull(table.GetElement("SOUND_BM_LOBBY_01"));
		Assert.Null(table.GetElement("no_such_id"));
	}

	[Fact]
	public void RowWithKeyOutOfPlaceTakesTheErrorBranch()
	{
		var table = ScriptableObject.CreateInstance<Scriptable_Sound>();
		var log = new StringWriter();
		var old = Console.Out;
		Console.SetOut(log);
		try { table.SetData("[{\"file_name\":\"a.ogg\",\"id\":\"x\"}]"); }
		finally { Console.SetOut(old); }
		Assert.Contains("weird", log.ToString());
		Assert.Equal(string.Empty, table.GetArray()[0].id);
	}
}
