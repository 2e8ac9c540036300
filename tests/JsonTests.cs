/*
 * Round-trips values through the JSON extension helpers and checks the shapes they decode to.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JsonTests
{
	[Fact]
	public void JsonHelpersEncodeAndDecode()
	{
		Hashtable table = new Hashtable { ["song"] = "JingleBells", ["coins"] = 500 };
		Hashtable back = table.toJson().hashtableFromJson();
		Assert.Equal("JingleBells", back["song"]);
		// Numbers decode as double, so the int 500 comes back as 500.0.
		Assert.Equal(500.0, back["coins"]);

		Dictionary<string, string> notes = new Dictionary<string, string> { ["first"] = "E" };
		Assert.Equal("E", notes.toJson().hashtableFromJson()["first"]);

		ArrayList list = "[\"E\", 1, [true]]".arrayListFromJson();
		Assert.Equal(new object[] { "E", 1.0, new ArrayList { true } }, list.ToArray());

		Assert.Null("not json".hashtableFromJson());
		Assert.Null("[1]".hashtableFromJson());
	}
}
