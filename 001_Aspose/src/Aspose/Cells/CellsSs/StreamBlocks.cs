/*
 * Stores variable-sized blocks of bytes back to back in one stream, with an in-memory table of
 * small int arrays that record each block's slot index, data length and end offset in the stream.
 * A block starts where the previous slot ends (slot 0 at 0), so the bytes between a block's data
 * end and its slot end are spare room. AddBlock and UpdateBlock place data by reusing, merging or
 * splitting free room through GetFreeBlock and SplitBlock, and they append at the end only when
 * that fails; RemoveBlock only marks slots empty. TrimBlocks packs data toward the start, and
 * AfterTrimBlocks then drops the empty slots from the table. Stream errors caught in these methods
 * are rethrown as a CellsException through OnIOException.
 */
namespace Aspose.Cells.CellsSs;

using System;
using Aspose.Cells.Internal.Porting;

internal class StreamBlocks
{
   /// <summary>
   /// An info array holds INFO_BASE_SIZE ints: slot 0 is the block's index in m_BlockInfos, slot 1
   /// its data length, and slots 2 and 3 the low and high halves of its end offset; infoExtraSize
   /// more ints follow for the caller.
   /// </summary>
   internal const int INFO_BASE_SIZE = 4;

   private const int EXTEND_CAPACITY = 16;

   private const int INFO_INDEX_BLOCKINDEX = 0;

   private const int INFO_INDEX_DATASIZE = 1;

   private const int INFO_INDEX_BLOCKEND1 = 2;

   private const int INFO_INDEX_BLOCKEND2 = 3;

   private readonly int m_InfoSize;

   private readonly System.IO.FileStream m_Stream;

   /// <summary>
   /// Indexed by block position, and only the first m_BlockCount entries are live; the array grows
   /// by 16 entries whenever it is full.
   /// </summary>
   private int[][] m_BlockInfos;

   private int m_BlockCount;

   /// <summary>
   /// capacity is only the initial table length; the table grows as blocks are added.
   /// </summary>
   internal StreamBlocks(int capacity, int infoExtraSize)
   {
      m_BlockInfos = new int[capacity][];
      m_InfoSize = infoExtraSize + INFO_BASE_SIZE;
      m_Stream = null;
   }

   /// <summary>
   /// Copies every block's info array and the file bytes up to the end of the last block's data. That end
   /// is the end of the second-to-last slot plus the last slot's data size, or the first slot's
   /// data size when only one slot exists. The bytes pass through a buffer of at most 8192 bytes;
   /// for example, an end of 5000 plus 4000 gives 9000 bytes, read as 8192 then 808.
   /// </summary>
   [JavaThrows(false)]
   internal StreamBlocks(StreamBlocks source)
   {
      int num = source.m_InfoSize;
      m_InfoSize = num;
      var blockInfos = source.m_BlockInfos;
      long num2;
      // The new table keeps the source table's length, and only the first m_BlockCount entries are
      // filled. Each entry is a new array, so later changes to one side's infos do not reach the
      // other.
      var array = new int[blockInfos.Length][];
      int num3 = source.m_BlockCount - 1;
      this.m_BlockInfos = array;
      while (num3 > -1)
      {
         var array2 = new int[num];
         array[num3] = array2;
         System.Array.Copy(blockInfos[num3], 0, array2, 0, num);
         num3--;
      }
      m_Stream = null;
      num = source.m_BlockCount;
      if (num > 0)
      {
         try
         {
            m_BlockCount = num;
            if (num == 1)
            {
               num2 = array[0][1];
            }
            else
            {
               num2 = GetBlockEnd(array[num - 2]) + array[num - 1][1];
            }
            var array3 = new byte[(int)System.Math.Min(8192L, num2)];
            source.m_Stream.Position = 0L;
            num = source.m_Stream.Read(array3, 0, array3.Length);
            m_Stream.Write(array3, 0, num);
            bool flag = num < num2;
            if (flag)
            {
               num2 -= num;
               // Reads continue until one read returns exactly the bytes still owed.
               while (true)
               {
                  num = source.m_Stream.Read(array3, 0, (int)System.Math.Min((long)array3.Length, num2));
                  m_Stream.Write(array3, 0, num);
                  if (num == num2)
                  {
                     break;
                  }
                  num2 -= num;
               }
            }
         }
         catch (System.Exception ex)
         {
            OnIOException(ex);
         }
      }
   }

