/*
 * Turns compact binary records into workbook settings: column widths, cell style indexes, style
 * and font attributes. It also steps a byte cursor over blocks of the buffer lpz.
 * ResolveStyleIndex builds a Style from three packed bytes, registers it through bwvm.cjfi() and
 * caches the returned index per byte triple. ApplyStyleRecord and ApplyFontRecord instead fill
 * Style and Font objects supplied by the caller. The block methods all share lpz and the cursor
 * lpx and move lpx by fixed amounts, so they must run in the order the bytes appear.
 */
using Aspose.Cells;
using System.Drawing;
internal sealed class XfStyleReader : XfStyleConverterBase
{
    /// <summary>
    /// Maps a packed three-byte key to a resolved style index for as long as this reader lives, so
    /// repeated byte patterns are resolved only once.
    /// </summary>
    private System.Collections.Hashtable styleIndexCache;

    internal XfStyleReader(Workbook workbook, LoadOptions loadOptions, int mode)
        : base(workbook, loadOptions, mode)
    {
        this.styleIndexCache = new System.Collections.Hashtable();
    }

    internal override void ApplyColumnWidths(BinaryStreamReader reader)
    {
        // After this read, bwwg bytes 0 and 1 give an inclusive column range and bytes 2–3 a
        // little-endian raw width.
        base.bwxk(reader, 4);
        int rawWidth = System.BitConverter.ToUInt16(this.bwwg, 2);
        // Removes the padding term, scales by 2.56 and rounds to two decimals; with a padding term
        // of 0, rawWidth 2816 gives floor(1100.5)/100 = 11.0.
        double width = System.Math.Floor((double)(rawWidth - ColumnWidthConverter.PixelsToWidthUnits(this.bwvm)) / 2.56 + 0.5) / 100.0;
        if (width < 1.0)
        {
            // Widths under 1 use a proportional formula over 256 plus padding instead; with
            // padding 0, rawWidth 128 gives (int)(50.5)/100 = 0.5.
            width = (double)((int)((double)rawWidth * 100.0 / (double)(256 + ColumnWidthConverter.PixelsToWidthUnits(this.bwvm)) + 0.5)) / 100.0;
        }
        // The range is inclusive, and if the first column exceeds the last, no width is set.
        for (int i = (int)this.bwwg[0]; i <= (int)this.bwwg[1]; i++)
        {
            ActiveWorkbookHost.Columns[i].Width = width;
        }
    }

    internal override int ResolveStyleIndex(byte[] data, int offset)
    {
        // The cache key packs the three bytes starting at offset, so records sharing these
        // three bytes reuse one resolved index without building a new Style.
        int key = (data[offset] | data[offset + 1] << 8 | data[offset + 2] << 16);
        // The Hashtable indexer yields null for a missing key, which marks a cache miss.
        object cached = this.styleIndexCache[key];
        int result;
        if (cached != null)
        {
            result = (int)cached;
        }
        else
        {
            // The low six bits of the first byte select a base style, and the value 63 maps
            // straight to index 15 without building a Style.
            int styleIndex = (data[offset] & 63);
            if (styleIndex == 63)
            {
                styleIndex = 15;
            }
            else
            {
                Style s = new Style(this.bwvm);
                // The base style is copied only when the index is below the count returned by
                // yao(); otherwise the new Style starts from defaults.
                if (styleIndex < this.bwvm.cjfi().yao())
                {
                    s.chyq(this.bwvm.cjfi().yan(styleIndex), null);
                    s.chyq(true);
                }
                s.IsLocked = ((int)data[offset] & 64) != 0;
                s.IsFormulaHidden = ((int)data[offset] & 128) != 0;
                offset++;
                int alignmentBits = (data[offset] & 3);
                alignmentBits = this.bwxj(s, alignmentBits);
                // The low six bits of the second byte go to bwxk as the alignment setting.
                int hAlign = (data[offset] & 63);
                this.bwxk(s, hAlign);
                offset++;
                // The low three bits of the third byte replace chyk, because it is cleared first.
                int flagBits = (data[offset] & 7);
                s.chyk = 0;
                s.chyk |= (byte)flagBits;
                if (s.HorizontalAlignment != TextAlignmentType.General)
                {
                    s.chyq(StyleModifyFlag.HorizontalAlignment);
                    this.bwwj = true;
                }
                // Bits 3 to 6 of the third byte each turn on a thin left, right, top or bottom
                // border.
                if ((data[offset] & 8) != 0)
                {
                    s.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                }
                if ((data[offset] & 16) != 0)
                {
                    s.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                }
                if ((data[offset] & 32) != 0)
                {
                    s.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                }
                if ((data[offset] & 64) != 0)
                {
                    s.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                }
                styleIndex = this.bwvm.cjfi().yan(s);
            }
            // Add would throw on a duplicate key, but this line is reached only after a cache
            // miss.
            this.styleIndexCache.Add(key, styleIndex);
            result = styleIndex;
        }
        return result;
    }

