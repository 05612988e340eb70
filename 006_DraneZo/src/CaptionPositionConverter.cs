/*
 * Maps caption positions to and from text for Inline and Top only. Both directions use the same
 * two strings from StringDecoder2, so the output of ToText parses back to the same value, and
 * ToText throws for any other position.
 */
using System;
using global::DraneZo.Annotations;

sealed class CaptionPositionConverter
{
    public static string ToText(CaptionPosition position)
    {
        if (position == CaptionPosition.Inline)
        {
            return StringDecoder2.GetString(1581218563);
        }
        if (position == CaptionPosition.Top)
        {
            return StringDecoder2.GetString(1581218582);
        }
        throw new NotSupportedException(StringDecoder2.GetString(1581219492));
    }
    public static CaptionPosition Parse(string text)
    {
        if (text == StringDecoder2.GetString(1581218563))
        {
            return CaptionPosition.Inline;
        }
        if (text == StringDecoder2.GetString(1581218582))
        {
            return CaptionPosition.Top;
        }
        // Unknown or null text yields Inline rather than an error.
        return CaptionPosition.Inline;
    }

}
