/*
 * Keeps one row's data packed as bytes inside a buffer owned by RowCollectionImplBin, and reads,
 * inserts, updates and removes its cells in place. Each cell record is a flag byte followed by a
 * one- or two-byte column, zero to three format bytes and zero to eight value bytes; the flag
 * holds the format byte count, a column width bit and a value type code. The run of records ends
 * at a zero byte or at the row's end. Record offsets are parsed lazily into m_CellPos whenever
 * m_CellEndPos is -1. Every length change goes through ShiftBinData, which gets room from the
 * collection, moves the following bytes, corrects the cached offsets and rewrites the header's
 * size byte, and changes that move bytes also raise a sync counter that SyncData checks.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using System;
using System.Text;
namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Read/Write access to unshared row data with variable cell element length
    /// </summary>
    /// <remarks>
    /// <item>1. data starts with a row header: 2 bytes of row options, a sync byte,
    /// a type byte telling the sizes of the row height and the row format index,
    /// a cached data size byte, the row index offset, then the row height
    /// and the optional row format index.
    /// </item>
    /// <item>2. cells data as used in CellsImplBin
    /// follows the header. Cell elements with different number
    /// of bytes may present in a row and a row data buffer have
    /// to be expanded when a value is updated with another
    /// length in a cell element.
    /// </item>
    /// </remarks>
    class RowImplWithVarCellLength : AbstractRow
    {
        //Flag for cell type
        const int MASK_ROW_SN = 0x1F;
        /// <summary>
        /// Value type codes live in the top five bits of a cell's flag byte. Every code is nonzero,
        /// so a written flag byte is never 0, and a 0 byte can safely mark the end of the cell run.
        /// Bool and error codes carry no value bytes; the code itself is the value.
        /// </summary>
        const int VALUE_TYPE_NULL = 0x10;
        const int VALUE_TYPE_DOUBLE = 0x20;
        const int VALUE_TYPE_RK = 0x30;
        /// <summary>
        /// The one- to four-byte string codes step by 0x10 for each extra index byte. The _PH
        /// series repeats that pattern for strings flagged IsPh. UpdateValueIndexByPosition relies
        /// on this step when it widens or narrows a string index.
        /// </summary>
        const int VALUE_TYPE_STRING_1 = 0x40;
        const int VALUE_TYPE_STRING_2 = 0x50;
        const int VALUE_TYPE_STRING_3 = 0x60;
        const int VALUE_TYPE_STRING_4 = 0x70;
        const int VALUE_TYPE_STRING_PH_1 = 0x80;
        const int VALUE_TYPE_STRING_PH_2 = 0x90;
        const int VALUE_TYPE_STRING_PH_3 = 0xA0;
        const int VALUE_TYPE_STRING_PH_4 = 0xB0;
        const int VALUE_TYPE_FORMULA_1 = 0xC0;
        const int VALUE_TYPE_FORMULA_2 = 0xD0;
        const int VALUE_TYPE_FORMULA_4 = 0xF0;
        /// <summary>
        /// Small integers taken from an RK value whose low two bits are 2 are stored in one or two
        /// bytes. The negative codes store the value plus 256 or plus 65536, so the stored bytes
        /// stay unsigned.
        /// </summary>
        const int VALUE_TYPE_INT_POSITIVE_1 = 0x08;
        const int VALUE_TYPE_INT_POSITIVE_2 = 0x18;
        const int VALUE_TYPE_INT_NEGATIVE_1 = 0x28;
        const int VALUE_TYPE_INT_NEGATIVE_2 = 0x38;
        const int VALUE_TYPE_BOOL_TRUE = 0x48;
        const int VALUE_TYPE_BOOL_FALSE = 0x58;
        const int VALUE_TYPE_ERROR_DIV = 0x68;
        const int VALUE_TYPE_ERROR_NULL = 0x78;
        const int VALUE_TYPE_ERROR_VALUE = 0x88;
        const int VALUE_TYPE_ERROR_REF = 0x98;
        const int VALUE_TYPE_ERROR_NAME = 0xA8;
        const int VALUE_TYPE_ERROR_NUM = 0xB8;
        const int VALUE_TYPE_ERROR_NA = 0xC8;
        const int VALUE_TYPE_META_1 = 0xD8;
        const int VALUE_TYPE_META_2 = 0xE0;
        const int VALUE_TYPE_META_4 = 0xE8;
        /// <summary>
        /// Flag byte layout: bits 0-1 (MASK_CELL_XF) give the number of format index bytes, 0 to 3.
        /// Bit 2 (MASK_CELL_INDEX) says the column takes two bytes instead of one. Bits 3-7
        /// (MASK_VALUE_TYPE) hold the value type. Each CLEAR_ constant is the byte-sized complement
        /// of its mask, used to reset one part of a byte while keeping the rest.
        /// </summary>
        const int MASK_VALUE_TYPE = 0xF8;
        const int MASK_CELL_XF = 0x03;
        const int MASK_CELL_INDEX = 0x04;
        const int CLEAR_VALUE_TYPE = ~MASK_VALUE_TYPE & 0xFF;
        const int CLEAR_CELL_XF = ~MASK_CELL_XF & 0xFF;
        const int CLEAR_CELL_INDEX = ~MASK_CELL_INDEX & 0xFF;
        //Cell element length
        const int CELL_MIN_SIZE = 2;
        /// <summary>
        /// Bytes per cell: at least 2, a flag and a one-byte column; at most 14, a flag, a two-byte
        /// column, three format bytes and an eight-byte double. 7 serves as the average when
        /// estimating capacity.
        /// </summary>
        const int CELL_RAW_SIZE = 7;
        const int CELL_MAX_SIZE = 14;
        //Offset of row property
        const int ROW_OPTION_OFFSET = 0;
        //offset of syn value
        const int ROW_SYN_OFFSET = 2;
        const int ROW_TYPE_OFFSET = 3;
        /// <summary>
        /// The size byte at offset 4 holds the cell end minus (m_RowStartPos + 7), capped at 255. A
        /// stored 255 means the size was too large to cache, so the end must be found by scanning
        /// the records (see GetCellEndPos).
        /// </summary>
        const int ROW_DATASIZE_OFFSET = 4;
        const int ROW_INDEX_OFFSET = 5;
        const int ROW_DATA_OFFSET = 6;
        /// <summary>
        /// In the type byte at offset 3, bit 2 (MASK_ROW_HEIGHT) makes the height two bytes instead
        /// of one, and bits 3-4 (MASK_ROW_XF) hold the row format byte count, 0 to 3. The header
        /// therefore spans 7 to 11 bytes.
        /// </summary>
        const int MASK_ROW_HEIGHT = 0x04;
        const int MASK_ROW_XF = 0x18;
        const int CLEAR_ROW_HEIGHT = ~MASK_ROW_HEIGHT & 0xFF;
        const int CLEAR_ROW_XF = ~MASK_ROW_XF & 0xFF;
        const int ROW_DATASIZE_BASE = 7;

        //Tables management
        private readonly FormulaPool m_FormulaPool;
        /// <summary>
        /// Owner of the shared byte buffers. It maps m_RowDataPos to an array and to the row's
        /// start and end offsets in it, and it grows, trims or moves the row on request.
        /// </summary>
        [CXXRawPointerMember]
        private readonly RowCollectionImplBin m_Rows;
        //states***********************************************
        private IStringPool m_StringPool;
        //Binary data and row status
        private int m_RowIndex;     //Row index of this RowImplWithVarCellLength instance 
        /// <summary>
        /// A handle understood by the collection, not a byte offset. ExpandRowData, TrimRowData and
        /// SyncPosition can all relocate the row, so the handle is reassigned from each of their
        /// results.
        /// </summary>
        private int m_RowDataPos;   //Address to row binary data
        private int m_RowStartPos;  //Start position in Data of this row
        private int m_RowEndPos;    //The "cached" end position of this row.
                                    //The exact end of row data may less than the cached value
                                    //But this end never be larger than the end of the binary data
        private int m_CellEndPos;   //Offset of byte following last cell element
                                    //Initialized in InitCellAccess and only updated in AppendCells and RemoveCells
        private byte m_Size;
        /// <summary>
        /// The collection may replace this array whenever the row is grown, trimmed or resynced.
        /// Any position computed before such a call must be corrected by the offset the call
        /// reports.
        /// </summary>
        private byte[] m_Data;      //Byte array for data of this row

        //Offset addresses of cell data to m_RowStartPos
        //Initialized in InitCellAccess and do updates in all modification methods
        private IntArrayList m_CellPos;
        /// <summary>
        /// Copy of the header's sync byte as this instance last saw it. SyncData compares it with
        /// the byte in the buffer, and a mismatch means the row's structure changed elsewhere, so
        /// the parsed offsets are dropped. MarkSync raises both copies together, so this instance
        /// never invalidates its own state.
        /// </summary>
        private byte m_SyncValue;
        //A buffer for saving data for a new/updated cell
        //Used to avoid creating temp instance for CellData
        private byte[] m_CellDataBuffer = new byte[CELL_MAX_SIZE];
        internal RowCollectionImplBin Rows
        {
            get { return m_Rows; }
        }
        internal byte[] Data
        {
            get { return m_Data; }
        }
        internal int RowDataPos
        {
            get { return m_RowDataPos; }
        }
        /// <summary>
        /// When offsets have not been parsed yet (-1), the end is computed from the header's cached
        /// size, or by a scan, instead of running a full InitCellAccess.
        /// </summary>
        internal int CellEndPos
        {
            get { return m_CellEndPos < 0 ? GetCellEndPos(m_Data, m_RowStartPos, m_RowEndPos) : m_CellEndPos; }
        }
        internal int RowDataStartPos
        {
            get { return m_RowStartPos; }
        }
        internal int RowDataEndPos
        {
            get { return m_RowEndPos; }
        }
        /// <summary>
        /// Opens the row at rowDataPos with no parsed cells. The row number is the collection's
        /// base for this buffer plus the low five bits (MASK_ROW_SN) of the index byte; for
        /// example, base 64 and index byte 0x03 give row 67.
        /// </summary>
        public RowImplWithVarCellLength(RowCollectionImplBin rows, int rowDataPos, IStringPool stringPool, FormulaPool formulaPool)
        {
            this.m_StringPool = stringPool;
            this.m_FormulaPool = formulaPool;
            this.m_Rows = rows;

            this.m_RowDataPos = rowDataPos;
            InitRowInfo();

            this.m_CellEndPos = -1;

            this.m_RowIndex = rows.GetRowIndexBase(this.m_Data) + (this.m_Data[this.m_RowStartPos + ROW_INDEX_OFFSET] & MASK_ROW_SN);
        }
        /// <summary>
        /// Rebuilds an instance from the array produced by GetCacheData, so no reparse is needed.
        /// The last slot is the row data handle, the one before it the row index, the one before
        /// that the cell end, and all earlier slots are cell offsets.
        /// </summary>
        public RowImplWithVarCellLength(RowCollectionImplBin rows, IStringPool stringPool, FormulaPool formulaPool, object cachedData)
        {
            this.m_StringPool = stringPool;
            this.m_FormulaPool = formulaPool;
            this.m_Rows = rows;

            int[] cells = (int[])cachedData;
            this.m_RowDataPos = cells[cells.Length - 1];
            InitRowInfo();

            this.m_RowIndex = cells[cells.Length - 2];
            this.m_CellEndPos = cells[cells.Length - 3];
            // The list takes the first Length - 3 entries as its cell offsets.
            this.m_CellPos = new IntArrayList(cells, cells.Length - 3);
        }
        /// <summary>
        /// Fetches the buffer and the row's byte range from the collection. It also caches the sync
        /// counter and the size byte, which SyncData later compares against the buffer.
        /// </summary>
        private void InitRowInfo()
        {
            this.m_Data = m_Rows.GetRowData(m_RowDataPos, false);
            this.m_RowStartPos = (int)m_Rows.GetRowDataStartPosition(m_RowDataPos, this.m_Data);
            this.m_RowEndPos = (int)m_Rows.GetRowDataEndPosition(m_RowDataPos, this.m_Data);
            m_SyncValue = this.m_Data[m_RowStartPos + ROW_SYN_OFFSET];
            this.m_Size = this.m_Data[this.m_RowStartPos + ROW_DATASIZE_OFFSET];
        }
        /// <summary>
        /// Only the pool reference changes; the string indexes stored in the cells are not
        /// rewritten.
        /// </summary>
        public override void OnStringPoolChanged(IStringPool np)
        {
            this.m_StringPool = np;
        }
        #region Low level cell data access methods
        /// <summary>
        /// Header length is 6 fixed bytes, plus 1 or 2 height bytes, plus 0 to 3 format bytes. For
        /// example, type byte 0x0C gives 6 + 2 + 1 = 9, so the first cell starts at m_RowStartPos +
        /// 9.
        /// </summary>
        private int GetRowHeaderSize()
        {
            byte rowOption = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
            return ROW_DATA_OFFSET
                + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2)
                + ((rowOption & MASK_ROW_XF) >> 3);
        }
        /// <summary>
        /// Same calculation for a buffer not wrapped in an instance; the static verification and
        /// printing helpers use it.
        /// </summary>
        private static int GetRowHeaderSize(byte[] data, int startPos)
        {
            byte rowOption = data[startPos + ROW_TYPE_OFFSET];
            return ROW_DATA_OFFSET
                + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2)
                + ((rowOption & MASK_ROW_XF) >> 3);
        }

        /// <summary>
        /// Walks the cell records from the end of the header and adds each start offset to
        /// m_CellPos. It stops at a zero flag byte or at the row's end, and the stop position
        /// becomes m_CellEndPos. That value stays non-negative, marking the offsets as valid, until
        /// SyncData discards them. Every accessor calls this method first whenever m_CellEndPos is
        /// -1.
        /// </summary>
        private void InitCellAccess()
        {
            if (this.m_CellPos == null)
            {
                // The first allocation guesses one cell per 7 bytes of the row range, and never
                // fewer than 10 entries.
                this.m_CellPos = new IntArrayList(Math.Max((int)(m_RowEndPos - this.m_RowStartPos) / CELL_RAW_SIZE, 10));
            }
            else
            {
                this.m_CellPos.Reset();
            }
            int dataPos = (int)this.m_RowStartPos + GetRowHeaderSize();
            this.m_CellEndPos = m_RowEndPos;
            // A zero flag cannot start a real cell, because ValueToBin always sets a nonzero type
            // code, so a zero ends the loop. When the records fill the range exactly there is no
            // terminator, and the range end stops the walk instead.
            while (dataPos < m_RowEndPos)
            {
                if (this.m_Data[dataPos] == 0)
                {
                    break;
                }
                this.m_CellPos.Add(dataPos);
                dataPos += (int)GetCellSize(dataPos);
            }
            this.m_CellEndPos = dataPos;
        }
        /// <summary>
        /// Cell size is the format byte count, plus 2 or 3 for the flag and a one- or two-byte
        /// column, plus the value bytes. For example, flag 0x09 (one format byte, one-byte column,
        /// one-byte positive integer) gives 1 + 2 + 1 = 4. A zero flag gives 0.
        /// </summary>
        private int GetCellSize(int cellPos)
        {
            if (this.m_Data[cellPos] == 0)
            {
                return 0;
            }
            byte cellFlag = m_Data[cellPos];
            return (cellFlag & MASK_CELL_XF)
                + ((cellFlag & MASK_CELL_INDEX) == 0 ? 2 : 3)
                + GetValueSize(cellFlag & MASK_VALUE_TYPE);
        }
        /// <summary>
        /// Columns are stored high byte first. With bit 2 set, the bytes 0x01 0x2C read as column
        /// 300.
        /// </summary>
        private static int GetCellId(byte[] data, int cellPos)
        {
            return (data[cellPos] & MASK_CELL_INDEX) == 0
                ? data[cellPos + 1]
                : (data[cellPos + 1] << 8) | data[cellPos + 2];
        }
        /// <summary>
        /// Static twin of GetCellSize, for buffers outside an instance.
        /// </summary>
        private static int GetCellSize(byte[] data, int cellPos)
        {
            if (data[cellPos] == 0)
            {
                return 0;
            }
            byte cellFlag = data[cellPos];
            return (cellFlag & MASK_CELL_XF)
                + ((cellFlag & MASK_CELL_INDEX) == 0 ? 2 : 3)
                + GetValueSize(cellFlag & MASK_VALUE_TYPE);
        }
        /// <summary>
        /// Value bytes follow the flag, the column and the format bytes. The offset therefore skips
        /// 2 or 3 bytes plus the format byte count.
        /// </summary>
        private int GetValuePosition(int cellPos)
        {
            byte cellFlag = m_Data[cellPos];
            return cellPos
                + (cellFlag & MASK_CELL_XF)
                + ((cellFlag & MASK_CELL_INDEX) == 0 ? 2 : 3);
        }

        /// <summary>
        /// Maps a masked value type code to its byte count. Null, bool and error codes, and any
        /// unknown code, take 0 bytes. These counts must agree with what ValueToBin writes, since
        /// every walk over the records depends on them.
        /// </summary>
        private static int GetValueSize(int type)
        {
            switch (type)
            {
                case VALUE_TYPE_DOUBLE:
                    return 8;
                case VALUE_TYPE_RK:
                case VALUE_TYPE_STRING_4:
                case VALUE_TYPE_STRING_PH_4:
                case VALUE_TYPE_META_4:
                case VALUE_TYPE_FORMULA_4:
                    return 4;
                case VALUE_TYPE_STRING_3:
                case VALUE_TYPE_STRING_PH_3:
                    return 3;
                case VALUE_TYPE_INT_POSITIVE_2:
                case VALUE_TYPE_INT_NEGATIVE_2:
                case VALUE_TYPE_STRING_2:
                case VALUE_TYPE_STRING_PH_2:
                case VALUE_TYPE_FORMULA_2:
                case VALUE_TYPE_META_2:
                    return 2;
                case VALUE_TYPE_INT_POSITIVE_1:
                case VALUE_TYPE_INT_NEGATIVE_1:
                case VALUE_TYPE_STRING_1:
                case VALUE_TYPE_STRING_PH_1:
                case VALUE_TYPE_FORMULA_1:
                case VALUE_TYPE_META_1:
                    return 1;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Smallest number of big-endian bytes that holds a non-negative value; for example, 300
        /// needs 2 bytes and 70000 needs 3.
        /// </summary>
        private static int GetIntValueSize(int value)
        {
            if (value > 0xFFFFFF)
            {
                return 4;
            }
            if (value > 0xFFFF)
            {
                return 3;
            }
            if (value > 0xFF)
            {
                return 2;
            }
            return 1;
        }
        /// <summary>
        /// Encodes a whole cell at offset in an external buffer and returns its total size. The
        /// flag, column and format bytes come first, then the value bytes. The flag byte at offset
        /// is filled by both steps, with the value type ORed in last.
        /// </summary>
        private int CellDataToBin(CellData data, int cellPos, int fields, byte[] buffer, int offset)
        {
            int size = ToBinWithoutValue(data, cellPos, fields, buffer, offset);
            return size + ValueToBin(data, buffer, offset, offset + size);
        }
        /// <summary>
        /// Same encoding, but into the reusable m_CellDataBuffer of 14 bytes. Its content is only
        /// valid until the next call that uses the buffer, so callers copy it into m_Data right
        /// away.
        /// </summary>
        private int ToDataBuffer(CellData data, int cellPos, int fields)
        {
            int size = ToBinWithoutValue(data, cellPos, fields, this.m_CellDataBuffer, 0);
            return size + ValueToBin(data, this.m_CellDataBuffer, 0, size);
        }
        /// <summary>
        /// Writes the flag's format and column bits, plus the column and format bytes; the value
        /// type bits are left for ValueToBin. Parts not named in fields are copied from the
        /// existing cell whose index in m_CellPos is cellPos, so cellPos is only read when a part
        /// is missing. Returns the byte count including the flag.
        /// </summary>
        private int ToBinWithoutValue(CellData data, int cellPos, int fields, byte[] buffer, int offset)
        {
            // Stays -1 unless existing bytes must be copied; in that case it points at the first
            // byte to copy.
            int xfPos = -1;
            int dataPos = offset + 1; //First byte is cell flag
            byte srcFlag = 0;
            byte cellFlag = 0;
            if ((fields & CellData.FIELD_COLUMN) != 0)
            {
                // A column above 255 needs two bytes and sets MASK_CELL_INDEX; column 300, for
                // example, is written as 0x01 0x2C.
                if (data.Column > 255)
                {
                    cellFlag |= MASK_CELL_INDEX;
                    SetIntValue2(buffer, dataPos, (int)data.Column);
                    dataPos += 2;
                }
                else
                {
                    buffer[dataPos++] = (byte)data.Column;
                }
                // The column comes from data but the old format is kept, so xfPos skips the
                // existing flag and column to reach the old format bytes.
                if ((fields & CellData.FIELD_XFINDEX) == 0)
                {
                    xfPos = m_CellPos[cellPos];
                    srcFlag = m_Data[xfPos];
                    xfPos += (srcFlag & MASK_CELL_INDEX) != 0 ? 3 : 2;
                }
            }
            else
            {
                // The column is kept: its one or two bytes are copied from the existing cell,
                // which leaves xfPos on the old format bytes for the branch below.
                xfPos = m_CellPos[cellPos];
                srcFlag = m_Data[xfPos];
                xfPos++;
                if ((srcFlag & MASK_CELL_INDEX) != 0)
                {
                    cellFlag |= MASK_CELL_INDEX;
                    buffer[dataPos++] = m_Data[xfPos++];
                    buffer[dataPos++] = m_Data[xfPos++];
                }
                else
                    buffer[dataPos++] = m_Data[xfPos++];
            }
            if ((fields & CellData.FIELD_XFINDEX) != 0)
            {
                // Format indexes are stored minus 15, so 15 and any lower value store no bytes and
                // leave the count bits at 0. For example, XfIndex 20 stores one byte, 5, with
                // count 1, and XfIndex 400 stores 385 in two bytes.
                int xfIndex = data.XfIndex - 15;
                if (xfIndex > -1)
                {
                    if (xfIndex <= 0xFF)
                    {
                        cellFlag |= 0x01;
                        buffer[dataPos++] = (byte)xfIndex;
                    }
                    else if (xfIndex < 0xFFFF)
                    {
                        cellFlag |= 0x02;
                        SetIntValue2(buffer, dataPos, xfIndex);
                        dataPos += 2;
                    }
                    else
                    {
                        cellFlag |= 0x03;
                        SetIntValue3(buffer, dataPos, xfIndex);
                        dataPos += 3;
                    }
                }
            }
            else
            {
                // The old format bytes are copied unchanged and keep their count bits; a count of
                // 0 copies nothing.
                switch (srcFlag & MASK_CELL_XF)
                {
                    case 1:
                        cellFlag |= 0x01;
                        buffer[dataPos++] = m_Data[xfPos++];
                        break;
                    case 2:
                        cellFlag |= 0x02;
                        buffer[dataPos++] = m_Data[xfPos++];
                        buffer[dataPos++] = m_Data[xfPos++];
                        break;
                    case 3:
                        cellFlag |= 0x03;
                        buffer[dataPos++] = m_Data[xfPos++];
                        buffer[dataPos++] = m_Data[xfPos++];
                        buffer[dataPos++] = m_Data[xfPos++];
                        break;
                }
            }
            // The flag is written last, because its bits depend on all the choices above.
            buffer[offset] = cellFlag;
            return dataPos - offset;
        }
        /// <summary>
        /// ORs the type code for celldata.RawType into the flag at flagPos, writes the value bytes
        /// from offset, and returns how many bytes were written. Any raw type or error code not
        /// handled here falls through to VALUE_TYPE_NULL with no value bytes.
        /// </summary>
        private static int ValueToBin(CellData celldata, byte[] buffer, int flagPos, int offset)
        {
            switch (celldata.RawType)
            {
                case RawCellValueType.Double:
                    buffer[flagPos] |= VALUE_TYPE_DOUBLE;
                    // Doubles keep their full 64-bit pattern and are written low byte first,
                    // unlike the high-byte-first indexes used elsewhere in the record.
                    long longValue = BitConverter.DoubleToInt64Bits((double)celldata.Value);
                    buffer[offset] = (byte)(longValue & 0xFF);
                    buffer[offset + 1] = (byte)((longValue >> 8) & 0xFF);
                    buffer[offset + 2] = (byte)((longValue >> 16) & 0xFF);
                    buffer[offset + 3] = (byte)((longValue >> 24) & 0xFF);
                    buffer[offset + 4] = (byte)((longValue >> 32) & 0xFF);
                    buffer[offset + 5] = (byte)((longValue >> 40) & 0xFF);
                    buffer[offset + 6] = (byte)((longValue >> 48) & 0xFF);
                    buffer[offset + 7] = (byte)(longValue >> 56);
                    return 8;
                case RawCellValueType.RK:
                    int rk = (int)celldata.Value;
                    // An RK whose two low bits are 2 holds an integer in its upper 30 bits (rk >>
                    // 2), and such integers are stored in one or two bytes when they fit. For
                    // example, rk 30 gives 7, stored as one byte under VALUE_TYPE_INT_POSITIVE_1;
                    // rk -10 gives -3, stored as 253 under VALUE_TYPE_INT_NEGATIVE_1.
                    if ((rk & 0x03) == 2)
                    {
                        int fv = rk >> 2;
                        if (fv < 0)
                        {
                            // Values from -256 to -1 are stored as value + 256, and values from
                            // -65535 to -257 as value + 65536. Anything lower falls through to the
                            // four-byte RK form.
                            if (fv > -257)
                            {
                                buffer[flagPos] |= VALUE_TYPE_INT_NEGATIVE_1;
                                buffer[offset] = (byte)(fv + 256);
                                return 1;
                            }
                            if (fv > -65536)
                            {
                                buffer[flagPos] |= VALUE_TYPE_INT_NEGATIVE_2;
                                SetIntValue2(buffer, offset, fv + 65536);
                                return 2;
                            }
                        }
                        else//fv > -1
                        {
                            if (fv <= 0xFF)
                            {
                                buffer[flagPos] |= VALUE_TYPE_INT_POSITIVE_1;
                                buffer[offset] = (byte)fv;
                                return 1;
                            }
                            if (fv <= 0xFFFF)
                            {
                                buffer[flagPos] |= VALUE_TYPE_INT_POSITIVE_2;
                                SetIntValue2(buffer, offset, fv);
                                return 2;
                            }
                        }
                    }
                    // All other RK values, including integers too large for two bytes, keep all
                    // four bytes, written low byte first. They are read back with
                    // BitConverter.ToInt32.
                    buffer[flagPos] |= VALUE_TYPE_RK;
                    buffer[offset] = (byte)(rk & 0xFF);
                    buffer[offset + 1] = (byte)((rk >> 8) & 0xFF);
                    buffer[offset + 2] = (byte)((rk >> 16) & 0xFF);
                    buffer[offset + 3] = (byte)((rk >> 24) & 0xFF);
                    return 4;
                case RawCellValueType.String:
                    // Strings store their pool index in one to four bytes, chosen by its
                    // magnitude. IsPh selects the _PH codes instead of the plain ones. For
                    // example, index 1000 takes two bytes under VALUE_TYPE_STRING_2.
                    int index = ((RefString)celldata.Value).Index;
                    if (index < 0xFF)
                    {
                        buffer[flagPos] |= (byte)(celldata.IsPh ? VALUE_TYPE_STRING_PH_1 : VALUE_TYPE_STRING_1);
                        buffer[offset] = (byte)index;
                        return 1;
                    }
                    if (index <= 0xFFFF)
                    {
                        buffer[flagPos] |= (byte)(celldata.IsPh ? VALUE_TYPE_STRING_PH_2 : VALUE_TYPE_STRING_2);
                        SetIntValue2(buffer, offset, index);
                        return 2;
                    }
                    if (index <= 0xFFFFFF)
                    {
                        buffer[flagPos] |= (byte)(celldata.IsPh ? VALUE_TYPE_STRING_PH_3 : VALUE_TYPE_STRING_3);
                        SetIntValue3(buffer, offset, index);
                        return 3;
                    }
                    buffer[flagPos] |= (byte)(celldata.IsPh ? VALUE_TYPE_STRING_PH_4 : VALUE_TYPE_STRING_4);
                    SetIntValue4(buffer, offset, index);
                    return 4;
                case RawCellValueType.Formula:
                    // Formulas store their index into m_FormulaPool.Table in one, two or four
                    // bytes; there is no three-byte formula code.
                    index = ((FormulaCell)celldata.Value).Index;
                    if (index < 0xFF)
                    {
                        buffer[flagPos] |= VALUE_TYPE_FORMULA_1;
                        buffer[offset] = (byte)index;
                        return 1;
                    }
                    if (index <= 0xFFFF)
                    {
                        buffer[flagPos] |= VALUE_TYPE_FORMULA_2;
                        SetIntValue2(buffer, offset, index);
                        return 2;
                    }
                    buffer[flagPos] |= VALUE_TYPE_FORMULA_4;
                    SetIntValue4(buffer, offset, index);
                    return 4;
                case RawCellValueType.Meta:
                    // Metadata cells store VM minus 1, which GetValueByPosition and
                    // ValueToCellData add back; VM 1, for example, is stored as byte 0.
                    int vm = ((CellRichValue)celldata.Value).VM - 1;
                    if (vm < 0xFF)
                    {
                        buffer[flagPos] |= VALUE_TYPE_META_1;
                        buffer[offset] = (byte)vm;
                        return 1;
                    }
                    if (vm <= 0xFFFF)
                    {
                        buffer[flagPos] |= VALUE_TYPE_META_2;
                        SetIntValue2(buffer, offset, vm);
                        return 2;
                    }
                    buffer[flagPos] |= VALUE_TYPE_META_4;
                    SetIntValue4(buffer, offset, vm);
                    return 4;
                case RawCellValueType.Bool:
                    // Bools and errors are encoded entirely in the type code, so no value bytes
                    // follow.
                    buffer[flagPos] |= (byte)(((bool)celldata.Value) ? VALUE_TYPE_BOOL_TRUE : VALUE_TYPE_BOOL_FALSE);
                    return 0;
                case RawCellValueType.Error:
                    switch ((byte)celldata.Value)
                    {
                        case FormulaNodeError.DIV:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_DIV;
                            return 0;
                        case FormulaNodeError.NA:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_NA;
                            return 0;
                        case FormulaNodeError.NAME:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_NAME;
                            return 0;
                        case FormulaNodeError.NULL:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_NULL;
                            return 0;
                        case FormulaNodeError.NUM:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_NUM;
                            return 0;
                        case FormulaNodeError.REF:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_REF;
                            return 0;
                        case FormulaNodeError.VALUE:
                            buffer[flagPos] |= VALUE_TYPE_ERROR_VALUE;
                            return 0;
                    }
                    break;
            }
            buffer[flagPos] |= VALUE_TYPE_NULL;
            return 0;
        }
        /// <summary>
        /// Reads a big-endian integer of count bytes from m_Data. A count of 0, or anything outside
        /// 1 to 4, gives -1, which the format readers treat as "no stored format index".
        /// </summary>
        private int GetIntValue(int dataPos, int count)
        {
            switch (count)
            {
                case 1:
                    return m_Data[dataPos] & 0xFF;
                case 2:
                    return (m_Data[dataPos] << 8) | m_Data[dataPos + 1];
                case 3:
                    return (m_Data[dataPos] << 16) | (m_Data[dataPos + 1] << 8) | m_Data[dataPos + 2];
                case 4:
                    return ((m_Data[dataPos]) << 24) | (m_Data[dataPos + 1] << 16)
                        | (m_Data[dataPos + 2] << 8) | m_Data[dataPos + 3];
            }
            return -1;
        }
        /// <summary>
        /// Big-endian writers for any buffer; they match the readers in this region.
        /// </summary>
        private static void SetIntValue2(byte[] data, int dataPos, int value)
        {
            data[dataPos] = (byte)(value >> 8);
            data[dataPos + 1] = (byte)(value & 0xFF);
        }
        private static void SetIntValue3(byte[] data, int dataPos, int value)
        {
            data[dataPos] = (byte)(value >> 16);
            data[dataPos + 1] = (byte)((value >> 8) & 0xFF);
            data[dataPos + 2] = (byte)(value & 0xFF);
        }
        private static void SetIntValue4(byte[] data, int dataPos, int value)
        {
            data[dataPos] = (byte)(value >> 24);
            data[dataPos + 1] = (byte)((value >> 16) & 0xFF);
            data[dataPos + 2] = (byte)((value >> 8) & 0xFF);
            data[dataPos + 3] = (byte)(value & 0xFF);
        }
        /// <summary>
        /// Writes value into m_Data with the given byte count, high byte first. A count of 0 writes
        /// nothing, which is how a removed format index stays absent.
        /// </summary>
        private void SetIntValue(int dataPos, int value, int newCount)
        {
            switch (newCount)
            {
                case 1:
                    m_Data[dataPos] = (byte)value;
                    break;
                case 2:
                    SetIntValue2(dataPos, value);
                    break;
                case 3:
                    SetIntValue3(dataPos, value);
                    break;
                case 4:
                    SetIntValue4(dataPos, value);
                    break;
            }
        }
        /// <summary>
        /// Static twin of the count-based reader above, for buffers outside an instance.
        /// </summary>
        private static int GetIntValue(byte[] data, int dataPos, int count)
        {
            switch (count)
            {
                case 1:
                    int value = data[dataPos] & 0xFF;
                    return value;
                case 2:
                    return (data[dataPos] << 8) | data[dataPos + 1];
                case 3:
                    return (data[dataPos] << 16) | (data[dataPos + 1] << 8) | data[dataPos + 2];
                case 4:
                    return ((data[dataPos]) << 24) | (data[dataPos + 1] << 16)
                        | (data[dataPos + 2] << 8) | data[dataPos + 3];
            }
            return -1;
        }
        /// <summary>
        /// Fixed-width big-endian accessors on m_Data. The caller must already have made room for
        /// the chosen width.
        /// </summary>
        private int GetIntValue2(int dataPos)
        {
            return (m_Data[dataPos] << 8) | m_Data[dataPos + 1];
        }
        private void SetIntValue2(int dataPos, int value)
        {
            m_Data[dataPos] = (byte)(value >> 8);
            m_Data[dataPos + 1] = (byte)(value & 0xFF);
        }
        private int GetIntValue3(int dataPos)
        {
            return (m_Data[dataPos] << 16) | (m_Data[dataPos + 1] << 8) | m_Data[dataPos + 2];
        }
        private void SetIntValue3(int dataPos, int value)
        {
            m_Data[dataPos] = (byte)(value >> 16);
            m_Data[dataPos + 1] = (byte)((value >> 8) & 0xFF);
            m_Data[dataPos + 2] = (byte)(value & 0xFF);
        }
        private int GetIntValue4(int dataPos)
        {
            return ((m_Data[dataPos]) << 24) | (m_Data[dataPos + 1] << 16)
                | (m_Data[dataPos + 2] << 8) | m_Data[dataPos + 3];
        }
        private void SetIntValue4(int dataPos, int value)
        {
            m_Data[dataPos] = (byte)(value >> 24);
            m_Data[dataPos + 1] = (byte)((value >> 16) & 0xFF);
            m_Data[dataPos + 2] = (byte)((value >> 8) & 0xFF);
            m_Data[dataPos + 3] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// The same big-endian writers, aimed at m_CellDataBuffer, which UpdateRowProperties uses
        /// as scratch space while it rebuilds the height and format bytes.
        /// </summary>
        private void SetBufferIntValue2(int dataPos, int value)
        {
            m_CellDataBuffer[dataPos] = (byte)(value >> 8);
            m_CellDataBuffer[dataPos + 1] = (byte)(value & 0xFF);
        }
        private void SetBufferIntValue3(int dataPos, int value)
        {
            m_CellDataBuffer[dataPos] = (byte)(value >> 16);
            m_CellDataBuffer[dataPos + 1] = (byte)((value >> 8) & 0xFF);
            m_CellDataBuffer[dataPos + 2] = (byte)(value & 0xFF);
        }
        private void SetBufferIntValue4(int dataPos, int value)
        {
            m_CellDataBuffer[dataPos] = (byte)(value >> 24);
            m_CellDataBuffer[dataPos + 1] = (byte)((value >> 16) & 0xFF);
            m_CellDataBuffer[dataPos + 2] = (byte)((value >> 8) & 0xFF);
            m_CellDataBuffer[dataPos + 3] = (byte)(value & 0xFF);
        }

        #endregion

        #region Util methods
        /// <summary>
        /// Raises the header's sync byte and the cached copy together; the byte wraps from 255 to
        /// 0. Other instances of the same row see the mismatch in SyncData and discard their parsed
        /// offsets, so every change that moves cell bytes must call this.
        /// </summary>
        private void MarkSync()
        {
            this.m_Data[m_RowStartPos + ROW_SYN_OFFSET]++;
            m_SyncValue++;
        }
        /// <summary>
        /// Rewrites the cached size byte from m_CellEndPos, capped at 255, and writes the zero
        /// terminator after the last cell when space remains. For example, with m_RowStartPos 100
        /// and m_CellEndPos 130 the byte becomes 130 - 100 - 6 - 1 = 23, and GetCellEndPos later
        /// gives back 100 + 7 + 23 = 130.
        /// </summary>
        private void OnDataEndChanged()
        {
            this.m_Size = (byte)Math.Min(byte.MaxValue, m_CellEndPos - this.m_RowStartPos - ROW_DATA_OFFSET - 1);
            this.m_Data[this.m_RowStartPos + ROW_DATASIZE_OFFSET] = this.m_Size;
            if (m_CellEndPos < m_RowEndPos)
            {
                m_Data[m_CellEndPos] = 0; //Mark end of cell data loop
            }
        }
        /// <summary>
        /// Grows the row when the spare bytes between m_CellEndPos and m_RowEndPos are fewer than
        /// size. Returns how far the row's bytes moved in the possibly new buffer, or 0 when
        /// nothing changed. Any position a caller holds across this call must be increased by the
        /// result.
        /// </summary>
        private int EnsureBinCapacity(int size)
        {
            if (size > m_RowEndPos - m_CellEndPos)
            {
                m_RowDataPos = m_Rows.ExpandRowData(m_RowDataPos, m_RowStartPos, m_CellEndPos, m_RowEndPos, size, -1);
                return OnBufferChanged();
            }
            return 0;
        }
        /// <summary>
        /// Reloads the buffer after the collection moved the row. Every parsed cell offset,
        /// m_CellEndPos and m_RowStartPos are shifted by the same distance, then the row end is
        /// refreshed and the terminator rewritten. Returns that distance.
        /// </summary>
        private int OnBufferChanged()
        {
            this.m_Data = m_Rows.GetRowData(m_RowDataPos, true);
            int offset = (int)m_Rows.GetRowDataStartPosition(m_RowDataPos, this.m_Data) - this.m_RowStartPos;
            if (offset != 0) //Row data is shifted in buffer
            {
                int[] cellPos = this.m_CellPos.DataBuffer;
                int count = m_CellPos.Count;
                for (int i = 0; i < count; i++)
                {
                    cellPos[i] += offset;
                }
                m_CellEndPos += offset;
                this.m_RowStartPos += offset;
            }
            m_RowEndPos = (int)m_Rows.GetRowDataEndPosition(m_RowDataPos, this.m_Data);
            if (m_CellEndPos < m_RowEndPos)
            {
                m_Data[m_CellEndPos] = 0; //Mark end of cell data loop
            }
            return offset;
        }

        /// <summary>
        /// Opens a gap at dataPos0 (positive shiftSize) or closes one (negative) by moving every
        /// byte from there up to m_CellEndPos. The offsets of cells from index cellPos onward, and
        /// m_CellEndPos, move by shiftSize, and the size byte is rewritten. Pass the index of the
        /// edited cell plus one when the gap lies inside that cell, so its start stays put. Pass
        /// the cell's own index when new bytes go before it. Returns the relocation offset from
        /// EnsureBinCapacity.
        /// </summary>
        private int ShiftBinData(int cellPos, int dataPos0, int shiftSize)
        {
            int dataPos = dataPos0;
            int offset = EnsureBinCapacity(shiftSize);
            dataPos += offset;
            // The move happens after any relocation, so dataPos has already been corrected by
            // offset. For example, shifting 3 bytes at 120 with a cell end of 150 copies 30 bytes
            // to 123.
            Array.Copy(m_Data, dataPos, m_Data, dataPos + shiftSize, this.m_CellEndPos - dataPos);
            if (cellPos < this.m_CellPos.Count)
            {
                int[] cells = this.m_CellPos.DataBuffer;
                int count = this.m_CellPos.Count;
                for (; cellPos < count; cellPos++)
                {
                    cells[cellPos] += shiftSize;
                }
            }
            m_CellEndPos += shiftSize;
            OnDataEndChanged();
            return offset;
        }
        #endregion
        #region Implementation of AbstractRow
        #region ICollector methods
        public override int Count
        {
            // Parses the offsets on first use; the count is the number of records before the
            // terminator.
            get { if (m_CellEndPos < 0) InitCellAccess(); return m_CellPos.Count; }
        }
        /// <summary>
        /// Asks the collection where the row with m_RowIndex now lives. A negative handle is
        /// returned as is, without touching cached state; any other handle is passed to SyncData
        /// for a reload.
        /// </summary>
        public override int Sync()
        {
            this.m_RowDataPos = this.m_Rows.SyncPosition(this.m_RowIndex, this.m_RowDataPos);
            if (m_RowDataPos < 0) return m_RowDataPos;
            SyncData(this.m_RowDataPos);
            return m_RowDataPos;
        }
        public override void SyncData()
        {
            this.Sync();
        }
        /// <summary>
        /// Re-reads the buffer and row range for rowDataPos and decides how much cached state
        /// survives. A changed sync byte drops the parsed offsets and rereads the size and row
        /// index. A changed size byte alone drops the offsets. A pure move only shifts the offsets
        /// already parsed.
        /// </summary>
        public override void SyncData(int rowDataPos)
        {
            m_RowDataPos = rowDataPos;
            this.m_Data = m_Rows.GetRowData(this.m_RowDataPos, true);
            int offset = (int)m_Rows.GetRowDataStartPosition(this.m_RowDataPos, this.m_Data) - m_RowStartPos;
            if (offset != 0) //Row data is moved in buffer
            {
                this.m_RowStartPos += offset;
            }
            m_RowEndPos = (int)m_Rows.GetRowDataEndPosition(this.m_RowDataPos, this.m_Data);
            if (this.m_SyncValue != this.m_Data[m_RowStartPos + ROW_SYN_OFFSET]) //Changed
            {
                this.m_SyncValue = this.m_Data[m_RowStartPos + ROW_SYN_OFFSET];
                this.m_Size = this.m_Data[this.m_RowStartPos + ROW_DATASIZE_OFFSET];
                this.m_RowIndex = this.m_Rows.GetRowIndexBase(this.m_Data) + (this.m_Data[this.m_RowStartPos + ROW_INDEX_OFFSET] & MASK_ROW_SN);
                m_CellEndPos = -1;
                // With m_CellPos set to null, the next InitCellAccess allocates a fresh list sized
                // for the row as it is now.
                m_CellPos = null;
            }
            else if (m_Size != m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET])
            {
                this.m_Size = this.m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET];
                m_CellEndPos = -1;
                m_CellPos = null;
            }
            //ExpandCells/TrimCells may change m_CellEndPos
            //And there are no other reasons to change m_CellEndPos for spare reads
            else if (offset != 0)
            {
                //No data changed
                //only move what we have parsed to correct positions!!!
                if (m_CellEndPos > -1) //Cell data has been parsed
                {
                    // Sync and size bytes both match, so only the row's place in the buffer
                    // changed, and every cached offset moves by the same amount.
                    int[] cellPos = this.m_CellPos.DataBuffer;
                    //cellPos count is stable and update values backwards
                    for (int i = this.m_CellPos.Count - 1; i > -1; i--)
                    {
                        cellPos[i] += offset;
                    }
                    this.m_CellEndPos += offset;
                }
            }
        }
        #endregion


        #region ISearchableRecordDataRow

        /// <summary>
        /// Returns the index whose column equals column, or -(insertion index) - 1 when no cell has
        /// it, searching the whole row. An empty row gives -1.
        /// </summary>
        public override int GetPosition(int column)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (this.m_CellPos.Count < 1)
            {
                return -1;
            }
            return GetPosition(column, -1, -1);
        }
        /// <summary>
        /// Starts from a hint index, clamped into range. Because columns strictly increase, the
        /// target lies at most (column - id) places from the hint, toward the target, which narrows
        /// the range search. For example, hint 5 holding column 20 with target 17 searches indexes
        /// 2 to 4.
        /// </summary>
        public override int GetPosition(int column, int rawPos0)
        {
            int rawPos = rawPos0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (this.m_CellPos.Count < 1)
            {
                return -1;
            }
            //Possible bad hit index from find action
            //may exceed the array size
            if (rawPos >= this.m_CellPos.Count)
            {
                rawPos = this.m_CellPos.Count - 1;
            }
            else if (rawPos < 0)
            {
                rawPos = 0;
            }
            int id = this.GetIdByPosition(rawPos);
            if (id == column)
            {
                return rawPos;
            }
            if (id > column)
            {
                if (rawPos == 0)
                {
                    return -1;
                }
                return GetPosition(column, rawPos - (id - column), rawPos - 1);
            }
            else
            {
                // Past the last cell: the insertion point is Count, encoded as -Count - 1.
                if (rawPos == m_CellPos.Count - 1)
                {
                    //Not found, and also no value is greater than the specified value
                    return -m_CellPos.Count - 1;
                }
                return GetPosition(column, rawPos + 1, rawPos + (column - id));
            }
        }
        /// <summary>
        /// Searches indexes lowPos to highPos and encodes a miss as -(insertion index) - 1; a
        /// negative highPos means the last index. Columns rise by at least 1 per cell, so each
        /// probe also caps the window. For example, when index 2 holds column 10 and the target is
        /// 13, the target cannot lie beyond index 5.
        /// </summary>
        public override int GetPosition(int column, int lowPos0, int highPos0)
        {
            int lowPos = lowPos0;
            int highPos = highPos0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            //Possible bad hit index from find action
            //may exceed the array size
            if (lowPos < 0)
            {
                lowPos = 0;
            }
            else if (lowPos >= this.m_CellPos.Count)
            {
                // A lowPos past the end leaves nothing to compare, so the insertion point is
                // Count.
                return -m_CellPos.Count - 1; //No data to compare
            }
            int id = GetIdByPosition(lowPos);
            if (column == id)
            {
                return lowPos;
            }
            if (column < id)
            {
                // The target is below the first column in the window, so it would go at lowPos.
                return -lowPos - 1;
            }
            //Possible bad hit index from find action
            //may exceed the array size
            if (highPos < 0 || highPos >= m_CellPos.Count)
            {
                highPos = this.m_CellPos.Count - 1;
            }
            if (lowPos == highPos)
            {
                // One-cell window whose column is below the target: the insertion point is highPos
                // + 1, encoded as -highPos - 2.
                return -highPos - 2;
            }
            //Quick lower bound estimation
            highPos = Math.Min(highPos, lowPos + (column - id));
            // highPos was just capped at lowPos + (column - id). If that cell is still below the
            // target, the target would go right after it.
            id = GetIdByPosition(highPos);
            if (column == id)
            {
                return highPos;
            }
            if (column > id)
            {
                return -highPos - 2;
            }
            //Quick upper bound estimation
            lowPos = Math.Max(lowPos + 1, highPos - (id - column));
            // lowPos was just raised to highPos - (id - column) by the same spacing rule from the
            // upper side. The cell at highPos is now known to lie above the target, so it leaves
            // the window.
            highPos--;
            //Gap is too small
            if (highPos < lowPos)
            {
                return -lowPos - 1;
            }
            if (highPos == lowPos)
            {
                id = GetIdByPosition(highPos);
                if (column < id)
                {
                    return -highPos - 1;
                }
                if (column == id)
                {
                    return highPos;
                }
                return -highPos - 2;
            }
            // Bisection loop. After each probe the far bound is tightened again by the spacing
            // rule, so runs of consecutive columns end in few probes.
            for (; ; )
            {
                int midPos = (lowPos + highPos) >> 1;
                id = GetIdByPosition(midPos);
                // midPos equal to lowPos means at most two indexes remain; both are tested
                // directly, returning a hit or the encoded insertion point.
                if (midPos == lowPos)
                {
                    if (column == id)
                    {
                        return lowPos;
                    }
                    if (column < id)
                    {
                        return -lowPos - 1;
                    }
                    if (lowPos < highPos)
                    {
                        id = GetIdByPosition(highPos);
                        if (column == id)
                        {
                            return highPos;
                        }
                        if (column < id)
                        {
                            return -highPos - 1;
                        }
                    }
                    return -highPos - 2;
                }
                if (column < id)
                {
                    highPos = midPos - 1;
                    if (highPos == lowPos)
                    {
                        id = GetIdByPosition(lowPos);
                        if (column == id)
                        {
                            return lowPos;
                        }
                        if (column < id)
                        {
                            return -lowPos - 1;
                        }
                        return -midPos - 1;
                    }
                    //Gap is too small
                    lowPos = Math.Max(lowPos, midPos - (id - column));
                }
                else
                {
                    if (column == id)
                    {
                        return midPos;
                    }
                    lowPos = midPos + 1;
                    if (highPos == lowPos)
                    {
                        id = GetIdByPosition(lowPos);
                        if (column == id)
                        {
                            return lowPos;
                        }
                        if (column > id)
                        {
                            return -lowPos - 2;
                        }
                        return -lowPos - 1;
                    }
                    //Gap is too small
                    highPos = Math.Min(highPos, midPos + (column - id));
                }
            }
        }

        public override bool IsValidPosition(int pos)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            // True for any index of a parsed cell, from 0 to Count - 1.
            return ((pos > -1) && (pos < this.m_CellPos.Count));
        }

        /// <summary>
        /// Linear walk from a hint index, for callers that expect the column near position. The
        /// hint is clamped, then the walk steps down or up one cell at a time. A miss returns
        /// -(insertion index) - 1; for example, walking down and meeting a smaller column at index
        /// 3 returns -5, meaning insert at 4.
        /// </summary>
        public override int SyncPosition(int column, int position)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (position < 0)
            {
                position = 0;
            }
            else if (position >= this.m_CellPos.Count)
            {
                if (this.m_CellPos.Count < 1)
                {
                    return -1;
                }
                position = this.m_CellPos.Count - 1;
            }
            int id = GetIdByPosition(position);
            if (column == id)
            {
                return position;
            }
            if (column < id)
            {
                for (; ; )
                {
                    position--;
                    if (position < 0)
                    {
                        return -1;
                    }
                    id = GetIdByPosition(position);
                    if (id == column)
                    {
                        break;
                    }
                    if (id < column)
                    {
                        return -(position + 1) - 1;
                    }
                }
            }
            else
            {
                for (; ; )
                {
                    position++;
                    if (position >= m_CellPos.Count)
                    {
                        return -m_CellPos.Count - 1;
                    }
                    id = GetIdByPosition(position);
                    if (id == column)
                    {
                        break;
                    }
                    if (id > column)
                    {
                        return -(position + 1);
                    }
                }
            }
            return position;
        }

        #endregion
        #region ISparseRecordDataRow
        /// <summary>
        /// Steps to the neighbouring index. Backwards, a negative position starts from the last
        /// cell, and index 0 steps to -1. Forwards, a negative position gives the first cell (or -1
        /// when the row is empty), and running past the end returns -Count - 1.
        /// </summary>
        public override int GetAdjacentPosition(int position0, bool reversed)
        {
            int position = position0;
            if (reversed)
            {
                if (position < 0)
                {
                    if (m_CellEndPos < 0)
                    {
                        InitCellAccess();
                    }
                    return (this.m_CellPos.Count - 1);
                }
                return position - 1;
            }
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (position < 0)
            {
                return (this.m_CellPos.Count > 0 ? 0 : -1);
            }
            position++;
            if (position >= m_CellPos.Count)
            {
                return -m_CellPos.Count - 1;
            }
            return position;
        }
        public override IPositionEnumerator GetPositionEnumerator()
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            // Covers every index from 0 to Count - 1, one step at a time, with -1 passed for both
            // bounding ids.
            return new EquidistanceCellsDataPositionEnumeratorForward(this, -1, 0, -1, this.m_CellPos.Count - 1, 1);
        }
        /// <summary>
        /// A negative start or end position means the first or last cell and passes -1 as the
        /// matching id; otherwise the id is read from that cell. reversed selects the backward
        /// enumerator over the same range.
        /// </summary>
        public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition0, int endPosition0, bool reversed)
        {
            int startPosition = startPosition0;
            int endPosition = endPosition0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int startId;
            if (startPosition < 0)
            {
                startPosition = 0;
                startId = -1;
            }
            else
            {
                startId = GetIdByPosition(startPosition);
            }
            int endId;
            if (endPosition < 0)
            {
                endPosition = this.m_CellPos.Count - 1;
                endId = -1;
            }
            else
            {
                endId = GetIdByPosition(endPosition);
            }
            if (reversed)
            {
                return new EquidistanceCellsDataPositionEnumeratorBackward(this, startId, startPosition, endId, endPosition, 1);
            }
            return new EquidistanceCellsDataPositionEnumeratorForward(this, startId, startPosition, endId, endPosition, 1);
        }
        public override IPositionEnumerator GetPositionEnumeratorBetween(int startId, int startPosition, int endId, int endPosition, bool reversed)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (reversed)
            {
                return new EquidistanceCellsDataPositionEnumeratorBackward(this, startId, startPosition, endId, endPosition, 1);
            }
            return new EquidistanceCellsDataPositionEnumeratorForward(this, startId, startPosition, endId, endPosition, 1);
        }
        public override int GetSequencePosition(int index)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            // Sequence number and position are the same here, since stored cells occupy
            // consecutive indexes with no gaps.
            return index;
        }
        public override int GetPositionSequence(int pos)
        {
            return pos;
        }
        /// <summary>
        /// Current cells plus how many more are sure to fit in the spare bytes, assuming the
        /// largest 14-byte record; for example, 40 spare bytes add 2.
        /// </summary>
        public override int Capacity
        {
            get
            {
                if (m_CellEndPos < 0)
                {
                    InitCellAccess();
                }
                return this.m_CellPos.Count + ((this.m_RowEndPos - m_CellEndPos) / CELL_MAX_SIZE);
            }
        }
        /// <summary>
        /// Reserves 14 bytes for each missing cell, the largest record size, so later inserts up to
        /// cellCount cannot need to grow the row. A count at or below Count does nothing.
        /// </summary>
        public override void EnsureCapacity(int cellCount)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (cellCount <= this.m_CellPos.Count)
            {
                return;
            }
            EnsureBinCapacity((cellCount - this.m_CellPos.Count) * CELL_MAX_SIZE);
        }
        /// <summary>
        /// A negative count removes backwards, ending at position, where a negative position means
        /// the last cell. For example, Remove(4, -2) removes indexes 3 and 4, and Remove(4, 2)
        /// removes 4 and 5.
        /// </summary>
        public override void Remove(int position0, int count)
        {
            int position = position0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (count < 0)
            {
                if (position < 0)
                {
                    position = this.m_CellPos.Count - 1;
                }
                RemoveBetweenPosition(((position + count) + 1), position);
            }
            else
            {
                if (position < 0)
                {
                    position = 0;
                }
                RemoveBetweenPosition(position, ((position + count) - 1));
            }
        }
        /// <summary>
        /// Removes the cells from startPosition through endPosition inclusive and returns how many
        /// went. A negative start means from the first cell; a negative end means through the last.
        /// The end is turned into an exclusive index, so an end at or past Count already means "to
        /// the end".
        /// </summary>
        public override int RemoveBetweenPosition(int startPosition0, int endPosition0)
        {
            int startPosition = startPosition0;
            int endPosition = endPosition0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (startPosition < 0)
            {
                if (endPosition < 0)
                {
                    endPosition = this.m_CellPos.Count;
                }
                startPosition = 0;
            }
            else if (endPosition < 0)
            {
                endPosition = this.m_CellPos.Count;
            }
            else if (endPosition < this.m_CellPos.Count)
            {
                endPosition++;
            }
            if (startPosition == endPosition)
            {
                return 0;
            }
            if (endPosition < this.m_CellPos.Count)
            {
                // Later cells slide down over the removed bytes. For example, removing indexes 1
                // and 2 of 5 cells moves cells 3 and 4 back by pos[3] - pos[1] bytes.
                ShiftBinData(endPosition, m_CellPos[endPosition], m_CellPos[startPosition] - m_CellPos[endPosition]);
            }
            else
            {
                // Removing the tail needs no byte moves; the end simply drops back to where the
                // first removed cell started.
                m_CellEndPos = m_CellPos[startPosition];
            }
            // ShiftBinData has already corrected the entries from endPosition on, so dropping the
            // removed entries leaves the list consistent.
            this.m_CellPos.RemoveAt(startPosition, endPosition - startPosition);
            OnDataEndChanged();
            MarkSync();
            return endPosition - startPosition;
        }
        /// <summary>
        /// Counts the indexes in an inclusive range, using the same rule that a negative bound
        /// means an open end. An end beyond Count is not clamped.
        /// </summary>
        public override int GetCountBetweenPosition(int startPosition, int endPosition)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (startPosition < 0)
            {
                if (endPosition < 0)
                {
                    return this.m_CellPos.Count;
                }
                startPosition = 0;
            }
            else if (endPosition < 0)
            {
                return (this.m_CellPos.Count - startPosition);
            }
            return ((endPosition - startPosition) + 1);
        }
        /// <summary>
        /// Removes all cells. When initCellCapacity is 0 or more, it also trims the row's spare
        /// room to that many 14-byte cells. initCellData is where cell data starts: the first
        /// parsed cell, or the end of the header.
        /// </summary>
        public override void Clear(int initCellCapacity)
        {
            //Reset buffer limitation
            int initCellData;
            if (m_CellEndPos < 0 || this.m_CellPos.Count < 1)
            {
                //No parsed cell data present
                initCellData = (int)m_RowStartPos + GetRowHeaderSize();
            }
            else
            {
                //InitCellPosition is expected to be called
                //and either m_CellEndPos or cellPos filled
                initCellData = this.m_CellPos[0];
            }
            if (initCellCapacity > -1)
            {
                // For example, capacity 4 keeps room for 56 cell bytes after the header.
                initCellCapacity *= CELL_MAX_SIZE;
                m_RowDataPos = m_Rows.TrimRowData(m_RowDataPos, m_RowStartPos, initCellData, m_RowEndPos, initCellCapacity, true);
                //m_Data may be changed, but may not be changed too when shrinked
                if (m_RowEndPos - initCellData > initCellCapacity) //Buffer data is shrinked
                {
                    // The buffer and offsets are reloaded only when the old cell area was larger
                    // than the requested room.
                    OnBufferChanged();
                }
            }
            //All cleared, reset started values
            if (m_CellEndPos > initCellData)
            {
                m_CellEndPos = initCellData;
                OnDataEndChanged();
                // After the cell end is reset and the size byte rewritten, no parsed offsets
                // remain.
                this.m_CellPos.Reset();
                MarkSync();
            }
            //Also simply rewrite buffer to header state!!!!!
            else if (m_CellEndPos < 0)
            {
                // Offsets were never parsed, so the end comes from the header or a scan. If any
                // cells exist, the size byte and terminator are reset to an empty row without
                // building the offset list.
                if (GetCellEndPos(m_Data, m_RowStartPos, m_RowEndPos) > initCellData)
                {
                    this.m_Size = (byte)(initCellData - m_RowStartPos - ROW_DATA_OFFSET - 1);
                    this.m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET] = this.m_Size;
                    m_Data[initCellData] = 0; //Mark end of cell data loop
                    MarkSync();
                }
            }
        }
        public override bool Trim(int limit, int expandCount)
        {
            return Trim(limit, expandCount, false);
        }
        public override bool TrimSequentially(int limit, int expandCount)
        {
            return Trim(limit, expandCount, true);
        }
        /// <summary>
        /// Returns unused bytes after the last cell to the collection when they exceed a limit. A
        /// limit below -1 is a percentage of the row span, -1 means the collection's
        /// CellExpandSize, and a positive value counts 14-byte cells; for example, limit -11 on a
        /// 400-byte row allows 40 bytes. expandCount, converted the same way minus the percentage
        /// form, is the room kept. Returns true only when the row was trimmed.
        /// </summary>
        private bool Trim(int limit, int expandCount, bool sequential)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (limit < -1)
            {
                limit = (int)(((m_RowEndPos - this.m_RowStartPos) / 100.0f) * (-limit - 1));
            }
            else if (limit < 0)
            {
                limit = this.m_Rows.CellExpandSize;
            }
            else if (limit > 0)
            {
                limit *= CELL_MAX_SIZE;
            }
            if (m_RowEndPos - m_CellEndPos <= limit)
            {
                return false;
            }
            if (expandCount < 0)
            {
                expandCount = this.m_Rows.CellExpandSize;
            }
            else if (expandCount > 0)
            {
                expandCount *= CELL_MAX_SIZE;
            }
            // The spare bytes already fit within the room to keep, so there is nothing to gain,
            // although a sequential trim still passes the row to TrimRowData.
            if (m_RowEndPos - m_CellEndPos <= expandCount) //Cannot shrink buffer because it limited by expandCount
            {
                if (sequential)
                {
                    m_RowDataPos = m_Rows.TrimRowData(m_RowDataPos, m_RowStartPos, m_CellEndPos, m_RowEndPos, expandCount, sequential);
                }
                return false;
            }
            m_RowDataPos = m_Rows.TrimRowData(m_RowDataPos, m_RowStartPos, m_CellEndPos, m_RowEndPos, expandCount, sequential);
            OnBufferChanged();
            return true;
        }

        /// <summary>
        /// Packs the parsed state into one int array: the cell offsets, then m_CellEndPos,
        /// m_RowIndex and m_RowDataPos, the layout the caching constructor reads back. When the
        /// list's backing array already has exactly three slots past the cells, that array itself
        /// is filled and returned.
        /// </summary>
        public override object GetCacheData()
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int cellCount = m_CellPos.Count;
            int[] cells = m_CellPos.DataBuffer;
            int[] temp;
            if (cells.Length != cellCount + 3)
            {
                temp = new int[cellCount + 3];
                Array.Copy(cells, 0, temp, 0, cellCount);
            }
            else
            {
                temp = cells;
            }
            temp[cellCount] = m_CellEndPos;
            temp[cellCount + 1] = m_RowIndex;
            temp[cellCount + 2] = this.m_RowDataPos;
            return temp;
        }
        #endregion
        #region IPositionableCellsDataRow
        /// <summary>
        /// Adds offset to the column of every cell from position on; a negative position means from
        /// the first cell. A one-byte column is widened to two bytes when it passes 255, and a
        /// two-byte column narrowed when it drops to 255 or below. For example, column 250 with
        /// offset 10 becomes 260, written as 0x01 0x04 after one byte is inserted.
        /// </summary>
        public override void ShiftIdFromPosition(int position, int offset)
        {
            int positionIndex = position;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (positionIndex < 0)
            {
                positionIndex = 0;
            }
            for (; positionIndex < m_CellPos.Count; positionIndex++)
            {
                int count;
                int cellPos = this.m_CellPos[positionIndex];
                if ((this.m_Data[cellPos] & MASK_CELL_INDEX) == 0) //okay
                {
                    count = this.m_Data[cellPos + 1];
                    int id = count + offset;
                    if (id <= 0xFF) //Okay
                    {
                        this.m_Data[cellPos + 1] = (byte)id;
                    }
                    else
                    {
                        // Opening a byte at cellPos + 2 keeps this cell's start and moves only the
                        // later cells, index positionIndex + 1 on. The flag and column are written
                        // after the shift because the buffer may have moved.
                        cellPos += ShiftBinData(positionIndex + 1, cellPos + 2, 1);
                        MarkSync();
                        this.m_Data[cellPos] |= MASK_CELL_INDEX;
                        SetIntValue2(cellPos + 1, id);
                    }
                }
                else
                {
                    count = (this.m_Data[cellPos + 1] << 8) | this.m_Data[cellPos + 2];
                    int id = count + offset;
                    if (id > 0xFF) //Okay
                    {
                        SetIntValue2(cellPos + 1, id);
                    }
                    else
                    {
                        // Closing the byte at cellPos + 3 removes the second column byte; the
                        // one-byte column is then written at cellPos + 1.
                        cellPos += ShiftBinData(positionIndex + 1, cellPos + 3, -1);
                        MarkSync();
                        this.m_Data[cellPos] &= CLEAR_CELL_INDEX;
                        this.m_Data[cellPos + 1] = (byte)id;
                    }
                }
            }
        }
        #endregion
        #region IInsertableCellsDataRow

        /// <summary>
        /// Encodes the cell into m_CellDataBuffer, reserves its bytes at the end of the cell run
        /// and copies it in. Returns the new cell's index, the last one. The searches assume
        /// increasing columns, and nothing here compares the new column with the last one.
        /// </summary>
        public int AppendCell(CellData celldata)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int count = ToDataBuffer(celldata, -1, CellData.FIELD_TYPE_COLUMN_XF);
            AppendBinData(count);
            // AppendBinData has already advanced m_CellEndPos past the new cell, so the copy
            // target is the end minus the cell's size.
            Array.Copy(this.m_CellDataBuffer, 0, m_Data, m_CellEndPos - count, count);
            return (this.m_CellPos.Count - 1);
        }
        /// <summary>
        /// Grows the row if needed, records the new cell at the old end, then moves the end and
        /// size byte and marks the change. The offset is read after EnsureBinCapacity, so any
        /// relocation is already reflected.
        /// </summary>
        private void AppendBinData(int count)
        {
            EnsureBinCapacity(count);
            this.m_CellPos.Add(m_CellEndPos);
            m_CellEndPos += count;
            OnDataEndChanged();
            MarkSync();
        }

        /// <summary>
        /// Encodes several cells back to back into a temporary buffer sized for the largest
        /// records, then copies them in one block. Returns the index of the first new cell.
        /// </summary>
        private int AppendCells(CellData[] cellsdata, int offset, int count)
        {
            if (count == 1)
            {
                return AppendCell(cellsdata[offset]);
            }
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            byte[] temp = new byte[this.m_CellDataBuffer.Length * count];
            this.m_CellPos.EnsureCapacity(count);
            int countTemp = 0;
            for (int end = count + offset; offset < end; offset++)
            {
                CellData celldata = cellsdata[offset];
                // These offsets are added before EnsureBinCapacity runs. If the row moves,
                // OnBufferChanged shifts the new entries together with the old ones, so they stay
                // correct.
                this.m_CellPos.Add(m_CellEndPos + countTemp);
                countTemp += CellDataToBin(celldata, -1, CellData.FIELD_TYPE_COLUMN_XF, temp, countTemp);
            }
            EnsureBinCapacity(countTemp);
            Array.Copy(temp, 0, this.m_Data, m_CellEndPos, countTemp);
            m_CellEndPos += countTemp;
            OnDataEndChanged();
            MarkSync();
            return (this.m_CellPos.Count - count);
        }

        /// <summary>
        /// Inserts before the cell at position and returns position. Any position outside 0 to
        /// Count - 1, negatives included, appends instead.
        /// </summary>
        public override int InsertCell(int position, CellData celldata)
        {
            if (position < 0 || position >= this.m_CellPos.Count)
            {
                return AppendCell(celldata);
            }
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int cellSize = ToDataBuffer(celldata, -1, CellData.FIELD_TYPE_COLUMN_XF);
            int cellPos = InsertBinData(position, cellSize);
            Array.Copy(this.m_CellDataBuffer, 0, m_Data, cellPos, cellSize);
            return position;
        }
        /// <summary>
        /// Opens count bytes where the cell at position starts. ShiftBinData moves that cell and
        /// all later ones, and the new offset is inserted in front of them at index position.
        /// </summary>
        private int InsertBinData(int position, int count)
        {
            int cellPos = (int)m_CellPos[position];
            cellPos += ShiftBinData(position, cellPos, count);
            MarkSync();
            this.m_CellPos.Insert(position, cellPos);
            return cellPos;
        }

        /// <summary>
        /// Encodes all cells into a temporary buffer first, with each offset computed relative to
        /// the insertion point. One gap of the total size is then opened and the bytes copied in; a
        /// relocation during the shift is added to the precomputed offsets. A count below 1 changes
        /// nothing, an out-of-range position appends, and a single cell goes through InsertCell.
        /// </summary>
        public override int InsertCells(int position, CellData[] cellsdata, int offset, int count)
        {
            if (count < 1)
            {
                return position;
            }
            if (position < 0 || position >= this.m_CellPos.Count)
            {
                return AppendCells(cellsdata, offset, count);
            }
            if (count == 1)
            {
                return InsertCell(position, cellsdata[offset]);
            }
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            byte[] temp = new byte[this.m_CellDataBuffer.Length * count];
            int[] cellPos = new int[count];
            int cellStartPos = (int)m_CellPos[position];
            int countTemp = 0;
            for (int i = 0; i < count; i++)
            {
                cellPos[i] = cellStartPos + countTemp;
                int sizeTemp = ToDataBuffer(cellsdata[i + offset], -1, CellData.FIELD_TYPE_COLUMN_XF);
                Array.Copy(this.m_CellDataBuffer, 0, temp, countTemp, sizeTemp);
                countTemp += sizeTemp;
            }
            // The gap opens at the old start of the cell at position, so that cell and every later
            // one move right by the total size.
            int offsetTemp = ShiftBinData(position, cellStartPos, countTemp);
            if (offsetTemp != 0)
            {
                for (int i = 0; i < cellPos.Length; i++)
                {
                    cellPos[i] += offsetTemp;
                }
                cellStartPos += offsetTemp;
            }
            this.m_CellPos.Insert(position, cellPos, 0, cellPos.Length);
            Array.Copy(temp, 0, this.m_Data, cellStartPos, countTemp);
            MarkSync();
            return position;
        }

        /// <summary>
        /// Copies raw cell records from another instance of this class without decoding them; other
        /// row types go through the base class. A negative position appends. The bytes copied run
        /// from the first source cell to the cell after the last one, or to the source cell end, in
        /// which case count is cut to the cells actually there.
        /// </summary>
        public override int InsertCells(int position, AbstractRow rowData, int srcPosition, int count, int shareMode)
        {
            if (count < 1)
            {
                return position;
            }
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            if (rowData is RowImplWithVarCellLength)
            {
                if (position < 0)
                {
                    position = m_CellPos.Count;
                }
                RowImplWithVarCellLength srcRecordData = (RowImplWithVarCellLength)rowData;
                if (srcPosition < 0)
                {
                    srcPosition = 0;
                    if (srcRecordData.m_CellEndPos < 0)
                    {
                        srcRecordData.InitCellAccess();
                    }
                }
                // srcDataLength first holds the index just past the copied cells, then becomes
                // their byte length.
                int srcDataLength = srcPosition + count;
                if (srcDataLength < srcRecordData.m_CellPos.Count)
                {
                    srcDataLength = (srcRecordData.m_CellPos[srcDataLength] - srcRecordData.m_CellPos[srcPosition]);
                }
                else
                {
                    srcDataLength = (srcRecordData.m_CellEndPos - srcRecordData.m_CellPos[srcPosition]);
                    count = srcRecordData.m_CellPos.Count - srcPosition;
                }
                if (position < m_CellPos.Count)
                {
                    int cellStartPos = (int)m_CellPos[position];
                    int cellStartOffset;
                    // When the source shares this buffer, the shift may have moved its bytes, so
                    // its offsets are refreshed through Sync before they are read.
                    if (this.m_Data == srcRecordData.m_Data)
                    {
                        cellStartOffset = ShiftBinData(position, cellStartPos, srcDataLength);
                        srcRecordData.Sync();
                    }
                    else
                    {
                        cellStartOffset = ShiftBinData(position, cellStartPos, srcDataLength);
                    }
                    int[] cellPos = new int[count];
                    if (cellStartOffset != 0)
                    {
                        cellStartPos += cellStartOffset;
                    }
                    int[] srcPos = srcRecordData.m_CellPos.DataBuffer;
                    int startPos = (int)srcPos[srcPosition];
                    for (int i = 0; i < cellPos.Length; i++)
                    {
                        // Each copied cell keeps its distance from the first copied cell; for
                        // example, source offsets 200, 205 and 211 copied to 340 become 340, 345
                        // and 351.
                        cellPos[i] = srcPos[srcPosition + i] - startPos + cellStartPos;
                    }
                    m_CellPos.Insert(position, cellPos, 0, cellPos.Length);
                    Array.Copy(srcRecordData.m_Data, startPos, this.m_Data, cellStartPos, srcDataLength);
                }
                else
                {
                    if (this.m_Data == srcRecordData.m_Data)
                    {
                        EnsureBinCapacity(srcDataLength);
                        srcRecordData.Sync();
                    }
                    else
                    {
                        EnsureBinCapacity(srcDataLength);
                    }
                    int[] srcPos = srcRecordData.m_CellPos.DataBuffer;
                    int startPos = (int)srcPos[srcPosition];
                    m_CellPos.EnsureCapacity(count);
                    for (int i = 0; i < count; i++)
                    {
                        m_CellPos.Add(srcPos[srcPosition + i] - startPos + m_CellEndPos);
                    }
                    Array.Copy(srcRecordData.m_Data, startPos, this.m_Data, m_CellEndPos, srcDataLength);
                    m_CellEndPos += srcDataLength;
                    OnDataEndChanged();
                }
                MarkSync();
                return position;
            }
            return base.InsertCells(position, rowData, srcPosition, count, shareMode);
        }
        #endregion
        #region ICellsDataRow
        /// <summary>
        /// Reads the column of the cell at an index; the index is not range-checked here.
        /// </summary>
        public override int GetIdByPosition(int position0)
        {
            int position = position0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            position = m_CellPos[position];
            if ((m_Data[position] & MASK_CELL_INDEX) == 0)
            {
                int result = this.m_Data[position + 1];
                return result;
            }
            int result2 = (this.m_Data[position + 1] << 8) | this.m_Data[position + 2];
            return result2;
        }
        /// <summary>
        /// Returns the stored format index plus 15, or -1 when the cell has no format bytes, since
        /// GetIntValue returns -1 for a count of 0.
        /// </summary>
        public override int GetXfIndexByPosition(int position0)
        {
            int position = position0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            position = m_CellPos[position];
            byte type = this.m_Data[position];
            // Format bytes follow the flag and the one- or two-byte column.
            int posData = position + ((type & MASK_CELL_INDEX) == 0 ? 2 : 3);
            int xfIndex = GetIntValue(posData, type & MASK_CELL_XF);
            if (xfIndex < 0)
            {
                return -1;
            }
            return xfIndex + 15;
        }

        /// <summary>
        /// Changes a cell's format index, resizing its format bytes between 0 and 3 as needed.
        /// Values of 15 or less remove the bytes. For example, xf 300 stores 285 in two bytes, and
        /// the value and later cells shift by the size difference.
        /// </summary>
        public override void UpdateXfIndexByPosition(int position, int xf)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int cellPos = m_CellPos[position];
            byte type = this.m_Data[cellPos];
            int oldCount = type & MASK_CELL_XF;
            xf -= 15;
            if (xf < 0)
            {
                if (oldCount > 0) //No format as "General"
                {
                    this.m_Data[cellPos] &= CLEAR_CELL_XF;
                    // The gap closes right after the old format bytes, so the value bytes slide
                    // back onto them; only later cells move, index position + 1 on.
                    ShiftBinData(position + 1, cellPos + ((type & MASK_CELL_INDEX) == 0 ? 2 : 3) + oldCount, -oldCount);
                    MarkSync();
                }
            }
            else
            {
                int newCount = GetIntValueSize(xf);
                if (oldCount != newCount)
                {
                    this.m_Data[cellPos] &= CLEAR_CELL_XF;
                    this.m_Data[cellPos] |= (byte)newCount;
                    cellPos += ShiftBinData(position + 1, cellPos + ((type & MASK_CELL_INDEX) == 0 ? 2 : 3) + oldCount, newCount - oldCount);
                    MarkSync();
                }
                // The write offset is computed from type, which was read before the edit; the
                // column width bit is not changed by it.
                SetIntValue(cellPos + ((type & MASK_CELL_INDEX) == 0 ? 2 : 3), xf, newCount);
            }
        }

        /// <summary>
        /// Maps a flag's value code back to RawCellValueType. All small-integer codes report RK,
        /// matching how ValueToBin chose them. Anything else, including VALUE_TYPE_NULL, reports
        /// Null.
        /// </summary>
        public override RawCellValueType GetTypeByPosition(int position)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            switch (m_Data[m_CellPos[position]] & MASK_VALUE_TYPE)
            {
                case VALUE_TYPE_BOOL_TRUE:
                case VALUE_TYPE_BOOL_FALSE:
                    return RawCellValueType.Bool;
                case VALUE_TYPE_DOUBLE:
                    return RawCellValueType.Double;
                case VALUE_TYPE_INT_POSITIVE_1:
                case VALUE_TYPE_INT_POSITIVE_2:
                case VALUE_TYPE_INT_NEGATIVE_1:
                case VALUE_TYPE_RK:
                case VALUE_TYPE_INT_NEGATIVE_2:
                    return RawCellValueType.RK;
                case VALUE_TYPE_STRING_1:
                case VALUE_TYPE_STRING_2:
                case VALUE_TYPE_STRING_3:
                case VALUE_TYPE_STRING_4:
                case VALUE_TYPE_STRING_PH_1:
                case VALUE_TYPE_STRING_PH_2:
                case VALUE_TYPE_STRING_PH_3:
                case VALUE_TYPE_STRING_PH_4:
                    return RawCellValueType.String;
                case VALUE_TYPE_FORMULA_1:
                case VALUE_TYPE_FORMULA_2:
                case VALUE_TYPE_FORMULA_4:
                    return RawCellValueType.Formula;
                case VALUE_TYPE_ERROR_DIV:
                case VALUE_TYPE_ERROR_NULL:
                case VALUE_TYPE_ERROR_VALUE:
                case VALUE_TYPE_ERROR_REF:
                case VALUE_TYPE_ERROR_NAME:
                case VALUE_TYPE_ERROR_NUM:
                case VALUE_TYPE_ERROR_NA:
                    return RawCellValueType.Error;
                case VALUE_TYPE_META_1:
                case VALUE_TYPE_META_2:
                case VALUE_TYPE_META_4:
                    return RawCellValueType.Meta;
                default:
                    return RawCellValueType.Null;
            }
        }

        /// <summary>
        /// Decodes the value of the cell at an index. Numbers are read directly, strings through
        /// m_StringPool.GetBySST, formulas from m_FormulaPool.Table, and metadata through the
        /// sheets' value metadata. Unknown codes return null.
        /// </summary>
        public override Object GetValueByPosition(int position0)
        {
            int position = position0;
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            position = m_CellPos[position];
            switch (m_Data[position] & MASK_VALUE_TYPE)
            {
                case VALUE_TYPE_DOUBLE:
                    return BitConverter.ToDouble(m_Data, GetValuePosition(position));
                case VALUE_TYPE_INT_NEGATIVE_1:
                    // Small integers are rebuilt as RK values, (n << 2) | 2; for example, stored
                    // byte 253 gives (253 - 256) << 2 | 2 = -10.
                    return (m_Data[GetValuePosition(position)] - 256) << 2 | 2;
                case VALUE_TYPE_INT_NEGATIVE_2:
                    position = GetValuePosition(position);
                    return ((((m_Data[position] << 8) | m_Data[position + 1]) - 65536) << 2 | 2);
                case VALUE_TYPE_INT_POSITIVE_1:
                    return ((m_Data[GetValuePosition(position)] << 2) | 2);
                case VALUE_TYPE_INT_POSITIVE_2:
                    position = GetValuePosition(position);
                    return ((m_Data[position] << 8) | m_Data[position + 1]) << 2 | 2;
                case VALUE_TYPE_RK:
                    return BitConverter.ToInt32(m_Data, GetValuePosition(position));
                case VALUE_TYPE_STRING_1:
                case VALUE_TYPE_STRING_PH_1:
                    {
                        return m_StringPool.GetBySST(m_Data[GetValuePosition(position)]);
                    }
                case VALUE_TYPE_STRING_2:
                case VALUE_TYPE_STRING_PH_2:
                    {
                        position = GetValuePosition(position);
                        return m_StringPool.GetBySST((m_Data[position] << 8) | m_Data[position + 1]);
                    }
                case VALUE_TYPE_STRING_3:
                case VALUE_TYPE_STRING_PH_3:
                    {
                        position = GetValuePosition(position);
                        return m_StringPool.GetBySST((m_Data[position] << 16) | (m_Data[position + 1] << 8) | m_Data[position + 2]);
                    }
                case VALUE_TYPE_STRING_4:
                case VALUE_TYPE_STRING_PH_4:
                    {
                        position = GetValuePosition(position);
                        return m_StringPool.GetBySST((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3]);
                    }
                case VALUE_TYPE_FORMULA_1:
                    return m_FormulaPool.Table[(int)m_Data[GetValuePosition(position)]];
                case VALUE_TYPE_FORMULA_2:
                    position = GetValuePosition(position);
                    return m_FormulaPool.Table[(int)((m_Data[position] << 8) | m_Data[position + 1])];
                case VALUE_TYPE_FORMULA_4:
                    position = GetValuePosition(position);
                    return m_FormulaPool.Table[(int)((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3])];
                case VALUE_TYPE_META_1:
                    return m_FormulaPool.Sheet.Sheets.GetValueMetadata(m_Data[GetValuePosition(position)] + 1);
                case VALUE_TYPE_META_2:
                    position = GetValuePosition(position);
                    return m_FormulaPool.Sheet.Sheets.GetValueMetadata(((m_Data[position] << 8) | m_Data[position + 1]) + 1);
                case VALUE_TYPE_META_4:
                    position = GetValuePosition(position);
                    return m_FormulaPool.Sheet.Sheets.GetValueMetadata(((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3]) + 1);
                case VALUE_TYPE_BOOL_FALSE:
                    return Constants.False;
                case VALUE_TYPE_BOOL_TRUE:
                    return Constants.True;
                case VALUE_TYPE_ERROR_DIV:
                    return FormulaNodeError.DIV;
                case VALUE_TYPE_ERROR_NA:
                    return FormulaNodeError.NA;
                case VALUE_TYPE_ERROR_NAME:
                    return FormulaNodeError.NAME;
                case VALUE_TYPE_ERROR_NULL:
                    return FormulaNodeError.NULL;
                case VALUE_TYPE_ERROR_NUM:
                    return FormulaNodeError.NUM;
                case VALUE_TYPE_ERROR_REF:
                    return FormulaNodeError.REF;
                case VALUE_TYPE_ERROR_VALUE:
                    return FormulaNodeError.VALUE;
            }
            return null;
        }
        /// <summary>
        /// Re-encodes only the value part of a cell. The new flag is built in m_CellDataBuffer[0]
        /// from the old flag with its type bits cleared, and the value bytes land from index 1. If
        /// the type code changes and the value size differs, the bytes after the old value shift by
        /// the difference; for example, a one-byte integer replaced by a double opens 7 bytes.
        /// </summary>
        public override void UpdateValueByPosition(int position, CellData celldata)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int cellPos = m_CellPos[position];
            int valuePos = GetValuePosition(cellPos);
            m_CellDataBuffer[0] = (byte)(m_Data[cellPos] & CLEAR_VALUE_TYPE);
            int newIntSize = ValueToBin(celldata, m_CellDataBuffer, 0, 1);
            // Equal flags mean the same type code and therefore the same size, so the value bytes
            // are overwritten in place.
            if (this.m_Data[cellPos] != m_CellDataBuffer[0])//Type changed: 
            {
                int oldIntSize = GetValueSize(m_Data[cellPos] & MASK_VALUE_TYPE);
                if (oldIntSize != newIntSize)//Size changed
                {
                    // Shifting from the end of the old value keeps the flag, column and format
                    // bytes where they are.
                    int offset = ShiftBinData(position + 1, valuePos + oldIntSize, (newIntSize - oldIntSize));
                    MarkSync();
                    if (offset != 0)//Shifted!!!!!!!!
                    {
                        cellPos += offset;
                        valuePos += offset;
                    }
                }
                this.m_Data[cellPos] = m_CellDataBuffer[0];
            }
            // Bool, error and null values have no value bytes to copy.
            if (newIntSize > 0)
            {
                Array.Copy(m_CellDataBuffer, 1, m_Data, valuePos, newIntSize);
            }
        }
        /// <summary>
        /// Returns the raw pool index stored in string, formula or metadata cells; for metadata
        /// this is the stored VM minus 1. Any other type returns -1.
        /// </summary>
        public override int GetValueIndexByPosition(int position)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            position = m_CellPos[position];
            switch (m_Data[position] & MASK_VALUE_TYPE)
            {
                case VALUE_TYPE_STRING_1:
                case VALUE_TYPE_STRING_PH_1:
                case VALUE_TYPE_FORMULA_1:
                case VALUE_TYPE_META_1:
                    {
                        int index = m_Data[GetValuePosition(position)];
                        return index;
                    }
                case VALUE_TYPE_STRING_2:
                case VALUE_TYPE_STRING_PH_2:
                case VALUE_TYPE_FORMULA_2:
                case VALUE_TYPE_META_2:
                    position = GetValuePosition(position);
                    return (m_Data[position] << 8) | m_Data[position + 1];
                case VALUE_TYPE_STRING_3:
                case VALUE_TYPE_STRING_PH_3:
                    position = GetValuePosition(position);
                    return (m_Data[position] << 16) | (m_Data[position + 1] << 8) | (m_Data[position + 2]);
                case VALUE_TYPE_STRING_4:
                case VALUE_TYPE_STRING_PH_4:
                case VALUE_TYPE_FORMULA_4:
                case VALUE_TYPE_META_4:
                    position = GetValuePosition(position);
                    return (m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | (m_Data[position + 3]);
            }
            return -1;
        }
        /// <summary>
        /// Replaces a pool index in place, resizing its bytes when the new index needs a different
        /// width. For string codes each extra byte raises the type code by 0x10, so the flag is
        /// adjusted by (newCount - oldCount) &lt;&lt; 4. For example, index 300 in a
        /// VALUE_TYPE_STRING_1 cell opens one byte and turns code 0x40 into 0x50.
        /// </summary>
        public override void UpdateValueIndexByPosition(int position, int index)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            int cellPos = m_CellPos[position];
            switch (this.m_Data[cellPos] & MASK_VALUE_TYPE)
            {
                case VALUE_TYPE_STRING_1:
                case VALUE_TYPE_STRING_PH_1:
                case VALUE_TYPE_FORMULA_1:
                case VALUE_TYPE_META_1:
                    {
                        int newCount = GetIntValueSize(index);
                        int valuePos = GetValuePosition(cellPos);
                        if (newCount != 1) //Size changed
                        {
                            // The gap opens after the old value byte, and only later cells move.
                            // cellPos and valuePos are corrected if the buffer moved.
                            int oldOffset = ShiftBinData(position + 1, valuePos + 1, (newCount - 1));
                            MarkSync();
                            if (oldOffset != 0)//Shifted!!!!!!!!
                            {
                                cellPos += oldOffset;
                                valuePos += oldOffset;
                            }
                            this.m_Data[cellPos] = (byte)(this.m_Data[cellPos] + ((newCount - 1) << 4));
                            SetIntValue(valuePos, index, newCount);
                        }
                        else
                        {
                            this.m_Data[valuePos] = (byte)index;
                        }
                        break;
                    }
                case VALUE_TYPE_STRING_2:
                case VALUE_TYPE_STRING_PH_2:
                case VALUE_TYPE_FORMULA_2:
                case VALUE_TYPE_META_2:
                    {
                        int newCount = GetIntValueSize(index);
                        int valuePos = GetValuePosition(cellPos);
                        if (newCount != 2) //Size changed
                        {
                            int offset = ShiftBinData(position + 1, valuePos + 2, (newCount - 2));
                            MarkSync();
                            if (offset != 0)//Shifted!!!!!!!!
                            {
                                cellPos += offset;
                                valuePos += offset;
                            }
                            this.m_Data[cellPos] = (byte)(this.m_Data[cellPos] + ((newCount - 2) << 4));
                            SetIntValue(valuePos, index, newCount);
                        }
                        else
                        {
                            SetIntValue2(valuePos, index);
                        }
                        break;
                    }
                case VALUE_TYPE_STRING_3:
                case VALUE_TYPE_STRING_PH_3:
                    {
                        int newCount = GetIntValueSize(index);
                        int valuePos = GetValuePosition(cellPos);
                        if (newCount != 3) //Size changed
                        {
                            int offset = ShiftBinData(position + 1, valuePos + 3, (newCount - 3));
                            MarkSync();
                            if (offset != 0)//Shifted!!!!!!!!
                            {
                                cellPos += offset;
                                valuePos += offset;
                            }
                            this.m_Data[cellPos] = (byte)(this.m_Data[cellPos] + ((newCount - 3) << 4));
                            SetIntValue(valuePos, index, newCount);
                        }
                        else
                        {
                            SetIntValue3(valuePos, index);
                        }
                        break;
                    }
                case VALUE_TYPE_STRING_4:
                case VALUE_TYPE_STRING_PH_4:
                case VALUE_TYPE_FORMULA_4:
                case VALUE_TYPE_META_4:
                    {
                        int newCount = GetIntValueSize(index);
                        int valuePos = GetValuePosition(cellPos);
                        if (newCount != 4) //Size changed
                        {
                            int offset = ShiftBinData(position + 1, valuePos + 4, (newCount - 4));
                            MarkSync();
                            if (offset != 0)//Shifted!!!!!!!!
                            {
                                cellPos += offset;
                                valuePos += offset;
                            }
                            m_Data[cellPos] = (byte)(m_Data[cellPos] + ((newCount - 4) << 4));
                            SetIntValue(valuePos, index, newCount);
                        }
                        else
                        {
                            SetIntValue4(valuePos, index);
                        }
                        break;
                    }
                default:
                    // Cells without an index-type value are left unchanged; only a debug message
                    // is written.
                    if (PalDebugUtil.DebugEnabled())
                    {
                        PalDebugUtil.Debug("Invalid data type for indexed value: " + PalFormatter.IntToStr(m_Data[cellPos] & MASK_VALUE_TYPE));
                    }
                    break;
            }
        }
        /// <summary>
        /// Fills celldata's RawType, Value and IsPh from the cell's stored value. IsPh is reset
        /// first, so only the _PH codes set it. Small integers go through RKHelper.ToCellData,
        /// errors come back as the error nodes' NodeValue, and unknown codes yield Null with a null
        /// value.
        /// </summary>
        public override CellData ValueToCellData(int position, CellData celldata)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            celldata.IsPh = false;
            position = m_CellPos[position];
            switch (m_Data[position] & MASK_VALUE_TYPE)
            {
                case VALUE_TYPE_DOUBLE:
                    celldata.RawType = RawCellValueType.Double;
                    celldata.Value = BitConverter.ToDouble(m_Data, GetValuePosition(position));
                    break;
                case VALUE_TYPE_RK:
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = BitConverter.ToInt32(m_Data, GetValuePosition(position));
                    break;
                case VALUE_TYPE_INT_NEGATIVE_1:
                    // Negative one-byte integers were stored as value + 256, so subtracting 256
                    // restores, for example, 253 to -3.
                    RKHelper.ToCellData((m_Data[GetValuePosition(position)] - 256), celldata);
                    break;
                case VALUE_TYPE_INT_NEGATIVE_2:
                    position = GetValuePosition(position);
                    RKHelper.ToCellData(((m_Data[position] << 8) | m_Data[position + 1]) - 65536, celldata);
                    break;
                case VALUE_TYPE_INT_POSITIVE_1:
                    RKHelper.ToCellData(m_Data[GetValuePosition(position)] & 0xFF, celldata);
                    break;
                case VALUE_TYPE_INT_POSITIVE_2:
                    position = GetValuePosition(position);
                    RKHelper.ToCellData((m_Data[position] << 8) | m_Data[position + 1], celldata);
                    break;
                case VALUE_TYPE_STRING_1:
                    celldata.IsPh = false;
                    celldata.RawType = RawCellValueType.String;
                    celldata.Value = m_StringPool.GetBySST(m_Data[GetValuePosition(position)]);
                    break;
                case VALUE_TYPE_STRING_2:
                    celldata.IsPh = false;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 8) | m_Data[position + 1]);
                    break;
                case VALUE_TYPE_STRING_3:
                    celldata.IsPh = false;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 16) | (m_Data[position + 1] << 8) | m_Data[position + 2]);
                    break;
                case VALUE_TYPE_STRING_4:
                    celldata.IsPh = false;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3]);
                    break;
                case VALUE_TYPE_STRING_PH_1:
                    celldata.IsPh = true;
                    celldata.RawType = RawCellValueType.String;
                    celldata.Value = m_StringPool.GetBySST(m_Data[GetValuePosition(position)]);
                    break;
                case VALUE_TYPE_STRING_PH_2:
                    celldata.IsPh = true;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 8) | m_Data[position + 1]);
                    break;
                case VALUE_TYPE_STRING_PH_3:
                    celldata.IsPh = true;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 16) | (m_Data[position + 1] << 8) | m_Data[position + 2]);
                    break;
                case VALUE_TYPE_STRING_PH_4:
                    celldata.IsPh = true;
                    celldata.RawType = RawCellValueType.String;
                    position = GetValuePosition(position);
                    celldata.Value = m_StringPool.GetBySST((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3]);
                    break;
                case VALUE_TYPE_FORMULA_1:
                    celldata.RawType = RawCellValueType.Formula;
                    celldata.Value = m_FormulaPool.Table[m_Data[GetValuePosition(position)]];
                    break;
                case VALUE_TYPE_FORMULA_2:
                    celldata.RawType = RawCellValueType.Formula;
                    position = GetValuePosition(position);
                    celldata.Value = m_FormulaPool.Table[(int)((m_Data[position] << 8) | m_Data[position + 1])];
                    break;
                case VALUE_TYPE_FORMULA_4:
                    celldata.RawType = RawCellValueType.Formula;
                    position = GetValuePosition(position);
                    celldata.Value = m_FormulaPool.Table[(int)((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3])];
                    break;
                case VALUE_TYPE_META_1:
                    celldata.RawType = RawCellValueType.Meta;
                    celldata.Value = m_FormulaPool.Sheet.Sheets.GetValueMetadata(m_Data[GetValuePosition(position)] + 1);
                    break;
                case VALUE_TYPE_META_2:
                    celldata.RawType = RawCellValueType.Meta;
                    position = GetValuePosition(position);
                    celldata.Value = m_FormulaPool.Sheet.Sheets.GetValueMetadata(((m_Data[position] << 8) | m_Data[position + 1]) + 1);
                    break;
                case VALUE_TYPE_META_4:
                    celldata.RawType = RawCellValueType.Meta;
                    position = GetValuePosition(position);
                    celldata.Value = m_FormulaPool.Sheet.Sheets.GetValueMetadata(((m_Data[position] << 24) | (m_Data[position + 1] << 16) | (m_Data[position + 2] << 8) | m_Data[position + 3]) + 1);
                    break;
                case VALUE_TYPE_BOOL_FALSE:
                    celldata.RawType = RawCellValueType.Bool;
                    celldata.Value = Constants.False;
                    break;
                case VALUE_TYPE_BOOL_TRUE:
                    celldata.RawType = RawCellValueType.Bool;
                    celldata.Value = Constants.True;
                    break;
                case VALUE_TYPE_ERROR_DIV:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.DivInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_NA:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.NAInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_NAME:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.NameInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_NULL:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.NullInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_NUM:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.NumInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_REF:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.RefInstance.NodeValue;
                    break;
                case VALUE_TYPE_ERROR_VALUE:
                    celldata.RawType = RawCellValueType.Error;
                    celldata.Value = FormulaNodeError.ValueInstance.NodeValue;
                    break;
                default:
                    celldata.RawType = RawCellValueType.Null;
                    celldata.Value = null;
                    break;
            }
            return celldata;
        }
        public override bool HasPooledString
        {
            get { return false; }
        }
        public override bool HasPooledFormula
        {
            get { return false; }
        }
        public override bool HasCellDataObject
        {
            get { return false; }
        }

        /// <summary>
        /// Fills the parts of celldata selected by fields: the value through ValueToCellData, the
        /// column from its one or two bytes, and the format index plus 15, or -1 when none is
        /// stored.
        /// </summary>
        public override CellData ToCellData(int position, CellData celldata, int fields)
        {
            if ((fields & CellData.FIELD_TYPE_VALUE) != 0)
            {
                ValueToCellData(position, celldata);
            }
            position = m_CellPos[position];
            byte cellFlag = m_Data[position];
            if ((cellFlag & MASK_CELL_INDEX) == 0)
            {
                if ((fields & CellData.FIELD_COLUMN) != 0)
                {
                    celldata.Column = m_Data[position + 1];
                }
                if ((fields & CellData.FIELD_XFINDEX) != 0)
                {
                    celldata.XfIndex = GetIntValue(position + 2, cellFlag & MASK_CELL_XF);
                    celldata.XfIndex = celldata.XfIndex < 0 ? -1 : celldata.XfIndex + 15;
                }
            }
            else
            {
                if ((fields & CellData.FIELD_COLUMN) != 0)
                {
                    celldata.Column = (short)((m_Data[position + 1] << 8) | m_Data[position + 2]);
                }
                if ((fields & CellData.FIELD_XFINDEX) != 0)
                {
                    celldata.XfIndex = GetIntValue(position + 3, cellFlag & MASK_CELL_XF);
                    celldata.XfIndex = celldata.XfIndex < 0 ? -1 : celldata.XfIndex + 15;
                }
            }
            return celldata;
        }

        /// <summary>
        /// Applies several cell parts at once. Single-part updates go to the dedicated methods, and
        /// a column-only change throws. Without the value type in fields, only the flag, column and
        /// format bytes are rebuilt, and the old value bytes and type bits are kept. With it, the
        /// whole record is rebuilt and replaces the old one, shifting later cells by any size
        /// difference.
        /// </summary>
        public override void UpdateCellData(int position, CellData celldata, int fields)
        {
            if (m_CellEndPos < 0)
            {
                InitCellAccess();
            }
            switch (fields)
            {
                case CellData.FIELD_COLUMN:
                    throw new CellsException(ExceptionType.InvalidOperator, "Column index should not be changed when setting properties");
                case CellData.FIELD_VALUE:
                    UpdateValueByPosition(position, celldata);
                    break;
                case CellData.FIELD_XFINDEX:
                    UpdateXfIndexByPosition(position, celldata.XfIndex);
                    break;
                default:
                    int cellPos = m_CellPos[position];
                    if ((fields & CellData.FIELD_TYPE_VALUE) == 0)
                    {
                        //Value type not to update
                        byte cellFlag = m_Data[cellPos];
                        int oldLen =
                            ((cellFlag & MASK_CELL_INDEX) == 0 ? 2 : 3) + (cellFlag & MASK_CELL_XF);
                        // ToBinWithoutValue reads any kept parts from the cell at position before
                        // the shift moves anything.
                        int newLen = ToBinWithoutValue(celldata, position, fields, m_CellDataBuffer, 0);
                        if (newLen != oldLen) //Not fit, change it
                        {
                            cellPos += ShiftBinData(position + 1, cellPos + oldLen, (newLen - oldLen));
                            MarkSync();
                        }
                        // The new flag keeps the rebuilt format and column bits together with the
                        // old value type bits.
                        cellFlag = (byte)((m_CellDataBuffer[0] & CLEAR_VALUE_TYPE) | (cellFlag & MASK_VALUE_TYPE));
                        m_Data[cellPos] = cellFlag;
                        Array.Copy(m_CellDataBuffer, 1, m_Data, cellPos + 1, newLen - 1);
                    }
                    else
                    {
                        int cellSize = ToDataBuffer(celldata, position, fields);
                        // The old record size is the distance to the next cell's offset, or to
                        // m_CellEndPos for the last cell.
                        int cellSize0 = (position < m_CellPos.Count - 1 ? m_CellPos[position + 1] : m_CellEndPos) - cellPos;
                        if (cellSize != cellSize0)
                        {
                            cellPos += ShiftBinData(position + 1, cellPos + cellSize0, (cellSize - cellSize0));
                            MarkSync();
                        }
                        Array.Copy(m_CellDataBuffer, 0, m_Data, cellPos, cellSize);
                    }
                    break;
            }
        }
        #endregion
        #region IPropertiesRow
        public override int RowIndex
        {
            get { return this.m_RowIndex; }
        }
        /// <summary>
        /// Row format bytes follow the height. The getter adds VALUE_TYPE_NULL (0x10) to the stored
        /// number and reports 15 when none is stored. The setter subtracts the same 0x10, stores 0
        /// to 3 bytes, and moves every cell (index 0 on) when the width changes; for example, 300
        /// stores 284 in two bytes.
        /// </summary>
        public override int RowXfIndex
        {
            get
            {
                byte rowOption = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
                int oldCount = (rowOption & MASK_ROW_XF) >> 3;
                if (oldCount > 0)
                {
                    return GetIntValue(m_RowStartPos + ROW_DATA_OFFSET + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2), oldCount) + VALUE_TYPE_NULL;
                }
                return 15;
            }
            set
            {
                value -= VALUE_TYPE_NULL;
                // Values of 15 or less turn negative after the subtraction and store no bytes.
                int newCount = value < 0 ? 0 : GetIntValueSize(value);
                byte rowOption = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
                int oldCount = (rowOption & MASK_ROW_XF) >> 3;
                int valuePos = m_RowStartPos + ROW_DATA_OFFSET + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2);
                if (newCount != oldCount)
                {
                    // ShiftBinData needs parsed offsets, so they are built before any resize.
                    if (m_CellEndPos < 0)
                    {
                        InitCellAccess();
                    }
                    valuePos += ShiftBinData(0, valuePos + oldCount, newCount - oldCount);
                    MarkSync();
                    SetIntValue(valuePos, value, newCount);
                    valuePos = m_RowStartPos + ROW_TYPE_OFFSET;
                    // The count bits are updated after the shift and the write, since the type
                    // byte lies before the moved range.
                    this.m_Data[valuePos] &= CLEAR_ROW_XF;
                    this.m_Data[valuePos] |= (byte)(newCount << 3);
                }
                else
                {
                    SetIntValue(valuePos, value, newCount);
                }
            }
        }
        /// <summary>
        /// The height uses one byte when it fits and two when it exceeds 255, and MASK_ROW_HEIGHT
        /// in the type byte tells which. Switching width inserts or removes one byte right after
        /// the height and shifts every cell.
        /// </summary>
        public override int RowRawHeight
        {
            set
            {
                byte rowOption = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
                int posHeight = m_RowStartPos + ROW_DATA_OFFSET;
                if ((rowOption & MASK_ROW_HEIGHT) != 0)
                {
                    if (value > 0xff)
                    {
                        SetIntValue2(posHeight, value);
                    }
                    else //Bad size changed
                    {
                        if (m_CellEndPos < 0)
                        {
                            InitCellAccess();
                        }
                        //M_Data may be changed
                        this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET] &= (~MASK_ROW_HEIGHT & 0xFF);
                        // MASK_ROW_HEIGHT >> 1 is 2, the end of the two-byte height, so closing
                        // one byte there drops the second height byte.
                        posHeight += ShiftBinData(0, posHeight + (MASK_ROW_HEIGHT >> 1), -1);
                        MarkSync();
                        this.m_Data[posHeight] = (byte)value;
                    }
                }
                else
                {
                    if (value > 0xFF)
                    {
                        if (m_CellEndPos < 0)
                        {
                            InitCellAccess();
                        }

                        // The flag bit is set before the shift; ShiftBinData does not read it.
                        m_Data[m_RowStartPos + ROW_TYPE_OFFSET] |= MASK_ROW_HEIGHT;
                        posHeight += ShiftBinData(0, posHeight + 1, 1);
                        MarkSync();
                        SetIntValue2(posHeight, value);
                    }
                    else
                    {
                        this.m_Data[posHeight] = (byte)value;
                    }
                }
            }
            get
            {
                byte rowOption = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
                if ((rowOption & MASK_ROW_HEIGHT) == 0)
                {
                    return (this.m_Data[m_RowStartPos + ROW_DATA_OFFSET] & 0xFF);
                }
                return (int)GetIntValue2(m_RowStartPos + ROW_DATA_OFFSET);
            }
        }

        /// <summary>
        /// optionIndex is a raw byte offset from the row start, so this can read any header byte,
        /// not only the two option bytes.
        /// </summary>
        public override byte GetRowOption(int optionIndex)
        {
            return this.m_Data[m_RowStartPos + optionIndex];
        }
        /// <summary>
        /// Writes a raw header byte without resizing anything or marking a change.
        /// </summary>
        public override void SetRowOption(int optionIndex, byte option)
        {
            this.m_Data[m_RowStartPos + optionIndex] = option;
        }

        public override RowProperties ToRowProperties(RowProperties rowProps, int fields)
        {
            ToRowProperties(m_Rows, this.m_Data, m_RowStartPos, rowProps, fields);
            return rowProps;
        }
        /// <summary>
        /// Updates the header parts selected by fields. Options are written in place, the row index
        /// cannot be changed, and height or format alone use the properties above. For
        /// combinations, the new height and format bytes are built in m_CellDataBuffer while
        /// dataPosTemp walks past the old ones. When the old and new spans differ, the cells shift
        /// once before the new bytes are copied over.
        /// </summary>
        public override void UpdateRowProperties(RowProperties rowProps, int fields)
        {
            switch (fields)
            {
                case RowProperties.FIELD_OPTIONS:
                    this.m_Data[m_RowStartPos + ROW_OPTION_OFFSET] = rowProps.OptionCommon;
                    this.m_Data[m_RowStartPos + ROW_OPTION_OFFSET + 1] = rowProps.OptionExt;
                    break;
                case RowProperties.FIELD_INDEX:
                    throw new CellsException(ExceptionType.InvalidOperator, "Row index should not be changed when setting properties");
                case RowProperties.FIELD_HEIGHT:
                    RowRawHeight = rowProps.RawHeight;
                    break;
                case RowProperties.FIELD_XFINDEX:
                    RowXfIndex = rowProps.XfIndex;
                    break;
                default:
                    if ((fields & RowProperties.FIELD_OPTIONS) != 0)
                    {
                        this.m_Data[m_RowStartPos + ROW_OPTION_OFFSET] = rowProps.OptionCommon;
                        this.m_Data[m_RowStartPos + ROW_OPTION_OFFSET + 1] = rowProps.OptionExt;
                    }
                    // A fields value below FIELD_HEIGHT skips the height and format rebuild.
                    if (fields < RowProperties.FIELD_HEIGHT)
                    {
                        break;
                    }
                    byte header = this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET];
                    int dataStartPos = m_RowStartPos + ROW_DATA_OFFSET;
                    int dataPosTemp = dataStartPos;
                    int cachePos = 0;
                    // cachePos counts the new bytes written, and dataPosTemp marks how far the old
                    // bytes are consumed. For example, replacing a one-byte height with 300 gives
                    // cachePos 2 and consumes 1 old byte.
                    if ((fields & RowProperties.FIELD_HEIGHT) != 0)
                    {
                        if (rowProps.RawHeight > 0xFF)
                        {
                            SetBufferIntValue2(cachePos, (int)rowProps.RawHeight);
                            cachePos += 2;
                            if ((header & MASK_ROW_HEIGHT) == 0)
                            {
                                header |= MASK_ROW_HEIGHT;
                                dataPosTemp++;
                            }
                            else dataPosTemp += 2;

                        }
                        else
                        {
                            m_CellDataBuffer[cachePos] = (byte)rowProps.RawHeight;
                            cachePos++;
                            if ((header & MASK_ROW_HEIGHT) != 0)
                            {
                                header &= CLEAR_ROW_HEIGHT;
                                dataPosTemp += 2;
                            }
                            else
                                dataPosTemp++;
                        }
                    }
                    else
                    {
                        // The height is kept: its one or two existing bytes are copied unchanged.
                        m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                        if ((header & MASK_ROW_HEIGHT) != 0)
                            m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                    }
                    if ((fields & RowProperties.FIELD_XFINDEX) != 0)
                    {
                        // Formats of 15 or below store nothing. Otherwise the value minus 0x10 is
                        // written in one to three bytes, and each switch turns the old count bits
                        // (bits 3-4) into the new count while skipping the old bytes. For example,
                        // old count 2 (0x10) with a new one-byte index clears the bits, sets 0x08
                        // and skips 2 bytes.
                        if (rowProps.XfIndex > 0xF)
                        {
                            int xfIndex = rowProps.XfIndex - 0x10; //shifted, make zero value
                            if (xfIndex <= 0xFF)
                            {
                                m_CellDataBuffer[cachePos] = (byte)xfIndex;
                                cachePos++;
                                switch (header & MASK_ROW_XF)
                                {
                                    case 0:
                                        header |= 0x08;
                                        break;
                                    case 0x08:
                                        dataPosTemp++;
                                        break;
                                    case 0x10:
                                        header &= CLEAR_ROW_XF;
                                        header |= 0x08;
                                        dataPosTemp += 2;
                                        break;
                                    case 0x18:
                                        header &= ~0x10 & 0xFF;
                                        dataPosTemp += 3;
                                        break;
                                }
                            }
                            else if (xfIndex <= 0xFFFF)
                            {
                                SetBufferIntValue2(cachePos, xfIndex);
                                cachePos += 2;
                                switch (header & MASK_ROW_XF)
                                {
                                    case 0:
                                        header |= 0x10;
                                        break;
                                    case 0x08:
                                        header &= CLEAR_ROW_XF;
                                        header |= 0x10;
                                        dataPosTemp++;
                                        break;
                                    case 0x10:
                                        dataPosTemp += 2;
                                        break;
                                    case 0x18:
                                        header &= ~0x08 & 0xFF;
                                        dataPosTemp += 3;
                                        break;
                                }
                            }
                            else
                            {
                                SetBufferIntValue3(cachePos, xfIndex);
                                cachePos += 3;
                                switch (header & MASK_ROW_XF)
                                {
                                    case 0:
                                        header |= 0x18;
                                        break;
                                    case 0x08:
                                        header |= 0x10;
                                        dataPosTemp++;
                                        break;
                                    case 0x10:
                                        header |= 0x08;
                                        dataPosTemp += 2;
                                        break;
                                    case 0x03:
                                        dataPosTemp += 3;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Removing the row format skips its old bytes and clears both count
                            // bits, so the span shrinks.
                            dataPosTemp += (header & MASK_ROW_XF) >> 3;
                            header &= CLEAR_ROW_XF; //remove bit 3 and bit 4
                        }
                    }
                    else
                    {
                        // The format is kept: its existing bytes are copied to follow the rebuilt
                        // height.
                        switch (header & MASK_ROW_XF)
                        {
                            case 0x08:
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                break;
                            case 0x10:
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                break;
                            case 0x18:
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                m_CellDataBuffer[cachePos++] = m_Data[dataPosTemp++];
                                break;
                        }
                    }

                    // The net size change is the new length minus the old span, and every cell
                    // moves with it, index 0 on.
                    if (cachePos != dataPosTemp - dataStartPos)
                    {
                        if (m_CellEndPos < 0)
                        {
                            InitCellAccess();
                        }
                        dataStartPos += ShiftBinData(0, dataPosTemp, (cachePos - (dataPosTemp - dataStartPos)));
                        MarkSync();
                    }
                    // The type byte is written after the shift, which does not touch header bytes
                    // before dataPosTemp.
                    this.m_Data[m_RowStartPos + ROW_TYPE_OFFSET] = header;
                    Array.Copy(m_CellDataBuffer, 0, this.m_Data, dataStartPos, cachePos);
                    break;
            }
        }
        /// <summary>
        /// Header size bounds: 6 fixed bytes plus 1 to 2 height bytes and 0 to 3 format bytes give
        /// 7 to 11, with 8 as a typical size; rowIndex is not used.
        /// </summary>
        internal static int GetRowHeaderCapacityMax()
        {
            return 11;
        }
        internal static int GetRowHeaderCapacityMin(int rowIndex)
        {
            return 7;
        }
        internal static int GetRowHeaderCapacityAverage(int rowIndex)
        {
            return 8;
        }
        /// <summary>
        /// Cell byte estimates for capacity planning, at 14, 2 and 7 bytes per cell.
        /// </summary>
        internal static int GetCellCapacityMax(int cellCount)
        {
            return cellCount * CELL_MAX_SIZE;
        }
        internal static int GetCellCapacityMin(int cellCount)
        {
            return cellCount * CELL_MIN_SIZE;
        }
        internal static int GetCellCapacityAverage(int cellCount)
        {
            return cellCount * CELL_RAW_SIZE;
        }

        #endregion
        #endregion

        #region Impl for memory stored data access
        /// <summary>
        /// Static header helpers for rows held in a buffer without an instance; offsets are
        /// relative to rowStartPos.
        /// </summary>
        internal static int GetRowIndexOffset(byte[] data, int rowStartPos)
        {
            return data[rowStartPos + ROW_INDEX_OFFSET] & MASK_ROW_SN;
        }
        /// <summary>
        /// Adds offset to the five-bit row index offset while keeping the byte's top three bits;
        /// for example, 0x23 with offset 2 becomes 0x25. The sum is not masked, so it must stay
        /// within 0 to 31 to leave those bits intact.
        /// </summary>
        internal static void ShiftRowIndexOffset(byte[] data, int rowStartPos, int offset)
        {
            int val = data[rowStartPos + ROW_INDEX_OFFSET];
            data[rowStartPos + ROW_INDEX_OFFSET] = (byte)((val & 0xE0) | ((val & 0x1F) + offset));
        }
        /// <summary>
        /// Reads the header parts selected by fields into rowProps. The early returns compare
        /// fields with FIELD_INDEX, FIELD_HEIGHT and FIELD_XFINDEX, so a value below the next one
        /// skips the rest. The format index is stored minus 0x10, and 15 is reported when none is
        /// stored.
        /// </summary>
        internal static void ToRowProperties(RowCollectionImplBin rows, byte[] data, int rowStartPos, RowProperties rowProps, int fields)
        {
            if ((fields & RowProperties.FIELD_OPTIONS) != 0)
            {
                rowProps.OptionCommon = data[rowStartPos + ROW_OPTION_OFFSET];
                rowProps.OptionExt = data[rowStartPos + ROW_OPTION_OFFSET + 1];
            }
            if (fields < RowProperties.FIELD_INDEX)
            {
                return;
            }
            if ((fields & RowProperties.FIELD_INDEX) != 0)
            {
                rowProps.RowIndex = rows.GetRowIndexBase(data) + (data[rowStartPos + ROW_INDEX_OFFSET] & 0x1F);
            }
            if (fields < RowProperties.FIELD_HEIGHT)
            {
                return;
            }
            int dataStartPos = rowStartPos + ROW_DATA_OFFSET;
            byte header = data[rowStartPos + ROW_TYPE_OFFSET];
            int heightCount = ((header & MASK_ROW_HEIGHT) == 0) ? 1 : 2;
            if ((fields & RowProperties.FIELD_HEIGHT) != 0)
            {
                rowProps.RawHeight = (short)GetIntValue(data, dataStartPos, heightCount);
            }
            if (fields < RowProperties.FIELD_XFINDEX)
            {
                return;
            }
            dataStartPos += heightCount;
            int xfCount = (header & MASK_ROW_XF) >> 3;
            if (xfCount > 0)
            {
                rowProps.XfIndex = GetIntValue(data, dataStartPos, xfCount) + 0x10;
            }
            else
            {
                rowProps.XfIndex = 15;
            }
        }
        /// <summary>
        /// Static form of the RowXfIndex getter.
        /// </summary>
        internal static int GetRowXfIndex(byte[] data, int rowStartPos)
        {
            byte rowOption = data[rowStartPos + ROW_TYPE_OFFSET];
            int oldCount = (rowOption & MASK_ROW_XF) >> 3;
            if (oldCount > 0)
            {
                return GetIntValue(data, rowStartPos + ROW_DATA_OFFSET + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2), oldCount) + 0x10;
            }
            return 15;
        }
        internal static byte GetRowOption(byte[] data, int rowStartPos, int optionIndex)
        {
            return data[rowStartPos + optionIndex];
        }
        internal static void SetRowOption(byte[] data, int rowStartPos, int optionIndex, byte value)
        {
            data[rowStartPos + optionIndex] = value;
        }
        /// <summary>
        /// Static form of the RowRawHeight getter.
        /// </summary>
        internal static int GetRowRawHeight(byte[] data, int rowStartPos)
        {
            byte rowOption = data[rowStartPos + ROW_TYPE_OFFSET];
            if ((rowOption & MASK_ROW_HEIGHT) == 0)
            {
                return (data[rowStartPos + ROW_DATA_OFFSET] & 0xFF);
            }
            return GetIntValue(data, rowStartPos + ROW_DATA_OFFSET, 2);
        }
        /// <summary>
        /// Writes a fresh header for a new row: options, the row index as an offset from
        /// rowIndexBase, the height in 1 or 2 bytes, the format minus 0x10 in 0 to 3 bytes, the
        /// type byte and a size byte for an empty cell run. Returns where the first cell goes and
        /// writes a terminator there when room remains. For example, height 300 and format 20 give
        /// type 0x0C and return startPos + 9.
        /// </summary>
        internal static int InitRowData(byte[] data, int startPos, int endPos, RowProperties rowProps, int rowIndexBase)
        {
            data[startPos + ROW_OPTION_OFFSET] = rowProps.OptionCommon;
            data[startPos + ROW_OPTION_OFFSET + 1] = rowProps.OptionExt;
            data[startPos + ROW_INDEX_OFFSET] = (byte)(rowProps.RowIndex - rowIndexBase);
            byte header = 0;
            int dataPos = startPos + ROW_DATA_OFFSET;
            if (rowProps.RawHeight > 0xFF)
            {
                header |= MASK_ROW_HEIGHT;
                SetIntValue2(data, dataPos, (int)rowProps.RawHeight);
                dataPos += 2;
            }
            else
            {
                data[dataPos] = (byte)rowProps.RawHeight;
                dataPos++;
            }
            if (rowProps.XfIndex > 0xF)
            {
                int xfIndex = rowProps.XfIndex - 0x10;
                if (xfIndex <= 0xFF)
                {
                    header |= 0x08;
                    data[dataPos] = (byte)xfIndex;
                    dataPos++;
                }
                else if (xfIndex <= 0xFFFF)
                {
                    header |= 0x10;
                    SetIntValue2(data, dataPos, xfIndex);
                    dataPos += 2;
                }
                else
                {
                    header |= 0x18;
                    SetIntValue3(data, dataPos, xfIndex);
                    dataPos += 3;
                }
            }
            data[startPos + ROW_TYPE_OFFSET] = header;
            // The size byte equals the cell end minus (startPos + 7); for startPos 0 and a 9-byte
            // header it is 2.
            data[startPos + ROW_DATASIZE_OFFSET] = (byte)(dataPos - startPos - ROW_DATA_OFFSET - 1);
            if (dataPos < endPos)
            {
                data[dataPos] = 0; //Mark end of cell data loop
            }
            return dataPos;
        }
        /// <summary>
        /// Writes the terminator only when the cell run stops before the row's end; a full row is
        /// bounded by its end instead.
        /// </summary>
        internal static void MarkCellEnd(byte[] data, int dataEndPos, int rowEndPos)
        {
            if (dataEndPos < rowEndPos)
            {
                data[dataEndPos] = 0;
            }
        }
        #endregion

        #region Cell end position
        /// <summary>
        /// Returns the offset just after the last cell. A size byte below 255 gives it directly as
        /// startPos + 7 + size. A size byte of 255 means the size was too large to cache, so the
        /// records are walked from the header end until a zero flag or endPos.
        /// </summary>
        internal static int GetCellEndPos(byte[] data, int startPos, int endPos)
        {
            if (data[startPos + ROW_DATASIZE_OFFSET] != byte.MaxValue) //Cached size
            {
                return startPos + ROW_DATA_OFFSET + 1 + data[startPos + ROW_DATASIZE_OFFSET];
            }
            byte rowOption = data[startPos + ROW_TYPE_OFFSET];
            int dataPos = startPos + ROW_DATA_OFFSET
                + ((rowOption & MASK_ROW_HEIGHT) == 0 ? 1 : 2)
                + ((rowOption & MASK_ROW_XF) >> 3);
            while (dataPos < endPos)
            {
                //Pos of end flag
                if (data[dataPos] == 0)
                {
                    return dataPos;
                }
                byte cellFlag = data[dataPos];
                dataPos += (cellFlag & MASK_CELL_XF) //Format size
                    + ((cellFlag & MASK_CELL_INDEX) == 0 ? 2 : 3) //(dataPos + 1) <= index <= (dataPos + 2)
                    + GetValueSize(cellFlag & MASK_VALUE_TYPE);
            }
            return dataPos;
        }
        #endregion

        #region Verification used by UnitTest/DesignerTest
        /// <summary>
        /// Diagnostic check of a stored row: columns must strictly increase, and the cached size
        /// byte must match the scanned end, or be 255 when that size is 255 or more. Problems are
        /// written to the console together with the cell list, and the result is false if any were
        /// found.
        /// </summary>
        internal static bool VerifyData(byte[] data, int startPos, int endPos)
        {
            bool verify = true;
            int dataPos = startPos + GetRowHeaderSize(data, startPos);
            int prevColumn = -1;
            int cellCount = 0;
            while (dataPos < endPos)
            {
                if (data[dataPos] == 0)
                {
                    break;
                }
                int curColumn = GetCellId(data, dataPos);
                if (curColumn <= prevColumn)
                {
                    Console.WriteLine("Invalid cell index detected: position("
                        + PalFormatter.IntToStr(dataPos) + "), index("
                        + PalFormatter.IntToStr(curColumn) + ") is not greater than prior one("
                        + PalFormatter.IntToStr(prevColumn) + ")");
                    verify = false;
                }
                prevColumn = curColumn;
                cellCount++;
                dataPos += (int)GetCellSize(data, dataPos);
            }
            // Converted to the same scale as the size byte: the scanned end minus (startPos + 7).
            dataPos -= (startPos + ROW_DATA_OFFSET + 1);
            if (dataPos >= byte.MaxValue && data[startPos + ROW_DATASIZE_OFFSET] != byte.MaxValue
                || dataPos < byte.MaxValue && dataPos != data[startPos + ROW_DATASIZE_OFFSET])
            {
                Console.WriteLine("Different row data size detected: calculated as " + PalFormatter.IntToStr(dataPos)
                    + " but cached as " + PalFormatter.IntToStr(data[startPos + ROW_DATASIZE_OFFSET]));
                verify = false;
            }
            if (!verify)
            {
                PrintCells(data, startPos, endPos);
            }
            return verify;
        }
        /// <summary>
        /// Same check against this instance's state. It also compares the parsed offsets and
        /// m_CellEndPos with a fresh scan and with the row end. Differences in individual offsets
        /// are printed but do not by themselves make the result false.
        /// </summary>
        internal bool VerifyData()
        {
            bool verify = true;
            if (m_CellEndPos > m_RowEndPos)
            {
                Console.WriteLine("Invalid cell end position(cached as " + PalFormatter.IntToStr(m_CellEndPos)
                    + ") which is greater than row end position(" + PalFormatter.IntToStr(m_RowEndPos) + ")");
                verify = false;
            }
            int prevColumn = -1;
            int cellCount = 0;
            int dataPos = m_RowStartPos + GetRowHeaderSize();
            while (dataPos < m_RowEndPos)
            {
                if (m_Data[dataPos] == 0)
                {
                    break;
                }
                int curColumn = GetCellId(m_Data, dataPos);
                if (curColumn <= prevColumn)
                {
                    Console.WriteLine("Invalid cell index detected: position("
                        + PalFormatter.IntToStr(dataPos) + "), index("
                        + PalFormatter.IntToStr(curColumn) + ") is not greater than prior one("
                        + PalFormatter.IntToStr(prevColumn) + ")");
                    verify = false;
                }
                prevColumn = curColumn;
                if (m_CellEndPos > -1) //Row properties has been parsed
                {
                    if (cellCount >= m_CellPos.Count)
                    {
                        Console.WriteLine("Different cell positions detected: calculated count is more than cached value("
                            + PalFormatter.IntToStr(m_CellPos.Count) + "), extra position is " + PalFormatter.IntToStr(dataPos));
                    }
                    else if (dataPos != m_CellPos[cellCount])
                    {
                        Console.WriteLine("Different cell position detected: calculated as " + PalFormatter.IntToStr(dataPos)
                            + " but cached as " + PalFormatter.IntToStr(m_CellPos[cellCount]));
                    }
                }
                cellCount++;
                dataPos += (int)GetCellSize(dataPos);
            }
            if (dataPos > m_RowEndPos)
            {
                Console.WriteLine("Invalid cell end position(calculated as " + PalFormatter.IntToStr(dataPos)
                    + ") which is greater than row end position(" + PalFormatter.IntToStr(m_RowEndPos) + ")");
                verify = false;
            }
            if (m_CellEndPos > -1 && dataPos != m_CellEndPos)
            {
                Console.WriteLine("Different cell end position detected: calculated as " + PalFormatter.IntToStr(dataPos)
                    + " but cached as " + PalFormatter.IntToStr(m_CellEndPos));
                verify = false;
            }
            dataPos -= (m_RowStartPos + ROW_DATA_OFFSET + 1);
            if (dataPos >= byte.MaxValue && m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET] != byte.MaxValue
                || dataPos < byte.MaxValue && dataPos != m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET])
            {
                Console.WriteLine("Different row data size detected: calculated as " + PalFormatter.IntToStr(dataPos)
                    + " but cached as " + PalFormatter.IntToStr(m_Data[m_RowStartPos + ROW_DATASIZE_OFFSET]));
                verify = false;
            }
            if (!verify)
            {
                PrintCells(m_Data, m_RowStartPos, m_RowEndPos);
            }
            return verify;
        }
        internal void PrintCells()
        {
            PrintCells(m_Data, m_RowStartPos, m_RowEndPos);
        }
        /// <summary>
        /// Lists every cell before the terminator as column:offset, comma separated, after a prefix
        /// that gives the count.
        /// </summary>
        internal static void PrintCells(byte[] data, int startPos, int endPos)
        {
            int dataPos = startPos + GetRowHeaderSize(data, startPos);
            StringBuilder sb = new StringBuilder();
            int cellCount = 0;
            while (dataPos < endPos)
            {
                if (data[dataPos] == 0)
                {
                    break;
                }
                sb.Append(PalFormatter.IntToStr(GetCellId(data, dataPos)));
                sb.Append(':');
                sb.Append(PalFormatter.IntToStr(dataPos));
                sb.Append(',');
                dataPos += (int)GetCellSize(data, dataPos);
                cellCount++;
            }
            Console.Write("Cells list(Id:Position; Count=" + PalFormatter.IntToStr(cellCount) + "): ");
            Console.WriteLine(sb.ToString());
        }
        #endregion
    }
}
