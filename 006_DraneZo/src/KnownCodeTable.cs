/*
 * Maps three fixed names to the codes 1, 2 and 3 through one dictionary built once and shared by
 * every instance.
 */
using System.Collections.Generic;

internal sealed class KnownCodeTable : NameCodeMap
{
	private static readonly Dictionary<string, ushort> codes;

	static KnownCodeTable()
	{
		codes = new Dictionary<string, ushort>();
		codes.Add(StringDecoder2.GetString(1580336379), 1);
		codes.Add(StringDecoder2.GetString(1580336269), 2);
		codes.Add(StringDecoder2.GetString(1580681131), 3);
	}

	protected override Dictionary<string, ushort> GetEntries()
	{
		return codes;
	}
}
