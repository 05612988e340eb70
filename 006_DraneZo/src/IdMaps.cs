/*
 * Static two-way lookup between names and swv values, kept in two readonly dictionaries.
 */
using System.Collections.Generic;
internal static class IdMaps
{
	private static readonly IDictionary<string, swv> NameToId;
	private static readonly IDictionary<swv, string> IdToName;
}
