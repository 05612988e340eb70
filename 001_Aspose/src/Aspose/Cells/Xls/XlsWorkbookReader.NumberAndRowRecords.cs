/*
 * Decodes worksheet-level BIFF records from the stream into the sheet model: cell values (plain
 * and rich strings, doubles, RK values, shared-string indexes), row and column formatting, default
 * sizes, hyperlinks, headers and footers, phonetic ranges, scenarios, protected ranges,
 * error-check options and table extension data. Most readers call ReadRecordData to fill the
 * shared recordData buffer and the length field, then parse fields at fixed byte offsets. Cell
 * readers first check FindRow and FindCell, then hand the value and an XF index to ProcessCell or
 * ProcessStringCell. Several readers peek at the next record id and seek back two bytes when it is
 * not the record they pair with, so the main loop reads that id again. Row records collect in
 * blockRowsProps until a block is flushed; SetPlacements and DoAfterReadCells run after the cells
 * to place shapes with pixel-based size accessors.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using Aspose.Cells.CellsSs;
using System.Data;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Detect the worksheets in Worksheets collection and store the important
    /// informations from records to other objects' attributes.
    /// </summary>
    partial class XlsWorkbookReader : CellsDataImportBinary
    {
        #region Read Records
        /// <summary>
        /// Rich-text string cell: the row is a 16-bit value at offset 0, the column is the single
        /// byte at offset 2 and the XF index is at offset 4. The string starts at offset 6 and is
        /// followed by a one-byte run count and 2-byte run entries.
        /// </summary>
        private void ReadRStringRecord(DataInStream stream)
        {
            ReadRecordData(stream, 6);
            if (FindRow(BitConverter.ToUInt16(recordData, 0)) 
                && FindCell(recordData[2]))
            {
                int ixfe = BitConverter.ToUInt16(recordData, 4);
                // TOffset is a one-element shared cursor. Read16BitString starts reading at
                // TOffset[0] and leaves it just past the string, and the next lines take that
                // position as the place of the run-count byte.
                TOffset[0] = 6;
                string strVal = Read16BitString(recordData, TOffset);
                if (strVal == null)
                    strVal = "";


                int offset = TOffset[0];

                int num = recordData[offset]; //number of runs
                offset++;

                // Runs are built only when the count is non-zero and its num*2 entry bytes fit
                // inside RecordLength. For example, 3 runs after a count byte at offset 19 start
                // at offset 20 and need 26 <= RecordLength. Any other case stores the text as a
                // plain string.
                if (num != 0 && (num * 2 + offset) <= RecordLength)
                {
                    // Each 2-byte source entry is widened into a 4-byte slot: the first byte goes
                    // to slot byte 0 and the second to slot byte 2, with bytes 1 and 3 left zero.
                    // This turns two one-byte values into two little-endian 16-bit values. The
                    // loop also stops at RecordLength, so a short record leaves its trailing slots
                    // zero.
                    byte[] rt = new byte[num * 4];
                    for (int i = 0; offset < RecordLength && i < rt.Length; offset += 2, i += 4)
                    {
                        rt[i] = recordData[offset];
                        rt[i + 2] = recordData[offset + 1];
                    }
                    RichText c = new RichText(strVal, rt);
                    // An XF index above maxXf falls back to 15. Every cell reader below applies
                    // the same rule.
                    ProcessStringCell(ixfe > maxXf ? 15 : ixfe, c);
                }
                else
                {
                    ProcessStringCell(ixfe > maxXf ? 15 : ixfe, strVal);
                }
            }
        }

        /// <summary>
        /// Read number record.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadNumberRecord(DataInStream stream)
        {
            ReadRecordData(stream, 14);
            if (FindRow(BitConverter.ToUInt16(recordData, 0))
                && FindCell(recordData[2]))
            {
                int ixfe = BitConverter.ToUInt16(recordData, 4);
                // The cell value is the 8-byte IEEE double at offset 6, read as it is stored.
                ProcessCell(ixfe > maxXf ? 15 : ixfe, RawCellValueType.Double, BitConverter.ToDouble(recordData, 6));
            }
        }

        /// <summary>
        /// The base version consumes the record without using it and returns false. It is virtual
        /// so that a derived reader can decode the record instead.
        /// </summary>
        internal virtual bool ReadBiff2Record(DataInStream stream)
        {
            SkipRecord(stream);
            return false;
        }

        /// <summary>
        ///read rk record
        /// </summary>
        /// <param name="stream"></param>
        private void ReadRKRecord(DataInStream stream)
        {
            ReadRecordData(stream, 10);
            if (FindRow(BitConverter.ToUInt16(recordData, 0))
                && FindCell(recordData[2]))
            {
                int ixfe = BitConverter.ToUInt16(recordData, 4);
                // The 32-bit RK word at offset 6 is passed raw with RawCellValueType.RK, so
                // ProcessCell does the decoding into a number.
                ProcessCell(ixfe > maxXf ? 15 : ixfe, RawCellValueType.RK, BitConverter.ToInt32(recordData, 6));
            }
        }

        /// <summary>
        /// read multicell recoed(mulrk record)
        /// </summary>
        /// <param name="stream"></param>
        private void ReadMulRKRecord(DataInStream stream)
        {
            // Multiple RK cells in one row: a row at offset 0, a first column at offset 2 (read
            // signed), then 6-byte entries of a 2-byte XF followed by a 4-byte RK. In the loop, i
            // points at each entry's RK value and the XF sits at i-2, so the first entry has its
            // XF at 4 and its RK at 6..9.
            ReadRecordData(stream, 4);
            if (!FindRow(BitConverter.ToUInt16(recordData, 0))) return;
            int curcol = BitConverter.ToInt16(recordData, 2);
            for (int i = 6; i < length; i += 6)
            {
                // A column rejected by FindCell still moves both curcol and i forward, so the
                // later entries keep their own columns.
                if (!FindCell(curcol))
                {
                    curcol++;
                    continue;
                }
                // An entry is used only if 6 bytes are left from i, so the record's final two
                // bytes are never read as an entry. For example, two entries give a length of 18,
                // and i takes the values 6 and 12 before the loop ends.
                if (i + 6 > length)
                    return;
                int ixfe = BitConverter.ToUInt16(recordData, i - 2);
                ProcessCell(ixfe > maxXf ? 15 : ixfe, RawCellValueType.RK, BitConverter.ToInt32(recordData, i));
                curcol++;
            }
        }

        /// <summary>
        /// Read labelsst record.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadLabelSSTRecord(DataInStream stream)
        {
            ReadRecordData(stream, 8);
            if (FindRow(BitConverter.ToUInt16(recordData, 0))
                && FindCell(recordData[2]))
            {
                int ixfe = BitConverter.ToUInt16(recordData, 4);
                // The shared-string index is read as 16 bits when the record is shorter than 10
                // bytes and as 32 bits at offsets 6..9 otherwise. An 8-byte record therefore
                // yields a 2-byte index.
                ProcessStringCell(ixfe > maxXf ? 15 : ixfe, length < 10 ? BitConverter.ToUInt16(recordData, 6) : BitConverter.ToInt32(recordData, 6));
            }
        }

        internal virtual void ReadDefaultRowHeight(DataInStream stream)
        {
            ReadRecordData(stream, 4);
            // Byte 0 holds the row option flags, and offsets 2..3 hold the default height in
            // twips.
            byte rowHeightOption = recordData[0];
            ushort defaultHeightTwip = BitConverter.ToUInt16(recordData, 2);
            //skip next record id marking the extra flag.
            ushort nextRecording = stream.ReadUShort(tempData);
            // The next record id is peeked. When it equals 0x0080, the flags and the height here
            // are not applied at all.
            if (nextRecording != 0x0080)
            {
                cells.DefaultRowFlag = rowHeightOption;
                //Validate that the row height is what we expect, sometimes we will get a default row
                //height record for workbooks with a Japanese default font but with a checksum that
                        //suggests we have an English font, in this case ignore the value.
                if (cells.IsDefaultRowHeightMatched && !cells.IsDefaultRowHidden)
                {
                    // When the height matches the expected default and rows are not hidden by
                    // default, the height is ignored only for the one named default font at size
                    // 12. Any other font or size stores the record's height.
                    switch (sheets.DefaultFont.Name)
                    {
                        case "ＭＳ Ｐゴシック":
                        {
                            int fontSize = sheets.DefaultFont.Size;
                            if (fontSize != 12)
                            {
                                cells.DefRowHeightTwip = defaultHeightTwip;
                            }
                        }
                            break;
                        default:

                            cells.DefRowHeightTwip = defaultHeightTwip;

                            break;
                    }
                }
                else
                {
                    cells.DefRowHeightTwip = defaultHeightTwip;
                }
            }
            // Steps back over the peeked id in both branches, so the record loop reads that record
            // itself.
            stream.SeekFromCurrent(-2);
        }


        /// <summary>
        /// Read default column width.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadDefaultColumnWidth(DataInStream stream)
        {
            ReadRecordData(stream, 2);
            // A value of 0x0008 leaves the default column width unchanged. Any other value is
            // converted to a width and stored.
            ushort colwidth = BitConverter.ToUInt16(recordData, 0);
            if (colwidth != 0x0008)
            {

                double width = 0;
                //适应JPNG的列宽导致的精度问题

                if (colwidth == 12 && sheets.DefaultFont.Name == "ＭＳ Ｐゴシック")
                {
                    // Special case for the named default font with a value of 12: width = 12 +
                    // (CharWidth - WidthForOne) / CharWidth, with the subtraction cast to double
                    // so the fraction is kept. For example, CharWidth 8 and WidthForOne 6 give
                    // 12.25.
                    double v = colwidth + (double)(sheets.CharWidth - sheets.WidthForOne) / sheets.CharWidth;
                    width = v;
                }
                else
                {
                    // The character count is turned into x = count * 8. When x >= 12 the width is
                    // (x - 5) / 7, and below that it is x / 12. For example, 10 gives 80 and 75 /
                    // 7 ≈ 10.714, 1 gives 8 / 12 ≈ 0.667, and 0 gives 0.
                    int colwdthandpadding = colwidth * 8;
                    if (colwdthandpadding >= 12)
                        width = (colwdthandpadding - 5) / 7.0;
                    else
                        width = colwdthandpadding / 12.0;
                }

                // The same value goes to both DefaultWidth and the width field of the column
                // collection.
                cells.Columns.DefaultWidth = width;
                cells.Columns.width = width;
            }
            // A directly following record with id 0x0200 is read into recordData and dropped; any
            // other id is pushed back by seeking two bytes. This overwrites the shared id field.
            id = stream.ReadUShort(tempData);
            if (id == 0x0200)
            {
                ReadRecordData(stream, 0);
            }
            else
            {
                stream.SeekFromCurrent(-2);
            }
        }
        /// <summary>
        /// Read row record.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadRowRecord(DataInStream stream)
        {
            // Before the new row is buffered, the rows collected so far are flushed when the
            // finishBlock flag is set or blockRowsProps is full. The flush calls FinishRow,
            // ProcessBlankRows(int.MaxValue) and FinishBlockRows in that order, so the new row
            // starts the next block.
            if (finishBlock)
            {
                finishBlock = false;
                FinishRow();
                ProcessBlankRows(int.MaxValue);
                FinishBlockRows();
            }
            else if (rowCount >= blockRowsProps.Length)
            {
                FinishRow();
                ProcessBlankRows(int.MaxValue);
                FinishBlockRows();
            }
            ReadRecordData(stream, 16);
            int rowindex = BitConverter.ToUInt16(recordData, 0);
            RowProperties row = new RowProperties();
            row.RowIndex = rowindex;

            blockRowsProps[rowCount++] = row;

            // The height is the 16-bit value at offset 6, capped at 8190. When bit 15 (the top bit
            // of byte 7) is set, that bit is cleared before the cap. For example, 0x8120 becomes
            // 0x0120 = 288, and 0x7FFF becomes 8190.
            if ((recordData[7] & 0x80) == 0)
            {
                row.RawHeight = (short)Math.Min(BitConverter.ToInt16(recordData, 6), (short)8190);
            }
            else
            {
                row.RawHeight = (short)Math.Min(BitConverter.ToInt16(recordData, 6) & 0x7FFF, 8190);
            }
            row.OptionCommon = recordData[12];
            row.OptionExt = recordData[15];
            // The XF index has 12 bits: the low 8 come from byte 14 and the high 4 from the low
            // nibble of byte 15. For example, byte 14 = 0x20 and byte 15 = 0x03 give 0x320 = 800.
            // An index below 15 or above maxXf is replaced by 15.
            row.XfIndex = recordData[14] | ((row.OptionExt & 0x0F) << 8);
            if (row.XfIndex < 15 || row.XfIndex > maxXf)
            {
                row.XfIndex = 15;
            }
            // The XF bits are already taken from the low nibble, so only the upper four flag bits
            // stay in OptionExt.
            row.OptionExt &= 0xF0;
            // MaxGroupRowsLevel keeps the deepest row outline level seen so far and is only ever
            // raised here.
            byte outlineLv = row.RowOutlineLevel;
            if (outlineLv > cells.MaxGroupRowsLevel)
                cells.MaxGroupRowsLevel = outlineLv;
        }

        /// <summary>
        /// Read colinfo record.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadColinfoRecord(DataInStream stream, ushort[] colXFs)
        {
            // Column info is used only when readStyle is set; otherwise the whole record is
            // skipped. The first column is at offset 0 and the last at offset 2. colXFs is indexed
            // by column and must hold at least 256 entries, because indexes up to 255 are written.
            if (!readStyle)
            {
                SkipRecord(stream);
                return;
            }
            ReadRecordData(stream, 4);
            int firstcol = BitConverter.ToUInt16(recordData, 0);
            int lastcol = BitConverter.ToUInt16(recordData, 2);

            //  the defautl column style
            if (lastcol >= 256)
            {
                // A last column of 256 or more is read as the default column info, which covers
                // firstcol through 255. Each of those colXFs slots gets the default XF; for
                // example, firstcol 10 fills colXFs[10..255].
                cells.Columns.DefColInfo.SetData(recordData);
                cells.Columns.DefColInfo.SetIndex(firstcol);
                for (int i = firstcol; i <= 255; i++)
                    colXFs[i] = (ushort)cells.Columns.DefColInfo.XFIndex;
                return;
            }

            // The range is clamped to column 255. Each column in it gets its own Column object
            // from the indexer, and each is set from the same record bytes.
            int over = Math.Min(lastcol, 255);
            for (int i = firstcol; i <= over; i++)
            {
                Column col = cells.Columns[i];
                col.SetData(recordData);
                if (col.OutlineLevel > cells.MaxGroupColumnsLevel)
                    cells.MaxGroupColumnsLevel = col.OutlineLevel;
                colXFs[i] = (ushort)col.XFIndex;
            }
        }

        /// <summary>
        /// Decodes a hyperlink record body. Rows are 16-bit values at offsets 0 and 2; columns are
        /// single bytes at offsets 4 and 6.
        /// </summary>
        internal static void ReadLink(HyperlinkCollection links, byte[] data)
        {
            int rowStart = BitConverter.ToUInt16(data, 0);
            int rowEnd = BitConverter.ToUInt16(data, 2);
            int colStart = data[4];
            int colEnd = data[6];
            // Reversed bounds are swapped so that AddRead receives positive counts. For example,
            // rows 5..2 become start 2 and end 5, which is 4 rows.
            if (colEnd < colStart)
            {
                int tmp = colEnd;
                colEnd = colStart;
                colStart = tmp;
            }
            if (rowEnd < rowStart)
            {
                int tmp = rowEnd;
                rowEnd = rowStart;
                rowStart = tmp;
            }
            string extStringValue = null;
            int offset = 28;
            byte[] flag = new byte[4];
            Array.Copy(data, offset, flag, 0, 4);
            offset += 4;
            // The option flags are the 4 bytes at offset 28. Bit 0x10 of the first byte adds
            // display text: a 32-bit character count that includes a terminator, then UTF-16 text.
            if (((flag[0] & 0x10) != 0))
            {
                int memobytes = BitConverter.ToInt32(data, offset);
                offset += 4;
                // The text takes 2*count - 2 bytes, which leaves out the 2-byte terminator; the
                // offset then skips that terminator too. For example, a count of 6 decodes 10
                // bytes (5 characters) and moves the offset forward by 12.
                int memolen = memobytes + memobytes - 2;
                extStringValue = Encoding.Unicode.GetString(data, offset, memolen);
                offset += memolen + 2;
            }

            if ((flag[0] & 0x80) != 0)
            {
                int targetframeModification = BitConverter.ToInt32(data, offset);
                // Bit 0x80 marks a counted UTF-16 block, which is skipped: 4 bytes for the count
                // plus 2 bytes per character.
                offset += 4 + targetframeModification + targetframeModification;
            }

            //Read '\0' ended string
            string name = "";
            if ((flag[0] & 0x01) != 0)
            {
                // Bit 0x01 marks a link target. Bit 0x01 of the second flag byte selects the UNC
                // form, and that form skips the class-id check below.
                bool isUnc = (flag[1] & 0x01) != 0;
                bool l1 = false;

                if (!isUnc)
                {
                    // Two bytes both equal to 3 at the current offset send parsing to
                    // GetLocalFileLink, which moves offset past the local-file data. Otherwise the
                    // 16-byte class id is skipped and a counted string is read.
                    if (data[offset] == 3 && data[offset + 1] == 3)
                    {
                        name = GetLocalFileLink(data, ref offset);
                        l1 = true;
                    }
                    else
                        offset += 16;    //16byte hlinkclsid
                }

                if (!l1)
                {
                    int length = BitConverter.ToInt32(data, offset);
                    offset += 4;

                    if (length > 0)
                    {
                        // For the non-UNC form the count is a byte length, so the path takes
                        // length - 2 bytes. For the UNC form it is a character count, giving
                        // 2*length - 2 bytes. For example, non-UNC 20 and UNC 10 both decode 18
                        // bytes and move the offset by 20. The read is clamped to the end of the
                        // data, and the text is cut at its first NUL.
                        int pathlen = length - 2;
                        if (isUnc)
                            pathlen += length;
                        if (pathlen + offset > data.Length)
                        {
                            pathlen = data.Length - offset;
                        }
                        name = Encoding.Unicode.GetString(data, offset, pathlen);
                        int zeroindex = name.IndexOf('\0');
                        if (zeroindex != -1)
                        {
                            name = name.Substring(0, zeroindex);
                        }
                        offset += pathlen + 2;
                    }
                }
                if ((flag[0] & 0x08) != 0)
                {
                    // Bit 0x08 adds a location, which is appended after '#': a character count
                    // that includes a terminator, then (count-1)*2 bytes. It is read only when 4 +
                    // 2*count bytes remain. For example, the path "a.xls" and a location count of
                    // 7 ("Sheet2") give "a.xls#Sheet2".
                    int lenm = BitConverter.ToInt32(data, offset);
                    if (4 + lenm * 2 + offset <= data.Length)
                    {
                        offset += 4;
                        string ma = Encoding.Unicode.GetString(data, offset, (lenm - 1) * 2);
                        name += ('#' + ma);
                    }
                }
            }
            else
            {
                // With no target bit, a counted UTF-16 string at the current offset becomes the
                // address. If it would run past the data, the method returns without adding any
                // link.
                if (offset < data.Length)
                {
                    int length = BitConverter.ToInt32(data, offset);
                    offset += 4;
                    if (length > 0)
                    {
                        int memolen = length + length - 2;
                        if (memolen + offset > data.Length)
                        {
                            return;
                        }
                        name = Encoding.Unicode.GetString(data, offset, memolen);
                    }
                }
            }

            // AddRead gets row and column counts derived from the inclusive bounds, and the
            // display text is applied only when it is non-empty.
            int index = links.AddRead(rowStart, colStart,
                                        rowEnd - rowStart + 1, colEnd - colStart + 1,
                                        name, false, UpdateHyperlinkCellType.None);

            if (!string.IsNullOrEmpty(extStringValue))
            {
                links[index].SetInternalTextToDisplay(extStringValue);
            }
        }

        /// <summary>
        /// Reads a local-file link, starting with pos at the two marker bytes. It skips 16 bytes,
        /// reads a 16-bit up-level count, then a 32-bit byte length that includes a terminator.
        /// After that come length-1 bytes of path text, decoded with the system default ANSI
        /// encoding. The ref pos is left after the link data so that ReadLink can go on from there.
        /// </summary>
        private static string GetLocalFileLink(byte[] data, ref int pos)
        {
            pos = pos + 16;
            short up = BitConverter.ToInt16(data, pos);
            pos = pos + 2;

            int length = BitConverter.ToInt32(data, pos);
            pos = pos + 4;
            string shortpath = null;
            if (length > 1)
            {
                shortpath = Encoding.Default.GetString(data, pos, length - 1);
            }
            // Each up level adds a "..\" prefix; for example, an up count of 2 and "x.xls" give
            // "..\..\x.xls".
            if (up > 0)
            {
                StringBuilder b = new StringBuilder();
                for (int i = 0; i < up; i++) b.Append("..\\");
                shortpath = b.ToString() + shortpath;
            }
            // The path bytes and 24 fixed bytes are skipped to reach a 32-bit size field.
            pos += length + 1 + 16 + 2 + 1 + 2 + 2;

            // A non-zero size means a UTF-16 path follows: its byte length is at pos+4 and its
            // text starts at pos+10. That path replaces the ANSI one, including any up-level
            // prefix. pos then moves past the size field and Flags more bytes.
            int Flags = BitConverter.ToInt32(data, pos);
            if (Flags != 0)
            {
                length = BitConverter.ToInt32(data, pos + 4);
                shortpath = Encoding.Unicode.GetString(data, pos + 10, length);
            }
            pos = pos + 4 + Flags;
            return shortpath;
        }

        private void ReadHLinkRecords(DataInStream stream)
        {
            // Reads a hyperlink record. When no record data comes back, nothing is added.
            ReadRecordData(stream, 0); //HLINK
            if (recordData == null)
            {
                return;
            }

            ReadLink(sheet.m_Hyperlinks, recordData);
            // A directly following record with id 0x0800 gives the screen tip of the link just
            // added. Its UTF-16 text runs from byte 10 up to the last 2 bytes; for example, a
            // 30-byte record yields 18 bytes, which is 9 characters. Any other id is pushed back.
            id = stream.ReadUShort(tempData);
            if (id == 0x0800)
            {
                ReadRecordData(stream, 0);
                if (sheet.m_Hyperlinks.Count != 0)
                {
                    Hyperlink l = sheet.m_Hyperlinks[sheet.m_Hyperlinks.Count - 1];
                    l.ScreenTip = Encoding.Unicode.GetString(recordData, 10, recordData.Length - 12);
                }
            }
            else
            {
                stream.SeekFromCurrent(-2);
            }

            return;
        }

        internal void ReadHF(DataInStream stream, PageSetup pageSetup, bool isHeader)
        {
            ReadRecordData(stream, 0);
            // A record of 2 bytes or fewer carries no text and leaves pageSetup untouched, and so
            // does an empty decoded string.
            if (length <= 2) return;
            TOffset[0] = 0;
            string value = ReadHFString();
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            string[] scripts = null;
            if (isHeader)
            {
                // The header or footer array is created on first use with 3 slots, which
                // ParseHeaderFooter then fills from the script string.
                if (pageSetup.headerScripts == null)
                {
                    pageSetup.headerScripts = new string[3];
                }
                scripts = pageSetup.headerScripts;
            }
            else
            {
                if (pageSetup.footerScripts == null)
                {
                    pageSetup.footerScripts = new string[3];
                }
                scripts = pageSetup.footerScripts;
            }
            PageSetup.ParseHeaderFooter(value, scripts);
        }

        /// <summary>
        /// Read the phonetic references from PHONETIC records.
        /// </summary>
        /// <param name="stream"></param>
        private void ReadPhoneticInfo(DataInStream stream)
        {
            // The range count is at offset 4, and 8-byte ranges start at offset 6. Each range has
            // start and end rows as unsigned 16-bit values and start and end columns as signed
            // 16-bit values, and every cell inside it gets IsPh set.
            ReadRecordData(stream, 6);
            int pos = 4;
            int rangecount = BitConverter.ToUInt16(recordData, pos);
            pos += 2;
            if (rangecount != 0)
            {
                CellArea area = new CellArea();
                for (int r = 0; r < rangecount; r++)
                {
                    // A range can run past the end of the record. When pos is exactly at the end,
                    // the next record (id 0x003C) is loaded and the range is read from its start.
                    // When it is not exactly at the end, the range is split between the two
                    // records, as shown below. If the next id differs, it is pushed back and
                    // reading stops.
                    if (pos + 8 > length)
                    {   //mismatch length
                        if (pos == length)
                        {   //read next record
                            id = stream.ReadUShort(tempData);
                            if (id != 0x003C)
                            {
                                stream.SeekFromCurrent(-2);
                                return;
                            }
                            ReadRecordData(stream, 0);
                            pos = 0;
                        }
                        else
                        {
                            byte[] lastrange = new byte[8];
                            // The split range is rebuilt from the tail of the old record and the
                            // head of the new one. For example, with 3 bytes left, 3 come from the
                            // old record and 5 from the new, and pos then becomes 5.
                            int nCopyCount = length - pos;
                            Array.Copy(recordData, pos, lastrange, 0, nCopyCount);
                            id = stream.ReadUShort(tempData);
                            if (id != 0x003C)
                            {
                                stream.SeekFromCurrent(-2);
                                return;
                            }
                            ReadRecordData(stream, 0);
                            Array.Copy(recordData, 0, lastrange, nCopyCount, 8 - nCopyCount);
                            pos = 8 - nCopyCount;
                            area.StartRow = BitConverter.ToUInt16(lastrange, 0);
                            area.EndRow = BitConverter.ToUInt16(lastrange, 2);
                            area.StartColumn = BitConverter.ToInt16(lastrange, 4);
                            area.EndColumn = BitConverter.ToInt16(lastrange, 6);
                            for (int i = area.StartRow; i <= area.EndRow; i++)
                                for (int j = area.StartColumn; j <= area.EndColumn; j++)
                                    cells[i, j].IsPh = true;
                            continue;
                        }
                    }

                    area.StartRow = BitConverter.ToUInt16(recordData, pos);
                    area.EndRow = BitConverter.ToUInt16(recordData, pos + 2);
                    area.StartColumn = BitConverter.ToInt16(recordData, pos + 4);
                    area.EndColumn = BitConverter.ToInt16(recordData, pos + 6);
                    for (int i = area.StartRow; i <= area.EndRow; i++)
                        for (int j = area.StartColumn; j <= area.EndColumn; j++)
                            cells[i, j].IsPh = true;
                    pos += 8;
                }
            }
        }

        /// <summary>
        /// Skip the MsoDrawing record, Note: can't support in biff2-3
        /// </summary>
        /// <param name="stream"></param>
        private void SkipMSODrawingRecords(DataInStream stream)
        {
            // Skips the body of a drawing record, using the length just read. If an object record
            // (id 0x005D) follows, its type is checked: 4 bytes are skipped, ReadData fills
            // tempData, and the rest of the body (length - 6) is skipped. A chart object then has
            // its following chart substream skipped as well.
            length = stream.ReadUShort(tempData);
            stream.SeekFromCurrent(length);
            id = stream.ReadUShort(tempData);
            if (id != 0x005D)//obj record
            {
                stream.SeekFromCurrent(-2);
            }
            else
            {
                length = stream.ReadUShort(tempData);
                stream.SeekFromCurrent(4);
                stream.ReadData(tempData);
                stream.SeekFromCurrent(length - 6);
                if (tempData[0] != 5)//not a chart
                    return;
                SkipChart(stream);
            }
        }

        internal void SkipChart(DataInStream stream)
        {
            // If the next record is not a BOF, only that one record is skipped. Otherwise 18 bytes
            // are skipped and whole records are skipped until the record with id 0x000A, whose
            // 2-byte length is then consumed.
            id = stream.ReadUShort(tempData);
            if (id != 0x0809) //BOF
            {
                SkipRecord(stream);
                return;
            }
            stream.SeekFromCurrent(18);
            for (; ; )
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x000A:
                        stream.SeekFromCurrent(2);
                        return;

                    default:
                        SkipRecord(stream);
                        break;
                }
            }
        }

        /// <summary>
        /// read Scenarios
        /// </summary>
        /// <param name="stream"></param>
        private void ReadScenarios(DataInStream stream)
        {
            ReadRecordData(stream, 8);
            // Scenario header: the scenario count at offset 0, the current scenario at 2, the
            // shown one at 4 and the reference count at 6, with references read from offset 8 by
            // ReadRefs.
            int nCount = BitConverter.ToUInt16(recordData, 0);
            ScenarioCollection scenarios = cells.sheet.Scenarios;
            scenarios.Current = BitConverter.ToUInt16(recordData, 2);
            scenarios.Show = BitConverter.ToUInt16(recordData, 4);
            int nRef = BitConverter.ToUInt16(recordData, 6);
            if (nRef > 0)
            {
                scenarios.Sqref = new ArrayList();
                TOffset[0] = 8;
                ReadRefs(recordData, TOffset, nRef, scenarios.Sqref);
            }
            // One scenario record is read per count, and each must have id 0x003C or 0x00AF. Any
            // other id is pushed back and the method returns, so a short run of records leaves the
            // remaining scenarios unread.
            while (nCount > 0)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x003C:
                    case 0x00AF:
                        {
                            ReadRecordData(stream, 7);
                            Scenario scenario = new Scenario();
                            scenarios.Add(scenario);
                            int nOffset = 0;
                            // Scenario layout: the input-cell count at 0, the locked byte at 2,
                            // the hidden byte at 3, then three one-byte string lengths (name,
                            // comment, user) at 4..6. Strings start at offset 7; the name comes
                            // first, then the user if its length is non-zero, then the comment if
                            // its length is non-zero.
                            int ics = BitConverter.ToUInt16(recordData, nOffset);
                            nOffset += 2;
                            scenario.IsLocked = recordData[nOffset] != 0;
                            scenario.IsHidden = recordData[nOffset + 1] != 0;
                            nOffset += 2;
                            int cchName = recordData[nOffset];
                            int cchComment = recordData[nOffset + 1];
                            int cchUser = recordData[nOffset + 2];
                            nOffset += 3;

                            TOffset[0] = nOffset;
                            scenario.m_Name = ReadInputCellName(recordData, TOffset, cchName, cchUser);
                            nOffset = TOffset[0];
                            if (cchUser != 0)
                            {
                                TOffset[0] = nOffset;
                                scenario.m_User = ReadInputCellUser(recordData, TOffset, cchUser);
                                nOffset = TOffset[0];
                            }
                            if (cchComment != 0)
                            {
                                TOffset[0] = nOffset;
                                scenario.m_Comment = ReadInputCellUser(recordData, TOffset, cchComment);
                                nOffset = TOffset[0];
                            }
                            for (int j = 0; j < ics; j++)
                            {
                                ScenarioInputCell cell = new ScenarioInputCell();
                                scenario.InputCells.Add(cell);
                                // Each input-cell reference takes 4 bytes: a 16-bit row, then a
                                // column made of the low 14 bits of the next 16-bit value. The
                                // deleted flag is bit 0x40 of the last byte, so it lies in the
                                // column's high bits and is masked out of the column.
                                cell.m_Row = BitConverter.ToUInt16(recordData, nOffset);
                                cell.m_Column = BitConverter.ToInt16(recordData, nOffset + 2) & 0x3FFF;
                                cell.m_IsDeleted = (recordData[nOffset + 3] & 0x40) != 0;
                                nOffset += 4;
                            }
                            for (int j = 0; j < ics; j++) //values
                            {
                                ScenarioInputCell cell = scenario.InputCells[j];
                                TOffset[0] = nOffset;
                                // ReadInputCellValue is given the stream and can move the cursor
                                // across records. A false result ends all scenario reading at
                                // once.
                                if (ReadInputCellValue(TOffset, stream, cell))
                                {
                                    nOffset = TOffset[0];
                                }
                                else
                                    return;
                            }
                            // When bytes remain beyond the values, a directly following 0x003C
                            // record is consumed. Otherwise the id is pushed back and the break
                            // only leaves the switch, so the scenario count still goes down by
                            // one.
                            if (nOffset + (ics * 2) < length)
                            {   //name and comment
                                id = stream.ReadUShort(tempData);
                                if (id == 0x003C)
                                {
                                    ReadRecordData(stream, 0);
                                    nOffset = 0;
                                }
                                else
                                {
                                    stream.SeekFromCurrent(-2);
                                    break;
                                }
                            }
                        }
                        break;

                    default:
                        stream.SeekFromCurrent(-2);
                        return;
                }

                nCount--;
            }
        }

        private void SetPlacements(ShapeCollection shapes)
        {
            // Does nothing for a null or empty collection. The column and row accessors are kept
            // in fields: the first call builds pixel-based ones, and later calls put the cached
            // ones back into cells.
            if (shapes != null && shapes.Count > 0)
            {
                if (ColumnWidthAccessor == null)
                {
                    ColumnWidthAccessor = new ColumnWidthAccessorImmutablePixelBased(cells, 255);
                }
                else
                {
                    cells.ColumnWidthAccessor = ColumnWidthAccessor;
                }

                if (RowHeightAccessor == null)
                {
                    cells.Rows.BuildRowHeightCache(RowHeightModelUnitType.Pixel);
                    RowHeightAccessor = cells.Rows.RowHeightAccessor;
                }
                else
                {
                    cells.Rows.RowHeightAccessor = RowHeightAccessor;
                }

                for (int i = 0; i < shapes.Count; i++)
                {
                    Shape shape = shapes[i];
                    // Picture formatting is initialised for every picture, but only shapes that
                    // have a read anchor are positioned.
                    if (shape.MsoDrawingType == MsoDrawingType.Picture)
                    {
                        MsoFormatPicture p = shape.FormatPicture;
                        p.Init03();
                    }
                    if (shape.SpContainer.ClientAnchor.ReadAnchor == null)
                    {
                        continue;
                    }
                    PlacementType t = shape.SpContainer.ClientAnchor.ReadPlacementType;
                    double gWScale = 0;
                    double gHScale = 0;
                    // Only a top-level group takes scale factors from its anchor. Its size is
                    // scaled after SetLocation2003 and rounded half up; for example, 100 * 1.25 +
                    // 0.5 = 125.5 truncates to 125.
                    if (shape.IsGroup && !shape.IsInGroup)
                    {
                        gWScale = shape.SpContainer.ClientAnchor.ReadAnchor.WScale;
                        gHScale = shape.SpContainer.ClientAnchor.ReadAnchor.HScale;
                    }
                    // Shapes inside charts or groups are not located here; only top-level sheet
                    // shapes are placed from their anchor's placement type.
                    if (!shape.IsInChart && !shape.IsInGroup)
                        shape.SetLocation2003(t, 0, 0, 0, 0, 0, 0, 0, 0);

                    if (gWScale != 0 && gHScale != 0)
                    {
                        shape.Width = (int)(shape.Width * gWScale + 0.5);
                        shape.Height = (int)(shape.Height * gHScale + 0.5);
                    }
                    // Only a placement other than MoveAndSize is written to Placement0.
                    if (t != PlacementType.MoveAndSize)
                    {
                        shape.Placement0 = t;
                    }
                    if (shape.MsoDrawingType == MsoDrawingType.Chart)
                    {
                        // A chart's own shapes are placed recursively. That call ends by restoring
                        // the cells' original accessors, so the cached pixel accessors are put
                        // back for the remaining shapes on this sheet.
                        Chart chart = (shape as ChartShape).Embedded;
                        SetPlacements(chart.GetInternalShapes());
                        cells.ColumnWidthAccessor = ColumnWidthAccessor;
                        cells.Rows.RowHeightAccessor = RowHeightAccessor;
                    }
                }
                // Once every shape is placed, the cells go back to their normal column-width and
                // row-height accessors.
                cells.RecoverColumnWidthAccessor();
                cells.Rows.RecoverRowHeightAccessor();
            }
        }

        private void DoAfterReadCells(bool hasScl)
        {
            // When a shape collection exists but is empty, nothing is removed. Otherwise a
            // non-zero CountOfAdditionalCombox removes that many shapes from the drawing group for
            // this sheet's drawing id. The counter is then reset so the next sheet starts from
            // zero.
            if (sheet.m_Shapes != null && sheet.m_Shapes.Count == 0)
            {

            }
            else if (this.CountOfAdditionalCombox != 0)
                sheets.DggContainer.Dgg.RemoveShape(sheet.m_Shapes.DgContainer.Dg.DgId, this.CountOfAdditionalCombox);
            this.CountOfAdditionalCombox = 0;
            SetPlacements(sheet.m_Shapes);
            // With hasScl false, normal and page-break views get zoom 100, while page-layout view
            // keeps its zoom.
            if (!hasScl)
            {
                switch (sheet.ViewType)
                {
                    case ViewType.NormalView:
                        sheet.Zoom = 100;
                        break;
                    case ViewType.PageBreakPreview:
                        sheet.Zoom = 100;
                        break;
                    case ViewType.PageLayoutView:
                        break;
                }
            }

            // Each query table is linked to the list object with its _IdList id, both ways. A
            // table whose id matches no list object stays unlinked.
            if (sheet.m_QueryTables != null && sheet.m_QueryTables.Count > 0 && sheet.HasListObject)
            {
                foreach (QueryTable item in sheet.m_QueryTables)
                {
                    ListObject listobject = sheet.m_ListObjects.GetById(item._IdList);
                    if (listobject != null)
                    {
                        item._Parent = listobject;
                        listobject.m_Source = item;
                    }
                }
            }

        }

        private void ReadPlvRecord(DataInStream stream,
            WorksheetView v)
        {
            ReadRecordData(stream, 15);
            // The zoom at offset 12 goes to _Zooms[2] only when that array exists and the value is
            // in 10..400; values such as 0 or 500 are ignored. Bit 0 of byte 14 selects page
            // layout view, and bit 1 sets ruler visibility.
            if (v._Zooms != null)
            {
                int nZoom = BitConverter.ToUInt16(recordData, 12);
                if (nZoom >= 10 && nZoom <= 400)
                    v._Zooms[2] = nZoom;
            }
            if ((recordData[14] & 0x1) != 0)
                v._ViewType = ViewType.PageLayoutView;
            v._IsRulerVisible = (recordData[14] & 0x2) > 0;
        }

        private void ReadErrorCheck(DataInStream stream)
        {
            // Reads through biffInStream, which tracks its own position against RecordLength.
            // After 12 header bytes, a type byte selects the kind: only 0x02 and 0x03 are handled,
            // and any other value ends the method.
            biffInStream.ReadRecordDataWithSize();
            biffInStream.SkipUnused(12);
            byte recordid = biffInStream.ReadByte0();
            if (recordid != 0x02 && recordid != 0x03) return;
            biffInStream.SkipUnused(6);
            // The range count is a 16-bit value; each range that follows has four 16-bit fields
            // (start row, end row, start column, end column), read in that order.
            int count = biffInStream.ReadUShort0();
            biffInStream.SkipUnused(6);
            ArrayList refs = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                CellArea area = new CellArea();
                area.StartRow = biffInStream.ReadUShort();
                area.EndRow = biffInStream.ReadUShort();
                area.StartColumn = biffInStream.ReadUShort();
                area.EndColumn = biffInStream.ReadUShort();
                refs.Add(area);
            }
            int bits = biffInStream.ReadInt0();
            // Type 0x03 adds an error-check option holding the ranges and the raw 32-bit bits.
            // Type 0x02 builds a protected range instead.
            if (recordid == 0x03)
            {
                int errorCheckIndex = sheet.InitErrorCheckOptions().Add();
                ErrorCheckOption opt = sheet.m_ErrorCheckOptions[errorCheckIndex];
                opt._alRange = refs;
                opt._bits = bits; //not worked in Excel
            }
            else
            {   //Edit Range
                ProtectedRange range = new ProtectedRange(sheet.AllowEditRanges);
                range.m_Areas = refs;
                bool isBinarySecurity = bits != 0;
                // The hash and 2 skipped bytes need 4 bytes to remain; otherwise the range is
                // dropped without being added.
                if (biffInStream.Pos + 4 > biffInStream.RecordLength) return;
                range.HashPassword = biffInStream.ReadUShort0();
                biffInStream.SkipUnused(2);
                range.Name = biffInStream.ReadXLUnicodeString();
                //Binary Security Descriptor.pdf
                if (isBinarySecurity && biffInStream.Pos + 4 < biffInStream.RecordLength)
                {
                    // A non-zero bits value lets a security descriptor follow the name. Its 32-bit
                    // length is accepted only when it fits the rest of the record. The stream
                    // steps back 4 bytes so the stored array holds the length field plus the data,
                    // length + 4 bytes in all.
                    int length = biffInStream.ReadInt0();
                    if (length >= 0 && length <= biffInStream.RecordLength - biffInStream.Pos)
                    {
                        range.BinarySecurity = new byte[length + 4];
                        biffInStream.SkipUnused(-4);
                        biffInStream.ReadBytes0(range.BinarySecurity, 0, length + 4);
                    }
                }

                sheet.AllowEditRanges.Add(range);
            }
        }

        private void ReadEditRange(DataInStream stream)
        {
            // Works on the recordData that is already loaded. The local length is a read cursor
            // and shadows this.length, which is the record size. The range count is at offset 19,
            // and 8-byte ranges start at 27.
            ProtectedRange range = new ProtectedRange(sheet.AllowEditRanges);
            int length = 19;
            int cel = BitConverter.ToUInt16(recordData, length);
            length += 4 + 4;
            for (int i = 0; i < cel; i++)
            {
                CellArea area = new CellArea();
                area.StartRow = BitConverter.ToUInt16(recordData, length);
                area.EndRow = BitConverter.ToUInt16(recordData, length + 2);

                // A range whose column part crosses the end of the record is finished from a
                // following record with id 0x0812; any other id is pushed back and the range set
                // is dropped.
                if (length + 5 >= this.length)
                {
                    // When exactly one column byte is left (cursor + 5 == record size), that byte
                    // is saved and written to byte 3 of the new record, and the cursor becomes -1.
                    // The start column is then read from bytes 3..4 and the end column from 5..6.
                    // For example, a 40-byte record with the range at 35 saves byte 39.
                    int addition = length + 5 == this.length ? recordData[this.length - 1] : -1;
                    id = stream.ReadUShort(tempData);
                    if (id != 0x0812)
                    {   //Not continue
                        stream.SeekFromCurrent(-2);
                        return;
                    }
                    ReadRecordData(stream, 0);
                    length = 0;
                    if (addition != -1)
                    {
                        recordData[3] = (byte)addition;
                        length = -1;
                    }
                }
                area.StartColumn = BitConverter.ToUInt16(recordData, length + 4);
                area.EndColumn = BitConverter.ToUInt16(recordData, length + 6);
                range.AddArea(area);
                length += 8;
            }
            // After the ranges, bit 0x01 of the next byte marks a security descriptor. The hash
            // follows 4 bytes later and needs 4 bytes to remain, otherwise the range is not added.
            // The name is read 4 bytes after the hash.
            bool isBinarySecurity = (recordData[length] & 0x01) != 0;
            length += 4;
            if (length + 4 > this.length) return;
            range.HashPassword = BitConverter.ToUInt16(recordData, length);
            length += 4;
            range.Name = ReadString(recordData, ref length);
            // The descriptor length at the cursor is accepted only when it fits the rest of the
            // record. The array holds the 4-byte length plus that many bytes.
            if (isBinarySecurity && length >= 0 && length + 4 <= this.length)
            {   //MS-OFFCRYPTO.pdf, Binary Security Descriptor.pdf
                int securityid = BitConverter.ToInt32(recordData, length);
                if (securityid >= 0 && securityid <= this.length - length - 4)
                {
                    range.BinarySecurity = new byte[securityid + 4];
                    Array.Copy(recordData, length, range.BinarySecurity, 0, securityid + 4);
                }
            }

            sheet.AllowEditRanges.Add(range);
        }

        private void ReadList12(DataInStream stream)
        {
            // Table extension records are read only when the Table load filter is on. The 16-bit
            // kind is at offset 12 and the 32-bit table id at 14, and a table that cannot be found
            // leaves the record unused.
            if ((loadFilterOptions & LoadDataFilterOptions.Table) == 0)
            {
                SkipRecord(stream);
            }
            else
            {
                ReadRecordData(stream, 18);
                int v = BitConverter.ToInt16(recordData, 12);
                int v1 = BitConverter.ToInt32(recordData, 14);
                if (!sheet.HasListObject)
                {
                    return;
                }

                ListObject listobject = sheet.m_ListObjects.GetById(v1);
                if (listobject == null)
                {
                    return;
                }
                int offset = 18;
                if (v == 0)
                {
                    //HeaderRow
                    int stylebytes1 = BitConverter.ToInt32(recordData, 18);
                    int stylebytes2 = BitConverter.ToInt32(recordData, 22);
                    //DataRow
                    int stylebytes3 = BitConverter.ToInt32(recordData, 26);
                    int stylebytes4 = BitConverter.ToInt32(recordData, 30);
                    //TotalRow
                    int stylebytes5 = BitConverter.ToInt32(recordData, 34);
                    int stylebytes6 = BitConverter.ToInt32(recordData, 38);
                    //HeaderRowBorder
                    int stylebytes9 = BitConverter.ToInt32(recordData, 42);
                    int stylebytes10 = BitConverter.ToInt32(recordData, 46);
                    //TotalRowBorder
                    int stylebytes11 = BitConverter.ToInt32(recordData, 50);
                    // Kind 0 stores 32-bit style sizes at 18..53, and the style data starts at 54.
                    // Each non-zero size reads one style, and ReadDXFN12List returns the offset
                    // after it, so the reads below must stay in this order.
                    offset = 54;
                    if (stylebytes1 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes1);
                        listobject.InnerHeaderRowStyle = style;
                    }
                    if (stylebytes3 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes3);
                        listobject.InnerDataStyle = style;
                    }
                    if (stylebytes5 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes5);
                        listobject.InnerTotalsRowStyle = style;
                    }
                    if (stylebytes9 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes9);
                        listobject.InnerTableBorderStyle = style;
                    }
                    if (stylebytes10 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes10);
                        listobject.InnerHeaderRowBorderStyle = style;
                    }
                    if (stylebytes11 != 0)
                    {
                        Style style = new Style(sheets);
                        //文件解析出style属性后重置style.UsedFlag, follow excel 
                        style.UsedFlag = 0;
                        offset = ReadDXFN12List(offset, style, stylebytes11);
                        listobject.InnerTotalsRowBorderStyle = style;
                    }
                }
                else if (v == 1)
                {
                    // Kind 1: the low four bits of byte 18 set the first-column, last-column,
                    // row-stripe and column-stripe options. The style name starts at offset 20,
                    // and an empty name sets TableStyleType to None.
                    byte grbitFmt = recordData[18];
                    listobject.ShowTableStyleFirstColumn = (grbitFmt & 0x1) != 0;
                    listobject.ShowTableStyleLastColumn = ((grbitFmt & 0x2)) != 0;
                    listobject.ShowTableStyleRowStripes = ((grbitFmt & 0x4)) != 0;
                    listobject.ShowTableStyleColumnStripes = ((grbitFmt & 0x8)) != 0;
                    offset += 2;
                    string s = ReadString(recordData, ref offset);
                    if (string.IsNullOrEmpty(s))
                    {
                        listobject.TableStyleType = TableStyleType.None;
                    }
                    else
                    {
                        listobject.TableStyleName = s;
                    }
                }
                else if (v == 2)  //Table list Extension
                {
                    // Kind 2: the display name is read from offset 18, and a comment is read only
                    // when more than 2 bytes remain after it.
                    listobject.InnerDisplayName = ReadString(recordData, ref offset);
                    if (offset + 2 >= this.length)
                    {
                        return;
                    }
                    listobject.Comment = ReadString(recordData, ref offset);
                }
            }
        }
        #endregion
    }
}
