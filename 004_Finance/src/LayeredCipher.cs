/*
 * Derives five symmetric ciphers from one seed and a length value, then runs a block through all
 * of them with encryption and decryption alternating. A reverse pass applies the opposite step of
 * each cipher in the opposite order. Static helpers round lengths up to four-byte boundaries and
 * convert integers to and from little-endian bytes. All key material comes from a single
 * FallbackDeriveBytes stream drawn in a fixed order, so two instances yield the same keys only
 * when built from the same seed and length.
 */
using System.Security.Cryptography;

internal abstract class LayeredCipher
{
    protected static int AlignTo4(int value)
    {
        // Rounds up to a multiple of 4: 5 gives 8, and 8 stays 8.
        return (value + 3) / 4 * 4;
    }

    public static int PaddedLength(int keySize)
    {
        // Adds four bytes and then aligns, so a keySize of 13 gives 17, rounded up to 20.
        return AlignTo4(keySize + 4);
    }

    protected static byte[] LongToBytes(long value)
    {
        var buffer = new byte[8];
        WriteLong(value, buffer, 0);
        return buffer;
    }

    protected static void WriteLong(long value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
        buffer[offset + 4] = (byte)(value >> 32);
        buffer[offset + 5] = (byte)(value >> 40);
        buffer[offset + 6] = (byte)(value >> 48);
        buffer[offset + 7] = (byte)(value >> 56);
    }

    protected static int ReadInt32(byte[] buffer, int offset)
    {
        // Reads little-endian: the bytes 01 00 00 80 read as 0x80000001, which is negative because
        // the top byte sets the sign bit.
        return
            buffer[offset] |
            (buffer[offset + 1] << 8) |
            (buffer[offset + 2] << 16) |
            (buffer[offset + 3] << 24);
    }

    protected static void WriteInt32(int value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
    }

    private readonly SymmetricAlgorithm[] ciphers;

    /// <summary>Initializes a new instance of the LayeredCipher class.</summary>
    /// <param name="seed">The seed from which the keys are derived.</param>
    /// <param name="length">The length value that is mixed into the key derivation.</param>
    public LayeredCipher(byte[] seed, long length) : this(seed, LongToBytes(length))
    {
    }

    /// <summary>Initializes a new instance of the LayeredCipher class.</summary>
    /// <param name="seed">The seed from which the keys are derived.</param>
    /// <param name="lengthBytes">The length value as a little endian byte array.</param>
    public LayeredCipher(byte[] seed, byte[] lengthBytes)
    {
        var keyStreamProvider = new FallbackDeriveBytes(seed, lengthBytes, 1);
        var algorithms = new SymmetricAlgorithm[5];

        for (var i = 0; i < 5; i++)
        {
            var algorithm = new CascadeCipher(new SymmetricAlgorithm[] { new BlockCipher() });
            // Key and IV are drawn one after the other from the shared stream, cipher by cipher.
            // Changing this order, or the count of five, changes every later key.
            algorithm.Key = keyStreamProvider.GetBytes(algorithm.KeySize / 8);
            algorithm.IV = keyStreamProvider.GetBytes(algorithm.GetBlockSize() / 8);
            algorithms[i] = algorithm;
        }

        ciphers = algorithms;
    }

    /// <summary>
    /// The forward pass encrypts with ciphers 0, 2 and 4 and decrypts with 1 and 3. The reverse
    /// pass walks from 4 down to 0 and starts with a decrypt, giving D4, E3, D2, E1, D0.
    /// </summary>
    protected byte[] Transform(byte[] block, bool isAscending)
    {
        if (isAscending)
        {
            foreach (var algorithm in ciphers)
            {
                if (isAscending)
                {
                    using (var encryptor = algorithm.CreateEncryptor())
                        block = encryptor.TransformFinalBlock(block, 0, block.Length);
                }
                else
                {
                    using (var decryptor = algorithm.CreateDecryptor())
                        block = decryptor.TransformFinalBlock(block, 0, block.Length);
                }

                isAscending = !isAscending;
            }
        }
        else
        {
            // Index 4 assumes exactly the five ciphers made in the constructor.
            for (var i = 4; i >= 0; i--)
            {
                var algorithm = ciphers[i];

                if (isAscending)
                {
                    using (var encryptor = algorithm.CreateEncryptor())
                        block = encryptor.TransformFinalBlock(block, 0, block.Length);
                }
                else
                {
                    using (var decryptor = algorithm.CreateDecryptor())
                        block = decryptor.TransformFinalBlock(block, 0, block.Length);
                }

                isAscending = !isAscending;
            }
        }

        return block;
    }
}
