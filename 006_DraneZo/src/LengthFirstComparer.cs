using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// String comparer that orders by length first
/// </summary>
internal sealed class LengthFirstComparer : IComparer<string>
{
    /// <summary>
    /// Compares strings by length, then by their upper-case ordinal value
    /// </summary>
    /// <param name="first">first string</param>
    /// <param name="second">second string</param>
    /// <returns>
    /// negative if first &lt; second
    /// 0 if first == second
    /// positive if first &gt; second
    /// </returns>
    public int Compare(string first, string second)
    {
        // Shorter strings always sort first, whatever their content, so "Z" comes before "aa".
        int result = first.Length.CompareTo(second.Length);
        if (result == 0)
            return String.CompareOrdinal(first.ToUpper(), second.ToUpper());
        return result;
    }
}
