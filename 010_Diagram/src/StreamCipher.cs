using System;
internal sealed class StreamCipher
{
    /// <summary>
    /// These three seed words are the starting state; every cipher instance begins from them before
    /// the password is mixed in.
    /// </summary>
    private uint[] keys = new uint[] { 0x12345678u, 0x23456789u, 0x34567890u };
    private azs crc = new azs();

    private StreamCipher()
    {
    }

    public static StreamCipher Create(String password)
    {
        StreamCipher decryptor = new StreamCipher();
        if (password == null)
        {
            throw new DiagramException3("password");
        }

        decryptor.InitializeKeys(password);
        return decryptor;
    }

    /// <summary>
    /// Reads a password string and the encryption header of the source
    /// and returns an initialized cipher.
    /// </summary>
    /// <param name="password">The password string.</param>
    /// <param name="source">The content source.</param>
    /// <returns>An initialized cipher.</returns>
    public static StreamCipher CreateFromStream(String password, ContentSource source)
    {
        // Reads the 12-byte encryption header that precedes the data; the cipher state after
        // decrypting it is the state the entry's data needs.
        System.IO.Stream dataStream = source.qjv;
        source.qju = new byte[12];
        byte[] testKey = source.qju;
        StreamCipher decryptor = new StreamCipher();
        if (password == null)
        {
            throw new DiagramException3("password");
        }

        decryptor.InitializeKeys(password);
        ContentSource.qkp(dataStream, testKey);
        byte[] tempTestBlock = decryptor.Decrypt(testKey, testKey.Length);
        // The last decrypted header byte is the check byte: it must match the top byte of qix, or,
        // when bit 0x8 of qil is set, the high byte of the low word of qiv.
        if (tempTestBlock[11] != (byte)(source.qix >> 24))
        {
            if ((source.qil & 0x8) != 0x8)
            {
                throw new DiagramException3("The password seems to be wrong. Please use the correct password for the entry.");
            }

            if (tempTestBlock[11] != (byte)(source.qiv >> 8))
            {
                throw new DiagramException3("The password seems to be wrong. Please use the correct password for the entry.");
            }
        }

        return decryptor;
    }

    private byte NextKeyByte()
    {
        // Setting bit 1 keeps the keystream value nonzero; only the low 16 bits of keys[2] feed
        // the byte.
        ushort temp = (ushort)((ushort)keys[2] | 2);
        return (byte)((temp * (temp ^ 1)) >> 8);
    }

    /// <summary>
    /// Decrypts a block of bytes.
    /// </summary>
    /// <param name="data">The byte array to be decrypted.</param>
    /// <param name="count">The number of bytes to be decrypted.</param>
    /// <returns>A decrypted byte array.</returns>
    public byte[] Decrypt(byte[] data, int count)
    {
        if (data == null)
        {
            throw new ArgumentNullException("A byte array can not be null.");
        }

        if (count > data.Length)
        {
            throw new ArgumentOutOfRangeException("Count can not be greater than the length of the byte array.", "count");
        }

        byte[] result = new byte[count];
        for (int i = 0; i < count; i++)
        {
            // Same as encryption except that we save the original
            // byte and update with the XORed byte
            byte cipherByte = (byte)(data[i] ^ NextKeyByte());
            // Keys advance with the plaintext byte on both paths, which is why decryption feeds
            // the result and encryption feeds the input.
            UpdateKeys(cipherByte);
            result[i] = cipherByte;
        }

        return result;
    }

    /// <summary>
    /// Encrypts a block of bytes.
    /// </summary>
    /// <param name="data">The byte array to be encrypted.</param>
    /// <param name="count">The number of bytes to be encrypted.</param>
    /// <returns>A encrypted byte array.</returns>
    public byte[] Encrypt(byte[] data, int count)
    {
        if (data == null)
        {
            throw new ArgumentNullException("A byte array can not be null.");
        }

        if (count > data.Length)
        {
            throw new ArgumentOutOfRangeException("Count can not be greater than the length of the byte array.", "count");
        }

        byte[] result = new byte[count];
        for (int i = 0; i < count; i++)
        {
            // Build the encrypted byte from the plainText byte
            // XOR with the upper half of our random key, then
            // update our three keys
            byte plainByte = data[i];
            result[i] = (byte)(data[i] ^ NextKeyByte());
            UpdateKeys(plainByte);
        }

        return result;
    }

    public void InitializeKeys(String password)
    {
        byte[] passwordBytes = bde.owj(password);
        // Loops over the string length, so it assumes one encoded byte per character; multibyte
        // characters would leave trailing bytes unused or overrun.
        for (int i = 0; i < password.Length; i++)
        {
            UpdateKeys(passwordBytes[i]);
        }
    }

    /// <summary>
    /// Updates our three keys based on the given byte.
    /// </summary>
    /// <param name="b">The byte used to update the keys.</param>
    private void UpdateKeys(byte b)
    {
        keys[0] = (uint)crc.nzx((int)keys[0], b);
        keys[1] += (byte)keys[0];
        // Linear congruential step in unsigned 32-bit arithmetic; overflow wraps silently.
        keys[1] = keys[1] * 134775813u + 1u;
        keys[2] = (uint)crc.nzx((int)keys[2], (byte)(keys[1] >> 24));
    }
}
