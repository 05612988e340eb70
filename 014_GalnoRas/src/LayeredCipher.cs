/*
 * Holds a chain of five RC4-based cascade ciphers whose keys and IVs all come from one
 * FallbackDeriveBytes generator seeded with a password and a key. ApplyCipherLayers runs data
 * through all five, alternating encrypt and decrypt. It goes forward from layer 0 when reversed is
 * true and backward from layer 4 when it is false, so the second path undoes the first. Static
 * helpers round lengths up to four bytes and read and write little-endian integers.
 */
using System.Security.Cryptography;

abstract class LayeredCipher
{
    private readonly SymmetricAlgorithm[] algorithms;

    public LayeredCipher(byte[] password, long key) : this(password, LongToBytes(key))
    {
    }

    public LayeredCipher(byte[] password, byte[] key)
    {
        // Each layer's key and IV are requested from this same generator, key before IV, in round
        // order.
        var generator = new FallbackDeriveBytes(password, key, 1);
        var cypherAlgorithms = new SymmetricAlgorithm[5];
        for (var round = 0; round < 5; round++)
        {
            var algorithm = new CascadeCipher(new SymmetricAlgorithm[] { new RC4CryptoServiceProvider() });
            algorithm.Key = generator.GetBytes(algorithm.KeySize / 8);
            algorithm.IV = generator.GetBytes(algorithm.GetBlockSize() / 8);
            cypherAlgorithms[round] = algorithm;
        }
        this.algorithms = cypherAlgorithms;
    }

    /// <summary>
    /// Rounds up to a multiple of 4: 5 gives 8, and 8 stays 8.
    /// </summary>
    protected static int PaddedLength(int source) => (source + 3) / 4 * 4;

    /// <summary>
    /// Adds 4 bytes for a header before rounding: 5 gives 9, then 12.
    /// </summary>
    public static int PaddedLengthWithHeader(int source) => PaddedLength(source + 4);

    protected static byte[] LongToBytes(long source)
    {
        var result = new byte[8];
        WriteInt64(source, result, 0);
        return result;
    }

    protected static void WriteInt64(long source, byte[] target, int index)
    {
        // Least significant byte first; target needs 8 bytes starting at index.
        target[index] = (byte)source;
        target[index + 1] = (byte)(source >> 8);
        target[index + 2] = (byte)(source >> 16);
        target[index + 3] = (byte)(source >> 24);
        target[index + 4] = (byte)(source >> 32);
        target[index + 5] = (byte)(source >> 40);
        target[index + 6] = (byte)(source >> 48);
        target[index + 7] = (byte)(source >> 56);

    }

    protected static int ReadInt32(byte[] input, int index)
    {
        // Reads four bytes little-endian, matching WriteInt32.
        return input[index] | input[index + 1] << 8 | input[index + 2] << 16 |
               input[index + 3] << 24;
    }

    protected static void WriteInt32(int source, byte[] target, int index)
    {
        target[index] = (byte)source;
        target[index + 1] = (byte)(source >> 8);
        target[index + 2] = (byte)(source >> 16);
        target[index + 3] = (byte)(source >> 24);
    }

    protected byte[] ApplyCipherLayers(byte[] source, bool reversed)
    {
        // reversed flips after every layer. On true, the order is encrypt 0, decrypt 1, encrypt 2,
        // decrypt 3, encrypt 4. On false, it is decrypt 4, encrypt 3, decrypt 2, encrypt 1,
        // decrypt 0, mirroring the other path step by step.
        if (reversed)
        {
            foreach (var cypherAlgorithm in this.algorithms)
            {
                if (reversed)
                {
                    using (ICryptoTransform encryptor = cypherAlgorithm.CreateEncryptor())
                        source = encryptor.TransformFinalBlock(source, 0, source.Length);
                }
                else
                {
                    using (ICryptoTransform decryptor = cypherAlgorithm.CreateDecryptor())
                        source = decryptor.TransformFinalBlock(source, 0, source.Length);
                }

                reversed = !reversed;
            }
        }
        else
        {
            for (int index = 4; index >= 0; index--)
            {
                SymmetricAlgorithm symmetricAlgorithm = this.algorithms[index];
                if (reversed)
                {
                    using (ICryptoTransform encryptor = symmetricAlgorithm.CreateEncryptor())
                        source = encryptor.TransformFinalBlock(source, 0, source.Length);
                }
                else
                {
                    using (ICryptoTransform decryptor = symmetricAlgorithm.CreateDecryptor())
                        source = decryptor.TransformFinalBlock(source, 0, source.Length);
                }

                reversed = !reversed;
            }
        }
        return source;
    }

}
