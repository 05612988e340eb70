/*
 * Converts a value to bytes, pads them to a whole number of blocks and runs each block through a
 * supplied IBlockTransform. EncryptObject turns the value into bytes with ToByteArray and the
 * ulong key into eight big-endian bytes, then calls EncryptBytes. EncryptBytes fills a partial
 * last block with bytes from FallbackDeriveBytes over the data and key, passes the buffer through
 * ByteTransform.agz with the key, and then transforms each input block into an output block of
 * GetOutputSize() bytes. ToByteArray and the ToBytes overloads give integers a fixed big-endian
 * layout.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static class BlockEncryption
{
    public static byte[] EncryptObject(object value, ulong key, IBlockTransform transform, RandomNumberGenerator random)
    {
        return EncryptBytes(ToByteArray(value), ToBytes(key), transform, random);
    }

    public static byte[] EncryptBytes(byte[] data, byte[] key, IBlockTransform transform, RandomNumberGenerator random)
    {
        // Empty input throws before any block arithmetic, because it would produce zero blocks.
        int length = data.Length;
        if (length == 0)
        {
            throw new ArgumentException();
        }
        int blockSize = transform.GetBlockSize();
        byte[] padded;
        int outputSize = transform.GetOutputSize();
        int remainder = length % blockSize;
        // Ceiling division: with blockSize 16 and length 20, remainder is 4 and blockCount is 2.
        int blockCount = (length + blockSize - 1) / blockSize;
        if (remainder == 0)
        {
            padded = new byte[length];
            Buffer.BlockCopy(data, 0, padded, 0, length);
        }
        else
        {
            // Tails shorter than 8 bytes derive the filler with 200 iterations, and longer tails
            // with 1.
            int iterations = GetIterationCount(remainder);
            byte[] filler = new FallbackDeriveBytes(data, key, iterations).GetBytes(blockSize);
            // With one block the filler array itself becomes the buffer; otherwise the filler
            // fills the last block. In the 20-byte example the filler covers bytes 16..31, and the
            // data copy below then overwrites 0..19, which leaves filler bytes 4..15 as padding.
            // Copying the data last is what keeps it in front of the filler.
            padded = ((blockCount == 1) ? filler : new byte[blockSize * blockCount]);
            if (blockCount > 1)
            {
                Buffer.BlockCopy(filler, 0, padded, blockSize * (blockCount - 1), blockSize);
            }
            Buffer.BlockCopy(data, 0, padded, 0, data.Length);
        }
        // The length is rounded down to a multiple of four before ByteTransform.agz processes the
        // buffer with the key.
        ByteTransform.agz(padded, 0, padded.Length / 4 * 4, key);
        // Input block i at offset blockSize * i is written to offset outputSize * i, and random is
        // passed to every block call.
        byte[] result = new byte[transform.GetOutputSize() * blockCount];
        for (int i = 0; i < blockCount; i++)
        {
            transform.TransformBlock(padded, blockSize * i, blockSize, result, outputSize * i, random);
        }
        return result;
    }

    private static int GetIterationCount(int remainder)
    {
        if (remainder < 8)
        {
            return 200;
        }
        return 1;
    }

    /// <summary>
    /// Null matches none of the type patterns and lands in default. string must be tested before
    /// IEnumerable: a string is enumerable as chars, char has no case here, and the call would
    /// throw. A byte[] is returned as the same instance.
    /// </summary>
    public static byte[] ToByteArray(object value)
    {
        switch (value)
        {
            case sbyte signedByte:
                return new byte[1] { (byte)signedByte };
            case byte unsignedByte:
                return new byte[1] { unsignedByte };
            case short shortValue:
                return ToBytes(shortValue);
            case ushort ushortValue:
                return ToBytes(ushortValue);
            case int intValue:
                return ToBytes(intValue);
            case uint uintValue:
                return ToBytes(uintValue);
            case long longValue:
                return ToBytes(longValue);
            case ulong ulongValue:
                return ToBytes(ulongValue);
            case byte[] result:
                return result;
            case string s:
                return Encoding.Unicode.GetBytes(s);
            // Elements are converted recursively and their bytes concatenated with no length
            // prefix or separator.
            case IEnumerable enumerable:
                {
                    MemoryStream memoryStream = new MemoryStream();
                    foreach (object item in enumerable)
                    {
                        byte[] array = ToByteArray(item);
                        memoryStream.Write(array, 0, array.Length);
                    }
                    return memoryStream.ToArray();
                }
            default:
                throw new ArgumentOutOfRangeException(StringTable2.fmp(1901582170));
        }
    }

    private static byte[] ToBytes(short value)
    {
        return ToBytes((ushort)value);
    }

    /// <summary>
    /// Big-endian order: 0x1234 gives {0x12, 0x34}. Signed overloads reinterpret their bits, so
    /// (short)-2 gives {0xFF, 0xFE}.
    /// </summary>
    private static byte[] ToBytes(ushort value)
    {
        return new byte[2]
        {
            (byte)(value >> 8),
            (byte)value
        };
    }

    private static byte[] ToBytes(int value)
    {
        return ToBytes((uint)value);
    }

    private static byte[] ToBytes(uint value)
    {
        return new byte[4]
        {
            (byte)(value >> 24),
            (byte)(value >> 16),
            (byte)(value >> 8),
            (byte)value
        };
    }

    private static byte[] ToBytes(long value)
    {
        return ToBytes((ulong)value);
    }

    private static byte[] ToBytes(ulong value)
    {
        return new byte[8]
        {
            (byte)(value >> 56),
            (byte)(value >> 48),
            (byte)(value >> 40),
            (byte)(value >> 32),
            (byte)(value >> 24),
            (byte)(value >> 16),
            (byte)(value >> 8),
            (byte)value
        };
    }
}
