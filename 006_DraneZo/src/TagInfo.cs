/*
 * Mutable pair of a tag name and its attribute dictionary, keyed by attribute name.
 */
using System.Collections.Generic;

internal sealed class TagInfo
{
    public string Name;
    public Dictionary<string, string> Attributes;
}
