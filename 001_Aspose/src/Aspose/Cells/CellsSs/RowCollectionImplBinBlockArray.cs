/*
 * Stores a sheet's rows in fixed blocks of up to 32 rows each, addressed as (block = pos >> 5,
 * slot = pos & 31), and implements the block-storage hooks the base class calls. Each block is one
 * byte array. Byte 0 holds its row count. 3-byte index entries start at offset 3. Row data begins
 * at offset 99. m_Data holds the blocks in order; slots 0..m_LastPos are in use and later slots
 * are spare capacity. Inserts, removals and trims shift or reallocate this outer array, while the
 * Trim methods shrink spare bytes inside blocks or spare slots after m_LastPos.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.CellsSs
{
    class RowCollectionImplBinBlockArray : RowCollectionImplBinBlock
    {
        /// <summary>
        /// Blocks in row order; only indexes 0..m_LastPos are live, and slots past it may be null
        /// or hold arrays reused by InitAppendedBlock.
        /// </summary>
        internal byte[][] m_Data;

        internal RowCollectionImplBinBlockArray(int initRowCapacity, int expandRowCount, int initCellCapacity, int expandCellCount, IStringPool stringPool, FormulaPool formulaPool)
            : base(initRowCapacity, expandRowCount, initCellCapacity, expandCellCount, stringPool, formulaPool)
        {
            // Starts with GetExpandBlocks() empty slots and no live block.
            m_Data = new byte[GetExpandBlocks()][];
        }

        protected RowCollectionImplBinBlockArray(RowCollectionImplBinBlockArray source, Cells cells)
            : base(source, cells)
        {
            // Keeps the source's outer length but deep-copies only the live blocks, so the copy
            // shares no byte arrays with the source; spare slots stay null.
            m_Data = new byte[source.m_Data.Length][];
            if (m_LastPos > -1)
            {
                for (int i = m_LastPos; i > -1; i--)
                {
                    byte[] bs = source.m_Data[i];
                    byte[] tBS = new byte[bs.Length];
                    Array.Copy(bs, 0, tBS, 0, bs.Length);
                    m_Data[i] = tBS;
                }
            }

        }

        /// <summary>
        /// Blocks are held whole in memory, so the flag is ignored and the stored array is returned
        /// directly.
        /// </summary>
        protected override byte[] SetCurrentBlock(int block, bool withCellData)
        {
            return m_Data[block];
        }


        protected override int GetBlockRowCount(int block)
        {
            // The row count of a block is its first byte.
            return m_Data[block][0];
        }

        protected override int GetBlockRowBase(int block)
        {
            return GetRowIndexBase(m_Data[block]);
        }

        protected override byte[] GetBlockData(int block)
        {
            return m_Data[block];
        }

        /// <summary>
        /// Opens a gap at block by moving blocks block..old m_LastPos up one, growing the outer
        /// array by GetExpandBlocks() slots when it is already full. For example, with length 4 and
        /// m_LastPos 3, m_LastPos becomes 4 and the blocks are copied around the gap into an array
        /// of 4 + GetExpandBlocks() slots.
        /// </summary>
        protected override void InsertBlockData(int block, byte[] data, int dataEndPos)
        {
            m_LastPos++;
            if (m_LastPos == m_Data.Length)
            {
                byte[][] tData = new byte[m_LastPos + GetExpandBlocks()][];

                if (block > 0)
                {
                    Array.Copy(m_Data, 0, tData, 0, block);
                }
                if (m_LastPos > block)
                {
                    Array.Copy(m_Data, block, tData, block + 1, m_LastPos - block);
                }
                m_Data = tData;
            }
            else if (m_LastPos > block)
            {
                Array.Copy(m_Data, block, m_Data, block + 1, m_LastPos - block);
            }
            m_Data[block] = data;
        }

        /// <summary>
        /// Same as InsertBlockData for data.Length blocks at once. The array grows only when the
        /// live blocks plus the new ones would not fit, and then gains GetExpandBlocks() extra
        /// slots.
        /// </summary>
        protected override void InsertBlocksData(int block, byte[][] data, int[] dataEndPos)
        {
            //Set the array
            if (m_Data.Length < m_LastPos + 1 + data.Length)
            {
                byte[][] tData = new byte[m_LastPos + 1 + data.Length + GetExpandBlocks()][];

                if (block > 0)
                {
                    Array.Copy(m_Data, 0, tData, 0, block);
                }
                if (block < m_LastPos + 1)
                {
                    Array.Copy(m_Data, block, tData, block + data.Length, m_LastPos - block + 1);
                }
                m_Data = tData;

            }
            else if (block < m_LastPos + 1)
            {
                Array.Copy(m_Data, block, m_Data, block + data.Length, m_LastPos - block + 1);
            }

            //Insert 
            for (int i = data.Length - 1; i > -1; i--)
            {
                m_Data[block + i] = data[i];
            }

            m_LastPos += data.Length;

        }

        /// <summary>
        /// The slot at the old m_LastPos is not cleared after the shift.
        /// </summary>
        protected override void RemoveBlockData(int block)
        {
            if (block < m_LastPos)
            {
                Array.Copy(m_Data, block + 1, m_Data, block, m_LastPos - block);
            }
            m_LastPos--;
        }

        //delete the data
        protected override int RemoveBetween(int startBlock, int startSn, int endBlock, int endSn)
        {
            int count = 0;
            if (startBlock == endBlock)
            {
                // Makes endSn exclusive, so endSn - startSn is the number of rows removed.
                endSn++;
                byte[] bytes = m_Data[startBlock];
                // If the range covers the whole block, the block itself is dropped from m_Data
                // instead of compacting its bytes.
                if (startSn == 0 && endSn == bytes[0]) //Delete the block
                {
                    count = bytes[0];
                    if (m_LastPos > endBlock)
                    {
                        Array.Copy(m_Data, endBlock + 1, m_Data, startBlock, m_LastPos - endBlock);
                    }
                    m_LastPos--;
                }
                else
                {
                    count = endSn - startSn;
                    //get the start pos and end pos of data
                    int startPos = GetRowDataPosition(bytes, startSn);
                    int endPos = GetRowDataPosition(bytes, endSn);

                    //copy the data
                    Array.Copy(bytes, endPos, bytes, startPos, GetRowDataPosition(bytes, bytes[0]) - endPos);
                    // Row start positions are shifted while their index entries still sit at their
                    // old slots, before those entries are moved down, so this must stay ahead of
                    // the index copy.
                    ShiftPosition(-1, bytes, endSn, startPos - endPos);

                    //delete the index
                    Array.Copy(bytes, endSn * 3 + 3, bytes, startSn * 3 + 3, (bytes[0] - endSn) * 3);

                    bytes[0] = (byte)(bytes[0] - count);

                }

                m_Count -= count;
                return count;
            }
            else
            {
                // A partly kept first block is cut by lowering its row count; its tail bytes stay
                // in place and it is excluded from the whole-block removal below.
                if (startSn > 0)
                {
                    byte[] bytes1 = m_Data[startBlock];
                    count = bytes1[0] - startSn;
                    bytes1[0] = (byte)startSn;
                    startBlock++;
                }

                // If rows remain after endSn, the end block is kept. Its leading rows are removed
                // by moving the remaining data to offset 99 and the remaining index entries to
                // slot 0. Otherwise endBlock is advanced so the whole end block is deleted.
                if (endSn < m_Data[endBlock][0] - 1)
                {
                    endSn++;
                    byte[] bytes2 = m_Data[endBlock];
                    count += endSn;
                    int startPos = GetRowDataPosition(bytes2, endSn);
                    Array.Copy(bytes2, startPos, bytes2, 99, GetRowDataPosition(bytes2, bytes2[0]) - startPos);
                    Array.Copy(bytes2, endSn * 3 + 3, bytes2, 3, (bytes2[0] - endSn) * 3);
                    ShiftPosition(-1, bytes2, 1, 99 - startPos);
                    bytes2[0] = (byte)(bytes2[0] - endSn);
                }
                else
                {
                    endBlock++;
                }


                // Blocks in [startBlock, endBlock) are now wholly removed; their row counts are
                // added before they are shifted out.
                if (startBlock < endBlock)
                {
                    for (int i = startBlock; i < endBlock; i++)
                    {
                        count += m_Data[i][0];
                    }

                    Array.Copy(m_Data, endBlock, m_Data, startBlock, m_LastPos - endBlock + 1);
                    m_LastPos -= (endBlock - startBlock);
                }

                m_Count -= count;
                return count;
            }
        }

        /// <summary>
        /// The array is replaced by reference; dataEndPos and capacity are not used here.
        /// </summary>
        protected override void UpdateBlockData(int block, byte[] data, int dataEndPos, int capacity)
        {
            m_Data[block] = data;
        }

        protected override void UpdateCutBlock(int block, byte[] data, int rowEndPos)
        {
            // Reallocates only when less than half the array is in use. For example, a 1000-byte
            // block with rowEndPos 400 is copied into 400 + GetExpandBlockSize(rows, 301) bytes.
            if ((rowEndPos << 1) < data.Length)
            {
                byte[] bytes = new byte[rowEndPos + (GetExpandBlockSize(data[0], rowEndPos - 99))];
                Array.Copy(data, 0, bytes, 0, rowEndPos);
                m_Data[block] = bytes;
            }
            else
            {
                m_Data[block] = data;
            }
        }

        protected override void UpdateSizeChangedBlock(int block, byte[] data)
        {
            m_Data[block] = data;
        }
        /// <summary>
        /// Prepares the slot after m_LastPos for appending, so that slot must exist. An existing
        /// array is kept if the allocator accepts its data capacity. Otherwise, or when the slot is
        /// empty, a new array of at least m_InitBlockSize bytes is made.
        /// </summary>
        protected override void InitAppendedBlock(ISpaceAllocator allocator)
        {
            if (m_Data[m_LastPos + 1] == null)
            {
                allocator.Allocate(-1);
                m_Data[m_LastPos + 1] = new byte[Math.Max(m_InitBlockSize, BLOCK_HEADER_SIZE + allocator.AllocatedValue)];
            }
            else
            {
                if (!allocator.Allocate(m_Data[m_LastPos + 1].Length - BLOCK_HEADER_SIZE))
                {
                    m_Data[m_LastPos + 1] = new byte[Math.Max(m_InitBlockSize, BLOCK_HEADER_SIZE + allocator.AllocatedValue)];
                }
            }
        }

        /// <summary>
        /// Adds rowIndexOffset to the stored base row index of every block from block through the
        /// last live block.
        /// </summary>
        protected override void ShiftRowIndexBase(int block, int rowIndexOffset)
        {
            while (block <= m_LastPos)
            {
                byte[] bytes = m_Data[block];
                SetRowIndexBase(-1, bytes, GetRowIndexBase(bytes) + rowIndexOffset);
                block++;
            }
        }



        protected override void FinishTrimSequentially(int block, byte[] data, int rowStartPos, int dataEndPos, int freeSize)
        {
            // Shrinks the block to dataEndPos + freeSize bytes only if it is larger and is full
            // (32 rows) or its row ends its block's range. For block 2, the last row index must be
            // 2 * 32 + 31 = 95.
            if (data.Length > dataEndPos + freeSize && (data[0] == 32 || ((block << 5) + 32 - 1 == GetRowIndex(data, rowStartPos))))
            {
                byte[] bytes1 = new byte[dataEndPos + freeSize];
                Array.Copy(data, 0, bytes1, 0, dataEndPos);
                m_Data[block] = bytes1;
            }
        }


        public override ICellsDataCollection GetCopy(Cells cells)
        {
            return new RowCollectionImplBinBlockArray(this, cells);


        }



        internal override int GetRowDataStartPosition(int pos)
        {
            // For example, pos 70 maps to block 2, slot 6.
            return GetRowDataPosition(m_Data[pos >> 5], pos & 31);
        }

        internal override int GetRowDataEndPosition(int pos)
        {
            // A row ends where the next slot's data starts, so slot + 1 is read.
            return GetRowDataPosition(m_Data[pos >> 5], (pos & 31) + 1);
        }



        public override int Capacity
        {
            get 
            {
                if (m_LastPos > -1)
                {
                    // Counts stored rows plus 32 rows for each spare slot. For example, length 10,
                    // m_LastPos 3 and m_Count 100 give 100 + 6 * 32 = 292.
                    return m_Count + ((m_Data.Length - m_LastPos - 1) << 5);
                }
                else
                {
                    return (m_Data.Length << 5);
                }
            }
        }

        public override void EnsureCapacity(int count)
        {
            // Turns a row count into blocks, rounded up with one extra. For example, 100 rows
            // become 3 + 1 = 4 blocks beyond m_LastPos.
            count >>= 5;
            count++;
            if (m_LastPos + count >= m_Data.Length)
            {
                // Only live blocks are copied, so arrays in spare slots are dropped when the array
                // grows.
                byte[][] datas = new byte[m_LastPos + count + 1][];
                Array.Copy(m_Data, datas, m_LastPos + 1);
                m_Data = datas;
            }
        }


        public override void Clear(int initCapacity)
        {
            // With initCapacity of 0 or less, the existing outer array and its old block arrays
            // are kept for reuse.
            if (initCapacity > 0)
            {
                m_Data = new byte[Math.Max((initCapacity >> 5) + 1, 10)][];
            }

            m_LastPos = -1;
            m_Count = 0;
        }



        /// <summary>
        /// Shrinks the outer array to the live blocks plus expandCount spare slots, and returns
        /// true only if it reallocated.
        /// </summary>
        public override bool Trim(int limit, int expandCount)
        {
            if (limit < -1)
            {
                // A limit below -1 is a percentage of the array length. For example, -11 means 10
                // percent of the length.
                limit = (int)((m_Data.Length / 100f) * (-limit - 1));
            }
            else if (limit == -1)
            {
                limit = GetExpandBlocks();
            }

            if (m_Data.Length - m_LastPos - 1 <= limit)
            {//not go beyond the limit
                return false;
            }

            if (expandCount < 0)
            {//use the init block
                expandCount = GetExpandBlocks();
            }
            else
            {//add extra to slip
                // Rows are rounded up to whole blocks. For example, 40 rows become (40 + 31) >> 5
                // = 2 slots.
                expandCount = (expandCount + (1 << 5) - 1) >> 5;
            }

            //trim the empty space
            if (m_Data.Length - m_LastPos - 1 <= expandCount)
            {
                return false;
            }


            byte[][] tData = new byte[m_LastPos + 1 + expandCount][];
            Array.Copy(m_Data, 0, tData, 0, m_LastPos + 1);

            m_Data = tData;
            return true;
        }

        /// <summary>
        /// Removes excess spare bytes inside each block's rows, then trims the outer array with
        /// Trim(rowLimit, rowExpand).
        /// </summary>
        public override void TrimAll(int rowLimit, int rowExpand, int cellLimit, int cellExpand)
        {
            bool isPercent = false;
            float percent = 0;
            //get the cellLimit
            if (cellLimit > 0)//set number
            {
                cellLimit = RowImplWithVarCellLength.GetCellCapacityAverage(cellLimit);
            }
            else if (cellLimit == -1)//init number
            {
                cellLimit = m_ExpandCellSize;
            }
            else if (cellLimit < -1)//the percent
            {
                isPercent = true;

                // For example, cellLimit -21 gives percent 0.8, so a row is trimmed when its used
                // bytes fill less than 80 percent of its space. A cellLimit of 0 stays 0 and is
                // compared in bytes.
                percent = (1f + (cellLimit + 1) / 100f);
            }
            //get the cellExpand
            if (cellExpand < 0)
            {
                cellExpand = m_ExpandCellSize;
            }
            else
            {
                cellExpand = RowImplWithVarCellLength.GetCellCapacityAverage(cellExpand);
            }


            if (!isPercent)
            {
                // Outside percent mode, each trimmed row keeps no more spare bytes than the limit
                // itself.
                if (cellLimit < cellExpand)
                {
                    cellExpand = cellLimit;
                }

            }


            for (int i = 0; i <= m_LastPos; i++)
            {
                byte[] bs = m_Data[i];
                byte[] src = bs;
                int count = bs[0];
                bool isMoved = false;
                // endPos is the current row's start and startPos the next row's start. The first
                // row's data begins at offset 99, after the header and index.
                int startPos = 99;
                int prevPos = 0;
                for (int j = 0; j < count; j++)
                {
                    int endPos = startPos;
                    startPos = GetRowDataPosition(src, j + 1);
                    int cellEndPos = RowImplWithVarCellLength.GetCellEndPos(src, endPos, startPos);
                    // Once one row is trimmed, every later row is moved and gets cellExpand
                    // spare bytes. The rows are read from the original array and written to a
                    // new one, since prevPos can pass endPos.
                    if (isMoved)
                    {
                        if (bs == src)
                        {
                            bs = new byte[src.Length + (count - j + 1) * cellExpand];
                            Array.Copy(src, 0, bs, 0, endPos);
                        }
                        Array.Copy(src, endPos, bs, prevPos, cellEndPos - endPos);
                        SetRowDataPosition(-1, bs, j, prevPos);
                        prevPos = prevPos + (cellEndPos - endPos) + cellExpand;
                    }
                    else
                    {
                        // The first row that qualifies keeps its start position but ends after its
                        // used bytes plus cellExpand. Every row after it is moved.
                        if (isPercent)
                        {
                            if (cellEndPos - endPos < (int)((startPos - endPos) * (percent)))
                            {
                                prevPos = endPos + (cellEndPos - endPos) + cellExpand;
                                isMoved = true;
                            }
                        }
                        else
                        {
                            if ((startPos - endPos) - (cellEndPos - endPos) > cellLimit)
                            {
                                prevPos = endPos + (cellEndPos - endPos) + cellExpand;
                                isMoved = true;
                            }
                        }
                    }
                }

                if (isMoved)
                {
                    // Writes the new end-of-data position in entry count and cuts the block to
                    // exactly prevPos bytes.
                    SetRowDataPosition(-1, bs, count, prevPos);
                    byte[] cBs = new byte[prevPos];
                    Array.Copy(bs, 0, cBs, 0, Math.Min(prevPos, bs.Length));
                    m_Data[i] = cBs;
                }
            }

            Trim(rowLimit, rowExpand);

        }




        /// <summary>
        /// Reads m_Count, m_LastPos, then each block as a length-prefixed byte run, all as Int32
        /// values in BitConverter's machine byte order. The outer array is sized with no spare
        /// slots. Returns the offset just past the data read.
        /// </summary>
        internal override int LoadDataForDebug(byte[] data, int offset)
        {
            m_Count = BitConverter.ToInt32(data, offset);
            offset += 4;
            m_LastPos = BitConverter.ToInt32(data, offset);
            offset += 4;
            m_Data = new byte[m_LastPos + 1][];
            for (int i = 0; i <= m_LastPos; i++)
            {
                byte[] bytes = new byte[BitConverter.ToInt32(data, offset)];
                offset += 4;
                m_Data[i] = bytes;
                Array.Copy(data, offset, bytes, 0, bytes.Length);
                offset += bytes.Length;
            }

            return offset;
        }
    }
}
