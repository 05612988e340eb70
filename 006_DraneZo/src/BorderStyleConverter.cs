/*
 * Converts the five annotation border styles to two separate sets of decoded strings, a name and a
 * code, and parses text back into a style. ParseBorderStyle accepts the strings produced by
 * FormatBorderStyleCode and one-letter upper-case codes, not the strings from
 * FormatBorderStyleName. All three methods work only from fixed switch tables and keep no state.
 */
using System;
using DraneZo.Annotations;

/// <summary>
///     Util class for annotation border style.
/// </summary>
internal static class BorderStyleConverter
{
    /// <summary>
    /// Maps each style to its own decoded name string, which differs from the code string returned
    /// for the same style. Any value outside the five named cases, such as an integer cast to
    /// BorderStyle, falls through to the NotSupportedException.
    /// </summary>
    public static string FormatBorderStyleName(BorderStyle annotationBorderStyle)
    {
        switch (annotationBorderStyle)
        {
            case BorderStyle.Solid:
            {
                return StringDecoder2.GetString(1580566002);
            }

            case BorderStyle.Dashed:
            {
                return StringDecoder2.GetString(1580717241);
            }

            case BorderStyle.Beveled:
            {
                return StringDecoder2.GetString(1580727562);
            }

            case BorderStyle.Inset:
            {
                return StringDecoder2.GetString(1580727643);
            }

            case BorderStyle.Underline:
            {
                return StringDecoder2.GetString(1580565890);
            }
        }

        throw new NotSupportedException(StringDecoder2.GetString(1581219492));
    }
    /// <summary>
    /// Returns the code string that ParseBorderStyle compares against, so a style written here and
    /// parsed back keeps its value. Unknown values throw, as in FormatBorderStyleName.
    /// </summary>
    internal static string FormatBorderStyleCode(BorderStyle annotationBorderStyle)
    {
        switch (annotationBorderStyle)
        {
            case BorderStyle.Solid:
            {
                return StringDecoder2.GetString(1580722376);
            }

            case BorderStyle.Dashed:
            {
                return StringDecoder2.GetString(1580411725);
            }

            case BorderStyle.Beveled:
            {
                return StringDecoder2.GetString(1581218674);
            }

            case BorderStyle.Inset:
            {
                return StringDecoder2.GetString(1580722406);
            }

            case BorderStyle.Underline:
            {
                return StringDecoder2.GetString(1580697638);
            }
        }

        throw new NotSupportedException(StringDecoder2.GetString(1581219492));
    }
    /// <summary>
    ///     Get border style from a string.
    /// </summary>
    public static BorderStyle ParseBorderStyle(string source)
    {
        // A null source skips all matching and ends in the Solid fallback instead of throwing.
        if (source != null)
        {
            // Switching on length first means each candidate is compared only when its length
            // fits. A decoded code therefore matches only if its length equals its case label.
            switch (source.Length)
            {
                case 4:
                {
                    if (source == StringDecoder2.GetString(1580411725))
                    {
                        return BorderStyle.Dashed;
                    }

                    break;
                }

                case 9:
                {
                    if (source == StringDecoder2.GetString(1580697638))
                    {
                        return BorderStyle.Underline;
                    }

                    break;
                }

                case 5:
                {
                    // Two codes share length 5, so the first character picks which one to compare.
                    // The comparison is ordinal and case-sensitive, so an input starting with
                    // another letter returns the fallback.
                    switch (source[0])
                    {
                        case 'i':
                        {
                            if (source == StringDecoder2.GetString(1580722406))
                            {
                                return BorderStyle.Inset;
                            }

                            break;
                        }

                        case 's':
                        {
                            if (source == StringDecoder2.GetString(1580722376))
                            {
                                return BorderStyle.Solid;
                            }

                            break;
                        }
                    }

                    break;
                }

                // Accepts one upper-case letter per style. For example, "B" gives Beveled and "b"
                // falls through to Solid.
                case 1:
                {
                    switch (source[0])
                    {
                        case 'S':
                            return BorderStyle.Solid;
                        case 'D':
                            return BorderStyle.Dashed;
                        case 'B':
                            return BorderStyle.Beveled;
                        case 'I':
                            return BorderStyle.Inset;
                        case 'U':
                            return BorderStyle.Underline;
                    }

                    break;
                }

                case 8:
                {
                    if (source == StringDecoder2.GetString(1581218674))
                    {
                        return BorderStyle.Beveled;
                    }

                    break;
                }
            }
        }

        // Null, unknown or mismatched input all quietly become Solid rather than raising an error,
        // unlike the format methods.
        return BorderStyle.Solid;
    }
}