   internal int GetBlockDataSize(int[] blockInfo)
   {
      return blockInfo[1];
   }

   internal void SetBlockDataSize(int[] blockInfo, int size)
   {
      blockInfo[1] = size;
   }

   /// <summary>
   /// Returns the array the table now holds at this info's recorded index, which can be a different
   /// array from blockInfo once slots have been replaced or shifted.
   /// </summary>
   internal int[] GetBlockInfo(int[] blockInfo)
   {
      return m_BlockInfos[blockInfo[0]];
   }

   [JavaThrows(false)]
   internal void ReadBlock(int[] blockInfo, byte[] data, int offset, int count)
   {
      // The block starts at 0 for slot 0 and otherwise at the previous slot's end. offset serves
      // both as the position inside the block and as the position in data, so bytes land at the
      // same offset they have in the block.
      int num = blockInfo[0];
      try
      {
         if (num == 0)
         {
            m_Stream.Position = offset;
         }
         else
         {
            m_Stream.Position = GetBlockEnd(m_BlockInfos[num - 1]) + offset;
         }
         num = m_Stream.Read(data, offset, count);
         if (num != count)
         {
            // After a short read, further reads fetch the rest; the loop stops once a read returns
            // everything still owed or returns nothing.
            bool flag = num > 0;
            if (flag)
            {
               while (true)
               {
                  offset += num;
                  count -= num;
                  num = m_Stream.Read(data, offset, count);
                  bool flag2 = num == count || num <= 0;
                  if (flag2)
                  {
                     break;
                  }
               }
            }
         }
      }
      catch (System.Exception ex)
      {
         OnIOException(ex);
      }
   }

   [JavaThrows(false)]
   internal int[] AddBlock(byte[] data, int offset, int dataSize, int capacity, int[] preferPrev, int[] preferNext)
   {
      try
      {
         int[] array;
         // The reserved room is capacity when it exceeds dataSize, otherwise the whole length of
         // data: capacity 100 with 40 bytes reserves 100, and capacity 30 with 40 bytes reserves
         // data.Length.
         bool flag = m_BlockCount == 0;
         if (flag)
         {
            m_BlockCount = 1;
            array = new int[m_InfoSize];
            array[0] = 0;
            SetBlockEnd(array, (capacity > dataSize) ? capacity : data.Length);
            array[1] = dataSize;
            m_BlockInfos[0] = array;
            m_Stream.Position = 0L;
            m_Stream.Write(data, offset, dataSize);
            return array;
         }
         // GetFreeBlock may split or merge slots. It returns a slot whose start is the previous
         // slot's end, or -1 when the block has to go at the end.
         int freeBlock = GetFreeBlock(dataSize, (capacity > dataSize) ? capacity : data.Length, preferPrev, preferNext);
         bool flag2 = freeBlock > -1;
         if (flag2)
         {
            array = m_BlockInfos[freeBlock];
            array[1] = dataSize;
            m_Stream.Position = ((freeBlock == 0) ? 0 : GetBlockEnd(m_BlockInfos[freeBlock - 1]));
            m_Stream.Write(data, offset, dataSize);
            return array;
         }
         int blockCount = m_BlockCount;
         bool flag3 = blockCount == m_BlockInfos.Length;
         if (flag3)
         {
            var array2 = new int[blockCount + 16][];
            System.Array.Copy(m_BlockInfos, 0, array2, 0, blockCount);
            m_BlockInfos = array2;
         }
         array = new int[m_InfoSize];

         array[0] = blockCount;
         long num = GetBlockEnd(m_BlockInfos[blockCount - 1]);
         SetBlockEnd(array, num + ((capacity > dataSize) ? capacity : data.Length));
         array[1] = dataSize;
         m_BlockInfos[blockCount] = array;
         // The stream is first lengthened to the new block's start, so the write lands after the
         // last slot's reserved room.
         bool flag4 = m_Stream.Length < num;
         if (flag4)
         {
            m_Stream.SetLength(num);
         }
         m_Stream.Position = num;
         m_Stream.Write(data, offset, dataSize);
         m_BlockCount++;
         return array;
      }
      catch (System.Exception ex)
      {
         OnIOException(ex);
      }
      // Reached only after OnIOException, which always throws.
      return null;
   }

