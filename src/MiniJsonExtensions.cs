/// <summary>
/// Adds extension methods that turn a Hashtable or string dictionary into JSON text and turn JSON
/// text back into an ArrayList or Hashtable, all through MiniJSON.
/// </summary>
public static class MiniJsonExtensions
{
	public static string toJson( this System.Collections.Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}
	
	public static string toJson( this System.Collections.Generic.Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}
	
	public static System.Collections.ArrayList arrayListFromJson( this string json )
	{
		// The "as" cast yields null when the decoded value is not an ArrayList, for example when
		// the JSON is an object.
		return MiniJSON.jsonDecode( json ) as System.Collections.ArrayList;
	}
	
	public static System.Collections.Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as System.Collections.Hashtable;
	}
}
