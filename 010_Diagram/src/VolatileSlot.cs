/*
 * Each LoadCounter overload overwrites its ref argument with the volatile sourceValue, cast for
 * byte and char, and stores that result back into sinkValue. ClearRange and ClearAll zero elements
 * through Array.Clear.
 */
using System;

internal static class VolatileSlot {
    
    private static volatile int sourceValue;
    
    private static volatile int sinkValue;
    
    public static void LoadCounter (ref byte value) {
        value = ((byte)(sourceValue));
        sinkValue = value;
    }
    
    public static void LoadCounter (ref int value) {
        value = sourceValue;
        sinkValue = value;
    }
    
    public static void LoadCounter (ref long value) {
        value = sourceValue;
        sinkValue = ((int)(value));
    }
    
    public static void LoadCounter (ref char value) {
        value = ((char)(sourceValue));
        sinkValue = value;
    }
    
    public static void ClearRange (System.Array array, int index, int length) {
        Array.Clear(array, index, length);
    }
    
    public static void ClearAll (System.Array array) {
        // GetLength(0) is only the first dimension, so for a multidimensional array just that many
        // leading elements are cleared.
        ClearRange(array, 0, array.GetLength(0));
    }
}
