/*
 * A named style with a dictionary of string attributes.
 */
using System.Collections.Generic;

internal sealed class StyleEntry
{
    public string Name;
    public Dictionary<string, string> Attributes;
}
