/*
 * Keeps two static read-only dictionaries, one mapping names to converted values and one mapping
 * those values back to names.
 */
using System.Collections.Generic;

internal static class EnumNameMap
{
	private static readonly IDictionary<string, ConvertedValue> valuesByName;

	private static readonly IDictionary<ConvertedValue, string> namesByValue;
}
