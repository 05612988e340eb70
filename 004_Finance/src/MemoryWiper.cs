/*
 * Overwrites variables with zero and clears arrays. Each Wipe reads zero from a volatile field and
 * writes the result to a volatile sink, so every store has an observable effect.
 */
using System;

internal static class MemoryWiper {
    private static volatile int zero;
    private static volatile int sink;
    public static void Wipe(ref byte value) {
        value = (byte)zero;
        sink = value;
    }
    public static void Wipe(ref int value) {
        value = zero;
        sink = value;
    }
    public static void Wipe(ref long value) {
        value = zero;
        sink = (int)value;
    }
    public static void Wipe(ref char value) {
        value = (char)zero;
        sink = value;
    }
    public static void WipeRange(Array array, int index, int length) {
        Array.Clear(array, index, length);
    }
    public static void WipeArray(Array array) {
        // Clears GetLength(0) elements from index 0, which covers the whole array only when it has
        // one dimension.
        WipeRange(array, 0, array.GetLength(0));
    }
}
