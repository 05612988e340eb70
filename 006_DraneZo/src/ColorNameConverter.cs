/*
 * Maps the four ColorsOfCMYK members to decoded string names and back. Both directions use the
 * same four decoded keys, so a round trip returns the original value.
 */
using System;
using DraneZo.Annotations;

internal sealed class ColorNameConverter
{
    public static string ColorToName(ColorsOfCMYK color)
    {
        switch (color)
        {
            case ColorsOfCMYK.Cyan:
                return StringDecoder2.GetString(1580682334);

            case ColorsOfCMYK.Magenta:
                return StringDecoder2.GetString(1580682886);

            case ColorsOfCMYK.Yellow:
                return StringDecoder2.GetString(1580718538);

            case ColorsOfCMYK.Black:
                return StringDecoder2.GetString(1580718449);

            // Any other value, such as an undefined integer cast to the enum, throws
            // NotSupportedException.
            default:
                throw new NotSupportedException(StringDecoder2.GetString(1581218713));
        }
    }

    /// <summary>
    /// String equality here is ordinal and case-sensitive, so names that differ only in case are
    /// not recognized. Any name matching none of the four keys throws below.
    /// </summary>
    public static ColorsOfCMYK NameToColor(string color)
    {
        if (color == StringDecoder2.GetString(1580682334))
            return ColorsOfCMYK.Cyan;
        if (color == StringDecoder2.GetString(1580682886))
            return ColorsOfCMYK.Magenta;
        if (color == StringDecoder2.GetString(1580718538))
            return ColorsOfCMYK.Yellow;
        if (color == StringDecoder2.GetString(1580718449))
            return ColorsOfCMYK.Black;
        throw new NotSupportedException(StringDecoder2.GetString(1581218713));
    }
}
