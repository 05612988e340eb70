using System;

namespace Aspose.Cells.CellsSs
{
	/// <summary>
	/// Implementation of <see cref="RowCollectionImplBinBlock"/> with writing
	/// large blocks to files.
	/// </summary>
	/// <remarks>
	/// <para>In addition to the fields in super class, the block info
	/// array has 2 extra fields at the end of each info:
	/// </para>
	/// <list type="table">
	/// <item>
	/// <term>Count of rows in the block</term>
	/// <description>Every block has its own row count.</description>
	/// </item>
	/// <item>
	/// <term>Block's base of index of first row</term>
	/// <description>RowIndex of the first row in every block</description>
	/// </item>
	/// </list>
	/// <para>Uses a StreamBlocks to keep data of ROW_BLOCK_SIZE rows in block.</para>
	/// <para>
	/// Fetch rows data from StreamBlocks, parse cell info from the raw data.
	/// </para>
	/// <para>
	/// Cache data of the block used most/recently. Check if the required data is
	/// cached before fetching from stream.
	/// </para>
	/// <para>
	/// The info array is expanded by GetExpandBlocks()
	/// when there's not enough space for the new block.
	/// </para>
	/// </remarks>
	class RowCollectionImplBinBlockFile : RowCollectionImplBinBlock
	{
		private const int FILE_READ_BUFFER_SIZE = 4096;
		/// <summary>
		/// These are slots 4 and 5 of each block info. Several methods index them with the literals
		/// 4 and 5, so the values must stay in step.
		/// </summary>
		private const int BLOCK_INFO_EXTRA_ROWCOUNT = 4;
		private const int BLOCK_INFO_EXTRA_ROWFIRST = 5;

		/// <summary>
		/// Block cache to speed up sequential reading, which is the
		/// most used method accessing the data.
		/// </summary>
		int m_CurrentBlock = -1;
		/// <summary>
		/// The empty change range is min int.MaxValue and max -1, so the first offset sets min and
		/// the first end sets max.
		/// </summary>
		int m_ChangedPosMin = int.MaxValue;
		int m_ChangedPosMax = -1;
		private StreamBlocks m_StreamBlocks;
		internal int[][] m_BlockInfos;

		byte[] m_CurrentData;

		/// <summary>
		/// Using the StreamBlocks to store the XlsRow(s).
		/// </summary>
		internal RowCollectionImplBinBlockFile(
			int initRowCapacity,
			int expandRowCount,
			int initCellCapacity,
			int expandCellCount,
			IStringPool stringPool,
			FormulaPool formulaPool) : base(
				initRowCapacity,
				expandRowCount,
				initCellCapacity,
				expandCellCount,
				stringPool,
				formulaPool)
		{
			int blocksExpandRowCount = GetExpandBlocks();

			m_StreamBlocks = new StreamBlocks(blocksExpandRowCount, 2);

			m_BlockInfos = new int[blocksExpandRowCount][];
		}
		private RowCollectionImplBinBlockFile(RowCollectionImplBinBlockFile source,Cells cells):base(source, cells)
        {
			var ss = new StreamBlocks(source.m_StreamBlocks);
			m_StreamBlocks = ss;
			var s1 = source.m_BlockInfos;
			var m = new int[s1.Length][];
			m_BlockInfos = m;
			// Only the used infos 0..m_LastPos are mapped to the copied stream. The other slots
			// stay null.
			for (var i = m_LastPos; i > -1; i--)
			{
				m[i] = ss.GetBlockInfo(s1[i]);
			}
		}

        public override ICellsDataCollection GetCopy(Cells cells)
        {
			return new RowCollectionImplBinBlockFile(this, cells);
        }
        #region Lazy load
        /// <summary>
		/// By the implementation based on files, lazy loading is always enabled.
		/// </summary>
        internal override bool LazyLoadCellData => true;
		#endregion

		#region RowCollection general

		protected override bool NeedMarkChange => true;

