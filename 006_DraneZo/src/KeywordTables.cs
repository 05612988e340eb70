/// <summary>
/// Pair of private static maps, one from names to Defaults values and one from Defaults values back
/// to names.
/// </summary>
internal static class KeywordTables
{
	private static readonly System.Collections.Generic.IDictionary<string, Defaults> byName;
	private static readonly System.Collections.Generic.IDictionary<Defaults, string> byValue;
}
