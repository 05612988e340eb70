/*
 * Static helpers over System.Array and typed arrays: a type test, casts, element, length and bound
 * lookups, fills of a half-open index range for each element type, an object enumerator and a
 * byte-by-byte comparison. The helpers keep no state and do not call one another, so each can be
 * used on its own.
 */
using System;
using System.Collections;

internal class ArrayUtil 
{
    public ArrayUtil() { }

    internal static bool IsArray(object obj) {
        return obj is System.Array;
    }
    internal static System.Array AsArray(object obj) {
        return (System.Array)obj;
    }
    /// <summary>
    /// Array.GetValue(int) works only on one-dimensional arrays: a multi-dimensional argument
    /// throws ArgumentException, and an index outside the bounds throws IndexOutOfRangeException.
    /// </summary>
    internal static object GetValueAt(object obj, int index) {
        return ((System.Array)obj).GetValue(index);
    }
    internal static int GetArrayLength(object obj) {
        return ((System.Array)obj).Length;
    }
    internal static int GetDimensionLength(System.Array array, int dim) {
        return array.GetLength(dim);
    }


    /// <summary>
    /// Returns an array whose elements are Array references, all null until set; size 3 gives three
    /// null slots.
    /// </summary>
    internal static System.Array CreateArray(int size) {
        return new System.Array[size];
    }

    /// <summary>
    /// The cast succeeds for a double[], and a null argument comes back null; a mismatched array
    /// throws InvalidCastException.
    /// </summary>
    internal static double[] ToDoubleArray(System.Array array) {
        return (double[])(object)array;
    }

    /// <summary>
    /// Returns the last valid index of dimension dim: 4 for a zero-based array of length 5, and -1
    /// for an empty one.
    /// </summary>
    internal static int GetUpperIndex(System.Array array, int dim) {
        return array.GetUpperBound(dim);
    }


    /// <summary>
    /// Sets array[fromIndex] up to but not including array[toIndex], so fromIndex 2 and toIndex 5
    /// set indexes 2, 3 and 4, and fromIndex &gt;= toIndex changes nothing; the other Fill methods
    /// follow the same rule.
    /// </summary>
    internal static void FillBytes(byte[] array, int fromIndex, int toIndex, byte value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillShorts(short[] array, int fromIndex, int toIndex, short value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillChars(char[] array, int fromIndex, int toIndex, char value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillInts(int[] array, int fromIndex, int toIndex, int value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillFloats(float[] array, int fromIndex, int toIndex, float value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillLongs(long[] array, int fromIndex, int toIndex, long value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillDoubles(double[] array, int fromIndex, int toIndex, double value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillBools(bool[] array, int fromIndex, int toIndex, bool value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }
    internal static void FillObjects(object[] array, int fromIndex, int toIndex, object value) {
        for(; fromIndex < toIndex; fromIndex++) {
            array[fromIndex] = value;
        }
    }


    internal static IEnumerator GetObjectEnumerator(object[] array) {
        return ((System.Array)array).GetEnumerator();
    }

    /// <summary>
    /// Two references to the same array, including two nulls, are equal at once; otherwise both
    /// must be non-null with the same length, and the loop stops at the first differing byte.
    /// </summary>
    internal static bool BytesEqual(byte[] n, byte[] n0)
    {
        if (n == n0) return true;
        if (n == null || n0 == null) return false;
        if (n.Length != n0.Length) return false;

        for (int i = 0; i < n.Length; i++)
        {
            if (n[i] != n0[i]) return false;
        }

        return true;
    }

}
