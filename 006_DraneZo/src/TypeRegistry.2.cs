using System.Collections.Generic;

/// <summary>
/// Static pair of maps between string names and ColorValue, one for each direction of lookup.
/// </summary>
internal static class TypeRegistry
{
    private static readonly IDictionary<string, ColorValue> FontStylesDictionary;

    private static readonly IDictionary<ColorValue, string> FontStylesMap;
}
