/*
 * A byte-wise stream cipher whose state is three 32-bit words in keys, mixed through table.
 * FromKey or FromHeader feed the password through Absorb. After that, each data byte is XORed with
 * NextKeyByte and one byte goes back into UpdateKeys, so bytes must be processed in their stream
 * order.
 */
using System;

internal sealed partial class StreamCipher3
{
    private uint[] keys;
    private SBox table;

    private StreamCipher3()
    {
    }

    // Create a cipher from a password
    public static StreamCipher3 FromKey(string key)
    {
        StreamCipher3 pDFRC4 = new StreamCipher3();
        if (key == null)
        {
            throw new CipherKeyException(StringTable5.Lookup(-845061555));
        }

        pDFRC4.Absorb(key);
        return pDFRC4;
    }

    // Create a cipher from a password and check it against the header
    public static StreamCipher3 FromHeader(string key, CipherHeader basegen)
    {
        System.IO.Stream stream = basegen.bkst;
        basegen.bkss = new byte[12];
        byte[] array = basegen.bkss;
        StreamCipher3 pDFRC = new StreamCipher3();
        if (key == null)
        {
            throw new CipherKeyException(StringTable5.Lookup(-845061555));
        }

        pDFRC.Absorb(key);
        CipherHeader.bkxd(stream, array);
        // The 12 header bytes read from the stream are decrypted. Byte 11 must equal the top byte
        // of bkrx. When bit 3 of bkrn is set, it may instead equal bits 8–15 of bkrv. Otherwise
        // the password is rejected.
        byte[] array2 = pDFRC.ApplyKeystreamPlain(array, array.Length);
        if (array2[11] != (byte)(basegen.bkrx >> 24))
        {
            if ((basegen.bkrn & 8) != 8)
            {
                throw new CipherKeyException(StringTable5.Lookup(-845061513));
            }

            if (array2[11] != (byte)(basegen.bkrv >> 8))
            {
                throw new CipherKeyException(StringTable5.Lookup(-845061513));
            }
        }

        return pDFRC;
    }

    // Get the next keystream byte
    private byte NextKeyByte()
    {
        // Takes the low 16 bits of keys[2] with bit 1 forced on, and returns bits 8–15 of
        // num*(num^1). For example, keys[2]=0 gives num=2 and 2*3=6, so the byte is 0.
        ushort num = (ushort)((ushort)keys[2] | 2u);
        return (byte)(num * (num ^ 1) >> 8);
    }

    public byte[] ApplyKeystreamPlain(byte[] content, int len)
    {
        if (content == null)
        {
            throw new CipherError(StringTable5.Lookup(-845061611), new ArgumentException(StringTable5.Lookup(-845061585), StringTable5.Lookup(-845061394)));
        }

        if (len > content.Length)
        {
            throw new CipherError(StringTable5.Lookup(-845061611), new ArgumentException(StringTable5.Lookup(-845061379), StringTable5.Lookup(-844736312)));
        }

        // A len of zero returns an empty array and leaves the state unchanged.
        byte[] array = new byte[len];
        for (int i = 0; i < len; i++)
        {
            byte b = (byte)(content[i] ^ NextKeyByte());
            // The decrypted output byte is fed back; ApplyKeystreamCipher feeds back its input
            // instead, which makes the two methods inverses.
            UpdateKeys(b);
            array[i] = b;
        }

        return array;
    }

    public byte[] ApplyKeystreamCipher(byte[] content, int len)
    {
        if (content == null)
        {
            throw new CipherError(StringTable5.Lookup(-845061264), new ArgumentException(StringTable5.Lookup(-845061366), StringTable5.Lookup(-844942603)));
        }

        if (len > content.Length)
        {
            throw new CipherError(StringTable5.Lookup(-845061264), new ArgumentException(StringTable5.Lookup(-845061162), StringTable5.Lookup(-844736312)));
        }

        byte[] array = new byte[len];
        for (int i = 0; i < len; i++)
        {
            // The input byte is saved because the state update uses it, not the XORed output.
            byte b = content[i];
            array[i] = (byte)(content[i] ^ NextKeyByte());
            UpdateKeys(b);
        }

        return array;
    }

    public void Absorb(string key)
    {
        byte[] array = ByteEncoder.cjzx(key);
        // One encoded byte per character of key is fed through the same update used for data.
        for (int i = 0; i < key.Length; i++)
        {
            UpdateKeys(array[i]);
        }
    }

    private void UpdateKeys(byte a)
    {
        // Update the key state
        keys[0] = (uint)table.dfcc((int)keys[0], a);
        // Each step uses the register just updated before it. The low byte of keys[0] enters
        // keys[1], which then advances by multiply-and-add modulo 2^32. The top byte of keys[1]
        // then drives keys[2].
        keys[1] += (byte)keys[0];
        keys[1] = (keys[1] * 134775813) + 1;
        keys[2] = (uint)table.dfcc((int)keys[2], (byte)(keys[1] >> 24));
    }
}
