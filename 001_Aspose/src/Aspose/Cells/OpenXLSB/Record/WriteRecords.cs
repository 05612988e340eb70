/*
 * Builds the binary payloads of XLSB records from workbook, sheet, cell, sparkline,
 * conditional-format and comment objects. Most classes set the identifier inherited from
 * XlsbRecord and fill the inherited data array at fixed byte offsets. Each data array is sized up
 * front from its fixed part plus four bytes and two bytes per character for every string, and
 * XlsbHelper string writers return the offset just past what they wrote. Some records are built in
 * two steps, construct and then call a Set method that allocates data, while others do all of it
 * in the constructor. The blank, bool, error, number and shared-string cell classes also offer
 * static WriteCell methods that build a small array with two leading bytes and write it straight
 * to a Stream without touching data.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.OpenXML;
using System;
using System.IO;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBookViewRecord : XlsbRecord
    {
        internal XlsbBookViewRecord()
        {
            base.identifier = 158;
        }

        /// <summary>
        /// Allocates a 29-byte payload: seven 4-byte integers at offsets 0 through 24, then one
        /// flag byte at 28. The flag byte starts at 64 and ORs in one bit per setting, so a hidden
        /// window that shows only the horizontal scroll bar gives 64|1|8 = 73.
        /// </summary>
        internal void SetWorkbook(WorkbookView settings)
        {
            data = new byte[29];
            Array.Copy((Array)BitConverter.GetBytes(settings.m_WindowLeft), 0, (Array)data, 0, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_WindowTop), 0, (Array)data, 4, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_WindowWidth), 0, (Array)data, 8, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_WindowHeight), 0, (Array)data, 12, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_tabWidth), 0, (Array)data, 16, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_FirstVisibleTab), 0, (Array)data, 20, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.m_activeTab), 0, (Array)data, 24, 4);
            int num = 64;
            if (settings.m_Visibility == VisibilityType.Hidden)
            {
                num = (num | 1);
            }
            if (settings.m_isMinimized)
            {
                num = (num | 4);
            }
            if (settings.m_showHScrollBar)
            {
                num = (num | 8);
            }
            if (settings.m_showVScrollBar)
            {
                num = (num | 16);
            }
            if (settings.m_IsSheetTabsShown)
            {
                num = (num | 32);
            }
            data[28] = (byte)num;
        }
    }
    internal class XlsbBorderRecord : XlsbRecord
    {
        [CXXRawPointerMember]
		internal Workbook workbook;

        internal XlsbBorderRecord(Workbook workbook)
        {
            base.identifier = 46;
            this.workbook = workbook;
        }

        /// <summary>
        /// The 51-byte payload is one flag byte followed by five 10-byte line slots at offsets 1,
        /// 11, 21, 31 and 41, for top, bottom, left, right and diagonal. The diagonal-up flag sets
        /// bit value 2 and diagonal-down sets 1, so both together give 3.
        /// </summary>
        internal void SetBorder(DataBorder border)
        {
            data = new byte[51];
            int num = 0;
            if (border.IsDiagonalUp)
            {
                num = (num | 2);
            }
            if (border.IsDiagonalDown)
            {
                num = (num | 1);
            }
            data[0] = (byte)num;
            SetBorderLine(1, border.Top);
            SetBorderLine(11, border.Bottom);
            SetBorderLine(21, border.Left);
            SetBorderLine(31, border.Right);
            // The diagonal slot is filled only when one of the diagonal flags is set, so a border
            // with neither flag leaves bytes 41 to 50 as zeros whatever its Diagonal line holds.
            if (border.IsDiagonalUp || border.IsDiagonalDown)
                SetBorderLine(41, border.Diagonal);
        }

        /// <summary>
        /// Each line slot holds a style byte at its start, a skipped byte, and the color written
        /// from offset+2 onward. The color takes the remaining eight bytes of the 10-byte slot,
        /// which matches the 8-byte color steps used elsewhere in this file.
        /// </summary>
        private void SetBorderLine(int offset, DataBorderLine borderLine)
        {
            data[offset] = (byte)XlsbUtil.ToCellBorderValue(borderLine.LineStyle);
            XlsbRecord.WriteColor(data, offset + 2, borderLine.InternalColor, 64, workbook);
        }
    }
    internal class XlsbBRKRecord : XlsbRecord
    {
        internal XlsbBRKRecord()
        {
            base.identifier = 396;
        }

        /// <summary>
        /// Horizontal and vertical breaks share one 20-byte layout: the break position at 0, the
        /// start and end of the crossing range at 4 and 8, and byte 12 set to 1. The remaining
        /// bytes stay zero.
        /// </summary>
        internal void SetHBreak(HorizontalPageBreak hPageBreak)
        {
            data = new byte[20];
            Array.Copy((Array)BitConverter.GetBytes(hPageBreak.Row), 0, (Array)data, 0, 4);
            Array.Copy((Array)BitConverter.GetBytes(hPageBreak.StartColumn), 0, (Array)data, 4, 4);
            Array.Copy((Array)BitConverter.GetBytes(hPageBreak.EndColumn), 0, (Array)data, 8, 4);
            data[12] = 1;
        }

        internal void SetVBreak(VerticalPageBreak vPageBreak)
        {
            data = new byte[20];
            Array.Copy((Array)BitConverter.GetBytes(vPageBreak.Column), 0, (Array)data, 0, 4);
            Array.Copy((Array)BitConverter.GetBytes(vPageBreak.StartRow), 0, (Array)data, 4, 4);
            Array.Copy((Array)BitConverter.GetBytes(vPageBreak.EndRow), 0, (Array)data, 8, 4);
            data[12] = 1;
        }
    }

    internal class XlsbBrtBeginListColRecord : XlsbRecord
    {
        /// <summary>
        /// The size 48 + 2n covers the 4-byte id, a gap up to offset 8, a 0xFF run, the name
        /// starting at 24 (4-byte prefix plus 2n), and a final 20-byte 0xFF run. For a name of 5
        /// characters, the name ends at 24 + 4 + 10 = 38 and the last run reaches 58, which equals
        /// 48 + 10.
        /// </summary>
        internal XlsbBrtBeginListColRecord(SingleXmlCell cell)
        {
            XmlCellProperty xmlCellProperty = cell.XmlCellProperty;
			base.identifier = 347;
            int num = 48 + xmlCellProperty.UniqueName.Length * 2;
            data = new byte[num];
            int num2 = 0;
            Array.Copy((Array)BitConverter.GetBytes(xmlCellProperty.Id), 0, (Array)data, num2, 4);
            num2 += 8;
            base.WriteRepeatByte(num2, 12, byte.MaxValue);
            num2 += 16;
            num2 = XlsbHelper.WriteXLNullableWideString(data, num2, xmlCellProperty.UniqueName);
            base.WriteRepeatByte(num2, 20, byte.MaxValue);
        }
    }
    internal class XlsbBrtBeginListRecord : XlsbRecord
    {
        /// <summary>
        /// The fixed 88 bytes hold a 16-byte reference at 0, the value 2 at 16, the id at 20, the
        /// value 2 at 32, 24 bytes of 0xFF at 36, the value 2 at 60 and 24 more bytes of 0xFF at
        /// 64. The last run ends exactly at 88.
        /// </summary>
        internal XlsbBrtBeginListRecord(SingleXmlCell singleXmlCell)
        {
			base.identifier = 343;
            data = new byte[88];
            int num = 0;
            XlsbHelper.WriteRef(singleXmlCell.Area, data, num);
            num += 16;
            data[num] = 2;
            num += 4;
            Array.Copy((Array)BitConverter.GetBytes(singleXmlCell.Id), 0, (Array)data, num, 4);
            num += 12;
            data[num] = 2;
            num += 4;
            base.WriteRepeatByte(num, 24, byte.MaxValue);
            num += 24;
            data[num] = 2;
            num += 4;
            base.WriteRepeatByte(num, 24, byte.MaxValue);
        }
    }
    internal class XlsbBrtBeginSparklineGroup : XlsbRecord
    {
        /// <summary>
        /// After the FRT header the group needs 2 option bytes, eight 8-byte color slots, two
        /// 8-byte axis values, an 8-byte line weight and one type byte, which is 91 of the 94 bytes
        /// allocated.
        /// </summary>
        internal XlsbBrtBeginSparklineGroup(SparklineGroup group)
        {
            base.identifier = 1041;
            XlsbFRTHeader xlsbFRTHeader = new XlsbFRTHeader(group);
            int num = xlsbFRTHeader.RecordSize + 94;
            data = new byte[num];
            int num2 = xlsbFRTHeader.Write(data, 0);
            Array.Copy((Array)BitConverter.GetBytes(group.Options), 0, (Array)data, num2, 2);
            num2 += 2;
            // Every color slot is skipped by a full 8 bytes even when its color is null, so a
            // missing color leaves zeros and keeps every later field at its fixed offset.
            if (group.SeriesColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.SeriesColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.NegativePointsColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.NegativePointsColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.HorizontalAxisColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.HorizontalAxisColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.MarkersColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.MarkersColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.FirstPointColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.FirstPointColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.LastPointColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.LastPointColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.HighPointColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.HighPointColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            if (group.LowPointColor != null)
            {
                XlsbRecord.WriteColor(data, num2, group.LowPointColor.InternalColor, 100, group.Parent.Sheet.InnerWorkbook);
            }
            num2 += 8;
            // The vertical axis bounds are written only for the Custom type; otherwise the 8-byte
            // slot stays zero.
            if (group.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
            {
                Array.Copy((Array)BitConverter.GetBytes(group.m_VerticalAxisMaxValue), 0, (Array)data, num2, 8);
            }
            num2 += 8;
            if (group.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
            {
                Array.Copy((Array)BitConverter.GetBytes(group.m_VerticalAxisMinValue), 0, (Array)data, num2, 8);
            }
            num2 += 8;
            Array.Copy((Array)BitConverter.GetBytes(group.LineWeight), 0, (Array)data, num2, 8);
            num2 += 8;
            // The type byte is 0 for Line, 1 for Column and 2 for Stacked. Any other value leaves
            // the byte zero, which reads the same as Line.
            switch (group.Type)
            {
                case SparklineType.Line:
                    data[num2] = 0;
                    group.Type = SparklineType.Line;
                    break;
                case SparklineType.Column:
                    data[num2] = 1;
                    break;
                case SparklineType.Stacked:
                    data[num2] = 2;
                    break;
            }
        }
    }

    internal class XlsbBrtCFIconRecord : XlsbRecord
    {
        /// <summary>
        /// The first four bytes stay zero. The mapped icon-set type goes to offset 4 and the icon
        /// index to offset 8.
        /// </summary>
        internal XlsbBrtCFIconRecord(ConditionalFormattingIcon cfIcon)
        {
            base.identifier = 1112;
            data = new byte[12];
            int num = 4;
            Array.Copy((Array)BitConverter.GetBytes(XlsbUtil.SetIconSetType(cfIcon.Type)), 0, (Array)data, num, 4);
            Array.Copy((Array)BitConverter.GetBytes(cfIcon.Index), 0, (Array)data, num + 4, 4);
        }
    }

    internal class XlsbBrtCFRuleExtRecord : XlsbRecord
    {
        /// <summary>
        /// The guid is copied into bytes 4 to 19 after four zero bytes. Array.Copy throws if the
        /// array holds fewer than 16 bytes.
        /// </summary>
        internal XlsbBrtCFRuleExtRecord(byte[] guid)
        {
            base.identifier = 1146;
            int num = 20;
            data = new byte[num];
            Array.Copy((Array)guid, 0, (Array)data, 4, 16);
        }
    }
    internal class XlsbBrtExternSheetRecord : XlsbRecord
    {
        /// <summary>
        /// The payload is a 4-byte entry count followed by 12 bytes per extern sheet, so three
        /// entries need 4 + 36 = 40 bytes.
        /// </summary>
        internal XlsbBrtExternSheetRecord(WorksheetCollection sheets)
        {
            identifier = 362;
            int num = 0;
            int count = sheets.ExternSheets.Count;
            data = new byte[4 + count * 12];
            Array.Copy((Array)BitConverter.GetBytes(count), 0, (Array)data, 0, 4);
            num += 4;
            for (int i = 0; i < count; i++)
            {
                ExternalSheet externalSheet = sheets.ExternSheets[i];
                // Each index is cast to short and then widened to int. Only the low 16 bits
                // survive, and they are sign-extended: 65535 becomes -1 and is stored as four 0xFF
                // bytes.
                Array.Copy((Array)BitConverter.GetBytes((int)(short)externalSheet.SupbookIndex), 0, (Array)data, num, 4);
                num += 4;
                Array.Copy((Array)BitConverter.GetBytes((int)(short)externalSheet.FirstSheet), 0, (Array)data, num, 4);
                num += 4;
                Array.Copy((Array)BitConverter.GetBytes((int)(short)externalSheet.LastSheet), 0, (Array)data, num, 4);
                num += 4;
            }
        }
    }
    internal class XlsbBrtIndexedColorRecord : XlsbRecord
    {
        /// <summary>
        /// The parameters arrive as alpha, red, green, blue but are stored as red, green, blue,
        /// alpha.
        /// </summary>
        internal XlsbBrtIndexedColorRecord(byte a, byte r, byte g, byte b)
        {
            base.identifier = 475;
            data = new byte[4];
            data[0] = r;
            data[1] = g;
            data[2] = b;
            data[3] = a;
        }
    }

    internal class XlsbBrtSparklineRecord : XlsbRecord
    {
        internal XlsbBrtSparklineRecord(Sparkline line)
        {
            // The payload is only the FRT header built from the sparkline; nothing follows it.
            base.identifier = 1043;
            XlsbFRTHeader xlsbFRTHeader = new XlsbFRTHeader(line);
            int num = xlsbFRTHeader.RecordSize;
            data = new byte[num];
            int num2 = xlsbFRTHeader.Write(data, 0);
        }
    }

    internal class XlsbBundleShRecord : XlsbRecord
    {
        internal XlsbBundleShRecord()
        {
            base.identifier = 156;
        }

        /// <summary>
        /// The 12 fixed bytes are the visibility state, the sheet id at offset 4, and the 4-byte
        /// length prefix of the nullable rId. The name adds another 4-byte prefix. For rId "rId1"
        /// and name "Sheet1" the size is 12 + 8 + 4 + 12 = 36.
        /// </summary>
        internal void SetWorksheet(DataExpWorksheet sheetInfo, int sheetId)
        {
            int num = 12;
            string rId = sheetInfo.RId;
            if (rId != null)
            {
                num += rId.Length * 2;
            }
            num += 4 + sheetInfo.Worksheet.Name.Length * 2;
            data = new byte[num];
            // The state byte is 0 for a visible sheet, 1 for hidden and 2 for very hidden. The
            // very-hidden check applies only when the sheet is not visible.
            if (!sheetInfo.Worksheet.IsVisible)
            {
                data[0] = 1;
                if (sheetInfo.Worksheet.IsVeryHidden)
                {
                    data[0] = 2;
                }
            }
            Array.Copy((Array)BitConverter.GetBytes(sheetId), 0, (Array)data, 4, 4);
            int num2 = 8;
            num2 = XlsbHelper.WriteXLNullableWideString(data, num2, rId);
            num2 = XlsbHelper.WriteXLWideString(data, num2, sheetInfo.Worksheet.Name);
        }
    }
    internal class XlsbCellBlankRecord : XlsbRecord
    {
        internal XlsbCellBlankRecord()
        {
        }

        /// <summary>
        /// The first array byte is a fixed lead byte that differs between the cell and non-cell
        /// forms. The second equals the number of bytes that follow: 8 for column plus xf, or 4 for
        /// xf alone. dstOffset counts the bytes actually filled, and only that many are written.
        /// </summary>
        internal static void WriteCell(Stream stream, bool isCell, int column, int xf)
        {
            byte[] array;
            int dstOffset = 2;
            if (isCell)
            {
                array = new byte[10];
                array[0] = 1;
                array[1] = 8;
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
            }
            else
            {
                array = new byte[6];
                array[0] = 12;
                array[1] = 4;
            }
            dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
            stream.Write(array, 0, dstOffset);
        }
    }

    internal class XlsbCellBoolRecord : XlsbRecord
    {
        internal XlsbCellBoolRecord()
        {
        }

        /// <summary>
        /// Same layout as the blank writer with one value byte added: 1 for true, 0 for false. This
        /// makes the lengths 11 and 7, with 9 and 5 following the two leading bytes.
        /// </summary>
        internal static void WriteCell(Stream stream, bool isCell, int column, int xf, bool v)
        {
            byte[] array;
            int dstOffset = 2;
            if (isCell)
            {
                array = new byte[11];
                array[0] = 4;
                array[1] = 9;
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
            }
            else
            {
                array = new byte[7];
                array[0] = 15;
                array[1] = 5;
            }
            dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
            if (v)
            {
                array[dstOffset++] = 1;
            }
            else
            {
                array[dstOffset++] = 0;
            }
            stream.Write(array, 0, dstOffset);
        }
    }

    internal class XlsbCellErrorRecord : XlsbRecord
    {
        internal XlsbCellErrorRecord()
        {
        }

        /// <summary>
        /// The error code byte follows the xf unchanged. The cell form is 2 + 4 + 4 + 1 = 11 bytes
        /// and the short form is 7.
        /// </summary>
        internal static void WriteCell(Stream stream, bool isCell, int column, int xf, byte ev)
        {
            byte[] array;
            int dstOffset = 2;
            if (isCell)
            {
                array = new byte[11];
                array[0] = 3;
                array[1] = 9;
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
            }
            else
            {
                array = new byte[7];
                array[0] = 14;
                array[1] = 5;
            }
            dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
            array[dstOffset++] = ev;
            stream.Write(array, 0, dstOffset);
        }
    }

    internal class XlsbCellFormulaRecord : XlsbRecord
    {
        internal XlsbCellFormulaRecord()
        {
        }

        /// <summary>
        /// The payload is column (4), xf (4), a value whose width depends on the cached type, two
        /// flag bytes, then the formula bytes. For a Double this gives 4 + 4 + 8 + 2 = 18 fixed
        /// bytes plus the formula length. The data array and identifier are chosen per RawType; the
        /// stream argument is not written to here.
        /// </summary>
        internal void SetCell(Stream stream, int column, int xf, FormulaCell fc)
        {
            int num = 0;
            bool flag;
            int num2;
            // A cell inside an array or shared formula gets a fixed 17-byte formula block built
            // from parts of its stored formula bytes, instead of a copy of the whole
            // BinaryFormula.
            if (fc.IsInArrayFormula || fc.IsInSharedFormula(false))
            {
                flag = true;
                num2 = 17;
            }
            else
            {
                flag = false;
                num2 = fc.BinaryFormula.Length;
            }
            switch (fc.RawType)
            {
                case RawCellValueType.Bool:
                    identifier = 10;
                    data = new byte[11 + num2];
                    // Value holds a boxed bool here. The unboxing cast throws InvalidCastException
                    // if the box holds any other type.
                    if ((bool)fc.Value)
                    {
                        data[8] = 1;
                    }
                    num = 9;
                    break;
                case RawCellValueType.Error:
                    identifier = 11;
                    data = new byte[11 + num2];
                    data[8] = (byte)fc.Value;
                    num = 9;
                    break;
                // Meta is written like an error cell under the same identifier, with the fixed
                // code 15 as its value.
                case RawCellValueType.Meta:
                    identifier = 11;
                    data = new byte[11 + num2];
                    data[8] = 15;
                    num = 9;
                    break;
                case RawCellValueType.RK:
                    {
                        identifier = 9;
                        data = new byte[18 + num2];
                        // An RK value is stored as a boxed int and expanded to a double, so it is
                        // written in the same 8-byte form as a Double.
                        double num3 = RKHelper.ToDouble((int)fc.Value);
                        PalConvertUtil.ToBytes(data, 8, num3);
                        num = 16;
                        break;
                    }
                case RawCellValueType.Double:
                    {
                        identifier = 9;
                        data = new byte[18 + num2];
                        double value = (double)fc.Value;
                        PalConvertUtil.ToBytes(data, 8, value);
                        num = 16;
                        break;
                    }
                case RawCellValueType.String:
                    {
                        identifier = 8;
                        string value2 = (string)fc.Value;
                        // The fixed part is 8 bytes of column and xf, a 4-byte string length
                        // prefix and 2 flag bytes, so "abc" needs 14 + 6 bytes before the formula.
                        data = new byte[14 + value2.Length * 2 + num2];
                        num = 8;
                        num = XlsbHelper.WriteXLWideString(data, num, value2);
                        break;
                    }
                // A Null value is written as a string cell holding an empty string. This keeps the
                // same 14-byte fixed part as the String case with no characters.
                case RawCellValueType.Null:
                    {
                        identifier = 8;
                        data = new byte[14 + num2];
                        num = 8;
                        num = XlsbHelper.WriteXLWideString(data, num, "");
                        break;
                    }
            }
            PalConvertUtil.ToBytes(data, 0, column);
            PalConvertUtil.ToBytes(data, 4, xf);
            // num points at the first of the two flag bytes. The volatile marker goes there, and
            // the formula always starts two bytes later.
            if (fc.IsVolatile)
            {
                data[num] = 2;
            }
            num += 2;
            if (flag)
            {
                // The fixed block spans offsets num to num+16. Source bytes 5 to 8 of
                // BinaryFormula land at num+5 and source bytes 9 to 10 at num+13, so BinaryFormula
                // must hold at least 11 bytes.
                data[num] = 5;
                data[num + 4] = 1;
                Array.Copy((Array)fc.BinaryFormula, 5, (Array)data, num + 5, 4);
                data[num + 9] = 4;
                Array.Copy((Array)fc.BinaryFormula, 9, (Array)data, num + 13, 2);
            }
            else
            {
                Array.Copy((Array)fc.BinaryFormula, 0, (Array)data, num, fc.BinaryFormula.Length);
            }
        }
    }

    internal class XlsbCellNumberRecord : XlsbRecord
    {
        internal XlsbCellNumberRecord()
        {
        }

        /// <summary>
        /// RK values go out as a 4-byte int, giving lengths 14 and 10; any other type goes out as
        /// an 8-byte double, giving 18 and 14. The value must be boxed as exactly int or double to
        /// match the branch, or the unboxing cast throws.
        /// </summary>
        internal static void WriteCell(Stream stream, bool isCell, int column, int xf, RawCellValueType type, object value)
        {
            int dstOffset = 2;
            byte[] array;
            if (type == RawCellValueType.RK)
            {
                if (isCell)
                {
                    array = new byte[14];
                    array[0] = 2;
                    array[1] = 12;
                    dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
                }
                else
                {
                    array = new byte[10];
                    array[0] = 13;
                    array[1] = 8;
                }
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, (int)value);
            }
            else
            {
                if (isCell)
                {
                    array = new byte[18];
                    array[0] = 5;
                    array[1] = 16;
                    dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
                }
                else
                {
                    array = new byte[14];
                    array[0] = 16;
                    array[1] = 12;
                }
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, (double)value);
            }
            stream.Write(array, 0, dstOffset);
        }
    }

    internal class XlsbCellSSTRecord : XlsbRecord
    {
        /// <summary>
        /// Unlike the static writer, this constructor stores the string inline. The size is column
        /// (only for the cell form), xf, a 4-byte length prefix and two bytes per character, so a
        /// cell with "Hi" needs 8 + 4 + 4 = 16 bytes. A null string adds no characters.
        /// </summary>
        internal XlsbCellSSTRecord(bool isCell, int column, int xf, string str)
        {
            int num = ((!isCell) ? 4 : 8) + 4 + ((str == null) ? 0 : (str.Length * 2));
            data = new byte[num];
            identifier = (isCell ? 6 : 17);
            int dstOffset = 0;
            if (isCell)
            {
                dstOffset += PalConvertUtil.ToBytes(data, dstOffset, column);
            }
            dstOffset += PalConvertUtil.ToBytes(data, dstOffset, xf);
            XlsbHelper.WriteXLWideString(data, dstOffset, str);
        }

        /// <summary>
        /// Writes a reference to the shared string table by index instead of the text: column, xf
        /// and the 4-byte index, giving 14 bytes for the cell form and 10 for the short form.
        /// </summary>
        internal static void WriteCell(Stream stream, bool isCell, int column, int xf, int sst)
        {
            int dstOffset = 2;
            byte[] array;
            if (isCell)
            {
                array = new byte[14];
                array[0] = 7;
                array[1] = 12;
                dstOffset += PalConvertUtil.ToBytes(array, dstOffset, column);
            }
            else
            {
                array = new byte[10];
                array[0] = 18;
                array[1] = 8;
            }
            dstOffset += PalConvertUtil.ToBytes(array, dstOffset, xf);
            dstOffset += PalConvertUtil.ToBytes(array, dstOffset, sst);
            stream.Write(array, 0, dstOffset);
        }
    }
    internal class XlsbCfvoRecord : XlsbRecord
    {
        internal XlsbCfvoRecord(ConditionalFormattingValue cfvo, bool isX14)
        {
            base.identifier = (isX14 ? 1050 : 471);
            XlsbFRTHeader xlsbFRTHeader = null;
			// A null result means the formula does not reduce to a number. Only then are the
			// formula bytes kept for writing; otherwise the first numeric value is stored and no
			// formula bytes are attached.
			double[] val = FormulaTokenVisitor.GetNubericValue(cfvo._fc._u_fmtConds._sheet.InnerWorkbook, cfvo.BinaryFormula, 0, -1);
            byte[] array = null;
            if (val == null)
                array = cfvo.BinaryFormula;
            // The 24 fixed bytes hold the mapped value type at 0, the double at 4, the
            // greater-or-equal markers at 12 and 16, and the formula length at 20. In the x14 form
            // all of these shift past the FRT header.
            int num = 24;
            int num2 = 0;
            if (isX14)
            {
                xlsbFRTHeader = new XlsbFRTHeader(cfvo);
                num += xlsbFRTHeader.RecordSize;
                data = new byte[num];
                num2 = xlsbFRTHeader.Write(data, 0);
            }
            else
            {
                // Only the non-x14 form reserves room for the formula bytes after the fixed 24.
                if (array != null)
                    num += array.Length;
                data = new byte[num];
            }
            Array.Copy((Array)BitConverter.GetBytes(XlsbUtil.SetFormatConditionValueType(cfvo.Type)), 0, (Array)data, num2, 4);
            double v = (val == null) ? 0 : val[0];
            Array.Copy((Array)BitConverter.GetBytes(v), 0, (Array)data, num2 + 4, 8);
            if (cfvo.IsGTE)
            {
                data[num2 + 12] = 1;
                data[num2 + 16] = 1;
            }
            if (array != null)
            {
                Array.Copy((Array)BitConverter.GetBytes(array.Length), 0, (Array)data, num2 + 20, 4);
                if (!isX14)
                    Array.Copy((Array)array, 0, (Array)data, 24, array.Length);
            }
        }
    }
    internal class XlsbColInfoRecord : XlsbRecord
    {
        internal XlsbColInfoRecord()
        {
            base.identifier = 60;
        }

        /// <summary>
        /// The 18-byte payload holds the first and last column, the width in 1/256 units, the xf
        /// and a 2-byte flag word. Widths of 1 or more add constValue after scaling. For example,
        /// 8.43 with constValue 5 gives (int)(2158.08 + 5 + 0.5) = 2163. Narrower widths scale
        /// constValue with the width instead: 0.5 gives (int)(0.5 × 261 + 0.5) = 131.
        /// </summary>
        internal void SetColInfo(Column column, int endIndex, int constValue, int xf)
        {
            data = new byte[18];
            PalConvertUtil.ToBytes(data, 0, column.Index);
            PalConvertUtil.ToBytes(data, 4, endIndex);
            PalConvertUtil.ToBytes(data, 8, (column.Width >= 1.0) ? ((int)(column.Width * 256.0 + (double)constValue + 0.5)) : ((int)(column.Width * (256.0 + (double)constValue) + 0.5)));
            PalConvertUtil.ToBytes(data, 12, xf);
            short num = 0;
            if (column.IsHidden)
            {
                num = (short)(num | 1);
            }
            // The outline level goes in the high byte, bit 0x1000 marks collapsed, and bit 2 is
            // always set. A hidden, collapsed column at level 2 gives 1 | 0x200 | 0x1000 | 2 =
            // 0x1203.
            if (column.OutlineLevel > 0)
            {
                num = (short)(num | (short)(column.OutlineLevel << 8));
            }
            if (column.IsCollapsed)
            {
                num = (short)(num | 0x1000);
            }
            num = (short)(num | 2);
            PalConvertUtil.ToBytes(data, 16, num);
        }
    }
    internal class XlsbColorFilterRecord : XlsbRecord
    {
        internal XlsbColorFilterRecord()
        {
            base.identifier = 168;
        }

        internal void SetColorFilter(ColorFilter colorFilter)
        {
            // The dxf id takes the first four bytes and byte 4 is set to 1 when filtering by fill
            // color. The last three bytes stay zero.
            data = new byte[8];
            Array.Copy((Array)BitConverter.GetBytes(colorFilter.DxfId), 0, (Array)data, 0, 4);
            if (colorFilter.FilterByFillColor)
            {
                data[4] = 1;
            }
        }
    }
    internal class XlsbColorRecord : XlsbRecord
    {
        /// <summary>
        /// The x14 identifier shifts the color four bytes in, leaving four leading zeros, so the
        /// payload is 12 bytes instead of 8.
        /// </summary>
        internal XlsbColorRecord(InternalColor color, Workbook book, bool isX14)
        {
            base.identifier = (isX14 ? 1055 : 564);
            int num = isX14 ? 4 : 0;
            data = new byte[8 + num];
            XlsbRecord.WriteColor(data, num, color, 0, book);
        }
    }
    internal class XlsbCommentAuthorRecord : XlsbRecord
    {
        internal XlsbCommentAuthorRecord(string author)
        {
            identifier = 632;
            // Four bytes of length prefix plus two per character. A null author throws before
            // anything is written.
            data = new byte[4 + author.Length * 2];
            int dstOffset = 0;
            dstOffset = XlsbHelper.WriteXLWideString(data, dstOffset, author);
        }
    }
    internal class XlsbCommentTextRecord : XlsbRecord
    {
        internal XlsbCommentTextRecord()
        {
            identifier = 637;
        }

        /// <summary>
        /// The layout is a leading byte of 1, the text, a 4-byte run count and 4 bytes per run
        /// (2-byte start index, 2-byte font position). When the collection returns no run list, one
        /// run is assumed.
        /// </summary>
        internal void SetText(FontSettingCollection txo, Workbook workbook)
        {
            int num = 0;
            System.Collections.ArrayList characters = txo.GetCharacters(false, false);
            if (characters != null)
            {
                num = characters.Count;
            }
            else
            {
                num = 1;
            }
            if (txo.Text != null)
                data = new byte[5 + txo.Text.Length * 2 + 4 + num * 4];
            else
                data = new byte[5 + 4 + num * 4];
            data[0] = 1;
            int num2 = 1;
            num2 = XlsbHelper.WriteXLWideString(data, num2, txo.Text);
            Array.Copy((Array)BitConverter.GetBytes(num), 0, (Array)data, num2, 4);
            num2 += 4;
            // With exactly one run the run list is not read. That run starts at 0 and uses the
            // collection's own FontIndex, so a single run's own font setting does not affect the
            // output.
            if (num == 1)
            {
                int value = 0;
				int fontIndex = txo.FontIndex;
                Array.Copy((Array)BitConverter.GetBytes(value), 0, (Array)data, num2, 2);
                num2 += 2;
                int value2 = FindFontIndexInSheets(fontIndex, workbook.Worksheets);
                // Only the low two bytes of the font position are kept, so a not-found result of
                // -1 is stored as 0xFFFF.
                Array.Copy((Array)BitConverter.GetBytes(value2), 0, (Array)data, num2, 2);
                num2 += 2;
            }
            else if (characters != null)
            {
                for (int i = 0; i < num; i++)
                {
                    FontSetting fontSetting = (FontSetting)characters[i];
                    int value3 = fontSetting.StartIndex;
                    int fontIndex2 = fontSetting.Font.FontIndex;
                    int value4 = FindFontIndexInSheets(fontIndex2, workbook.Worksheets);
                    Array.Copy((Array)BitConverter.GetBytes(value3), 0, (Array)data, num2, 2);
                    num2 += 2;
                    Array.Copy((Array)BitConverter.GetBytes(value4), 0, (Array)data, num2, 2);
                    num2 += 2;
                }
            }
        }

        /// <summary>
        /// Maps a font's FontIndex to its position in the worksheets' font list with a linear scan.
        /// It returns the first match, or -1 when none matches.
        /// </summary>
        private int FindFontIndexInSheets(int index, WorksheetCollection sheets)
        {
            for (int i = 0; i < sheets.Fonts.Count; i++)
            {
                Font font = sheets.Fonts[i];
                if (index == font.FontIndex)
                {
                    return i;
                }
            }
            return -1;
        }
    }
    internal class XlsbCsPageSetupRecord : XlsbRecord
    {
        internal XlsbCsPageSetupRecord(PageSetup setup)
        {
            base.identifier = 652;
            data = new byte[24];
            ushort num = 0;
            // Paper size, print resolutions and copies are written only for a first-initialised
            // setup, which also carries the landscape bit. Otherwise those 16 bytes stay zero and
            // only bit 2 is set.
            if (setup.IsFirstInit)
            {
                if (setup.Orientation == PageOrientationType.Landscape)
                {
                    num = (ushort)(num | 1);
                }
                Array.Copy((Array)BitConverter.GetBytes(setup.PageSizeUser), 0, (Array)data, 0, 4);
                Array.Copy((Array)BitConverter.GetBytes(setup.HPrintResolution), 0, (Array)data, 4, 4);
                Array.Copy((Array)BitConverter.GetBytes(setup.VPrintResolution), 0, (Array)data, 8, 4);
                Array.Copy((Array)BitConverter.GetBytes(setup.PrintCopies), 0, (Array)data, 12, 4);
            }
            else
            {
                num = (ushort)(num | 2);
            }
            // A fixed first page number is stored in 2 bytes at offset 16 and flagged with 0x10.
            // The cast to ushort keeps only the low 16 bits. A landscape, black-and-white setup
            // with a fixed first page gives 1 | 4 | 0x10 = 0x15.
            if (!setup.IsAutoFirstPageNumber)
            {
                Array.Copy((Array)BitConverter.GetBytes((ushort)setup.FirstPageNumber), 0, (Array)data, 16, 2);
                num = (ushort)(num | 0x10);
            }
            if (setup.BlackAndWhite)
            {
                num = (ushort)(num | 4);
            }
            if (setup.PrintDraft)
            {
                num = (ushort)(num | 0x20);
            }
            Array.Copy((Array)BitConverter.GetBytes(num), 0, (Array)data, 18, 2);
            byte[] sourceArray = new byte[4]
            {
                byte.MaxValue,
                byte.MaxValue,
                byte.MaxValue,
                byte.MaxValue
            };
            Array.Copy((Array)sourceArray, 0, (Array)data, 20, 4);
        }
    }

    internal class XlsbCsPropRecord : XlsbRecord
    {
        internal XlsbCsPropRecord()
        {
            base.identifier = 651;
        }

        internal void SetWorksheet(Worksheet sheet)
        {
            // The 14 fixed bytes are two leading zeros, the 8-byte tab color at offset 2 and the
            // 4-byte length prefix of the code name at offset 10.
            string text = sheet.m_CodeName;
            int num = 14;
            if (text != null)
            {
                num += text.Length * 2;
            }
            data = new byte[num];
            XlsbRecord.WriteColor(data, 2, sheet.TabInternalColor, 64, sheet.InnerWorkbook);
            int num2 = 10;
            num2 = XlsbHelper.WriteXLWideString(data, num2, text);
        }
    }

    internal class XlsbCsProtectionRecord : XlsbRecord
    {
        /// <summary>
        /// The 10-byte payload starts with the 2-byte password hash. Byte 2 is set when content
        /// editing is not allowed and byte 6 when object editing is not allowed, so a sheet that
        /// allows both keeps only the hash.
        /// </summary>
        internal XlsbCsProtectionRecord(Protection protection)
        {
            base.identifier = 669;
            data = new byte[10];
            Array.Copy((Array)BitConverter.GetBytes(protection.HashPassword), 0, (Array)data, 0, 2);
            if (!protection.AllowEditingContent)
            {
                data[2] = 1;
            }
            if (!protection.AllowEditingObject)
            {
                data[6] = 1;
            }
        }
    }
}
