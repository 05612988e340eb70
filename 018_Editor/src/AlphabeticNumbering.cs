/*
 * Converts a positive integer into a label of one or two characters picked from a resolved letter
 * string, lowercased when upperCase is false.
 */
using System;

internal static class AlphabeticNumbering
{
    internal static string ToAlphabetic(int number, bool upperCase)
    {
        if (number < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069202252));
        }

        string letters = StringResolver.GetString(-1069202367);
        string result;

        if (number <= 26)
        {
            result = letters[number - 1].ToString();
        }
        else
        {
            // Above 26 the number splits into two base-26 digits, and an exact multiple borrows
            // one: 52 gives high 1 and low 26, which picks characters 0 and 25.
            int high = Math.DivRem(number, 26, out int low);
            if (low == 0)
            {
                high--;
                low = 26;
            }

            result = letters[high - 1].ToString() + letters[low - 1].ToString();
        }

        return upperCase ? result : result.ToLowerInvariant();
    }
}
