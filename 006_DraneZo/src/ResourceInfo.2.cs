/*
 * Holds a title and a string-to-string attribute map in public mutable fields.
 */
using System.Collections.Generic;

internal sealed class ResourceInfo
{
    public string Title;
    public Dictionary<string, string> Attributes;
}
