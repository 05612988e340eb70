/*
 * Gives NameTableBase a fixed map from seventeen names, each fetched from StringTable3, to the
 * codes 0 through 16 in listed order. The static constructor builds the map once, and every
 * instance shares it. GetNameCodes returns that same dictionary rather than a copy, so changes
 * made through it reach all users. Dictionary.Add throws on a duplicate key, so two entries that
 * resolve to the same string would make type initialization fail.
 */
using System.Collections.Generic;

internal sealed class NameCodeTable : NameTableBase
{
	private static readonly Dictionary<string, ushort> nameCodes;

	static NameCodeTable()
	{
		nameCodes = new Dictionary<string, ushort>();
		nameCodes.Add(StringTable3.fnyf(-1479549968), 0);
		nameCodes.Add(StringTable3.fnyf(-1479882785), 1);
		nameCodes.Add(StringTable3.fnyf(-1480040372), 2);
		nameCodes.Add(StringTable3.fnyf(-1479664438), 3);
		nameCodes.Add(StringTable3.fnyf(-1479550028), 4);
		nameCodes.Add(StringTable3.fnyf(-1479550045), 5);
		nameCodes.Add(StringTable3.fnyf(-1479550383), 6);
		nameCodes.Add(StringTable3.fnyf(-1479550369), 7);
		nameCodes.Add(StringTable3.fnyf(-1479550351), 8);
		nameCodes.Add(StringTable3.fnyf(-1479550368), 9);
		nameCodes.Add(StringTable3.fnyf(-1479550445), 10);
		nameCodes.Add(StringTable3.fnyf(-1479550462), 11);
		nameCodes.Add(StringTable3.fnyf(-1479550411), 12);
		nameCodes.Add(StringTable3.fnyf(-1479550427), 13);
		nameCodes.Add(StringTable3.fnyf(-1479550417), 14);
		nameCodes.Add(StringTable3.fnyf(-1479909233), 15);
		nameCodes.Add(StringTable3.fnyf(-1479550242), 16);
	}

	protected override Dictionary<string, ushort> GetNameCodes()
	{
		return nameCodes;
	}
}
