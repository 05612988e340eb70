/*
 * Decodes the XF, format-string and function-token layouts of a format whose records otherwise
 * match the Biff4Reader parent, so only these three areas are overridden. GetStyle is called per
 * XF record with its raw bytes and fills a Style in place, returning the applied font index. The
 * two function-token converters share pos and formulaData with the inherited formula converter.
 */
using Aspose.Cells.Record;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Reads Excel 3 file.
    /// </summary>
    internal class Biff3Reader : Biff4Reader
    {
        internal Biff3Reader(Workbook excelApp, LoadOptions opts, int biffVersion) : base(excelApp, opts, biffVersion)
        {
        }

        /// <summary>
        /// Get Style information from Record data.
        /// </summary>
        internal override int GetStyle(Style style, byte[] xfData)
        {
            int fontIndex = xfData[0];
            fontIndex = IntStyleFont(style, fontIndex);
            // Byte 1 is the whole format index; in byte 2, 0x01 is locked, 0x02 formula hidden,
            // 0x08 quote prefix, and a set 0x04 bit marks a non-cell style.
            ushort format = xfData[1];
            InitStyleFormat(style, format);
            style.IsLocked = (xfData[2] & 0x01) != 0;
            style.IsFormulaHidden = (xfData[2] & 0X02) != 0;
            if ((xfData[2] & 0X08) != 0)
            {
                style.InnnerQuotePrefix = true;
            }
            style.IsCellStyle = (xfData[2] & 0X04) == 0;

            int align = 0;
            align = xfData[4] & 0X07;
            isAligmentSet = false;
            style.m_aligment = 0;
            style.m_aligment |= (byte)align;
            if (style.HorizontalAlignment != TextAlignmentType.General)
            {
                style.SetModified(StyleModifyFlag.HorizontalAlignment);
                isAligmentSet = true;
            }
            if (style.VerticalAlignment != TextAlignmentType.Bottom)
            {
                style.SetModified(StyleModifyFlag.VerticalAlignment);
                isAligmentSet = true;
            }

            align = xfData[4] & 0X08;
            if (align == 0)
            {
                style.IsTextWrapped = false;
            }
            else
            {
                style.IsTextWrapped = true;
                isAligmentSet = true;
            }
            // Bits 4 to 7 of byte 4 hold the parent index; this format stores no vertical alignment.
            if (!style.IsCellStyle)
                style.ParentXFIndex = 0xFFF;
            else
            {
                // The parent index is the high nibble of byte 4 plus byte 5 shifted left four,
                // e.g. 0x30 and 0x01 give 3 + 16 = 19; byte 5 of 0xFF with nibble 0xF maps to 0.
                if (xfData[5] == 0XFF)
                {
                    align = xfData[4] & 0XF0;
                    if (align == 0XF0)
                    {
                        style.ParentXFIndex = 0;
                    }
                    else
                        style.ParentXFIndex = ((xfData[4] & 0XF0) >> 4) + (xfData[5] << 4);
                }
                else
                {
                    style.ParentXFIndex = ((xfData[4] & 0XF0) >> 4) + (xfData[5] << 4);
                }
            }
            // Fill is read from offset 6 and borders from offset 8; the used-attribute flags come
            // from byte 3.
            Read_XF_AREA_34(style, xfData, 6);
            Read_XF_BORDER_34(style, xfData, 8);

            ReadStyleUsedFlag(style, xfData, 3);
            return fontIndex;
        }





        internal override FormatRecord ReadFormatRecord(DataInStream stream)
        {
            ReadRecordData(stream, 1);
            FormatRecord formatRecord = new FormatRecord();
            // The custom format id is the current length of the format list, so ids follow record
            // order; the string here starts at offset 0.
            ushort customFormatID = (ushort)sheets.FormatObjList.Count;
            TOffset[0] = 0;
            string fmtString = Read8BitString(RecordData, TOffset);
            formatRecord.SetCustomFormatString(fmtString, customFormatID);
            return formatRecord;
        }

        internal override void ConvertTFuncToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            // Function tokens copy and consume two bytes, variable-argument ones three, each
            // followed by Seek(1) on the output.
            arr.Write(formulaData, pos, 2);
            arr.Seek(1);
            pos += 2;
        }

        internal override void ConvertTFuncVarToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            arr.Write(formulaData, pos, 3);
            arr.Seek(1);
            pos += 3;
        }
    }
}
