/*
 * Static helpers for arrays. They cover equality tests that return bool, checks that throw
 * InvalidOperationException naming the first differing index, a binary search over a slice,
 * filling and copying bytes, text formatting of byte and float arrays, and converting ArrayList
 * contents to typed arrays. Every message and format string comes from StringTable, so the wording
 * depends on those entries. Apart from ToHexString, no method checks for null arrays, so a null
 * argument fails with the runtime's own exception.
 */
using System.Text;
using System;
[System.Diagnostics.DebuggerStepThrough]
internal sealed class ArrayHelper2
{
    /// <summary>
    /// Private so the class is used only through its static members.
    /// </summary>
    private ArrayHelper2()
    {
    }

    /// <summary>
    /// Lengths are compared first, so arrays of different sizes return false without reading any
    /// element, and two empty arrays are equal.
    /// </summary>
    public static bool ArrayEquals(char[] first, char[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }

        for (int index = 0; index < first.Length; index++)
        {
            if (first[index] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    public static bool ArrayEquals(byte[] first, byte[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }

        for (int index = 0; index < first.Length; index++)
        {
            if (first[index] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    public static bool ArrayEquals(int[] first, int[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }

        for (int index = 0; index < first.Length; index++)
        {
            if (first[index] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the != operator, so a NaN element never matches anything, not even NaN, while 0.0f and
    /// -0.0f count as equal.
    /// </summary>
    public static bool ArrayEquals(float[] first, float[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }

        for (int index = 0; index < first.Length; index++)
        {
            if (first[index] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    public static string ToHexString(byte[] data)
    {
        // A null array yields a fixed string from the table instead of throwing.
        if (data != null)
        {
            return ToHexString(data, 0, data.Length);
        }

        return StringTable.GetString2(-231460584);
    }

    public static string ToHexString(byte[] data, int offset, int count)
    {
        if (data == null)
        {
            return StringTable.GetString2(-231460584);
        }

        StringBuilder stringBuilder = new StringBuilder();
        // count serves as the loop counter while offset walks forward. A count of zero or less
        // yields an empty string, and a range past the array end throws IndexOutOfRangeException.
        for (; count > 0; count--)
        {
            stringBuilder.AppendFormat(StringTable.GetString2(-231460589), data[offset]);
            offset++;
        }

        return stringBuilder.ToString();
    }

    public static string ToFloatString(float[] values)
    {
        // Ten characters per element is only a starting capacity; the builder grows as needed.
        StringBuilder stringBuilder = new StringBuilder(values.Length * 10);
        stringBuilder.Append('[');
        // flag marks the first element, so the separator goes only between elements: {1, 2.5}
        // gives '[', '1', separator, '2.5', ']', and an empty array gives "[]". Each float is
        // appended in the current culture's format.
        bool flag = true;
        float[] array = values;
        for (int i = 0; i < array.Length; i++)
        {
            float value = array[i];
            if (!flag)
            {
                stringBuilder.Append(StringTable.GetString2(-231417499));
            }
            else
            {
                flag = false;
            }

            stringBuilder.Append(value);
        }

        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Searches the slice array[start .. start+length-1], which must be sorted ascending. It
    /// returns the index of a match, or the bitwise complement of the insertion point when the
    /// value is absent, as Array.BinarySearch does.
    /// </summary>
    public static int BinarySearch(int[] array, int start, int length, int value)
    {
        int low = start;
        int high = start + length - 1;
        while (low <= high)
        {
            // Shift binds more loosely than +, so this is (low + high) / 2.
            int middle = low + high >> 1;
            int current = array[middle];
            if (current == value)
            {
                return middle;
            }

            if (current < value)
            {
                low = middle + 1;
            }
            else
            {
                high = middle - 1;
            }
        }

        // Example: array {1, 3, 5}, start 0, length 3, value 4. Middle 1 holds 3, so low becomes
        // 2. Middle 2 holds 5, so high becomes 1. The loop ends and ~2 = -3 is returned; the
        // caller gets back 2 with ~result.
        return ~low;
    }

    public static void FillBytes(byte[] buffer, byte value, int offset, int count)
    {
        for (int index = 0; index < count; index++)
        {
            // Writes buffer[offset] through buffer[offset + count - 1]; a count of 0 writes
            // nothing.
            buffer[index + offset] = value;
        }
    }

    public static bool ArrayEqualsPrefix(byte[] first, byte[] second, int count)
    {
        // Only the first count positions are compared, so elements past count are ignored, and a
        // count larger than either array throws.
        for (int index = 0; index < count; index++)
        {
            if (first[index] != second[index])
            {
                return false;
            }
        }

        return true;
    }

    public static void AssertArraysEqual(char[] expected, char[] actual)
    {
        // Mismatches inside the shared length are reported before any length difference: {'a','b'}
        // against {'a','c','d'} fails at index 1, not on length.
        int count = Math.Min(expected.Length, actual.Length);
        for (int i = 0; i < count; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460383), i, expected[i], actual[i]));
            }
        }

        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460428), expected.Length, actual.Length));
        }
    }

    public static void AssertArraysEqual(byte[] expected, byte[] actual)
    {
        int count = Math.Min(expected.Length, actual.Length);
        for (int i = 0; i < count; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460383), i, expected[i], actual[i]));
            }
        }

        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460428), expected.Length, actual.Length));
        }
    }

    /// <summary>
    /// Despite its name, this overload returns nothing and throws on a mismatch, like the assert
    /// methods.
    /// </summary>
    public static void ArrayEquals(short[] expected, short[] actual)
    {
        int count = Math.Min(expected.Length, actual.Length);
        for (int i = 0; i < count; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460383), i, expected[i], actual[i]));
            }
        }

        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460428), expected.Length, actual.Length));
        }
    }

    public static void AssertFloatsWithin(float[] expected, float[] actual, float tolerance)
    {
        int count = Math.Min(expected.Length, actual.Length);
        for (int j = 0; j < count; j++)
        {
            // Fails only when the absolute difference exceeds tolerance, so a difference exactly
            // equal to tolerance passes. A NaN difference compares false and also passes.
            if (Math.Abs(expected[j] - actual[j]) > tolerance)
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460764), j, expected[j], actual[j], tolerance));
            }
        }

        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460428), expected.Length, actual.Length));
        }
    }

    public static void AssertBytesEqual(byte[] expected, byte[] actual)
    {
        // Unlike the other asserts, this one checks length before any element, and element
        // mismatches use a separate message entry.
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460428), expected.Length, actual.Length));
        }

        for (int i = 0; i < expected.Length; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231460806), i, expected[i], actual[i]));
            }
        }
    }

    public static byte[] CopyOfBytes(byte[] source, int length)
    {
        // The result always has the requested length. When source is shorter, only source.Length
        // bytes are copied and the rest stays zero: 3 source bytes with length 5 give 3 copied
        // bytes and 2 zeros.
        byte[] array = new byte[length];
        if (length > source.Length)
        {
            length = source.Length;
        }

        Array.Copy(source, array, length);
        return array;
    }

    public static int[] ToIntArray(System.Collections.ArrayList list)
    {
        int[] array = new int[list.Count];
        for (int i = 0; i < array.Length; i++)
        {
            // Unboxing needs the exact boxed type, so an element holding a long or a string throws
            // InvalidCastException.
            array[i] = (int)list[i];
        }

        return array;
    }

    public static long[] ToLongArray(System.Collections.ArrayList list)
    {
        long[] array = new long[list.Count];
        for (int i = 0; i < array.Length; i++)
        {
            // Likewise, a boxed int throws InvalidCastException here; it is not widened to long.
            array[i] = (long)list[i];
        }

        return array;
    }
}
