/*
 * Stores a salted password hash in a 29-byte block and checks candidate passwords against it.
 * Built from a password, it draws a four-byte random salt, hashes the password bytes followed by
 * the salt, and packs both into the block. Built from stored bytes, it keeps them and parses them
 * lazily on the first HashPassword call. Zero bytes in the salt and hash are replaced by 1 and
 * recorded in a 24-bit mask, so the packed salt and hash bytes contain no zeros.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

sealed class PasswordProtection : ICloneable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] data;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Encoding encoding;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool unpacked;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string saltMask;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string hashMask;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] packedSalt;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] packedHash;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] salt;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] hash;

    internal PasswordProtection(byte[] data, Encoding encoding)
    {
        this.data = data;
        this.encoding = encoding;
    }

    internal PasswordProtection(string password, Encoding encoding)
    {
        this.encoding = encoding;
        this.salt = CreateSalt();
        // unpacked is set before HashPassword so that it uses this.salt directly. Otherwise Unpack
        // would read data, which is still null here.
        this.unpacked = true;
        this.hash = this.HashPassword(password);
        this.packedSalt = PackZeros(this.salt, out this.saltMask);
        this.packedHash = PackZeros(this.hash, out this.hashMask);
        // Layout: byte 0 is 0xFF; bytes 1 to 3 hold the 24 mask bits (4 for salt, then 20 for
        // hash, first character most significant); bytes 4 to 7 hold the packed salt; bytes 8 to
        // 27 hold the packed hash; byte 28 is 0. That is 1 + 3 + 4 + 20 + 1 = 29.
        this.data = new byte[29];
        int i = 0;
        this.data[i++] = byte.MaxValue;
        string text = this.saltMask + this.hashMask;
        this.data[i++] = FromBitString(text.Substring(0, 8));
        this.data[i++] = FromBitString(text.Substring(8, 8));
        this.data[i++] = FromBitString(text.Substring(16, 8));
        Array.Copy(this.packedSalt, 0, this.data, i, this.packedSalt.Length);
        i += this.packedSalt.Length;
        Array.Copy(this.packedHash, 0, this.data, i, this.packedHash.Length);
        i += this.packedHash.Length;
        this.data[i] = 0;
    }

    internal byte[] GetData()
    {
        return this.data;
    }

    internal bool Matches(string password)
    {
        // HashPassword triggers the lazy Unpack first, so this.hash is filled before the
        // comparison below.
        byte[] array = this.HashPassword(password);
        if (array.Length != this.hash.Length)
        {
            return false;
        }
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != this.hash[i])
            {
                return false;
            }
        }
        return true;
    }

    private void Unpack()
    {
        // Only 29-byte blocks are parsed. Other lengths leave salt and hash as they were.
        if (this.data.Length != 29)
        {
            return;
        }
        int i = 0;
        // Skips the leading marker byte.
        i++;
        string text = ToBitString(this.data[i++]) + ToBitString(this.data[i++]) + ToBitString(this.data[i++]);
        this.saltMask = text.Substring(0, 4);
        this.hashMask = text.Substring(4, 20);
        this.packedSalt = new byte[4];
        Array.Copy(this.data, i, this.packedSalt, 0, 4);
        i += 4;
        this.packedHash = new byte[20];
        Array.Copy(this.data, i, this.packedHash, 0, 20);
        i += 20;
        this.salt = UnpackZeros(this.packedSalt, this.saltMask);
        this.hash = UnpackZeros(this.packedHash, this.hashMask);
    }

    private static string ToBitString(byte value)
    {
        // Padding keeps each byte at exactly 8 mask characters. For example, 5 gives "00000101".
        return Convert.ToString(value, 2).PadLeft(8, '0');
    }

    private static byte FromBitString(string bits)
    {
        return (byte)Convert.ToInt32(bits, 2);
    }

    /// <summary>
    /// For example, {0x00, 0x5A} packs to {0x01, 0x5A} with mask "01".
    /// </summary>
    private static byte[] PackZeros(byte[] source, out string mask)
    {
        StringBuilder stringBuilder = new StringBuilder(source.Length);
        byte[] array = new byte[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            byte b = source[i];
            if (b == 0)
            {
                array[i] = 1;
                stringBuilder.Append('0');
            }
            else
            {
                array[i] = b;
                stringBuilder.Append('1');
            }
        }
        mask = stringBuilder.ToString();
        return array;
    }

    private static byte[] UnpackZeros(byte[] packed, string mask)
    {
        // The mask length sets the output length. A '0' restores a zero byte, and a '1' copies the
        // packed byte.
        byte[] array = new byte[mask.Length];
        for (int i = 0; i < mask.Length; i++)
        {
            if (mask[i] == '0')
            {
                array[i] = 0;
            }
            else
            {
                array[i] = packed[i];
            }
        }
        return array;
    }

    private byte[] HashPassword(string password)
    {
        if (!this.unpacked)
        {
            this.Unpack();
            this.unpacked = true;
        }
        // The encoding decides the password's byte form. The salt is appended after those bytes
        // before hashing.
        byte[] bytes = this.encoding.GetBytes(password);
        byte[] array = new byte[bytes.Length + this.salt.Length];
        Array.Copy(bytes, 0, array, 0, bytes.Length);
        Array.Copy(this.salt, 0, array, bytes.Length, this.salt.Length);
        byte[] result;
        try
        {
            byte[] array2 = new HashComputer(StringTable.GetString2(-231438766)).ComputeHash(array);
            result = array2;
        }
        catch
        {
            // Any exception from hashing propagates to the caller.
            throw;
        }
        return result;
    }

    private static byte[] CreateSalt()
    {
        SecureRandomSource random = new SecureRandomSource();
        return new byte[]
        {
            (byte)random.NextIntInRange(0, 255),
            (byte)random.NextIntInRange(0, 255),
            (byte)random.NextIntInRange(0, 255),
            (byte)random.NextIntInRange(0, 255)
        };
    }

    public object Clone()
    {
        // Only the raw block is copied. The clone starts not unpacked, reparses on first use, and
        // recreates its encoding from the same code page.
        byte[] array = new byte[this.data.Length];
        Array.Copy(this.data, 0, array, 0, this.data.Length);
        return new PasswordProtection(array, Encoding.GetEncoding(this.encoding.CodePage));
    }
}
