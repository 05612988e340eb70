/*
 * Each CopyVolatile overload reads the static source with Volatile.Read, stores it into the
 * caller's variable (narrowed to byte or char where needed) and writes that value to sink with
 * Volatile.Write. The long overload writes the value cast to int. The ClearArray overload without
 * a range clears from 0 for the length of dimension 0.
 */
using System;
using System.Threading;

static class VolatileCopy
{
    private static int source;
    private static int sink;

    public static void CopyVolatile(ref byte value) => Volatile.Write(ref sink, value = (byte)Volatile.Read(ref source));

    public static void CopyVolatile(ref int value) => Volatile.Write(ref sink, value = Volatile.Read(ref source));

    public static void CopyVolatile(ref long value) => Volatile.Write(ref sink, (int)(value = Volatile.Read(ref source)));

    public static void CopyVolatile(ref char value) => Volatile.Write(ref sink, value = (char)Volatile.Read(ref source));

    public static void ClearArray(Array array, int index, int length) => Array.Clear(array, index, length);

    public static void ClearArray(Array array) => ClearArray(array, 0, array.GetLength(0));
}
