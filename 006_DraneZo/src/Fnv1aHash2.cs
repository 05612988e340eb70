/*
 * Computes a 32-bit FNV-1a hash over the characters of a string, a char slice or a StringBuilder.
 * Every overload starts from OffsetBasis and, for each char in order, XORs the whole 16-bit char
 * into the hash and then multiplies by Prime, so empty input yields OffsetBasis itself.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal static class Fnv1aHash2
{
    /// <summary>
    /// The standard 32-bit FNV offset basis, written as a signed int so the arithmetic stays in
    /// int.
    /// </summary>
    private const int OffsetBasis = -2128831035;

    private const int Prime = 16777619;

    internal static int ComputeHash(ArraySlice<char> str)
    {
        var hash = OffsetBasis;
        return Accumulate(hash, str);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static int ComputeHash(string str)
    {
        var hash = OffsetBasis;
        return Accumulate(hash, str);
    }

    internal static int ComputeHash(StringBuilder str)
    {
        var hash = OffsetBasis;
        int length = str.Length;
        for (int i = 0; i < length; ++i)
        {
            hash = (hash ^ str[i]) * Prime;
        }

        return hash;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
    private static int Accumulate(int hash, string str)
    {
        // The multiply overflows on almost every step; unchecked keeps the wraparound even in a
        // checked build.
        unchecked
        {
            foreach (char code in str)
            {
                hash = (hash ^ code) * Prime;
            }
        }


        return hash;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
    private static int Accumulate(int hash, ArraySlice<char> str)
    {
        unchecked
        {
            for (int i = 0; i < str.Length(); ++i)
            {
                hash = (hash ^ str[i]) * Prime;
            }
        }


        return hash;
    }
}
