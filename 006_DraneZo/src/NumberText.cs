/// <summary>
/// Static helpers that turn numbers into text. Floats use a fixed format string under one specific
/// culture, ints use ToString, and some helpers append one of two suffix strings.
/// </summary>
internal sealed class NumberText
{
    internal static System.Globalization.CultureInfo Culture = System.Globalization.CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624));

    internal static string FormatFloat(float value)
    {
        return value.ToString(StringDecoder2.GetString(1580666656), Culture);
    }

    internal static string FormatFloatTagged(float value)
    {
        return FormatFloat(value) + StringDecoder2.GetString(1580709982);
    }

    internal static string FormatIntTagged(int value)
    {
        // value.ToString() here uses the current thread culture, not Culture as the float helpers
        // do.
        return value.ToString() + StringDecoder2.GetString(1580709982);
    }

    internal static string FormatFloatUnit(float value)
    {
        return FormatFloat(value) + StringDecoder2.GetString(1580723035);
    }

    internal static string FormatIntUnit(int value)
    {
        return value.ToString() + StringDecoder2.GetString(1580723035);
    }
}
