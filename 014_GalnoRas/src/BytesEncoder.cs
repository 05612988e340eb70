/*
 * Converts primitive values, strings, byte arrays and enumerables of these into big-endian byte
 * arrays, and encrypts them block by block. EncryptValue converts both the value and the 64-bit
 * key with ToBytes and then calls Encrypt. Encrypt pads the data to a whole number of the
 * transform's input blocks, runs ByteBlockCipher over the padded buffer with the key, and then
 * passes each block to the transform together with the random source. The transform's input and
 * output block sizes set both the padding and the output length.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static class BytesEncoder
{
    public static byte[] EncryptValue(object value, ulong key, CryptoTransform transform, RandomNumberGenerator random) => BytesEncoder.Encrypt(BytesEncoder.ToBytes(value), BytesEncoder.ToBytes(key), transform, random);

    public static byte[] Encrypt(byte[] data, byte[] key, CryptoTransform transform, RandomNumberGenerator random)
    {
        int count = data.Length;
        // Empty data is rejected, so any accepted input yields at least one block.
        if (count == 0)
            throw new ArgumentException();
        int num = transform.GetInputBlockSize();
        int outputBlockSize = transform.GetOutputBlockSize();
        // num1 is the count of bytes past the last full block, and num2 is the block count rounded
        // up; for 20 bytes with a 16-byte block, num1 = 4 and num2 = 2.
        int num1 = count % num;
        int num2 = (count + (num - 1)) / num;
        byte[] numArray;
        // Data that exactly fills its blocks is copied without padding.
        if (num1 == 0)
        {
            numArray = new byte[count];
            Buffer.BlockCopy((Array)data, 0, (Array)numArray, 0, count);
        }
        else
        {
            int iterationCount = BytesEncoder.GetIterationCount(num1);
            // The padding block is derived from the data and the key; a tail of fewer than 8 bytes
            // uses 200 iterations, and a longer tail uses 1.
            byte[] bytes = new FallbackDeriveBytes(data, key, iterationCount).GetBytes(num);
            // With a single block, the derived bytes become the buffer and the data is copied over
            // their start.
            if (num2 == 1)
            {
                numArray = bytes;
            }
            else
            {
                // With several blocks, the derived bytes fill the last block and the data is then
                // copied over the front; for 20 bytes and 16-byte blocks the buffer is 32 bytes,
                // the derived block sits at 16..31, and the data overwrites 0..19.
                numArray = new byte[num * num2];
                Buffer.BlockCopy((Array)bytes, 0, (Array)numArray, num * (num2 - 1), num);
            }
            Buffer.BlockCopy((Array)data, 0, (Array)numArray, 0, data.Length);
        }
        // ByteBlockCipher receives the buffer length rounded down to a multiple of 4; a 32-byte
        // buffer is covered in full.
        ByteBlockCipher.EncryptBytes(numArray, 0, numArray.Length / 4 * 4, key);
        // The result holds one output block per input block, so its length is the output block
        // size times num2.
        byte[] numArray1 = new byte[transform.GetOutputBlockSize() * num2];
        for (int index = 0; index < num2; ++index)
            transform.EncryptBlock(numArray, num * index, num, numArray1, outputBlockSize * index, random);
        return numArray1;
    }

    private static int GetIterationCount(int remainder) => remainder >= 8 ? 1 : 200;

    /// <summary>
    /// Integers are written most significant byte first, and signed values are reinterpreted as
    /// unsigned of the same width, so int -1 gives FF FF FF FF. Strings become UTF-16
    /// little-endian, byte arrays are returned as they are, and other enumerables are flattened by
    /// converting each item recursively and concatenating the results in order.
    /// </summary>
    public static byte[] ToBytes(object value)
    {
        switch (value)
        {
            case sbyte num1:
                return new byte[1] { (byte)num1 };
            case byte num2:
                return new byte[1] { num2 };
            case short num3:
                return BytesEncoder.ToBytes(num3);
            case ushort num4:
                return BytesEncoder.ToBytes(num4);
            case int num5:
                return BytesEncoder.ToBytes(num5);
            case uint num6:
                return BytesEncoder.ToBytes(num6);
            case long num7:
                return BytesEncoder.ToBytes(num7);
            case ulong num8:
                return BytesEncoder.ToBytes(num8);
            case byte[] numArray:
                return numArray;
            case string s:
                return Encoding.Unicode.GetBytes(s);
            default:
                // A value that is neither one of the listed types nor enumerable is rejected.
                if (!(value is IEnumerable enumerable))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1061112542));
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    foreach (object item in enumerable)
                    {
                        byte[] numArray1 = BytesEncoder.ToBytes(item);
                        ((Stream)memoryStream).Write(numArray1, 0, numArray1.Length);
                    }
                    return memoryStream.ToArray();
                }
        }
    }

    private static byte[] ToBytes(short value) => BytesEncoder.ToBytes((ushort)value);

    private static byte[] ToBytes(ushort value)
    {
        byte[] numArray = new byte[2];
        numArray[0] = (byte)((uint)value >> 8);
        numArray[1] = (byte)value;
        return numArray;
    }

    private static byte[] ToBytes(int value) => BytesEncoder.ToBytes((uint)value);

    private static byte[] ToBytes(uint value)
    {
        byte[] numArray = new byte[4];
        numArray[0] = (byte)(value >> 24);
        numArray[1] = (byte)(value >> 16);
        numArray[2] = (byte)((uint)value >> 8);
        numArray[3] = (byte)value;
        return numArray;
    }

    private static byte[] ToBytes(long value) => BytesEncoder.ToBytes((ulong)value);

    /// <summary>
    /// 0x0102030405060708 yields 01 02 03 04 05 06 07 08.
    /// </summary>
    private static byte[] ToBytes(ulong value)
    {
        byte[] numArray = new byte[8];
        numArray[0] = (byte)(value >> 56);
        numArray[1] = (byte)(value >> 48);
        numArray[2] = (byte)(value >> 40);
        numArray[3] = (byte)(value >> 32);
        numArray[4] = (byte)(value >> 24);
        numArray[5] = (byte)(value >> 16);
        numArray[6] = (byte)(value >> 8);
        numArray[7] = (byte)value;
        return numArray;
    }
}
