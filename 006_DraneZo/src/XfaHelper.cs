/*
 * Holds a block of font metrics and reads and writes it in one fixed field order, plus a helper
 * that maps characters of a native font to glyph entries and scaled sizes. MetricsTable fills its
 * fields in GetData or copies them from another table in UpdateMembers. In Serialize, when it owns
 * its source, it first recomputes the advance and bearing extremes from the source's entries and
 * glyph bounds. GlyphMapper collects characters through a CharMapBuilder, then lazily builds a
 * cached glyph dictionary and a sorted character array that its later lookups read.
 */
using System;

internal sealed class MetricsTable : DataBlock7
{
    private float scale;
    private ushort flags;
    private ushort advanceWidthMax;
    private short minLeftBearing;
    private short ascent;
    private short descent;
    private short lineGap;
    private short reservedPadding;
    private short minRightBearing;
    private short maxExtent;
    private short caretSlopeRise;
    private short caretSlopeRun;
    private short caretOffset;

    internal MetricsTable(ComponentRegistry3 dataManager, OpenTypeFont font) : base(dataManager, font)
    {
        this.scale = 1.0F;
    }

    public static string DisplayName()
    {
        return StringDecoder2.GetString(1580594608);
    }

    public float GetScale()
    {
        return this.scale;
    }

    public ushort GetFlags()
    {
        return this.flags;
    }

    internal void SetFlags(ushort value)
    {
        this.flags = value;
    }

    public ushort GetAdvanceWidthMax()
    {
        return this.advanceWidthMax;
    }

    public short GetMinRightBearing()
    {
        return this.minRightBearing;
    }

    internal void SetMinRightBearing(short value)
    {
        this.minRightBearing = value;
    }

    public short GetMinLeftBearing()
    {
        return this.minLeftBearing;
    }

    internal void SetMinLeftBearing(short value)
    {
        this.minLeftBearing = value;
    }

    public short GetMaxExtent()
    {
        return this.maxExtent;
    }

    internal void SetMaxExtent(short value)
    {
        this.maxExtent = value;
    }

    public short GetAscent()
    {
        return this.ascent;
    }

    internal void SetAscent(short value)
    {
        this.ascent = value;
    }

    public short GetDescent()
    {
        return this.descent;
    }

    internal void SetDescent(short value)
    {
        this.descent = value;
    }

    public short GetLineGap()
    {
        return this.lineGap;
    }

    public short GetCaretSlopeRun()
    {
        return this.caretSlopeRun;
    }

    public short GetCaretSlopeRise()
    {
        return this.caretSlopeRise;
    }

    public short GetReservedPadding()
    {
        return this.reservedPadding;
    }

    public short GetCaretOffset()
    {
        return this.caretOffset;
    }

    /// <summary>
    /// Seeks to the offset GetLength reports, then reads the fields in the order Serialize writes
    /// them. The four unnamed int16 values only advance the reader. Any change in order or count
    /// here must be matched in Serialize, or every later field shifts.
    /// </summary>
    internal override void GetData(BigEndianReader blockManager)
    {
        blockManager.Seek(GetLength());
        this.scale = blockManager.ReadFixed();

        this.ascent = blockManager.ReadShort();
        this.descent = blockManager.ReadShort();
        this.lineGap = blockManager.ReadShort();
        this.advanceWidthMax = blockManager.ReadUShort();
        this.minLeftBearing = blockManager.ReadShort();
        this.minRightBearing = blockManager.ReadShort();
        this.maxExtent = blockManager.ReadShort();
        this.caretSlopeRise = blockManager.ReadInt16();
        this.caretSlopeRun = blockManager.ReadInt16();
        this.caretOffset = blockManager.ReadInt16();
        blockManager.ReadInt16();
        blockManager.ReadInt16();
        blockManager.ReadInt16();
        blockManager.ReadInt16();
        this.reservedPadding = blockManager.ReadInt16();
        this.flags = blockManager.ReadUInt16();
        base.GetData(blockManager);
    }

    /// <summary>
    /// Only a table that owns its source is rebuilt here. UpdateMetrics runs first, so
    /// advanceWidthMax, both minimum bearings and maxExtent are written as freshly computed, while
    /// the other fields are written as stored. Otherwise the base class serializes.
    /// </summary>
    internal override void Serialize(out byte[] result, out uint blockLength, out uint dataLength)
    {
        if (GetOwnsSource())
        {
            using (var ms = new System.IO.MemoryStream())
            using (var writer = new FontWriter3((System.IO.Stream)ms, true))
            {
                this.UpdateMetrics();
                writer.WriteFixed(this.scale);
                writer.WriteFWord(this.ascent);
                writer.WriteFWord(this.descent);
                writer.WriteFWord(this.lineGap);
                writer.WriteUFWord(this.advanceWidthMax);
                writer.WriteFWord(this.minLeftBearing);
                writer.WriteFWord(this.minRightBearing);
                writer.WriteFWord(this.maxExtent);
                writer.WriteInt16(this.caretSlopeRise);
                writer.WriteInt16(this.caretSlopeRun);
                writer.WriteInt16(this.caretOffset);
                // Four zero slots, matching the four values GetData skips.
                writer.WriteInt16(0);
                writer.WriteInt16(0);
                writer.WriteInt16(0);
                writer.WriteInt16(0);
                writer.WriteInt16(this.reservedPadding);
                writer.WriteUInt16(this.flags);
                this.FinishWrite(writer, ms, out result, out blockLength, out dataLength);
                return;
            }
        }

        base.Serialize(out result, out blockLength, out dataLength);
    }

