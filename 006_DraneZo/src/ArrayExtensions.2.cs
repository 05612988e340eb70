/// <summary>
/// Reports whether the ExportKey's aqsd() pairs hold any pair whose first and second strings both
/// match two fixed table strings exactly (ordinal); a null array gives false.
/// </summary>
internal static class ArrayExtensions
{
	public static bool ContainsMatch(this ExportKey key)
	{
		if (key.aqsd() != null)
		{
			NamePair[] pairs = key.aqsd();
			return System.Array.Exists(pairs, pair =>
				string.Equals(pair.GetFirst(), StringTable5.Lookup(-844747364), System.StringComparison.Ordinal)
				&& string.Equals(pair.GetSecond(), StringTable5.Lookup(-844997120), System.StringComparison.Ordinal));
		}
		return false;
	}
}
