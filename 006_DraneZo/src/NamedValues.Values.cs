/*
 * Part of a partial class that pairs a name with a dictionary mapping strings to strings.
 */
using System.Collections.Generic;

internal sealed partial class NamedValues
{
    public string Name;

    public Dictionary<string, string> Values;
}
