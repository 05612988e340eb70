/*
 * Converts between LineEnding values and symbol strings, using the same lookup key for each value
 * in both directions, so a symbol made by ToSymbol maps back to the same value in FromSymbol.
 */
using System;
using DraneZo.Annotations;

internal sealed class LineEndingConverter
{
    /// <summary>
    /// Each listed LineEnding maps to its own table string, and any other value, such as an
    /// undefined integer cast to the enum, throws NotSupportedException.
    /// </summary>
    public static string ToSymbol(LineEnding ending)
    {
        switch (ending)
        {
            case LineEnding.None:
                return StringTable5.Lookup(-844767642);
            case LineEnding.Square:
                return StringTable5.Lookup(-845079303);
            case LineEnding.Circle:
                return StringTable5.Lookup(-844189628);
            case LineEnding.Diamond:
                return StringTable5.Lookup(-844184616);
            case LineEnding.OpenArrow:
                return StringTable5.Lookup(-844184598);
            case LineEnding.ClosedArrow:
                return StringTable5.Lookup(-844184582);
            case LineEnding.Butt:
                return StringTable5.Lookup(-844184696);
            case LineEnding.ROpenArrow:
                return StringTable5.Lookup(-844184675);
            case LineEnding.RClosedArrow:
                return StringTable5.Lookup(-844184660);
            case LineEnding.Slash:
                return StringTable5.Lookup(-844184647);
            default:
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }

    /// <summary>
    /// Compares the symbol with the keys ToSymbol uses, in enum order, and returns the first match.
    /// </summary>
    public static LineEnding FromSymbol(string symbol)
    {
        if (symbol != null)
        {
            if (symbol == StringTable5.Lookup(-844767642))
                return LineEnding.None;
            if (symbol == StringTable5.Lookup(-845079303))
                return LineEnding.Square;
            if (symbol == StringTable5.Lookup(-844189628))
                return LineEnding.Circle;
            if (symbol == StringTable5.Lookup(-844184616))
                return LineEnding.Diamond;
            if (symbol == StringTable5.Lookup(-844184598))
                return LineEnding.OpenArrow;
            if (symbol == StringTable5.Lookup(-844184582))
                return LineEnding.ClosedArrow;
            if (symbol == StringTable5.Lookup(-844184696))
                return LineEnding.Butt;
            if (symbol == StringTable5.Lookup(-844184675))
                return LineEnding.ROpenArrow;
            if (symbol == StringTable5.Lookup(-844184660))
                return LineEnding.RClosedArrow;
            if (symbol == StringTable5.Lookup(-844184647))
                return LineEnding.Slash;
        }
        // A null symbol, or one that matches no key, falls through to None, so unknown input is
        // not an error here, unlike in ToSymbol.
        return LineEnding.None;
    }
}