		/// <summary>
		/// Pending edits of the previous block are flushed before the switch. The supplied array
		/// starts with an empty change range, so only edits reported after this point are written
		/// back.
		/// </summary>
		protected override void SetCurrentBlock(int block, byte[] data)
        {
			if (m_CurrentBlock == block)
			{
				return;
			}
			if (m_CurrentBlock > -1)
			{
				UpdateBackend();
			}
			m_CurrentBlock = block;
			m_CurrentData = data;
			m_ChangedPosMin = int.MaxValue;
			m_ChangedPosMax = -1;
		}
		/// <summary>
		/// <para>
		/// If the current block is not cached, put the changed data back
		/// to the backend, we need further implements here.
		/// </para>
		/// <para>Cache the current block.</para>
		/// </summary>
		protected override byte[] SetCurrentBlock(int block, bool withCellData)
		{
			if (m_CurrentBlock != block)
			{
				UpdateBackend();
			}
			else if (!withCellData || m_CurrentData.Length > 99)
			{
				return m_CurrentData;
			}
			// The read buffer holds the header of m_BufferBlock, so the stream read can be
			// skipped.
			if (m_BufferBlock == block && !withCellData)
			{
				if (m_CurrentBlock < 0
					|| m_CurrentData.Length != m_ReadBuffer.Length)
				{
					m_CurrentData = new byte[m_ReadBuffer.Length];
				}
				Array.Copy(m_ReadBuffer, m_CurrentData, m_ReadBuffer.Length);
				m_CurrentBlock = block;
				return m_CurrentData;
			}
			int[] blockInfo = m_BlockInfos[block];
			int blockDataSize;
			if (withCellData)
			{
				blockDataSize = m_StreamBlocks.GetBlockDataSize(blockInfo);
				if (m_CurrentBlock < 0
					|| m_CurrentData.Length < blockDataSize)
				{
					// The extra room from GetExpandBlockSize lets rows grow in place without a new
					// cache array on each edit.
					m_CurrentData = new byte[
						blockDataSize + GetExpandBlockSize(
						blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT],
						blockDataSize)];
				}
			}
			else
			{
				blockDataSize = 99;
				if (m_CurrentBlock < 0
					|| m_CurrentData.Length < blockDataSize)
				{
					m_CurrentData = new byte[blockDataSize];
				}
			}
			m_CurrentBlock = block;

			m_StreamBlocks.ReadBlock(blockInfo, m_CurrentData, 0, blockDataSize);
			return m_CurrentData;
		}

		/// <summary>
		/// <para>
		/// If the block is under editing, just keep the position range of changed
		/// data. There are more cells shifted/appended/removed, so the caller need
		/// not notify the changed position of data in very detail.
		/// </para>
		/// <para>
		/// If not the block under editing, put the change to backend.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// Will reuse <c>m_BlockInfos[block]</c> so sure it's already exist.
		/// Use <see cref="InsertBlockData"/> to append a data block
		/// and create its info.
		/// </para>
		/// </remarks>
		protected override void OnDataChanged(int block, byte[] data, int offset, int count)
		{
			// Edits to any other block or array go straight to the stream. Only edits to the
			// cached array are deferred to UpdateBackend.
			if (block != m_CurrentBlock || m_CurrentData != data)
			{
				int[] blockInfo = m_BlockInfos[block];
				m_StreamBlocks.UpdateBlock(
					blockInfo,
					data,
					offset,
					count < 0 ? GetBlockDataSize(data) - offset : count,
					-1,
					block > 0 ? m_BlockInfos[block - 1] : null,
					block < m_LastPos ? m_BlockInfos[block + 1] : null);
			}
			else
			{
				if (offset < m_ChangedPosMin)
				{
					m_ChangedPosMin = offset;
				}
				// A negative count means up to the end of the block data. Example: offset 120 and
				// count 30 give keepMax 149. The range only widens until it is flushed.
				int keepMax = (count < 0 ? GetBlockDataSize(data) : offset + count) - 1;
				if (keepMax > m_ChangedPosMax)
				{
					m_ChangedPosMax = keepMax;
				}
			}
		}
		#endregion

		#region RowCollectionImplBinBlock

		protected override int GetBlockRowCount(int block)
		{
			return m_BlockInfos[block][4];
		}
		protected override int GetBlockRowBase(int block)
		{
			return GetBaseOfRowIndex(m_BlockInfos[block][5]);
		}

		protected override byte[] GetBlockData(int block)
		{
			// When full data is cached, the cached array itself is returned, so edits to it are
			// tracked. Otherwise a separate copy is read from the stream.
			if (m_CurrentBlock == block
				&& m_CurrentData.Length > 99)
			{
				return m_CurrentData;
			}
			int[] blockInfo = m_BlockInfos[block];
			byte[] blockData = new byte[m_StreamBlocks.GetBlockDataSize(blockInfo)];
			m_StreamBlocks.ReadBlock(blockInfo, blockData, 0, blockData.Length);
			return blockData;
		}

