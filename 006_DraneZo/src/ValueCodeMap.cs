/*
 * Code map that turns four attribute names into the codes 1 to 4. The table is static, so every
 * instance shares it.
 */
using System.Collections.Generic;

internal sealed class ValueCodeMap : CodeMapBase
{
	private static readonly Dictionary<string, ushort> codes;

	static ValueCodeMap()
	{
		ValueCodeMap.codes = new Dictionary<string, ushort>();
		// Add throws if a name repeats, so the four looked-up names must be distinct or type
		// initialization fails.
		ValueCodeMap.codes.Add(StringTable5.Lookup(-844714477), 1);
		ValueCodeMap.codes.Add(StringTable5.Lookup(-844882027), 2);
		ValueCodeMap.codes.Add(StringTable5.Lookup(-844735383), 3);
		ValueCodeMap.codes.Add(StringTable5.Lookup(-844735328), 4);
	}

	protected override Dictionary<string, ushort> GetCodes()
	{
		return ValueCodeMap.codes;
	}
}
