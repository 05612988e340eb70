/*
 * Overwrites variables with the volatile field zero, which nothing here assigns, so it stays 0,
 * then writes the result to the volatile sink. The Clear helpers wrap Array.Clear.
 */
using System;

internal static class VolatileHelper
{
    private static volatile int zero;
    private static volatile int sink;

    public static void VolatileReadByte(ref byte value)
    {
        value = (byte)zero;
        sink = value;
    }

    public static void VolatileReadInt32(ref int value)
    {
        value = zero;
        sink = value;
    }

    public static void VolatileReadInt64(ref long value)
    {
        value = zero;
        sink = (int)value;
    }

    public static void VolatileReadChar(ref char value)
    {
        value = (char)zero;
        sink = value;
    }

    public static void ClearRange(Array array, int index, int length)
    {
        Array.Clear(array, index, length);
    }

    public static void ClearArray(Array array)
    {
        // Clears GetLength(0) elements from index 0, which covers a one-dimensional array whole
        // but only part of a multidimensional one.
        ClearRange(array, 0, array.GetLength(0));
    }
}
