using System;

/// <summary>
/// Set of chars stored as a bool table that spans only min to max. A lookup costs one subtraction
/// and one bounds check.
/// </summary>
internal sealed class CharSet2<T>
{
    private readonly bool[] members;

    private readonly char min;

    private readonly char max;

    /// <summary>
    /// Example: 'a', 'c' and 'z' give min 97 and max 122, so the table has 26 entries with slots 0,
    /// 2 and 25 set. With no chars the table is empty.
    /// </summary>
    internal CharSet2(ArraySlice<char> chars)
    {
        min = char.MaxValue;
        max = '\0';
        ArraySlice<char>.Enumerator2 enumerator = chars.GetEnumerator();
        while (enumerator.MoveNext())
        {
            char c = enumerator.Current();
            min = (char)Math.Min((ushort)min, (ushort)c);
            max = (char)Math.Max((ushort)max, (ushort)c);
        }

        members = new bool[Math.Max(0, max - min + 1)];
        enumerator = chars.GetEnumerator();
        while (enumerator.MoveNext())
        {
            char c2 = enumerator.Current();
            members[c2 - min] = true;
        }
    }

    public bool Contains(char c)
    {
        // A char below min wraps to a large unsigned value, so one comparison rejects both sides.
        // For example, '0' against min 'a' gives 48 - 97 = -49, read as 4294967247.
        uint offset = (uint)(c - min);
        bool[] array = members;
        return offset < array.Length && array[offset];
    }
}
