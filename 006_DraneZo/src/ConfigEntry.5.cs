/*
 * A named entry that carries a dictionary of string properties keyed by string.
 */
using System.Collections.Generic;

internal sealed class ConfigEntry
{
    public string Name;

    public Dictionary<string, string> Properties;
}
