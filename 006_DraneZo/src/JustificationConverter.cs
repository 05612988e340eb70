/*
 * Converts between the three Justification values and their string forms, using the same three
 * decoded strings in both directions.
 */
using System;
using DraneZo.Annotations;

internal sealed class JustificationConverter
{
    public static string FormatJustification(Justification a)
    {
        switch (a)
        {
            case Justification.Left:
                return StringDecoder2.GetString(1580725851);
            case Justification.Center:
                return StringDecoder2.GetString(1581205578);
            case Justification.Right:
                return StringDecoder2.GetString(1580719903);
            default:
                // Any other enum value, such as a cast integer outside the three cases, is
                // rejected.
                throw new NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    public static Justification ParseJustification(string a)
    {
        if (a == StringDecoder2.GetString(1580725851))
        {
            return Justification.Left;
        }
        if (a == StringDecoder2.GetString(1581205578))
        {
            return Justification.Center;
        }
        if (a == StringDecoder2.GetString(1580719903))
        {
            return Justification.Right;
        }
        // Unknown or null text falls back to Left rather than throwing, unlike
        // FormatJustification.
        return Justification.Left;
    }
}
