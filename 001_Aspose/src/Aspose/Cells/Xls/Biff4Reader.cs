/*
 * Reads a workbook in two passes over one seekable stream and decodes the XF, font, format, window
 * and name-token layouts that differ from the Biff5Reader parent. ReadWorkbookStream first runs
 * ReadGlobal, then rewinds and runs ReadCellsValues, so the style pool filled in the first pass is
 * complete before cells use it. GetStyle unpacks an XF record into a Style through the shared
 * helpers Read_XF_AREA_34 and Read_XF_BORDER_34, which Biff3Reader also calls at the same offsets.
 * Errors marked as IO or invalid data become a warning, and reading still finishes.
 */
using System;
using System.IO;
using Aspose.Cells.Record;

namespace Aspose.Cells.Xls
{
    internal class Biff4Reader : Biff5Reader
    {
        internal Biff4Reader(Workbook excelApp, LoadOptions opts, int biffVersion) : base(excelApp, opts, biffVersion)
        {
            CellFormulaNotUsed = 0;
        }

        internal override FormatRecord ReadFormatRecord(DataInStream stream)
        {
            ReadRecordData(stream, 3);
            FormatRecord formatRecord = new FormatRecord();
            ushort customFormatID = (ushort)sheets.FormatObjList.Count;
            TOffset[0] = 2;
            // When byte 0 plus one equals the record length the record is only a length-prefixed
            // string, read from offset 0; otherwise two leading bytes are skipped, e.g. length 6
            // with byte 0 equal to 5 reads from 0.
            if (recordData[0] + 1 == length)
            {
                TOffset[0] = 0;
            }
            else
            {
                TOffset[0] = 2;
            }
            string fmtString = Read8BitString(RecordData, TOffset);
            formatRecord.SetCustomFormatString(fmtString, customFormatID);
            return formatRecord;
        }

        internal override void ReadWorkbookStream(Stream stream)
        {

            // The rewind below needs seeking, so a non-seekable input is first copied into memory.
            if (stream.CanSeek == false)
            {
                MemoryStream msNew = new MemoryStream();
                Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStream(stream, msNew);
                stream = msNew;
            }


            DataInStream datastream = new DataInStream(stream);
            bool isMac = false;
            sheets.InitRead();
            if (readStyle == false)
            {
                // Default styles are created only when styles are not read from the file.
                sheets.StylePool.CreateDefaultStyles();
            }
            try
            {
                ReadGlobal(datastream);
                // After the global pass the pool ceiling is final, and maxXf becomes its last
                // index.
                maxXf = sheets.StylePool.CeilingXF - 1;
                stream.Seek(0, SeekOrigin.Begin);
                // Guarantees at least one worksheet for the cell pass.
                if (sheets.Count == 0)
                {
                    sheets.Add();
                }
                ReadCellsValues(datastream);
            }
            catch (CellsException e)
            {
                // IO and invalid-data failures become a warning and set the flag passed on below;
                // any other code is rethrown. DoAterReading runs after success or after a warning.
                if (e.Code == ExceptionType.IO || e.Code == ExceptionType.InvalidData)
                {
                    WarningInfo warning = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    sheets.Workbook.Settings.WarningCallback.Warning(warning);
                    isMac = true; ;
                }
                else
                {
                    throw e;
                }
            }
            DoAterReading(isMac);
        }

