/*
 * Helpers that strip leading zero bytes, left-pad bytes to a length and run data through a cipher
 * pair.
 */
using System;

internal sealed class ByteArrayHelper2
{
    /// <summary>
    /// Example: [0,0,5] becomes [5]. An all-zero [0,0] becomes [0], because the loop stops on the
    /// last byte and keeps it. The array must be non-empty, since array[0] is read before any
    /// length check.
    /// </summary>
    public static byte[] TrimLeadingZeros(byte[] array)
    {
        int i = 0;
        while (true)
        {
            int current = i;
            i++;
            if (array[current] != 0 || i >= array.Length)
            {
                break;
            }
        }
        i--;
        if (i > 0)
        {
            byte[] array2 = new byte[array.Length - i];
            Buffer.BlockCopy(array, i, array2, 0, array2.Length);
            return array2;
        }
        return array;
    }

    /// <summary>
    /// Example: [1,2] padded to 4 gives [0,0,1,2]. The length must be at least data.Length.
    /// </summary>
    public static byte[] PadLeft(byte[] data, int length)
    {
        byte[] array = new byte[length];
        Buffer.BlockCopy(data, 0, array, array.Length - data.Length, data.Length);
        return array;
    }

    public static byte[] ApplyTransform(CipherPair cipher, byte[] data)
    {
        return cipher.Transform(data);
    }
}
