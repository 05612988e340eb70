/*
 * Static array helpers: element-by-element equality tests for several element types, hex
 * formatting through a pooled StringBuilder, binary search over a slice of a sorted int array,
 * fill, prefix comparison, assertion checks that throw InvalidOperationException, zero-padding
 * truncation and list-to-array copying. The methods share no state beyond the two read-only empty
 * arrays and the decoded message and format strings. Only the ToHexString overloads test for a
 * null array; the other methods throw NullReferenceException when given one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

[DebuggerStepThrough]
internal static class ArrayUtil
{
    /// <summary>
    /// Shared zero-length arrays that callers can hand out instead of allocating; with no elements,
    /// sharing them cannot leak changes between users.
    /// </summary>
    public static readonly byte[] EmptyBytes = new byte[0];

    public static readonly string[] EmptyStrings = new string[0];

    /// <summary>
    /// Unequal lengths fail at once; otherwise the loop returns true when the index passes the end
    /// and breaks to false at the first differing char, so two empty arrays are equal.
    /// </summary>
    public static bool ArrayEquals(char[] a, char[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        int num = 0;
        while (true)
        {
            if (num >= a.Length)
            {
                return true;
            }
            if (a[num] != b[num])
            {
                break;
            }
            num++;
        }
        return false;
    }

    public static bool ArrayEquals(byte[] a, byte[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool ArrayEquals(int[] a, int[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Uses float !=, so 0.0f and -0.0f count as equal, while a NaN makes the arrays unequal even
    /// when both hold NaN at the same index.
    /// </summary>
    public static bool ArrayEquals(float[] a, float[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// string != compares contents ordinally rather than references, and two null elements at the
    /// same index count as equal.
    /// </summary>
    public static bool ArrayEquals(string[] a, string[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A null array yields a decoded constant string instead of an exception; otherwise the whole
    /// array is formatted.
    /// </summary>
    public static string ToHexString(byte[] arr)
    {
        if (arr != null)
        {
            return ToHexString(arr, 0, arr.Length);
        }
        return StringDecoder2.GetString(1580493846);
    }

    /// <summary>
    /// offset and length are not checked against the array, so reading past its end throws
    /// IndexOutOfRangeException, and a length of zero or less returns an empty string. ToString
    /// must run before the builder goes back to the pool.
    /// </summary>
    public static string ToHexString(byte[] arr, int offset, int length)
    {
        if (arr == null)
        {
            return StringDecoder2.GetString(1580493846);
        }
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        while (length > 0)
        {
            stringBuilder.AppendFormat(StringDecoder2.GetString(1580493867), arr[offset]);
            offset++;
            length--;
        }
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    /// <summary>
    /// Searches arr[offset .. offset+count-1], which must be in ascending order, and returns the
    /// index of a match or the bitwise complement of the insertion point. Example: {1,3,5}, value
    /// 4: mid 1 (3&lt;4) sets low to 2, mid 2 (5&gt;4) sets high to 1, and the method returns ~2 =
    /// -3; the caller recovers 2 with ~result.
    /// </summary>
    public static int BinarySearch(int[] arr, int offset, int count, int value)
    {
        int num = offset;
        int num2 = offset + count - 1;
        while (num <= num2)
        {
            int num3 = (num + num2) >> 1;
            int num4 = arr[num3];
            if (num4 == value)
            {
                return num3;
            }
            if (num4 < value)
            {
                num = num3 + 1;
            }
            else
            {
                num2 = num3 - 1;
            }
        }
        return ~num;
    }

    /// <summary>
    /// Writes value into arr[index .. index+length-1]; only the runtime's own bounds check guards
    /// the range.
    /// </summary>
    public static void Fill(byte[] arr, byte value, int index, int length)
    {
        for (int i = 0; i < length; i++)
        {
            arr[i + index] = value;
        }
    }

    /// <summary>
    /// Only the first minLength elements are compared, and both arrays need at least that many
    /// elements.
    /// </summary>
    public static bool PrefixEquals(byte[] a, byte[] b, int minLength)
    {
        for (int i = 0; i < minLength; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The common prefix is checked first, so a content mismatch is reported with its index and
    /// both values before any length difference. For {x,y} against {x,z,w} the message is about
    /// index 1, not about the lengths.
    /// </summary>
    public static void AssertEqual(char[] a, char[] b)
    {
        int num = Math.Min(a.Length, b.Length);
        int num2 = 0;
        while (num2 < num)
        {
            if (a[num2] != b[num2])
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), num2, a[num2], b[num2]));
            }
            num2++;
        }
        if (a.Length != b.Length)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), a.Length, b.Length));
        }
    }

    public static void AssertEqual(byte[] a, byte[] b)
    {
        int num = Math.Min(a.Length, b.Length);
        int num2 = 0;
        while (num2 < num)
        {
            if (a[num2] != b[num2])
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), num2, a[num2], b[num2]));
            }
            num2++;
        }
        if (a.Length != b.Length)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), a.Length, b.Length));
        }
    }

    public static void AssertEqual(short[] a, short[] b)
    {
        int num = Math.Min(a.Length, b.Length);
        int num2 = 0;
        while (num2 < num)
        {
            if (a[num2] != b[num2])
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), num2, a[num2], b[num2]));
            }
            num2++;
        }
        if (a.Length != b.Length)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), a.Length, b.Length));
        }
    }

    /// <summary>
    /// A difference exactly equal to tolerance passes; only a strictly larger one throws.
    /// </summary>
    public static void AssertEqual(float[] a, float[] b, float tolerance)
    {
        int num = Math.Min(a.Length, b.Length);
        for (int i = 0; i < num; i++)
        {
            if (Math.Abs(a[i] - b[i]) > tolerance)
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580493986), i, a[i], b[i], tolerance));
            }
        }
        if (a.Length != b.Length)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), a.Length, b.Length));
        }
    }

    /// <summary>
    /// The result always has the requested length; when the source is shorter, its bytes are copied
    /// and the rest stays zero. Example: 3 source bytes with length 5 gives 3 copied bytes followed
    /// by 2 zero bytes.
    /// </summary>
    public static byte[] Truncate(byte[] arr, int length)
    {
        byte[] array = new byte[length];
        if (length > arr.Length)
        {
            length = arr.Length;
        }
        Array.Copy(arr, array, length);
        return array;
    }

    /// <summary>
    /// Copies by index into a new array, so an empty list produces a new zero-length array.
    /// </summary>
    public static int[] ToIntArray(IList<int> ints)
    {
        int[] array = new int[ints.Count];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = ints[i];
        }
        return array;
    }
}