        internal override void GetFont(Font font, byte[] fontData)
        {
            ushort height = BitConverter.ToUInt16(fontData, 0);
            if (height > 0)
            {
                font.fontHeight = height;
            }

            font.SetStyleFlag(StyleModifyFlag.FontSize);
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
            // A color word of 64 or more means automatic; smaller values are palette indexes.
            int color = BitConverter.ToUInt16(fontData, 4);
            InternalColor ic = font.InternalColor;
            if (color >= 64 || color < 0)
            {
                ic.InnerAuto = true;
            }
            else
            {
                ic.SetInnerColor(ColorType.IndexedColor, color);
            }
            font.InternalColor = ic;
            TOffset[0] = 6;
            font.SetReadName(Read8BitString(fontData, TOffset));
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

        internal void Read_XF_BORDER_34(Style style, byte[] xfData, int offset)
        {
            // One 32-bit value holds the four borders, a byte each: top in bits 0 to 7, then left,
            // bottom and right.
            int temp = BitConverter.ToInt32(xfData, offset);
            Read_XF_BORDER_34_1(style, BorderType.TopBorder, temp, 0);
            Read_XF_BORDER_34_1(style, BorderType.LeftBorder, temp, 8);
            Read_XF_BORDER_34_1(style, BorderType.BottomBorder, temp, 16);
            Read_XF_BORDER_34_1(style, BorderType.RightBorder, temp, 24);
        }

        internal override void ReadDefaultRowHeight(DataInStream stream)
        {
            SkipRecord(stream);
        }

        internal void Read_XF_BORDER_34_1(Style style, BorderType type, int v, int bitOffset)
        {
            // Returns without change only when no bits remain at or above this offset; otherwise
            // the low three bits are the line style and the next five the color index.
            int temp = v >> bitOffset;
            if (temp == 0)
            {
                return;
            }
            int linestyle = temp & 0X07;
            int border = (temp & 0XF8) >> 3;
            GetBorderstyle(style, linestyle, type);

            if (border < 0 || border >= 64)
            {
                style.Borders[type].InternalColor.SetInnerColor(ColorType.AutomaticIndex, border);
            }
            else
            {
                style.Borders[type].InternalColor.SetInnerColor(ColorType.IndexedColor, border);
            }
        }

        internal void Read_XF_AREA_34(Style style, byte[] xfData, int offset)
        {
            // Low six bits give the pattern, bits 6 to 10 the foreground index and bits 11 to 15
            // the background, e.g. 0x0841 gives pattern 1 and both colors 1.
            int temp = BitConverter.ToInt16(xfData, offset);
            int patt = temp & 0X3F;
            int foreColor = (temp & 0x7C0) >> 6;
            int backColor = (temp & 0XF800) >> 11;
            style.pattern = (BackgroundType)patt;
            // With no pattern both colors are set to automatic and no color change is flagged.
            if (style.pattern == BackgroundType.None)
            {
                style.ForeInternalColor.InnerAuto = true;
                style.BackgroundInternalColor.InnerAuto = true;
            }
            else
            {
                style.SetModified(StyleModifyFlag.Pattern);
                int cval = foreColor;
                if (cval < 0 || cval >= 64)
                {
                    style.ForeInternalColor.InnerAuto = true;
                }
                else
                {
                    style.ForeInternalColor.SetInnerColor(ColorType.IndexedColor, cval);
                    style.SetModified(StyleModifyFlag.ForegroundColor);
                }
                cval = backColor;
                if (cval < 0 || cval >= 64)
                {
                    style.BackgroundInternalColor.InnerAuto = true;
                }
                else
                {
                    style.BackgroundInternalColor.SetInnerColor(ColorType.IndexedColor, cval);
                    style.SetModified(StyleModifyFlag.BackgroundColor);
                }
            }
        }

        /// <summary>
        /// Get Style information from Record data.
        /// </summary>
        internal override int GetStyle(Style style, byte[] xfData)
        {
            int fontIndex = xfData[0];
            fontIndex = IntStyleFont(style, fontIndex);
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
            // The parent index is built like Biff3Reader's, but from the high nibble of byte 2 and
            // byte 3.
            if (!style.IsCellStyle)
                style.ParentXFIndex = 0xFFF;
            else
            {
                if (xfData[3] == 0XFF)
                {
                    align = xfData[2] & 0XF0;
                    if (align == 0XF0)
                    {
                        style.ParentXFIndex = 0;
                    }
                    else
                        style.ParentXFIndex = ((xfData[2] & 0XF0) >> 4) + (xfData[3] << 4);
                }
                else
                {
                    style.ParentXFIndex = ((xfData[2] & 0XF0) >> 4) + (xfData[3] << 4);
                }
            }

            align = xfData[4] & 0X07;
            isAligmentSet = false;
            style.m_aligment = 0;
            style.m_aligment |= (byte)align;
            if (style.HorizontalAlignment != TextAlignmentType.General)
            {
                style.SetModified(StyleModifyFlag.HorizontalAlignment);
                isAligmentSet = true;
            }
            // Bits 4 and 5 of byte 4 are the vertical alignment, stored above the three horizontal
            // bits.
            align = ((xfData[4] & 0X30) >> 4);
            style.m_aligment |= (byte)(align << 3);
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
            // Bits 6 and 7 select orientation: 1 gives 255, 2 gives 90, 3 gives -90, and 0 leaves
            // the rotation unchanged.
            int orientation = (xfData[4] & 0XC0) >> 6;

            switch (orientation)
            {
                case 1:
                    style.RotationAngle = 255;
                    break;
                case 2:
                    style.RotationAngle = 90;
                    break;
                case 3:
                    style.RotationAngle = -90;
                    break;
            }
            Read_XF_AREA_34(style, xfData, 6);
            Read_XF_BORDER_34(style, xfData, 8);

            // Used-attribute flags come from byte 5 here, not byte 3 as in Biff3Reader.
            ReadStyleUsedFlag(style, xfData, 5);
            return fontIndex;
        }

        internal override void ReadWindow1Record(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.BookSettings) == 0)
            {
                SkipRecord(stream);
                return;
            }
            WorkbookView view;
            // The first window record fills the existing view 0; each later one adds a new view.
            if (m_window1)
            {
                view = new WorkbookView();
                sheets.Workbook.Settings._views.Add(view);
            }
            else
            {
                view = sheets.Workbook.Settings._views[0];
                m_window1 = true;
            }
            // Left, top, width and height are 16-bit values at offsets 0 to 6; bit 0 of byte 8
            // hides the window.
            ReadRecordData(stream, 9);
            view.m_WindowLeft = BitConverter.ToUInt16(recordData, 0);
            view.m_WindowTop = BitConverter.ToUInt16(recordData, 2);
            view.m_WindowWidth = BitConverter.ToUInt16(recordData, 4);
            view.m_WindowHeight = BitConverter.ToUInt16(recordData, 6);
            byte flag = recordData[8];
            byte a = (byte)(flag & 0x01);
            if (a != 0)
            {
                view.m_Visibility = VisibilityType.Hidden;
            }
        }
        internal override void ConvertTNameToken(FormulaModel.BinaryArray arr, FormulaModel.BinaryArray tail)
        {
            arr.Write(formulaData, pos, 3);
            arr.Seek(2);
            pos += 11;
        }
    }
}
