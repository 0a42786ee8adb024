// SKELETON
using System.Collections;
public static class MiniJsonExtensions {
	public static Hashtable hashtableFromJson (this string json) { return null; }
}
