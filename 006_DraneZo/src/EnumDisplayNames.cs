/*
 * Maps values of four enum types to display strings decoded through StringDecoder2. The static
 * constructor fills one dictionary per enum before any lookup runs. Each public getter forwards to
 * the shared GetName, which throws ArgumentException for a value that was never registered. The
 * dictionaries are written only during that one-time initialisation.
 */
using System;
using System.Collections.Generic;

internal sealed class EnumDisplayNames
{
    private static Dictionary<FirstKind, string> firstKindNames = new Dictionary<FirstKind, string>();
    private static Dictionary<RotationMode, string> rotationModeNames = new Dictionary<RotationMode, string>();
    private static Dictionary<ThirdKind, string> thirdKindNames = new Dictionary<ThirdKind, string>();
    private static Dictionary<DrawKind, string> drawKindNames = new Dictionary<DrawKind, string>();

    static EnumDisplayNames() {
        AddFirstKindNames();
        AddRotationModeNames();
        AddThirdKindNames();
        AddDrawKindNames();
    }

    /// <summary>
    /// Generic over the key so all four enum lookups share one missing-key check; an enum value
    /// cast from an integer outside the registered members, or a member not added below, ends here
    /// with an exception.
    /// </summary>
    private static string GetName<TKey>(IDictionary<TKey, string> names, TKey key) {
        if (!names.ContainsKey(key)) {
            throw new ArgumentException(StringDecoder2.GetString(1580866050));
        }
        return names[key];
    }

    internal static string GetFirstKindName(FirstKind key) {
        return GetName(firstKindNames, key);
    }

    /// <summary>
    /// Despite the ordinal name, this getter reads the RotationMode table.
    /// </summary>
    internal static string GetSecondKindName(RotationMode key) {
        return GetName(rotationModeNames, key);
    }

    internal static string GetThirdKindName(ThirdKind key) {
        return GetName(thirdKindNames, key);
    }

    internal static string GetFourthKindName(DrawKind key) {
        return GetName(drawKindNames, key);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so listing a member twice in any of these fillers
    /// makes the static constructor fail and leaves the type unusable from then on.
    /// </summary>
    private static void AddFirstKindNames() {
        firstKindNames.Add(FirstKind.ExtractContent, StringDecoder2.GetString(1580248296));
        firstKindNames.Add(FirstKind.ModifyContent, StringDecoder2.GetString(1580248312));
        firstKindNames.Add(FirstKind.ModifyAnnotations, StringDecoder2.GetString(1580248201));
        firstKindNames.Add(FirstKind.FillForm, StringDecoder2.GetString(1580248217));
        firstKindNames.Add(FirstKind.Assemble, StringDecoder2.GetString(1580248239));
    }

    private static void AddRotationModeNames() {
        rotationModeNames.Add(RotationMode.Rotate270, StringDecoder2.GetString(1580248252));
        rotationModeNames.Add(RotationMode.None, StringDecoder2.GetString(1580248910));
        rotationModeNames.Add(RotationMode.Auto, StringDecoder2.GetString(1580248927));
        rotationModeNames.Add(RotationMode.Rotate90, StringDecoder2.GetString(1580245800));
        rotationModeNames.Add(RotationMode.Rotate180, StringDecoder2.GetString(1580248914));
    }

    private static void AddThirdKindNames() {
        thirdKindNames.Add(ThirdKind.Solid, StringDecoder2.GetString(1580248957));
        thirdKindNames.Add(ThirdKind.None, StringDecoder2.GetString(1580248844));
        thirdKindNames.Add(ThirdKind.Dash, StringDecoder2.GetString(1580248862));
        thirdKindNames.Add(ThirdKind.Dot, StringDecoder2.GetString(1580248869));
        thirdKindNames.Add(ThirdKind.DashDot, StringDecoder2.GetString(1580248883));
        thirdKindNames.Add(ThirdKind.DashDotDot, StringDecoder2.GetString(1580249052));
    }

    /// <summary>
    /// Only four drawing modes are registered here, so a lookup of any other DrawKind value throws.
    /// </summary>
    private static void AddDrawKindNames() {
        drawKindNames.Add(DrawKind.Fill, StringDecoder2.GetString(1580292987));
        drawKindNames.Add(DrawKind.FillAndStroke, StringDecoder2.GetString(1580249064));
        drawKindNames.Add(DrawKind.Clip, StringDecoder2.GetString(1580249058));
        drawKindNames.Add(DrawKind.Stroke, StringDecoder2.GetString(1580249079));
    }
}
