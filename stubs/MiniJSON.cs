// Stand-in for MiniJSON, handing on to System.Text.Json: objects decode to Hashtable, arrays to
// ArrayList, numbers to double; text that is not JSON decodes to null.
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return JsonSerializer.Serialize(json);
	}

	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return Read(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = Read(property.Value);
				return table;
			case JsonValueKind.Array:
				return new ArrayList(element.EnumerateArray().Select(Read).ToArray());
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