   [JavaThrows(false)]
   internal void UpdateBlockData(int[] blockInfo, byte[] data, int offset, int count)
   {
      int num = blockInfo[0];
      // The write position is the block start plus offset, and count is cut so nothing goes past
      // the slot end: a block from 1000 to 1100 with offset 80 and count 50 writes only 20 bytes
      // at 1080. The data length is left unchanged.
      long num2 = (num == 0) ? offset : (GetBlockEnd(m_BlockInfos[num - 1]) + offset);
      count = System.Math.Min(count, (int)(GetBlockEnd(blockInfo) - num2));
      try
      {
         m_Stream.Position = num2;
         m_Stream.Write(data, offset, count);
      }
      catch (System.Exception ex)
      {
         OnIOException(ex);
      }
   }

   [JavaThrows(false)]
   internal void UpdateBlock(int[] blockInfo, byte[] data, int offset, int count, int capacity, int[] preferPrev, int[] preferNext)
   {
      try
      {
         int num = blockInfo[0];
         long num2 = (num == 0) ? 0L : GetBlockEnd(m_BlockInfos[num - 1]);
         // The data fits in place when block start plus offset plus count stays within the slot
         // end; only the data length may then grow, up to offset + count.
         bool flag = num2 + offset + count <= GetBlockEnd(blockInfo);
         if (flag)
         {
            m_Stream.Position = num2 + offset;
            m_Stream.Write(data, offset, count);
            bool flag2 = blockInfo[1] < offset + count;
            if (flag2)
            {
               blockInfo[1] = offset + count;
            }
         }
         else
         {
            // Otherwise the old index gets a fresh info with data length 0 and the old end, so the
            // old range becomes free room. The caller's blockInfo array moves to the new place and
            // stays the live info for this block.
            var blockInfo2 = new int[m_InfoSize];
            blockInfo2[0] = num;
            blockInfo2[2] = blockInfo[2];
            blockInfo2[3] = blockInfo[3];
            m_BlockInfos[num] = blockInfo2;
            // The new data length is the larger of the old length and offset + count. The whole
            // range from data[0] is written, so data must hold the complete block contents, not
            // only the changed part.
            int num3 = blockInfo[1];
            bool flag3 = num3 < offset + count;
            if (flag3)
            {
               num3 = offset + count;
               blockInfo[1] = num3;
            }
            num = GetFreeBlock(num3, (capacity > num3) ? capacity : data.Length, preferPrev, preferNext);
            bool flag4 = num > -1;
            if (flag4)
            {
               // blockInfo takes the found slot's index and end and replaces that slot's info
               // array in the table.
               blockInfo[0] = num;
               blockInfo2 = m_BlockInfos[num];
               blockInfo[2] = blockInfo2[2];
               blockInfo[3] = blockInfo2[3];
               m_BlockInfos[num] = blockInfo;
               m_Stream.Position = ((num == 0) ? 0 : GetBlockEnd(m_BlockInfos[num - 1]));
               m_Stream.Write(data, 0, num3);
            }
            else
            {
               // With no free slot, blockInfo is appended after the last slot, with reserved room
               // as in AddBlock.
               num = m_BlockCount;
               bool flag5 = num == m_BlockInfos.Length;
               if (flag5)
               {
                  var array = new int[num + 16][];
                  System.Array.Copy(m_BlockInfos, 0, array, 0, num);
                  m_BlockInfos = array;
               }
               num2 = GetBlockEnd(m_BlockInfos[num - 1]);
               blockInfo[0] = num;
               SetBlockEnd(blockInfo, num2 + ((capacity > num3) ? capacity : data.Length));
               m_BlockInfos[num] = blockInfo;
               bool flag6 = m_Stream.Length < num2;
               if (flag6)
               {
                  m_Stream.SetLength(num2);
               }
               m_Stream.Position = num2;
               m_Stream.Write(data, 0, num3);
               m_BlockCount++;
            }
         }
      }
      catch (System.Exception ex)
      {
         OnIOException(ex);
      }
   }

   internal void RemoveBlock(int[] blockInfo)
   {
      // Removing the last slot only shortens the count, which leaves its bytes beyond the live
      // slots. Any other slot keeps its range with data length 0, which GetFreeBlock can reuse and
      // AfterTrimBlocks drops.
      bool flag = blockInfo[0] == m_BlockCount - 1;
      if (flag)
      {
         m_BlockCount--;
      }
      else
      {
         blockInfo[1] = 0;
      }
   }

