/*
 * Named group of string properties stored in a dictionary.
 */
using System.Collections.Generic;

internal sealed class PropertyBag
{
	public string Name;

	public Dictionary<string, string> Properties;
}
