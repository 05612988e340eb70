/*
 * Parses two kinds of binary workbook records into the object model: differential formats (DXFs),
 * which are appended to sheets.Dxfs, and sort state, which fills a DataSorter with its keys. Both
 * readers work on the shared recordData and length fields that ReadRecordData fills for the record
 * just read. ReadSorter expects recordData to already hold the sort record, then reads the key
 * records that follow it from the stream itself. The RecordData and RecordLength properties expose
 * that same buffer state. A nested token handler walks a formula token stream and captures a
 * string literal from it.
 */
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.DataInfo;
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.Xls
{
    partial class XlsWorkbookReader : CellsDataImportBinary
    {
        /// <summary>
        /// Consumes one differential-format record from the stream, either skipping it or decoding
        /// its property list into an XlsbBrtDXF style that is appended to sheets.Dxfs.
        /// </summary>
        private void ReadDxfRecord(DataInStream stream)
        {

            XlsbBrtDXF xlsbBrtDXF;
            // The record is skipped only when none of the three filter flags is set; any one of
            // pivot table, table or conditional formatting loading causes the full parse.
            if ((loadFilterOptions & LoadDataFilterOptions.PivotTable) == 0
                && (loadFilterOptions & LoadDataFilterOptions.Table) == 0
                && (loadFilterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
            {
                SkipRecord(stream);
            }
            else
            {

                // Fills recordData and length for this record; every offset below indexes into
                // recordData.
                ReadRecordData(stream, 0);
                xlsbBrtDXF = new XlsbBrtDXF(sheets);
                // Properties start after a 16-byte header and a 2-byte count (16 + 2 = 18), so a
                // record of 18 bytes or less has none. An empty style is still added, so every
                // parsed DXF record takes one slot in sheets.Dxfs.
                if (length <= 18)
                {
                    sheets.Dxfs.AddRead(xlsbBrtDXF.Style);
                    return;
                }
                bool hasDiagonalUp = false;
                bool hasDiagonalDown = false;
                // Bit 1 (mask 2) of header byte 12 marks a range border, which turns on the
                // outline flag of the borders.
                xlsbBrtDXF.IsRangeBorder = (recordData[12] & 2) != 0;
                if (xlsbBrtDXF.IsRangeBorder)
                {
                    xlsbBrtDXF.Style.Borders.Outline = true;
                }
                int offset = 16;
                // The property count is a little-endian signed 16-bit value at offset 16; the
                // first entry starts right after it, at 18.
                int propCount = BitConverter.ToInt16(recordData, offset);
                offset = offset + 2;

                Border border = null;
                bool colorFlag = false;
                int diagonalOffset = -1;
                // Each entry is a 2-byte type, a 2-byte size and then its value at offset + 4. The
                // size covers the whole entry, header included, because the offset advances by
                // propSize alone. For example, an entry of size 8 at offset 18 puts the next one
                // at 26.
                for (int i = 0; i < propCount; i++)
                {

                    int propType = BitConverter.ToInt16(recordData, offset);
                    int propSize = BitConverter.ToInt16(recordData, offset + 2);
                    // Types without a case are ignored, but they are still stepped over by their
                    // size at the end of the loop.
                    switch (propType)
                    {
                        case 0:
                            {
                                xlsbBrtDXF.Style.Pattern = XlsbUtil.ToBackgroundType(recordData[offset + 4]);
                                break;
                            }
                        case 1:
                            {
                                // ReadPropColor decodes the color value at the entry's data. Its
                                // colorFlag output is overwritten by each color entry and is not
                                // read in this method.
                                xlsbBrtDXF.Style.ForeInternalColor = ReadPropColor(recordData, offset + 4, out colorFlag);
                                xlsbBrtDXF.Style.SetModified(StyleModifyFlag.ForegroundColor);
                                break;
                            }
                        case 2:
                            {
                                xlsbBrtDXF.Style.BackgroundInternalColor = ReadPropColor(recordData, offset + 4, out colorFlag);
                                xlsbBrtDXF.Style.SetModified(StyleModifyFlag.BackgroundColor);
                                break;
                            }
                        case 5:
                            {
                                xlsbBrtDXF.Font.InternalColor = ReadPropColor(recordData, offset + 4, out colorFlag);
                                xlsbBrtDXF.Style.SetModified(StyleModifyFlag.FontColor);
                                break;
                            }
                        case 6:
                            {
                                // Each side border entry is decoded in place into the matching
                                // border object of the style.
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.TopBorder], recordData, offset + 4);
                                break;
                            }
                        case 7:
                            {
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.BottomBorder], recordData, offset + 4);
                                break;
                            }
                        case 8:
                            {
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.LeftBorder], recordData, offset + 4);
                                break;
                            }
                        case 9:
                            {
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.RightBorder], recordData, offset + 4);
                                break;
                            }
                        case 10:
                            {
                                // Only the position of the diagonal border entry is remembered
                                // here. Whether it applies to the up diagonal, the down diagonal
                                // or both depends on types 13 and 14, which may come after it.
                                diagonalOffset = offset;
                                break;
                            }
                        case 11:
                            {
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.Vertical], recordData, offset + 4);
                                break;
                            }
                        case 12:
                            {
                                ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.Horizontal], recordData, offset + 4);
                                break;
                            }
                        case 13:
                            {
                                hasDiagonalUp = recordData[offset + 4] == 1;
                                break;
                            }
                        case 14:
                            {
                                hasDiagonalDown = recordData[offset + 4] == 1;
                                break;
                            }
                        case 15:
                            {
                                xlsbBrtDXF.Style.HorizontalAlignment = XlsbUtil.ToHAlignment(recordData[offset + 4]);
                                break;
                            }
                        case 16:
                            {
                                xlsbBrtDXF.Style.VerticalAlignment = XlsbUtil.ToVAlignment(recordData[offset + 4]);
                                break;
                            }
                        case 17:
                            {
                                // The rotation is stored as the raw byte value.
                                xlsbBrtDXF.Style.RotationAngle = recordData[offset + 4];
                                break;
                            }
                        case 18:
                            {
                                // The indent level is read as a signed 16-bit value.
                                xlsbBrtDXF.Style.IndentLevel = BitConverter.ToInt16(recordData, offset + 4);
                                break;
                            }
                        case 19:
                            {
                                // A value of 1 selects left to right and 2 selects right to left;
                                // any other value, including 0, selects context.
                                switch (recordData[offset + 4])
                                {
                                    case 1:
                                        {
                                            xlsbBrtDXF.Style.TextDirection = TextDirectionType.LeftToRight;
                                            break;
                                        }
                                    case 2:
                                        {
                                            xlsbBrtDXF.Style.TextDirection = TextDirectionType.RightToLeft;
                                            break;
                                        }
                                    default:
                                        {
                                            xlsbBrtDXF.Style.TextDirection = TextDirectionType.Context;
                                            break;
                                        }
                                }
                                break;
                            }
                        case 20:
                            {
                                xlsbBrtDXF.Style.IsTextWrapped = recordData[offset + 4] != 0;
                                break;
                            }
                        case 22:
                            {
                                xlsbBrtDXF.Style.ShrinkToFit = recordData[offset + 4] != 0;
                                break;
                            }
                        case 24:
                            {
                                // The font name is read as a 16-bit-length string at the entry's
                                // data and set without a font scheme.
                                xlsbBrtDXF.Font.SetInternalName(XlsbHelper.ReadString16(recordData, offset + 4), true, FontSchemeType.None);
                                break;
                            }
                        case 25:
                            {
                                xlsbBrtDXF.Font.Weight = BitConverter.ToInt16(recordData, offset + 4);
                                break;
                            }
                        case 26:
                            {
                                xlsbBrtDXF.Font.Underline = XlsbUtil.ToFontUnderlineType(BitConverter.ToInt16(recordData, offset + 4));
                                break;
                            }
                        case 27:
                            {
                                // A value of 1 sets superscript and 2 sets subscript; any other
                                // value leaves both flags unchanged.
                                switch (recordData[offset + 4])
                                {
                                    case 1:
                                        {
                                            xlsbBrtDXF.Font.IsSuperscript = true;
                                            break;
                                        }
                                    case 2:
                                        {
                                            xlsbBrtDXF.Font.IsSubscript = true;
                                            break;
                                        }
                                }
                                break;
                            }
                        case 28:
                            {
                                xlsbBrtDXF.Font.IsItalic = recordData[offset + 4] != 0;
                                break;
                            }
                        case 29:
                            {
                                xlsbBrtDXF.Font.IsStrikeout = recordData[offset + 4] != 0;
                                break;
                            }
                        case 34:
                            {
                                xlsbBrtDXF.Font.Charset = recordData[offset + 4];
                                break;
                            }
                        case 35:
                            {
                                xlsbBrtDXF.Font.Family = recordData[offset + 4];
                                break;
                            }
                        case 36:
                            {
                                xlsbBrtDXF.Font.FontHeight = BitConverter.ToInt16(recordData, offset + 4);
                                break;
                            }
                        case 37:
                            {
                                xlsbBrtDXF.Font.SchemeType = XlsbUtil.GetFontSchemeType(recordData[offset + 4]);
                                break;
                            }
                        case 38:
                            {
                                int stringOffset = offset + 4;
                                // The custom number format text is read with the same 16-bit
                                // string reader used for the font name.
                                xlsbBrtDXF.Style.InnerCustom = XlsbHelper.ReadString16(recordData, stringOffset);
                                break;
                            }
                        case 41:
                            {
                                // A built-in number format id, read as a signed 16-bit value.
                                xlsbBrtDXF.Style.SetInternalNumber(BitConverter.ToInt16(recordData, offset + 4));
                                break;
                            }
                        case 43:
                            {
                                xlsbBrtDXF.Style.IsFormulaHidden = recordData[offset + 4] != 0;
                                break;
                            }
                        case 44:
                            {
                                xlsbBrtDXF.Style.IsLocked = recordData[offset + 4] != 0;
                                break;
                            }
                    }
                    offset = offset + propSize;
                }
                // The deferred diagonal data is applied only once all entries are read, so that
                // both direction flags are known. The same border data can fill both diagonals.
                if (diagonalOffset != -1)
                {
                    // Only the start of the border data is checked against the buffer length
                    // before decoding it.
                    if (hasDiagonalUp && diagonalOffset + 4 < recordData.Length)
                    {
                        border = xlsbBrtDXF.Style.Borders[BorderType.DiagonalUp];
                        ReadPropBorder(border, recordData, diagonalOffset + 4);
                    }
                    if (hasDiagonalDown && diagonalOffset + 4 < recordData.Length)
                    {
                        ReadPropBorder(xlsbBrtDXF.Style.Borders[BorderType.DiagonalDown], recordData, diagonalOffset + 4);
                    }
                }
                sheets.Dxfs.AddRead(xlsbBrtDXF.Style);
            }
        }

        /// <summary>
        /// Fills the sorter from the sort record already in recordData, then reads up to keyCount
        /// key records that directly follow it in the stream. Key records reuse recordData, so
        /// header fields must be read before the first key is loaded.
        /// </summary>
        private void ReadSorter(DataSorter sorter, DataInStream stream)
        {
            // Header byte 12 packs three flags: bit 0 sorts left to right, bit 1 makes the sort
            // case sensitive, and bit 2 selects PinYin sorting.
            sorter.SortLeftToRight = (recordData[12] & 1) != 0;
            sorter.CaseSensitive = (recordData[12] & 2) != 0;
            if ((recordData[12] & 4) != 0)
            {
                sorter.m_sortMethod = DataAlternateSortMethod.PinYin;
            }
            CellArea cellArea = new CellArea();
            // The rows are 32-bit values at 14 and 18. The columns are read as unsigned 16-bit
            // values at 22 and 26.
            cellArea.StartRow = BitConverter.ToInt32(recordData, 14);
            int value = BitConverter.ToInt32(recordData, 18);
            cellArea.EndRow = value;


            value = BitConverter.ToUInt16(recordData, 22);
            cellArea.StartColumn = value;


            value = BitConverter.ToUInt16(recordData, 26);
            cellArea.EndColumn = value;

            sorter.Area = cellArea;
            // The key count at offset 30 bounds the loop. Each pass consumes one count, even when
            // its key is dropped.
            int keyCount = BitConverter.ToInt32(recordData, 30);
            while (keyCount > 0)
            {
                keyCount = keyCount - 1;
                id = stream.ReadUShort(tempData);
                // A record with any id other than 2175 ends the key list early. Seeking back 2
                // bytes leaves that id unread, so the next reader sees it from its first byte.
                if (id != 2175)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                // This overwrites recordData, so every offset from here on refers to the key
                // record, not the sort header.
                ReadRecordData(stream, 0);
                ushort keyFlags = BitConverter.ToUInt16(recordData, 12);
                DataSorterKey key = new DataSorterKey(sorter);
                // Bits 1 to 4 of the key flags select the kind of key. Kind 0 sorts by values with
                // an optional custom list, kinds 1 and 2 store a DXF id from offset 30, and kind 3
                // stores an icon set and icon index. Any other kind falls through to continue,
                // which drops the key without adding it.
                switch ((keyFlags >> 1) & 15)
                {
                    case 0:
                        {
                            string customList = null;
                            int listLength = BitConverter.ToInt32(recordData, 38);
                            if (listLength > 0)
                            {
                                // Byte 42 selects the encoding. A value of 0 means one byte per
                                // character (ASCII); otherwise the text is UTF-16, so listLength
                                // counts characters and takes twice as many bytes. For example, a
                                // length of 5 reads 10 bytes starting at 43.
                                if (recordData[42] == 0)
                                {
                                    customList = Encoding.ASCII.GetString(recordData, 43, listLength);
                                }
                                else
                                {
                                    customList = Encoding.Unicode.GetString(recordData, 43, listLength * 2);
                                }
                            }
                            key._customList = customList;
                            break;
                        }
                    case 1:
                        {
                            int dxfId = BitConverter.ToInt32(recordData, 30);
                            key.DxfId = dxfId;
                            break;
                        }
                    case 2:
                        {
                            int dxfId = BitConverter.ToInt32(recordData, 30);
                            key.DxfId = dxfId;
                            break;
                        }
                    case 3:
                        {
                            // The icon set type comes from offset 30 and the icon index from
                            // offset 34.
                            key.SetInnerIcon(EnumHelper.ToIconSetType(BitConverter.ToInt32(recordData, 30)), BitConverter.ToInt32(recordData, 34));
                            break;
                        }
                    default:
                        {
                            continue;
                        }
                }
                // Bit 0 of the key flags marks a descending key; otherwise the key keeps its
                // default order.
                if ((keyFlags & 1) != 0)
                {
                    key._order = SortOrder.Descending;
                }
                sorter.AddKey(key);
                int index;
                int lastIndex;
                // A key covers a range of indexes. For left-to-right sorts the range comes from
                // the row fields at 14 and 18, capped by the area's EndRow; otherwise it comes
                // from the fields at 22 and 26, capped by EndColumn. Example: start 2, end 4 and
                // EndColumn 3 give lastIndex 3, so keys are made for indexes 2 and 3.
                if (sorter.SortLeftToRight)
                {
                    value = BitConverter.ToInt32(recordData, 14);
                    index = value;
                    value = BitConverter.ToInt32(recordData, 18);
                    lastIndex = Math.Min(value, cellArea.EndRow);
                }
                else
                {
                    value = BitConverter.ToInt32(recordData, 22);
                    index = value;
                    value = BitConverter.ToInt32(recordData, 26);
                    lastIndex = Math.Min(value, cellArea.EndColumn);
                }
                key._index = index;
                // The original key keeps the start index, and each further index up to lastIndex
                // gets its own copy of the key. When lastIndex is not greater than index, only the
                // one key is added.
                while (index < lastIndex)
                {
                    index++;
                    DataSorterKey copy = new DataSorterKey(sorter);
                    copy.Copy(key, null);
                    copy._index = index;
                    sorter.AddKey(copy);
                }
            }
        }

        /// <summary>
        /// Returns the reader's own buffer reference, so changes made through it are seen by the
        /// record parsers.
        /// </summary>
        internal byte[] RecordData
        {
            get
            {
                return this.recordData;
            }
        }

        /// <summary>
        /// Gets or sets the length of the current record; ReadDxfRecord uses this value in its
        /// minimum-size check.
        /// </summary>
        internal ushort RecordLength
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }

        /// <summary>
        /// A formula token handler that captures string literal text as the token visitor walks a
        /// condition formula.
        /// </summary>
        private class GetTextOfFormatCondition : AbstractSkipTokenHandler
        {
            private string mText;

            internal GetTextOfFormatCondition() : base(new FormulaTokenVisitor2003())
            {
            }

            /// <summary>
            /// When no text is held yet, skips one byte before the string and reads it, then
            /// returns false. When text is already held, a later string clears it and returns true
            /// instead of being read.
            /// </summary>
            public override bool ProcessString()
            {
                if (mText != null)
                {
                    mText = null;
                    return true;
                }
                mVisitor.Jump(1);
                mText = mVisitor.ReadString(false);
                return false;
            }

            /// <summary>
            /// A null binary returns null without visiting anything. Otherwise the visitor is reset
            /// to the start of the binary with -1 as its length argument, and the text held after
            /// the visit is returned.
            /// </summary>
            internal string Process(byte[] binary)
            {
                if (binary == null)
                {
                    return null;
                }
                mVisitor.ResetFormula(binary, 0, -1);
                mVisitor.Visit(this);
                return mText;
            }
        }
    }


}
