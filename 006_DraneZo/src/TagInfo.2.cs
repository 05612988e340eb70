using System.Collections.Generic;

/// <summary>
/// Sealed holder that pairs a label with a string-to-string attribute dictionary, both null until
/// assigned.
/// </summary>
internal sealed class TagInfo
{
	public string Label;

	public Dictionary<string, string> Attributes;
}