		/// <summary>
		/// Insert a block data in the m_BlockInfos, and insert a data record in m_StreamBlocks.
		/// </summary>
		/// <remarks>
		/// <para>
		/// When initializing we can predict the number of rows,
		/// and we append new block to this collection
		/// one by one in the exact sequence of rows in the source data.
		/// In this case we can choose to let the collection allocate the
		/// arrays in the <c>m_StreamBlocks</c> to store chunks of data of
		/// several blocks, rather than of only one block, which sometimes
		/// is a waste.
		/// </para>
		/// <para>
		/// Data of rows is stored in the block in the sequence of entering.
		/// However, new rows can be inserted between the old rows,
		/// so the sequence of the information of blocks is important
		/// to maintain, because we use a binary search on it now.
		/// </para>
		/// <para>
		/// When <c>block==m_LastPos</c>, we can append the new block info directly.
		/// </para>
		/// </remarks>
		protected override void InsertBlockData(int block, byte[] data, int dataEndPos)
		{
			// m_LastPos goes up first, so in both branches m_LastPos - block is the number of
			// existing infos at or after block that shift up by one.
			m_LastPos++;
			int[] previous, next, newBlockInfo;
			if (m_LastPos == m_BlockInfos.Length)
			{
				// Re-create the array.
				int[][] dest = new int[m_LastPos + GetExpandBlocks()][];
				if (block > 0)
				{
					previous = m_BlockInfos[block - 1];
					Array.Copy(m_BlockInfos, 0, dest, 0, block);
				}
				else
				{
					previous = null;
				}
				if (m_LastPos > block)
				{
					next = m_BlockInfos[block];
					Array.Copy(m_BlockInfos, block, dest, block + 1, m_LastPos - block);
				}
				else
				{
					next = null;
				}
				m_BlockInfos = dest;
			}
			else
			{
				if (block < m_LastPos)
				{
					next = m_BlockInfos[block];
					Array.Copy(
						m_BlockInfos, block, m_BlockInfos, block + 1,
						m_LastPos - block);
				}
				else
				{
					next = null;
				}
				previous = block > 0 ? m_BlockInfos[block - 1] : null;
			}
			// The neighbouring infos are taken before the slot is overwritten, so AddBlock
			// receives the blocks around the new one.
			newBlockInfo = m_StreamBlocks.AddBlock(
				data,
				0,
				dataEndPos < 0 ? GetBlockDataSize(data) : dataEndPos,
				-1,
				previous,
				next);
			m_BlockInfos[block] = newBlockInfo;
			// The row count comes from byte 0 of the data, and the first row index from the first
			// row's data.
			newBlockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = data[0];
			newBlockInfo[BLOCK_INFO_EXTRA_ROWFIRST] = GetRowIndex(
				data, GetRowDataPosition(data, 0));
		}

		protected override void InsertBlocksData(int block, byte[][] data, int[] dataEndPos)
		{
			int[] previous, next;
			// The array grows once for all incoming blocks plus one expansion step.
			if (m_LastPos + 1 + data.Length > m_BlockInfos.Length)
			{
				// Re-create the array.
				int[][] dest = new int[m_LastPos + 1 + data.Length + GetExpandBlocks()][];
				if (block > 0)
				{
					previous = m_BlockInfos[block - 1];
					Array.Copy(m_BlockInfos, 0, dest, 0, block);
				}
				else
				{
					previous = null;
				}
				if (block <= m_LastPos)
				{
					next = m_BlockInfos[block];
					Array.Copy(
						m_BlockInfos, block, dest, block + data.Length,
						m_LastPos + 1 - block);
				}
				else
				{
					next = null;
				}
				m_BlockInfos = dest;
			}
			else
			{
				if (block <= m_LastPos)
				{
					next = m_BlockInfos[block];
					Array.Copy(
						m_BlockInfos, block, m_BlockInfos, block + data.Length,
						m_LastPos + 1 - block);
				}
				else
				{
					next = null;
				}
				previous = block > 0 ? m_BlockInfos[block - 1] : null;
			}
			m_LastPos += data.Length;
			bool hasEndPos = dataEndPos != null;
			for (int i = 0; i < data.Length; i++)
			{
				byte[] item = data[i];
				int[] newBlockInfo = m_StreamBlocks.AddBlock(
					item,
					0,
					hasEndPos ? dataEndPos[i] : GetBlockDataSize(item),
					-1,
					previous,
					next);
				// Each new block becomes the previous neighbour of the next one added, so the
				// blocks are passed in order.
				previous = newBlockInfo;
				m_BlockInfos[block + i] = newBlockInfo;
				newBlockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = item[0];
				newBlockInfo[BLOCK_INFO_EXTRA_ROWFIRST] = GetRowIndex(
					item, GetRowDataPosition(item, 0));
			}
		}