   [JavaThrows(false)]
   internal void Clear()
   {
      // Only the count is reset; the old infos stay in the table until AddBlock fills slot 0 and
      // appends over them.
      m_BlockCount = 0;
      try
      {
         m_Stream.SetLength(0L);
      }
      catch (System.Exception ex)
      {
         OnIOException(ex);
      }
   }

   /// <summary>
   /// Moves each non-empty block's data down so it starts at the previous non-empty block's new
   /// end, sets its end to its data end plus optional spare room, and finally truncates the stream.
   /// expandSize above 0 adds that many spare bytes per block, below -1 adds a share of the data
   /// length, and -1 or 0 adds none.
   /// </summary>
   [JavaThrows(false)]
   internal void TrimBlocks(int expandSize)
   {
      int blockCount = m_BlockCount;
      bool flag = blockCount == 0;
      if (!flag)
      {
         try
         {
            bool flag2 = blockCount == 1;
            if (flag2)
            {
               // With one block, the stream is cut to its data length and the slot end is left as
               // it is.
               m_Stream.SetLength(m_BlockInfos[0][1]);
            }
            else
            {
               bool flag3 = false;
               float num = 0f;
               bool flag4 = expandSize < -1;
               if (flag4)
               {
                  flag3 = true;
                  // Share mode: expandSize -21 gives 1 + (-20)/100 = 0.8, so a block with 100 data
                  // bytes gets 80 spare bytes, while -101 gives 0.
                  num = 1f + (float)(expandSize + 1) / 100f;
               }
               var blockInfos = m_BlockInfos;
               // The copy buffer holds at most 8192 bytes, and fewer when all data ends earlier.
               var array = new byte[(int)System.Math.Min(GetBlockEnd(blockInfos[blockCount - 2]) + blockInfos[blockCount - 1][1], 8192L)];
               // num2 is the packed write position, and num3 is the current block's original
               // start, which is the previous slot's original end.
               long num2 = 0L;
               long num3 = 0L;
               for (int i = 0; i < blockCount; i++)
               {
                  int[] array2 = blockInfos[i];
                  int num4 = array2[1];
                  bool flag5 = num4 == 0;
                  // An empty slot keeps its old end, and only num3 moves past it; AfterTrimBlocks
                  // removes such slots afterwards.
                  if (flag5)
                  {
                     num3 = GetBlockEnd(array2);
                  }
                  else
                  {
                     // Data is copied only when it lies after the write position. Chunks move
                     // toward the start, so each chunk's source is at or after its destination and
                     // no unread byte is overwritten.
                     bool flag6 = num3 > num2;
                     if (flag6)
                     {
                        m_Stream.Position = num3;
                        int num5 = m_Stream.Read(array, 0, System.Math.Min(num4, array.Length));
                        m_Stream.Position = num2;
                        m_Stream.Write(array, 0, num5);
                        num2 += num5;
                        bool flag7 = num5 < num4;
                        if (flag7)
                        {
                           while (true)
                           {
                              num4 -= num5;
                              num3 += num5;
                              m_Stream.Position = num3;
                              num5 = m_Stream.Read(array, 0, System.Math.Min(num4, array.Length));
                              m_Stream.Position = num2;
                              m_Stream.Write(array, 0, num5);
                              num2 += num5;
                              bool flag8 = num5 == num4;
                              if (flag8)
                              {
                                 break;
                              }
                           }
                        }
                     }
                     else
                     {
                        num2 += num4;
                     }
                     num3 = GetBlockEnd(array2);
                     // Spare room is capped at the original end, so a block never grows past where
                     // it ended before. When data plus spare room reaches that end, the end is
                     // kept and num2 jumps to it.
                     bool flag9 = flag3 || expandSize > 0;
                     if (flag9)
                     {
                        num2 += (flag3 ? ((int)(num4 * num)) : expandSize);
                        bool flag10 = num2 > num3;
                        if (flag10)
                        {
                           num2 = num3;
                        }
                        else
                        {
                           bool flag11 = num2 < num3;
                           if (flag11)
                           {
                              SetBlockEnd(array2, num2);
                           }
                        }
                     }
                     else
                     {
                        bool flag12 = num2 < num3;
                        if (flag12)
                        {
                           SetBlockEnd(array2, num2);
                        }
                     }
                  }
               }
               // The stream is cut right after the last packed byte.
               bool flag13 = m_Stream.Length > num2;
               if (flag13)
               {
                  m_Stream.SetLength(num2);
               }
            }
         }
         catch (System.Exception ex)
         {
            OnIOException(ex);
         }
      }
   }

