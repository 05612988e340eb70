/*
 * Decodes a record layout in which each cell record carries three packed attribute bytes and the
 * column-width, XF, font and formula-token records have their own shapes. It overrides the parent
 * readers only where those bytes differ. ReadBiff2Record in Biff5Reader calls ReadCellAttributes
 * for every cell, which turns the attribute bytes into a style-pool index and caches it. The
 * Convert* and ConvertTAttr overrides run inside the inherited formula converter and share its
 * input buffer formulaData and read position pos. Each copies token bytes to the output and moves
 * pos by the token's input size, which may differ from the bytes copied.
 */
using System;
using System.Collections;

namespace Aspose.Cells.Xls
{
    internal class Biff2Reader : Biff3Reader
    {
        /// <summary>
        /// Maps a packed 24-bit attribute key to the style index found for it, so each distinct
        /// byte triple builds a Style and calls FindXFIndex only once per reader.
        /// </summary>
        private readonly Hashtable _xfMap2;

        internal Biff2Reader(Workbook excelApp, LoadOptions opts, int biffVersion) : base(excelApp, opts, biffVersion)
        {
            _xfMap2 = new Hashtable();
        }

        internal override void ReadColWidth(DataInStream stream)
        {
            // Byte 0 is the first column, byte 1 the last, and the 16-bit value at offset 2 the
            // raw width; the loop below is inclusive, so a first column past the last changes
            // nothing.
            ReadRecordData(stream, 4);
            int width = BitConverter.ToUInt16(recordData, 2);
            // The font constant is subtracted and the result is divided by 2.56, then rounded to
            // hundredths; e.g. if the constant were 0, a raw 2560 gives floor(1000 + 0.5) / 100 =
            // 10.0.
            double cellWidth = (Math.Floor(((width - ColumnHelper.GetFontConst(sheets)) / 2.56) + 0.5)) / 100.0;
            // Widths below 1 are recomputed against 256 plus the constant; e.g. with constant 0,
            // raw 200 gives (int)(78.125 + 0.5) / 100 = 0.78.
            if (cellWidth < 1)
            {
                cellWidth = ((int)(((width * 100.0) / (256.0 + ColumnHelper.GetFontConst(sheets))) + 0.5)) / 100.0;
            }

            for (int i = recordData[0]; i <= recordData[1]; i++)
            {
                cells.Columns[i].Width = cellWidth;
            }
        }

        internal override int ReadCellAttributes(byte[] xfData, int pos)
        {
            // Packs the three attribute bytes starting at pos into one key. A hit returns the index
            // built earlier for that key.
            int attrId = xfData[pos] | (xfData[pos + 1] << 8) | (xfData[pos + 2] << 16);
            // For bytes 0x41, 0x02, 0x09 the key is 0x090241.
            object obj = _xfMap2[attrId];
            if (obj != null)
            {
                return (int)obj;
            }

            // The low six bits of the first byte pick a base style; the all-ones value 0x3F maps
            // straight to index 15 without building a style.
            int styleIndex = xfData[pos] & 0x3F;
            if (styleIndex == 0X3F)
            {
                styleIndex = 15;
            }
            else
            {
                Style style = new Style(sheets);
                // Only an index below the pool ceiling is copied as the base; a larger one leaves
                // the new Style at its defaults.
                if (styleIndex < sheets.StylePool.CeilingXF)
                {
                    style.InnerCopy(sheets.StylePool.GetRefStyle(styleIndex), null);
                    style.IsCellStyle = true;
                }

                style.IsLocked = (xfData[pos] & 0x40) != 0;
                style.IsFormulaHidden = (xfData[pos] & 0x80) != 0;
                // The second byte holds the font selector in its top two bits and the number
                // format in its low six.
                pos++;
                int fontIndex = (xfData[pos] >> 6) & 0x3;
                fontIndex = IntStyleFont(style, fontIndex);
                int format = xfData[pos] & 0x3F;
                InitStyleFormat(style, format);
                // The third byte holds horizontal alignment in bits 0 to 2 and thin left, right,
                // top and bottom borders in bits 3 to 6.
                ++pos;
                int align = xfData[pos] & 7;
                style.m_aligment = 0;
                style.m_aligment |= (byte)align;
                if (style.HorizontalAlignment != TextAlignmentType.General)
                {
                    style.SetModified(StyleModifyFlag.HorizontalAlignment);
                    isAligmentSet = true;
                }

                if ((xfData[pos] & 8) != 0)
                {
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                }

                if ((xfData[pos] & 16) != 0)
                {
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                }

                if ((xfData[pos] & 32) != 0)
                {
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                }

                if ((xfData[pos] & 64) != 0)
                {
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                }
                styleIndex = sheets.StylePool.FindXFIndex(style);
            }

            _xfMap2.Add(attrId, styleIndex);
            return styleIndex;
        }

