/*
 * Writes a drawing group as one tagged record and splits it into overflow blocks when it exceeds
 * the record size limit. WriteDrawing builds the picture list in createDrawingGroup and sizes the
 * first buffer. It then writes a header, the format record, the picture records and the chunk's
 * blocks. WriteBytes and WriteFormatRecord fill the shared buffer at pos and call FlushBlock,
 * which records where each buffer ended and allocates the next one from tsize. Serialize reads
 * Data, blockEnds and mRecords, so it must run after WriteDrawing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;

internal sealed class DrawingDataWriter : TaggedBlock
{

	internal DrawingDataWriter(WorksheetCollection _wc, int _maxContinueSize)
	{
		SetTag((short)235);
		worksheets = _wc;
		// A block holds at most 8224 bytes minus the caller's reserve; a reserve of 224, for
		// example, leaves 8000-byte blocks.
		MAX_RECORD_SIZE = ((short)(8224 - _maxContinueSize));
	}

	internal ArrayList GetOverflowBlocks()
	{
		return mRecords;
	}

	private void createDrawingGroup()
	{
		ImageItemList msodrawinggroup = chunk.recordSet;
		if (msodrawinggroup == null || msodrawinggroup.Count == 0)
		{
			return;
		}
		msodrawings = new List<PictureRecord>();
		int i;
		for (i = 0; i < msodrawinggroup.Count; i++)
		{
			ImageSource2 obj = ((ImageSource2)msodrawinggroup[i]);
			if (obj.IsCompressed())
			{
				msodrawings.Add((PictureRecord)obj);
			}
			else
			{
				ImageRecord anchor = (ImageRecord)obj;
				msodrawings.Add(anchor.BuildPacket());
			}
		}
		// Each picture costs its data plus an 8-byte header, and the group adds its own 8 bytes:
		// pictures of 100 and 50 data bytes give 108 + 58 + 8 = 174.
		uint size = 0;
		foreach (PictureRecord d in msodrawings)
		{
			size += ((uint)(8)) + (uint)d.GetDataSize();
		}
		MsoDrawingGroupSize = size + 8;
	}

	internal void WriteDrawing(CellWriter data)
	{
		chunk = data;
		createDrawingGroup();
		int dggsize = (int)(data.GetSize() + MsoDrawingGroupSize);
		tsize = dggsize + 8;
		pos = 0;
		// If the payload plus its 8-byte header won't fit, the first buffer takes MAX_RECORD_SIZE
		// and tsize keeps the rest for later buffers; 20000 bytes with an 8000 limit give blocks
		// of 8000, 8000 and 4000.
		if ((dggsize + 8) > MAX_RECORD_SIZE)
		{
			SetSize(MAX_RECORD_SIZE);
			mRecords = new ArrayList();
			tsize -= GetSize();
		}
		else
		{
			SetSize((short)(dggsize + 8));
			tsize = 0;
		}
		Data = new byte[GetSize()];
		buffer = Data;
		buffer[pos + 0] = 0x0F;
		buffer[(pos + 2) + 0] = 0x00;
		buffer[(pos + 2) + 1] = 0xF0;
		System.Array.Copy(System.BitConverter.GetBytes(dggsize), 0, buffer, pos + 4, 4);
		pos += 8;
		WriteFormatRecord(data.GetBlockIndex());
		WriteShapeRecords();
		ArrayList list = chunk.GetBlocks();
		// With no blocks from the chunk, a fixed byte sequence is written instead.
		if (list == null || list.Count == 0)
		{
			byte[] data2 = new byte[]{0x33,0x00,0x0B,0xF0,0x12,0x00,0x00,0x00,0xBF,0x00,
					0x08,0x00,0x08,0x00,0x81,0x01,0x09,0x00,0x00,0x08,
					0xC0,0x01,0x40,0x00,0x00,0x08,0x40,0x00,0x1E,0xF1,
					0x10,0x00,0x00,0x00,0x0D,0x00,0x00,0x08,0x0C,0x00,
					0x00,0x08,0x17,0x00,0x00,0x08,0xF7,0x00,0x00,0x10};
			WriteBytes(data2);
		}
		else
		{
			foreach (byte[] b in list)
			{
				WriteBytes(b);
			}
		}
		buffer = null;
	}

	internal void WriteShapeRecords()
	{
		if (msodrawings == null || msodrawings.Count == 0)
		{
			return;
		}
		byte[] hdr = new byte[8];
		// The low nibble 0x0F is joined with the picture count shifted four bits, so three
		// pictures give 0x003F.
		System.Array.Copy(System.BitConverter.GetBytes((ushort)(0x000F | (msodrawings.Count << 4))), 0, hdr, 0, 2);
		hdr[2] = 0x01;
		hdr[3] = 0xF0;
		System.Array.Copy(System.BitConverter.GetBytes(MsoDrawingGroupSize - 8), 0, hdr, 4, 4);
		WriteBytes(hdr);
		foreach (PictureRecord msodrawing in msodrawings)
		{
			byte[] msodtmp = new byte[msodrawing.GetTotalSize() + 8];
			msodrawing.WriteRecord(msodtmp);
			WriteBytes(msodtmp);

			if (msodrawing.GetFormatInfo() != null && msodrawing.GetFormatInfo().piq() != null)
			{
				WriteBytes(msodrawing.GetFormatInfo().piq());
			}
		}
	}

	internal void WriteBytes(byte[] array2write)
	{
		int idx = 0;
		int len;
		bool writeOutAndContinue;
		while (true)
		{
			len = array2write.Length - idx;
			// Only what fits in the current buffer is copied; on a spill the buffer is flushed and
			// copying resumes from idx in the next one.
			if (len > buffer.Length - pos)
			{
				len = buffer.Length - pos;
				writeOutAndContinue = true;
			}
			else
			{
				writeOutAndContinue = false;
			}
			System.Array.Copy(array2write, idx, buffer, pos, len);
			idx += len;
			if (!writeOutAndContinue)
			{
				break;
			}
			pos = buffer.Length; //force loadup next buffer.
			FlushBlock();
		}

		pos += len;
		// A buffer that is filled exactly is flushed at once, so the next write starts in a fresh
		// block.
		if (pos == buffer.Length)
		{
			FlushBlock(); //Load up next buffer, if needed
		}
	}

	internal void WriteFormatRecord(RecordList shape)
	{
		buffer[pos + 2 + 0] = 0x06;
		buffer[pos + 2 + 1] = 0xF0;
		System.Array.Copy(System.BitConverter.GetBytes(shape.GetByteSize()), 0, buffer, pos + 4, 4);
		pos += 8;
		//fill options
		System.Array.Copy(System.BitConverter.GetBytes(shape.GetFormatData().zjp), 0, buffer, pos, 4);
		pos += 4;
		System.Array.Copy(System.BitConverter.GetBytes(shape.GetRecords().Count + 1), 0, buffer, pos, 4);
		pos += 4;
		System.Array.Copy(System.BitConverter.GetBytes(shape.GetFormatData().zjq), 0, buffer, pos, 4);
		pos += 4;
		System.Array.Copy(System.BitConverter.GetBytes(shape.GetFormatData().zjr), 0, buffer, pos, 4);
		pos += 4;
		foreach (IntPair2 p in shape.GetRecords())
		{
			System.Array.Copy(System.BitConverter.GetBytes(p.First), 0, buffer, pos, 4);
			System.Array.Copy(System.BitConverter.GetBytes(p.Second), 0, buffer, pos + 4, 4);
			pos += 8;

			// The buffer is flushed when fewer than 8 bytes remain, so a pair is never split
			// across blocks; FlushBlock returns the unused tail to tsize.
			if (pos == buffer.Length || (pos + 8 > buffer.Length))
			{
				FlushBlock();
			}
		}
	}

	internal void FlushBlock()
	{
		// Unused space in a partly filled buffer is added back to tsize, so those bytes are
		// allocated in later blocks.
		if (pos < buffer.Length)
		{
			tsize += (buffer.Length - pos);
		}
		if (blockEnds == null)
		{
			blockEnds = new ArrayList();
		}
		blockEnds.Add(pos);
		// With nothing left, no buffer is made; this also covers the single-block case, where
		// mRecords is null.
		if (tsize == 0)
		{
			return;
		}
		if (tsize <= MAX_RECORD_SIZE)
		{
			buffer = new byte[tsize];
			tsize = 0;
		}
		else
		{
			buffer = new byte[MAX_RECORD_SIZE];
			tsize -= MAX_RECORD_SIZE;
		}
		mRecords.Add(buffer);
		pos = 0;
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		// After any flush, the first record's length is the offset where writing into the first
		// buffer stopped, not its allocated size.
		int size = blockEnds == null ? GetSize() : (int)blockEnds[0];
		writer.WriteShort(GetTag());
		writer.WriteShort((short)size);
		byte[] head = new byte[size];
		System.Array.Copy(Data, 0, head, 0, size);
		writer.WriteBytes(head);
		if (mRecords != null)
		{
			for (int i = 0; i < mRecords.Count; i++)
			{
				byte[] block = (byte[])mRecords[i];
				// Each overflow block is written as its own record with tag 60 and its length.
				writer.WriteTruncatedShort(60);
				writer.WriteShort((short)block.Length);
				writer.WriteBytes(block);
			}
		}
	}

	private short MAX_RECORD_SIZE;
	private ArrayList mRecords;
	[FieldFlag]
	private WorksheetCollection worksheets;
	[FieldFlag]
	private CellWriter chunk;
	private List<PictureRecord> msodrawings;
	/// <summary>
	/// Payload bytes not yet given a buffer.
	/// </summary>
	private int tsize;
	private byte[] buffer;
	private int pos;
	private uint MsoDrawingGroupSize;
	/// <summary>
	/// Fill offset of each buffer, in flush order.
	/// </summary>
	internal ArrayList blockEnds;
}
