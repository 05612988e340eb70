/*
 * Decides whether a character code belongs to a class: with 8-byte pointers through a shifted
 * 64-bit mask over codes counted from '0', otherwise through a byte table where byte.MaxValue
 * means no match.
 */
using System;

static partial class CharClassTable2
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool IsMatch(int value)
    {
        if (IntPtr.Size is not 8)
            return LookupByte(value) is not byte.MaxValue;

        // Casting to uint turns codes below '0' into huge values, so they fail the range test
        // below.
        ulong idx = (uint)(value - '0');

        long lookup = -17875860044349952L << (int)idx;
        // vs is negative only when idx is below 64, so the sign test rejects codes that a masked
        // shift would otherwise wrap back into range.
        ulong vs = idx - 64;
        bool result = (lookup & (long)vs) < 0;

        return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static int LookupByte(int value)
    {
        ArraySlice<byte> table = GetTable();
        int distance = value;

        // Codes past the table end give byte.MaxValue, the same no-match value.
        if (distance >= table.Length())
            return byte.MaxValue;

        return table[value];
    }
}