        internal override int GetStyle(Style style, byte[] xfData)
        {
            // The value IntStyleFont returns for byte 0 is what this method returns.
            int fontIndex = xfData[0];
            fontIndex = IntStyleFont(style, fontIndex);
            // Byte 2 holds the format in its low six bits and the locked and formula-hidden flags
            // in bits 6 and 7; byte 3 packs alignment, four thin-border bits and, in bit 7, a
            // solid black fill.
            int format = xfData[2] & 0x3F;
            InitStyleFormat(style, format);
            style.IsLocked = (xfData[2] & 0x40) != 0;
            style.IsFormulaHidden = (xfData[2] & 0x80) != 0;
            int align = 0;
            align = xfData[3] & 7;
            isAligmentSet = false;
            style.m_aligment = 0;
            style.m_aligment |= (byte)align;
            if (style.HorizontalAlignment != TextAlignmentType.General)
            {
                style.SetModified(StyleModifyFlag.HorizontalAlignment);
                isAligmentSet = true;
            }

            if ((xfData[3] & 8) != 0)
            {
                style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            }

            if ((xfData[3] & 16) != 0)
            {
                style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            }

            if ((xfData[3] & 32) != 0)
            {
                style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            }

            if ((xfData[3] & 64) != 0)
            {
                style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            }

            if ((xfData[3] & 0x80) != 0)
            {
                style.pattern = BackgroundType.Solid;
                style.ForegroundColor = System.Drawing.Color.Black;
            }

            return fontIndex;
        }

        internal override void GetFont(Font font, byte[] fontData)
        {
            ushort height = BitConverter.ToUInt16(fontData, 0);
            if (height > 0)
            {
                font.fontHeight = height;
            }

            font.SetStyleFlag(StyleModifyFlag.FontSize);
            // Byte 2 flags: 0x1 bold (weight 700, else 400), 0x2 italic, 0x8 strikeout; unlike
            // Biff4Reader no color word is read before the name at offset 6.
            int bold = fontData[2] & 0x1;
            if (bold == 1)
            {
                font.weight = 700;
            }
            else
            {
                font.weight = 400;
            }

            bold = fontData[2] & 0x2;
            font.IsItalic = bold != 0;
            bold = fontData[2] & 0x8;
            font.IsStrikeout = bold != 0;
            TOffset[0] = 6;
            font.SetReadName(Read8BitString(fontData, TOffset));
            // These names force bold or italic whatever the flag bits said.
            switch (font.fontName)
            {
                case "Berlin Sans FB Demi":
                case "Aharoni":
                    font.weight = 700;
                    break;
                case "Monotype Corsiva":
                    font.IsItalic = true;
                    break;
            }
        }

        internal override void ConvertTMemToken(bool flag, FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            // With flag set, four more bytes are copied after the token byte and pos moves past
            // them.
            int skip = flag ? 4 : 0;
            arr.Write(formulaData, pos, 1 + skip);
            pos += skip;
            // Appends a pair to tMem: the 16-bit value now at pos and the output length after the
            // copy.
            tMenPos += 2;
            tMem[tMenPos] = BitConverter.ToInt16(formulaData, pos);
            tMem[tMenPos + 1] = arr.Length;
        }

        internal override void ConvertTNameToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            // Copies three bytes but consumes eight; the Biff4Reader version consumes eleven.
            arr.Write(formulaData, pos, 3);
            arr.Seek(2);
            pos += 8;
        }

        internal override void ConvertExpToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            arr.Write(formulaData, pos, 4);
            pos += 4;
            arr.Seek(1);
        }

        internal override void ConvertTSheetToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            // No output; only the input moves, eight bytes here and four for the end token below.
            pos += 8;
        }

        internal override void ConvertEndSheetToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            pos += 4;
        }

        internal override void ConvertTArrayToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            arr.Write(formulaData, pos, 7);
            pos += 7;
        }

        internal override int[] ConvertTAttr()
        {
            int tokenLen = 3;
            int flag = -1;
            // The option byte after the token picks the length; for options 0x02, 0x04 and 0x08
            // pos skips the whole token here and length 0 is returned, so the caller copies
            // nothing. Only 0x10 returns flag 1.
            switch (formulaData[pos + 1])
            {
                case 0x01:
                    tokenLen = 3;
                    break;
                case 0x02:
                    tokenLen = 4;
                    pos += tokenLen;
                    tokenLen = 0;
                    break;
                case 0x04:
                    // Length is two bytes per entry plus six, e.g. count 3 gives 12.
                    ushort count = BitConverter.ToUInt16(formulaData, pos + 2);
                    tokenLen = count * 2 + 6;
                    pos += tokenLen;
                    tokenLen = 0;
                    break;
                case 0x08:
                    tokenLen = 3;
                    pos += tokenLen;
                    tokenLen = 0;
                    break;
                case 0x10:
                    tokenLen = 3;
                    flag = 1;
                    break;
                case 0x20:
                    tokenLen = 4;
                    break;
                case 0x40:
                    tokenLen = 4;
                    break;
                default:
                    tokenLen = 4;
                    break;
            }
            return new int[] { tokenLen, flag };
        }

    }
}
