/// <summary>
/// Character-keyed metrics lookup offering both an indexer and GetMetrics, plus a count, a default
/// entry, access by index and the list of characters for a code.
/// </summary>
internal interface IColorIndexer
{
	ICharMetrics this[char character] { get; }
	int Count();
	ICharMetrics GetDefault();
	ICharMetrics GetMetrics(char character);
	ICharMetrics GetMetricsByIndex(int index);
	System.Collections.Generic.IList<char> GetCharacters(int code);
}
