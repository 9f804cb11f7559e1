using System;
using System.IO;
using UnityEngine;
using Xunit;

// The data tables: a table is read from its JSON rows by the class's own parser.
public class TableTests
{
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
