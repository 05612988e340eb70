/*
 * Holds two static readonly dictionaries, one mapping string names to Color2 values and one
 * mapping Color2 values back to names.
 */
using System.Collections.Generic;

internal static class CodeTables2
{
	private static readonly IDictionary<string, Color2> NameToColor;

	private static readonly IDictionary<Color2, string> ColorToName;
}
