/*
 * Gives NameCodeMap a fixed name-to-code table, built once in the static constructor: Normal maps
 * to 0 and the other four names map to 1 through 4.
 */
using System.Collections.Generic;

internal sealed class KeywordTable : NameCodeMap
{
	private static readonly Dictionary<string, ushort> names;

	static KeywordTable()
	{
		names = new Dictionary<string, ushort>();
		names.Add("OrbWea3", 1);
		names.Add("BioalaU", 2);
		names.Add("BodalaU", 3);
		names.Add("VWtmVXT", 4);
		names.Add("Normal", 0);
	}

	protected override Dictionary<string, ushort> GetNameCodes()
	{
		return names;
	}
}
