/*
 * Pairs a style name with a map of string properties keyed by string.
 */
using System.Collections.Generic;

internal sealed class TextStyleInfo
{
	public string Name;

	public Dictionary<string, string> Properties;
}
