/*
 * Converts TextAlignment values to and from strings looked up through StringDecoder2. The
 * exact-match parser uses the same lookups that ModeToString returns for Left, Center and Right,
 * so those three round-trip. Inherit is written as null but is parsed from its own string.
 */
using System;

internal static class ModeNames3
{
    /// <summary>
    /// Values outside the four named members throw ArgumentException.
    /// </summary>
    public static string ModeToString(RenderOptions8.TextAlignment a) => a switch
    {
        RenderOptions8.TextAlignment.Left => StringDecoder2.GetString(1580719449),
        RenderOptions8.TextAlignment.Center => StringDecoder2.GetString(1580671650),
        RenderOptions8.TextAlignment.Right => StringDecoder2.GetString(1580296494),
        RenderOptions8.TextAlignment.Inherit => null,
        _ => throw new System.ArgumentException(StringDecoder2.GetString(1580446610)),
    };

    /// <summary>
    /// On no match the out value is Left and the result is false, so callers must check the return
    /// value rather than the out value.
    /// </summary>
    public static bool TryParseMode(string a, out RenderOptions8.TextAlignment b)
    {
        if (a == StringDecoder2.GetString(1580719449))
        {
            b = RenderOptions8.TextAlignment.Left;
            return true;
        }
        if (a == StringDecoder2.GetString(1580671650))
        {
            b = RenderOptions8.TextAlignment.Center;
            return true;
        }
        if (a == StringDecoder2.GetString(1580296494))
        {
            b = RenderOptions8.TextAlignment.Right;
            return true;
        }
        if (a == StringDecoder2.GetString(1580666726))
        {
            b = RenderOptions8.TextAlignment.Inherit;
            return true;
        }
        b = RenderOptions8.TextAlignment.Left;
        return false;
    }

    public static bool TryParseModeIgnoreCase(string a, out RenderOptions8.TextAlignment b)
    {
        // Lowercases with the current culture before comparing, and throws NullReferenceException
        // when the input is null.
        string lower = a.ToLower();
        if (lower == StringDecoder2.GetString(1580719449))
        {
            b = RenderOptions8.TextAlignment.Left;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580671650))
        {
            b = RenderOptions8.TextAlignment.Center;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580296507))
        {
            b = RenderOptions8.TextAlignment.Right;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            b = RenderOptions8.TextAlignment.Inherit;
            return true;
        }
        b = RenderOptions8.TextAlignment.Left;
        return false;
    }
}
