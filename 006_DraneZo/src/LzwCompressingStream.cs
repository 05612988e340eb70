/*
 * LZW-encodes the bytes of each Write into the wrapped stream as variable-width codes, most
 * significant bit first, after an optional Transform pass. Code 0x100 is written at the start and
 * after each table clear, and 0x101 ends the output. New strings get codes from 0x102 upward in a
 * 5021-slot open-addressed table. Every Write is a complete sequence: bit state and table are
 * reset first, and the last partial byte is flushed at the end.
 */
using System.IO;

internal sealed class LzwCompressingStream : ForwardOnlyStream
{
    #region Fields

    private MemoryStream input;
    private readonly int[] codes;
    private readonly int[] prefixes;
    private readonly byte[] suffixes;

    private int bitBuffer;
    private int bitMask;
    private int codeLength;
    private Transform transform;

    #endregion

    #region Constructor

    public LzwCompressingStream(Stream stream) : base(stream)
    {
        // Each slot holds a code, its prefix code and the appended byte; codes[slot] = -1 marks
        // the slot empty.
        codes = new int[5021];
        prefixes = new int[5021];
        suffixes = new byte[5021];
    }

    public LzwCompressingStream(Stream stream, TransformMode encodingParameter, int width, int height, int k) : this(stream)
    {
        if (encodingParameter != TransformMode.Unset)
        {
            transform = new Transform(encodingParameter, width, height, k);
        }
        else
        {
            transform = null;
        }
    }

    #endregion

    #region Methods

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (transform != null)
        {
            // The stream returned by the transform is rewound before it is read.
            input = transform.azct(new MemoryStream(buffer, offset, count));
            input.Seek(0L, SeekOrigin.Begin);
        }
        else
        {
            input = new MemoryStream(buffer, offset, count);
        }

        ResetBits();
        ClearTable();
        Compress();
    }

    private void ResetBits()
    {
        bitBuffer = 0;
        bitMask = 0x80;
        codeLength = 9;
    }

    private void ClearTable()
    {
        for (int i = 0; i < codes.Length; i++)
        {
            codes[i] = -1;
        }
    }

    private void FlushBits()
    {
        // Pending bits sit at the high end of bitBuffer, so a partial byte goes out padded with
        // zero low bits; when output ends on a byte boundary nothing more is written.
        if (bitMask != 0x80)
        {
            innerStream.WriteByte((byte) bitBuffer);
        }
    }

    private void WriteBit(bool val)
    {
        if (val)
        {
            bitBuffer |= bitMask;
        }

        bitMask = (int) (((uint) bitMask) >> 1);
        if (bitMask == 0)
        {
            innerStream.WriteByte((byte) bitBuffer);
            bitBuffer = 0;
            bitMask = 0x80;
        }
    }

    private void WriteCode(int code)
    {
        // Emits exactly codeLength bits, highest first: at 9 bits the mask runs from 0x100 down to
        // 1.
        for (int i = 1 << codeLength - 1; i != 0; i = (int) (((uint) i) >> 1))
        {
            WriteBit((code & i) != 0);
        }
    }

    private void Compress()
    {
        int code = 0x102;
        int prefix = input.ReadByte();
        if (prefix == -1)
        {
            // Empty input yields the start code followed by 0x101 twice.
            prefix = 0x101;
        }

        WriteCode(0x100);
        int next;
        while ((next = input.ReadByte()) != -1)
        {
            int slot = FindSlot(prefix, next);
            // When the next code would need one more bit, the width grows, up to 12 bits. At 12
            // bits with code 4096, the current prefix is written, the table is cleared and 0x100
            // is sent, and this byte starts a new string.
            if (code == (1 << codeLength))
            {
                if (codeLength < 12)
                {
                    codeLength++;
                }
                else
                {
                    WriteCode(prefix);
                    code = 0x102;
                    ClearTable();
                    WriteCode(0x100);
                    codeLength = 9;
                    prefix = next;
                    continue;
                }
            }

            if (codes[slot] != -1)
            {
                prefix = codes[slot];
                continue;
            }

            codes[slot] = code++;
            prefixes[slot] = prefix;
            suffixes[slot] = (byte) next;
            WriteCode(prefix);
            prefix = next;
        }

        WriteCode(prefix);
        WriteCode(0x101);
        FlushBits();
    }

    private int FindSlot(int prefix, int nextChar)
    {
        // Hash of the pair: with codeLength 9 and byte 65 the start slot is 130 XOR prefix. A
        // collision steps back by 5021 - index, wrapping below zero, until the same pair or an
        // empty slot turns up.
        int index = (nextChar << codeLength - 8) ^ prefix;
        int step = (index == 0) ? 1 : (5021 - index);
        while ((codes[index] != -1) && ((prefixes[index] != prefix) || (suffixes[index] != ((byte) nextChar))))
        {
            index -= step;
            if (index < 0)
            {
                index += 5021;
            }
        }

        return index;
    }

    #endregion
}
