/*
 * Orders strings by length first. Strings of equal length are then ordered by an ordinal
 * comparison of their upper-cased forms, so letter case is ignored.
 */
using System.Collections.Generic;

internal sealed class LengthThenOrdinalComparer : IComparer<string>
{
    public int Compare(string a, string b)
    {
        int length = a.Length;
        int result = length.CompareTo(b.Length);
        if (result == 0)
        {
            return string.CompareOrdinal(a.ToUpper(), b.ToUpper());
        }
        return result;
    }
}
