// Stand-in for the MiniJSON extension (not the vendor's code): the JSON text is handed on to
// Newtonsoft.Json; objects come back as Hashtable (nested ones too), arrays as ArrayList.
using System.Collections;
using Newtonsoft.Json.Linq;

public static class MiniJsonExtensions
{
	public static Hashtable hashtableFromJson (this string json)
	{
		return (Hashtable)toValue (JToken.Parse (json));
	}

	static object toValue (JToken token)
	{
		switch (token.Type) {
		case JTokenType.Object:
			Hashtable table = new Hashtable ();
			foreach (JProperty property in ((JObject)token).Properties ()) {
				table [property.Name] = toValue (property.Value);
			}
			return table;
		case JTokenType.Array:
			ArrayList list = new ArrayList ();
			foreach (JToken item in token) {
				list.Add (toValue (item));
			}
			return list;
		default:
			return ((JValue)token).Value;
		}
	}
}