    internal override int ApplyStyleRecord(Style style, byte[] record)
    {
        // The value returned by bwxj for record[0] is the method's result.
        int styleValue = record[0];
        styleValue = this.bwxj(style, styleValue);
        int alignValue = record[2] & 63;
        this.bwxk(style, alignValue);
        style.IsLocked = (((int)record[2] & 64) != 0);
        style.IsFormulaHidden = (((int)record[2] & 128) != 0);
        int flagBits = 0;
        flagBits = (record[3] & 7);
        // bwwj is reset so that it reflects only this record's horizontal alignment.
        this.bwwj = false;
        style.chyk = 0;
        style.chyk |= (byte)flagBits;
        if (style.HorizontalAlignment != TextAlignmentType.General)
        {
            style.chyq(StyleModifyFlag.HorizontalAlignment);
            this.bwwj = true;
        }
        if ((record[3] & 8) != 0)
        {
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
        }
        if ((record[3] & 16) != 0)
        {
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
        }
        if ((record[3] & 32) != 0)
        {
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
        }
        if ((record[3] & 64) != 0)
        {
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
        }
        // Bit 7 of record[3] gives a solid black fill, a flag that ResolveStyleIndex does not
        // read.
        if ((record[3] & 128) != 0)
        {
            style.chxz = BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.Black;
        }
        return styleValue;
    }

    internal override void ApplyFontRecord(Aspose.Cells.Font font, byte[] record)
    {
        ushort fontHeight = System.BitConverter.ToUInt16(record, 0);
        // A stored height of zero keeps the font's existing size, yet FontSize is still marked as
        // modified.
        if (fontHeight > 0)
        {
            font.cfec = fontHeight;
        }
        font.cfeq(StyleModifyFlag.FontSize);
        // Bit 0 of record[2] picks weight 700 when set and 400 otherwise.
        int flags = (record[2] & 1);
        if (flags == 1)
        {
            font.cfee = 700;
        }
        else
        {
            font.cfee = 400;
        }
        flags = (record[2] & 2);
        font.IsItalic = (flags != 0);
        flags = (record[2] & 8);
        font.IsStrikeout = (flags != 0);
        // Sets the start position that lqo uses when it reads from record.
        this.bwwi[0] = 6;
        font.cfeq(this.lqo(record, this.bwwi));
        string fontName = font.cfeg;
        // For two specific names, bold is forced and the method returns early, skipping the italic
        // check below.
        if (fontName == StringTable.xjd(-301075328) || fontName == StringTable.xjd(-301075218))
        {
            font.cfee = 700;
            return;
        }
        if (fontName == StringTable.xjd(-301075240))
        {
            font.IsItalic = true;
        }
    }

    internal override void ReadPrefixedBlock(bool hasExtra, ByteBuffer2 output, ByteBuffer2 unused)
    {
        int extra = hasExtra ? 4 : 0;
        // Copies one byte plus the optional four, but lpx advances only by the optional four.
        output.WriteBytes(this.lpz, this.lpx, 1 + extra);
        this.lpx += extra;
        // lqa holds pairs: the Int16 at the new cursor, then the output length at that moment.
        this.lqb += 2;
        this.lqa[this.lqb] = System.BitConverter.ToInt16(this.lpz, this.lpx);
        this.lqa[this.lqb + 1] = output.Length();
    }

    internal override void WriteFixedHeader(ByteBuffer2 output, ByteBuffer2 unused)
    {
        // Eight input bytes are consumed, while the output gets three copied bytes and two skipped
        // ones.
        output.WriteBytes(this.lpz, this.lpx, 3);
        output.Skip(2);
        this.lpx += 8;
    }

    internal override void WriteShortHeader(ByteBuffer2 output, ByteBuffer2 unused)
    {
        // Four bytes are copied and the output is then advanced one more byte.
        output.WriteBytes(this.lpz, this.lpx, 4);
        this.lpx += 4;
        output.Skip(1);
    }

    internal override void SkipEightBytes(ByteBuffer2 output, ByteBuffer2 unused)
    {
        // Consumes input without writing anything.
        this.lpx += 8;
    }

    internal override void SkipFourBytes(ByteBuffer2 output, ByteBuffer2 unused)
    {
        this.lpx += 4;
    }

    internal override void CopySevenBytes(ByteBuffer2 output, ByteBuffer2 unused)
    {
        output.WriteBytes(this.lpz, this.lpx, 7);
        this.lpx += 7;
    }

    internal override int[] GetNextRecordSize()
    {
        // Returns {size, marker}; cases 2, 4 and 8 move lpx themselves and report size 0, while
        // the others leave lpx unchanged.
        int size = 3;
        int marker = -1;
        switch (this.lpz[this.lpx + 1])
        {
            case 1:
                size = 3;
                break;
            case 2:
                size = 4;
                this.lpx += size;
                size = 0;
                break;
            case 4:
                // The length is twice the UInt16 count plus 6; for example, a count of 3 gives 12.
                size = (System.BitConverter.ToUInt16(this.lpz, this.lpx + 2) * 2) + 6;
                this.lpx += size;
                size = 0;
                break;
            case 8:
                size = 3;
                this.lpx += size;
                size = 0;
                break;
            case 16:
                size = 3;
                // Only this case sets the marker, to 1; every other case returns -1.
                marker = 1;
                break;
            case 32:
                size = 4;
                break;
            case 64:
                size = 4;
                break;
            default:
                size = 4;
                break;
        }
        return new int[]
        {
            size,
            marker
        };
    }
}
