/*
 * Orders strings by raw UTF-16 code units through string.CompareOrdinal, and Instance is one
 * shared comparer.
 */
using System;
using System.Collections.Generic;

sealed class OrdinalComparer : IComparer<string>
{

    public static readonly IComparer<System.String> Instance = new OrdinalComparer();

    public int Compare(string x, string y)
    {
        return string.CompareOrdinal(x, y);
    }
}