		protected override void RemoveBlockData(int block)
		{
			m_StreamBlocks.RemoveBlock(m_BlockInfos[block]);
			if (block < m_LastPos)
			{
				Array.Copy(m_BlockInfos, block + 1, m_BlockInfos, block,
					m_LastPos - block);
			}
			m_LastPos--;
		}

		protected override int RemoveBetween(int startBlock, int startSn, int endBlock, int endSn)
		{
			int startCount;
			if (startBlock == endBlock)
			{
				// endSn is inclusive on entry and exclusive after the increment, so endSn -
				// startSn is the number of rows removed. Example: startSn 2 and endSn 4 in a
				// 10-row block remove 3 rows and leave 7.
				endSn++;
				startCount = GetBlockRowCount(startBlock);
				if (startSn == 0 && endSn == startCount)
				{
					m_Count -= startCount;
					m_StreamBlocks.RemoveBlock(m_BlockInfos[startBlock]);
					if (m_LastPos > endBlock)
					{
						Array.Copy(
							m_BlockInfos, endBlock + 1, m_BlockInfos, endBlock,
							m_LastPos - endBlock);
					}
					m_LastPos--;
				}
				else
				{
					byte[] data = SetCurrentBlock(startBlock, true);
					data[0] = (byte)(startCount - (endSn - startSn));
					int[] blockInfo = m_BlockInfos[startBlock];
					blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = data[0];

					m_Count -= endSn - startSn;
					// The 3-byte position entries of the surviving rows slide down over the
					// removed ones before the row bytes move, and ShiftPosition then rebases them.
					int startPos = GetRowDataPosition(data, startSn);
					int endPos = GetRowDataPosition(data, endSn);
					Array.Copy(
						data, endSn * 3 + 3, data, startSn * 3 + 3,
						(startCount - endSn) * 3);
					Array.Copy(
						data, endPos, data, startPos,
						GetRowDataPosition(data, startCount) - endPos);
					startCount = startPos - endPos;
					ShiftPosition(-1, data, startSn + 1, startCount);
					// startCount now holds the negative shift (startPos - endPos), so adding the
					// old size gives the shrunken size. Example: removing rows whose data spans
					// 120..180 from a 400-byte block gives -60 and a new size of 340.
					startCount += m_StreamBlocks.GetBlockDataSize(blockInfo);
					m_StreamBlocks.SetBlockDataSize(blockInfo, startCount);
					m_ChangedPosMin = 0;
					m_ChangedPosMax = startCount - 1;
					if (startSn == 0)
					{
						blockInfo[5] = GetRowIndex(data, 99);
					}
				}
				return endSn - startSn;
			}
			else
			{
				// Across blocks, startCount adds up the removed rows: the tail of the start block,
				// the head of the end block, then every whole block in between.
				startCount = 0;
				// When startSn is 0 no row of the start block survives, so startBlock is left as
				// is and the loop below removes that block whole.
				if (startSn > 0)
				{
					byte[] startData = SetCurrentBlock(startBlock, true);
					int[] blockInfo = m_BlockInfos[startBlock];

					startCount = startData[0] - startSn;
					startData[0] = (byte)startSn;
					blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = startSn;
					// There could be old cells after startPos row.
					m_StreamBlocks.SetBlockDataSize(
						blockInfo,
						RowImplWithVarCellLength.GetCellEndPos(
							startData,
							GetRowDataPosition(startData, startSn),
							GetRowDataPosition(startData, startSn + 1)));
					m_ChangedPosMin = 0;
					// The header and size changed, so the pending range must start at 0 and be
					// non-empty, or UpdateBackend would skip the write.
					if (m_ChangedPosMax < 0)
					{
						m_ChangedPosMax = 0;
					}

					startBlock++;
				}
				// If endSn is the block's last row, nothing survives in the end block, and
				// endBlock++ lets the loop remove it whole.
				if (endSn < GetBlockRowCount(endBlock) - 1)
				{
					endSn++;
					byte[] endData = SetCurrentBlock(endBlock, true);
					startCount += endSn;
					int posOfEnd = GetRowDataPosition(endData, endSn);
					Array.Copy(
						endData, posOfEnd, endData, 99,
						GetRowDataPosition(endData, endData[0]) - posOfEnd);
					Array.Copy(
						endData, endSn * 3 + 3, endData, 3,
						(endData[0] - endSn) * 3);
					// This is the negative distance the surviving rows moved back to 99. Example:
					// remaining data that started at 250 gives -151.
					posOfEnd = 99 - posOfEnd;
					ShiftPosition(-1, endData, 1, posOfEnd);
					endData[0] = (byte)(endData[0] - endSn);
					int[] blockInfo = m_BlockInfos[endBlock];
					posOfEnd += m_StreamBlocks.GetBlockDataSize(blockInfo);
					m_StreamBlocks.SetBlockDataSize(blockInfo, posOfEnd);
					blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = endData[0];
					// The first row changed, so the stored first row index is read again from the
					// new first row at 99.
					blockInfo[5] = GetRowIndex(endData, 99);
					m_ChangedPosMin = 0;
					m_ChangedPosMax = posOfEnd;
				}
				else
				{
					endBlock++;
				}
				if (startBlock < endBlock)
				{
					for (int i = startBlock; i < endBlock; i++)
					{
						int[] blockInfo = m_BlockInfos[i];
						startCount += blockInfo[4];
						m_StreamBlocks.RemoveBlock(blockInfo);
					}
					Array.Copy(
						m_BlockInfos, endBlock, m_BlockInfos, startBlock,
						m_LastPos - endBlock + 1);
					m_LastPos -= endBlock - startBlock;
				}
				m_Count -= startCount;
				return startCount;
			}
		}

