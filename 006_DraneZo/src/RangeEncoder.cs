/*
 * A binary range encoder that writes into a byte buffer growing in 1024-byte steps. EncodeBit
 * splits range by an 8-bit probability, renormalizes through two lookup tables once range drops
 * below 127, and emits bytes through ShiftOut. The other Encode methods build fixed decision trees
 * on EncodeBit or the even-split EncodeBitFixed. Flush must run before ToBytes so pending bits
 * reach the buffer.
 */
using System;

internal sealed class RangeEncoder
{
    private byte[] buffer;

    private int bitCount;

    private long position;

    private int range;

    private int runCount;

    private int value;

    public RangeEncoder()
    {
        buffer = new byte[1024];
        range = 254;
        value = 0;
        runCount = 0;
        bitCount = -8;
        position = 0L;
    }

    public void WriteBytes(byte[] data)
    {
        WriteBytes(data, 0, data.Length);
    }

    public void WriteBytes(IStreamBuffer source, int offset, int count)
    {
        // Raw bytes are appended only while bitCount is -8, its value at the start and right after
        // Flush; at any other time nothing is written.
        while (bitCount == -8 && count-- > 0)
        {
            byte item = source[offset++];
            AppendByte(item);
        }
    }

    public void WriteBytes(byte[] source, int offset, int count)
    {
        while (bitCount == -8 && count-- > 0)
        {
            byte item = source[offset++];
            AppendByte(item);
        }
    }

    public void Flush()
    {
        // Pads with 9 - bitCount zero bits so the pending bits are pushed up, then forces ShiftOut
        // to emit the last byte.
        EncodeDirect(0, 9 - bitCount);
        bitCount = 0;
        ShiftOut();
    }

    public byte[] ToBytes()
    {
        byte[] array = new byte[position];
        Array.Copy(buffer, array, position);
        return array;
    }

    public long GetBitPosition()
    {
        // At the start this gives 0 + 8 + 0 - 8 = 0; each held-back 0xFF byte counts 8 bits.
        return position * 8 + 8 + runCount * 8 + bitCount;
    }

    public long GetLength()
    {
        return position;
    }

    public bool EncodeBit(bool bit, int probability)
    {
        // A larger probability gives false a larger share: with range 254 and probability 128,
        // split is 127, so false leaves range 127 with no renormalization, while true adds 128 to
        // value and leaves 126, which renormalizes.
        int split = range * probability >> 8;
        if (bit)
        {
            value += split + 1;
            range -= split + 1;
        }
        else
        {
            range = split;
        }

        if (range < 127)
        {
            int shift = DeflateTables.DeflateTable55[range];
            range = DeflateTables.DeflateTable56[range];
            value <<= shift;
            bitCount += shift;
            if (bitCount > 0)
            {
                ShiftOut();
            }
        }

        return bit;
    }

    public void EncodeDirect(int bits, int count)
    {
        // Writes count bits, most significant first; EncodeDirect(5, 3) writes 1, 0, 1.
        for (int mask = 1 << count - 1; mask != 0; mask >>= 1)
        {
            EncodeBitFixed((bits & mask) != 0);
        }
    }

    public bool EncodeBitFixed(bool bit)
    {
        int split = range >> 1;
        if (bit)
        {
            value += split + 1;
            range -= split + 1;
        }
        else
        {
            range = split;
        }

        if (range < 127)
        {
            range = DeflateTables.DeflateTable56[range];
            value <<= 1;
            bitCount++;
            if (bitCount > 0)
            {
                ShiftOut();
            }
        }

        return bit;
    }

    public void EncodeSymbol(int symbol)
    {
        // Symbol 0 writes false, false; 1 writes true, true; 2 writes false, true; 3 writes true,
        // false.
        bool first = symbol == 1 || symbol == 3;
        if (EncodeBit(first, 156))
        {
            EncodeBit(symbol == 1, 128);
        }
        else
        {
            EncodeBit(symbol == 2, 163);
        }
    }

