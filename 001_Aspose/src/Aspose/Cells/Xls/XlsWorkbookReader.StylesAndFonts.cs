/*
 * Reads the BIFF workbook-globals records for borders, named styles, fonts, table styles, window
 * settings and defined names, then drives the pass that loads each sheet's data. The record
 * readers share the reader's stream state (id, tempData, recordData, RecordLength). Each is
 * entered with the current record's id already consumed. It reads or skips that body, then peeks
 * the next id and rewinds two bytes when the id belongs to another record type, so the caller's
 * dispatch sees it again. readStyle and the loadFilterOptions flags decide whether a record is
 * parsed or only skipped. ReadCellsValues then visits the sheets by their stored start positions,
 * calling ReadOneSheet for each.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Tables;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using System.Linq;
using Aspose.Cells.Utility;
using Aspose.Cells.Cellsema;
using Aspose.Cells.CS;

namespace Aspose.Cells.Xls
{
    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        /// <summary>
        /// Maps a BIFF border line code onto the given border of the style. Codes 1 to 13 each
        /// select one CellBorderType; for example, flag 8 sets MediumDashed. Any other code,
        /// including 0, leaves the border's line style as it was.
        /// </summary>
        internal void GetBorderstyle(Style style, int flag, BorderType border)
        {
            switch (flag)
            {
                case 1:
                    
                    style.Borders[border].SetInternalLineStyle(CellBorderType.Thin);
                    break;
                case 2:
                    
                    style.Borders[border].SetInternalLineStyle(CellBorderType.Medium);
                    break;
                case 3:
                    
                    style.Borders[border].SetInternalLineStyle(CellBorderType.Dashed);
                    break;
                case 4:

                    style.Borders[border].SetInternalLineStyle(CellBorderType.Dotted);
                    break;
                case 5:
                    
                    style.Borders[border].SetInternalLineStyle(CellBorderType.Thick);
                    break;
                case 6:
                    
                    style.Borders[border].SetInternalLineStyle(CellBorderType.Double);
                    break;
                case 7:

                    style.Borders[border].SetInternalLineStyle(CellBorderType.Hair);
                    break;
                case 8:

                    style.Borders[border].SetInternalLineStyle(CellBorderType.MediumDashed);
                    break;
                case 9:
                    style.Borders[border].SetInternalLineStyle(CellBorderType.DashDot);
                    break;
                case 10:
                    style.Borders[border].SetInternalLineStyle(CellBorderType.MediumDashDot);
                    break;
                case 11:
                    style.Borders[border].SetInternalLineStyle(CellBorderType.DashDotDot);
                    break;
                case 12:
                    style.Borders[border].SetInternalLineStyle(CellBorderType.MediumDashDotDot);
                    break;
                case 13:
                    style.Borders[border].SetInternalLineStyle(CellBorderType.SlantedDashDot);
                    break;
                default:
                    if (style.GetInternalBorders() != null)
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns one stored STYLE record into a name on an existing pooled style. The first word
        /// holds the XF index in its low 12 bits and the built-in flag in bit 15. For example,
        /// 0x8010 is a built-in style on XF 16, whose name comes from the built-in id in data[2]
        /// and the level in data[3]. A user style reads its name from the record instead.
        /// </summary>
        private void CreateNamedStyles(byte[] data)
        {
            int xf = BitConverter.ToUInt16(data, 0);
            int fBuiltIn = xf & 0x8000;
            xf = xf & 0xFFF;
            string name = "";
            int builtInID = - 1;
            if (fBuiltIn == 0)
            {
                name = ReadStyleName(data);
            }
            else
            {
                builtInID = data[2];
                name = OpenXML.OpenXMLEnumUtil.ToBuiltInStyleName(builtInID, data[3]);
            }
            // The name is applied only when it is non-empty and the XF index lies below the pool's
            // ceiling, so a record that points past the loaded XFs is ignored.
            if (!string.IsNullOrEmpty(name) && xf < sheets.StylePool.CeilingXF)
            {
                Style st = sheets.StylePool.GetRefStyle(xf);
                st.SetInternalName(name);
                if (builtInID != -1)
                    st.BuiltinId = builtInID;
            }
        }

        /// <summary>
        /// Called after the first STYLE id has been read. When readStyle is set, every consecutive
        /// STYLE record body is stored in styleRecordsList for later processing; otherwise each
        /// body is skipped.
        /// </summary>
        private void ReadStyleRecords(DataInStream stream)
        {
            if (readStyle && styleRecordsList == null)
                styleRecordsList = new ArrayList();
            while (true)
            {
                if (readStyle)
                {
                    ReadRecordData(stream, 2);
                    styleRecordsList.Add(recordData);
                }
                else
                {
                    SkipRecord(stream);
                }
                // Peeks the next record id. A non-STYLE id is rewound so that the caller reads it
                // again.
                id = stream.ReadUShort(tempData);
                if (id != (int)XlsRecordType.STYLE)
                {
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the table-style header record and the table-style records that follow it, but only
        /// when pivot tables or tables are being loaded. Otherwise the header and any run of 0x088F
        /// records are skipped.
        /// </summary>
        private void ReadTableStylesRecords(DataInStream stream)
        {
            if (((loadFilterOptions & LoadDataFilterOptions.PivotTable) != 0) ||
                     ((loadFilterOptions & LoadDataFilterOptions.Table) != 0))
            {
                ReadRecordData(stream, 20);
                TableStyleCollection arrTbStyles = sheets.TableStyles;
                // Bytes 16 and 18 hold character counts of the two default style names, which are
                // stored as UTF-16 from byte 20. For example, counts 17 and 16 need 20 + 33 * 2 =
                // 86 bytes, and a shorter record is abandoned before either name is set.
                int szDefaultTbStyle = (int)BitConverter.ToUInt16(recordData, 16);
                int szDefaultPivotStyle = (int)BitConverter.ToUInt16(recordData, 18);
                int tOffset = 20;

                if ((szDefaultTbStyle + szDefaultPivotStyle) * 2 + tOffset > RecordLength)
                {
                    return;
                }

                arrTbStyles.DefaultTableStyleName = Encoding.Unicode.GetString(recordData, tOffset, szDefaultTbStyle * 2);
                if (arrTbStyles.DefaultTableStyleName != null)
                    tOffset += szDefaultTbStyle * 2;
                arrTbStyles.DefaultPivotStyleName = Encoding.Unicode.GetString(recordData, tOffset, szDefaultPivotStyle * 2);
                // Each following record with id 0x088F is one table style. The first other id is
                // rewound and ends the loop.
                while (true)
                {
                    id = stream.ReadUShort(tempData);

                    if (id == (ushort)0x088F)
                    {
                        ReadTableStyle(stream);
                    }
                    else
                    {
                        stream.SeekFromCurrent(-2);
                        break;
                    }
                }
            }
            else
            {
                // Skipping path: drop the header, then drop each directly following 0x088F record
                // so the stream stops at the first unrelated record.
                SkipRecord(stream);
                id = stream.ReadUShort(tempData);
                if (id != (ushort)0x088F)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                SkipRecord(stream);
                while (true)
                {
                    id = stream.ReadUShort(tempData);
                    if (id == (ushort)0x088F)
                    {
                        SkipRecord(stream);
                    }
                    else
                    {
                        stream.SeekFromCurrent(-2);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one table style from its record and then reads its element records. The name length
        /// in characters is at byte 18, and the UTF-16 name starts at byte 20. Bit 0x02 of byte 12
        /// marks the style for pivot tables and bit 0x04 marks it for tables. A fresh element
        /// collection is attached before any element is added.
        /// </summary>
        private void ReadTableStyle(DataInStream stream)
        {
            ReadRecordData(stream, 20);
            TableStyle elTbStyle = null;
            int szTbStyleName = (int)BitConverter.ToUInt16(recordData, 18);
            int tOffset = 20;
            string tbStyleName = Encoding.Unicode.GetString(recordData, tOffset, szTbStyleName * 2);
            int tbIndex = sheets.TableStyles.Add(tbStyleName);
            elTbStyle = sheets.TableStyles[tbIndex];
            elTbStyle.ShowAsPivotTableStyle = (recordData[12] & 0x02) == 0 ? false : true;
            elTbStyle.ShowAsTableStyle = (recordData[12] & 0x04) == 0 ? false : true;
            TableStyleElementCollection tbElements = new TableStyleElementCollection(elTbStyle);
            elTbStyle.SetTableStyleElements(tbElements);
            while (true)
            {
                // Consumes consecutive TABLE_STYLE_ELEMENT records and rewinds at the first other
                // id, so the next table style is left for the caller's loop.
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case (ushort)0x0890://TABLE_STYLE_ELEMENT
                        ReadTableStyleElement(elTbStyle, stream);
                        break;
                    default:
                        stream.SeekFromCurrent(-2);
                        return;
                }
            }
        }

        /// <summary>
        /// Reads the element type code, its size and the differential-format index at bytes 12, 16
        /// and 20, and adds the element to the style.
        /// </summary>
        private void ReadTableStyleElement(TableStyle tbStyle, DataInStream stream)
        {
            ReadRecordData(stream, 24);
            int typeInt = BitConverter.ToInt32(recordData, 12);
            int szElement = BitConverter.ToInt32(recordData, 16);
            int dxfId = BitConverter.ToInt32(recordData, 20);
            try
            {
                TableStyleElementType elemType = OpenXLSB.XlsbUtil.GetTableStyleElementType(typeInt);
                // Pivot styles reuse the table codes for their grand totals, so LastColumn becomes
                // GrandTotalColumn and TotalRow becomes GrandTotalRow.
                if (tbStyle.ShowAsPivotTableStyle)
                {
                    if (elemType == TableStyleElementType.LastColumn)
                    {
                        elemType = TableStyleElementType.GrandTotalColumn;
                    }
                    else if (elemType == TableStyleElementType.TotalRow)
                    {
                        elemType = TableStyleElementType.GrandTotalRow;
                    }
                }
                // Any exception from the type conversion or from Add is swallowed. The element is
                // then dropped, and reading of the remaining records goes on.
                TableStyleElement tbElem = new TableStyleElement(tbStyle.TableStyleElements, elemType) { Size = szElement, DxfId = dxfId };
                tbStyle.TableStyleElements.Add(tbElem);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same loop pattern as ReadStyleRecords, but it accepts both the FONT id and 0x0231 as
        /// font records. With readStyle set, each body is stored in fontList instead of being
        /// turned into a Font at once.
        /// </summary>
        private void ReadFontRecords(DataInStream stream)
        {
            if (readStyle && fontList == null)
                fontList = new ArrayList();
            while (true)
            {
                if (readStyle)
                {
                    ReadRecordData(stream, 6);
                    fontList.Add(recordData);
                }
                else
                {
                    SkipRecord(stream);
                }
                id = stream.ReadUShort(tempData);
                if (id != (int)XlsRecordType.FONT && id != 0x0231)
                {
                    //The record won't be skipped since the next record is not font record.
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills a Font from a raw font record body. Byte offsets: height at 0, attribute bits at
        /// 2, color index at 4, weight at 6, super/subscript at 8, underline at 10, family at 11,
        /// charset at 12, and the 8-bit name from 14.
        /// </summary>
        internal virtual void GetFont(Font font, byte[] fontData)
        {
            ushort fontHeight = BitConverter.ToUInt16(fontData, 0);
            // A zero height keeps the font's current size, but the size flag is still marked as
            // set.
            if (fontHeight > 0)
            {
                font.fontHeight = fontHeight;
            }
            font.SetStyleFlag(StyleModifyFlag.FontSize);
            int flag = fontData[2] & 0x01;
            if (flag == 1)
            {
                font.weight = 700;
            }
            else
            {
                font.weight = 400;
            }

            flag = fontData[2] & 0x02;
            font.IsItalic = (flag != 0);
            flag = fontData[2] & 0x08;
            font.IsStrikeout = (flag != 0);
            int colorIndex = BitConverter.ToUInt16(fontData, 4);
            InternalColor color = font.InternalColor;
            // Indices 0 to 63 are palette entries. Anything from 64 up, for example 0x7FFF, makes
            // the color automatic.
            if (colorIndex >= 64 || colorIndex < 0)
                color.InnerAuto = true;
            else
                color.SetInnerColor(ColorType.IndexedColor, colorIndex);
            font.InternalColor = color;
            font.Weight = BitConverter.ToUInt16(fontData, 6);
            // Code 1 sets superscript and code 2 sets subscript. Other codes leave both flags
            // untouched.
            switch (fontData[8])
            {
                case 1:
                    font.IsSuperscript = true;
                    break;
                case 2:
                    font.IsSubscript = true;
                    break;
                case 0:
                    break;
            }
            // Codes 0x21 and 0x22 are the accounting underlines. Any unknown code clears the
            // underline.
            switch (fontData[10])
            {
                case 1:
                    font.Underline = FontUnderlineType.Single;
                    break;
                case 2:
                    font.Underline = FontUnderlineType.Double;
                    break;
                case 0x21:
                    font.Underline = FontUnderlineType.Accounting;
                    break;
                case 0x22:
                    font.Underline = FontUnderlineType.DoubleAccounting;
                    break;
                default:
                    font.Underline = FontUnderlineType.None;
                    break;
            }
            // The name's length and flags start at byte 14. TOffset is passed by array so that
            // Read8BitString can advance it.
            TOffset[0] = 14;
            font.SetReadName(Read8BitString(fontData, TOffset));
            font.Family = fontData[11];
            font.Charset = fontData[12];
            // The charset selects the code page used to decode later 8-bit strings, so it is set
            // up right after the name is read.
            InitCodePage(font.Charset, true);
            // These font names force bold or italic after all the record flags have been applied,
            // whatever the flags said.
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

        /// <summary>
        /// Builds one Font from a stored record and appends it to the workbook's font list. Index
        /// numbers skip 4: with 0 to 3 fonts already present the index equals the count, and after
        /// that it is count + 1, so the fifth font gets index 5.
        /// </summary>
        private void CreateFont(byte[] data)
        {
            Font font = new Font(sheets, null, false);
            GetFont(font, data);
            if (sheets.Fonts.Count > 3)
                font.FontIndex = sheets.Fonts.Count + 1;
            else
                font.FontIndex = sheets.Fonts.Count;
            sheets.Fonts.Add(font);
        }

        /// <summary>
        /// Reads a WINDOW1 record into a workbook view, or skips it when book settings are not
        /// loaded. The first such record fills the view that already exists at index 0 and sets
        /// m_window1. Each later record appends a new view.
        /// </summary>
        internal virtual void ReadWindow1Record(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.BookSettings) == 0)
            {
                SkipRecord(stream);
            }
            else
            {
                WorkbookView m_view;
                if (m_window1)
                {
                    m_view = new WorkbookView();
                    workbook.Settings._views.Add(m_view);
                }
                else
                {
                    m_view = workbook.Settings._views[0];
                    m_window1 = true;
                }
                ReadRecordData(stream, 18);
                // Window position and size come from the first four 16-bit fields, in the order
                // left, top, width and height.
                m_view.m_WindowLeft = BitConverter.ToUInt16(recordData, 0);
                m_view.m_WindowTop = BitConverter.ToUInt16(recordData, 2);
                m_view.m_WindowWidth = BitConverter.ToUInt16(recordData, 4);
                m_view.m_WindowHeight = BitConverter.ToUInt16(recordData, 6);

                // Bit 0x01 hides the window and bit 0x02 minimizes it. Bits 0x08, 0x10 and 0x20
                // show the horizontal scroll bar, the vertical scroll bar and the sheet tabs.
                byte flag = recordData[8];
                byte tempFlag;

                tempFlag = (byte)(flag & 0x01);
                if (tempFlag != 0)
                {
                    // Only a set hidden bit changes the visibility; a clear bit keeps whatever the
                    // view already had.
                    m_view.m_Visibility = VisibilityType.Hidden;
                }

                tempFlag = (byte)(flag & 0x02);
                m_view.m_isMinimized = (tempFlag != 0);
                tempFlag = (byte)(flag & 0x08);
                m_view.m_showHScrollBar = (tempFlag != 0);
                tempFlag = (byte)(flag & 0x10);
                m_view.m_showVScrollBar = (tempFlag != 0);
                tempFlag = (byte)(flag & 0x20);
                m_view.m_IsSheetTabsShown = (tempFlag != 0);
                // Bytes 10, 12 and 16 hold the active tab, the first visible tab and the tab-strip
                // width.
                m_view.m_activeTab = BitConverter.ToUInt16(recordData, 10);
                m_view.m_FirstVisibleTab = BitConverter.ToUInt16(recordData, 12);
                m_view.m_tabWidth = BitConverter.ToUInt16(recordData, 16);
            }
        }

        /// <summary>
        /// Attaches a comment to the most recently added defined name. Without any names, or when
        /// the comment length is zero, nothing is stored.
        /// </summary>
        private void ReadNameCmcRecords(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.DefinedNames) == 0)
            {
                SkipRecord(stream);
            }
            else
            {
                ReadRecordData(stream, 16);
                Name name = null;
                if (sheets.m_Names.Count > 0)
                {
                    name = sheets.m_Names[sheets.m_Names.Count - 1];
                }
                else
                {
                    return;
                }

                // Byte 12 holds the length of the name text and byte 14 holds the length of the
                // comment, both in characters.
                int sizeText = BitConverter.ToUInt16(recordData, 12);
                int comLength = BitConverter.ToUInt16(recordData, 14);

                if (comLength == 0)
                {
                    return;
                }

                if (RecordLength < 17)
                {
                    return;
                }

                int offset = 0;
                // Byte 16 states whether the name text is 8-bit or 16-bit. For example, a
                // 5-character name puts the comment's own encoding byte at 17 + 5 = 22 when it is
                // 8-bit, or at 17 + 10 = 27 when it is 16-bit.
                if (recordData[16] == 0)
                {
                    offset = 17 + sizeText;
                }
                else
                {
                    offset = 17 + sizeText * 2;
                }

                if (offset >= RecordLength)
                {
                    return;
                }

                // A zero flag byte means a single-byte comment. The comment is read only when all
                // its bytes lie within the record; otherwise it is left unset.
                if (recordData[offset] == 0)
                {
                    if (offset + 1 + comLength > RecordLength)
                    {
                        return;
                    }
                    name.Comment = Encoding.ASCII.GetString(recordData, offset + 1, comLength);
                }
                else
                {
                    if (offset + 1 + comLength * 2 > RecordLength)
                    {
                        return;
                    }
                    name.Comment = Encoding.Unicode.GetString(recordData, offset + 1, comLength * 2);
                }
            }
        }

        /// <summary>
        /// Handles a run of consecutive NAME records. Each body is parsed by AddNameData when
        /// defined names are loaded, or skipped otherwise.
        /// </summary>
        private void ReadNameRecords(DataInStream stream)
        {
            while (true)
            {
                if ((loadFilterOptions & LoadDataFilterOptions.DefinedNames) != 0)
                {
                    ReadRecordData(stream, 14);
                    AddNameData();
                }
                else
                {
                    SkipRecord(stream);
                }
                id = stream.ReadUShort(tempData);
                if (id != (ushort)0x18) //Not Name Record!
                {
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a Name from the NAME record in recordData and adds it to the workbook's names. It
        /// reads the option bits, the shortcut key and the sheet index, then the name text from
        /// byte 14, then the formula, and, when the four length bytes 10 to 13 are non-zero, the
        /// menu, description, help and status strings.
        /// </summary>
        private void AddNameData()
        {
            Name name = new Name(sheets);
            name.Grbit = BitConverter.ToUInt16(recordData, 0);
            name.KeyShort = recordData[2];
            name.Props.SheetIndex = BitConverter.ToUInt16(recordData, 8);
            KeepExtRefOfName();
            int offset = 14;
            byte sizeText = recordData[3];

            if (name.Type == NameType.BuiltIn)
            {
                // For a built-in name, the last byte of the name text is the built-in index, and
                // the text is replaced by that index's standard name.
                int sizeOfBuiltinName = GetSizeOfBuiltinName();
                offset = 14 + sizeOfBuiltinName;
                name.m_BuiltInIndex = recordData[offset - 1];
                name.Props.Name = Name.ToBuiltInText(recordData[offset - 1]);
                // Before BIFF8, a built-in name with more than one character keeps its remaining
                // characters as the name in place of the standard text.
                if (BiffVersion < 8 && sizeText > 1)
                {
                    TOffset[0] = offset;
                    string fromName = ReadStringWithoutSize(sizeText - 1);
                    name.Props.Name = fromName;//Right!!!we'll abandon the BuiltinName and substitute with that defined by user.
                    offset = TOffset[0];
                }
                if (name.Props.Name == null)
                {
                    name.Props.Name = "_UnDefined_BuiltIn_Name_" + name.m_BuiltInIndex.ToString();
                }
            }
            else
            {
                TOffset[0] = 14;
                // A name text that runs past the data read so far ends parsing, and the name is
                // then never added.
                if (14 + sizeText > length)
                    return;
                string value = ReadStringWithoutSize(sizeText);
                offset = TOffset[0];

                // Spaces are removed. A text that then matches a built-in name becomes that
                // built-in name with its index.
                if (value != null && value.IndexOf(' ') != -1)
                {
                    value = value.Replace(" ", "");
                }
                name.Props.Name = value;
                if (name.Props.Name != null)
                {
                    int ind = Name.ToBuiltInIndex(name.Props.Name);
                    if (ind != -1)
                    {
                        name.m_BuiltInIndex = (byte)ind;
                        name.Props.Name = Name.ToBuiltInText(name.m_BuiltInIndex);
                        name.Type = NameType.BuiltIn;
                    }
                }

            }
            int sizeFml = BitConverter.ToUInt16(recordData, 4);
            // The four bytes are the lengths of the menu, description, help and status strings. A
            // zero sum means the record holds only the name and its formula.
            int sum = recordData[10] + recordData[11] + recordData[12] + recordData[13];

            if (sum == 0) //Defined Name!
            {
                if (sizeFml != 0)
                {
                    // Each formula buffer starts with the two size bytes from offset 4, followed
                    // by the formula bytes. For built-in index 1 with a size that doesn't match
                    // the bytes left after the text, the formula is taken from the record's tail
                    // instead. For example, RecordLength 40 and size 11 read from byte 29 into a
                    // 13-byte buffer.
                    if (name.m_BuiltInIndex == 1 && sizeFml != (recordData.Length - offset))
                    {
                        offset = RecordLength - sizeFml;
                        name.Props.BinaryFormula = new byte[sizeFml + 2];
                        Array.Copy(recordData, 4, name.Props.BinaryFormula, 0, 2);
                        Array.Copy(recordData, offset, name.Props.BinaryFormula, 2, name.Props.BinaryFormula.Length - 2);
                        offset += name.Props.BinaryFormula.Length - 2;
                        name.Props.BinaryFormula = ConvertFormula(name.Props.BinaryFormula);
                    }
                    else
                    {
                        // Otherwise every byte from the end of the text to the end of recordData
                        // is used as the formula, whatever the size field says.
                        name.Props.BinaryFormula = new byte[recordData.Length - offset + 2];
                        Array.Copy(recordData, 4, name.Props.BinaryFormula, 0, 2);
                        Array.Copy(recordData, offset, name.Props.BinaryFormula, 2, name.Props.BinaryFormula.Length - 2);
                        name.Props.BinaryFormula = ConvertFormula(name.Props.BinaryFormula);
                    }
                }
            }
            else
            {
                if (sizeFml != 0)
                {
                    // A formula that would run past the data read leaves BinaryFormula unset and
                    // moves the offset to the end, so the optional strings are not read.
                    if (offset + sizeFml > length)
                    {
                        offset = length;
                    }
                    else
                    {
                        name.Props.BinaryFormula = new byte[sizeFml + 2];
                        Array.Copy(recordData, 4, name.Props.BinaryFormula, 0, 2);
                        Array.Copy(recordData, offset, name.Props.BinaryFormula, 2, name.Props.BinaryFormula.Length - 2);
                        offset += name.Props.BinaryFormula.Length - 2;
                        name.Props.BinaryFormula = ConvertFormula(name.Props.BinaryFormula);
                    }
                }
                // The optional strings follow the formula in the order menu, description, help and
                // status. Each is read only when its length byte is non-zero, and each read
                // advances TOffset.
                if (offset < length)
                {
                    TOffset[0] = offset;
                    if (recordData[10] != 0)
                    {
                        name.CustMenu = ReadStringWithoutSize(recordData[10]);
                    }
                    if (recordData[11] != 0)
                    {
                        name.Desc = ReadStringWithoutSize(recordData[11]);
                    }
                    if (recordData[12] != 0)
                    {
                        name.HelpToptic = ReadStringWithoutSize(recordData[12]);
                    }
                    if (recordData[13] != 0)
                    {
                        name.StatusText = ReadStringWithoutSize(recordData[13]);
                    }
                }
            }
            // With data checking on, an invalid name text is reported through the warning
            // callback. A corrected value returned by the callback replaces the name before it is
            // added.
            if (opts != null && opts.CheckDataValid)
            {
                string err = Name.GetErrorOfNameText(name.Text, workbook.Worksheets);
                if (err != null)
                {
                    WarningInfo w = new WarningInfo(ExceptionType.DefinedName,err);
                    w.m_ErrorObject = name.Text;
                    workbook.m_settings.WarningCallback.Warning(w);
                    object obj = w.CorrectedObject;
                    if (obj != null)
                    {
                        name.Props.Name = obj as string;
                    }
                }
            }
            sheets.m_Names.InnerAddName(name, false);
        }

        /// <summary>
        /// Loads every sheet's records from the stream, using lbPlyPoses, which holds each sheet's
        /// start position.
        /// </summary>
        internal void ReadCellsValues(DataInStream stream)
        {
            if (opts != null)
            {
                // A requested loading order is used only when no listed index within range has a
                // negative start position. Then each listed sheet is read from its own position,
                // and indices past the count are ignored.
                int[] sheetInd = opts.LoadFilter.SheetsInLoadingOrder;
                if (sheetInd != null)
                {
                    bool loadOrder = true;
                    int c = lbPlyPoses.Count;
                    foreach (int ind in sheetInd)
                    {
                        if (ind < c && lbPlyPoses[ind] < 0)
                        {
                            loadOrder = false;
                            break;
                        }
                    }
                    if (loadOrder)
                    {
                        foreach (int ind in sheetInd)
                        {
                            if (ind < c)
                            {
                                stream.dataStream.Position = lbPlyPoses[ind];
                                sheet = sheets[ind];
                                ReadOneSheet(stream);
                            }
                        }
                        return;
                    }
                }
            }
            // Otherwise sheets are read in stream order, and the flags in a record which sheets
            // are done. Reading stops once the position is within the last 12 bytes of the stream.
            BoolArray a = BoolArray.CreateBoolArray(sheets.Count);
            int i = 0;
            int streamLen = (int)stream.dataStream.Length - 12;
            while (i < a.Length)
            {
                int streamPos = (int)stream.Position;
                if (streamPos > streamLen)
                    return;
                // Steps i past sheets already read out of order. Once all remaining sheets are
                // done, the pass ends.
                if (a[i])
                {
                    i++;
                    while (i < a.Length)
                    {
                        if (!a[i])
                            break;
                        i++;
                    }
                    if (i == a.Length)
                        return;
                }
                // When the stream is not at sheet i's start, the sheet that starts there is read
                // instead and marked. For example, starts 100, 900 and 400 give the order 0, 2, 1.
                // If no sheet starts at that position, sheet i is read from it anyway.
                if (i < lbPlyPoses.Count && lbPlyPoses[i] != streamPos)
                {
                    bool find = false;
                    for (int j = lbPlyPoses.Count - 1; j > -1; j--)
                        if (lbPlyPoses[j] == streamPos)
                        {
                            find = true;
                            a[j] = true;
                            sheet = sheets[j];
                            ReadOneSheet(stream);
                            break;
                        }
                    if (find)
                        continue;
                }
                a[i] = true;
                sheet = sheets[i];
                ReadOneSheet(stream);
                i++;
            }
        }

        /// <summary>
        /// Loads one sheet from the current stream position. It first resets the per-sheet state,
        /// checks for interruption and asks the load filter for this sheet's options.
        /// </summary>
        private void ReadOneSheet(DataInStream stream)
        {
            RowHeightAccessor = null;
            sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
            loadFilter.StartSheet(sheet);
            loadFilterOptions = loadFilter.LoadDataFilterOptions;
            if ((loadFilterOptions & LoadDataFilterOptions.SheetData) == 0)
            {
                // Without sheet data, the stream moves on to the sheet's EOF record, and the two
                // further bytes leave the position past it.
                ReachBIFFRecord((ushort)XlsRecordType.EOF, stream);
                stream.SeekFromCurrent(2);
            }
            else
            {
                cells = sheet.Cells;
                checkStartSheet = false;
                if (sheet.Type == SheetType.Chart)//Chart!
                {
                    // For a chart sheet, the stream moves to the 0x0809 record and then rewinds
                    // two bytes, so the chart reader starts at that record's id. BIFF8 and older
                    // versions use different chart readers.
                    ReachBIFFRecord((ushort)0x0809, stream);
                    stream.SeekFromCurrent(-2);
                    if ((loadFilterOptions & LoadDataFilterOptions.Chart) != 0)//Load the chart sheet?
                    {
                        Chart chart = new Chart(sheet);
                        sheet.m_Charts.Add(chart);
                        ChartsReader charts = BiffVersion == 8 ? (ChartsReader)new ChartsReader(this, stream, sheets, sheet, chart) :
                            new Biff7ChartReader(this, stream, sheets, sheet, chart);
                        charts.ReadChart();
                    }
                    else
                    {
                        // A chart sheet that is not loaded is turned into a plain worksheet, and
                        // its records are skipped up to EOF.
                        sheet.Type = SheetType.Worksheet;
                        ReachBIFFRecord((ushort)XlsRecordType.EOF, stream);
                        stream.SeekFromCurrent(2);
                    }
                }
                else
                {
                    // With a handler present the cell collection starts with smaller capacities
                    // and checkStartSheet is set. Otherwise larger ones are preset. FinishCells
                    // must follow ReadCellsData to complete the sheet.
                    if (hasHandler)
                    {
                        cells.InitCollection(128, 128, 16);// init some memory
                        checkStartSheet = true;
                    }
                    else
                    {
                        cells.InitCollection(4096, 4096, 64);// init some memory
                    }
                    ReadCellsData(stream);
                    FinishCells();
                    
                }
            }
        }
    }
}