    /// <summary>
    /// A null block is ignored. A block of any other type raises the Error3005 exception, with
    /// DisplayName as its argument.
    /// </summary>
    internal override void UpdateMembers(DataBlock7 block)
    {
        if (block == null)
        {
            return;
        }

        var table = block as MetricsTable;
        if (table == null)
        {
            throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { DisplayName() }));
        }

        this.scale = table.scale;
        this.flags = table.GetFlags();
        this.advanceWidthMax = table.advanceWidthMax;
        this.minLeftBearing = table.minLeftBearing;
        this.ascent = table.ascent;
        this.descent = table.descent;
        this.lineGap = table.lineGap;
        this.reservedPadding = table.reservedPadding;
        this.minRightBearing = table.minRightBearing;
        this.maxExtent = table.maxExtent;
        this.caretSlopeRise = table.caretSlopeRise;
        this.caretSlopeRun = table.GetCaretSlopeRun();
        this.caretOffset = table.caretOffset;
    }

    /// <summary>
    /// Entries hold the advance as key and the left bearing as value. Minimums start at
    /// short.MaxValue as a "nothing seen" marker, and maximums start at 0.
    /// </summary>
    private void UpdateMetrics()
    {
        this.advanceWidthMax = 0;
        this.maxExtent = 0;

        this.minLeftBearing = short.MaxValue;
        this.minRightBearing = short.MaxValue;

        try
        {
            if (this.GetSource().GetClipboard() != null)
            {
                // A single entry stands for every glyph. Example: key 1000 and first extra value
                // 50 give minLeftBearing 50 and minRightBearing 950. With no extra values, both
                // bearings end as 0 through the finally block.
                if (this.GetSource().GetClipboard().GetEntries().GetCount() == 1)
                {
                    PairTable.PairEntry entry = this.GetSource().GetClipboard().GetEntries().GetItem(0);
                    this.advanceWidthMax = entry.GetKey();
                    if (this.GetSource().GetClipboard().GetExtraValues().Length == 0)
                    {
                        return;
                    }

                    if (this.GetSource().GetClipboard().GetExtraValues()[0] < this.minLeftBearing)
                    {
                        this.minLeftBearing = this.GetSource().GetClipboard().GetExtraValues()[0];
                    }

                    this.minRightBearing = (short)(this.advanceWidthMax - this.minLeftBearing);
                    return;
                }

                // The loop runs once per glyph in the journal's count. Glyphs past the last entry
                // only have a left bearing, found in the extra values at index i minus the entry
                // count.
                for (var i = 0; i < this.GetSource().GetJournal().GetNumGlyphs(); i++)
                {
                    ShapeContainer glyph = this.GetContainer().GetGlyphTable().GetGlyph((uint)i);
                    if (i <= this.GetSource().GetClipboard().GetEntries().GetCount() - 1)
                    {
                        var entry = this.GetSource().GetClipboard().GetEntries().GetItem(i);
                        ushort advance = entry.GetKey();
                        entry = this.GetSource().GetClipboard().GetEntries().GetItem(i);
                        short leftBearing = entry.GetValue();
                        entry = this.GetSource().GetClipboard().GetEntries().GetItem(i);
                        if (entry.GetKey() > this.advanceWidthMax)
                        {
                            this.advanceWidthMax = advance;
                        }

                        if (leftBearing < this.minLeftBearing)
                        {
                            this.minLeftBearing = leftBearing;
                        }

                        // Example: advance 600, left bearing 40, xMin 40 and xMax 540 give a width
                        // of 500 and a right bearing of 60. The extent below is then 40 + 500 =
                        // 540. Both values are truncated to short when stored.
                        double num = advance - leftBearing - (glyph.GetBounds().GetXMax() - glyph.GetBounds().GetXMin());
                        if (num < this.minRightBearing)
                        {
                            this.minRightBearing = (short)num;
                        }

                        double num2 = leftBearing + (glyph.GetBounds().GetXMax() - glyph.GetBounds().GetXMin());
                        if (num2 > this.maxExtent)
                        {
                            this.maxExtent = (short)num2;
                        }
                    }
                    else
                    {
                        int index = i - this.GetSource().GetClipboard().GetEntries().GetCount();
                        if (index >= 0 && index < this.GetSource().GetClipboard().GetExtraValues().Length && this.GetSource().GetClipboard().GetExtraValues()[index] < this.minLeftBearing)
                        {
                            this.minLeftBearing = this.GetSource().GetClipboard().GetExtraValues()[index];
                        }
                    }
                }
            }
        }
        finally
        {
            // Runs even after an early return or an exception, so a marker that was never lowered
            // is written as 0 rather than 32767.
            if (this.minLeftBearing == short.MaxValue)
            {
                this.minLeftBearing = 0;
            }

            if (this.minRightBearing == short.MaxValue)
            {
                this.minRightBearing = 0;
            }
        }
    }
}