   /// <summary>
   /// When count &gt; 0, sets the data length to dataEndPos. For any slot but 0, it pulls the block
   /// back to start freeSize bytes after the nearest non-empty previous block's data, when that
   /// lies before its current start. A moved block is written whole from data[0] up to dataEndPos;
   /// otherwise only count bytes at offset are written in place. The block's own end never changes,
   /// so a move enlarges its room, and slot 0 gets no write here.
   /// </summary>
   [JavaThrows(false)]
   internal void ShiftBlockData(int[] blockInfo, byte[] data, int offset, int count, int dataEndPos, int freeSize)
   {
      bool flag = count > 0;
      if (flag)
      {
         blockInfo[1] = dataEndPos;
      }
      int num = blockInfo[0];
      bool flag2 = num == 0;
      if (!flag2)
      {
         try
         {
            int num2 = num - 1;
            // Walks back over empty slots to the nearest non-empty one. When all earlier slots are
            // empty, their ends are zeroed, so the block starts at 0 and its data is written
            // there.
            bool flag3 = num2 > -1 && this.m_BlockInfos[num2][1] == 0;
            if (flag3)
            {
               while (true)
               {
                  bool flag4 = num2 == 0;
                  if (flag4)
                  {
                     for (; num2 < num; num2++)
                     {
                        m_BlockInfos[num2][2] = 0;
                        m_BlockInfos[num2][3] = 0;
                     }
                     m_Stream.Position = 0L;
                     m_Stream.Write(data, 0, dataEndPos);
                     return;
                  }
                  num2--;
                  bool flag5 = m_BlockInfos[num2][1] != 0;
                  if (flag5)
                  {
                     break;
                  }
               }
            }
            var array = m_BlockInfos[num2];

            // The target start is the previous non-empty block's data end plus freeSize: a
            // previous block starting at 0 with 100 data bytes, ending at 300, with freeSize 20
            // gives 120.
            long num3 = ((num2 == 0) ? 0L : GetBlockEnd(m_BlockInfos[num2 - 1])) + array[1] + freeSize;
            num2++;
            // When empty slots lie between, the previous block and each empty slot end at num3
            // after the write, so those slots have zero length and the block starts at num3.
            bool flag6 = num2 < num;
            if (flag6)
            {
               bool flag7 = num3 < GetBlockEnd(array);
               if (flag7)
               {
                  m_Stream.Position = num3;
                  m_Stream.Write(data, 0, dataEndPos);
               }
               else
               {
                  // The end of slot num - 1 is this block's current start; the block is moved only
                  // when num3 lies before it.
                  bool flag8 = num3 < GetBlockEnd(this.m_BlockInfos[num - 1]);
                  if (flag8)
                  {
                     m_Stream.Position = num3;
                     m_Stream.Write(data, 0, dataEndPos);
                  }
                  else
                  {
                     num3 = GetBlockEnd(this.m_BlockInfos[num - 1]);
                     bool flag9 = count > 0;
                     if (flag9)
                     {
                        m_Stream.Position = num3 + offset;
                        m_Stream.Write(data, offset, count);
                     }
                  }
               }
               SetBlockEnd(array, num3);
               do
               {
                  SetBlockEnd(m_BlockInfos[num2], num3);
                  num2++;
               }
               while (num2 != num);
            }
            else
            {
               // When the previous slot is non-empty, a move sets its end to the target, so in the
               // example above 300 becomes 120.
               bool flag10 = num3 < GetBlockEnd(array);
               if (flag10)
               {
                  SetBlockEnd(array, num3);
                  m_Stream.Position = num3;
                  m_Stream.Write(data, 0, dataEndPos);
               }
               else
               {
                  bool flag11 = count > 0;
                  if (flag11)
                  {
                     m_Stream.Position = (GetBlockEnd(array) + offset);
                     m_Stream.Write(data, offset, count);
                  }
               }
            }
         }
         catch (System.Exception ex)
         {
            OnIOException(ex);
         }
      }
   }

