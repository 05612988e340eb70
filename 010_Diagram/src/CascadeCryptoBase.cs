using System.Security.Cryptography;

#pragma warning disable CS1591

/// <summary>
/// This is a base class for cascaded 5-round encryption.
/// </summary>
internal abstract class CascadeCryptoBase
{
    /// <summary>
    /// The algorithms, one per encryption round.
    /// </summary>
    private readonly SymmetricAlgorithm[] nums;

    /// <summary>
    /// Initializes a new instance of the <see cref="CascadeCryptoBase"/> class.
    /// </summary>
    /// <param name="key">
    /// Used for the Secret Key generated.
    /// </param>
    /// <param name="salt">
    /// Used for the verifier.
    /// </param>
    public CascadeCryptoBase(byte[] key, long salt)
        : this(key, LongToBytes(salt))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CascadeCryptoBase"/> class.
    /// </summary>
    /// <param name="key">
    /// Used for the Secret Key generated.
    /// </param>
    /// <param name="salt">
    /// Used for the verifier.
    /// </param>
    public CascadeCryptoBase(byte[] key, byte[] salt)
    {
        // All ten keys and IVs come from one generator in sequence, so their order must not change
        // or existing data cannot be decrypted.
        FallbackDeriveBytes generator = new FallbackDeriveBytes(key, salt, 1);
        SymmetricAlgorithm[] items = new SymmetricAlgorithm[5];

        for (int i = 0; i < 5; i++)
        {
            CascadeCipher aes = new CascadeCipher(new SymmetricAlgorithm[] { new BlockCipherAlgorithm() });
            aes.Key = generator.GetBytes(aes.KeySize / 8);
            aes.IV = generator.GetBytes(aes.GetBlockSize() / 8);
            items[i] = aes;
        }

        this.nums = items;
    }

    /// <summary>
    /// The method to return the up-rounded to the nearest dword boundary, algebraically (quotient + 3) / 4 * 4.
    /// </summary>
    /// <param name="input">
    /// Used for the input value.
    /// </param>
    /// <returns> Returns the computed value. </returns>
    protected static int RoundUpToFour(int input)
    {
        // Example: 5 gives 8, 8 stays 8, and 0 gives 0.
        return (input + 3) / 4 * 4;
    }

    /// <summary>
    /// Returns the length of the data size.
    /// </summary>
    /// <param name="dataSize">
    /// Used for the data size.
    /// </param>
    /// <returns>
    /// Returns the length of the data size.
    /// </returns>
    public static int PaddedSize(int dataSize)
    {
        // Four extra bytes are reserved before rounding; for example, 10 data bytes give a padded
        // size of 16.
        return RoundUpToFour(
            dataSize + 4);
    }

    /// <summary>
    /// Converts a long value to the 8 byte array.
    /// </summary>
    /// <param name="value">
    /// Used for the value.
    /// </param>
    /// <returns>
    /// Returns 8 byte array representing total stream size.
    /// </returns>
    protected static byte[] LongToBytes(long value)
    {
        byte[] data = new byte[8];
        WriteLong(value, data, 0);
        return data;
    }

    /// <summary>
    /// Converts a long value to the 8 byte array.
    /// </summary>
    /// <param name="value">
    /// Used for the value.
    /// </param>
    /// <param name="buffer">
    /// Used for the byte array.
    /// </param>
    /// <param name="startIndex">
    /// Used for the Starting index in the buffer.
    /// </param>
    protected static void WriteLong(long value, byte[] buffer, int startIndex)
    {
        // Written little-endian, low byte first, to match ReadInt.
        buffer[startIndex] = (byte)value;
        buffer[startIndex + 1] = (byte)(value >> 8);
        buffer[startIndex + 2] = (byte)(value >> 16);
        buffer[startIndex + 3] = (byte)(value >> 24);
        buffer[startIndex + 4] = (byte)(value >> 32);
        buffer[startIndex + 5] = (byte)(value >> 40);
        buffer[startIndex + 6] = (byte)(value >> 48);
        buffer[startIndex + 7] = (byte)(value >> 56);
    }

    /// <summary>
    /// Reads an int value from 4 bytes of the byte array.
    /// </summary>
    /// <param name="data">
    /// Used for the byte array data.
    /// </param>
    /// <param name="startIndex">
    /// Used for the Starting index in the buffer.
    /// </param>
    /// <returns>
    /// The int value after byte conversion.
    /// </returns>
    protected static int ReadInt(byte[] data, int startIndex)
    {
        // Reads four bytes little-endian, the inverse of WriteInt.
        return data[startIndex] | (data[startIndex + 1] << 8) | (data[startIndex + 2] << 16) | (data[startIndex + 3] << 24);
    }

    /// <summary>
    /// Converts a int value to the 4 byte array.
    /// </summary>
    /// <param name="value">
    /// Used for the int value.
    /// </param>
    /// <param name="buffer">
    /// Used for the byte array.
    /// </param>
    /// <param name="startIndex">
    /// Used for the Starting index in the buffer.
    /// </param>
    protected static void WriteInt(int value, byte[] buffer, int startIndex)
    {
        buffer[startIndex] = (byte)value;
        buffer[startIndex + 1] = (byte)(value >> 8);
        buffer[startIndex + 2] = (byte)(value >> 16);
        buffer[startIndex + 3] = (byte)(value >> 24);
    }

    /// <summary>
    /// Process encryption or decryption.
    /// </summary>
    /// <param name="buffer">
    /// Data to encrypt.
    /// </param>
    /// <param name="doEncrypt">
    /// true for encryption, false for decryption.
    /// </param>
    /// <returns>
    /// Returns the encrypted byte array data.
    /// </returns>
    protected byte[] Transform(byte[] buffer, bool doEncrypt)
    {
        int i;
        if (doEncrypt)
        {
            // Encryption runs the rounds forward and alternates encrypt, decrypt, encrypt and so
            // on, so odd rounds use the inverse transform.
            foreach (SymmetricAlgorithm algorithm in this.nums)
            {
                if (doEncrypt)
                {
                    using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
                    {
                        buffer = encryptor.TransformFinalBlock(
                            buffer,
                            0,
                            buffer.Length);
                    }
                }
                else
                {
                    using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
                    {
                        buffer = decryptor.TransformFinalBlock(
                            buffer,
                            0,
                            buffer.Length);
                    }
                }

                doEncrypt = !doEncrypt;
            }
        }
        else
        {
            // Decryption walks the rounds backward, starting with a decrypt, so each step undoes
            // the matching forward step exactly. This holds for five rounds because round 4 was an
            // encrypt.
            for (i = 4; i >= 0; i--)
            {
                SymmetricAlgorithm algorithm = this.nums[i];
                if (doEncrypt)
                {
                    using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
                    {
                        buffer = encryptor.TransformFinalBlock(
                            buffer,
                            0,
                            buffer.Length);
                    }
                }
                else
                {
                    using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
                    {
                        buffer = decryptor.TransformFinalBlock(
                            buffer,
                            0,
                            buffer.Length);
                    }
                }

                doEncrypt = !doEncrypt;
            }
        }

        return buffer;
    }
}
