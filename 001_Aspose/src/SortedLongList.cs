/*
 * Keeps longs in ascending order in a growable array, of which only the first count slots are in
 * use. Insertions go through AddSorted, which finds the slot by binary search, refuses a value
 * already present and shifts later items up. Lookups use Array.BinarySearch over the used part, so
 * a negative result encodes the insertion point.
 */
using System;
using System.Runtime.CompilerServices;

#nullable enable
internal sealed class SortedLongList
{
    private long[] items;
    private int count;
    public SortedLongList()
    {
        items = new long[8];
    }

    public SortedLongList(int capacity)
    {
        items = new long[capacity];
    }

    public int GetCount()
    {
        return count;
    }

    [IndexerName("cjpm")]
    public long this[int index] => items[index];
    internal void Reset()
    {
        count = 0;
        items = new long[8];
    }

    internal void ResetWithCapacity(int capacity)
    {
        count = 0;
        items = new long[capacity];
    }

    internal void Clear()
    {
        count = 0;
    }

    public int Add(long value)
    {
        return AddSorted(value, 0, count);
    }

    public int AddSorted(long value, int start, int length)
    {
        // For a missing value Array.BinarySearch returns the complement of the insertion point, so
        // -r-1 is that point. A value found at i gives -i-1, which is returned without inserting.
        // Example: adding 7 to [2,5,9] returns 2 and gives [2,5,7,9], but adding 5 returns -2. A
        // length of 0, or a start at or past count, skips the search and uses start or count. A
        // negative length searches up to count.
        var index = length == 0
            ? start
            : start >= count ? count : -Array.BinarySearch(items, start, length < 0 ? count - start : length, value) - 1;
        if (index < 0)
        {
            return index;
        }

        if (index == count)
        {
            if (items.Length == count)
            {
                // Capacity doubles with a floor of 8, so a list built with capacity 0 grows to 8.
                var grown = new long[Math.Max(count << 1, 8)];
                Array.Copy(items, 0, grown, 0, count);
                items = grown;
            }
        }
        else
        {
            if (items.Length == count)
            {
                var grown = new long[Math.Max(count << 1, 8)];
                if (index > 0)
                {
                    Array.Copy(items, 0, grown, 0, index);
                }

                Array.Copy(items, index, grown, index + 1, count - index);
                items = grown;
            }
            else
            {
                Array.Copy(items, index, items, index + 1, count - index);
            }
        }

        items[index] = value;
        count++;
        return index;
    }

    public int IndexOf(long value)
    {
        if (count < 1)
        {
            return -1;
        }

        return Array.BinarySearch(items, 0, count, value);
    }

    public int IndexOfRange(long value, int start, int length)
    {
        if (count < 1)
        {
            return -1;
        }

        if (start >= count)
        {
            return -count - 1;
        }

        if (length == 0)
        {
            return -start - 1;
        }

        return Array.BinarySearch(items, start, length < 0 ? count - start : length, value);
    }

    public long[] ToArray(bool allowShared)
    {
        if (allowShared && count == items.Length)
        {
            return items;
        }

        var result = new long[count];
        Array.Copy(items, 0, result, 0, count);
        return result;
    }
}
