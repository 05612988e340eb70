/// <summary>
/// Static table of two lookup pairs; the first pairs a string with itself.
/// </summary>
internal static class PairTable2
{
	public static readonly LookupPair[] Pairs = new LookupPair[]
	{
		new LookupPair(StringTable5.Lookup(-844955805), StringTable5.Lookup(-844955805)),
		new LookupPair(StringTable5.Lookup(-844336401), StringTable5.Lookup(-843757543))
	};
}