		/// <summary>
		/// <paramref name="data"/> should contain ROW_DATA_START.
		/// </summary>
		protected override void UpdateBlockData(int block, byte[] data, int dataEndPos, int capacity)
		{
			// The whole block is written below, so the pending changes would only rewrite the same
			// bytes.
			if (m_CurrentBlock == block && m_ChangedPosMax > -1)
			{
				// Clear for new data.
				m_ChangedPosMin = int.MaxValue;
				m_ChangedPosMax = -1;
			}
			int[] blockInfo = m_BlockInfos[block];
			// -2 means the caller already set the block size, as UpdateCutBlock does. Any other
			// negative value takes the size from the end of the last cell.
			if (dataEndPos == -2)
			{
				// For update cut row data,
				// see UpdateCutBlock, which does this.
				dataEndPos = m_StreamBlocks.GetBlockDataSize(blockInfo);
			}
			else
			{
				if (dataEndPos < 0)
				{
					dataEndPos = GetLastCellEndPosition(data);
				}
				m_StreamBlocks.SetBlockDataSize(blockInfo, dataEndPos);
			}
			m_StreamBlocks.UpdateBlock(
				blockInfo,
				data,
				0,
				dataEndPos,
				capacity,
				block > 0 ? m_BlockInfos[block - 1] : null,
				block < m_LastPos ? m_BlockInfos[block + 1] : null);
		}
		protected override void UpdateBlockDataPart(int block, byte[] data, int offset, int count)
		{
			m_StreamBlocks.UpdateBlockData(m_BlockInfos[block], data, offset, count);
			if (m_CurrentBlock == block
				&& m_ChangedPosMax > -1)
			{
				// The pending range shrinks so bytes just written are not written again. Only an
				// overlap at either end is trimmed, and a write strictly inside leaves the range
				// as it was. Example: pending 10..50 with a write at offset 40, count 20 sets max
				// to 39.
				if (m_ChangedPosMax < offset + count)
				{
					if (m_ChangedPosMin >= offset)
					{
						// All the buffered changes are finished.
						m_ChangedPosMin = int.MaxValue;
						m_ChangedPosMax = -1;
					}
					else
					{
						m_ChangedPosMax = offset - 1;
					}
				}
				else if (m_ChangedPosMin >= offset)
				{
					m_ChangedPosMin = offset + count;
				}
			}
		}

