/*
 * Stores a sheet's rows as a list of byte blocks and maps between row indices, global positions
 * and block bytes. Each block holds up to 32 rows that share one row index base. A global position
 * packs the block number in the high bits and the row's slot within the block in the low five
 * bits. Position searches return a found position, or a negative value that encodes where the row
 * would be inserted. Inserting, expanding, trimming, removing and shifting rows all edit a block's
 * header table of slot ends and its packed row data, and call the abstract storage methods to
 * fetch, replace, insert or drop block arrays. Derived classes supply that storage and can ask for
 * change reports through NeedMarkChange, while two nested enumerators walk positions forward or
 * backward between bounds.
 */
using System;
using System.Text;
using Aspose.Cells.CellsSs.Comments;
using Aspose.Cells.CellsSs.Objs;
using Aspose.Cells.CellsSs.Formatting;
using System.IO;
using Aspose.Cells.CellsSs.BinSpt;
using Aspose.Cells.Bincode;
using Aspose.Cells.CellsSs.Ole;
using Aspose.Cells.CellsSs.Ds;
using System.Diagnostics;
using Aspose.Cells.CellsSs.Ots;
using Aspose.Cells.CellsSs.Drawing;
using Aspose.Cells.CellsSs.BinFile;
using Aspose.Cells.CellsSs.Charts;
using Aspose.Cells.CellsSs.Query;
using Aspose.Cells.CellsSs.Wbps;
using Aspose.Cells.CellsSs.Connection;
using Aspose.Cells.Systems;
using Aspose.Cells.Utility;
using Aspose.Cells.Rendering;
using Aspose.Cells.Slicers;
using Aspose.Cells.Traits;
using Aspose.Cells.CellsSs.Sorting;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 与单元支持相关的一套代码
    /// </summary>
    internal abstract class RowCollectionImplBinBlock : RowCollectionImplBin
    {
        /// <summary>
        /// A block size that means the row count in one block must not exceed 32.
        /// </summary>
        internal const int BITS_ROW_COUNT = 5;
        /// <summary>
        /// Mask for the low five bits. Applied to a global position it gives the row's slot in its
        /// block; applied to a row index it gives the row's offset from its block's base. Example:
        /// position 70 is block 2, slot 6.
        /// </summary>
        internal const int MASK_ROW_SN = 31;
        /// <summary>
        /// Equal to ~31. ANDing a row index with it clears the low five bits and leaves the block's
        /// row index base, so row 70 maps to base 64.
        /// </summary>
        internal const int CLEAR_ROW_SN = -32;
        /// <summary>
        /// Upper bound on rows per block. Because every base is a multiple of 32 and bases strictly
        /// increase, consecutive blocks' bases also differ by at least this much.
        /// </summary>
        internal const int BLOCK_ROW_COUNT = 32;
        /// <summary>
        /// Each block is prefixed with a byte that means row count in the block; then there are two bytes that mean the row index base
        /// that is right shifted by BITS_ROW_COUNT; then there are rowCount * POS_VALUE_SIZE bytes, each entry being the end position
        /// of the data of a row relative to BLOCK_HEADER_SIZE; finally the cell data of all rows in the block are appended.
        /// </summary>
        internal const int BLOCK_HEADER_BEFORE_POS = 3;
        /// <summary>
        /// Each position entry is a 24-bit big-endian value, so a block's row data can reach at
        /// most 16,777,215 bytes past BLOCK_HEADER_SIZE.
        /// </summary>
        internal const int POS_VALUE_SIZE = 3;
        /// <summary>
        /// Equals BLOCK_HEADER_BEFORE_POS plus BLOCK_ROW_COUNT entries of POS_VALUE_SIZE (3 + 32 *
        /// 3). The header therefore reserves room for a full block's table, and slot 0's data
        /// starts right here.
        /// </summary>
        internal const int BLOCK_HEADER_SIZE = 99;
        // 1 is the row count prefix;
        /// <summary>
        /// A RowCollection that contain StringTables.
        /// </summary>
        internal readonly FormulaPool m_FormulaPool;
        /// <summary>
        /// String table passed to row objects. It is not readonly because OnStringPoolChanged
        /// replaces it.
        /// </summary>
        internal IStringPool m_StringPool;

        /// <summary>
        /// Cell count that new blocks are sized for. Setting it through InitCellCount also
        /// recomputes m_InitBlockSize.
        /// </summary>
        internal int m_InitCellCount;
        /// <summary>
        /// Minimum byte length for a newly created block: the header plus sixteen times the
        /// estimated size of a row with m_InitCellCount cells.
        /// </summary>
        internal int m_InitBlockSize;

        // Each time block size needs to be expaned.
        internal int m_ExpandRowCount;
        // Each time the row cell size needs to be expaned, this value is added to the size directly.
        internal int m_ExpandCellCount;
        /// <summary>
        /// Byte form of m_ExpandCellCount, derived in the ExpandCellCount setter. It is the default
        /// slack given to a growing or trimmed row, and eight times it is the growth of a full
        /// block.
        /// </summary>
        internal int m_ExpandCellSize;
        /// <summary>
        /// Space requests for three cases: copying an existing row's raw bytes, one new row built
        /// from RowProperties, and several new rows. Each is re-initialised before it is handed to
        /// EnsureBinCapacity.
        /// </summary>
        internal readonly SpaceAllocatorCell m_AllocatorCell = new SpaceAllocatorCell();
        internal readonly SpaceAllocatorRow m_AllocatorRow = new SpaceAllocatorRow();
        internal readonly SpaceAllocatorRows m_AllocatorRows = new SpaceAllocatorRows();

        /// <summary>
        /// When true, GetRowByPosition gives out a new row object on every call instead of reusing
        /// m_CachedRow.
        /// </summary>
        internal bool m_MultiThreadReading = false;
        /// <summary>
        /// Index of the last block, or -1 when the collection holds no rows. Most methods test it
        /// before touching any block data.
        /// </summary>
        internal int m_LastPos = -1;
        /// <summary>
        /// Total row count over all blocks. The insert paths here add to it as rows are placed.
        /// </summary>
        internal int m_Count = 0;
        /// <summary>
        /// Row object reused by GetRowByPosition for repeated access to the same position when not
        /// in multi-thread mode.
        /// </summary>
        internal RowImplWithVarCellLength m_CachedRow = null;
        /// <summary>
        /// Returns a block's byte array. Callers fetch it again after any call that may swap the
        /// array, such as EnsureBinCapacity or ExpandRowData.
        /// </summary>
        protected abstract byte[] SetCurrentBlock(int block, bool withCellData);
        /// <summary>
        /// Row count and row index base of a given block, used throughout the search, insert and
        /// enumeration code.
        /// </summary>
        protected abstract int GetBlockRowCount(int block);
        protected abstract int GetBlockRowBase(int block);
        protected abstract byte[] GetBlockData(int block);
        /// <summary>
        /// Adds a block array at the given block index. The last argument is where used data ends,
        /// or -1 where callers pass no value.
        /// </summary>
        protected abstract void InsertBlockData(int block, byte[] data, int dataEndPos);
        protected abstract void InsertBlocksData(int block, byte[][] data, int[] dataEndPos);
        protected abstract void RemoveBlockData(int block);
        /// <summary>
        /// Removes rows from a start block and slot through an end block and slot. Remove and
        /// RemoveBetweenPosition pass both ends inclusive.
        /// </summary>
        protected abstract int RemoveBetween(int startBlock, int startSn, int endBlock, int endSn);
        protected abstract void UpdateBlockData(int block, byte[] data, int dataEndPos, int capacity);
        /// <summary>
        /// Called after a block's count byte has been lowered to keep only its first rows. The
        /// third argument is where the kept rows' data ends, the start of the first dropped slot.
        /// </summary>
        protected abstract void UpdateCutBlock(int block, byte[] data, int rowEndPos);
        /// <summary>
        /// Registers a larger replacement array for a block after the content has been copied into
        /// it.
        /// </summary>
        protected abstract void UpdateSizeChangedBlock(int block, byte[] data);
        /// <summary>
        /// Creates a new last block sized from the allocator's request. EnsureBinCapacity then
        /// returns BLOCK_HEADER_SIZE as the write position.
        /// </summary>
        protected abstract void InitAppendedBlock(ISpaceAllocator allocator);
        /// <summary>
        /// Used by ShiftDown and ShiftUp for the blocks left after the first one is handled, when
        /// the shift is a multiple of 32 and in-block offsets stay the same.
        /// </summary>
        protected abstract void ShiftRowIndexBase(int block, int rowIndexOffset);
        protected abstract void FinishTrimSequentially(int block, byte[] data, int rowStartPos, int dataEndPos, int freeSize);
        internal abstract int LoadDataForDebug(byte[] data, int offset);
        #region Constructor
        /// <summary>
        /// Sets the expansion settings through the InitCellCount and ExpandCellCount properties, so
        /// m_InitBlockSize, m_ExpandCellSize and the three allocators are derived together. No
        /// block exists yet, so m_LastPos keeps its initial -1.
        /// </summary>
        internal RowCollectionImplBinBlock(int initRowCapacity, int expandRowCount, int initCellCapacity, int expandCellCount, IStringPool stringPool, FormulaPool formulaPool)
        {
            m_ExpandRowCount = expandRowCount;
            InitCellCount = initCellCapacity;
            ExpandCellCount = expandCellCount;
            m_StringPool = stringPool;
            m_FormulaPool = formulaPool;
        }

        /// <summary>
        /// Copies sizing settings, counters and the multi-thread flag from another collection, but
        /// takes the string table and formula pool from the target Cells. Block contents are not
        /// copied here, and m_CachedRow starts empty.
        /// </summary>
        protected RowCollectionImplBinBlock(RowCollectionImplBinBlock source, Cells cells)
        {
            m_StringPool = cells.Sheets.StringTable;
            m_FormulaPool = cells.FormulaPool;

            m_InitCellCount = source.m_InitCellCount;
            m_InitBlockSize = source.m_InitBlockSize;
            m_ExpandRowCount = source.m_ExpandRowCount;
            m_ExpandCellCount = source.m_ExpandCellCount;
            m_ExpandCellSize = source.m_ExpandCellSize;

            // The allocator objects are not shared with the source, so they are configured again
            // from the copied expansion sizes.
            m_AllocatorCell.SetExpandCellBufferSize(m_ExpandCellSize);
            m_AllocatorRow.SetDefaultExpandCellCount(m_ExpandCellCount);
            m_AllocatorRows.SetDefaultExpandCellCount(m_ExpandCellCount);

            m_MultiThreadReading = source.m_MultiThreadReading;
            m_Count = source.m_Count;
            m_LastPos = source.m_LastPos;
        }
        #endregion

        #region GetPosition

        /// <summary>
        /// Any position inside a block resolves to that block's whole array. Callers then find the
        /// row with GetRowDataStartPosition and GetRowDataEndPosition.
        /// </summary>
        internal override byte[] GetRowData(int pos, bool withCellData)
        {
            return SetCurrentBlock(pos >> BITS_ROW_COUNT, withCellData);
        }

        /// <summary>
        /// When a derived class returns true, writes into block arrays are reported through
        /// OnDataChanged or UpdateBlockDataPart. A block argument of -1 suppresses the report for
        /// arrays not yet stored.
        /// </summary>
        protected virtual bool NeedMarkChange
        {
            get { return false; }
        }
        /// <summary>
        /// Hooks with empty default bodies. Derived storage may override them to receive the
        /// changed byte range of a block.
        /// </summary>
        protected virtual void SetCurrentBlock(int block, byte[] data) { }
        protected virtual void OnDataChanged(int block, byte[] data, int offset, int count) { }
        protected virtual void UpdateBlockDataPart(int block, byte[] data, int offset, int count) { }

        public override void OnStringPoolChanged(IStringPool np)
        {
            m_StringPool = np;
        }
        /// <summary>
        /// Gives the start of slot rowSn. Slot 0 always starts at BLOCK_HEADER_SIZE, and slot k
        /// starts where entry k, the end of slot k-1, points. Passing the row count gives the end
        /// of the last slot.
        /// </summary>
        internal static int GetRowDataPosition(byte[] data, int rowSn)
        {
            if (rowSn == 0) return BLOCK_HEADER_SIZE;

            int sn = (rowSn - 1) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            // Example: for rowSn 2 the entry sits at byte 6. Stored bytes 0x00, 0x01, 0x2C give
            // 300, so the slot starts at 399.
            return BLOCK_HEADER_SIZE + ((data[sn] << 16) | (data[sn + 1] << 8) | (int)data[sn + 2]);
        }

        /// <summary>
        /// Same lookup for a block stored inside a larger array at blockStart. Both the table
        /// offset and the result are shifted by blockStart.
        /// </summary>
        internal static int GetRowDataPosition(byte[] data, int blockStart, int rowSn)
        {
            if (rowSn == 0) return blockStart + BLOCK_HEADER_SIZE;

            int sn = (rowSn - 1) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS + blockStart;
            return blockStart + BLOCK_HEADER_SIZE + ((data[sn] << 16) | (data[sn + 1] << 8) | (int)data[sn + 2]);
        }

        /// <summary>
        /// End of the last row's used cell bytes, found with GetCellEndPos over that row's slot.
        /// Any reserved but unused bytes of the slot lie after it.
        /// </summary>
        internal static int GetLastCellEndPosition(byte[] data)
        {
            int count = data[0];
            int start = GetRowDataPosition(data, count - 1);
            return RowImplWithVarCellLength.GetCellEndPos(data, start, GetRowDataPosition(data, count));
        }

        /// <summary>
        /// Variant of GetLastCellEndPosition for a block stored at blockStart in a larger array.
        /// </summary>
        internal static int GetLastCellEndPosition(byte[] data, int blockStart)
        {
            int count = data[blockStart];
            int start = GetRowDataPosition(data, blockStart, count - 1);
            return RowImplWithVarCellLength.GetCellEndPos(data, start, GetRowDataPosition(data, blockStart, count));
        }

        /// <summary>
        /// Returns the used byte count of the last row only, from that row's start to its cell end.
        /// The blockStart overload does the same for an embedded block.
        /// </summary>
        internal static int GetBlockDataSize(byte[] data)
        {
            int count = data[0];
            int start = GetRowDataPosition(data, count - 1);

            return (RowImplWithVarCellLength.GetCellEndPos(data, start, GetRowDataPosition(data, count)) - start);
        }

        internal static int GetBlockDataSize(byte[] data, int blockStart)
        {
            int count = data[blockStart];
            int start = GetRowDataPosition(data, blockStart, count - 1);

            return (RowImplWithVarCellLength.GetCellEndPos(data, start, GetRowDataPosition(data, blockStart, count)) - start);
        }

        /// <summary>
        /// Slot 0 needs no table read because it always begins at BLOCK_HEADER_SIZE.
        /// </summary>
        internal override int GetRowDataStartPosition(int pos, byte[] data)
        {
            int sn = pos & MASK_ROW_SN;
            if (sn == 0) return BLOCK_HEADER_SIZE;

            return GetRowDataPosition(data, sn);
        }

        /// <summary>
        /// A slot ends where the next one begins, so the end of slot sn is entry sn + 1. For the
        /// last row this is the end of its reserved space, not of its data.
        /// </summary>
        internal override int GetRowDataEndPosition(int pos, byte[] data)
        {
            return GetRowDataPosition(data, (pos & MASK_ROW_SN) + 1);
        }

        /// <summary>
        /// Writes entry sn as a 24-bit big-endian offset from BLOCK_HEADER_SIZE. Entry sn is both
        /// the end of slot sn - 1 and the start of slot sn, so sn must be at least 1.
        /// </summary>
        protected void SetRowDataPosition(int block, byte[] data, int sn, int posValue)
        {
            posValue -= BLOCK_HEADER_SIZE;
            int pos = (sn - 1) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            data[pos] = (byte)(posValue >> 16);
            data[pos + 1] = (byte)((posValue >> 8) & 0xff);
            data[pos + 2] = (byte)(posValue & 0xff);

            // Arrays built before they are stored are written with block -1, so nothing is
            // reported for them.
            if (block > -1 && NeedMarkChange)
                OnDataChanged(block, data, pos, POS_VALUE_SIZE);
        }

        /// <summary>
        /// Writes consecutive entries from sn, one per value in rowsPos, then reports the whole run
        /// in one notification. The literal 3s equal POS_VALUE_SIZE and BLOCK_HEADER_BEFORE_POS.
        /// </summary>
        private void SetRowDataPositions(int block, byte[] data, int sn, int[] rowsPos)
        {
            int pos = (sn - 1) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            foreach (int posValue in rowsPos)
            {
                int newPosValue = posValue - BLOCK_HEADER_SIZE;
                data[pos++] = (byte)(newPosValue >> 16);
                data[pos++] = (byte)((newPosValue >> 8) & 0xff);
                data[pos++] = (byte)(newPosValue & 0xff);
            }

            if (block > -1 && NeedMarkChange)
                OnDataChanged(block, data, (sn - 1) * 3 + 3, rowsPos.Length * 3);
        }
        /// <summary>
        /// Writes a zero byte right after the used cell data, marking where the row's cells stop,
        /// but only when the slot has spare bytes past the data. When the data fills the slot
        /// exactly, nothing is written.
        /// </summary>
        private void MarkCellEnd(int block, byte[] data, int dataEndPos, int rowEndPos)
        {
            if (dataEndPos < rowEndPos)
            {
                data[dataEndPos] = 0;//Mark the end of the rows.
                if (block > -1 && NeedMarkChange)
                    UpdateBlockDataPart(block, data, dataEndPos, 1);
            }
        }

        internal override int CellExpandSize
        {
            get { return m_ExpandCellSize; }
        }

        internal override int GetCellCapacity(int cellCount)
        {
            return RowImplWithVarCellLength.GetCellCapacityAverage(cellCount);
        }

        /// <summary>
        /// Both capacity helpers use RowImplWithVarCellLength's average-size estimate.
        /// GetRowDataCapacity adds a row header estimate computed with the fixed argument 65535.
        /// </summary>
        internal override int GetRowDataCapacity(int cellCount)
        {
            return RowImplWithVarCellLength.GetRowHeaderCapacityAverage(65535) + RowImplWithVarCellLength.GetCellCapacityAverage(cellCount);
        }

        /// <summary>
        /// Same formula as GetRowDataCapacity, but private and non-virtual; the InitCellCount
        /// setter calls this one.
        /// </summary>
        private int InnerGetRowDataCapacity(int cellCount)
        {
            return RowImplWithVarCellLength.GetRowHeaderCapacityAverage(65535) + RowImplWithVarCellLength.GetCellCapacityAverage(cellCount);
        }

        /// <summary>
        /// Used size of a slot: GetCellEndPos finds where the cells end, then the start is
        /// subtracted.
        /// </summary>
        internal override int GetRowDataSize(byte[] rowData, int startPos, int endPos)
        {
            return RowImplWithVarCellLength.GetCellEndPos(rowData, startPos, endPos) - startPos;
        }

        /// <summary>
        /// Grows the reserved space of the row at pos by at least expandSize bytes and returns pos
        /// unchanged. It tries, in order: the free tail after the block's last row, the gap above
        /// the row, the slack after the next row's data, both gaps together, and finally moving
        /// every later row down, reallocating the block if the array is too small. A non-negative
        /// expandCapacity adds exactly that much extra; a negative one lets GetExpandCellSize or
        /// GetExpandBlockSize choose.
        /// </summary>
        internal override int ExpandRowData(int pos, int rowStartPos, int dataEndPos, int rowEndPos, int expandSize, int expandCapacity)
        {
            int block = pos >> BITS_ROW_COUNT;
            byte[] data = SetCurrentBlock(block, true);
            // sn is the row's slot. The byte offsets of the row come from the caller, since pos
            // carries none.
            int sn = pos & MASK_ROW_SN;
            Debug.Assert(rowStartPos <= dataEndPos && dataEndPos <= rowEndPos && rowEndPos <= data.Length,
                     "RowStart must be less than DataEnd which must be less than RowEnd");

            // If this is the last one, then all following space are free to use, so
            if (sn == data[0] - 1)
            {
                // For the last row everything past rowEndPos is unused, so only the array length
                // matters. A replacement array gets bytes only up to dataEndPos; the rest stays
                // zero.
                if (data.Length - rowEndPos < expandSize)
                {
                    // Example with expandCapacity -1, 3 rows and dataEndPos 600 bytes past the
                    // header, and m_ExpandRowCount 16: GetExpandBlockSize gives 16 / 3 * 600 =
                    // 3200 extra bytes beyond rowEndPos + expandSize.
                    byte[] newData = new byte[rowEndPos + expandSize + (expandCapacity >= 0 ? expandCapacity :
                            GetExpandBlockSize(data[0], dataEndPos - BLOCK_HEADER_SIZE))];
                    Array.Copy(data, 0, newData, 0, dataEndPos);

                    data = newData;
                    UpdateSizeChangedBlock(block, newData);
                }
                // If this row is the last one, doubles the expandSize
                if (expandCapacity < 0)
                {
                    // expandSize becomes at most m_ExpandCellSize larger, still within the free
                    // tail past rowEndPos.
                    expandSize = GetExpandCellSize(data.Length - rowEndPos, expandSize);
                }
                // Entry data[0] is the end of the last slot, so moving it later is all that
                // growing the last row needs.
                SetRowDataPosition(block, data, data[0], rowEndPos + expandSize);
                return pos;
            }

            // Calculates the row data start position.
            int startPos;
            int nextStartPos;
            int nextDataEndPos;
            // Otherwise, tries to allocate new space attempting the most upper or the most lower of this row
            // If it is the first row in this block, then can be allocated at the most upper.
            if (sn == 0)
                startPos = BLOCK_HEADER_SIZE;
            else
            {
                // Updates the dataEndPos.
                startPos = RowImplWithVarCellLength.GetCellEndPos(data,
                    GetRowDataPosition(data, sn - 1), rowStartPos);
                // startPos is where the previous row's used data ends. The bytes from there to
                // rowStartPos are the previous slot's slack and can be given to this row.
                if (rowStartPos - startPos >= expandSize)
                {//can be expanded at the upper.
                    expandSize = expandCapacity >= 0 ? expandSize + expandCapacity :
                        GetExpandCellSize(rowStartPos - startPos, expandSize);
                    // The used bytes move up by expandSize, and then this row's start entry moves
                    // up too. The slot end stays fixed, so the spare space at the end of the slot
                    // grows, and the previous slot shrinks by the same amount.
                    Array.Copy(data, rowStartPos, data, rowStartPos - expandSize, dataEndPos - rowStartPos);
                    if (NeedMarkChange)
                        OnDataChanged(block, data, rowStartPos - expandSize, dataEndPos - rowStartPos);

                    SetRowDataPosition(block, data, sn, rowStartPos - expandSize);

                    return pos;
                }
            }

            // Updates the rowEndPos firstly because it may be changed by this thread or other thread.
            nextStartPos = GetRowDataPosition(data, sn + 2);
            // The next slot runs from rowEndPos to nextStartPos, with its used data ending at
            // nextDataEndPos. Its slack can go to this row by sliding the next row's data down.
            nextDataEndPos = RowImplWithVarCellLength.GetCellEndPos(data, rowEndPos, nextStartPos);
            if (nextStartPos - nextDataEndPos >= expandSize)
            {// can be expanded at the lower.
                expandSize = expandCapacity >= 0 ? expandSize + expandCapacity :
                    GetExpandCellSize(nextStartPos - nextDataEndPos, expandSize);
                // The next row's data moves down by expandSize and its start entry, sn + 1, moves
                // with it. A zero marks its new data end. That same entry is the end of this row's
                // slot.
                Array.Copy(data, rowEndPos, data, rowEndPos + expandSize, nextDataEndPos - rowEndPos);
                if (NeedMarkChange)
                    OnDataChanged(block, data, rowEndPos + expandSize, nextDataEndPos - rowEndPos);

                MarkCellEnd(block, data, nextDataEndPos + expandSize, nextStartPos);
                SetRowDataPosition(block, data, sn + 1, rowEndPos + expandSize);
                return pos;
            }
            // Merges the two gaps(the upper gap and the lower gap).
            else if (rowStartPos - startPos + nextStartPos - nextDataEndPos >= expandSize)
            {
                // Neither gap alone is enough. This row's data first slides up to startPos, using
                // the whole upper gap, and the rest of the need comes from the next row's slack.
                // Example: upper gap 10, lower gap 15 and a request of 20 move the row up 10 and
                // the next row down 10.
                Array.Copy(data, rowStartPos, data, startPos, dataEndPos - rowStartPos);
                expandSize -= rowStartPos - startPos; //Deducts the upper free size
                Array.Copy(data, rowEndPos, data, rowEndPos + expandSize,
                    nextDataEndPos - rowEndPos);
                if (NeedMarkChange)
                    OnDataChanged(block, data, rowEndPos + expandSize, nextDataEndPos - rowEndPos);

                MarkCellEnd(block, data, nextDataEndPos + expandSize, nextStartPos);
                SetRowDataPosition(block, data, sn + 1, rowEndPos + expandSize);
                // Both boundaries change: the next slot starts later, and this slot now starts at
                // startPos.
                SetRowDataPosition(block, data, sn, startPos);
                return pos;
            }
            else
            {
                // From here every later row must move, so nextStartPos and nextDataEndPos are
                // widened to the last slot's end and the last row's used data end. When the next
                // row is itself the last one, the values from above already describe it.
                if (sn < data[0] - 2)
                {
                    nextStartPos = GetRowDataPosition(data, data[0]);
                    nextDataEndPos = RowImplWithVarCellLength.GetCellEndPos(data,
                        GetRowDataPosition(data, data[0] - 1), nextStartPos);
                }
                // If this block has no space, then change the whole block.
                if (data.Length - nextDataEndPos < expandSize)
                {
                    // The block array must grow. The row gets the request plus expandCapacity, or
                    // plus m_ExpandCellSize when expandCapacity is negative, and the block gets
                    // GetExpandBlockSize extra for later rows.
                    expandSize += expandCapacity >= 0 ? expandCapacity : m_ExpandCellSize;
                    byte[] newData = new byte[nextStartPos + expandSize + GetExpandBlockSize(data[0], nextDataEndPos - BLOCK_HEADER_SIZE)];
                    // The head, up to this row's used data, and the later rows' data are copied
                    // separately, so the later part lands expandSize further on.
                    Array.Copy(data, 0, newData, 0, dataEndPos);
                    Array.Copy(data, rowEndPos, newData, rowEndPos + expandSize,
                        nextDataEndPos - rowEndPos);

                    data = newData;
                    MarkCellEnd(block, data, nextDataEndPos + expandSize,
                        Math.Min(nextStartPos + expandSize, data.Length));
                    // ShiftPosition from sn + 1 moves the start entries of every later row, and
                    // the final slot end, by expandSize.
                    ShiftPosition(block, data, sn + 1, expandSize);

                    UpdateSizeChangedBlock(block, newData);

                    return pos;
                }

                // The array is long enough. expandSize may still grow by up to m_ExpandCellSize,
                // bounded by the tail past nextStartPos when that tail covers the request, else by
                // the tail past the last used byte.
                expandSize = expandCapacity >= 0 ? expandSize + expandCapacity : GetExpandCellSize(
                    data.Length - nextStartPos >= expandSize ? 
                        data.Length - nextStartPos : data.Length - nextDataEndPos, expandSize);
                Array.Copy(data, rowEndPos, data, rowEndPos + expandSize,
                      nextDataEndPos - rowEndPos);
                if (NeedMarkChange)
                    OnDataChanged(block, data, rowEndPos + expandSize, nextDataEndPos - rowEndPos);

                MarkCellEnd(block, data, nextDataEndPos + expandSize,
                    Math.Min(nextStartPos + expandSize, data.Length));
                // Later rows' entries move by expandSize. For a positive shift ShiftPosition caps
                // the final slot end at the array length, so the last row absorbs the move inside
                // its own slack.
                ShiftPosition(block, data, sn + 1, expandSize);

                return pos;
            }
        }
        /// <returns>A global position(including sn) that new space can be allocated from. Note this does not include the prevStartP and this value
        ///  may be affected by the new prevStartP.</returns>
        private int EnsureBinCapacity(int blockPos, int sn, ISpaceAllocator allocator,
            int prevRowStartP, int prevDataEndP, int rowStartPosP, int dataEndPosP, int rowEndPosP)
        {
            // Finds room for the allocator's request in block blockPos and returns the byte offset
            // where the new data is to be written. The room is either after the block's last row
            // (sn negative or not below the row count) or just before slot sn. It may move row
            // data, shift later entries or swap in a larger array, but it leaves inserting new
            // position entries to the caller. The trailing arguments are cached byte positions,
            // with -1 meaning compute here. A block index past the last block, or an empty
            // collection, starts a new block through InitAppendedBlock.
            if (blockPos > m_LastPos)
            {
                InitAppendedBlock(allocator);
                return BLOCK_HEADER_SIZE;
            }
            // A negative block index means the last block, or a new first block when there are
            // none.
            if (blockPos < 0)
            {
                if (m_LastPos < 0)
                {
                    InitAppendedBlock(allocator);
                    return BLOCK_HEADER_SIZE;
                }
                else
                {
                    blockPos = m_LastPos;
                }
            }
            int prevRowStartPos = prevRowStartP;
            int prevDataEndPos = prevDataEndP;
            int rowStartPos = rowStartPosP;
            int dataEndPos = dataEndPosP;
            int rowEndPos = rowEndPosP;
            
            byte[] data = SetCurrentBlock(blockPos, true);
            int count = data[0];
            // Appending after the block's last row. Only the array's free tail is a candidate,
            // first past the last slot end and then past the last row's used data.
            if (sn < 0 || sn >= count) // Appends after the last row of the block.
            {
                if (rowStartPos < 0)
                {
                    rowStartPos = GetRowDataPosition(data, count);
                }
                // First try: the bytes between the last slot end and the array end. On success the
                // new data starts exactly at the old slot end.
                if (!allocator.Allocate(data.Length - rowStartPos))
                {
                    if (prevDataEndPos < 0)
                    {
                        if (prevRowStartPos < 0)
                        {
                            prevRowStartPos = GetRowDataPosition(data, count - 1);
                        }
                        prevDataEndPos = RowImplWithVarCellLength.GetCellEndPos(data, prevRowStartPos, rowStartPos);
                    }
                    // Second try also counts the last row's slack. On success the new data starts
                    // at that row's used end, and the caller's entry write shortens the last slot
                    // to match.
                    if (!allocator.Allocate(data.Length - prevDataEndPos))
                    {
                        // Nothing fits. Allocate(-1) is called before AllocatedValue sizes a new
                        // array that extends past rowStartPos by AllocatedValue or the
                        // GetExpandBlockSize estimate, whichever is larger. Only bytes up to
                        // prevDataEndPos are copied.
                        allocator.Allocate(-1);
                        byte[] newData = new byte[rowStartPos +
                            Math.Max(allocator.AllocatedValue, GetExpandBlockSize(data[0],
                            prevDataEndPos - BLOCK_HEADER_SIZE))];
                        Array.Copy(data, 0, newData, 0, prevDataEndPos);

                        UpdateSizeChangedBlock(blockPos, newData);
                        return prevDataEndPos;
                    }
                    else
                    {
                        return prevDataEndPos;
                    }
                }
                else
                {
                    return rowStartPos;
                }
            }
            else // Inserts before an existing row, then we need shift the cells.
            {
                if (rowStartPos < 0)
                {
                    rowStartPos = GetRowDataPosition(data, sn);
                }
                if (sn > 0) // sn==0, rowStartPos == prevDataStartPos
                {
                    if (prevDataEndPos < 0)
                    {
                        if (prevRowStartPos < 0)
                        {
                            prevRowStartPos = GetRowDataPosition(data, sn - 1);
                        }
                        prevDataEndPos = RowImplWithVarCellLength.GetCellEndPos(data, prevRowStartPos, rowStartPos);
                    }
                    // First try for an insert: the previous row's slack alone. The new data is put
                    // at the very end of that slack, just before slot sn, so no existing byte
                    // moves.
                    if (allocator.Allocate(rowStartPos - prevDataEndPos))
                    {
                        return rowStartPos - allocator.AllocatedValue;
                    }
                }
                else
                {
                    // Slot 0 has no previous row and so no upper gap. Setting prevDataEndPos to
                    // rowStartPos makes the sums below count only the slot's own slack.
                    prevDataEndPos = rowStartPos;
                }

                if (rowEndPos < 0)
                {
                    rowEndPos = GetRowDataPosition(data, (int)(sn + 1));
                }
                if (dataEndPos < 0)
                {
                    dataEndPos = RowImplWithVarCellLength.GetCellEndPos(data, rowStartPos, rowEndPos);
                }
                // Second try: previous slack plus row sn's own slack. Row sn's data slides down to
                // leave AllocatedValue bytes after prevDataEndPos, still ending inside its old
                // slot, and a zero marks its new data end.
                if (allocator.Allocate(rowStartPos - prevDataEndPos + rowEndPos - dataEndPos))
                {
                    // Example: prevDataEndPos 500, row sn's data at 520 to 560 in a slot ending at
                    // 600, and a request of 30. The data moves to 530 to 570, a zero goes at 570,
                    // and the new row gets 500 to 530.
                    int tmpP = prevDataEndPos + allocator.AllocatedValue;
                    Array.Copy(data, rowStartPos, data, tmpP, dataEndPos - rowStartPos);

                    if (NeedMarkChange)
                        OnDataChanged(blockPos, data, tmpP, dataEndPos - rowStartPos);

                    MarkCellEnd(blockPos, data, tmpP + dataEndPos - rowStartPos,
                        rowEndPos);
                    return prevDataEndPos;
                }
                else //if not use the allocated, then change the whole block.
                {
                    // Neither gap is enough, so every later row must move. rowEndPos and
                    // dataEndPos are widened to the block's last slot end and last used byte.
                    if (sn + 1 < count)
                    {
                        rowEndPos = GetRowDataPosition(data, count);
                        dataEndPos = RowImplWithVarCellLength.GetCellEndPos(data,
                            GetRowDataPosition(data, data[0] - 1), rowEndPos);
                    }
                    // Third try: the array's free tail, first past the last slot end and then past
                    // the last used byte. Data from slot sn on moves down by AllocatedValue, later
                    // entries follow, and the new row gets the space at rowStartPos.
                    if (allocator.Allocate(data.Length - rowEndPos) || allocator.Allocate(data.Length - dataEndPos))
                    {
                        Array.Copy(data, rowStartPos, data, rowStartPos + allocator.AllocatedValue, dataEndPos - rowStartPos);
                        if (NeedMarkChange)
                            OnDataChanged(blockPos, data, rowStartPos + allocator.AllocatedValue, dataEndPos - rowStartPos);

                        MarkCellEnd(blockPos, data, dataEndPos + allocator.AllocatedValue,
                            Math.Min(data.Length, rowEndPos + allocator.AllocatedValue));
                        ShiftPosition(blockPos, data, sn + 1, allocator.AllocatedValue);

                        return rowStartPos;
                    }
                    else if (allocator.Allocate(data.Length - dataEndPos + rowStartPos - prevDataEndPos))
                    {
                        // Fourth try combines the previous row's slack with the free tail. The
                        // moved data lands at prevDataEndPos + AllocatedValue, and tmpP1 becomes
                        // the net shift applied to the later entries.
                        int tmpP1 = prevDataEndPos + allocator.AllocatedValue;
                        Array.Copy(data, rowStartPos, data, tmpP1, dataEndPos - rowStartPos);
                        if (NeedMarkChange)
                            OnDataChanged(blockPos, data, tmpP1, dataEndPos - rowStartPos);

                        tmpP1 = tmpP1 - rowStartPos;
                        MarkCellEnd(blockPos, data, dataEndPos + tmpP1,
                            Math.Min(data.Length, rowEndPos + tmpP1));
                        ShiftPosition(blockPos, data, sn + 1, tmpP1);

                        return prevDataEndPos;
                    }
                    else
                    {
                        // Last resort: a new array of length dataEndPos plus AllocatedValue or the
                        // GetExpandBlockSize estimate, whichever is larger. The header and table,
                        // the data before prevDataEndPos, and the data from slot sn on (shifted by
                        // AllocatedValue) are copied. The previous row's slack is not copied, so
                        // the returned rowStartPos opens a zeroed gap for the new row.
                        allocator.Allocate(-1);
                        byte[] newData = new byte[dataEndPos + Math.Max(allocator.AllocatedValue,
                            GetExpandBlockSize(data[0], dataEndPos - BLOCK_HEADER_SIZE))];
                        // data[0] * 3 + 3 covers the count byte, the base bytes and every entry
                        // currently in use.
                        Array.Copy(data, 0, newData, 0, data[0] * 3 + 3);
                        Array.Copy(data, BLOCK_HEADER_SIZE, newData, BLOCK_HEADER_SIZE, prevDataEndPos - BLOCK_HEADER_SIZE);

                        Array.Copy(data, rowStartPos, newData, rowStartPos + allocator.AllocatedValue,
                            dataEndPos - rowStartPos);
                        data = newData;

                        MarkCellEnd(blockPos, data,
                            dataEndPos + allocator.AllocatedValue, Math.Min(data.Length, rowEndPos + allocator.AllocatedValue));
                        ShiftPosition(blockPos, data, sn + 1, allocator.AllocatedValue);

                        UpdateSizeChangedBlock(blockPos, data);
                        return rowStartPos;
                    }
                }
            }
        }

        /// <summary>
        /// Extra bytes to reserve when a block's array must grow. A full block gets eight times
        /// m_ExpandCellSize. Otherwise the used data is scaled by how many more rows could still
        /// come, capped by m_ExpandRowCount. Example: 8 rows using 800 bytes with m_ExpandRowCount
        /// 16 give min(24, 16) / 8 * 800 = 1600.
        /// </summary>
        protected int GetExpandBlockSize(int rowCount, int rowsDataSize)
        {
            if (rowCount == BLOCK_ROW_COUNT) return m_ExpandCellSize << 3;
            return (int)(((float)Math.Min
                (BLOCK_ROW_COUNT - rowCount, m_ExpandRowCount) / rowCount) * rowsDataSize);
        }

        /// <summary>
        /// Grows a request by up to m_ExpandCellSize without passing the free space. Example:
        /// available 100, request 20 and m_ExpandCellSize 48 give 68.
        /// </summary>
        private int GetExpandCellSize(int available, int minSize)
        {
            return Math.Min(available, minSize + m_ExpandCellSize);
        }

        /// <summary>
        /// Adds offset to the position entries from entry sn through entry data[0], the final slot
        /// end, which moves the start of every row from slot sn on. sn 0 is treated as 1 because
        /// slot 0 has no entry. For a positive offset the final entry is capped so the last slot
        /// never passes the array end. Example: 4 rows, sn 2, offset 10: entries 2 and 3 gain 10
        /// and entry 4 gains up to 10.
        /// </summary>
        protected void ShiftPosition(int block, byte[] data, int sn, int offset)
        {
            int count;
            int countWithSign;
            if (sn > 1)
            {
                count = offset > 0 ? data[0] - sn : data[0] - sn + 1;
                countWithSign = (sn - 1) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            }
            else
            {
                count = (int)(offset > 0 ? data[0] - 1U : data[0]);
                countWithSign = BLOCK_HEADER_BEFORE_POS;
            }

            int p;
            for (; count > 0; count--)
            {
                p = ((data[countWithSign] << 16) | (data[countWithSign + 1] << 8) | (int)data[countWithSign + 2]) + offset;
                data[countWithSign++] = (byte)(p >> 16);
                data[countWithSign++] = (byte)((p >> 8) & 0xff);
                data[countWithSign++] = (byte)(p & 0xff);
            }
            // The final entry is handled separately so the cap can apply. For zero or negative
            // offsets the loop has already moved it.
            if (offset > 0)
            {
                p = Math.Min(((data[countWithSign] << 16) | (data[countWithSign + 1] << 8) | (int)data[countWithSign + 2]) + offset,
                    data.Length - BLOCK_HEADER_SIZE);
                data[countWithSign++] = (byte)(p >> 16);
                data[countWithSign++] = (byte)((p >> 8) & 0xff);
                data[countWithSign] = (byte)(p & 0xff);
            }
            // The reported range runs from the first changed entry's byte to the last byte
            // written.
            p = countWithSign - ((sn > 1 ? (sn - 1) * POS_VALUE_SIZE : 0) + POS_VALUE_SIZE);
            if (block > -1 && NeedMarkChange)
                OnDataChanged(block, data, countWithSign - p, p + 1);
        }

        /// <summary>
        /// Cuts the slack of the row at pos down to freeSize bytes (m_ExpandCellSize when negative)
        /// and returns pos. Entries move only when dataEndPos + freeSize is below rowEndPos. For
        /// the last row only its end entry moves. In sequential mode only the next row's data moves
        /// up, and that row keeps the freed bytes as slack. Otherwise all later rows move up and
        /// their entries shift, so the freed bytes end up past the last slot.
        /// </summary>
        internal override int TrimRowData(int pos, int rowStartPos, int dataEndPos, int rowEndPos, int freeSize0, bool sequential)
        {
            int freeSize = freeSize0;
            if (freeSize < 0) freeSize = m_ExpandCellSize;
            int block = pos >> BITS_ROW_COUNT;
            // sn here is one past the row's slot, which is the index of the entry holding this
            // row's slot end.
            int sn = (pos & MASK_ROW_SN) + 1;
            byte[] data = SetCurrentBlock(block, true);
            // min is the new slot end: the used data plus the slack to keep. Example: data ending
            // at 400 with freeSize 48 cuts a slot ending at 600 back to 448.
            int min = dataEndPos + freeSize;

            Debug.Assert(rowStartPos <= dataEndPos && dataEndPos <= rowEndPos && rowEndPos <= data.Length,
                "RowStart must be less than DataEnd which must be less than RowEnd");

            // The last row has nothing after it to move.
            if (sn == data[0])
            {
                if (min < rowEndPos)
                    SetRowDataPosition(block, data, sn, min);
                if (sequential)
                {
                    // Sequential trimming of the last row is finished by the derived
                    // FinishTrimSequentially, which runs whether or not the entry moved.
                    FinishTrimSequentially(block, data, rowStartPos, dataEndPos, freeSize);
                }
                return pos;
            }
            // Move the next rows to the freeSpace.
            if (min < rowEndPos)
            {
                if (sequential)
                {
                    // Only the next row's used bytes move. Its slot end stays put, so the freed
                    // space becomes the next row's slack and no further rows move.
                    int addRowSize = RowImplWithVarCellLength.GetCellEndPos(data, rowEndPos, GetRowDataPosition(data, sn + 1)) - rowEndPos;
                    Array.Copy(data, rowEndPos, data, min, addRowSize);
                    SetRowDataPosition(block, data, sn, min);

                    // The zero after the moved data ends the next row's cells inside its now
                    // larger slot. The update covers the moved bytes plus this marker.
                    data[addRowSize + min] = 0;//Mark the end of the row.
                    UpdateBlockDataPart(block, data, min, addRowSize + 1);
                }
                else
                {
                    // Every later slot, up to the last slot end, moves up by rowEndPos - min.
                    // ShiftPosition applies the same negative offset to entry sn and every later
                    // entry.
                    int size = GetRowDataPosition(data, (int)(data[0])) - rowEndPos;
                    Array.Copy(data, rowEndPos, data, min, size);
                    if (NeedMarkChange)
                        OnDataChanged(block, data, min, size);
                    ShiftPosition(block, data, sn, min - rowEndPos);
                }
            }
            return pos;
        }

        public override int ExpandRowCount
        {
            get { return m_ExpandRowCount; }
            set { m_ExpandRowCount = value; }
        }

        public override int InitCellCount
        {
            get { return m_InitCellCount; }
            set
            {
                m_InitCellCount = value;
                // The header plus the row estimate shifted left by 4, that is, room for 16 rows,
                // half a block. A row estimate of 200 bytes gives 99 + 3200 = 3299.
                m_InitBlockSize = BLOCK_HEADER_SIZE + (InnerGetRowDataCapacity(value) << (BITS_ROW_COUNT - 1));
            }
        }
        public int ExpandCellCount
        {
            get { return m_ExpandCellCount; }
            set
            {
                m_ExpandCellCount = value;
                // Keeps the byte size and the three allocators in line with the new count.
                m_ExpandCellSize = RowImplWithVarCellLength.GetCellCapacityAverage(value);

                m_AllocatorCell.SetExpandCellBufferSize(m_ExpandCellSize);
                m_AllocatorRow.SetDefaultExpandCellCount(value);
                m_AllocatorRows.SetDefaultExpandCellCount(value);
            }
        }

        /// <summary>
        /// Builds a one-row block: the row's data size plus m_InitBlockSize bytes, count 1, the
        /// row's base, and an end entry just past the row's data. -blockPos - 1 is negative for any
        /// block index, so none of these writes is reported. InitRowData's result is passed on as
        /// the data end.
        /// </summary>
        private void InsertBlock(int blockPos, RowProperties rowProps, int rowDataSize)
        {
            byte[] newData = new byte[rowDataSize + m_InitBlockSize];
            newData[0] = 1;
            int dataBase = GetBaseOfRowIndex(rowProps.RowIndex);
            SetRowIndexBase(-blockPos - 1, newData, dataBase);
            m_Count++;

            rowDataSize += BLOCK_HEADER_SIZE;
            SetRowDataPosition(-blockPos - 1, newData, 1, rowDataSize);
            InsertBlockData(blockPos, newData,
                RowImplWithVarCellLength.InitRowData(newData, BLOCK_HEADER_SIZE, rowDataSize, rowProps, dataBase));
        }

        /// <summary>
        /// Builds one block from count consecutive RowProperties, giving each row rowDataSize
        /// bytes. The base comes from the first row, so all of them must share it.
        /// </summary>
        private void InsertBlock(int blockPos, RowProperties[] rowsProps, int indexStart, int count, int rowDataSize)
        {
            byte[] newData = new byte[Math.Max(rowDataSize * count, m_InitBlockSize)];
            newData[0] = (byte)(count);
            int dataBase = GetBaseOfRowIndex(rowsProps[indexStart].RowIndex);
            SetRowIndexBase(-blockPos - 1, newData, dataBase);
            m_Count += count;

            // From here blockPos is reused as the running end of the rows written so far.
            blockPos = BLOCK_HEADER_SIZE;
            int endPos = blockPos;
            for (int i = 0; i < count; i++)
            {
                blockPos += rowDataSize;
                SetRowDataPosition(-1, newData, i + 1, blockPos);
                endPos = RowImplWithVarCellLength.InitRowData(newData, blockPos - rowDataSize, blockPos,
                    rowsProps[indexStart + i], dataBase);
            }
            InsertBlockData(blockPos, newData, endPos);
        }

        /// <summary>
        /// Inserts one row described by rowProps and returns its position. position -1 appends: the
        /// row joins the last block when its index is below that block's base + 32; otherwise a new
        /// block is added. A non-negative position is an insertion point such as a decoded
        /// GetPosition result. A slot-0 position whose row lies below that block's base gets a new
        /// block at that block index.
        /// </summary>
        public override int InsertRow(int position, RowProperties rowProps, int initCellCapacity)
        {
            // The allocator is prepared with the row and its cell capacity before any path below
            // asks it for space.
            m_AllocatorRow.Init(rowProps, initCellCapacity);
            int lastBlock = m_LastPos;
            // An empty collection gets block 0 holding this single row.
            if (lastBlock < 0)
            {
                m_AllocatorRow.Allocate(-1);
                InsertBlock(0, rowProps, m_AllocatorRow.AllocatedValue);
                return 0;
            }
            int blockPos;
            int globalPos;
            int sn;
            if (position < 0)
            {
                if (rowProps.RowIndex < GetBlockRowBase(lastBlock) + BLOCK_ROW_COUNT)
                {
                    blockPos = lastBlock;
                    sn = GetBlockRowCount(lastBlock);
                    globalPos = lastBlock << BITS_ROW_COUNT | sn;
                }
                else 
                {
                    // The row's base lies past the last block's 32-row range, so it starts a new
                    // block whose slot 0 is the returned position.
                    lastBlock++;
                    m_AllocatorRow.Allocate(-1);
                    InsertBlock(lastBlock, rowProps, m_AllocatorRow.AllocatedValue);
                    return lastBlock << BITS_ROW_COUNT;
                }
            }
            else
            {
                blockPos = position >> BITS_ROW_COUNT;
                if (blockPos > lastBlock)
                {
                    lastBlock++;
                    m_AllocatorRow.Allocate(-1);
                    InsertBlock(lastBlock, rowProps, m_AllocatorRow.AllocatedValue);
                    return lastBlock << BITS_ROW_COUNT;
                }
                lastBlock = blockPos;

                sn = position & MASK_ROW_SN;
                if (sn == 0 && rowProps.RowIndex < GetBlockRowBase(lastBlock))
                {
                    m_AllocatorRow.Allocate(-1);
                    InsertBlock(lastBlock, rowProps, m_AllocatorRow.AllocatedValue);
                    return position;
                }
                globalPos = position;
            }

            // EnsureBinCapacity returns the byte offset for the new row. The block array is
            // fetched again afterwards because it may have been moved or replaced.
            int rowStartPos = EnsureBinCapacity(lastBlock, sn, m_AllocatorRow,
                -1, -1, -1, -1, -1);

            byte[] data = SetCurrentBlock(lastBlock, true);

            // Shifts right of the rows' position and makes enough size of the sn.
            int sni = (sn) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            // Entries sn + 1 through the old count slide one entry right, freeing entry sn + 1 for
            // the new row's slot end. When appending, nothing needs to move.
            if (sn < data[0]) Array.Copy(data, sni, data, sni + POS_VALUE_SIZE, (data[0] - sn) * POS_VALUE_SIZE);
            // Increases the count before use the newSN.
            data[0]++;
            m_Count++;

            // Entry sn is the end of the previous slot and the start of the new one. Slot 0 has no
            // entry because it always starts at BLOCK_HEADER_SIZE. The write below then sets the
            // new slot's end to its start plus AllocatedValue.
            if (sn > 0)
                SetRowDataPosition(lastBlock, data, sn, rowStartPos);

            // Sets the end position of the previous rows.
            // Sets the start position of the new reconstructed row.
            SetRowDataPosition(lastBlock, data, sn + 1, rowStartPos + m_AllocatorRow.AllocatedValue);

            // Writes the new row data
            sni = m_AllocatorRow.WriteRowHeaderData(data, rowStartPos);
            // The reported change runs from the block start to the end of the written row header,
            // covering the count, the table and the new row.
            if (NeedMarkChange)
                OnDataChanged(lastBlock, data, 0, sni);
            return globalPos;
        }
        /// <summary>
        /// Inserts rows, expected in ascending row index order, and returns the position of the
        /// first. A single element falls back to InsertRow. Rows are placed in up to three groups:
        /// a head appended to an existing block with the same base, a tail put in front of the
        /// block at the insertion point when it shares that block's base, and a middle written as
        /// new blocks, one per base. An insertion strictly inside a block puts every row into that
        /// block.
        /// </summary>
        public override int InsertRows(int position, RowProperties[] rowsProps, int initCellCapacity)
        {
            if (rowsProps.Length == 0)
                return position;
            else if (rowsProps.Length == 1)
                return InsertRow(position, rowsProps[0], initCellCapacity);

            // s and t bound the rows still to place, t exclusive. ri is the base of the first of
            // them.
            int s = 0;
            int t = rowsProps.Length;
            int ri = GetBaseOfRowIndex(rowsProps[s].RowIndex);
            int lastBlock = 0;
            int globalPos;

            if (m_LastPos < 0) globalPos = 0;
            else
            {
                // Checks the rowBase or the empty rows.
                bool emptyRowsInserted = false;//Mark to test if rows make block.
                int lastWithRowBase = -1;//Mark to test if rows make next block.
                if (position < 0)
                {
                    // When appending, a first row whose base is past the last block's base opens
                    // new blocks after it; otherwise the head joins the last block.
                    if (ri > GetBlockRowBase(m_LastPos))
                    {
                        lastBlock = m_LastPos + 1;
                        globalPos = lastBlock << BITS_ROW_COUNT;
                    }
                    else //append to the last block
                    {
                        emptyRowsInserted = true;
                        lastBlock = m_LastPos;
                        globalPos = lastBlock << BITS_ROW_COUNT | GetBlockRowCount(lastBlock);
                    }
                }
                else // insert to the specified position
                {
                    globalPos = position;
                    lastBlock = position >> BITS_ROW_COUNT;
                    if (lastBlock > m_LastPos)
                    {
                        // An insertion point past the last block still merges the head into the
                        // last block when the first row has that block's base.
                        if (ri == GetBlockRowBase(m_LastPos))
                        {//make the last row insert to the last block.
                            lastBlock = m_LastPos;
                            emptyRowsInserted = true;
                            globalPos = (m_LastPos << BITS_ROW_COUNT) | GetBlockRowCount(lastBlock);
                        }
                    }
                    else
                    {
                        int sn = position & MASK_ROW_SN;
                        // At slot 0 of an existing block, rows may go partly to the previous block
                        // and partly in front of this one. lastWithRowBase holds the final row's
                        // base as a candidate tail to prepend, and is reset to -1 when there is
                        // none.
                        if (sn == 0)
                        {
                            lastWithRowBase = GetBaseOfRowIndex(rowsProps[t - 1].RowIndex);
                            if (ri < GetBlockRowBase(lastBlock))
                            {
                                if (lastWithRowBase == ri || lastWithRowBase < GetBlockRowBase(lastBlock))
                                {
                                    lastWithRowBase = -1;
                                }
                                // The first rows share the previous block's base, so they are
                                // appended to that block and the insertion point becomes its end.
                                if (lastBlock > 0 && ri == GetBlockRowBase(lastBlock - 1))
                                {
                                    emptyRowsInserted = true;
                                    lastBlock--;
                                    globalPos = lastBlock << BITS_ROW_COUNT | GetBlockRowCount(lastBlock);
                                }
                            }
                            else if (lastWithRowBase > ri && (lastBlock < m_LastPos && lastWithRowBase == GetBlockRowBase(lastBlock + 1)))
                            {
                                // The final row's base equals the next block's base, so no tail
                                // goes in front of this block.
                                lastWithRowBase = -1;
                            }
                        }
                        else if (!(sn < GetBlockRowCount(lastBlock)))
                        {
                            // The insertion point is past this block's last row. The head is
                            // appended here when it shares this block's base; otherwise insertion
                            // moves to slot 0 of the next block.
                            lastWithRowBase = GetBaseOfRowIndex(rowsProps[t - 1].RowIndex);
                            if (ri == GetBlockRowBase(lastBlock))
                            {
                                emptyRowsInserted = true;
                                if (!(lastWithRowBase != ri && lastBlock != m_LastPos) || lastWithRowBase < GetBlockRowBase(lastBlock + 1))
                                {
                                    lastWithRowBase = -1;
                                }
                            }
                            else
                            {
                                lastBlock++;
                                globalPos = lastBlock << BITS_ROW_COUNT;
                                if (lastBlock > m_LastPos || lastWithRowBase < GetBlockRowBase(lastBlock))
                                {
                                    lastWithRowBase = -1;
                                }
                            }
                        }
                        else
                        {//The normal process for inserting rows in the middle.
                            //Not include the rows with row index base.
                            int count = t - s;
                            // Strictly inside a block, every remaining row goes into this block at
                            // slot sn and no new block is made.
                            m_AllocatorRows.Init(rowsProps, s, count, initCellCapacity);

                            int rowStartPos = EnsureBinCapacity(lastBlock, sn, m_AllocatorRows, -1, -1, -1, -1, -1);
                            byte[] data = SetCurrentBlock(lastBlock, true);

                            // Shifts right of the rows' position and makes enough size of the sn.
                            sn = sn * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
                            // sn briefly holds a byte offset into the table, and (sn - 3) /
                            // POS_VALUE_SIZE recovers the slot. The entries after slot sn slide
                            // right by count entries.
                            Array.Copy(data, sn, data, sn + count * POS_VALUE_SIZE, (data[0] - (sn - 3) / POS_VALUE_SIZE) * POS_VALUE_SIZE);
                            sn = (sn - 3) / POS_VALUE_SIZE;

                            data[0] += (byte)(count);
                            // Adds the allocated size to entry sn + count and every later entry,
                            // which are the starts of the rows that follow the new ones.
                            ShiftPosition(lastBlock, data, sn + count, m_AllocatorRows.AllocatedValue);
                            m_Count += count;

                            int[] newPos = new int[count];
                            // Writes the new row data
                            int endPos = m_AllocatorRows.WriteRowsHeaderData(data, rowStartPos, newPos);
                            // newPos receives each new row's start from WriteRowsHeaderData, and
                            // entries sn through sn + count - 1 are set from it.
                            for (int i = 0; i < newPos.Length; i++)
                            {
                                SetRowDataPosition(-1,data, sn + i, newPos[i]);
                            }

                            if (NeedMarkChange)
                                OnDataChanged(lastBlock, data, 0, endPos);
                            return position;
                        }
                    }
                }

                // Head: rows below the first row's base + 32 are appended after the last row of
                // lastBlock.
                if (emptyRowsInserted)
                {
                    int s1 = s + 1;
                    // ri becomes the first row index past the current base, and the scan stops at
                    // the first row that reaches it.
                    ri += BLOCK_ROW_COUNT;//because the last row is always a row with row index base.
                    for (; s1 < t; s1++)
                    {
                        if (rowsProps[s1].RowIndex >= ri)
                            break;
                    }
                    int count = s1 - s;
                    m_AllocatorRows.Init(rowsProps, s, count, initCellCapacity);

                    // Slot -1 asks EnsureBinCapacity to append after the block's last row.
                    int rowStartPos = EnsureBinCapacity(lastBlock, -1, m_AllocatorRows,
                        -1, -1, -1, -1, -1);
                    byte[] data = SetCurrentBlock(lastBlock, true);

                    // Shifts right of the rows' position and makes enough size of the sn.
                    int sn = data[0];
                    // sn is the old count, so the new rows take slots sn to sn + count - 1.
                    data[0] += (byte)(count);

                    int[] newPos = new int[count];
                    // Writes the new row data
                    int endPos = m_AllocatorRows.WriteRowsHeaderData(data, rowStartPos, newPos);
                    for (int i = 0; i < newPos.Length; i++)
                    {
                        SetRowDataPosition(-1,data, sn + i, newPos[i]);
                    }
                    // The final entry is the end of the last new slot: the write start plus the
                    // allocator's total.
                    SetRowDataPosition(lastBlock, data, sn + count,
                        rowStartPos + m_AllocatorRows.AllocatedValue);

                    if (NeedMarkChange)
                        OnDataChanged(lastBlock, data, 0, endPos);
                    globalPos = lastBlock << BITS_ROW_COUNT | sn;
                    m_Count += count;

                    if (s1 == t)
                        return globalPos;
                    // The remaining rows go on in the following block, starting from the base of
                    // the next unplaced row.
                    lastBlock++;
                    s = s1;
                    ri = GetBaseOfRowIndex(rowsProps[s].RowIndex);
                }

                // Tail: rows from the end that reach lastWithRowBase go in front of lastBlock,
                // which has that base.
                if (lastWithRowBase > -1)
                {
                    // Scans back from the second-to-last row, so t1 ends as the first row whose
                    // index is at least lastWithRowBase.
                    int t1 = t - 2;
                    for (; t1 >= s; t1--)
                    {
                        if (rowsProps[t1].RowIndex < lastWithRowBase)
                            break;
                    }
                    t1++;

                    int count = t - t1;
                    m_AllocatorRows.Init(rowsProps, t1, count, initCellCapacity);

                    // Slot 0 places the space before the block's first row.
                    int rowStartPos = EnsureBinCapacity(lastBlock, 0, m_AllocatorRows, -1, -1, -1, -1, -1);
                    byte[] data = SetCurrentBlock(lastBlock, true);

                    // Every existing entry slides right by count entries, freeing entries 1 to
                    // count for the new rows.
                    Array.Copy(data, BLOCK_HEADER_BEFORE_POS, data, count * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS,
                        data[0] * POS_VALUE_SIZE);

                    data[0] += (byte)(count);
                    // ShiftPosition adds the allocated size to entry count and every later entry,
                    // moving the rows that were already in the block behind the new ones.
                    ShiftPosition(lastBlock, data, count, m_AllocatorRows.AllocatedValue);
                    m_Count += count;

                    int[] newPos = new int[count];
                    // Writes the new row data
                    int endPos = m_AllocatorRows.WriteRowsHeaderData(data, rowStartPos, newPos);
                    // The loop starts at 1 because slot 0 has no entry of its own.
                    for (int i = 1; i < newPos.Length; i++)
                    {
                        SetRowDataPosition(-1,data, i, newPos[i]);
                    }
                    if (NeedMarkChange)
                        OnDataChanged(lastBlock, data, 0, endPos);

                    // If the tail took every remaining row, the position found for the head is the
                    // result. Otherwise t drops to t1 and the middle rows follow.
                    if (t1 == s)
                        return globalPos;
                    t = t1; // The first row in the last left block didn't insert yet.
                }
            }

            // Middle rows become new blocks, one per distinct base, and all of them are counted
            // here at once.
            m_Count += t - s;
            ri += BLOCK_ROW_COUNT;//Since the first one must be with row index base.
            // changedBlocks first holds the index where each new block's rows end, then, reused
            // below, each block's data end. Its length bounds the number of bases the rows can
            // span.
            int[] changedBlocks = new int[Math.Min(t - s, (rowsProps[t - 1].RowIndex - rowsProps[s].RowIndex) >> BITS_ROW_COUNT) + 2];
            int blockCount = 0;

            // Example: remaining rows 5, 10, 40 and 70 break before 40 (at least 0 + 32) and
            // before 70 (at least 32 + 32). That gives three blocks of 2, 1 and 1 rows.
            for (int i = s + 1; i < t; i++)
            {
                if (rowsProps[i].RowIndex >= ri)
                {
                    changedBlocks[blockCount] = i;
                    blockCount++;
                    ri = GetBaseOfRowIndex(rowsProps[i].RowIndex) + BLOCK_ROW_COUNT;
                }
            }
            changedBlocks[blockCount] = t;
            blockCount++;

            // m_LastPos is advanced for all the new blocks here, before InsertBlocksData receives
            // them.
            m_LastPos += blockCount;
            byte[][] newBlocks = new byte[blockCount][];
            for (int i = 0; i < blockCount; i++)
            {
                ri = changedBlocks[i] - s;
                m_AllocatorRows.Init(rowsProps, s, ri, initCellCapacity);
                s = changedBlocks[i];
                m_AllocatorRows.Allocate(-1);
                // Each new block gets at least m_InitBlockSize bytes.
                byte[] newBlock = new byte[Math.Max(BLOCK_HEADER_SIZE + m_AllocatorRows.AllocatedValue, m_InitBlockSize)];
                newBlocks[i] = newBlock;

                newBlock[0] = (byte)ri;
                int[] newPos = new int[ri];
                changedBlocks[i] = m_AllocatorRows.WriteRowsHeaderData(newBlock, BLOCK_HEADER_SIZE, newPos);
                for (int n = 1; n < ri; n++)
                {
                    SetRowDataPosition(-1,newBlock, n, newPos[n]);
                }
                SetRowDataPosition(-1,newBlock, ri, BLOCK_HEADER_SIZE + m_AllocatorRows.AllocatedValue);
            }
            InsertBlocksData(lastBlock, newBlocks, changedBlocks);
            return globalPos;
        }

        /// <summary>
        /// Copies an existing row's used bytes into a new one-row block with m_ExpandCellSize of
        /// slack after them. The base comes from the row's own index.
        /// </summary>
        private void InsertBlock(int blockPos, RowImplWithVarCellLength impl)
        {
            m_Count++;
            int size = impl.CellEndPos - impl.RowDataStartPos;

            byte[] newData = new byte[size + m_ExpandCellSize + m_InitBlockSize];
            newData[0] = 1;
            SetRowDataPosition(-1, newData, 1, BLOCK_HEADER_SIZE + size + m_ExpandCellSize);
            SetRowIndexBase(-1, newData, GetBaseOfRowIndex(impl.RowIndex));

            Array.Copy(impl.Data, impl.RowDataStartPos, newData, BLOCK_HEADER_SIZE, size);
            InsertBlockData(blockPos, newData, BLOCK_HEADER_SIZE + size);
        }
        /// <summary>
        /// Inserts a copy of an existing row. Only rows in the variable-length byte form are copied
        /// as raw bytes; any other row type goes to the base implementation. Placement follows the
        /// RowProperties overload.
        /// </summary>
        public override int InsertRow(int position, AbstractRow rowData, int shareMode)
        {
            if (!(rowData is RowImplWithVarCellLength))
                return base.InsertRow(position, rowData, shareMode);

            RowImplWithVarCellLength impl = (RowImplWithVarCellLength)rowData;
            if (m_LastPos < 0)
            {
                InsertBlock(0, impl);
                return 0;
            }
            int blockPos;
            int sn;
            int globalPos;
            if (position < 0)
            {
                if (impl.RowIndex < GetBlockRowBase(m_LastPos) + BLOCK_ROW_COUNT)
                {
                    blockPos = m_LastPos;
                    sn = GetBlockRowCount(blockPos);
                    globalPos = blockPos << BITS_ROW_COUNT | sn;
                }
                else // new block after the last block
                {
                    InsertBlock(m_LastPos + 1, impl);
                    return m_LastPos << BITS_ROW_COUNT;
                }
            }
            else // insert to the specified position
            {
                blockPos = position >> BITS_ROW_COUNT;
                if (blockPos > m_LastPos)
                {
                    InsertBlock(m_LastPos + 1, impl);
                    return m_LastPos << BITS_ROW_COUNT;
                }
                sn = position & MASK_ROW_SN;
                if (sn == 0)
                {
                    if (impl.RowIndex < GetBlockRowBase(blockPos))
                    {
                        InsertBlock(blockPos, impl);
                        return position;
                    }
                }
                globalPos = position;
            }

            int newRowSize = impl.CellEndPos - impl.RowDataStartPos;
            // The allocator receives the row's used size, negated, and a row count of one.
            m_AllocatorCell.Init(-newRowSize, 1);
            int rowStartPos = EnsureBinCapacity(blockPos, sn, m_AllocatorCell, -1, -1, -1, -1, -1);

            byte[] data = SetCurrentBlock(blockPos, true);

            // Shifts right of the rows' position and makes enough size of the sn.
            int sni = (sn) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
            // Entries after slot sn slide one entry right. At the end of the block the length is
            // zero and nothing moves.
            Array.Copy(data, sni, data, sni + POS_VALUE_SIZE, (data[0] - sn) * POS_VALUE_SIZE);
            // Increases the count before use the newSN.
            data[0]++;
            m_Count++;

            // Sets the start position of the row.
            if (sn > 0)
                SetRowDataPosition(-1, data, sn, rowStartPos);
            // Sets the end position of the row.
            SetRowDataPosition(-1, data, sn + 1, rowStartPos + m_AllocatorCell.AllocatedValue);

            // The row's used bytes are copied unchanged from the source row's array.
            Array.Copy(impl.Data, impl.RowDataStartPos, data, rowStartPos, newRowSize);

            if (NeedMarkChange)
                OnDataChanged(blockPos, data, 0, rowStartPos + newRowSize);

            return globalPos;
        }
        /// <summary>
        /// Inserts count rows read from another collection, starting at srcPosition, and returns
        /// the first new position. Rows from a collection of another kind are inserted one by one
        /// and trimmed. Rows from another block collection are copied as raw table entries and data
        /// bytes, with the same head, middle and tail grouping as the RowProperties overload, and
        /// whole source blocks are copied when the middle spans several.
        /// </summary>
        public override int InsertRows(int position, AbstractRowCollection rows, int srcPosition, int count, int shareMode)
        {
            if (count == 0)
                return position;
            else if (count == 1)
                return InsertRow(position, rows.GetRowByPosition(srcPosition < 0 ?
                    rows.GetAdjacentPosition(-1, false) : srcPosition, true), shareMode);

            RowCollectionImplBinBlock impl;
            byte[] data;
            int srcBlock;
            int srcSn;
            int blockPos;
            int globalPos;
            if (!(rows is RowCollectionImplBinBlock))
            {
                int start = position;
                int realPosition = position;
                EnsureCapacity(count);
                IPositionEnumerator e = rows.GetPositionEnumeratorBetweenPosition(srcPosition, -1, false);
                for (int i = 0; i < count; i++)
                {
                    srcPosition = e.MoveNext();
                    realPosition = InsertRow(realPosition, rows.GetRowByPosition(
                                    srcPosition, true), shareMode);
                    if (start < 0)
                        start = realPosition;

                    // Each copied row is trimmed with TrimSequentially(0, 0), and the next
                    // insertion point is the position after it.
                    GetRowByPosition(realPosition, true).TrimSequentially(0, 0);
                    realPosition = GetAdjacentPosition(realPosition, false);
                }
                return start;
            }
            impl = (RowCollectionImplBinBlock)(rows);
            // A negative source position means the source's first row.
            if (srcPosition < 0)
            {
                srcPosition = 0;
                srcBlock = 0;
                srcSn = 0;
            }
            else
            {
                srcBlock = srcPosition >> BITS_ROW_COUNT;
                srcSn = srcPosition & MASK_ROW_SN;
            }

            // Checks the rowBase or the empty rows.
            if (m_LastPos < 0)
            {
                blockPos = 0;
                globalPos = 0;
            }
            else
            {
                // The first copied row's base decides whether the head can join an existing block.
                int srcRowBase = impl.GetBlockRowBase(srcBlock);
                // Can insert into the empty rows also
                bool emptyRowsInserted = false;//Mark to test if rows make block.
                int lastWithRowBase = -1;//Mark to test if rows make next block.

                if (position < 0)
                {
                    if (srcRowBase > GetBlockRowBase(m_LastPos))
                    {
                        blockPos = m_LastPos + 1;
                        globalPos = blockPos << BITS_ROW_COUNT;
                    }
                    else //append to the last block
                    {
                        emptyRowsInserted = true;
                        blockPos = m_LastPos;
                        globalPos = blockPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos);
                    }
                }
                else // insert to the specified position
                {
                    globalPos = position;
                    blockPos = position >> BITS_ROW_COUNT;
                    if (blockPos > m_LastPos)
                    {
                        if (srcRowBase == GetBlockRowBase(m_LastPos))
                        {//make the last row insert to the last block.
                            blockPos = m_LastPos;
                            emptyRowsInserted = true;
                            globalPos = m_LastPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos);
                        }
                    }
                    else
                    {
                        int posSn = position & MASK_ROW_SN;
                        if (posSn == 0)
                        {
                            // Position of the last row to copy, found through the source's
                            // sequence numbers. Its base decides whether a tail can go in front of
                            // the block.
                            lastWithRowBase = rows.GetSequencePosition(rows.GetPositionSequence(srcPosition) + count - 1);
                            int rowBase = GetBaseOfRowIndex(rows.GetIdByPosition(lastWithRowBase));
                            if (srcRowBase < GetBlockRowBase(blockPos))
                            {
                                if (rowBase == srcRowBase || rowBase < GetBlockRowBase(blockPos))
                                {
                                    lastWithRowBase = -1;
                                }
                                if (blockPos > 0 && srcRowBase == GetBlockRowBase(blockPos - 1))
                                {
                                    emptyRowsInserted = true;
                                    blockPos--;
                                    globalPos = blockPos << BITS_ROW_COUNT | GetBlockRowCount(blockPos);
                                }
                            }
                            else if (rowBase > srcRowBase && (blockPos < m_LastPos && rowBase == GetBlockRowBase(blockPos + 1)))
                            {
                                lastWithRowBase = -1;
                            }
                        }
                        else if (!(posSn < GetBlockRowCount(blockPos)))
                        {
                            lastWithRowBase = rows.GetSequencePosition(rows.GetPositionSequence(srcPosition) + count - 1);
                            int rowBase = impl.GetBlockRowBase(lastWithRowBase >> BITS_ROW_COUNT);
                            if (srcRowBase == GetBlockRowBase(blockPos))
                            {
                                emptyRowsInserted = true;
                                if (!(rowBase != srcRowBase && blockPos != m_LastPos) || rowBase < GetBlockRowBase(blockPos + 1))
                                {
                                    lastWithRowBase = -1;
                                }
                            }
                            else
                            {
                                blockPos++;
                                globalPos = blockPos << BITS_ROW_COUNT;
                                if (blockPos > m_LastPos || rowBase < GetBlockRowBase(blockPos))
                                {
                                    lastWithRowBase = -1;
                                }
                            }
                        }
                        else
                        {
                            // Inside a block, the rows' entries and data are copied directly from
                            // the source block.
                            data = impl.SetCurrentBlock(srcBlock, true);
                            // Gets the data start position of the first row.
                            int startPos = GetRowDataPosition(data, srcSn);
                            // Makes sure the appended rows can be written into the specified position.
                            int newRowsSize = GetRowDataPosition(data, srcSn + count) - startPos;
                            m_AllocatorCell.Init(-newRowsSize, count);
                            int startDataPos = EnsureBinCapacity(blockPos, posSn, m_AllocatorCell, -1, -1, -1, -1, -1);
                            // Rechecks the block buffer. Because EnsureBinCapacity maybe changed it.
                            byte[] bin = SetCurrentBlock(blockPos, true);

                            // Updates the info.
                            int n = bin[0];
                            // Entry posSn, the start of the first inserted row, is set to where
                            // space was found.
                            SetRowDataPosition(-1,bin, posSn, startDataPos);
                            int sni = (posSn) * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS;
                            // Makes enough size for the next n positions.
                            Array.Copy(bin, sni, bin, sni + count * POS_VALUE_SIZE, (n - posSn) * POS_VALUE_SIZE);

                            // Source entries srcSn + 1 onward land in entries posSn + 1 onward,
                            // still holding offsets that are valid in the source block.
                            Array.Copy(data, srcSn * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS,
                                bin, sni, count * POS_VALUE_SIZE);

                            // Because new rows is inserted, some next next block positions in the
                            // same block may be changed.
                            Array.Copy(data, startPos, bin, startDataPos, newRowsSize);

                            if (startDataPos != startPos)
                            {
                                // bin[0] is set to posSn + count for a moment so ShiftPosition
                                // touches only the copied entries, rebasing them by the distance
                                // between source and target data starts. Example: source rows
                                // began at 400 and target at 250, so each copied entry loses 150.
                                bin[0] = (byte)(posSn + count);
                                ShiftPosition(-1, bin, posSn + 1, startDataPos - startPos);
                            }
                            // The real count: old rows plus copied rows.
                            bin[0] = (byte)(n + count);

                            if (NeedMarkChange)
                                OnDataChanged(blockPos, bin, 0, startDataPos + newRowsSize);
                            m_Count += count;
                            return globalPos;
                        }
                    }
                }

                if (emptyRowsInserted)
                {
                    data = impl.SetCurrentBlock(srcBlock, true);
                    // Gets the data start position of the first row.
                    int startPos = GetRowDataPosition(data, srcSn);
                    // Should check the source block's row count
                    int n = data[0] - srcSn;
                    // Only the rows left in the source block can be appended in this step; the
                    // rest go to later steps.
                    if (n > count)
                    {
                        n = count;
                    }
                    // Makes sure the appended rows can be written into the specified position.
                    int newRowsSize = GetRowDataPosition(data, srcSn + n) - startPos;
                    m_AllocatorCell.Init(-newRowsSize, n);
                    int startDataPos = EnsureBinCapacity(blockPos, -1, m_AllocatorCell, -1, -1, -1, -1, -1);
                    // Rechecks the block buffer. Because EnsureBinCapacity maybe changed it.
                    byte[] bin = SetCurrentBlock(blockPos, true);

                    // Updates the info.
                    int n1 = bin[0];
                    // Entry n1, the old end of the last slot, becomes the start of the first
                    // appended row.
                    SetRowDataPosition(-1,bin, n1, startDataPos);
                    bin[0] = (byte)(bin[0] + n);
                    Array.Copy(data, srcSn * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS, bin, n1 * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS,
                        n * POS_VALUE_SIZE);

                    // Because new rows is inserted, some next next block positions in the
                    // same block may be changed.
                    Array.Copy(data, startPos, bin, startDataPos, newRowsSize);
                    // Copied entries are rebased when the data landed at a different offset than
                    // in the source.
                    if (startDataPos != startPos)
                    {
                        ShiftPosition(-1, bin, n1 + 1, startDataPos - startPos);
                    }

                    m_Count += n;
                    if (NeedMarkChange)
                        OnDataChanged(blockPos, bin, 0, -1);

                    if (n == count)
                        return globalPos;
                    // The remaining rows start at the next source block and the next target block.
                    count -= n;
                    srcBlock++;
                    srcSn = 0;
                    blockPos++;
                }

                if (lastWithRowBase > -1)
                {
                    data = impl.SetCurrentBlock(lastWithRowBase >> BITS_ROW_COUNT, true);
                    // s is the number of rows in the source block up to and including the last one
                    // to copy. n of them, at most count, are taken from the end.
                    int s = (lastWithRowBase & MASK_ROW_SN) + 1;
                    int n;
                    // Should check the last block's row count
                    if (s > count)
                    {
                        s -= count;
                        n = count;
                    }
                    else
                    {
                        n = s;
                        s = 0;
                    }

                    // Gets the data start position of the first row.
                    int startPos = GetRowDataPosition(data, s);
                    // Makes sure the appended rows can be written into the specified position.
                    int newRowsSize = GetRowDataPosition(data, s + n) - startPos;
                    m_AllocatorCell.Init(-newRowsSize, n);
                    int startDataPos = EnsureBinCapacity(blockPos, 0, m_AllocatorCell, -1, -1, -1, -1, -1);
                    // Rechecks the block buffer. Because EnsureBinCapacity maybe changed it.
                    byte[] bin = SetCurrentBlock(blockPos, true);

                    // Updates the info.
                    int n1 = bin[0];
                    // Existing entries slide right by n, freeing entries 1 to n for the copied
                    // ones.
                    Array.Copy(bin, 3, bin, 3 + n * POS_VALUE_SIZE, n1 * POS_VALUE_SIZE);
                    Array.Copy(data, s * POS_VALUE_SIZE + BLOCK_HEADER_BEFORE_POS, bin, POS_VALUE_SIZE, n * POS_VALUE_SIZE);

                    // Because new rows is inserted, some next next block positions in the
                    // same block may be changed.
                    Array.Copy(data, startPos, bin, startDataPos, newRowsSize);
                    if (startDataPos != startPos)
                    {
                        // As above, bin[0] is set to n for a moment so only the copied entries are
                        // rebased.
                        bin[0] = (byte)n;
                        ShiftPosition(-1, bin, 1, startDataPos - startPos);
                    }
                    bin[0] = (byte)(n1 + n);

                    m_Count += n;
                    if (NeedMarkChange)
                        OnDataChanged(blockPos, bin, 0, -1);
                    if (n == count)
                        return globalPos;
                    count -= n;
                }
            }

            // Counts how many source blocks the remaining rows span, starting at slot srcSn of
            // srcBlock.
            int blockRowCount = impl.GetBlockRowCount(srcBlock) - srcSn;
            int blockCount;
            if (blockRowCount < count)
            {
                int b = srcBlock + 1;
                do
                {
                    blockRowCount += impl.GetBlockRowCount(b++);
                } while (blockRowCount < count);
                blockCount = b - srcBlock;
            }
            else
            {
                blockCount = 1;
            }

            // If splitted a new block;
            if (srcSn > 0)
            {
                // A copy that starts inside a source block becomes a new block holding rows srcSn
                // onward, up to count. It keeps the source's base bytes, and its entries are
                // rebased to start at BLOCK_HEADER_SIZE.
                data = impl.SetCurrentBlock(srcBlock, true);
                int startDataPos = GetRowDataPosition(data, srcSn);
                blockRowCount = Math.Min((int)(data[0]), srcSn + count);
                int newBlockSize = GetRowDataPosition(data, blockRowCount) - startDataPos;
                blockRowCount -= srcSn;

                byte[] newBlock = new byte[BLOCK_HEADER_SIZE + newBlockSize];
                Array.Copy(data, 1, newBlock, 1, 2);
                newBlock[0] = (byte)blockRowCount;

                Array.Copy(data, 3 + srcSn * POS_VALUE_SIZE, newBlock, POS_VALUE_SIZE,
                    blockRowCount * POS_VALUE_SIZE);
                Array.Copy(data, startDataPos, newBlock, BLOCK_HEADER_SIZE, newBlockSize);
                // ShiftPosition with sn 0 adjusts entries 1 onward by BLOCK_HEADER_SIZE -
                // startDataPos, turning source offsets into offsets in the new array.
                ShiftPosition(-1, newBlock, 0, BLOCK_HEADER_SIZE - startDataPos);
                m_Count += blockRowCount;
                InsertBlockData(blockPos, newBlock, -1);

                if (count == blockRowCount)
                    return globalPos;
                count -= blockRowCount;
                blockCount--;
                srcBlock++;
                blockPos++;
            }

            if (blockCount > 1)
            {
                do
                {
                    data = impl.SetCurrentBlock(srcBlock++, true);
                    // Whole source blocks in between are copied as they are, into arrays of the
                    // same length, up to the end of their used data.
                    byte[] newBlock = new byte[data.Length];
                    blockRowCount = data[0];
                    int newBlockSize = RowImplWithVarCellLength.GetCellEndPos(data,
                        GetRowDataPosition(data, blockRowCount - 1), GetRowDataPosition(data, blockRowCount));
                    Array.Copy(data, 0, newBlock, 0, newBlockSize);

                    InsertBlockData(blockPos, newBlock, newBlockSize);
                    m_Count += blockRowCount;
                    count -= blockRowCount;
                    blockCount--;
                    blockPos++;
                } while (blockCount > 1);
            }

            // Do the last blocks, don't forget
            data = impl.SetCurrentBlock(srcBlock, true);
            // The final source block gives its first count rows. The new array ends at their last
            // slot end, bytes from index 1 (base, table and data) are copied, and the count byte
            // is set to count.
            byte[] b1 = new byte[GetRowDataPosition(data, count)];
            int lastBlockSize = RowImplWithVarCellLength.GetCellEndPos(data,
                GetRowDataPosition(data, count - 1), b1.Length);
            Array.Copy(data, 1, b1, 1, lastBlockSize - 1);
            b1[0] = (byte)count;
            InsertBlockData(blockPos, b1, lastBlockSize);
            m_Count += count;

            return globalPos;
        }

        #endregion

        /// <summary>
        /// Read from m_Count rather than summed over blocks.
        /// </summary>
        public override int Count
        {
            get { return m_Count; }
        }


        /// <summary>
        /// Searches every block. A found row returns its position; otherwise the result is
        /// -(insertion position) - 1, which is always negative. An empty collection gives -1, that
        /// is, insertion at 0.
        /// </summary>
        public override int GetPosition(int row)
        {
            if (m_LastPos < 0)
                return -1;

            return GetPositionInner(row, 0, m_LastPos);
        }

        /// <summary>
        /// Like GetPosition(row), but starts from rawPos, a previously known position. When
        /// rawPos's block has the row's base, the slot there is checked first and the search
        /// narrows to one side of it. Otherwise the block search is bounded by how many bases lie
        /// between the two.
        /// </summary>
        public override int GetPosition(int row, int rawPos)
        {
            if (m_LastPos < 0)
                return -1;
            if (row < 0)
                return -1;
            if (rawPos < 0)
                return GetPositionInner(row, 0, m_LastPos);

            int block = rawPos >> BITS_ROW_COUNT;
            int rowBase = GetBaseOfRowIndex(row);
            int blockBase;
            // A hint past the last block: the row is in the last block, after it (slot 0 of the
            // next block), or in an earlier block at most (base difference >> 5) blocks back.
            if (block > m_LastPos)
            {
                blockBase = GetBlockRowBase(m_LastPos);
                if (blockBase == rowBase)
                    return GetPositionInBlock(row & MASK_ROW_SN, m_LastPos,
                        SetCurrentBlock(m_LastPos, true));
                else if (blockBase < rowBase)
                    return -(((m_LastPos + 1) << BITS_ROW_COUNT) + 1);
                else if (m_LastPos == 0)
                    return -1;
                return GetPositionInner(row, Math.Max(0, m_LastPos - ((blockBase - rowBase) >> BITS_ROW_COUNT)), m_LastPos - 1);
            }
            blockBase = GetBlockRowBase(block);
            if (blockBase == rowBase)
            {
                int sn = rawPos & MASK_ROW_SN;
                byte[] data = SetCurrentBlock(block, true);
                if (sn < data[0])
                {
                    // targetSn is the in-block offset of the row now at the hinted slot, compared
                    // with the wanted offset rawSn.
                    int targetSn = RowImplWithVarCellLength.GetRowIndexOffset(data, GetRowDataPosition(data, sn));
                    int rawSn = row & MASK_ROW_SN;
                    if (targetSn == rawSn)
                        return rawPos;
                    else if (targetSn < rawSn)
                    {
                        sn++;
                        // The row would come after the block's last row, so the insertion point is
                        // slot count: -(block << 5) - count - 1.
                        if (sn == data[0])
                            return -(block << BITS_ROW_COUNT) - sn - 1;
                        return GetPositionInBlock(rawSn, block, data, sn, data[0] - 1);
                    }
                    //targetSn > rawSn
                    if (sn == 0)
                        return -(block << BITS_ROW_COUNT) - 1;
                    // The wanted row lies before the hinted slot, so only slots 0 to sn - 1 are
                    // searched.
                    return GetPositionInBlock(rawSn, block, data, 0, sn - 1);
                }
                // A hint slot past the block's end falls back to a search of the whole block.
                return GetPositionInBlock(row & MASK_ROW_SN, block, data);
            }
            else if (blockBase < rowBase)
            {
                if (block == m_LastPos)
                {
                    return -(((m_LastPos + 1) << BITS_ROW_COUNT)) - 1;
                }
                // Bases strictly increase by at least 32 per block, so a row whose base is d above
                // this block's is at most d >> 5 blocks later. Example: bases 64 and 192 allow at
                // most 4 blocks on.
                return GetPositionInner(row, block + 1,
                    Math.Min(m_LastPos, block + ((rowBase - blockBase) >> BITS_ROW_COUNT)));
            }
            if (block == 0)
                return -1;
            // Same bound looking back: the row's block can be at most (blockBase - rowBase) >> 5
            // blocks earlier.
            return GetPositionInner(row, Math.Max(0, block - ((blockBase - rowBase) >> BITS_ROW_COUNT)), block - 1);
        }

        /// <summary>
        /// Searches for row between two known positions. A negative lowPos or highPos leaves that
        /// side open, and lowPos 0 starts at block 0. Results follow the same found or -(insertion)
        /// - 1 rule.
        /// </summary>
        public override int GetPosition(int row, int lowPos, int highPos)
        {
            if (m_LastPos < 0)
                return -1;

            int lowBlock;
            if (lowPos < 0)
            {
                if (highPos < 0)
                    return GetPositionInner(row, 0, m_LastPos);
                lowBlock = 0;
            }
            else if (lowPos > 0)
            {
                lowBlock = lowPos >> BITS_ROW_COUNT;
                // Past the last block the insertion point is slot 0 of block m_LastPos + 1,
                // written as -(m_LastPos << 5) - 32 - 1.
                if (lowBlock > m_LastPos)
                    return -(m_LastPos << BITS_ROW_COUNT) - BLOCK_ROW_COUNT - 1;
                int rowBase = GetBlockRowBase(lowBlock);
                // Below the base of lowPos's block, the row would be inserted at lowPos itself.
                if (row < rowBase)
                    return -lowPos - 1;
                else if (row < rowBase + BLOCK_ROW_COUNT)
                {
                    // Within lowPos's block, the slot search starts at lowPos's slot, capped to
                    // the last row. It ends at highPos's slot when highPos is a valid slot of the
                    // same block, else at the last row.
                    byte[] data = SetCurrentBlock(lowBlock, true);
                    if (highPos > -1)
                    {
                        if ((highPos >> BITS_ROW_COUNT) == lowBlock)
                        {
                            int sn = highPos & MASK_ROW_SN;
                            if (sn < GetBlockRowCount(lowBlock))
                                return GetPositionInBlock(row & MASK_ROW_SN, lowBlock, data,
                                    Math.Min(lowPos & MASK_ROW_SN, sn), sn);
                        }
                    }
                    return GetPositionInBlock(row & MASK_ROW_SN, lowBlock, data,
                        Math.Min(lowPos & MASK_ROW_SN, (int)(data[0] - 1)), data[0] - 1);
                }
                // Past the low block's range, the search goes on from the next block.
                lowBlock++;
                if (lowBlock > m_LastPos)
                    return -(m_LastPos << BITS_ROW_COUNT) - BLOCK_ROW_COUNT - 1;
            }
            else
                lowBlock = 0;
            if (highPos < 0)
                return GetPositionInner(row, lowBlock, m_LastPos);

            int highBlock = highPos >> BITS_ROW_COUNT;
            if (highBlock > m_LastPos)
                return GetPositionInner(row, lowBlock, m_LastPos);
            int highRowBase = GetBlockRowBase(highBlock);
            // Below the high block's base the row lies in blocks before it. When low and high are
            // the same block, the answer is slot 0 of it.
            if (row < highRowBase)
            {
                if (highBlock == lowBlock)
                    return -(highBlock << BITS_ROW_COUNT) - 1;
                return GetPositionInner(row, lowBlock, highBlock - 1);
            }
            else if (row < highRowBase + BLOCK_ROW_COUNT)
            {
                return GetPositionInBlock(row & MASK_ROW_SN, highBlock, SetCurrentBlock(highBlock, true),
                    0, Math.Min(highPos & MASK_ROW_SN, GetBlockRowCount(highBlock) - 1));
            }
            // C# gives + precedence over <<, so this is -((highBlock + 1) << 5) - 1, which is slot
            // 0 of the block after highBlock.
            return -(highBlock + 1 << BITS_ROW_COUNT) - 1;
        }

        /// <summary>
        /// Block search that narrows both ends by the base distance as well as by halving. It
        /// relies on bases being strictly increasing multiples of 32 and needs lowBlock &lt;=
        /// highBlock. Example: mid's base 320 and the row's base 64 mean the row is at most 256
        /// &gt;&gt; 5 = 8 blocks before mid.
        /// </summary>
        private int GetPositionInner(int row, int lowBlock, int highBlock)
        {
            int rowBase = GetBaseOfRowIndex(row);
            do
            {
                int mid = (lowBlock + highBlock) >> 1;
                int blockBase = GetBlockRowBase(mid);
                if (rowBase == blockBase)
                    return GetPositionInBlock(row & MASK_ROW_SN, mid, SetCurrentBlock(mid, true));
                else if (rowBase < blockBase)
                {
                    // No earlier block is left, so the row would open slot 0 of mid.
                    if (lowBlock == mid)
                        return -(mid << BITS_ROW_COUNT) - 1;
                    highBlock = mid - 1;
                    lowBlock = Math.Max(lowBlock, mid - ((blockBase - rowBase) >> BITS_ROW_COUNT));
                }
                else
                {
                    // No later block is left, so the row would go at slot 0 of mid + 1.
                    if (highBlock == mid)
                        return -((mid + 1) << BITS_ROW_COUNT) - 1;
                    
                    lowBlock = mid + 1;
                    highBlock = Math.Min(highBlock, mid + ((rowBase - blockBase) >> BITS_ROW_COUNT));
                }
            } while (true);
        }

        /// <summary>
        /// A single-row block is answered with one comparison: -(block &lt;&lt; 5) - 2 means insert
        /// at slot 1, and -(block &lt;&lt; 5) - 1 means insert at slot 0.
        /// </summary>
        private int GetPositionInBlock(int rowOffset, int block, byte[] data)
        {
            if (data[0] == 1)
            {
                int r = RowImplWithVarCellLength.GetRowIndexOffset(data, BLOCK_HEADER_SIZE);
                if (r == rowOffset) return (block << BITS_ROW_COUNT);
                else if (r < rowOffset) return -(block << BITS_ROW_COUNT) - 2;
                else return -(block << BITS_ROW_COUNT) - 1;
            }
            else
                return GetPositionInBlock(rowOffset, block, data, 0, data[0] - 1);
        }

        private int GetPositionInBlock(int rowOffset, int block, byte[] data, int low, int high)
        {
            int sn = GetSnInBlock(rowOffset, data, low, high);
            // Turns a slot result into a global one. A found slot k gives (block << 5) + k, and a
            // miss -k - 1 gives -((block << 5) + k) - 1, keeping the insertion encoding.
            return sn < 0 ? ((-block << BITS_ROW_COUNT) + sn) : ((block << BITS_ROW_COUNT) + sn);
        }
        /// <summary>
        /// Slot-level counterpart of the three-argument GetPositionInBlock: a found slot, -2 for
        /// insertion at slot 1, -1 for slot 0, or a full search.
        /// </summary>
        private int GetSnInBlock(int rowOffset, byte[] data)
        {
            if (data[0] == 1)
            {
                int r = RowImplWithVarCellLength.GetRowIndexOffset(data, BLOCK_HEADER_SIZE);
                if (r == rowOffset) return 0;
                else if (r < rowOffset) return -2;
                else return -1;
            }
            else
                return GetSnInBlock(rowOffset, data, 0, data[0] - 1);
        }
        /// <summary>
        /// Binary search over slots low to high by in-block row offset. It narrows further because
        /// offsets in a block strictly increase: if slot mid holds offset 3 and 10 is wanted, the
        /// row is at most 7 slots later. A miss returns -(insertion slot) - 1.
        /// </summary>
        private int GetSnInBlock(int rowOffset, byte[] data, int low, int high)
        {
            do
            {
                int mid = (low + high) >> 1;
                int r = RowImplWithVarCellLength.GetRowIndexOffset(data, GetRowDataPosition(data, mid));
                if (r == rowOffset)
                    return mid;
                else if (r < rowOffset)
                {
                    // mid is the last candidate and too small, so the row would be inserted at mid
                    // + 1.
                    if (mid == high)
                        return -mid - 2;
                    high = Math.Min(mid + rowOffset - r, high);
                    low = mid + 1;
                }
                else
                {
                    // mid is the first candidate and too large, so the row would be inserted at
                    // mid.
                    if (low == mid)
                        return -(mid) - 1;
                    low = Math.Max(mid + rowOffset - r, low);
                    high = mid - 1;
                }
            } while (true);
        }
        #region Misc
        /// <summary>
        /// Row index of a position: the block base from header bytes 1 and 2 plus the offset stored
        /// in the row's own data.
        /// </summary>
        public override int GetIdByPosition(int position)
        {
            byte[] data = GetRowData(position, true);
            return (((data[1] << 8) | data[2]) << BITS_ROW_COUNT) +
                RowImplWithVarCellLength.GetRowIndexOffset(data, GetRowDataStartPosition(position));
        }

        /// <summary>
        /// Example: 70 &amp; -32 = 64.
        /// </summary>
        internal static int GetBaseOfRowIndex(int rowIndex)
        {
            return rowIndex & CLEAR_ROW_SN;
        }

        /// <summary>
        /// Header bytes 1 and 2 hold the base divided by 32, big-endian. A stored value of 2 gives
        /// base 64.
        /// </summary>
        internal override int GetRowIndexBase(byte[] data)
        {
            return ((data[1] << 8) | data[2]) << BITS_ROW_COUNT;
        }

        /// <summary>
        /// Stores rowIndexBase &gt;&gt; 5 in two bytes, so any low five bits of the argument are
        /// dropped. The shift code relies on this: adding a non-multiple of 32 to a base stores the
        /// lower multiple, so 64 + 40 = 104 is stored as 96. Bases up to 65535 * 32 fit.
        /// </summary>
        protected void SetRowIndexBase(int block, byte[] data, int rowIndexBase)
        {
            rowIndexBase >>= BITS_ROW_COUNT;
            data[1] = (byte)(rowIndexBase >> 8);
            data[2] = (byte)(rowIndexBase & 0xff);
            if (block > -1 && NeedMarkChange)
                OnDataChanged(block, data, 1, 2);
        }

        /// <summary>
        /// Static form of the same sum for a row whose data starts at rowDataStartPosition.
        /// </summary>
        internal static int GetRowIndex(byte[] data, int rowDataStartPosition)
        {
            return (((data[1] << 8) | data[2]) << BITS_ROW_COUNT) + RowImplWithVarCellLength.GetRowIndexOffset(data, rowDataStartPosition);
        }
        #endregion

        #region AbstractRowCollection

        public override bool MultiThreadReading
        {
            get
            {
                return m_MultiThreadReading;
            }
            set
            {
                m_MultiThreadReading = value;
            }
        }

        /// <summary>
        /// In multi-thread mode every call gets its own row object. Otherwise one object is reused
        /// for the same position. After Sync its position is compared again, and a new object is
        /// made if it no longer matches.
        /// </summary>
        public override AbstractRow GetRowByPosition(int position, bool withCellData)
        {
            if (m_MultiThreadReading)
                return new RowImplWithVarCellLength(this, position, m_StringPool, m_FormulaPool);

            if (m_CachedRow != null && m_CachedRow.RowDataPos == position)
            {
                m_CachedRow.Sync();
                if (m_CachedRow.RowDataPos == position)
                    return m_CachedRow;
            }
            m_CachedRow = new RowImplWithVarCellLength(this, position, m_StringPool, m_FormulaPool);
            return m_CachedRow;
        }
        /// <summary>
        /// Reads the requested row fields straight from the block bytes without building a row
        /// object.
        /// </summary>
        public override RowProperties ToRowProperties(int position, RowProperties rowProps, int fields)
        {
            //Can't get the cells data because the user may only set row properties.
            byte[] data = SetCurrentBlock(position >> BITS_ROW_COUNT, true);
            RowImplWithVarCellLength.ToRowProperties(this, data,
                GetRowDataPosition(data, position & MASK_ROW_SN), rowProps, fields);
            return rowProps;
        }
        /// <summary>
        /// Writes such as this one, SetRowXfIndex and SetRowRawHeight go through a row object,
        /// while the nearby getters parse the block bytes in place.
        /// </summary>
        public override void UpdateRowProperties(int position, RowProperties rowProps, int fields)
        {
            GetRowByPosition(position, false).UpdateRowProperties(rowProps, fields);
        }
        public override int GetRowXfIndex(int position)
        {
            byte[] data = SetCurrentBlock(position >> BITS_ROW_COUNT, true);
            return RowImplWithVarCellLength.GetRowXfIndex(data, GetRowDataPosition(data, position & MASK_ROW_SN));
        }
        public override void SetRowXfIndex(int position, int xfIndex)
        {
            GetRowByPosition(position, false).RowXfIndex = xfIndex;
        }

        public override byte GetRowOption(int position, int optionIndex)
        {
            byte[] data = SetCurrentBlock(position >> BITS_ROW_COUNT, true);

            return RowImplWithVarCellLength.GetRowOption(data, GetRowDataPosition(data, position & MASK_ROW_SN), optionIndex);
        }
        /// <summary>
        /// The option byte is written straight into the block array at the row's data start.
        /// </summary>
        public override void SetRowOption(int position, int optionIndex, byte optValue)
        {
            byte[] data = SetCurrentBlock(position >> BITS_ROW_COUNT, true);

            RowImplWithVarCellLength.SetRowOption(data, GetRowDataPosition(data, position & MASK_ROW_SN), optionIndex, optValue);
        }
        public override int GetRowRawHeight(int position)
        {
            byte[] data = SetCurrentBlock(position >> BITS_ROW_COUNT, true);
            return RowImplWithVarCellLength.GetRowRawHeight(data, GetRowDataPosition(data, position & MASK_ROW_SN));
        }
        public override void SetRowRawHeight(int position, int rawHeight)
        {
            GetRowByPosition(position, false).RowRawHeight = rawHeight;
        }
        public override AbstractRow GetRowByCachedData(object cacheData)
        {
            return new RowImplWithVarCellLength(this, m_StringPool, m_FormulaPool, cacheData);
        }

        /// <summary>
        /// Finds a row's position again, using rowPos as the search hint.
        /// </summary>
        public override int SyncPosition(int rowIndex, int rowPos)
        {
            return GetPosition(rowIndex, rowPos);
        }
        #endregion

        #region Positions
        /// <summary>
        /// Converts a row's ordinal number over the whole collection into a position by walking
        /// block counts. Example: counts 32, 10 and 5 turn ordinal 40 into block 1 slot 8, position
        /// 40. Past the end the result is the negated position after the last row.
        /// </summary>
        public override int GetSequencePosition(int sn)
        {
            if (m_LastPos < 0)
                return -1;

            if (sn == 0)
                return 0;

            int curSN = 0;
            for (int block = 0; block <= m_LastPos; block++)
            {
                int blockRowCount = GetBlockRowCount(block);
                if (curSN + blockRowCount > sn)
                {
                    return (block << BITS_ROW_COUNT) + (sn - curSN);
                }
                curSN += blockRowCount;
            }
            return -((m_LastPos << BITS_ROW_COUNT) + GetBlockRowCount(m_LastPos));
        }

        /// <summary>
        /// Inverse of GetSequencePosition: the slot plus the row counts of every earlier block.
        /// Example: position 67 (block 2, slot 3) with counts 32 and 10 before it gives 45.
        /// </summary>
        public override int GetPositionSequence(int pos)
        {
            int block = (pos >> BITS_ROW_COUNT) - 1;
            pos &= MASK_ROW_SN;
            for (; block > -1; block--)
            {
                pos += GetBlockRowCount(block);
            }
            return pos;
        }

        /// <summary>
        /// Next or previous row position. Reversed: a negative position or one past the last block
        /// gives the last row, slot 0 steps to the previous block's last row, and position 0 has no
        /// predecessor (-1). Forward: a negative position gives 0, and past the last row the result
        /// is the negated position after it.
        /// </summary>
        public override int GetAdjacentPosition(int position, bool reversed)
        {
            if (m_LastPos < 0)
                return -1;

            int block;
            if (reversed)
            {
                if (position < 0)
                {
                    return m_LastPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos) - 1;
                }
                if (position > 0)
                {
                    block = position >> BITS_ROW_COUNT;
                    if (block > m_LastPos)
                    {
                        return m_LastPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos) - 1;
                    }
                    if ((position & MASK_ROW_SN) == 0)
                    {
                        return ((block - 1) << BITS_ROW_COUNT) | (GetBlockRowCount(block - 1) - 1);
                    }
                    return position - 1;
                }
                return -1;
            }

            //Has rows
            if (position < 0)
                return 0;

            block = position >> BITS_ROW_COUNT;
            if ((position & MASK_ROW_SN) < (GetBlockRowCount(block) - 1))
                return position + 1;

            if (block < m_LastPos)
                return (block + 1) << BITS_ROW_COUNT;

            return -((m_LastPos << BITS_ROW_COUNT) | GetBlockRowCount(m_LastPos));
        }

        /// <summary>
        /// Covers every row, ending at the last row's position, or at -1 when empty.
        /// </summary>
        public override IPositionEnumerator GetPositionEnumerator()
        {
            return new PositionEnumeratorOfBinBlockForward(this, -1, 0, -1,
                m_LastPos < 0 ? -1 : (m_LastPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos) - 1));
        }

        /// <summary>
        /// Clamps both bounds to existing rows and works out the row indices the enumerator
        /// compares against. An open start gets index -1, and an open end gets the last row with
        /// index -1. A start slot at or past its block's row count gets the slot after that block's
        /// last row, with an index one past that row's index.
        /// </summary>
        public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
        {
            int startRowIndex;
            int endRowIndex;

            if (startPosition < 0)
            {
                startPosition = 0;
                startRowIndex = -1;
            }
            else
            {
                if (m_LastPos < 0)
                {
                    startRowIndex = 0;
                }
                else
                {
                    int block = startPosition >> BITS_ROW_COUNT;
                    if (block > m_LastPos)
                    {
                        byte[] data = SetCurrentBlock(m_LastPos, true);
                        startPosition = ((block) << BITS_ROW_COUNT) + data[0];
                        startRowIndex = GetRowIndex(data, GetRowDataPosition(data, data[0] - 1)) + 1;
                    }
                    else
                    {
                        byte[] newPoints = SetCurrentBlock(block, true);
                        int sn = startPosition & MASK_ROW_SN;
                        if (sn >= newPoints[0])
                        {
                            startPosition = ((block) << BITS_ROW_COUNT) + newPoints[0];
                            startRowIndex = GetRowIndex(newPoints,
                                GetRowDataPosition(newPoints, newPoints[0] - 1)) + 1;
                        }
                        else
                            startRowIndex = GetRowIndex(newPoints, GetRowDataPosition(newPoints, sn));
                    }
                }
            }

            if (endPosition < 0)
            {
                endPosition = m_LastPos < 0 ? -1 : m_LastPos << BITS_ROW_COUNT | GetBlockRowCount(m_LastPos) - 1;
                endRowIndex = -1;
            }
            else
            {
                if (m_LastPos < 0)
                {
                    endRowIndex = 0;
                    endPosition = -1;
                }
                else
                {
                    int block = endPosition >> BITS_ROW_COUNT;
                    // An end past the last block is clamped to the last row, with an index one
                    // past that row's index.
                    if (block > m_LastPos)
                    {
                        byte[] data = SetCurrentBlock(m_LastPos, true);
                        endPosition = (m_LastPos << BITS_ROW_COUNT) + (data[0] - 1);
                        endRowIndex = GetRowIndex(data, GetRowDataPosition(data, data[0] - 1)) + 1;
                    }
                    else
                    {
                        byte[] Points = SetCurrentBlock(block, true);
                        int sn = endPosition & MASK_ROW_SN;
                        // An end slot past its block's rows is clamped to that block's last row
                        // and takes that row's index.
                        if (sn >= Points[0])
                        {
                            endPosition = (block << BITS_ROW_COUNT) + (Points[0] - 1);
                            endRowIndex = GetRowIndex(Points, GetRowDataPosition(Points, Points[0] - 1));
                        }
                        else
                            endRowIndex = GetRowIndex(Points, GetRowDataPosition(Points, sn));
                    }
                }
            }
            if (reversed)
            {
                return new PositionEnumeratorOfBinBlockBackward(this, startRowIndex, startPosition, endRowIndex, endPosition);
            }
            return new PositionEnumeratorOfBinBlockForward(this, startRowIndex, startPosition, endRowIndex, endPosition);
        }

        public override IPositionEnumerator GetPositionEnumeratorBetween(int startId, int startPosition, int endId, int endPosition, bool reversed)
        {
            if (reversed)
                return new PositionEnumeratorOfBinBlockBackward(this, startId, startPosition, endId, endPosition);
            return new PositionEnumeratorOfBinBlockForward(this, startId, startPosition, endId, endPosition);
        }

        /// <summary>
        /// Walks positions from the start bound up to and including the end bound. block and sn
        /// hold the last position returned, so Reset puts sn one before the start slot.
        /// </summary>
        class PositionEnumeratorOfBinBlockForward : AbstractCellsDataPositionEnumerator
        {
            int endBlock;
            int endSn;

            int block;
            int sn;

            internal PositionEnumeratorOfBinBlockForward(RowCollectionImplBinBlock parent, int startId, int startPosition, int endId, int endPosition)
                : base(parent, startId, startPosition, endId, endPosition)
            {
                if (endPosition > -1)
                {
                    endBlock = endPosition >> BITS_ROW_COUNT;
                    endSn = endPosition & MASK_ROW_SN;
                }
                else
                    endBlock = -1;
                Reset();
            }
            public override void Reset()
            {
                if (mStartPosition > -1)
                {
                    block = mStartPosition >> BITS_ROW_COUNT;
                    sn = (mStartPosition & MASK_ROW_SN) - 1;
                }
                else
                {
                    block = 0;
                    sn = -1;
                }
            }
            public override int MoveNext()
            {
                if (block < endBlock)
                {
                    sn++;
                    // Past the block's last row, the walk moves to slot 0 of the next block.
                    // Counts are read from the collection on each step.
                    if (sn >= ((RowCollectionImplBinBlock)mData).GetBlockRowCount(block))
                    {
                        block++;
                        sn = 0;
                    }
                    return (block << BITS_ROW_COUNT) | sn;
                }
                else if (block == endBlock && sn < endSn)
                {
                    sn++;
                    return (block << BITS_ROW_COUNT) | sn;
                }
                // When finished, a negative end is returned as it is, and a non-negative end p as
                // -p - 2. ResetPreviousPosition decodes the latter.
                return mEndPosition < 0 ? mEndPosition : -mEndPosition - 2;
            }
            /// <summary>
            /// Repositions so the next MoveNext returns the first position at or after id. Ids up
            /// to the start id reset, the end id leaves one step, ids past the end finish the walk,
            /// and others are searched between the bounds.
            /// </summary>
            public override void MoveToId(int id)
            {
                if (id <= mStartId)
                {
                    Reset();
                }
                else if (id == mEndId)
                {
                    block = endBlock;
                    sn = endSn - 1;
                }
                else if (mEndId > -1 && id > mEndId)
                {
                    block = endBlock;
                    sn = endSn;
                }
                else
                {
                    int newPos = mData.GetPosition(id, mStartPosition, mEndPosition);
                    // A miss gives the insertion point, which becomes the next position returned.
                    if (newPos < 0) newPos = -newPos - 1;
                    block = newPos >> BITS_ROW_COUNT;
                    sn = (newPos & MASK_ROW_SN) - 1;
                }
            }

            /// <summary>
            /// Same repositioning by position instead of id: the next MoveNext returns newPos when
            /// it lies within the bounds.
            /// </summary>
            public override void MoveToPosition(int newPos)
            {
                if (newPos <= mStartPosition)
                {
                    Reset();
                }
                else if (newPos > mEndPosition)
                {
                    block = endBlock;
                    sn = endSn;
                }
                else if (newPos == mEndPosition)
                {
                    block = endBlock;
                    sn = endSn - 1;
                }
                else
                {
                    block = newPos >> BITS_ROW_COUNT;
                    sn = (newPos & MASK_ROW_SN) - 1;
                }
            }

            /// <summary>
            /// After the base class refreshes the bounds, the cached end block and slot are derived
            /// again.
            /// </summary>
            public override void Sync(int prevId, int prevPosition)
            {
                base.Sync(prevId, prevPosition);
                if (mEndPosition > -1)
                {
                    endBlock = mEndPosition >> BITS_ROW_COUNT;
                    endSn = mEndPosition & MASK_ROW_SN;
                }
                else
                    endBlock = -1;
            }

            /// <summary>
            /// Decodes -p - 2 back to p and makes it the current position.
            /// </summary>
            protected override void ResetPreviousPosition(int prevPosition)
            {
                if (prevPosition < 0)
                    prevPosition = -prevPosition - 2;

                block = prevPosition >> BITS_ROW_COUNT;
                sn = prevPosition & MASK_ROW_SN;
            }
        }
        /// <summary>
        /// Backward counterpart: walks from the end bound down to and including the start bound,
        /// holding the last position returned. Reset puts sn one past the end slot.
        /// </summary>
        class PositionEnumeratorOfBinBlockBackward : AbstractCellsDataPositionEnumerator
        {

            int startBlock;
            int startSn;

            int block;
            int sn;
            internal PositionEnumeratorOfBinBlockBackward(RowCollectionImplBinBlock parent, int startId, int startPosition, int endId, int endPosition)
                : base(parent, startId, startPosition, endId, endPosition)
            {
                if (startPosition > -1)
                {
                    startBlock = startPosition >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                    startSn = startPosition & RowCollectionImplBinBlock.MASK_ROW_SN;
                }
                else
                    startBlock = 0;
                Reset();
            }
            public override void Reset()
            {
                if (mEndPosition > -1)
                {
                    block = mEndPosition >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                    sn = (mEndPosition & RowCollectionImplBinBlock.MASK_ROW_SN) + 1;
                }
                else
                    block = -1;
            }
            public override int MoveNext()
            {
                if (block > startBlock)
                {
                    sn--;
                    // Before slot 0, the walk moves to the previous block's last row.
                    if (sn < 0)
                    {
                        block--;
                        sn = ((RowCollectionImplBinBlock)mData).GetBlockRowCount(block) - 1;
                    }
                    return block << BITS_ROW_COUNT | sn;
                }
                else if (block == startBlock && sn > startSn)
                {
                    sn--;
                    return block << RowCollectionImplBinBlock.BITS_ROW_COUNT | sn;
                }

                // When finished, a negative start is returned as it is, and a non-negative start p
                // as -p - 1.
                return mStartPosition < 0 ? mStartPosition : -mStartPosition - 1;
            }

            /// <summary>
            /// Repositions so the next MoveNext returns the last position at or before id. The
            /// start id leaves one step, ids below it finish the walk, and ids past the end reset.
            /// </summary>
            public override void MoveToId(int id)
            {
                if (id < mStartId)
                {
                    block = startBlock;
                    sn = startSn;
                }
                else if (id == mStartId)
                {
                    block = startBlock;
                    sn = startSn + 1;
                }
                else if (mEndId > -1 && id > mEndId)
                {
                    Reset();
                }
                else
                {
                    int newPos = mData.GetPosition(id, mStartPosition, mEndPosition);
                    if (newPos < 0)
                    {
                        // A miss gives the insertion point, and the next call then returns the row
                        // just before it.
                        newPos = -newPos - 1;
                        block = newPos >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                        sn = newPos & RowCollectionImplBinBlock.MASK_ROW_SN;
                    }
                    else
                    {
                        block = newPos >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                        sn = (newPos & RowCollectionImplBinBlock.MASK_ROW_SN) + 1;
                    }
                }
            }

            /// <summary>
            /// Position form of MoveToId for the backward walk.
            /// </summary>
            public override void MoveToPosition(int newPos)
            {
                if (newPos >= mEndPosition)
                {
                    Reset();
                }
                else if (newPos < mStartPosition)
                {
                    block = startBlock;
                    sn = startSn;
                }
                else if (newPos == mStartPosition)
                {
                    block = startBlock;
                    sn = startSn + 1;
                }
                else
                {
                    block = newPos >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                    sn = (newPos & RowCollectionImplBinBlock.MASK_ROW_SN) + 1;
                }
            }

            public override void Sync(int prevId, int prevPosition)
            {
                base.Sync(prevId, prevPosition);
                if (mStartPosition > -1)
                {
                    startBlock = mStartPosition >> RowCollectionImplBinBlock.BITS_ROW_COUNT;
                    startSn = mStartPosition & RowCollectionImplBinBlock.MASK_ROW_SN;
                }
                else
                {
                    startBlock = 0;
                    startSn = 0;
                }
            }

            /// <summary>
            /// Decodes -p - 1 back to p.
            /// </summary>
            protected override void ResetPreviousPosition(int prevPosition)
            {
                if (prevPosition < 0)
                    prevPosition = -prevPosition - 1;
                block = prevPosition >> BITS_ROW_COUNT;
                sn = prevPosition & MASK_ROW_SN;
            }
        }

        /// <summary>
        /// At least 10 blocks, otherwise one more than m_ExpandRowCount / 32, so 1000 gives 32.
        /// </summary>
        internal int GetExpandBlocks()
        {
            return Math.Max((m_ExpandRowCount >> BITS_ROW_COUNT) + 1, 10);
        }
        #endregion

        /// <summary>
        /// Removes count rows going forward from position, or, for a negative count, -count rows
        /// going back and ending at position. A negative position means the first row going forward
        /// and the last row going back. The far end is found by subtracting block counts, and
        /// RemoveBetween does the work.
        /// </summary>
        public override void Remove(int position, int count)
        {
            if (count < 0)
            {
                count = -count;
                int b;
                if (position < 0)
                {
                    b = m_LastPos;
                    position = GetBlockRowCount(m_LastPos);
                }
                else
                {
                    b = position >> BITS_ROW_COUNT;
                    // position now counts this block's rows up to and including the given slot.
                    position = (position & MASK_ROW_SN) + 1;
                }
                // All rows fit in this block: slots position - count to position - 1.
                if (position >= count)
                {
                    RemoveBetween(b, position - count, b, position - 1);
                }
                else
                {
                    // position-- turns the count back into the end slot.
                    count -= position;
                    position--;
                    for (int b1 = b - 1; b1 > -1; b1--)
                    {
                        if (GetBlockRowCount(b1) >= count)
                        {
                            // Example: removing 5 rows back from block 3 slot 1 takes 2 there and
                            // leaves 3. If block 2 has 10 rows, the range is block 2 slot 7 to
                            // block 3 slot 1.
                            RemoveBetween(b1, GetBlockRowCount(b1) - count, b, position);
                            return;
                        }
                        count -= GetBlockRowCount(b1);
                    }
                    // Not enough rows before, so everything from the first row on is removed.
                    RemoveBetween(0, 0, b, position);
                }
            }
            else
            {
                int b;
                if (position < 0)
                {
                    position = 0;
                    b = 0;
                }
                else
                {
                    b = position >> BITS_ROW_COUNT;
                    position &= MASK_ROW_SN;
                }

                if (GetBlockRowCount(b) - position >= count)
                {
                    RemoveBetween(b, position, b, position + count - 1);
                }
                else
                {
                    // Example: counts 32, 10 and 20, start at block 0 slot 30, count 15. Block 0
                    // gives 2 and block 1 gives 10, so block 2 slots 0 to 2 end the range.
                    count -= GetBlockRowCount(b) - position;
                    for (int b1 = b + 1; b1 <= m_LastPos; b1++)
                    {
                        if (GetBlockRowCount(b1) >= count)
                        {
                            RemoveBetween(b, position, b1, count - 1);
                            return;
                        }
                        count -= GetBlockRowCount(b1);
                    }
                    // More rows were asked for than remain, so removal runs to the last row.
                    RemoveBetween(b, position, m_LastPos, GetBlockRowCount(m_LastPos) - 1);
                }
            }
        }

        /// <summary>
        /// Removes the rows between two positions, both included, with negative bounds meaning the
        /// first or last row. Returns what RemoveBetween returns, or 0 for an empty collection or a
        /// reversed range.
        /// </summary>
        public override int RemoveBetweenPosition(int startPosition, int endPosition)
        {
            if (m_LastPos < 0) return 0;
            int startBlock;
            if (startPosition < 0)
            {
                startBlock = 0;
                startPosition = 0;
            }
            else
            {
                startBlock = startPosition >> BITS_ROW_COUNT;
                startPosition &= MASK_ROW_SN;
            }

            int endBlock;
            if (endPosition < 0)
            {
                endBlock = m_LastPos;
                endPosition = GetBlockRowCount(m_LastPos) - 1;
            }
            else
            {
                endBlock = endPosition >> BITS_ROW_COUNT;
                endPosition &= MASK_ROW_SN;
            }

            if (startBlock > endBlock || (startBlock == endBlock && startPosition > endPosition))
                return 0;

            return RemoveBetween(startBlock, startPosition, endBlock, endPosition);
        }

        /// <summary>
        /// Counts rows between two positions, both included, with negative bounds open. It starts
        /// from the rest of the start block, subtracts the end block's rows after the end slot, and
        /// adds whole blocks from the one after the start block through the end block. Example:
        /// counts 32, 10 and 20, from block 0 slot 30 to block 2 slot 4: 2 - 15 + 10 + 20 = 17.
        /// </summary>
        public override int GetCountBetweenPosition(int startPosition, int endPosition)
        {
            int blockRowCount;
            if (startPosition < 0)
            {
                if (endPosition < 0)
                {
                    return m_Count;
                }
                blockRowCount = 0;
                startPosition = 0;
            }
            else
            {
                int pos = startPosition & MASK_ROW_SN;
                startPosition >>= BITS_ROW_COUNT;
                blockRowCount = GetBlockRowCount(startPosition) - pos;
                startPosition++;
            }

            if (endPosition < 0)
            {
                if (startPosition == 0)
                    return m_Count;
                endPosition = m_LastPos + 1;
            }
            else
            {
                int posSn = endPosition & MASK_ROW_SN;
                endPosition >>= BITS_ROW_COUNT;
                blockRowCount -= GetBlockRowCount(endPosition) - posSn - 1;
                endPosition++;
            }

            if (startPosition < endPosition)
            {
                for (; startPosition < endPosition; startPosition++)
                {
                    blockRowCount += GetBlockRowCount(startPosition);
                }
            }

            return blockRowCount;
        }

        /// <summary>
        /// Adds offset to the row index of every row from position on. A position past its block's
        /// rows starts at the next block, and a position past the last block changes nothing.
        /// Positive offsets go to ShiftDown, negative ones to ShiftUp.
        /// </summary>
        public override void ShiftIdFromPosition(int position, int offset)
        {
            int blockPos;
            int rowSn;

            if (offset == 0)
                return;

            blockPos = position >> BITS_ROW_COUNT;
            rowSn = position & MASK_ROW_SN;
            if (blockPos > m_LastPos)
                return;

            if (rowSn >= GetBlockRowCount(blockPos))
            {
                blockPos++;
                if (blockPos > m_LastPos)
                    return;
                rowSn = 0;
            }

            if (offset > 0)
            {
                ShiftDown(blockPos, rowSn, offset);
            }
            else
            {
                ShiftUp(blockPos, rowSn, offset);
            }
        }
        /// <summary>
        /// Raises row indices from slot sn of block by a positive offset and regroups rows so each
        /// block again holds rows of one base. A multiple of 32 only changes bases, after splitting
        /// the block at sn. For other offsets, rows whose in-block offset reaches 32 - (offset
        /// &amp; 31) cross into the next base, so each block splits into a low part and a high
        /// part. The high part of one block joins the low part of the next when their new bases
        /// match.
        /// </summary>
        private void ShiftDown(int block, int sn, int offset)
        {
            byte[] data = GetBlockData(block);
            int count = data[0];
            int curRowBase;
            int curDataStartPos;
            if ((offset & MASK_ROW_SN) == 0)
            {
                if (sn > 0)
                {
                    // Split at sn: slots before sn keep their base, and the rest form a new block
                    // with base + offset inserted after it. Example: offset 64 on base 128 with sn
                    // 5 leaves slots 0 to 4 at 128 and moves the rest to 192.
                    int dataEndPos = GetRowDataPosition(data, sn);

                    data[0] = (byte)sn;
                    UpdateCutBlock(block, data, dataEndPos);

                    block++;
                    byte[] newData = BuildCutBlock(data, sn, count - sn, dataEndPos,
                        GetRowDataPosition(data, count) - dataEndPos);
                    SetRowIndexBase(-1, newData, GetRowIndexBase(data) + offset);
                    InsertBlockData(block, newData, -1);

                    block++;
                    if (block > m_LastPos) return;
                }
                ShiftRowIndexBase(block, offset);
            }
            else
            {
                // Example for offset 40: localOffset 8 and rowCountAfterOff 24. A row at offset 10
                // of base 64 becomes 114, offset 18 of base 96. A row at offset 26 becomes 130,
                // offset 2 of base 128.
                int localOffset = offset & MASK_ROW_SN;
                int rowCountAfterOff = BLOCK_ROW_COUNT - localOffset;
                // firstSn is the in-block offset of the first row to shift.
                int firstSn = RowImplWithVarCellLength.GetRowIndexOffset(data, GetRowDataPosition(data, sn));

                if (sn > 0)
                {
                    // The first shifted row is below the crossing point. splitSn is the first slot
                    // from there that reaches it.
                    if (firstSn < rowCountAfterOff)
                    {
                        int splitSn;
                        if (sn + 1 == count) splitSn = count;
                        else
                        {
                            splitSn = GetSnInBlock(rowCountAfterOff, data, sn + 1, count - 1);
                            if (splitSn < 0)
                                splitSn = -splitSn - 1;
                        }
                        if (splitSn < count)
                        {
                            // Rows from splitSn on have their offsets lowered by rowCountAfterOff
                            // for the next base.
                            ShiftInBlock(data, splitSn, -rowCountAfterOff);
                            // When even the first shifted row stays below 32 after adding offset,
                            // the low part stays in this block with offsets raised by offset, and
                            // the high part from splitSn is carried on with base + 32.
                            if (firstSn + offset < BLOCK_ROW_COUNT)
                            {
                                curRowBase = GetRowIndexBase(data) + BLOCK_ROW_COUNT;
                                curDataStartPos = GetRowDataPosition(data, splitSn);
                                data[0] = (byte)splitSn;
                                ShiftInBlock(data, sn, offset);
                                UpdateCutBlock(block, data, curDataStartPos);
                            }
                            else
                            {
                                curRowBase = GetRowIndexBase(data);
                                curDataStartPos = GetRowDataPosition(data, sn);
                                data[0] = (byte)sn;
                                UpdateCutBlock(block, data, curDataStartPos);
                                block++;
                                int splitEndPos = GetRowDataPosition(data, splitSn);
                                int splitSize = splitEndPos - curDataStartPos;
                                byte[] newData = BuildCutBlock(data, sn, splitSn - sn, curDataStartPos, splitSize);
                                // base + offset is stored rounded down to a multiple of 32, and
                                // the moved low rows' offsets gain localOffset.
                                SetRowIndexBase(-1, newData, curRowBase + offset);
                                ShiftInBlock(newData, 0, localOffset);
                                InsertBlockData(block, newData, -1);
                                curDataStartPos = splitEndPos;
                                curRowBase += BLOCK_ROW_COUNT;
                            }
                        }
                        else
                        {
                            // No shifted row reaches the crossing point, so nothing is carried,
                            // marked by curRowBase -1.
                            curRowBase = -1;
                            if (firstSn + offset < BLOCK_ROW_COUNT)
                            {
                                ShiftInBlock(data, sn, offset);
                                UpdateBlockData(block, data, -2, -1);
                                curDataStartPos = -1;
                            }
                            else
                            {
                                curDataStartPos = GetRowDataPosition(data, sn);
                                data[0] = (byte)sn;
                                UpdateCutBlock(block, data, curDataStartPos);

                                block++;
                                byte[] newData = BuildCutBlock(data, sn, count - sn, curDataStartPos,
                                    GetRowDataPosition(data, count) - curDataStartPos);
                                SetRowIndexBase(-1, newData, GetRowIndexBase(data) + offset);
                                ShiftInBlock(newData, 0, localOffset);
                                InsertBlockData(block, newData, -1);
                            }
                        }
                        sn = splitSn;
                    }
                    else
                    {
                        // The first shifted row already crosses, so every row from sn is carried
                        // on to the next base with offsets lowered by rowCountAfterOff.
                        curRowBase = GetRowIndexBase(data) + BLOCK_ROW_COUNT;
                        curDataStartPos = GetRowDataPosition(data, sn);
                        ShiftInBlock(data, sn, -rowCountAfterOff);
                        data[0] = (byte)sn;
                        UpdateCutBlock(block, data, curDataStartPos);
                    }
                    block++;
                }
                else
                {
                    // From slot 0, the first slot whose offset reaches the crossing point splits
                    // this block into a low and a high part.
                    int firstSnWithRowAfterOff = GetSnInBlock(rowCountAfterOff, data);

                    if (firstSnWithRowAfterOff < 0)
                        firstSnWithRowAfterOff = -firstSnWithRowAfterOff - 1;
                    // Every row crosses, so the block is removed and all its rows are carried on.
                    // The next block then has this index.
                    if (firstSnWithRowAfterOff == 0)
                    {
                        RemoveBlockData(block);
                        curDataStartPos = BLOCK_HEADER_SIZE;
                        curRowBase = GetRowIndexBase(data) + BLOCK_ROW_COUNT;
                        ShiftInBlock(data, 0, -rowCountAfterOff);
                    }
                    else
                    {
                        if (firstSnWithRowAfterOff < count)
                        {
                            ShiftInBlock(data, firstSnWithRowAfterOff, -rowCountAfterOff);

                            curRowBase = GetRowIndexBase(data);
                            curDataStartPos = GetRowDataPosition(data, firstSnWithRowAfterOff);
                            data[0] = (byte)firstSnWithRowAfterOff;
                            if (firstSn + offset < BLOCK_ROW_COUNT)
                            {
                                ShiftInBlock(data, 0, offset);
                            }
                            else
                            {
                                SetRowIndexBase(-1, data, curRowBase + offset);
                                ShiftInBlock(data, 0, localOffset);
                            }
                            UpdateCutBlock(block, data, curDataStartPos);
                            curRowBase += BLOCK_ROW_COUNT;
                        }
                        else
                        {
                            curRowBase = -1;
                            curDataStartPos = -1;
                            if (firstSn + offset < BLOCK_ROW_COUNT)
                            {
                                ShiftInBlock(data, 0, offset);
                            }
                            else
                            {
                                SetRowIndexBase(-1, data, GetRowIndexBase(data) + offset);
                                ShiftInBlock(data, 0, localOffset);
                            }
                            UpdateBlockData(block, data, -2, -1);
                        }
                        block++;
                        sn = firstSnWithRowAfterOff;
                    }
                }

                // In each pass, data holds the carried high part (slots sn to count - 1) with
                // curRowBase as its old base + 32, and newData is the next block. The next block's
                // low part either joins the carried rows when the bases match, or the carried rows
                // first become a block of their own.
                while (block <= m_LastPos)
                {
                    //Gets the new source data.
                    byte[] newData = GetBlockData(block);
                    int curNewRowBase = GetRowIndexBase(newData);
                    int endSn = GetSnInBlock(rowCountAfterOff, newData);
                    if (endSn < 0)
                        endSn = -endSn - 1;
                    //if all rows belonged old block.
                    if (endSn == 0)
                    {
                        // The next block has no low part, since all its rows cross. The carried
                        // rows, if any, take this block's place, and this block's rows become the
                        // carried part.
                        ShiftInBlock(newData, 0, -rowCountAfterOff);
                        if (sn < count)
                        {
                            if (sn > 0)
                            {
                                data = BuildCutBlock(data, sn, count - sn, curDataStartPos,
                                    GetRowDataPosition(data, count) - curDataStartPos);
                            }
                            SetRowIndexBase(-1, data, curRowBase + offset);
                            UpdateBlockData(block, data, -1, -1);
                            block++;
                        }
                        else
                        {
                            //If there is no next one
                            if (block == m_LastPos)
                            {
                                // On the last block with nothing carried, only its base changes,
                                // to curNewRowBase + 32 + offset rounded down.
                                SetRowIndexBase(block, newData, curNewRowBase + BLOCK_ROW_COUNT + offset);
                                return;
                            }
                            RemoveBlockData(block);
                        }
                        sn = 0;
                        count = newData[0];
                        data = newData;
                        curDataStartPos = BLOCK_HEADER_SIZE;
                        curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                    }
                    else
                    {
                        if (sn < count)
                        {
                            // The carried rows and this block's low part share the new base, so
                            // they are combined into one block in its place.
                            if (curRowBase == curNewRowBase)
                            {
                                int newEndPos = GetRowDataPosition(newData, endSn);

                                byte[] combinedData = CombineBlocks(data, sn, count, curDataStartPos,
                                    -1, newData, endSn, newEndPos);
                                SetRowIndexBase(-1, combinedData, curNewRowBase + offset);
                                ShiftInBlock(combinedData, count - sn, localOffset);
                                UpdateBlockData(block, combinedData, -1, -1);
                                count = newData[0];

                                if (endSn < count)
                                {
                                    ShiftInBlock(newData, endSn, -rowCountAfterOff);
                                    data = newData;
                                    curDataStartPos = newEndPos;
                                    curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                                }
                                else
                                {
                                    if (block == m_LastPos) return;
                                }
                                block++;
                                sn = endSn;
                                continue;
                            }
                            if (sn > 0)
                            {
                                data = BuildCutBlock(data, sn, count - sn, curDataStartPos,
                                    GetRowDataPosition(data, count) - curDataStartPos);
                            }
                            // The bases differ, so the carried rows get their own block, inserted
                            // before this one.
                            SetRowIndexBase(-1, data, curRowBase + offset);
                            InsertBlockData(block, data, -1);
                            block++;
                        }

                        sn = endSn;
                        count = newData[0];
                        if (endSn < count)
                        {
                            ShiftInBlock(newData, endSn, -rowCountAfterOff);
                            curDataStartPos = GetRowDataPosition(newData, endSn);

                            newData[0] = (byte)endSn;
                            // Below 32, base + offset would round back to the same base, so only
                            // the offsets change.
                            if (offset > BLOCK_ROW_COUNT)
                                SetRowIndexBase(-1, newData, curNewRowBase + offset);
                            ShiftInBlock(newData, 0, localOffset);

                            UpdateCutBlock(block, newData, curDataStartPos);
                            curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                        }
                        else
                        {
                            if (offset > BLOCK_ROW_COUNT)
                                SetRowIndexBase(-1, newData, curNewRowBase + offset);
                            ShiftInBlock(newData, 0, localOffset);
                        }

                        data = newData;
                        block++;
                    }
                }
                // Rows still carried after the last block become a new block at the end.
                if (sn < count)
                {
                    if (sn > 0)
                    {
                        data = BuildCutBlock(data, sn, count - sn, curDataStartPos,
                            GetRowDataPosition(data, count) - curDataStartPos);
                    }
                    SetRowIndexBase(-1, data, curRowBase + offset);

                    InsertBlockData(block, data, -1);
                }
            }
        }

        /// <summary>
        /// Used size of slot splitSn - 1, from its start to its cell end.
        /// </summary>
        private int GetSplitEndDataPos(byte[] data, int splitSn, int rowEndPos)
        {
            int s = GetRowDataPosition(data, splitSn - 1);
            return RowImplWithVarCellLength.GetCellEndPos(data, s, rowEndPos) - s;
        }

        /// <summary>
        /// Counterpart of ShiftDown for a negative offset. A multiple of 32 moves bases, merging a
        /// block into the previous one when their bases meet. For other offsets, rows at in-block
        /// offsets of at least (-offset) &amp; 31 stay grouped with offsets lowered by that amount,
        /// lower rows move to the previous base with offsets raised by 32 minus it, and the pieces
        /// are recombined block by block as in ShiftDown.
        /// </summary>
        private void ShiftUp(int block, int sn, int offset)
        {
            byte[] data = SetCurrentBlock(block, true);
            int count = data[0];
            int curRowBase;
            int curDataEndPos;
            int rowOffset;
            int rowIndexBase;
            int rowIndex;
            if ((offset & MASK_ROW_SN) == 0)
            {
                if (block > 0)
                {
                    byte[] combineData = GetBlockData(block - 1);
                    int combineRowBase = GetRowIndexBase(combineData);
                    int rowBase = GetRowIndexBase(data);
                    // The new base equals the previous block's base, so both blocks' rows go into
                    // the previous block and this one is removed.
                    if (rowBase + offset == combineRowBase)
                    {
                        // Combine the two data and remove the last one
                        UpdateBlockData(block - 1, CombineBlocks(combineData, 0, combineData[0], BLOCK_HEADER_SIZE,
                            combineRowBase, data, count, GetRowDataPosition(data, count)), -1, -1);
                        RemoveBlockData(block);
                        if (block > m_LastPos)
                            return;
                    }
                    else
                    {
                        SetRowIndexBase(-1, data, rowBase + offset);
                        block++;
                    }
                }
                else
                {
                    SetRowIndexBase(-1, data, GetRowIndexBase(data) + offset);
                    block++;
                }

                ShiftRowIndexBase(block, offset);
            }
            else
            {
                // Example for offset -40: revertOffset 8 and rowCountAfterOff 24. A row at offset
                // 10 of base 128 (138) becomes 98, offset 2 of base 96. A row at offset 3 (131)
                // becomes 91, offset 27 of base 64.
                int revertOffset = (-offset) & MASK_ROW_SN;
                int rowCountAfterOff = BLOCK_ROW_COUNT - revertOffset;
                curDataEndPos = BLOCK_HEADER_SIZE;
                if (sn > 0)
                {
                    RemoveBlockData(block);
                    ShiftInBlock(data, sn, offset);
                    sn = 0;
                    curRowBase = GetRowIndexBase(data) + BLOCK_ROW_COUNT;
                }
                else if (block > 0)
                {
                    curRowBase = GetRowIndexBase(data);
                    rowOffset = RowImplWithVarCellLength.GetRowIndexOffset(data, BLOCK_HEADER_SIZE);
                    // The first row of this block would land in the previous block's base, so rows
                    // may have to merge backwards.
                    if (GetBaseOfRowIndex(curRowBase + rowOffset + offset) == GetBlockRowBase(block - 1))
                    {
                        if (rowOffset < revertOffset)
                        {
                            block--;
                            data = GetBlockData(block);
                            count = data[0];
                            RemoveBlockData(block);
                        }
                        else
                        {
                            byte[] newData = GetBlockData(block - 1);
                            rowIndex = newData[0];
                            data = CombineBlocks(newData, 0, rowIndex, BLOCK_HEADER_SIZE, curRowBase + rowOffset + offset,
                                data, count, GetRowDataPosition(data, count));
                            ShiftInBlock(data, rowIndex, -revertOffset);

                            RemoveBlockData(block);
                            block--;
                            if (block == m_LastPos)
                            {
                                UpdateBlockData(block, data, -1, -1);
                                return;
                            }
                            RemoveBlockData(block);

                            count = data[0];
                            curRowBase += BLOCK_ROW_COUNT;
                        }
                    }
                    else
                    {
                        count = 0;
                    }
                }
                else
                {
                    count = 0;
                    curRowBase = -1;
                }

                while (block <= m_LastPos)
                {
                    //Gets the new source data.
                    byte[] newData = GetBlockData(block);
                    int curNewRowBase = GetRowIndexBase(newData);
                    // rowIndexBase is used here as a slot: the first row of newData whose offset
                    // is at least revertOffset.
                    rowIndexBase = GetSnInBlock(revertOffset, newData);

                    if (rowIndexBase < 0)
                        rowIndexBase = -rowIndexBase - 1;
                    //if all rows belonged old block.
                    if (rowIndexBase == 0)
                    {
                        ShiftInBlock(newData, 0, -revertOffset);
                        // Only shifts of more than 32 rows move the base of the rows that stay
                        // grouped. base + 32 + offset is stored rounded down.
                        if (offset < CLEAR_ROW_SN)
                            SetRowIndexBase(-1, newData, curNewRowBase + BLOCK_ROW_COUNT + offset);

                        if (sn < count)
                        {
                            if (sn > 0)
                            {
                                data = BuildCutBlock(data, sn, count - sn, curDataEndPos,
                                    GetRowDataPosition(data, count) - curDataEndPos);
                                SetRowIndexBase(-1, data, curRowBase + offset);
                            }
                            UpdateBlockData(block, data, -1, -1);
                            block++;
                        }
                        else
                        {
                            if (block == m_LastPos)
                            {
                                UpdateBlockData(block, newData, -1, -1);
                                return;
                            }
                            RemoveBlockData(block);
                        }
                        sn = 0;
                        count = newData[0];
                        data = newData;
                        curDataEndPos = BLOCK_HEADER_SIZE;
                        curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                    }
                    else
                    {
                        if (sn < count)
                        {
                            // The carried rows and the next block's lower rows share the new base,
                            // so they are combined in place.
                            if (curRowBase == curNewRowBase)
                            {
                                int endDataPos = GetRowDataPosition(newData, rowIndexBase);
                                data = CombineBlocks(data, sn, count, curDataEndPos,
                                    curRowBase + offset, newData, rowIndexBase, endDataPos);
                                ShiftInBlock(data, count - sn, rowCountAfterOff);
                                UpdateBlockData(block, data, -1, -1);
                                count = newData[0];

                                if (rowIndexBase < count)
                                {
                                    ShiftInBlock(newData, rowIndexBase, -revertOffset);
                                    data = newData;
                                    curDataEndPos = endDataPos;
                                    curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                                }
                                else
                                {
                                    if (block == m_LastPos)
                                        return;
                                }
                                block++;
                                sn = rowIndexBase;
                                continue;
                            }
                            if (sn > 0)
                            {
                                data = BuildCutBlock(data, sn, count - sn, curDataEndPos,
                                    GetRowDataPosition(data, count) - curDataEndPos);
                                SetRowIndexBase(-1, data, curRowBase + offset);
                            }
                            InsertBlockData(block, data, -1);
                            block++;
                        }

                        sn = rowIndexBase;
                        count = newData[0];
                        // Stores the new left shift rows.
                        SetRowIndexBase(-1, newData, curNewRowBase + offset);
                        // newData keeps only its lower rows, with offsets raised by
                        // rowCountAfterOff under base + offset, and its upper rows are carried on
                        // with base + 32.
                        if (rowIndexBase < count)
                        {
                            ShiftInBlock(newData, rowIndexBase, -revertOffset);
                            curDataEndPos = GetRowDataPosition(newData, rowIndexBase);

                            newData[0] = (byte)(rowIndexBase);
                            ShiftInBlock(newData, 0, rowCountAfterOff);

                            UpdateCutBlock(block, newData, curDataEndPos);
                            curRowBase = curNewRowBase + BLOCK_ROW_COUNT;
                        }
                        else
                        {
                            ShiftInBlock(newData, 0, rowCountAfterOff);
                            UpdateBlockData(block, newData, -2, -1);
                        }

                        data = newData;
                        block++;
                    }
                }

                if (sn < count)
                {
                    if (sn > 0)
                    {
                        data = BuildCutBlock(data, sn, count - sn, curDataEndPos,
                            GetRowDataPosition(data, count) - curDataEndPos);
                        SetRowIndexBase(-1, data, curRowBase + offset);
                    }
                    // Any remaining carried rows become a new last block.
                    InsertBlockData(m_LastPos + 1, data, -1);
                }
            }
        }

        /// <summary>
        /// Returns a block holding rows sn1 to count - 1 of data1, followed by rows 0 to sn2 - 1 of
        /// data2, whose data ends at endDataPos. A new array sized to the used bytes is built when
        /// sn1 is not 0 or data1 is too short; otherwise data1 itself is extended and returned.
        /// rowIndexBase is applied only on the new-array path and only when it is at least 32;
        /// lower values leave the zeroed bytes, which read as base 0.
        /// </summary>
        private byte[] CombineBlocks(byte[] data1, int sn1,
            int count, int startDataPos, int rowIndexBase, byte[] data2, int sn2, int endDataPos)
        {
            byte[] data = data1;
            int blockSize = GetRowDataPosition(data, count);

            //3: rowCount & starting sn offset
            if (sn1 > 0 || data.Length < blockSize + endDataPos - BLOCK_HEADER_SIZE)
            {
                blockSize -= startDataPos;
                // Needs new size because of sn1
                byte[] newData = new byte[blockSize + endDataPos];

                count -= sn1;
                // sn1 * POS_VALUE_SIZE skips the entries of rows left behind. The copied entries
                // are then rebased from startDataPos to BLOCK_HEADER_SIZE.
                Array.Copy(data, BLOCK_HEADER_BEFORE_POS + sn1 * POS_VALUE_SIZE, newData, BLOCK_HEADER_BEFORE_POS,
                    count * POS_VALUE_SIZE);
                //sn1 * POS_VALUE_SIZE: starting position offset

                Array.Copy(data, startDataPos, newData, BLOCK_HEADER_SIZE, blockSize);

                newData[0] = (byte)(count);
                if (sn1 > 0)
                {
                    ShiftPosition(-1, newData, 1, BLOCK_HEADER_SIZE - startDataPos);
                }
                data = newData;
                
                // Set the index base
                if (rowIndexBase >= BLOCK_ROW_COUNT)
                {
                    SetRowIndexBase(-1, newData, rowIndexBase);
                }
            }
            else
            {
                blockSize -= startDataPos;
            }

            // data2's entries 1 to sn2 follow the first part's entries, and data2's row 0 starts
            // where the first part's last slot ends.
            Array.Copy(data2, BLOCK_HEADER_BEFORE_POS, data, BLOCK_HEADER_BEFORE_POS + count * POS_VALUE_SIZE,
                sn2 * POS_VALUE_SIZE);
            Array.Copy(data2, BLOCK_HEADER_SIZE, data, BLOCK_HEADER_SIZE + blockSize,
                endDataPos - BLOCK_HEADER_SIZE);

            data[0] = (byte)(count + sn2);
            // data2's entries were relative to its own header, so they gain the first part's data
            // length.
            ShiftPosition(-1, data, count + 1, blockSize);
            return data;
        }

        /// <summary>
        /// Makes a new block of exactly BLOCK_HEADER_SIZE + size bytes from count rows starting at
        /// slot sn, whose data begins at rowDataStartPos. Its base bytes stay zero, and the callers
        /// here set the base afterwards.
        /// </summary>
        private byte[] BuildCutBlock(byte[] data, int sn, int count, int rowDataStartPos, int size)
        {
            byte[] newData = new byte[BLOCK_HEADER_SIZE + size];
            newData[0] = (byte)(count);
            // POS_VALUE_SIZE + sn * POS_VALUE_SIZE is the byte of entry sn + 1, the end of slot
            // sn.
            Array.Copy(data, POS_VALUE_SIZE + sn * POS_VALUE_SIZE, newData, BLOCK_HEADER_BEFORE_POS, count * POS_VALUE_SIZE);
            Array.Copy(data, rowDataStartPos, newData, BLOCK_HEADER_SIZE, size);
            // Rebases the copied entries so slot sn's old start maps to BLOCK_HEADER_SIZE.
            ShiftPosition(-1, newData, 1, BLOCK_HEADER_SIZE - rowDataStartPos);
            return newData;
        }

        /// <summary>
        /// Adds offset to the in-block row offset stored in each row's data, from slot sn to the
        /// last slot. The block's base is not touched.
        /// </summary>
        private static void ShiftInBlock(byte[] data, int sn, int offset)
        {
            int count = data[0];
            if (sn == 0)
            {
                RowImplWithVarCellLength.ShiftRowIndexOffset(data, (int)BLOCK_HEADER_SIZE, (int)offset);
                sn = 1;
                if (count == 1) return;
            }
            // For slot k the start is entry k, which sits at byte (k - 1) * 3 + 3, that is, k * 3.
            int curRowIndex = sn * POS_VALUE_SIZE + (BLOCK_HEADER_BEFORE_POS - POS_VALUE_SIZE);
            for (; sn < count; sn++)
            {
                RowImplWithVarCellLength.ShiftRowIndexOffset(data, (int)(BLOCK_HEADER_SIZE + ((data[curRowIndex] << 16) | (data[curRowIndex + 1] << 8) | (int)(data[curRowIndex + 2]))), (int)offset);
                curRowIndex += POS_VALUE_SIZE;
            }
        }

        #region AbstractCellsDataAccessor
        /// <summary>
        /// The three listed accessor types get CellsAccessorImmutableCache; any other type gets
        /// CellsAccessorDirect.
        /// </summary>
        public override ICellsAccessor GetCellsAccessor(Cells cells, RowCollection rows, CellsAccessorType type)
        {
            
                switch (type)
                {
                    case CellsAccessorType.Value:
                    case CellsAccessorType.ValueWithStyle:
                    case CellsAccessorType.ImmutableFullNonEmptyRows:
                        return new CellsAccessorImmutableCache(cells, rows, type);
                    default:
                        break;
                }

                return new CellsAccessorDirect(cells, rows);
        }

        #endregion

        #region Debug data consistent
        /// <summary>
        /// Debug check of the layout rules: at most 32 rows per block, strictly increasing bases
        /// and row indices across blocks, valid cell data in each row, and a last slot end inside
        /// the array. Each problem is written to the console and makes the result false, and
        /// checking goes on after a failure.
        /// </summary>
        internal bool VerifyData(bool verifyCells)
        {
            verifyCells = true;
            bool result = true;
            int prevRowBase = -1;
            int prevRowIndex = -1;
            for (int blockPos = 0; blockPos <= m_LastPos; blockPos++)
            {
                byte[] data = SetCurrentBlock(blockPos, true);
                int rowCount = data[0];
                if (rowCount > BLOCK_ROW_COUNT)
                {
                    Console.WriteLine("Block[" + PalFormatter.IntToStr(blockPos) + "]: count(" + PalFormatter.IntToStr(rowCount)
                        + ") exceeds limit");
                    result = false;
                }
                int rowBase = GetRowIndexBase(data);
                if (rowBase <= prevRowBase)
                {
                    Console.WriteLine("Block[" + PalFormatter.IntToStr(blockPos) + "]: row index base(" + PalFormatter.IntToStr(rowBase)
                        + ") should be greater than prior one(" + PalFormatter.IntToStr(prevRowBase) + ")");
                    result = false;
                }

                int prevDataEndPos = BLOCK_HEADER_SIZE;
                for (int sn = 0; sn < rowCount; sn++)
                {
                    // prevDataEndPos is the start of slot sn here, because each slot starts where
                    // the previous one ends.
                    int newRowIndex = rowBase + RowImplWithVarCellLength.GetRowIndexOffset(data, prevDataEndPos);
                    if (newRowIndex <= prevRowIndex)
                    {
                        Console.WriteLine("Block[" + PalFormatter.IntToStr(blockPos) + "]: row index ("
                            + PalFormatter.IntToStr(newRowIndex) + ") should be greater than prior one("
                             + PalFormatter.IntToStr(prevRowIndex) + ")");
                        result = false;
                    }
                    prevRowIndex = newRowIndex;
                    int curDataPos = GetRowDataPosition(data, sn + 1);

                    if (verifyCells && !RowImplWithVarCellLength.VerifyData(data, prevDataEndPos, curDataPos))
                        result = false;
                    prevDataEndPos = curDataPos;
                }

                if (prevDataEndPos > data.Length)
                {
                    Console.WriteLine("Block[" + PalFormatter.IntToStr(blockPos) + "]: end data position(" 
                            + PalFormatter.IntToStr(prevDataEndPos)+ ") out of range("
                             + PalFormatter.IntToStr(data.Length) + ")");
                    result = false;
                }
                prevRowBase = rowBase;
            }
            return result;
        }

        /// <summary>
        /// Prints a block's base, count and each row's in-block offset on one console line.
        /// </summary>
        internal void PrintRows(byte[] data)
        {
            int count = data[0];
            Console.Write("RowBase: " + PalFormatter.IntToStr(GetRowIndexBase(data)) +
                ", Rows list(Id:Position; Count=" + PalFormatter.IntToStr(count) + "): ");
            for (int i = 0; i < count; i++)
            { Console.Write(RowImplWithVarCellLength.GetRowIndexOffset(data, GetRowDataPosition(data, i)).ToString() + ","); }
            Console.WriteLine();
        }

        /// <summary>
        /// Writes m_Count, m_LastPos, and then each block's length and raw bytes. It uses
        /// BitConverter, so the integers follow the machine's byte order.
        /// </summary>
        internal void SaveDataForDebug(Stream s)
        {
            byte[] bytes = BitConverter.GetBytes(m_Count);
            s.Write(bytes, 0, bytes.Length);
            bytes = BitConverter.GetBytes(m_LastPos);
            s.Write(bytes, 0, bytes.Length);
            for (int block = 0; block <= m_LastPos; block++)
            {
                byte[] data = SetCurrentBlock(block, true);
                bytes = BitConverter.GetBytes(data.Length);
                s.Write(bytes, 0, bytes.Length);
                s.Write(data, 0, data.Length);
            }
        }

#endregion
    }
}
