using System;

internal sealed class ByteArrayUtil2
{
    /// <summary>
    /// Removes leading zero bytes. An all-zero array keeps its last byte, so {0,0} becomes {0}. An
    /// empty array throws.
    /// </summary>
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        int index = 0;
        while (data[index++] == 0 && index < data.Length)
        {
        }
        index--;
        if (index > 0)
        {
            byte[] result = new byte[data.Length - index];
            Buffer.BlockCopy(data, index, result, 0, result.Length);
            return result;
        }
        return data;
    }

    public static byte[] PadLeft(byte[] data, int length)
    {
        byte[] result = new byte[length];
        // The data is right-aligned with zeros in front. For example, {5} padded to 3 gives
        // {0,0,5}.
        Buffer.BlockCopy(data, 0, result, result.Length - data.Length, data.Length);
        return result;
    }

    public static byte[] ApplyTransform(DualKeyCipher cipher, byte[] data)
    {
        return cipher.Decrypt(data);
    }
}
