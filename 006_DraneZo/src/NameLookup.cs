/*
 * Maps names to strings through a fixed table of 17 pairs, all resolved from StringTable5 when the
 * class is first used. Lookup is the only access and returns the stored value for an exact key
 * match.
 */
using System.Collections.Generic;

internal static class NameLookup
{
	/// <summary>
	/// Two keys share the value id -844738684, so the mapping cannot be reversed. If two key ids
	/// resolve to the same string, Add throws and the type fails to initialize.
	/// </summary>
	private static readonly IDictionary<string, string> map = new Dictionary<string, string>
	{
		{
			StringTable5.Lookup(-844221633),
			StringTable5.Lookup(-844732221)
		},
		{
			StringTable5.Lookup(-845078879),
			StringTable5.Lookup(-845078808)
		},
		{
			StringTable5.Lookup(-845078580),
			StringTable5.Lookup(-845078773)
		},
		{
			StringTable5.Lookup(-845080116),
			StringTable5.Lookup(-845079458)
		},
		{
			StringTable5.Lookup(-844221494),
			StringTable5.Lookup(-844221467)
		},
		{
			StringTable5.Lookup(-845080364),
			StringTable5.Lookup(-845080545)
		},
		{
			StringTable5.Lookup(-844735422),
			StringTable5.Lookup(-844220848)
		},
		{
			StringTable5.Lookup(-844221540),
			StringTable5.Lookup(-844222455)
		},
		{
			StringTable5.Lookup(-844221525),
			StringTable5.Lookup(-844738684)
		},
		{
			StringTable5.Lookup(-844221509),
			StringTable5.Lookup(-844732454)
		},
		{
			StringTable5.Lookup(-844219306),
			StringTable5.Lookup(-844738572)
		},
		{
			StringTable5.Lookup(-844219289),
			StringTable5.Lookup(-845078974)
		},
		{
			StringTable5.Lookup(-844219275),
			StringTable5.Lookup(-844222401)
		},
		{
			StringTable5.Lookup(-844219370),
			StringTable5.Lookup(-844219359)
		},
		{
			StringTable5.Lookup(-844219175),
			StringTable5.Lookup(-844738637)
		},
		{
			StringTable5.Lookup(-844219159),
			StringTable5.Lookup(-844738684)
		},
		{
			StringTable5.Lookup(-844219259),
			StringTable5.Lookup(-844222221)
		}
	};

	internal static string Lookup(string name)
	{
		// The indexer throws KeyNotFoundException for a name not in the table and
		// ArgumentNullException for null. Keys are compared with the default ordinal,
		// case-sensitive comparer.
		return NameLookup.map[name];
	}
}