   /// <summary>
   /// Removes slots with data length 0 from the table, moving later non-empty infos down and
   /// renumbering their index; the first empty slot's index marks where the next kept info goes.
   /// This relies on TrimBlocks having packed the data, so each kept block already starts at the
   /// previous kept block's end. When slots are removed, the count drops. If the old count exceeds
   /// both 16 and the new count plus 16, the table is rebuilt with the new count plus 16 entries;
   /// otherwise the freed entries are set to null.
   /// </summary>
   internal void AfterTrimBlocks()
   {
      int blockCount = m_BlockCount;
      bool flag = blockCount < 2;
      if (!flag)
      {
         int num = -1;
         var blockInfos = m_BlockInfos;
         for (int i = 0; i < blockCount; i++)
         {
            int[] array = blockInfos[i];
            bool flag2 = num < 0;
            if (flag2)
            {
               bool flag3 = array[1] == 0;
               if (flag3)
               {
                  num = i;
               }
            }
            else
            {
               bool flag4 = array[1] > 0;
               if (flag4)
               {
                  array[0] = num;
                  blockInfos[num++] = array;
               }
            }
         }
         bool flag5 = num > -1 && num < blockCount;
         if (flag5)
         {
            m_BlockCount = num;
            bool flag6 = blockCount > 16 && num + 16 < blockCount;
            if (flag6)
            {
               var array2 = new int[num + 16][];
               System.Array.Copy(blockInfos, 0, array2, 0, num);
               m_BlockInfos = array2;
            }
            else
            {
               PalArrayUtil.Fill(blockInfos, num, blockCount, null);
            }
         }
      }
   }

   internal void OnIOException(System.Exception e)
   {
      // Always throws, so code after a call to it is not reached.
      throw new CellsException(ExceptionType.IO, "Exception on processing cells data in cached file: " + e.Message);
   }

   /// <summary>
   /// The end is a 64-bit offset stored as two ints, with the low half read as unsigned. A high
   /// half of 1 and low half of 100 give 4294967396, and a low half of -1 alone gives 4294967295.
   /// </summary>
   private long GetBlockEnd(int[] info)
   {
      bool flag = info[3] == 0;
      long result;
      if (flag)
      {
         result = info[2] & 4294967295L;
      }
      else
      {
         result = ((long)info[3] << 32 | (info[2] & 4294967295L));
      }
      return result;
   }

   private void SetBlockEnd(int[] info, long end)
   {
      // The inverse of GetBlockEnd: 4294967396 stores 100 in slot 2 and 1 in slot 3.
      info[2] = (int)(end & 4294967295L);
      info[3] = (int)(end >> 32);
   }

