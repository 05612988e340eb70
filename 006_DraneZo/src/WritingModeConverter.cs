/*
 * Maps each RenderQuality value to a fixed text and back. ToXmlValue returns null for NullValue
 * and throws ArgumentException for any value not handled in its switch. TryParseXmlValue compares
 * exactly, one text after another. On null input or no match it returns false and sets align to
 * Top. The case-insensitive variant lowercases the input first, so it can only match stored texts
 * that are themselves lower case.
 */
using System;

/// <summary>
/// Class for converting <see cref="ComponentDescriptor.RenderQuality"/> values to and from their XML text.
/// </summary>
internal static class WritingModeConverter
{
    /// <summary>
    /// Converts <see cref="ComponentDescriptor.RenderQuality"/> to its XML text.
    /// </summary>
    /// <param name="align">Value to convert.</param>
    /// <returns>Converted value.</returns>
    public static string ToXmlValue(ComponentDescriptor.RenderQuality align)
    {
        switch (align)
        {
            case ComponentDescriptor.RenderQuality.Top:
                return StringDecoder2.GetString(1580722351);
            case ComponentDescriptor.RenderQuality.Center:
                return StringDecoder2.GetString(1580287283);
            case ComponentDescriptor.RenderQuality.Bottom:
                return StringDecoder2.GetString(1580287426);
            case ComponentDescriptor.RenderQuality.Auto:
                return StringDecoder2.GetString(1580287441);
            case ComponentDescriptor.RenderQuality.Left:
                return StringDecoder2.GetString(1580287461);
            case ComponentDescriptor.RenderQuality.Right:
                return StringDecoder2.GetString(1580699529);
            case ComponentDescriptor.RenderQuality.NullValue:
                // NullValue gives null rather than text, so it does not round-trip, because
                // TryParseXmlValue returns false for null.
                return null;
        }
        // Reached only by values the switch does not list, for example an integer cast to
        // RenderQuality.
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    /// <summary>
    /// Converts XML text to <see cref="ComponentDescriptor.RenderQuality"/>.
    /// </summary>
    /// <param name="s">Text to convert.</param>
    /// <param name="align">Converted value.</param>
    /// <returns>Conversion status.</returns>
    public static bool TryParseXmlValue(string s, out ComponentDescriptor.RenderQuality align)
    {
        if (s != null)
        {
            if (s == StringDecoder2.GetString(1580722351))
            {
                align = ComponentDescriptor.RenderQuality.Top;
                return true;
            }
            if (s == StringDecoder2.GetString(1580287283))
            {
                align = ComponentDescriptor.RenderQuality.Center;
                return true;
            }
            if (s == StringDecoder2.GetString(1580287426))
            {
                align = ComponentDescriptor.RenderQuality.Bottom;
                return true;
            }
            if (s == StringDecoder2.GetString(1580287441))
            {
                align = ComponentDescriptor.RenderQuality.Auto;
                return true;
            }
            if (s == StringDecoder2.GetString(1580287461))
            {
                align = ComponentDescriptor.RenderQuality.Left;
                return true;
            }
            if (s == StringDecoder2.GetString(1580699529))
            {
                align = ComponentDescriptor.RenderQuality.Right;
                return true;
            }
            // NullValue is parsed from its own text, even though ToXmlValue writes no text for it.
            if (s == StringDecoder2.GetString(1580666726))
            {
                align = ComponentDescriptor.RenderQuality.NullValue;
                return true;
            }
        }
        // The out parameter must be assigned even on failure; callers must check the return value,
        // since Top here does not mean a match.
        align = ComponentDescriptor.RenderQuality.Top;
        return false;
    }

    /// <summary>
    /// Converts XML text to <see cref="ComponentDescriptor.RenderQuality"/>, ignoring case.
    /// </summary>
    /// <param name="s">Text to convert.</param>
    /// <param name="align">Converted value.</param>
    /// <returns>Conversion status.</returns>
    public static bool TryParseIgnoreCase(string s, out ComponentDescriptor.RenderQuality align)
    {
        // Lowercasing uses the current culture, and s must not be null, because ToLower is called
        // on it before TryParseXmlValue's null check.
        return TryParseXmlValue(s.ToLower(), out align);
    }
}