		/// <summary>
		/// Source of cells is longer than new size, no need to update
		/// session list.
		/// </summary>
		protected override void UpdateCutBlock(int block, byte[] data, int rowEndPos)
		{
			int count = data[0];
			int dataSize = GetRowDataPosition(data, count - 1);
			dataSize = RowImplWithVarCellLength.GetCellEndPos(data, dataSize, rowEndPos);
			m_StreamBlocks.SetBlockDataSize(m_BlockInfos[block], dataSize);
			// The whole block is rewritten below, so the pending changes are dropped.
			if (m_CurrentBlock == block)
			{
				// Clear for new data.
				m_ChangedPosMin = int.MaxValue;
				m_ChangedPosMax = -1;
			}
			m_StreamBlocks.UpdateBlock(
				m_BlockInfos[block],
				data,
				0,
				dataSize,
				GetExpandBlockSize(count, rowEndPos - 99),
				block > 0 ? m_BlockInfos[block - 1] : null,
				block < m_LastPos ? m_BlockInfos[block + 1] : null);
		}
		/// <summary>
		/// If the current block is not updated with <c>SetNewCells</c>,
		/// any way we cache the new data the collection makes.
		/// </summary>
		protected override void UpdateSizeChangedBlock(int block, byte[] data)
		{
			// The array was replaced, so the cache follows it. Otherwise UpdateBackend would write
			// from the old array.
			if (m_CurrentBlock == block)
			{
				m_CurrentData = data;
			}
		}

		protected override void InitAppendedBlock(ISpaceAllocator allocator)
		{
		}

		protected override void ShiftRowIndexBase(int block, int rowIndexOffset)
		{
			// m_ReadBuffer serves as scratch here, so its cached header no longer matches any
			// block.
			m_BufferBlock = -1;
			byte[] data = m_ReadBuffer;
			while (block <= m_LastPos)
			{
				int[] blockInfo = m_BlockInfos[block];
				// Only bytes 1..2 are read, adjusted by rowIndexOffset and written back, for each
				// block from block to the last.
				m_StreamBlocks.ReadBlock(blockInfo, data, 1, 2);
				SetRowIndexBase(-1, data, GetRowIndexBase(data) + rowIndexOffset);
				m_StreamBlocks.UpdateBlock(blockInfo, data, 1, 2, -1, null, null);
				block++;
			}
		}
		#endregion

		#region RowCollectionImplBinBlockDebug

		protected override void FinishTrimSequentially(int block, byte[] data, int rowStartPos, int dataEndPos, int freeSize)
		{
			if (m_CurrentBlock == block)
			{
				// Shifted, need to keep changed data to update.
				if (m_ChangedPosMax < 0)
				{
					m_StreamBlocks.ShiftBlockData(
						m_BlockInfos[block], data, 0, 0, dataEndPos, freeSize);
				}
				else
				{
					m_StreamBlocks.ShiftBlockData(
						m_BlockInfos[block], data,
						m_ChangedPosMin,
						m_ChangedPosMax - m_ChangedPosMin + 1,
						dataEndPos, freeSize);
					m_ChangedPosMin = int.MaxValue;
					m_ChangedPosMax = -1;
				}
			}
			else
			{
				m_StreamBlocks.ShiftBlockData(
					m_BlockInfos[block], data, 0, dataEndPos, dataEndPos, freeSize);
			}
		}


		#endregion

		/// <summary>
		/// Nothing is written while m_ChangedPosMax is negative. After the write the range is empty
		/// again.
		/// </summary>
		private void UpdateBackend()
		{
			if (m_ChangedPosMax < 0)
			{
				return;
			}
			m_StreamBlocks.UpdateBlock(
				m_BlockInfos[m_CurrentBlock],
				m_CurrentData,
				m_ChangedPosMin,
				m_ChangedPosMax - m_ChangedPosMin + 1,
				-1,
				m_CurrentBlock > 0 ? m_BlockInfos[m_CurrentBlock - 1] : null,
				m_CurrentBlock < m_LastPos ? m_BlockInfos[m_CurrentBlock + 1] : null);
			m_ChangedPosMin = int.MaxValue;
			m_ChangedPosMax = -1;
		}

