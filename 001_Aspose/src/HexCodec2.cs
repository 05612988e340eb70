/*
 * Converts bytes to hex digit bytes and back. encodeTable gives the output byte for each 4-bit
 * value, and decodeTable inverts it; any lookup of 128 or more counts as invalid. Encoding writes
 * through a fixed chunk buffer to a Stream. The stream-decoding methods skip whitespace, throw
 * IOException on an invalid or unpaired digit and flush decoded bytes in batches of 36.
 */
using System;
using System.IO;

internal sealed class HexCodec2 : IStreamCodec
{
    protected readonly byte[] encodeTable = new byte[16]
    {
        48, 49, 50, 51, 52, 53, 54, 55, 56, 57,
        97, 98, 99, 100, 101, 102
    };

    /// <summary>
    /// Indexed by character code, so only codes below 128 can be looked up in it.
    /// </summary>
    protected readonly byte[] decodeTable = new byte[128];

    public HexCodec2()
    {
        this.InitDecodeTable();
    }

    protected void InitDecodeTable()
    {
        // The loop sets only the 16 digit slots; every other slot keeps the value acrp sets from
        // byte.MaxValue.
        ArrayCopier.acrp(this.decodeTable, byte.MaxValue);
        for (int i = 0; i < this.encodeTable.Length; i++)
        {
            this.decodeTable[this.encodeTable[i]] = (byte)i;
        }
        // Slots 65 to 70 copy the values at 97 to 102, so the two ranges decode to the same
        // digits.
        this.decodeTable[65] = this.decodeTable[97];
        this.decodeTable[66] = this.decodeTable[98];
        this.decodeTable[67] = this.decodeTable[99];
        this.decodeTable[68] = this.decodeTable[100];
        this.decodeTable[69] = this.decodeTable[101];
        this.decodeTable[70] = this.decodeTable[102];
    }

    public int EncodeBlock(byte[] data, int offset, int length, byte[] output, int outputOffset)
    {
        int index = offset;
        int end = offset + length;
        int position = outputOffset;
        while (index < end)
        {
            int value = data[index++] & 0xFF;
            // High nibble first: byte 0xAB writes encodeTable[10] and then encodeTable[11].
            output[position++] = this.encodeTable[(int)((uint)value >> 4)];
            output[position++] = this.encodeTable[(int)((uint)value & 0xFu)];
        }
        return position - outputOffset;
    }

    public int Encode(byte[] data, int offset, int length, Stream output)
    {
        if (length < 0)
        {
            return 0;
        }
        // 72 bytes hold the encoding of one 36-byte chunk; a length of 100 is written as chunks of
        // 36, 36 and 28.
        byte[] buffer = new byte[72];
        int remaining = length;
        while (remaining > 0)
        {
            int chunk = Math.Min(36, remaining);
            int count = this.EncodeBlock(data, offset, chunk, buffer, 0);
            output.Write(buffer, 0, count);
            offset += chunk;
            remaining -= chunk;
        }
        // Returns twice the requested length; a negative length returns 0 without writing
        // anything.
        return length * 2;
    }

    private static bool IsWhitespace(char c)
    {
        if (c != '\n' && c != '\r' && c != '\t')
        {
            return c == ' ';
        }
        return true;
    }

    private byte Lookup(int c)
    {
        // Codes past the table give 255, which fails the 128 check just like an unknown digit.
        return c < this.decodeTable.Length ? this.decodeTable[c] : byte.MaxValue;
    }

    public int Decode(byte[] data, int offset, int length, Stream output)
    {
        int decoded = 0;
        byte[] buffer = new byte[36];
        int buffered = 0;
        int end = offset + length;
        // Trailing whitespace is trimmed first so that whitespace after the last digit is not read
        // as a missing low digit.
        while (end > offset && IsWhitespace((char)data[end - 1]))
        {
            end--;
        }
        int index = offset;
        while (index < end)
        {
            while (index < end && IsWhitespace((char)data[index]))
            {
                index++;
            }
            byte high = this.Lookup(data[index++]);
            while (index < end && IsWhitespace((char)data[index]))
            {
                index++;
            }
            // If the input ends right after a high digit, low becomes 255 and the pair throws.
            byte low = index < end ? this.Lookup(data[index++]) : byte.MaxValue;
            // The OR of the two lookups is 128 or more when either is invalid, because valid
            // digits are 0 to 15.
            if ((high | low) >= 128)
            {
                throw new IOException("Invalid hex digit sequence");
            }
            buffer[buffered++] = (byte)((high << 4) | low);
            if (buffered == buffer.Length)
            {
                output.Write(buffer, 0, buffered);
                buffered = 0;
            }
            // Counts output bytes, not input characters.
            decoded++;
        }
        if (buffered > 0)
        {
            output.Write(buffer, 0, buffered);
        }
        return decoded;
    }

    /// <summary>
    /// Decodes hex characters from a string the same way Decode reads bytes, and returns the number
    /// of bytes written to output.
    /// </summary>
    public int EncodeText(string text, Stream output)
    {
        int decoded = 0;
        byte[] buffer = new byte[36];
        int buffered = 0;
        int end = text.Length;
        while (end > 0 && IsWhitespace(text[end - 1]))
        {
            end--;
        }
        int index = 0;
        while (index < end)
        {
            while (index < end && IsWhitespace(text[index]))
            {
                index++;
            }
            byte high = this.Lookup(text[index++]);
            while (index < end && IsWhitespace(text[index]))
            {
                index++;
            }
            byte low = index < end ? this.Lookup(text[index++]) : byte.MaxValue;
            if ((high | low) >= 128)
            {
                throw new IOException("Invalid hex digit sequence");
            }
            buffer[buffered++] = (byte)((high << 4) | low);
            if (buffered == buffer.Length)
            {
                output.Write(buffer, 0, buffered);
                buffered = 0;
            }
            decoded++;
        }
        if (buffered > 0)
        {
            output.Write(buffer, 0, buffered);
        }
        return decoded;
    }

    internal byte[] DecodeString(string text, int offset, int length)
    {
        if (text == null)
        {
            throw new ArgumentNullException("Invalid input");
        }
        // Comparing offset with text.Length - length avoids computing offset + length, so large
        // values cannot overflow past the check.
        if (offset < 0 || length < 0 || offset > text.Length - length)
        {
            throw new IndexOutOfRangeException("Invalid input");
        }
        // No whitespace is skipped here, and every two characters form one byte, so length 6 gives
        // 3 bytes.
        if ((length & 1) != 0)
        {
            throw new ArgumentException("Odd number of characters.", StringTable.xjd(-301657137));
        }
        int count = length >> 1;
        byte[] result = new byte[count];
        int index = offset;
        for (int i = 0; i < count; i++)
        {
            byte high = this.Lookup(text[index++]);
            byte low = this.Lookup(text[index++]);
            if ((high | low) >= 128)
            {
                throw new IOException("Invalid hex digit sequence");
            }
            result[i] = (byte)((high << 4) | low);
        }
        return result;
    }
}
