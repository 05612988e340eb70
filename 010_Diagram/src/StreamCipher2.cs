/*
 * A byte-wise stream cipher whose three 32-bit keys are seeded by a password and then advanced by
 * every plaintext byte. Create returns a cipher ready for Encrypt. Open also reads and decrypts a
 * 12-byte header from the Reference's input stream and checks its last byte before returning.
 * Encrypt and Decrypt both feed the plaintext byte into UpdateKeys, so two instances with the same
 * password stay in step when one decrypts exactly the bytes the other encrypted, in the same
 * order. Each instance carries its own key state.
 */
using System;

/// <summary>
/// Stream cipher for password-protected streams.
/// </summary>
sealed class StreamCipher2
{
    /// <summary>
    /// Each instance gets its own array with these starting values; AddPassword and every processed
    /// byte overwrite them.
    /// </summary>
    uint[] keys = new uint[] { 0x12345678, 0x23456789, 0x34567890 };

    Crc32 crc = new Crc32();

    #region creation instances

    private StreamCipher2()
    {
    }

    public static StreamCipher2 Create(string password)
    {
        StreamCipher2 c = new StreamCipher2();

        // A null password is rejected; an empty one is accepted and leaves the keys at their
        // starting values.
        if (null == password)
            throw new ProcessingException(StringTable.GetString2(-231380916));
        c.AddPassword(password);

        return c;
    }

    public static StreamCipher2 Open(string password, Reference rfCompression)
    {
        System.IO.Stream inStream = rfCompression.inStream;
        // The header buffer is stored on the Reference, replacing any earlier buffer there.
        rfCompression.inBuffer = new byte[12];
        byte[] buffer = rfCompression.inBuffer;

        StreamCipher2 man = new StreamCipher2();
        if (null == password)
            throw new ProcessingException(StringTable.GetString2(-231380916));
        man.AddPassword(password);

        Reference.Read(inStream, buffer);
        // Decrypting the header advances the keys by 12 bytes, so the returned cipher continues
        // right after the header.
        byte[] by = man.Decrypt(buffer, buffer.Length);
        // The last header byte must match the top byte of expectedCRC. If it does not and bit
        // 0x0008 of flg is set, it may instead match bits 8 to 15 of expectedCRCBanking. Anything
        // else throws ProcessingException.
        if (by[11] != (byte)(rfCompression.expectedCRC >> 24))
        {
            if ((rfCompression.flg & 0x0008) != 0x0008)
            {
                throw new ProcessingException(StringTable.GetString2(-231380950));
            }
            else if (by[11] != (byte)(rfCompression.expectedCRCBanking >> 8))
            {
                throw new ProcessingException(StringTable.GetString2(-231380950));
            }
        }
        return man;
    }

    #endregion creation instances

    /// <summary>
    /// Gets the next key stream byte
    /// </summary>
    private byte NextKeyByte()
    {
        ushort temp = (ushort)(keys[2] | 0x02);

        // Uses the low 16 bits of keys[2] with bit 1 forced on. Example: temp = 0x0102 gives
        // 0x0102 * 0x0103 = 0x10506, truncated to 0x0506, so the result is 0x05.
        return (byte)((ushort)(temp * (temp ^ 0x01)) >> 8);
    }

    /// <summary>
    /// decodes cipher bytes and change the key pad
    /// </summary>
    public byte[] Decrypt(byte[] buffer, int length)
    {
        if (null == buffer)
        {
            throw new ReaderException3(StringTable.GetString2(-231308723),
                new System.ArgumentException(StringTable.GetString2(-231308709), StringTable.GetString2(-231308780)));
        }

        // Only the first length bytes are processed; a length of 0 returns an empty array and
        // leaves the keys unchanged.
        if (length > buffer.Length)
        {
            throw new ReaderException3(StringTable.GetString2(-231308723),
                new System.ArgumentException(StringTable.GetString2(-231380974), StringTable.GetString2(-231385724)));
        }

        byte[] temp = new byte[length];
        for (int i = 0; i < length; i++)
        {
            byte b = (byte)(buffer[i] ^ NextKeyByte());
            // Keys advance with the decrypted plain byte, matching what Encrypt feeds in.
            UpdateKeys(b);

            temp[i] = b;
        }
        return temp;
    }

    /// <summary>
    /// encodes plain bytes and change the key pad
    /// </summary>
    public byte[] Encrypt(byte[] buffer, int length)
    {
        if (null == buffer)
        {
            throw new ReaderException3(StringTable.GetString2(-231308571),
                new System.ArgumentException(StringTable.GetString2(-231308557), StringTable.GetString2(-231380841)));
        }

        if (length > buffer.Length)
        {
            throw new ReaderException3(StringTable.GetString2(-231308571),
                new System.ArgumentException(StringTable.GetString2(-231381126), StringTable.GetString2(-231385724)));
        }

        byte[] temp = new byte[length];
        for (int i = 0; i < length; i++)
        {
            byte t = buffer[i];
            temp[i] = (byte)(buffer[i] ^ NextKeyByte());

            // The plain byte saved before encryption updates the keys, so Decrypt can reproduce
            // the same key sequence.
            UpdateKeys(t);
        }

        return temp;
    }

    /// <summary>
    /// Initialize the key with password.
    /// </summary>
    public void AddPassword(string password)
    {
        byte[] buffer = StringConverter.GetBytes(password);
        // One UpdateKeys call per character, each taking the encoded byte at that index.
        for (int i = 0; i < password.Length; i++)
        {
            UpdateKeys(buffer[i]);
        }
    }

    /// <summary>
    /// Changes the pad with new byte
    /// </summary>
    private void UpdateKeys(byte b)
    {
        // Each step depends on the one before: keys[0] absorbs b, keys[1] adds the low byte of the
        // new keys[0] and is then multiplied and incremented, and keys[2] absorbs the top byte of
        // the new keys[1].
        keys[0] = (uint)(crc.UpdateCrc((int)keys[0], b));
        keys[1] = keys[1] + (byte)keys[0];
        keys[1] = keys[1] * 0x8088405 + 0x01;
        keys[2] = (uint)(crc.UpdateCrc((int)keys[2], (byte)(keys[1] >> 24)));
    }
}
