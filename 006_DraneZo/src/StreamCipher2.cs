internal sealed partial class StreamCipher2
{
    /// <summary>
    /// A 16-bit running key, seeded per variant. Any other variant leaves it 0.
    /// </summary>
    private int key;
    public StreamCipher2(CipherVariant variant)
    {
        switch (variant)
        {
            case CipherVariant.Eexec:
                key = 55665;
                break;
            case CipherVariant.CharString:
                key = 4330;
                break;
        }
    }

    public byte Encrypt(byte value)
    {
        // The mask is the key's high byte. For the Eexec seed 55665 (0xD971) it is 217.
        byte mask = (byte)(key >> 8);
        byte result = (byte)(value ^ mask);
        // The product can exceed int and wrap, but & 65535 still keeps the correct low 16 bits.
        key = ((int)value + key) * 52845 + 22719 & 65535;
        return result;
    }

    public byte Decrypt(byte value)
    {
        byte mask = (byte)(key >> 8);
        byte result = (byte)(value ^ mask);
        // Both methods advance the key with the plaintext byte, so decryption with the same
        // variant follows the encryptor's key sequence.
        key = ((int)result + key) * 52845 + 22719 & 65535;
        return result;
    }
}
