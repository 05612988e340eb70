/*
 * Converts DocumentStyle.Kind values to string names and back. ToName maps seven named kinds to
 * decoded strings, returns null for NotSpecified and throws ArgumentException for any other value.
 * TryParse compares its input against those same strings plus one more that yields NotSpecified,
 * and TryParseIgnoreCase does the same after lowercasing the input. When nothing matches, both
 * parse methods set kind to Standard and return false, so callers must test the return value and
 * not the out value.
 */
using System;

internal static class KindConverter
{
    public static string ToName(DocumentStyle.Kind kind)
    {
        // The order of the cases has no effect. Any value outside the named members, such as an
        // integer cast to Kind, reaches default and throws.
        switch (kind)
        {
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));

            case DocumentStyle.Kind.Standard:
                return StringDecoder2.GetString(1580301187);

            case DocumentStyle.Kind.Simple:
                return StringDecoder2.GetString(1580301224);

            case DocumentStyle.Kind.Advanced:
                return StringDecoder2.GetString(1580301247);

            case DocumentStyle.Kind.Extended:
                return StringDecoder2.GetString(1580300878);

            case DocumentStyle.Kind.Shaded:
                return StringDecoder2.GetString(1580300895);

            case DocumentStyle.Kind.Spaced:
                return StringDecoder2.GetString(1580300909);

            case DocumentStyle.Kind.Flat:
                return StringDecoder2.GetString(1580699529);

            // NotSpecified has no name in this direction, even though TryParse accepts a separate
            // string for it. So passing NotSpecified through ToName and then TryParse gives null,
            // then false with Standard.
            case DocumentStyle.Kind.NotSpecified:
                return null;
        }
    }

    /// <summary>
    /// The == operator on strings is ordinal and case-sensitive. A null input skips every
    /// comparison and ends in the Standard/false fallback.
    /// </summary>
    public static bool TryParse(string value, out DocumentStyle.Kind kind)
    {
        if (value != null)
        {
            if (value == StringDecoder2.GetString(1580301187))
            {
                kind = DocumentStyle.Kind.Standard;
                return true;
            }

            if (value == StringDecoder2.GetString(1580301224))
            {
                kind = DocumentStyle.Kind.Simple;
                return true;
            }

            if (value == StringDecoder2.GetString(1580301247))
            {
                kind = DocumentStyle.Kind.Advanced;
                return true;
            }

            if (value == StringDecoder2.GetString(1580300878))
            {
                kind = DocumentStyle.Kind.Extended;
                return true;
            }

            if (value == StringDecoder2.GetString(1580300895))
            {
                kind = DocumentStyle.Kind.Shaded;
                return true;
            }

            if (value == StringDecoder2.GetString(1580300909))
            {
                kind = DocumentStyle.Kind.Spaced;
                return true;
            }

            if (value == StringDecoder2.GetString(1580699529))
            {
                kind = DocumentStyle.Kind.Flat;
                return true;
            }

            if (value == StringDecoder2.GetString(1580666726))
            {
                kind = DocumentStyle.Kind.NotSpecified;
                return true;
            }
        }

        // The out parameter must be assigned on every path, so a failed parse still reports
        // Standard.
        kind = DocumentStyle.Kind.Standard;
        return false;
    }

    public static bool TryParseIgnoreCase(string value, out DocumentStyle.Kind kind)
    {
        // ToLower runs before any check and uses the current culture, so this method needs a
        // non-null input. The null test that follows only guards the comparisons.
        string text = value.ToLower();
        if (text != null)
        {
            if (text == StringDecoder2.GetString(1580301187))
            {
                kind = DocumentStyle.Kind.Standard;
                return true;
            }

            if (text == StringDecoder2.GetString(1580301224))
            {
                kind = DocumentStyle.Kind.Simple;
                return true;
            }

            if (text == StringDecoder2.GetString(1580301247))
            {
                kind = DocumentStyle.Kind.Advanced;
                return true;
            }

            if (text == StringDecoder2.GetString(1580300878))
            {
                kind = DocumentStyle.Kind.Extended;
                return true;
            }

            if (text == StringDecoder2.GetString(1580300895))
            {
                kind = DocumentStyle.Kind.Shaded;
                return true;
            }

            if (text == StringDecoder2.GetString(1580300909))
            {
                kind = DocumentStyle.Kind.Spaced;
                return true;
            }

            if (text == StringDecoder2.GetString(1580699529))
            {
                kind = DocumentStyle.Kind.Flat;
                return true;
            }

            if (text == StringDecoder2.GetString(1580666726))
            {
                kind = DocumentStyle.Kind.NotSpecified;
                return true;
            }
        }

        kind = DocumentStyle.Kind.Standard;
        return false;
    }
}
