/*
 * Compresses the bytes of each Write call with variable-width LZW, after an optional predictor
 * pass, and writes the codes to bvjm most significant bit first. Every call starts with a fresh
 * code table and bit writer. Each call therefore emits a self-contained sequence opened by the
 * clear code 256 and closed by the end code 257.
 */
using System.IO;
using System.Runtime.CompilerServices;
internal sealed class LzwEncoder : WriteOnlyStream
{
    private MemoryStream input;
    /// <summary>
    /// An open-addressed table of 5021 slots. codes holds the code assigned to each slot, or -1
    /// when the slot is empty, and prefixes and suffixes hold the pair that the code stands for.
    /// </summary>
    private readonly int[] codes;
    private readonly int[] prefixes;
    private readonly byte[] suffixes;
    private int bitBuffer;
    private int bitMask;
    private int codeWidth;
    private PngPredictorEncoder predictor;
    public LzwEncoder(Stream stream)
        : base(stream)
    {
        codes = new int[5021];
        prefixes = new int[5021];
        suffixes = new byte[5021];
    }
    public LzwEncoder(Stream stream, FilterType filterType, int colors, int bitsPerComponent, int columns)
        : this(stream)
    {
        if (filterType != FilterType.Default)
        {
            predictor = new PngPredictorEncoder(filterType, colors, bitsPerComponent, columns);
        }
        else
        {
            predictor = null;
        }
    }
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (predictor != null)
        {
            input = predictor.Encode(new MemoryStream(buffer, offset, count));
            // The predictor's output replaces the input and is rewound before Compress reads it.
            input.Position = 0L;
        }
        else
        {
            input = new MemoryStream(buffer, offset, count);
        }
        ResetBitWriter();
        ClearTable();
        Compress();
    }
    private void ResetBitWriter()
    {
        bitBuffer = 0;
        bitMask = 128;
        codeWidth = 9;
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
        if (bitMask != 128)
        {
            // Writes the partly filled final byte, with its unused low bits left as zero.
            bvjm.WriteByte((byte)bitBuffer);
        }
    }
    private void WriteBit(bool set)
    {
        if (set)
        {
            bitBuffer |= bitMask;
        }
        bitMask >>= 1;
        if (bitMask == 0)
        {
            bvjm.WriteByte((byte)bitBuffer);
            bitBuffer = 0;
            bitMask = 128;
        }
    }
    private void WriteCode(int code)
    {
        // Emits the low codeWidth bits of code, highest bit first.
        for (int i = 1 << codeWidth - 1; i != 0; i >>= 1)
        {
            WriteBit((i & code) != 0);
        }
    }
    private void Compress()
    {
        // Codes 0 to 255 are single bytes and 256 and 257 are reserved, so new entries start at
        // 258. Empty input makes the prefix the end code.
        int nextCode = 258;
        int prefix = input.ReadByte();
        if (prefix == -1)
        {
            prefix = 257;
        }
        WriteCode(256);
        int current;
        while ((current = input.ReadByte()) != -1)
        {
            int slot = FindSlot(prefix, current);
            // When the next code would not fit in codeWidth bits, the width grows. At 12 bits the
            // encoder instead writes the pending prefix, sends a clear code and restarts the table
            // at 9 bits.
            if (nextCode == 1 << codeWidth)
            {
                if (codeWidth < 12)
                {
                    codeWidth++;
                }
                else
                {
                    WriteCode(prefix);
                    nextCode = 258;
                    ClearTable();
                    WriteCode(256);
                    codeWidth = 9;
                    prefix = current;
                    continue;
                }
            }
            if (codes[slot] != -1)
            {
                // The pair is already in the table, so the current string is extended with its
                // code and nothing is emitted.
                prefix = codes[slot];
                continue;
            }
            codes[slot] = nextCode++;
            prefixes[slot] = prefix;
            suffixes[slot] = (byte)current;
            WriteCode(prefix);
            prefix = current;
        }
        WriteCode(prefix);
        WriteCode(257);
        FlushBits();
    }
    private int FindSlot(int prefix, int suffix)
    {
        // Example at 9 bits: suffix 65 and prefix 66 give 130 ^ 66 = 192 with step 4829, so a
        // collision probes 192 - 4829 + 5021 = 384 next. At 12 bits the index stays below 4096,
        // inside the table.
        int index = suffix << codeWidth - 8 ^ prefix;
        int step = ((index == 0) ? 1 : (5021 - index));
        do
        {
            if (codes[index] == -1 || (prefixes[index] == prefix && suffixes[index] == (byte)suffix))
            {
                return index;
            }
            index -= step;
            if (index < 0)
            {
                index += 5021;
            }
        }
        while (true);
    }
}
