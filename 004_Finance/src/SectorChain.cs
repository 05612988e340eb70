/*
 * Copies and rebuilds chains of 4-byte sector indexes in a compound file. Up to 109 indexes are
 * kept in the header from offset 76; the rest live in 512-byte sectors whose last 4 bytes hold the
 * number of the next such sector. ReadSectorChain gathers them into one buffer, and
 * WriteSectorChain writes consecutive indexes back in that layout.
 */
using System;
using System.IO;

internal sealed class SectorChain
{
    private SectorChain()
    { }

    /// <summary>
    /// 读取头文件中的扇区索引及后续链式区段，重组为新的流。
    /// </summary>
    /// <param name="streamRef">流。</param>
    /// <param name="sectSize">头文件中的扇区索引数量。</param>
    /// <param name="startSid">起始区段。</param>
	/// <param name="reverse">要读取的链式区段数量。</param>
    /// <returns>新的流对象。</returns>
	internal static UIntBuffer ReadSectorChain(Stream streamRef, int sectSize, UInt32 startSid, Int32 reverse)
	{
		// 流底层由若干区段组成，此处用于重新创建新的文件流对象，以便访问相关数据
		MemoryStream streamMem = new MemoryStream();

		// 填充内容
		Byte[] read;
		read = new Byte[512];			// COMPOUND_FILE_HEADER_BYTE=76；512-76=436
		streamRef.Position = 76;       // COMPOUND_FILE_HEADER_BYTE
		int i, cb;
		/* 从头文件区读取前 109 个物理扇区索引
		 * 每个物理扇区索引 4 字节，109*4=436 */
		cb = Math.Min(sectSize, 109) * 4;		// 复制 436 字节
		// For example, sectSize 200 copies 109*4 = 436 header bytes, while sectSize 10 copies 40.
		streamRef.Read(read, 0, cb);
		streamMem.Write(read, 0, cb);
		UInt32 nextSid = startSid;
		// Each pass keeps the first 508 bytes (127 indexes) of the sector and reads the next
		// sector number little-endian from its last 4 bytes. The number of passes is set by
		// reverse alone.
		for (i = 0; i < reverse; i++)
		{
			streamRef.Position = SectorConverter.SectorToOffset(nextSid, true);
			streamRef.Read(read, 0, 512);			// 512
			cb = 508;			    // 512-4=508
			streamMem.Write(read, 0, cb);
			nextSid = read[cb]
					| (UInt32)read[cb + 1] << 8
					| (UInt32)read[cb + 2] << 16
					| (UInt32)read[cb + 3] << 24;
		}
		return new UIntBuffer(streamMem);
    }
    
	internal static void WriteSectorChain(Stream streamRef, UInt32 startSid, int redoCount, FileHeader newOffset)
	{
		UInt32 sid = startSid;

		// 创建一个访问文件内部区段的视图
		BinaryWriter bw = new BinaryWriter(streamRef, System.Text.Encoding.Unicode);

		/* 先填充头文件中 <= 109 个已知的物理扇区索引（前 109 个）
		 * 剩余的再追加到 DIFAT 区段中 */
		long pos = streamRef.Position;

		streamRef.Position = 76;

		int i; int rest;
		int cb = Math.Min(redoCount, 109);
		for (i = 0; i < cb; i++)
		{
			bw.Write(sid);
			sid++;
		}
		SectorConverter.PadToSector(bw);

		streamRef.Position = pos;

		// For example, with redoCount 300, 109 go to the header, then 127 fill the first extra
		// sector and 64 the second, so TrailerOffset ends at 2.
		rest = redoCount - cb;		// 前 109 个物理扇区填充完成以后，还有多少个没有填充
		if (rest > 0)
		{
			// 填充 DIFAT
			newOffset.ReservedCount = SectorConverter.OffsetToSector(streamRef.Position, true);
			newOffset.TrailerOffset = 0;

			int k;
			while (rest > 0)
			{
				// 每个 DIFAT 区段最多 127 个索引，最后一个索引指向下一个 DIFAT 区段
				int j = Math.Min(rest, 127);
				for (k = 0; k < j; k++)
				{
					bw.Write(sid);
					sid++;
				}
				SectorConverter.PadToSector(bw);

				rest = rest - j;
				newOffset.TrailerOffset = newOffset.TrailerOffset + 1;		// DIFAT 区段计数器

				// After padding, stepping back 4 bytes lands on the sector's last slot. That slot
				// is overwritten with the next sector's number, or with the end marker.
				streamRef.Position = streamRef.Position - 4;	    // 重设最后一个扇区索引

				if (rest > 0)
				{
					// 定义扇区顺序关系
					UInt32 next = SectorConverter.OffsetToSector(streamRef.Position, true);
					next++;

					// 填充最后一个扇区索引为下一个 DIFAT 的扇区索引
					bw.Write(next);
				}
				else
				{
					// 不需要继续填充 DIFAT 了，可以放置一个结束标识
					bw.Write(4294967294u);
				}
			} // while
		}
		else
		{
			// 不需要填充 DIFAT，可以直接放置一个结束标识
			newOffset.ReservedCount = 4294967294u;
			newOffset.TrailerOffset = 0;
		}
	}
}
