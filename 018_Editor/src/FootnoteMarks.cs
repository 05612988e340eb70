/*
 * Maps a one-based footnote number to a reference mark. Numbers one to four get one symbol each
 * from *, †, ‡, §. Later numbers take the symbol at the same place in that cycle and repeat it
 * once per pass. Numbers below one throw.
 */
using System;

/// <summary>
/// Provides the marks used for footnote references.
/// </summary>
internal static class FootnoteMarks
{
    /// <summary>
    /// Gets the footnote mark for the given footnote number.
    /// </summary>
    /// <param name="number">The one-based footnote number.</param>
    /// <returns>The footnote mark.</returns>
    internal static string GetFootnoteMark(int number)
    {
        if (number < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069203434));
        }

        if (number == 1)
        {
            return "*";
        }

        if (number == 2)
        {
            return "†";
        }

        if (number == 3)
        {
            return "‡";
        }

        if (number == 4)
        {
            return "§";
        }

        // Dividing by four picks both the symbol and the repeat count: 6 gives quotient 1 and
        // remainder 2, so "††", and 8 gives quotient 2 and remainder 0, so "§§".
        int remainder;
        int quotient = Math.DivRem(number, 4, out remainder);
        char symbol;
        if (remainder == 1)
        {
            symbol = '*';
        }
        else if (remainder == 2)
        {
            symbol = '†';
        }
        else if (remainder == 3)
        {
            symbol = '‡';
        }
        else if (remainder == 0)
        {
            symbol = '§';
        }
        else
        {
            throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069203421), number, quotient, remainder));
        }

        // A nonzero remainder means a pass the quotient hasn't counted, so one is added: 9 gives
        // quotient 2, remainder 1, and three asterisks.
        int count = quotient;
        if (remainder > 0)
        {
            count++;
        }

        return new string(symbol, count);
    }
}