		#region RowCollectionImplBinBlockBase
		/// <summary>
		/// Locate the index block according to the row index, and use
		/// <see cref="SetCurrentBlock(int, bool)"/>
		/// which will try to read the block from the stream cache.
		/// </summary>
		internal override byte[] GetRowData(int pos, bool withCellData)
		{
			// A block holds 32 rows. Example: pos 70 is row 6 of block 2.
			return SetCurrentBlock(pos >> 5, withCellData);
		}
		#endregion

		#region Basic Checking
		/// <note>Cache bufferBlock in case it's the same as currentBlock.
		/// No speed improved in Hashtable in 425*425 test.
		/// </note>
		byte[] m_ReadBuffer = new byte[99];
		int m_BufferBlock = -1;
		void SetBufferBlock(int block)
		{
			m_BufferBlock = block;
			int[] blockInfo = m_BlockInfos[block];
			// [0]: row count, can read less bytes
			m_StreamBlocks.ReadBlock(blockInfo, m_ReadBuffer, 0,
				blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] * 3 + 3);
		}
		internal override int GetRowDataStartPosition(int pos)
		{
			int block = pos >> 5;
			// The first row of a block always starts at 99, so no read is needed.
			if ((pos & 31) == 0)
			{
				return 99;
			}
			if (m_BufferBlock != block)
			{
				SetBufferBlock(block);
			}
			return GetRowDataPosition(m_ReadBuffer, pos & 31);
		}
		internal override int GetRowDataEndPosition(int pos)
		{
			int block = pos >> 5;
			if (m_BufferBlock != block)
			{
				SetBufferBlock(block);
			}
			return GetRowDataPosition(m_ReadBuffer, (pos & 31) + 1);
		}
		#endregion

		public override int Capacity => m_BlockInfos.Length << 5;

		#region Expanding/Trimming

		public override void EnsureCapacity(int count)
		{
			if (m_BlockInfos.Length << 5 > count)
			{
				return;
			}
			// count is rounded up to whole blocks. Example: 100 gives 4 blocks, 128 rows. Only the
			// used infos are copied.
			int[][] temp = new int[
				(count + 32 - 1) >> 5][];
			Array.Copy(m_BlockInfos, 0, temp, 0, m_LastPos + 1);
			m_BlockInfos = temp;
		}

		public override void Clear(int initCapacity)
		{
			if (initCapacity > 0)
			{
				// The table keeps at least 4 blocks. A non-positive initCapacity keeps the current
				// array.
				m_BlockInfos = new int[
					Math.Max(
						(initCapacity + 32 - 1) >> 5,
						4)][];
			}
			m_LastPos = -1;
			m_Count = 0;
			m_CurrentBlock = -1;
			m_BufferBlock = -1;
			m_ChangedPosMin = int.MaxValue;
			m_ChangedPosMax = -1;
		}

		public override bool Trim(int limit, int expandCount)
		{
			if (limit < -1)
			{
				// Below -1 the limit is a percentage of the table. Example: -11 with 200 slots
				// allows 20 free slots.
				limit = (int)(m_BlockInfos.Length / 100f * (-limit - 1));
			}
			else if (limit == -1)
			{
				limit = GetExpandBlocks();
			}
			int newCount = m_LastPos + 1;
			if (m_BlockInfos.Length - newCount <= limit)
			{
				return false;
			}
			if (expandCount < 0)
			{
				expandCount = GetExpandBlocks();
			}
			else
			{
				// expandCount is given in rows and rounded up to blocks. Example: 40 rows become 2
				// blocks.
				expandCount = (expandCount + 32 - 1) >> 5;
			}
			// No shrink when the current slack is not larger than the slack that would remain.
			if (m_BlockInfos.Length - newCount <= expandCount)
			{
				return false;
			}
			int[][] array = new int[newCount + expandCount][];
			Array.Copy(m_BlockInfos, 0, array, 0, newCount);
			m_BlockInfos = array;
			return true;
		}


		/// <summary>
		/// Shrink the size of cells array in each row to Rows_CellSize,
		/// and reallocate memory in the streamBlocks to minimize the space taken.
		/// </summary>
		/// <remarks>
		/// <para>Caller need notification when the row objects are reallocated,
		/// because the <c>data</c> arrays are getting new references.
		/// Here we use a block as the buffer to get the reference
		/// in each update, there's no code from outside to change it.
		/// </para>
		/// <para>Density of a block varies, average it to compute a final <c>cellExpand</c>.</para>
		/// </remarks>
		public override void TrimAll(int rowLimit, int rowExpand, int cellLimit, int cellExpand)
		{
			bool ratioLimit = false;
			float ratio = 0;
			if (cellLimit > 0)
			{
				cellLimit = RowImplWithVarCellLength.GetCellCapacityAverage(cellLimit);
			}
			else if (cellLimit == -1)
			{
				cellLimit = m_ExpandCellSize;
			}
			else if (cellLimit < -1)
			{
				ratioLimit = true;
				// Below -1 the limit is a ratio. Example: -21 gives 0.8, so a row is compacted
				// when its cells use less than 80% of its space.
				ratio = (1 + ((float)(cellLimit + 1)) / 100);
			}
			if (cellExpand < 0)
			{
				cellExpand = m_ExpandCellSize;
			}
			else
			{
				cellExpand = RowImplWithVarCellLength.GetCellCapacityAverage(cellExpand);
			}
			// In absolute mode the slack left per row never exceeds the limit.
			if (!ratioLimit && cellLimit < cellExpand)
			{
				cellExpand = cellLimit;
			}
			for (int i = 0; i <= m_LastPos; i++)
			{
				int[] blockInfo = m_BlockInfos[i];
				byte[] data = new byte[m_StreamBlocks.GetBlockDataSize(blockInfo)];
				m_StreamBlocks.ReadBlock(blockInfo, data, 0, data.Length);
				byte[] src = data;
				int n = data[0];
				int cutPos = 99;
				int shiftDest = -1;
				int newDataSize = 0;
				for (int j = 0; j < n; j++)
				{
					int oldPos = cutPos;
					cutPos = GetRowDataPosition(src, j + 1);
					int cellSize = RowImplWithVarCellLength.GetCellEndPos(src, oldPos, cutPos) - oldPos;
					// Once one row is compacted, every later row moves and gets cellExpand
					// slack. The rows are read from the original array and written to a new
					// one, since newDataSize can pass oldPos.
					if (shiftDest > -1)
					{
						// Move this row.
						if (data == src)
						{
							data = new byte[src.Length];
							Array.Copy(src, 0, data, 0, oldPos);
						}
						Array.Copy(src, oldPos, data, newDataSize, cellSize);
						SetRowDataPosition(-1, data, j, newDataSize);
						newDataSize += cellSize + cellExpand;
						continue;
					}
					if (ratioLimit)
					{
						if (cellSize < (int)((cutPos - oldPos) * ratio))
						{
							newDataSize = oldPos + cellSize + cellExpand;
							shiftDest = newDataSize;
						}
					}
					else if (cutPos - oldPos - cellSize > cellLimit)
					{
						newDataSize = oldPos + cellSize + cellExpand;
						shiftDest = newDataSize;
					}
				}
				if (shiftDest > -1)
				{
					// Shifted, update stream.
					// The block is always updated even when there are blank space left.
					SetRowDataPosition(-1, data, n, newDataSize);
					// The end position set above includes the slack after the last row. The size
					// passed on excludes it.
					newDataSize -= cellExpand;
					m_StreamBlocks.ShiftBlockData(
						blockInfo, data, shiftDest,
						newDataSize, newDataSize, cellExpand);
				}
			}
			// Stream space is reclaimed after all blocks are compacted, then the block table is
			// trimmed.
			m_StreamBlocks.TrimBlocks(cellExpand);

			Trim(rowLimit, rowExpand);
		}

		#endregion

		internal override int LoadDataForDebug(byte[] data, int offset)
		{
			m_Count = BitConverter.ToInt32(data, offset);
			offset += 4;
			m_LastPos = BitConverter.ToInt32(data, offset);
			offset += 4;
			m_BlockInfos = new int[m_LastPos + 1][];
			for (int i = 0; i <= m_LastPos; i++)
			{
				int blockRowCount = BitConverter.ToInt32(data, offset);
				offset += 4;
				int blockSize = GetBlockDataSize(data, offset);
				// Each block is added with capacity equal to its size and no neighbours.
				int[] blockInfo = m_StreamBlocks.AddBlock(
					data, offset, blockSize, blockSize, null, null);
				m_BlockInfos[i] = blockInfo;
				blockInfo[BLOCK_INFO_EXTRA_ROWCOUNT] = data[offset];
				blockInfo[BLOCK_INFO_EXTRA_ROWFIRST] = GetRowIndex(
					data, offset + 99);
				offset += blockRowCount;
			}
			return offset;
		}
	}
}
