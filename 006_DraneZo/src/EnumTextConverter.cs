using System;

/// <summary>
/// Provides static methods to convert <see cref="LineStyle6.CapStyle" /> to and from <see cref="T:System.String" />.
/// </summary>
internal static class EnumTextConverter
{
    /// <summary>
    /// Returns a string representation for the specified <see cref="LineStyle6.CapStyle" /> value.
    /// </summary>
    /// <param name="providedLineJoinType">The value to convert.</param>
    /// <returns>The text of the value, or null for <see cref="LineStyle6.CapStyle.Inherit" />.</returns>
    /// <exception cref="T:System.ArgumentException">value is not a valid <see cref="LineStyle6.CapStyle" /> value.</exception>
    public static string ToDisplayName(LineStyle6.CapStyle providedLineJoinType)
    {
        // Inherit maps to null because it has no text of its own; TryParseExact still accepts a
        // 10-character name for it.
        switch (providedLineJoinType)
        {
            case LineStyle6.CapStyle.Butt:
            {
                return StringDecoder2.GetString(1580719223);
            }

            case LineStyle6.CapStyle.Round:
            {
                return StringDecoder2.GetString(1580725851);
            }

            case LineStyle6.CapStyle.Square:
            {
                return StringDecoder2.GetString(1580718322);
            }

            case LineStyle6.CapStyle.Triangle:
            {
                return StringDecoder2.GetString(1580719903);
            }

            case LineStyle6.CapStyle.Diamond:
            {
                return StringDecoder2.GetString(1580449328);
            }

            case LineStyle6.CapStyle.Arrow:
            {
                return StringDecoder2.GetString(1580672223);
            }

            case LineStyle6.CapStyle.Circle:
            {
                return StringDecoder2.GetString(1580718622);
            }

            case LineStyle6.CapStyle.Inherit:
            {
                return null;
            }

            default:
            {
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
            }
        }
    }

    /// <summary>
    /// Converts a string to a <see cref="LineStyle6.CapStyle" /> value if possible.
    /// </summary>
    /// <param name="providedLineJoinType">The string to parse.</param>
    /// <param name="resultValue">The <see cref="LineStyle6.CapStyle" /> value if the parsing succeeded.</param>
    /// <returns>True if the parsing succeeded, otherwise false.</returns>
    public static bool TryParseExact(string providedLineJoinType, out LineStyle6.CapStyle resultValue)
    {
        if (providedLineJoinType != null)
        {
            // Switching on length and then one character rejects most inputs before any full
            // string comparison.
            switch (providedLineJoinType.Length)
            {
                case 5:
                {
                    char a = providedLineJoinType[0];
                    // The first-character tests filter before the full comparison; if a test does
                    // not match the decoded name, that value can never parse.
                    if (a == 'c' && providedLineJoinType == StringDecoder2.GetString(1580719223))
                    {
                        resultValue = LineStyle6.CapStyle.Butt;
                        return true;
                    }

                    if (a == 'r' && providedLineJoinType == StringDecoder2.GetString(1580719903))
                    {
                        resultValue = LineStyle6.CapStyle.Triangle;
                        return true;
                    }

                    break;
                }

                case 4:
                {
                    char a = providedLineJoinType[1];
                    if (a == 'e' && providedLineJoinType == StringDecoder2.GetString(1580725851))
                    {
                        resultValue = LineStyle6.CapStyle.Round;
                        return true;
                    }

                    if (a == 'i' && providedLineJoinType == StringDecoder2.GetString(1580718622))
                    {
                        resultValue = LineStyle6.CapStyle.Circle;
                        return true;
                    }

                    break;
                }

                case 6:
                    if (providedLineJoinType == StringDecoder2.GetString(1580718322))
                    {
                        resultValue = LineStyle6.CapStyle.Square;
                        return true;
                    }

                    break;

                case 7:
                    if (providedLineJoinType == StringDecoder2.GetString(1580449328))
                    {
                        resultValue = LineStyle6.CapStyle.Diamond;
                        return true;
                    }

                    break;

                case 3:
                    if (providedLineJoinType == StringDecoder2.GetString(1580672223))
                    {
                        resultValue = LineStyle6.CapStyle.Arrow;
                        return true;
                    }

                    break;

                case 10:
                    if (providedLineJoinType == StringDecoder2.GetString(1580666726))
                    {
                        resultValue = LineStyle6.CapStyle.Inherit;
                        return true;
                    }

                    break;
            }
        }

        // Butt is only a placeholder on failure; callers must check the returned bool.
        resultValue = LineStyle6.CapStyle.Butt;
        return false;
    }

    /// <summary>
    /// Converts a string to a <see cref="LineStyle6.CapStyle" /> value if possible, ignoring the case of the string.
    /// </summary>
    /// <param name="providedLineJoinType">The value to parse.</param>
    /// <param name="resultValue">The parsed <see cref="LineStyle6.CapStyle" /> value if the value is valid.</param>
    /// <returns>True if the parsing succeeded, otherwise false.</returns>
    public static bool TryParseIgnoreCase(string providedLineJoinType, out LineStyle6.CapStyle resultValue)
    {
        // Lowercasing uses the current culture, so results can vary by culture; null passes
        // through and fails.
        string s = providedLineJoinType?.ToLower();
        return TryParseExact(s, out resultValue);
    }
}
