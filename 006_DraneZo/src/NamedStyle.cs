/*
 * Sealed holder of a name and a string-to-string dictionary, both null until assigned.
 */
using System.Collections.Generic;

internal sealed class NamedStyle
{
    public string Name;
    public Dictionary<string, string> Attributes;
}
