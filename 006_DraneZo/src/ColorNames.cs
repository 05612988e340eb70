using System;
using System.Collections.Generic;

/// <summary>
/// Holds two static read-only maps, one from color names to Color32 values and one from Color32
/// values back to names.
/// </summary>
internal static class ColorNames
{
    private static readonly global::System.Collections.Generic.IDictionary<global::System.String, global::Color32> NameToColor;
    private static readonly global::System.Collections.Generic.IDictionary<global::Color32, global::System.String> ColorToName;
}
