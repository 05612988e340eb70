/*
 * Builds the byte bodies of BIFF record 0x0877 in several variants. All variants share a 12-byte
 * front whose first two bytes repeat that id in little-endian order. Each Set method replaces
 * Length and data outright, so the last one called decides what the record holds. SetBlockLevel
 * copies six optional styles from a ListObject and sizes them through GetBlockLevelLength. It then
 * fills a 54-byte fixed part with per-style sizes and appends the encoded style blocks through
 * Feature11Record. SetDisplayName and SetTableStyle instead write a subtype byte at offset 12 and
 * the list id at 14, followed by length-prefixed strings.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Record
{
    class List12Record : BIFFRecord
    {
        /// <summary>
        /// The six styles below are the optional formats taken from the ListObject; a null one gets
        /// no block and leaves its size field at zero.
        /// </summary>
        Style m_headerRowStyle = null;
        Style m_dataStyle = null;
        Style m_totalRowStyle = null;
        Style m_tableBorderStyle = null;
        Style m_headerBorderStyle = null;
        Style m_totalRowBorderStyle = null;
        /// <summary>
        /// Extension properties gathered per style; each pairs with the DxfnRecord of the same
        /// style, and GetBlockLevelLength fills both.
        /// </summary>
        XFExternsionPropertyCollection headerRowExt = null;
        XFExternsionPropertyCollection totalRowExt = null;
        XFExternsionPropertyCollection dataExt = null;
        XFExternsionPropertyCollection headerBorderExt = null;
        XFExternsionPropertyCollection totalBorderExt = null;
        XFExternsionPropertyCollection tableBorderExt = null;
        DxfnRecord dxfnHeaderRow = null, dxfnData = null, dxfnTotalRow = null;
        DxfnRecord dxfnTableBorder = null, dxfnHeaderBorder = null, dxfnTotalBorder = null;
        /// <summary>
        /// Byte size of each encoded style block, computed while measuring and reused when writing
        /// both the size fields and the blocks themselves.
        /// </summary>
        int sizeOfdxfnHeaderRow = 0, sizeOfdxfnData = 0, sizeOfdxfnTotalRow = 0;
        int sizeOfdxfnTableBorder = 0, sizeOfdxfnHeaderBorder = 0, sizeOfdxfnTotalBorder = 0;
        /// <summary>
        /// SetBlockLevel sets this before GetBlockLevelLength runs, because that method calls
        /// GatherXFEx on it.
        /// </summary>
        ListObject listObject = null;
        internal List12Record()
        {
            Identifier = 0x0877;
        }

        /// <summary>
        /// Returns 54 fixed bytes plus the size of each present style block; for example, header
        /// and data blocks of 40 and 30 bytes give 124. It also builds the DxfnRecord, extension
        /// collection and size for every non-null style. SetBlockLevel later writes all three, so
        /// this must run before they are used.
        /// </summary>
        private int GetBlockLevelLength()
        {
            int length = 54;
            if (m_headerRowStyle != null)
            {
                dxfnHeaderRow = new DxfnRecord(m_headerRowStyle, false);
                headerRowExt = listObject.GatherXFEx(m_headerRowStyle, false);
                sizeOfdxfnHeaderRow = Feature11Record.SizeDxfn12List(dxfnHeaderRow, headerRowExt);
                length += sizeOfdxfnHeaderRow;
            }
            if (m_dataStyle != null)
            {
                dxfnData = new DxfnRecord(m_dataStyle, false);
                dataExt = listObject.GatherXFEx(m_dataStyle, false);
                sizeOfdxfnData = Feature11Record.SizeDxfn12List(dxfnData, dataExt);
                length += sizeOfdxfnData;
            }
            if (m_totalRowStyle != null)
            {
                dxfnTotalRow = new DxfnRecord(m_totalRowStyle, false);
                totalRowExt = listObject.GatherXFEx(m_totalRowStyle, false);
                sizeOfdxfnTotalRow = Feature11Record.SizeDxfn12List(dxfnTotalRow, totalRowExt);
                length += sizeOfdxfnTotalRow;
            }
            if (m_tableBorderStyle != null)
            {
                // The three border styles pass true to both DxfnRecord and GatherXFEx, while the
                // row and data styles above pass false.
                dxfnTableBorder = new DxfnRecord(m_tableBorderStyle, true);
                tableBorderExt = listObject.GatherXFEx(m_tableBorderStyle, true);
                sizeOfdxfnTableBorder = Feature11Record.SizeDxfn12List(dxfnTableBorder, tableBorderExt);
                length += sizeOfdxfnTableBorder;
            }
            if (m_headerBorderStyle != null)
            {
                dxfnHeaderBorder = new DxfnRecord(m_headerBorderStyle, true);
                headerBorderExt = listObject.GatherXFEx(m_headerBorderStyle, true);
                sizeOfdxfnHeaderBorder = Feature11Record.SizeDxfn12List(dxfnHeaderBorder, headerBorderExt);
                length += sizeOfdxfnHeaderBorder;
            }
            if (m_totalRowBorderStyle != null)
            {
                dxfnTotalBorder = new DxfnRecord(m_totalRowBorderStyle, true);
                totalBorderExt = listObject.GatherXFEx(m_totalRowBorderStyle, true);
                sizeOfdxfnTotalBorder = Feature11Record.SizeDxfn12List(dxfnTotalBorder, totalBorderExt);
                length += sizeOfdxfnTotalBorder;
            }
            return length;
        }

        /// <summary>
        /// Writes only the 54-byte fixed part, with the SingleXmlCell id at offset 14 and no style
        /// blocks, so every size field stays zero.
        /// </summary>
        internal void Set(SingleXmlCell single)
        {
            Length = 54;
            data = new byte[Length];
            data[0] = 0x77;
            data[1] = 0x08;
            System.Array.Copy(System.BitConverter.GetBytes(single.Id), 0, data, 14, 4);
            // Offsets 22, 30 and 38 get all bits set, both here and in SetBlockLevel.
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 22, 4);
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 30, 4);
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 38, 4);
        }

        internal void SetBlockLevel(ListObject listObject)
        {
            this.listObject = listObject;
            m_headerRowStyle = listObject.InnerHeaderRowStyle;
            m_dataStyle = listObject.InnerDataStyle;
            m_totalRowStyle = listObject.InnerTotalsRowStyle;
            m_tableBorderStyle = listObject.InnerTableBorderStyle;
            m_headerBorderStyle = listObject.InnerHeaderRowBorderStyle;
            m_totalRowBorderStyle = listObject.InnerTotalsRowBorderStyle;
            // Measuring first fills the per-style sizes and encoded records that the rest of this
            // method writes.
            Length = (short)GetBlockLevelLength();
            data = new byte[Length];
            data[0] = 0x77;
            data[1] = 0x08;
            System.Array.Copy(System.BitConverter.GetBytes(listObject.Id), 0, data, 14, 4);
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 22, 4);
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 30, 4);
            System.Array.Copy(System.BitConverter.GetBytes(uint.MaxValue), 0, data, 38, 4);
            // Each size goes to a fixed slot: header row 18, data 26, total row 34, table border
            // 42, header border 46, total border 50. Absent styles leave their slot zero.
            if (m_headerRowStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnHeaderRow), 0, data, 18, 4);
            }
            if (m_dataStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnData), 0, data, 26, 4);
            }
            if (m_totalRowStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnTotalRow), 0, data, 34, 4);
            }
            if (m_tableBorderStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnTableBorder), 0, data, 42, 4);
            }
            if (m_headerBorderStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnHeaderBorder), 0, data, 46, 4);
            }
            if (m_totalRowBorderStyle != null)
            {
                System.Array.Copy(System.BitConverter.GetBytes((int)sizeOfdxfnTotalBorder), 0, data, 50, 4);
            }
            // Blocks follow the fixed part in the same order as the size slots, and each write
            // returns the offset after its block. For example, a 40-byte header block at 54 moves
            // the data block to 94.
            int index = 54;
            if (m_headerRowStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnHeaderRow, headerRowExt, data, index);
            }
            if (m_dataStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnData, dataExt, data, index);
            }
            if (m_totalRowStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnTotalRow, totalRowExt, data, index);
            }
            if (m_tableBorderStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnTableBorder, tableBorderExt, data, index);
            }
            if (m_headerBorderStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnHeaderBorder, headerBorderExt, data, index);
            }
            if (m_totalRowBorderStyle != null)
            {
                index = Feature11Record.WriteDxfn12List(dxfnTotalBorder, totalBorderExt, data, index);
            }
        }

        /// <summary>
        /// Length starts at 24: the 12-byte front, subtype and id through offset 17, and a 3-byte
        /// count-and-flag prefix for each of the two strings. That prefix is reserved even when a
        /// string is null or empty.
        /// </summary>
        internal void SetDisplayName(ListObject listObject)
        {
            string displayName = listObject.InnerDisplayName;
            string Comment = listObject.Comment;
            Length = (short)(12 + 4 + 8);
            byte[] stringData = null;
            if (!string.IsNullOrEmpty(displayName))
            {
                stringData = BiffStringHelper.GetStringData(displayName);
                Length += (short)stringData.Length;
            }
            byte[] commentData = null;
            if (!string.IsNullOrEmpty(Comment))
            {
                commentData = BiffStringHelper.GetStringData(Comment);
                Length += (short)commentData.Length;
            }

            data = new byte[Length];
            data[0] = 0x77;
            data[1] = 0x08;
            int dataOffset = 12;
            //record type
            data[12] = 0x02;
            // The id lands at offset 14 and byte 13 stays zero; dataOffset then moves to 18, just
            // past the id.
            System.Array.Copy(System.BitConverter.GetBytes((int)listObject.Id), 0, data, dataOffset + 2, 4);
            dataOffset += 6;
            if (!string.IsNullOrEmpty(displayName))
            {
                // The count is the character count, not the byte count, cut to 16 bits.
                System.Array.Copy(System.BitConverter.GetBytes((ushort)displayName.Length), 0, data, dataOffset, 2);
                //for ascii flag
                if (displayName.Length == stringData.Length)
                {
                    // The flag is 0x00 when GetStringData returned one byte per character, for
                    // example "Table1" as 6 bytes; any other byte count, such as 12, gives 0x01.
                    data[dataOffset + 2] = 0x00;
                }
                else
                {
                    data[dataOffset + 2] = 0x01;
                }
                System.Array.Copy(stringData, 0, data, dataOffset + 3, stringData.Length);
                dataOffset += (3 + stringData.Length);
            }
            else
            {
                // For an empty name the three prefix bytes stay zero, which marks a zero-length
                // string; the comment below is handled the same way.
                dataOffset += 3;
            }
            if (!string.IsNullOrEmpty(Comment))
            {
                System.Array.Copy(System.BitConverter.GetBytes((ushort)Comment.Length), 0, data, dataOffset, 2);
                //for ascii flag
                if (Comment.Length == commentData.Length)
                {
                    data[dataOffset + 2] = 0x00;
                }
                else
                {
                    data[dataOffset + 2] = 0x01;
                }
                System.Array.Copy(commentData, 0, data, dataOffset + 3, commentData.Length);
                dataOffset += (3 + commentData.Length);
            }
            else
            {
                dataOffset += 3;
            }

        }

        /// <summary>
        /// Layout: 12-byte front, subtype 0x01 at 12, id at 14, style option byte at 18 with 19
        /// left zero, character count at 20, flag at 22 and the string from 23. Length is therefore
        /// 23 plus the string bytes.
        /// </summary>
        internal void SetTableStyle(ListObject listObject)
        {
            string tableStyle = listObject.TableStyleName;
            if (tableStyle == null || tableStyle.Length == 0)
            {
                // A null or empty name falls back to this built-in style name, so a string is
                // always written.
                tableStyle = "TableStyleMedium9";
            }
            byte[] tableStyleData = BiffStringHelper.GetStringData(tableStyle);
            Length = (short)(5 + tableStyleData.Length + 18);
            data = new byte[Length];
            data[0] = 0x77;
            data[1] = 0x08;
            int dataOffset = 12;
            //record type
            data[12] = 0x01;
            System.Array.Copy(System.BitConverter.GetBytes((int)listObject.Id), 0, data, dataOffset + 2, 4);
            dataOffset += 6;
            // StyleOption is stored as one byte, and the byte after it stays zero.
            data[dataOffset] = listObject.StyleOption;
            dataOffset += 2;

            System.Array.Copy(System.BitConverter.GetBytes((ushort)tableStyle.Length), 0, data, dataOffset, 2);
            dataOffset += 2;
            //for ascii flag
            if (tableStyle.Length == tableStyleData.Length)
            {
                data[dataOffset++] = 0x00;
            }
            else
            {
                data[dataOffset++] = 0x01;
            }
            System.Array.Copy(tableStyleData, 0, data, dataOffset, tableStyleData.Length);
        }

        internal void SetFormats(ListObject listObject)
        {
        }
    }
}
