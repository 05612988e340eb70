/*
 * Links colour names and ColorValue in both directions through two static read-only dictionaries.
 */
using System.Collections.Generic;

internal static class NameMap
{
    private static readonly IDictionary<string, ColorValue> colorsByName;
    private static readonly IDictionary<ColorValue, string> namesByColor;
}
