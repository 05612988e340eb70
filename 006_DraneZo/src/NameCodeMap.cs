/*
 * Supplies the base class with a shared static dictionary that pairs two looked-up names with
 * codes 1 and 2.
 */
using System.Collections.Generic;

internal sealed class NameCodeMap : NameCodeMapBase
{
	private static readonly Dictionary<string, ushort> nameCodes = new Dictionary<string, ushort>
	{
		{
			StringTable5.Lookup(-844916607),
			1
		},
		{
			StringTable5.Lookup(-844916578),
			2
		}
	};

	protected override Dictionary<string, ushort> GetNameCodes()
	{
		return nameCodes;
	}
}