/// <summary>
/// Characters should go through MapText before the first GetSortedChars call, because the arrays
/// that call builds are cached and never rebuilt.
/// </summary>
internal sealed class GlyphMapper
{
    private System.Collections.Generic.Dictionary<int, PathBuilder4> charset;
    private char[] charsetKeys;
    private CharMapBuilder charsetMapper;
    private ItemSettings nativeFont;

    public GlyphMapper(ItemSettings nativeFont)
    {
        this.nativeFont = nativeFont;
        this.charsetMapper = new CharMapBuilder(nativeFont, false);
    }

    public void MapText(string textString)
    {
        for (var i = 0; i < textString.Length; i++)
        {
            this.charsetMapper.GetGlyphIndex(textString[i]);
        }
    }

    /// <summary>
    /// A linear search over the sorted characters. A character that is not found yields the last
    /// index, and an empty array yields -1. Example: A, B, C searched for 'Z' returns 2.
    /// </summary>
    public int IndexOfChar(char aChar)
    {
        var num = this.GetSortedChars().Length - 1;
        for (var i = 0; i < this.GetSortedChars().Length; i++)
        {
            if (this.GetSortedChars()[i] == aChar)
            {
                num = i;
                break;
            }
        }

        return num;
    }

    /// <summary>
    /// charset is filled only by GetSortedChars, so that method must have run before this lookup.
    /// </summary>
    public PathBuilder4 GetGlyph(char aChar)
    {
        return this.charset[this.charsetMapper.GetGlyphIndex(aChar)];
    }

    public short GetAdvanceWidth(char aChar)
    {
        return this.GetByRasterHeight(this.nativeFont.GetGlyphs().GetEntryOrFallback(aChar).GetWidth(), 1024f);
    }

    public short GetAdvanceWidth(char aChar, float height)
    {
        return this.GetByRasterHeight(this.nativeFont.GetGlyphs().GetEntryOrFallback(aChar).GetWidth(), height);
    }

    /// <summary>
    /// Example: value 10, size 1024 and font size 12 give 853.33 points, which are converted to
    /// rounded twips and cast to short.
    /// </summary>
    private short GetByRasterHeight(int value, float size)
    {
        float scaled = value * size;
        return (short)UnitConversion.PointsToRoundedTwips(scaled / this.nativeFont.GetSize());
    }

    /// <summary>
    /// An in-place ascending exchange sort. Example: c, a, b becomes a, c, b after i = 0, then a,
    /// b, c after i = 1.
    /// </summary>
    private static void SortKeys(char[] charsetKeys)
    {
        for (var i = 0; i < charsetKeys.Length; i++)
        {
            for (var j = i; j < charsetKeys.Length; j++)
            {
                if (charsetKeys[j] >= charsetKeys[i])
                {
                    continue;
                }

                var temp = charsetKeys[i];
                charsetKeys[i] = charsetKeys[j];
                charsetKeys[j] = (char)temp;
            }
        }
    }

    /// <summary>
    /// For each glyph index i, IndexOfValue finds the character that maps to i. The array is then
    /// sorted, so positions no longer follow glyph index.
    /// </summary>
    public char[] GetSortedChars()
    {
        if (this.charsetKeys == null)
        {
            this.charset = this.charsetMapper.CreateGlyphEntries();
            this.charsetKeys = new char[this.charset.Count];
            for (var i = 0; i < this.charset.Count; i++)
            {
                this.charsetKeys[i] = (char)this.charsetMapper.GetCharToGlyphMap().Keys[this.charsetMapper.GetCharToGlyphMap().IndexOfValue(i)];
            }

            SortKeys(this.charsetKeys);
        }

        return this.charsetKeys;
    }

    /// <summary>
    /// Scales the native font's GetWidth value at size 1024, the same way advance widths are
    /// scaled.
    /// </summary>
    public short GetAscentSize()
    {
        return this.GetByRasterHeight(this.nativeFont.GetWidth(), 1024f);
    }

    public short GetDescentSize()
    {
        return this.GetByRasterHeight(this.nativeFont.GetHeight(), 1024f);
    }

    public short GetDescentSizeDefault()
    {
        return this.GetDescentSize();
    }
}

/// <summary>
/// Message comes from the public Text field, because the constructor never passes the message to
/// the base class. Reassigning Text changes Message.
/// </summary>
internal class TextException : System.Exception
{
    public string Text;

    public TextException(string message)
    {
        this.Text = message;
    }

    public override string Message => this.Text ?? null;
}