   /// <summary>
   /// Returns a slot index whose range can hold size bytes, possibly changing the table to make it,
   /// or -1 when the caller should append; with fewer than two blocks it returns -1. It tries, in
   /// order: the free tail of preferPrev, room before preferNext, a single empty slot larger than
   /// size, a run of adjacent empty slots that gets merged, and a block whose spare room exceeds
   /// both size and twice its data, which gets split.
   /// </summary>
   private int GetFreeBlock(int size, int capacity, int[] preferPrev, int[] preferNext)
   {
      int blockCount = m_BlockCount;
      bool flag = blockCount < 2;
      int result;
      if (flag)
      {
         result = -1;
      }
      else
      {
         bool flag2 = preferPrev != null;
         if (flag2)
         {
            // When the room after preferPrev's data, measured from preferPrev's own start, is
            // enough, a new slot is carved from it right after preferPrev.
            int num = preferPrev[0] + 1;
            bool flag3 = num < blockCount;
            if (flag3)
            {
               bool flag4 = GetBlockEnd(preferPrev) - preferPrev[1] - ((num == 1) ? 0 : GetBlockEnd(m_BlockInfos[num - 2])) >= size;
               if (flag4)
               {
                  SplitBlock(num, size, capacity);
                  return num;
               }
            }
            else
            {
               // preferPrev is the last block. If the stream already reaches size bytes past its
               // end, -1 is returned. Otherwise, if the room after its data within the stream
               // length reaches size, its end is set to the stream length minus size, so an
               // appended block fits before the current stream end.
               bool flag5 = m_Stream.Length - GetBlockEnd(m_BlockInfos[blockCount - 1]) >= size;
               if (flag5)
               {
                  return -1;
               }
               long num2 = GetBlockEnd(m_BlockInfos[blockCount - 2]) + m_BlockInfos[blockCount - 1][1];
               bool flag6 = m_Stream.Length - num2 >= size;
               if (flag6)
               {
                  SetBlockEnd(m_BlockInfos[blockCount - 1], m_Stream.Length - size);
                  return -1;
               }
            }
         }
         bool flag7 = preferNext != null && preferNext[0] > 0;
         if (flag7)
         {
            int num3 = preferNext[0];
            int[] array = m_BlockInfos[num3 - 1];
            long num4 = GetBlockEnd(array);
            // i is the spare room at the end of the slot before preferNext, which ends where
            // preferNext starts.
            int i = (int)(num4 - array[1] - ((num3 == 1) ? 0 : GetBlockEnd(m_BlockInfos[num3 - 2])));
            bool flag8 = i >= size;
            if (flag8)
            {
               SplitBlock(num3, size, capacity);
               return num3;
            }
            bool flag9 = num3 + 1 == m_BlockCount;
            if (flag9)
            {
               // preferNext is the last block, and num5 is the room after its data within the
               // stream length; i becomes how far preferNext's data is shifted.
               int num5 = (int)(m_Stream.Length - num4 - preferNext[1]);
               bool flag10 = num5 >= size;
               if (flag10)
               {
                  i = System.Math.Min(capacity, num5);
               }
               else
               {
                  bool flag11 = i + num5 >= size;
                  if (!flag11)
                  {
                     i = -1;
                  }
                  else
                  {
                     i = num5;
                     SetBlockEnd(array, num4 - size + num5);
                  }
               }
            }
            else
            {
               // num6 is preferNext's own spare room, and together with i it must reach size.
               int num6 = (int)(GetBlockEnd(preferNext) - num4 - preferNext[1]);
               bool flag12 = i + num6 < size;
               if (flag12)
               {
                  i = -1;
               }
               else
               {
                  bool flag13 = i + num6 == size;
                  if (flag13)
                  {
                     i = num6;
                  }
                  else
                  {
                     // If i and num6 add up exactly to size, preferNext moves to the end of its
                     // slot. Otherwise the shift is num6 scaled by (i + num6) / (i + num6 +
                     // capacity), raised to size - i if that is too small. With i 10, num6 90 and
                     // capacity 100, a size of 50 gives a shift of 45 and a size of 80 gives 70.
                     int num7 = (int)((double)num6 * ((double)(i + num6) / (double)(i + num6 + capacity)));
                     bool flag14 = size - num7 > i;
                     if (flag14)
                     {
                        i = size - i;
                     }
                     else
                     {
                        i = num7;
                     }
                  }
               }
            }
            // A positive shift moves preferNext's data i bytes later and extends the slot before
            // it to preferNext's new start; SplitBlock then carves the new slot from that grown
            // room.
            bool flag15 = i <= 0;
            if (!flag15)
            {
               var array2 = new byte[preferNext[1]];
               m_Stream.Position = num4;
               int num8 = m_Stream.Read(array2, 0, array2.Length);
               bool flag16 = num8 < array2.Length;
               if (flag16)
               {
                  int num9 = num8;
                  int num10 = array2.Length - num8;
                  while (true)
                  {
                     num8 = m_Stream.Read(array2, num9, num10);
                     bool flag17 = num8 == num10 || num8 < 1;
                     if (flag17)
                     {
                        break;
                     }
                     num9 += num8;
                     num10 -= num8;
                  }
               }

               num4 += i;
               m_Stream.Position = num4;
               m_Stream.Write(array2, 0, array2.Length);
               SetBlockEnd(array, num4);
               SplitBlock(num3, size, capacity);
               return num3;
            }
         }
         // The full scan: num12 and num13 mark the first and last of a run of adjacent empty slots
         // reaching size bytes past the run's start, num14 is the end that run needs, num15 is the
         // first block worth splitting, and num11 holds the running start position.
         long num11 = 0L;
         int num12 = -1;
         int num13 = -1;
         long num14 = -1L;
         int num15 = -1;
         int j = 0;
         int k;
         while (j < blockCount)
         {
            int[] array3 = m_BlockInfos[j];
            long blockEnd = GetBlockEnd(array3);
            bool flag18 = array3[1] == 0;
            if (flag18)
            {
               // An empty slot with strictly more than size bytes is reused as it is: one from
               // 1000 to 1200 takes a size of 150 but not 200.
               bool flag19 = blockEnd - num11 > size;
               if (flag19)
               {
                  return j;
               }
               bool flag20 = num13 > -1;
               if (flag20)
               {
                  j++;
                  continue;
               }
               bool flag21 = num12 < 0;
               if (flag21)
               {
                  num12 = j;
                  num14 = num11 + size;
               }
               else
               {
                  bool flag22 = blockEnd >= num14;
                  if (flag22)
                  {
                     num13 = j;
                  }
               }
            }
            else
            {
               // A non-empty slot breaks an unfinished run of empty slots.
               bool flag23 = num13 < 0;
               if (flag23)
               {
                  num12 = -1;
               }
               bool flag24 = num15 > -1;
               if (flag24)
               {
                  j++;
                  continue;
               }
               // A block qualifies for splitting when its spare room is above size and above twice
               // its data length.
               int num16 = (int)(blockEnd - num11 - array3[1]);
               bool flag25 = num16 > size && num16 > array3[1] << 1;
               if (flag25)
               {
                  num15 = j;
               }
            }
            num11 = blockEnd;
            j++;
         }
         // Merges the run: the first empty slot takes the last one's end, the slots after it are
         // removed, and later indexes drop by the removed count. With a run from 3 to 5 among 8
         // slots, slots 6 and 7 move to 4 and 5 and the count becomes 6.
         bool flag26 = num13 > -1;
         if (flag26)
         {
            SetBlockEnd(m_BlockInfos[num12], GetBlockEnd(m_BlockInfos[num13]));
            num13++;
            System.Array.Copy(m_BlockInfos, num13, m_BlockInfos, num12 + 1, blockCount - num13);
            num13 -= num12 + 1;
            blockCount -= num13;
            m_BlockCount = blockCount;
            blockCount--;
            while (blockCount > num12)
            {
               m_BlockInfos[blockCount][0] -= num13;
               blockCount--;
            }
            k = num12;
         }
         else
         {
            bool flag27 = num15 > -1;
            if (flag27)
            {
               num15++;
               SplitBlock(num15, size, capacity);
               k = num15;
            }
            else
            {
               k = -1;
            }
         }
         result = k;
      }
      return result;
   }

