using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The class for the high-byte mapping encoding table.
/// The high byte of a char code selects a sub-header, which maps the low byte into the glyph index array.
/// </summary>
internal sealed class CharacterMapTable : CmapSubtable2
{
    private CharacterMapTable.CharacterMapRange[] _subHeaders;
    private ushort[] _glyphIndexArray;
    private long _glyphOffset;
    private readonly int[] _subHeaderKeys = new int[256];

    /// <summary>
    /// Initializes a new instance of the class using the given platform ID, encoding ID
    /// and options.
    /// </summary>
    /// <param name="platformId">The platform ID</param>
    /// <param name="encodingId">The encoding ID</param>
    /// <param name="options">The options</param>
    public CharacterMapTable(ushort platformId, ushort encodingId, CharacterMapOptions options)
        : base(platformId, encodingId, options, 2)
    {
    }

    /// <summary>
    /// Used to do some initial data parsing / checking tasks here on some
    /// format-specific Cmap subtable objects.
    /// </summary>
    /// <param name="fs">FontReader (positioned at the start of the subtable) to read/parse from.</param>
    internal override void Visit(BigEndianReader2 fs)
    {
        // Skips two 16-bit header fields that come before the 256 sub-header keys.
        fs.bhfe();
        fs.bhfe();

        // The number of sub-headers is the number of distinct key values. Duplicate keys share one
        // sub-header.
        Dictionary<int, object> foundKeys = new Dictionary<int, object>();

        for (int i = 0; i < 256; i++)
        {
            this._subHeaderKeys[i] = fs.bhfe();
            if (!foundKeys.ContainsKey(this._subHeaderKeys[i]))
            {
                foundKeys.Add(this._subHeaderKeys[i], null);
            }
        }

        this._subHeaders = new CharacterMapTable.CharacterMapRange[foundKeys.Count];
        // Starts at the last stream position and shrinks to the earliest glyph range start of any
        // sub-header.
        this._glyphOffset = fs.bhez().Length - 1;
        long maxGlridOffset = 0;
        for (int i = 0; i < this._subHeaders.Length; i++)
        {
            this._subHeaders[i] = default(CharacterMapTable.CharacterMapRange);
            this._subHeaders[i].FirstChar = fs.bhfe();
            this._subHeaders[i].CharCount = fs.bhfe();
            this._subHeaders[i].Delta = fs.bhfd();
            this._subHeaders[i].Offset = fs.bhfe();

            // Each range offset is resolved against the position right after its own sub-header is
            // read.
            this._subHeaders[i].GlyphArrayPosition = fs.bhez().Position;

            long currentMinGlridOffset = fs.bhez().Position + this._subHeaders[i].Offset;
            // Each glyph entry is two bytes, so a range ends at its start + 2 * CharCount.
            long currentMaxGlridOffset = fs.bhez().Position + this._subHeaders[i].Offset + (this._subHeaders[i].CharCount * 2);

            if (currentMinGlridOffset < this._glyphOffset)
            {
                this._glyphOffset = currentMinGlridOffset;
            }

            if (currentMaxGlridOffset > maxGlridOffset)
            {
                maxGlridOffset = currentMaxGlridOffset;
            }
        }

        // The end is clipped to the stream length. A negative span yields an empty array. For
        // example, offset 100 and end 120 give 10 entries.
        long glyphArrayEnd = Math.Min(maxGlridOffset, fs.bhez().Length);
        this._glyphIndexArray = new ushort[Math.Max(0L, (glyphArrayEnd - this._glyphOffset) / 2)];
        fs.bhez().Seek(this._glyphOffset, SeekOrigin.Begin);

        for (long i = 0; i < this._glyphIndexArray.Length; i++)
        {
            this._glyphIndexArray[i] = fs.bhfe();
        }

        base.Visit(fs);
    }

    /// <summary>
    /// Lookups a glyphIndex by the specific char code / unicode value.
    /// </summary>
    /// <param name="charCode">The char code / unicode value.</param>
    /// <returns>The glyph index.</returns>
    public override int GetGlyphIndex(char charCode)
    {
        int glyphIndex;

        // Get the position in the glyphIndex array from the given charCode,
        byte[] buf = BitConverter.GetBytes((short)charCode);
        // Codes are encoded through EncodeChar only when IsNotWindowsUnicode() is false. Otherwise
        // the two bytes of the char code are used.
        if (!this.IsNotWindowsUnicode())
        {
            buf = this.EncodeChar(charCode);
        }

        byte b = buf[0];
        int shKey = 0;     // Start with the subHeaderKey of the first high byte,
        if (buf.Length > 1)
        { // This is a two-byte encoding,
            // The key divided by 8 is the sub-header index. Sub-header 0 takes its code from the
            // first byte alone.
            shKey = this._subHeaderKeys[b] / 8;  // Get the subHeader key,
            if (shKey == 0)
            {
                b = buf[0];  // Encoded in low byte (the subheader key is zero)
            }
            else
            {
                b = buf[1];  // Encoded in the high-byte
            }
        }
        else
        {
            shKey = 0;
            b = buf[0];  // One byte encoding, get the index as given.
        }

        // Any index outside the sub-header array maps to glyph 0.
        if (shKey < 0 || shKey >= this._subHeaders.Length)
        {
            return 0;
        }

        CharacterMapTable.CharacterMapRange subHeader = this._subHeaders[shKey];

        if (subHeader.FirstChar <= b && b < subHeader.FirstChar + subHeader.CharCount)
        {
            // Given charCode could be found within the selected subHeader's range,
            long arrayIndex = ((subHeader.GlyphArrayPosition + subHeader.Offset) - this._glyphOffset) / 2 + (b - subHeader.FirstChar);
            if (arrayIndex < 0 || arrayIndex >= this._glyphIndexArray.Length)
            {
                return 0;
            }

            glyphIndex = this._glyphIndexArray[arrayIndex];
            // The delta is added only to a nonzero result, and % 65536 keeps a negative sum
            // negative.
            if (glyphIndex != 0)
            {
                glyphIndex += subHeader.Delta;
                glyphIndex %= 65536;
            }

            return glyphIndex;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Scans every code from 0 to 65535 and records only those with a positive glyph index. Entries
    /// whose GetMinY() is 0 are also passed to bapr.
    /// </summary>
    internal override CharacterMapResult Lookup(CharacterMapFilter filter)
    {
        CharacterMapResult value = new CharacterMapResult(((CharWriter)this.GetTable()).fwhv());
        int charCode;
        for (charCode = 0; charCode <= 65535; charCode++)
        {
            int glyphIndex = this.GetGlyphIndex((char)charCode);
            if (glyphIndex > 0)
            {
                GlyphMetrics4 metrics = filter.csvl(glyphIndex);
                Margins4 glid = new Margins4((char)charCode, glyphIndex, metrics.ggah, metrics.ggai);
                value.bapq(glid);
                if (glid.GetMinY() == 0)
                {
                    value.bapr(glid);
                }
            }

            if (charCode >= 65535)
            {
                break;
            }
        }

        return value;
    }

    private struct CharacterMapRange
    {
        public ushort FirstChar;
        public ushort CharCount;
        public short Delta;
        public ushort Offset;
        public long GlyphArrayPosition;
    }
}
