/*
 * Strips leading zero bytes, zero-pads bytes on the left to a set length, and hands bytes to a
 * KeyedTransformer.
 */
using System;
using System.Security.Cryptography;

#nullable enable
#pragma warning disable 1591
#pragma warning disable 419

internal sealed class ByteArrayUtil {
    public static byte[] TrimLeadingZeros(byte[] a) {
        int num = 0;
        int i = 0;
        while (true) {
            byte[] array = a;
            int num2 = i;
            i = num2 + 1;
            if (array[num2] != 0) {
                break;
            }
            if (i >= a.Length) {
                break;
            }
        }
        // The loop leaves i one past the first non-zero byte, so i - 1 is the count of leading
        // zeros. For example, [0,0,5] gives 2 and returns [5], and an all-zero array keeps one
        // zero.
        num = i - 1;
        if (num > 0) {
            byte[] array2 = new byte[a.Length - num];
            Buffer.BlockCopy(a, num, array2, 0, array2.Length);
            return array2;
        }
        return a;
    }

    public static byte[] PadLeft(byte[] a, int b) {
        byte[] array = new byte[b];
        // b must be at least a.Length. For example, [5] with b = 3 gives [0,0,5].
        Buffer.BlockCopy(a, 0, array, array.Length - a.Length, a.Length);
        return array;
    }

    public static byte[] Transform(KeyedTransformer a, byte[] b) {
        return a.Transform(b);
    }
}