    public int EncodeLevel(int level, byte[] probabilities)
    {
        // Level 4 writes true three times, false for level >= 6, true for level != 3, then false
        // for level != 4; every level above 8 ends with level != 8 true and is coded alike.
        if (EncodeBit(level != 0, probabilities[0]) && EncodeBit(level != 1, probabilities[1]) && EncodeBit(level != 2, probabilities[2]))
        {
            if (!EncodeBit(level >= 6, probabilities[3]))
            {
                if (EncodeBit(level != 3, probabilities[4]))
                {
                    EncodeBit(level != 4, probabilities[5]);
                }
            }
            else if (EncodeBit(level != 6, probabilities[6]) && EncodeBit(level != 7, probabilities[7]))
            {
                EncodeBit(level != 8, probabilities[8]);
            }
        }

        return level;
    }

    public void EncodeSign(int sign, byte[] probabilities)
    {
        int index = 0;
        // The first bit, sign >= 2, chooses whether probabilities[1] or [2] codes the low bit;
        // sign 3 writes true with [0], then true with [2].
        if (EncodeBit(sign >= 2, probabilities[0]))
        {
            index++;
        }

        EncodeBit((sign & 1) != 0, probabilities[index + 1]);
    }

    public void EncodeValue(int number, int bits)
    {
        if (EncodeBitFixed(number != 0))
        {
            if (number < 0)
            {
                // The magnitude is shifted left with the sign in bit 0, and bits + 1 bits are
                // written; -5 with bits 4 becomes 11, written as 01011.
                EncodeDirect(-number << 1 | 1, bits + 1);
            }
            else
            {
                EncodeDirect(number << 1, bits + 1);
            }
        }
    }

    public void EncodeDistance(int distance)
    {
        // 0 writes one false bit, 2 writes true then false, 3 writes true, true, false, and any
        // other value writes three true bits.
        if (EncodeBit(distance != 0, 142) && EncodeBit(distance != 2, 114))
        {
            EncodeBit(distance != 3, 183);
        }
    }

    public void EncodeTable(qvi table)
    {
        // Covers 4 * 8 * 3 * 11 = 1056 entries; an entry equal to DeflateTable09 costs one flag
        // bit, and a differing one adds its 8 raw bits.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    for (int l = 0; l < 11; l++)
                    {
                        byte b = table.eriu()[i][j][k][l];
                        bool flag = b != DeflateTables.DeflateTable09[i][j][k][l];
                        if (EncodeBit(flag, DeflateTables.DeflateTable06[i][j][k][l]))
                        {
                            EncodeDirect(b, 8);
                        }
                    }
                }
            }
        }

        if (EncodeBitFixed(table.erjg()))
        {
            EncodeDirect(table.eris(), 8);
        }
    }

    private void ShiftOut()
    {
        int shift = 8 + bitCount;
        int top = value >> shift;
        value -= top << shift;
        bitCount -= 8;
        // A top byte of 0xFF may still change through a later carry, so it is only counted; when
        // another byte arrives, a carry in bit 8 first increments the last written byte and turns
        // the held bytes into 0x00, otherwise they stay 0xFF.
        if ((top & 0xFF) != 255)
        {
            if ((top & 0x100) != 0 && position > 0)
            {
                buffer[position - 1]++;
            }

            if (runCount > 0)
            {
                int fill = (((top & 0x100) != 0) ? 0 : 255);
                while (runCount > 0)
                {
                    AppendByte((byte)fill);
                    runCount--;
                }
            }

            AppendByte((byte)top);
        }
        else
        {
            runCount++;
        }
    }

    private void AppendByte(byte item)
    {
        if (position >= buffer.Length)
        {
            Array.Resize(ref buffer, buffer.Length + 1024);
        }

        buffer[position++] = item;
    }
}
