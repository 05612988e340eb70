/*
 * Static class holding two readonly maps, one from a string name to qho and one from qho back to
 * the string.
 */
using System.Collections.Generic;

internal static class LookupTables
{
	private static readonly IDictionary<string, qho> nameToValue;

	private static readonly IDictionary<qho, string> valueToName;
}
