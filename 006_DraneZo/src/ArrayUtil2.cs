using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

[DebuggerStepThrough]
internal static class ArrayUtil2
{
    /// <summary>
    /// A zero-length array cannot be written to, so this one instance can be shared by every
    /// caller.
    /// </summary>
    public static readonly byte[] Empty = new byte[0];

    /// <summary>
    /// A null argument throws NullReferenceException. Arrays of different lengths are unequal
    /// without any element being read.
    /// </summary>
    public static bool CharArraysEqual(char[] first, char[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool ByteArraysEqual(byte[] first, byte[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool IntArraysEqual(int[] first, int[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool FloatArraysEqual(float[] first, float[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            // The != comparison treats NaN as unequal to itself, so arrays holding NaN never
            // match. It also treats 0.0 and -0.0 as equal.
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static string ToHex(byte[] bytes)
    {
        if (bytes == null)
        {
            return StringTable.amnu(-293180593);
        }
        return ToHexRange(bytes, 0, bytes.Length);
    }

    public static string ToHexRange(byte[] bytes, int offset, int count)
    {
        if (bytes == null)
        {
            return StringTable.amnu(-293180593);
        }
        StringBuilder builder = new StringBuilder();
        // There is no bounds check. Reading past the end throws IndexOutOfRangeException, and a
        // count of zero or less yields an empty string.
        for (; count > 0; count--)
        {
            builder.AppendFormat(StringTable.amnu(-293180606), bytes[offset]);
            offset++;
        }
        return builder.ToString();
    }

    public static string FloatArrayToString(float[] values)
    {
        // Ten characters per value is only a presize guess. The builder grows as needed.
        StringBuilder builder = new StringBuilder(values.Length * 10);
        builder.Append('[');
        bool first = true;
        foreach (float value in values)
        {
            if (!first)
            {
                builder.Append(StringTable.amnu(-293219838));
            }
            else
            {
                first = false;
            }
            // Append(float) formats with the current culture, so the decimal separator may be a
            // comma.
            builder.Append(value);
        }
        builder.Append(']');
        return builder.ToString();
    }

    public static int BinarySearch(int[] values, int start, int length, int key)
    {
        int low = start;
        // The range start..start+length-1 must be sorted ascending. With duplicates, any matching
        // index may be returned.
        int high = start + length - 1;
        while (low <= high)
        {
            int middle = low + high >> 1;
            int value = values[middle];
            if (value == key)
            {
                return middle;
            }
            if (value < key)
            {
                low = middle + 1;
            }
            else
            {
                high = middle - 1;
            }
        }
        // A miss returns the complement of the insertion point. For example, searching 5 in
        // {1,3,7} ends with low 2 and returns ~2, which is -3.
        return ~low;
    }

    /// <summary>
    /// Writes in order, so overrunning the array throws after the earlier bytes have already been
    /// set.
    /// </summary>
    public static void FillBytes(byte[] bytes, byte value, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            bytes[i + offset] = value;
        }
    }

    /// <summary>
    /// Both arrays must hold at least count elements. A count of zero or less returns true.
    /// </summary>
    public static bool PrefixEquals(byte[] first, byte[] second, int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static void AssertCharsEqual(char[] expected, char[] actual)
    {
        for (int length = Math.Min(expected.Length, actual.Length), i = 0; i < length; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.amnu(-293180592), i, expected[i], actual[i]));
            }
        }
        // A differing element is reported before a length difference, so the first mismatched
        // index wins when both occur.
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.amnu(-293180501), expected.Length, actual.Length));
        }
    }

    public static void AssertBytesEqual(byte[] expected, byte[] actual)
    {
        for (int length = Math.Min(expected.Length, actual.Length), i = 0; i < length; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.amnu(-293180592), i, expected[i], actual[i]));
            }
        }
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.amnu(-293180501), expected.Length, actual.Length));
        }
    }

    public static void AssertShortsEqual(short[] expected, short[] actual)
    {
        for (int length = Math.Min(expected.Length, actual.Length), i = 0; i < length; i++)
        {
            if (expected[i] != actual[i])
            {
                throw new InvalidOperationException(string.Format(StringTable.amnu(-293180592), i, expected[i], actual[i]));
            }
        }
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.amnu(-293180501), expected.Length, actual.Length));
        }
    }

    public static void AssertFloatsWithin(float[] expected, float[] actual, float tolerance)
    {
        for (int length = Math.Min(expected.Length, actual.Length), i = 0; i < length; i++)
        {
            if (Math.Abs(expected[i] - actual[i]) > tolerance)
            {
                throw new InvalidOperationException(string.Format(StringTable.amnu(-293180453), i, expected[i], actual[i], tolerance));
            }
        }
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.amnu(-293180501), expected.Length, actual.Length));
        }
    }

    public static void CompareBytes(byte[] expected, byte[] actual)
    {
        if (expected.Length != actual.Length)
        {
            throw new InvalidOperationException(string.Format(StringTable.amnu(-293180501), expected.Length, actual.Length));
        }
    }

    public static byte[] CopyPrefix(byte[] source, int length)
    {
        // The result always has the requested length. A shorter source leaves the tail zero, e.g.
        // 3 source bytes and length 5 leave the last 2 at zero. A negative length throws
        // OverflowException.
        byte[] result = new byte[length];
        if (length > source.Length)
        {
            length = source.Length;
        }
        Array.Copy(source, result, length);
        return result;
    }

    public static int[] ToIntArray(IList<int> values)
    {
        // Copies into a new array, so later changes to the list do not show in the result.
        int[] result = new int[values.Count];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = values[i];
        }
        return result;
    }
}
