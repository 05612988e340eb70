/// <summary>
/// Chains five stages, each wrapping an AesProvider and keyed from one password and salt. Transform
/// runs them forward to encrypt and backward to decrypt, switching direction at each stage. Static
/// helpers round lengths to four-byte multiples and move little-endian integers in and out of byte
/// arrays for derived classes.
/// </summary>
internal abstract class LayeredCipher
{

    private readonly System.Security.Cryptography.SymmetricAlgorithm[] layers;

    public LayeredCipher(byte[] password, byte[] salt)
    {
        KeyDerivation derivation = new KeyDerivation(password, salt, 1);
        System.Security.Cryptography.SymmetricAlgorithm[] stages = new System.Security.Cryptography.SymmetricAlgorithm[5];
        for (int index = 0; index < 5; index++)
        {
            CipherStage stage = new CipherStage(new System.Security.Cryptography.SymmetricAlgorithm[] { new AesProvider() });
            // Key and IV sizes are in bits, so a 256-bit key draws 32 bytes; every draw comes from
            // the one KeyDerivation, taking a key and then an IV for each stage in turn.
            stage.Key = derivation.GetBytes(stage.KeySize / 8);
            stage.IV = derivation.GetBytes(stage.bqf() / 8);
            stages[index] = stage;
        }

        layers = stages;
    }

    protected static int AlignUp(int value)
    {
        // Rounds up to a multiple of 4: 5 gives 8, and 8 stays 8.
        return (value + 3) / 4 * 4;
    }

    public static int PaddedLength(int length)
    {
        // Adds four bytes before rounding, so a length of 10 becomes 14 and then 16.
        return AlignUp(length + 4);
    }

    protected static byte[] ToBytes64(long value)
    {
        byte[] buffer = new byte[8];
        WriteInt64(value, buffer, 0);
        return buffer;
    }

    protected static void WriteInt64(long value, byte[] buffer, int offset)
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
        // Reads little-endian, matching WriteInt32; a top byte of 0x80 or more sets the sign bit,
        // so the result is negative.
        return buffer[offset] | buffer[offset + 1] << 8 | buffer[offset + 2] << 16 | buffer[offset + 3] << 24;
    }

    protected static void WriteInt32(int value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
    }

    protected byte[] Transform(byte[] data, bool encrypt)
    {
        // Encrypting runs stages 0 to 4 as encrypt, decrypt, encrypt, decrypt, encrypt; the else
        // branch goes from stage 4 down to 0 with the opposite direction at each stage, so it
        // undoes those steps in reverse order.
        if (encrypt)
        {
            foreach (System.Security.Cryptography.SymmetricAlgorithm layer in layers)
            {
                using (System.Security.Cryptography.ICryptoTransform transform = encrypt ? layer.CreateEncryptor() : layer.CreateDecryptor())
                {
                    data = transform.TransformFinalBlock(data, 0, data.Length);
                }

                encrypt = !encrypt;
            }
        }
        else
        {
            for (int index = 4; index >= 0; index--)
            {
                System.Security.Cryptography.SymmetricAlgorithm layer = layers[index];
                using (System.Security.Cryptography.ICryptoTransform transform = encrypt ? layer.CreateEncryptor() : layer.CreateDecryptor())
                {
                    data = transform.TransformFinalBlock(data, 0, data.Length);
                }

                encrypt = !encrypt;
            }
        }

        return data;
    }
}