   /// <summary>
   /// Inserts a new empty slot at splitBlock that takes the tail of the block before it, shifting
   /// later entries right and growing the table by 16 when it is full. The spare room beyond size
   /// is shared: the earlier block keeps max(spare - capacity, spare * spare / (spare + capacity))
   /// bytes after its data, and the new slot gets the rest up to the old end. With data end 1000,
   /// end 2000, size 300 and capacity 200, the spare is 700, so the earlier block ends at 1544 and
   /// the new slot spans 1544 to 2000.
   /// </summary>
   private void SplitBlock(int splitBlock, int size, int capacity)
   {
      int[] array = this.m_BlockInfos[splitBlock - 1];
      int blockCount = this.m_BlockCount;
      bool flag = blockCount == this.m_BlockInfos.Length;
      if (flag)
      {
         var array2 = new int[blockCount + 16][];
         System.Array.Copy(this.m_BlockInfos, 0, array2, 0, splitBlock);
         bool flag2 = blockCount > splitBlock;
         if (flag2)
         {
            System.Array.Copy(this.m_BlockInfos, splitBlock, array2, splitBlock + 1, blockCount - splitBlock);
         }
         this.m_BlockInfos = array2;
      }
      else
      {
         System.Array.Copy(this.m_BlockInfos, splitBlock, this.m_BlockInfos, splitBlock + 1, blockCount - splitBlock);
      }

      long blockEnd = GetBlockEnd(array);
      long blockEnd2;
      if (splitBlock == 1)
      {
         blockEnd2 = array[1];
      }
      else
      {
         blockEnd2 = GetBlockEnd(this.m_BlockInfos[splitBlock - 2]) + array[1];
      }
      // blockCount is reused here for the spare room beyond size.
      blockCount = (int)(blockEnd - blockEnd2) - size;
      SetBlockEnd(array, blockEnd2 + System.Math.Max(blockCount - capacity, (int)((double)blockCount / (double)(blockCount + capacity) * (double)blockCount)));
      array = new int[this.m_InfoSize];
      this.m_BlockInfos[splitBlock] = array;
      array[0] = splitBlock;
      SetBlockEnd(array, blockEnd);
      this.m_BlockCount++;
   }
}
