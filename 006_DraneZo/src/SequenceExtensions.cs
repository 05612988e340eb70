/*
 * Extension methods on CharSequence for element-by-element equality and whitespace trimming; Trim
 * passes the result of TrimStart into TrimEnd.
 */
using System;

internal static class SequenceExtensions
{
    public static bool EqualsElementwise<T>(this CharSequence? first, CharSequence? second)
        where T : IEquatable<T>
    {
        var firstLength = first!.dviu();
        var secondLength = second!.dviu();
        // Differing dviu results end the comparison before any element is indexed.
        if (firstLength != secondLength)
        {
            return false;
        }

        for (int index = 0; index < firstLength; index++)
        {
            if (!first[index].Equals(second[index]))
            {
                return false;
            }
        }

        return true;
    }

    public static CharSequence Trim(this CharSequence sequence)
    {
        CharSequence source = sequence; return TrimEnd(TrimStart(source));
    }

    public static CharSequence TrimStart(this CharSequence sequence)
    {
        var index = 0;
        // Stops at the first non-whitespace position; if there is none, index equals dviu() and
        // that value goes to dviw.
        for (; index < sequence.dviu(); index++)
        {
            if (!char.IsWhiteSpace(sequence[index]))
            { break; }
        }

        return sequence.dviw(index);
    }

    public static CharSequence TrimEnd(this CharSequence sequence)
    {
        var index = sequence.dviu() - 1;
        for (; index >= 0; index--)
        {
            if (!char.IsWhiteSpace(sequence[index]))
            { break; }
        }

        // When every character is whitespace the loop leaves index at -1, so dviw receives 0 and
        // 0.
        return sequence.dviw(0, index + 1);
    }
}
