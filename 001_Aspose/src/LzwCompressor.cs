/*
 * LZW-encodes each buffer given to Write as a self-contained block. The bit state and hash table
 * are reset first. Compress then matches (prefix code, byte) pairs through FindSlot and emits
 * codes through WriteCode and WriteBit, starting with clear code 256 and ending with end code 257.
 */
using System.Diagnostics;
using System.IO;

internal sealed class LzwCompressor : FilterStream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MemoryStream input;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HashEntry[] table;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int bitBuffer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte bitMask;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int codeWidth;

    public LzwCompressor(Stream c) : base(c)
    {
        bqef = c;
        table = new HashEntry[5021];
    }

    public override void Write(byte[] c, int e, int g)
    {
        input = new MemoryStream(c, e, g);
        ResetBits();
        ClearTable();
        Compress();
    }

    private void ResetBits()
    {
        bitBuffer = 0;
        bitMask = 128;
        codeWidth = 9;
    }

    private void ClearTable()
    {
        for (int c = 0; c < table.Length; c++)
        {
            table[c].auqa(-1);
        }
    }

    private void FlushBits()
    {
        // Writes a partly filled last byte; its unused low bits stay zero.
        if (bitMask != 128)
        {
            bqef.WriteByte((byte)bitBuffer);
        }
    }

    private void WriteBit(bool c)
    {
        if (c)
        {
            bitBuffer |= (int)bitMask;
        }

        bitMask >>= 1;
        if (bitMask == 0)
        {
            bqef.WriteByte((byte)bitBuffer);
            bitBuffer = 0;
            bitMask = 128;
        }
    }

    private void WriteCode(int c)
    {
        // Sends exactly codeWidth bits, high bit first: width 9 and code 256 give a 1 then eight
        // 0s.
        for (int e = 1 << codeWidth - 1; e != 0; e >>= 1)
        {
            WriteBit((e & c) != 0);
        }
    }

    private void Compress()
    {
        int c = 258;
        int e = input.ReadByte();
        if (e == -1)
        {
            e = 257;
        }

        WriteCode(256);
        int g;
        while ((g = input.ReadByte()) != -1)
        {
            int i = FindSlot(e, g);
            // When the next free code no longer fits, the width grows, so code 512 moves it from 9
            // bits to 10; at 12 bits the table is cleared, a clear code is sent and codes restart
            // at 258.
            if (c == 1 << codeWidth)
            {
                if (codeWidth < 12)
                {
                    codeWidth++;
                }
                else
                {
                    c = 258;
                    ClearTable();
                    WriteCode(256);
                    codeWidth = 9;
                }
            }

            // A known pair extends the current prefix; otherwise the pair becomes a new code, the
            // prefix is sent and matching restarts at this byte.
            if (table[i].auqa() != -1)
            {
                e = table[i].auqa();
            }
            else
            {
                table[i].auqa(c++);
                table[i].auqb(e);
                table[i].auqc((byte)g);
                WriteCode(e);
                e = g;
            }
        }

        WriteCode(e);
        WriteCode(257);
        FlushBits();
    }

    private int FindSlot(int c, int e)
    {
        // At width 9, prefix 65 and byte 66 hash to (66 << 1) ^ 65 = 197; collisions step down by
        // 5021 - 197 = 4824, wrapping past zero.
        int num = e << codeWidth - 8 ^ c;
        int num2 = ((num == 0) ? 1 : (5021 - num));
        while (true)
        {
            HashEntry entry = table[num];
            if (entry.auqa() == -1 || (entry.auqb() == c && entry.auqc() == (byte)e))
            {
                break;
            }

            num -= num2;
            if (num < 0)
            {
                num += 5021;
            }
        }

        return num;
    }
}
