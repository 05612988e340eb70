/*
 * Converts between a DER SEQUENCE holding two INTEGERs, r and s, and a flat array holding both
 * values as equal-width big-endian halves. ParseDerSignature goes from DER to the flat form and
 * ToDerSignature goes back. TrimLeadingZero drops a single leading zero byte from any array. Each
 * method works on its own MemoryStream and keeps no state.
 */
using System;
using System.IO;

internal sealed class DerSignatureCodec
{
    private DerSignatureCodec()
    {
    }

    /// <summary>
    /// Returns a 2 * size array with r right-aligned in the first half and s in the second; each
    /// INTEGER length is read as a single short-form byte.
    /// </summary>
    internal static byte[] ParseDerSignature(byte[] der, int size)
    {
        byte[] r, s;
        MemoryStream stream = new MemoryStream(der);
        // Skips the SEQUENCE tag byte.
        stream.ReadByte();
        int length = stream.ReadByte();
        // A length byte with the high bit set is long form: its low 7 bits count the big-endian
        // length bytes that follow, at most 4 here; 0x81 0xC8 gives 200.
        if (length > 127)
        {
            int lengthBytes = length & 127;
            if (lengthBytes > 4)
            {
                throw new IOException("DER length more than 4 bytes: " + ValueFormatter.FormatIntInvariant(lengthBytes));
            }
            length = 0;
            for (int k = 0; k < lengthBytes; k++)
            {
                int next = stream.ReadByte();
                if (next < 0)
                {
                    throw new IOException("DER length pattern truncated");
                }
                length = (length << 8) + next;
            }
            if (length < 0)
            {
                throw new IOException("corrupted stream - negative length found");
            }
        }
        // read in the value
        stream.ReadByte();
        int rCopyLength;
        int sCopyLength;
        int rLength = stream.ReadByte();
        r = new byte[rLength];
        stream.Read(r, 0, r.Length);
        // Skips the INTEGER tag of s before its length byte.
        stream.ReadByte();
        int sLength = stream.ReadByte();
        s = new byte[sLength];
        stream.Read(s, 0, s.Length);
        stream.Close();
        byte[] result = new byte[2 * size];

        // A value of size + 1 bytes is taken only when it starts with a 0x00 sign byte, which is
        // dropped; a longer value, or one whose first byte is nonzero, leaves its half all zero.
        // With size 32, a 33-byte r starting 0x00 fills result[0..31], and a 31-byte r lands in
        // result[1..31] with result[0] zero.
        if (r.Length <= size + 1)
        {
            if (!(r.Length == size + 1 && r[0] != 0))
            {
                if (r.Length == size + 1)
                {
                    Array.Copy(r, 1, result, 0, size);
                }
                else if (r.Length == size)
                {
                    Array.Copy(r, 0, result, 0, size);
                }
                else
                {
                    rCopyLength = r.Length;
                    int rOffset = size - rCopyLength;
                    Array.Copy(r, 0, result, rOffset, rCopyLength);
                }
            }
        }
        if (s.Length <= size + 1)
        {
            if (!(s.Length == size + 1 && s[0] != 0))
            {
                if (s.Length == size + 1)
                {
                    Array.Copy(s, 1, result, size, size);
                }
                else if (s.Length == size)
                {
                    Array.Copy(s, 0, result, size, size);
                }
                else
                {
                    sCopyLength = s.Length;
                    // s is right-aligned against the end of the array: with size 32 and 30 bytes
                    // of s, the offset is 34.
                    int sOffset = 2 * size - sCopyLength;
                    Array.Copy(s, 0, result, sOffset, sCopyLength);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Expects r and s as the two equal halves of the array; leading zero bytes of each half are
    /// skipped before encoding.
    /// </summary>
    internal static byte[] ToDerSignature(byte[] signature)
    {
        MemoryStream stream;
        int rStart, sStart, totalLength, k;
        byte[] lengthBuffer;
        int total = signature.Length;
        int half = total / 2;
        rStart = 0;
        for (; rStart < half; rStart++)
        {
            if (signature[rStart] != 0)
            {
                break;
            }
        }
        sStart = half;
        for (; sStart < total; sStart++)
        {
            if (signature[sStart] != 0)
            {
                break;
            }
        }
        int rIndex, sIndex;
        int rLength = half - rStart;
        int sLength = total - sStart;
        // A first significant byte with its high bit set would make the DER INTEGER negative, so a
        // 0x00 byte is written before it.
        bool rPad = !((signature[rStart] & 0x80) == 0);
        bool sPad = !((signature[sStart] & 0x80) == 0);
        stream = new MemoryStream();
        stream.WriteByte(0x30);
        // The 4 covers the two INTEGER tags and their two single-byte lengths; 32-byte r and s,
        // both padded, give 32 + 32 + 4 + 2 = 70, written in short form as 0x46.
        totalLength = rLength + sLength + 4 + (rPad ? 1 : 0) + (sPad ? 1 : 0);
        byte[] lengthBytes;
        bool started;
        // Long form writes 0x80 plus the count of length bytes, then the bytes from the first
        // nonzero one, so 200 becomes 0x81 0xC8.
        if (totalLength >= 128)
        {
            lengthBuffer = new byte[4];
            lengthBuffer[0] = (byte)(totalLength >> 24);
            lengthBuffer[1] = (byte)(totalLength >> 16);
            lengthBuffer[2] = (byte)(totalLength >> 8);
            lengthBuffer[3] = (byte)totalLength;
            lengthBytes = lengthBuffer;
            started = false;
            for (k = 0; k < lengthBytes.Length; k++)
            {
                if (lengthBytes[k] != 0)
                {
                    if (!started)
                    {
                        started = true;
                        stream.WriteByte((byte)(4 - k + 0x80));
                    }
                    stream.WriteByte(lengthBytes[k]);
                }
            }
        }
        else
        {
            stream.WriteByte((byte)totalLength);
        }
        stream.WriteByte(0x02);
        stream.WriteByte((byte)(rPad ? rLength + 1 : rLength));
        if (rPad)
        {
            stream.WriteByte(0x00);
        }
        for (rIndex = rStart; rIndex < half; rIndex++)
        {
            stream.WriteByte(signature[rIndex]);
        }
        stream.WriteByte(0x02);
        stream.WriteByte((byte)(sPad ? sLength + 1 : sLength));
        if (sPad)
        {
            stream.WriteByte(0x00);
        }
        for (sIndex = sStart; sIndex < total; sIndex++)
        {
            stream.WriteByte(signature[sIndex]);
        }
        byte[] result = stream.ToArray();
        stream.Close();
        return result;
    }
    /// <summary>
    /// Returns a new array without the first byte when that byte is 0x00, otherwise the same array
    /// instance; an empty array throws on value[0].
    /// </summary>
    internal static byte[] TrimLeadingZero(byte[] value)
    {
        byte[] result;
        int length = value.Length;
        if (value[0] == 0)
        {
            result = new byte[value.Length - 1];
            Array.Copy(value, 1, result, 0, length - 1);
        }
        else
        {
            result = value;
        }
        return result;
    }
}
