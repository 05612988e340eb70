/*
 * Turns an external name's binary formula into A1-style text that starts with '=', taking sheet
 * names from the name's supporting-book sheet list. It reads one token byte after a header, then
 * decodes either a single-cell or a rectangular reference with its sheet span and '$' markers.
 * Other tokens, and the rejected sheet indexes, yield "#REF!". A null or too-short formula yields
 * null.
 */
using System;
using System.Text;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel.Formula2007 
{
	class XlsxExternalBin2String
    {
        internal string ToString(ExternName nameX, bool is2003)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('=');
            byte[] data = nameX.BinaryFormula;
            string[] sheets = nameX.SupbookData.SheetNamesList;
            // The token byte sits at offset 4 by default, or at 2 when is2003 is true.
            int p = 4;
            if (is2003)
            {
                p = 2;
            }
            // The token byte at p must exist; otherwise there is nothing to decode, and null, not
            // "#REF!", is returned.
            if (data == null || data.Length <= p)
                return null;


            switch (data[p])
            {
                case 0x3a:
                    // Two sheet indexes follow the token. When they differ, the text shows a span
                    // such as First:Last; when equal, one name is written.
                    UInt16 sheetCount1 = BitConverter.ToUInt16(data, p + 1);
                    UInt16 sheetCount2 = BitConverter.ToUInt16(data, p + 3);
                    // 65535 and 65534 in the first index make the whole result "#REF!", before any
                    // sheet name is looked up.
                    if (sheetCount1 == 65535 || sheetCount1 == 65534)
                    {
                        return "#REF!";
                    }
                    sb.Append(sheets[sheetCount1]);

                    if (sheetCount1 != sheetCount2)
                    {
                        sb.Append(':');
                        sb.Append(sheets[sheetCount2]);
                    }
                    sb.Append('!');
                    // The row is stored zero-based in two bytes, then a one-byte column and a flag
                    // byte. A clear bit 64 makes the column absolute and a clear bit 128 makes the
                    // row absolute, so r=4 with flags 0 ends in "$5".
                    UInt16 r = BitConverter.ToUInt16(data, p + 5);
                    int c = data[p + 7];
                    byte tmp = data[p + 8];
                    if ((tmp & 64) == 0)
                    {
                        sb.Append('$');
                    }
                    CellsHelper.ColumnIndexToName(sb, c);
                    if ((tmp & 128) == 0)
                        sb.Append('$');
                    sb.Append(PalFormatter.IntToStr(r + 1));
                    return sb.ToString();
                case 0x3b:
                    UInt16 sheetCount3 = BitConverter.ToUInt16(data, p + 1);
                    UInt16 sheetCount4 = BitConverter.ToUInt16(data, p + 3);
                    if (sheetCount3 == 65535 || sheetCount3 == 65534)
                    {
                        return "#REF!";
                    }
                    sb.Append(sheets[sheetCount3]);

                    if (sheetCount3 != sheetCount4)
                    {
                        sb.Append(':');
                        sb.Append(sheets[sheetCount4]);
                    }
                    sb.Append('!');
                    // In an area the rows are at p+5 and p+7, followed by column and flag pairs at
                    // p+9/p+10 and p+11/p+12.
                    UInt16 r3 = BitConverter.ToUInt16(data, p + 5);
                    UInt16 r4 = BitConverter.ToUInt16(data, p + 7);
                    int c3 = data[p + 9];
                    int c4 = data[p + 11];
                    // Rows 0 through 65535 cover every row, so only columns are written, giving a
                    // whole-column range with no row numbers.
                    if (r3 == 0 && r4 == 65535 /*上下限*/)
                    {

                        byte tmp2 = data[p + 10];
                        if ((tmp2 & 64) == 0)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, c3);
                        sb.Append(':');
                        tmp2 = data[p + 12];
                        if ((tmp2 & 64) == 0)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, c4);
                    }
                    else if (c3 == 0 && c4 == 255 /*左右限*/)
                    {
                        // Columns 0 through 255 cover every column, so only row numbers are
                        // written; r3=0 and r4=9 with both flags clear give "$1:$10".
                        byte tmp2 = data[p + 10];
                        if ((tmp2 & 128) == 0)
                            sb.Append('$');
                        sb.Append(PalFormatter.IntToStr(r3 + 1));
                        sb.Append(':');
                        tmp2 = data[p + 12];
                        if ((tmp2 & 128) == 0)
                            sb.Append('$');
                        sb.Append(PalFormatter.IntToStr(r4 + 1));
                    }
                    else
                    {
                        // In the general area case, each corner takes its own column and row '$'
                        // markers from its own flag byte.
                        byte tmp2 = data[p + 10];
                        if ((tmp2 & 64) == 0)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, c3);
                        if ((tmp2 & 128) == 0)
                            sb.Append('$');
                        sb.Append(PalFormatter.IntToStr(r3 + 1));

                        sb.Append(':');
                        tmp2 = data[p + 12];
                        if ((tmp2 & 64) == 0)
                        {
                            sb.Append('$');
                        }
                        CellsHelper.ColumnIndexToName(sb, c4);
                        if ((tmp2 & 128) == 0)
                            sb.Append('$');
                        sb.Append(PalFormatter.IntToStr(r4 + 1));
                    }
                    return sb.ToString();
                // These tokens are not decoded and give "#REF!", the same as any unknown token.
                case 0x3c:
                case 0x3d:
                    {
                        return "#REF!";
                    }
                default:
                    return "#REF!";

            }



        }

    }
}
