/*
 * Reads a stream as a run of headed records, all of them from inside the constructor. Each
 * header's type value picks a decoder class, and afterwards the stream is moved to the record's
 * declared end so that the next header starts in the right place. Decoders reach shared state
 * through this reader: the context buffers reset between uses, the byte readers that set atEnd on
 * a short read, and the latest FlagsBlock, which takes data from flagged records read after it. A
 * parent reader, when there is one, is searched first by FindRecord.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class RecordReader3
{
	/// <summary>
	/// Exponents per index for SetLowBuffer and SetHighBuffer; they must be assigned before those
	/// methods run, because static array fields start out null.
	/// </summary>
	public static int[] LowBitSizes;
	public static int[] HighBitSizes;
	public RecordReader3(Stream stream, RecordReader3 parent, bool flag)
	{
		this.stream = stream;
		this.parent = parent;
		decoder = new RangeDecoder();
		decoder.SetInputStream(stream);
		// The buffers are created before any record is parsed, since reading starts at the end of
		// this constructor.
		InitBuffers();
		headerReader = new BitStreamReader(stream);
		bitDecoder = new BitDecoder(stream);
		ReadAllRecords();
	}
	internal bool IsAtEnd()
	{
		return atEnd;
	}
	internal RecordReader3 GetParent()
	{
		return parent;
	}
	internal byte[] GetTrailerBytes()
	{
		byte[] bytes = null;
		if (flagsBlock != null)
		{
			bytes = this.flagsBlock.GetBuffer().GetBytes();
		}
		else
		{
			bytes = null;
		}
		return bytes;
	}
	internal System.Collections.Generic.List<RecordReaderBase> GetRecords()
	{
		return records;
	}
	private void ReadAllRecords()
	{
		RecordReaderBase record = default(RecordReaderBase);
		atEnd = false;
		// Stops at the first null, which ReadNextRecord returns at the end of the data.
		while ((((record = ReadNextRecord()) != null)))
		{
			if ((((record) is FlagsBlock)))
			{
				flagsBlock = (((record) as FlagsBlock));
			}
			// Only a FlagsBlock already seen receives a flagged record's data, so flagged records
			// that come before the first one are stored unchanged; a later FlagsBlock replaces the
			// earlier one.
			if ((((record.HasFlagBit())) && ((flagsBlock != null))))
			{
				flagsBlock.ApplyShapeData(record);
			}
			records.Add(record);
		}
	}
	private RecordReaderBase ReadNextRecord()
	{
		RecordReaderBase.HeaderParser header;
		long start;
		RecordReaderBase record = null;
		if ((!(IsAtEnd())))
		{
			// An EndOfDataException from any step becomes null, which ends ReadAllRecords.
			try
			{
				header = new RecordReaderBase.HeaderParser(this);
				// start is taken after the header is parsed, so the declared length counts from
				// the first byte after the header.
				start = this.GetPosition();
				int type = header.GetStrideValue();
				switch (type)
				{
					case 0:
						record = new CodedBlockDecoder(header);
						break;
					case 4:
					case 6:
					case 7:
						record = new ChunkReader(header);
						break;
					case 16:
						record = new WaveletDecoder(header);
						break;
					case 20:
					case 22:
					case 23:
						record = new DitherEffect(header);
						break;
					case 36:
					case 38:
					case 39:
						record = new BitmapRegionDecoder(header);
						break;
					case 40:
					case 42:
					case 43:
						record = new GenericRegionDecoder(header);
						break;
					case 48:
						record = new FlagsBlock(header);
						break;
					case 53:
						record = new CodeTableReader(header);
						break;
					default:
						// Unknown types keep a plain record and read its declared byte count as a
						// single block.
						record = new RecordReaderBase(header);
						ReadBytes(header.GetOffsetValue());
						break;
				}
				// Skips whatever a decoder left unread; a decoder that read past the end is not
				// moved back. Example: start 100, declared 40 and position 130 seek to 140.
				if (GetPosition() < (start + (header.GetOffsetValue())))
				{
					SeekForward(start + header.GetOffsetValue());
				}
			}
			catch (EndOfDataException) { record = null; }
		}
		return record;
	}
	private int ReadByteInternal()
	{
		int value = -1;
		if ((stream != null))
		{
			value = stream.ReadByte();
			atEnd = ((value == -1));
		}
		else
		{
			atEnd = true;
		}
		return value;
	}
	/// <summary>
	/// Reads count bytes and joins them big-endian: 0x01 then 0x02 give 258. At the end of the
	/// stream it returns what has been built so far.
	/// </summary>
	internal int ReadBits(int count)
	{
		int result = 0;
		for (int i = 0; ((i < count)); ++i)
		{
			int value = ReadByteInternal();
			if ((atEnd))
			{
				break;
			}
			result = ((result << 8) | (((byte)value)));
		}
		return result;
	}
	internal void ReadInto(byte[] buffer, int count)
	{
		if ((stream.Read(buffer, 0, count) < count))
		{
			atEnd = true;
		}
	}
	internal byte[] ReadBytes(int count)
	{
		// Returns null when already at the end, when there is no stream, for a negative count,
		// when a seekable stream has too few bytes left, or on a short read; every case except the
		// missing stream leaves atEnd true. Example: length 100, position 90 and count 20 move to
		// position 100 and return null.
		if ((atEnd))
		{
			return null;
		}
		if ((stream == null))
		{
			return null;
		}
		if ((count < 0))
		{
			atEnd = true;
			return null;
		}
		if ((stream.CanSeek && count > (stream.Length - stream.Position)))
		{
			stream.Seek(0, SeekOrigin.End);
			atEnd = true;
			return null;
		}
		byte[] byteArrayCur = new byte[count];
		ReadInto(byteArrayCur, count);
		if ((IsAtEnd()))
		{
			return null;
		}
		return byteArrayCur;
	}
	internal void EnsureNotAtEnd()
	{
		if ((IsAtEnd()))
		{
			throw new CorruptDataException(StringDecoder2.GetString(1581141984));
		}
	}
	internal void ResetWithBitSize(int bitSize)
	{
		this.BlockCodes.Clear();
		this.LiteralCodes.Clear();
		this.DistanceCodes.Clear();
		this.CodeLengthCodes.Clear();
		this.LengthCodes.Clear();
		this.OffsetCodes.Clear();
		this.Window.Clear();
		this.PrevTable.Clear();
		this.HeadTable.Clear();
		this.OutputA.Clear();
		this.OutputB.Clear();
		this.OutputC.Clear();
		this.OutputD.Clear();
		// The target length is 2 to the power bitSize, so 3 gives 8; a buffer of that length is
		// cleared and reused, and any other is replaced.
		int i = 1 << bitSize;
		if (this.BitBuffer.GetLength() == i)
		{
			this.BitBuffer.Clear();
			return;
		}
		this.BitBuffer = new RangeDecoder.ContextBuffer(i);
	}
	internal void SetLowBuffer(int index, RangeDecoder.ContextBuffer source)
	{
		// A source of exactly the target length is copied into the current buffer when the lengths
		// match and cloned otherwise; with no such source the buffer is cleared or reallocated at
		// the target length. SetHighBuffer follows the same rule.
		int i = 1 << (int)(LowBitSizes[index]);
		if (source != null)
		{
			if ((source.GetLength() == i))
			{
				if ((this.LowBuffer.GetLength() == i))
				{
					this.LowBuffer.CopyFrom(source);
					return;
				}
				this.LowBuffer = null;
				this.LowBuffer = source.Clone();
				return;
			}
		}
		if ((this.LowBuffer.GetLength() == i))
		{
			this.LowBuffer.Clear();
			return;
		}
		this.LowBuffer = null;
		this.LowBuffer = new RangeDecoder.ContextBuffer(i);
	}
	internal void SetHighBuffer(int index, RangeDecoder.ContextBuffer source)
	{
		int i = 1 << (int)(HighBitSizes[index]);
		if (source != null)
		{
			if ((source.GetLength() == i))
			{
				if ((this.HighBuffer.GetLength() == i))
				{
					this.HighBuffer.CopyFrom(source);
					return;
				}
				this.HighBuffer = null;
				this.HighBuffer = source.Clone();
				return;
			}
		}
		if ((this.HighBuffer.GetLength() == i))
		{
			this.HighBuffer.Clear();
			return;
		}
		this.HighBuffer = null;
		this.HighBuffer = new RangeDecoder.ContextBuffer(i);
	}
	internal void InitBuffers()
	{
		this.BlockCodes = new RangeDecoder.ContextBuffer(512);
		this.LiteralCodes = new RangeDecoder.ContextBuffer(512);
		this.DistanceCodes = new RangeDecoder.ContextBuffer(512);
		this.CodeLengthCodes = new RangeDecoder.ContextBuffer(512);
		this.LengthCodes = new RangeDecoder.ContextBuffer(512);
		this.OffsetCodes = new RangeDecoder.ContextBuffer(512);
		// BitBuffer, LowBuffer and HighBuffer start at length 2 and are resized by the methods
		// above; the others stay at 512.
		this.BitBuffer = new RangeDecoder.ContextBuffer(2);
		this.Window = new RangeDecoder.ContextBuffer(512);
		this.PrevTable = new RangeDecoder.ContextBuffer(512);
		this.HeadTable = new RangeDecoder.ContextBuffer(512);
		this.OutputA = new RangeDecoder.ContextBuffer(512);
		this.OutputB = new RangeDecoder.ContextBuffer(512);
		this.OutputC = new RangeDecoder.ContextBuffer(512);
		this.OutputD = new RangeDecoder.ContextBuffer(512);
		this.LowBuffer = new RangeDecoder.ContextBuffer(2);
		this.HighBuffer = new RangeDecoder.ContextBuffer(2);
	}
	internal RecordReaderBase FindRecord(int key)
	{
		RecordReaderBase found = null;
		// A match found through the parent chain wins; otherwise the first local record whose
		// GetLength equals key is returned, or null.
		if (GetParent() != null)
		{
			RecordReaderBase fromParent = GetParent().FindRecord(key);
			if ((fromParent != null))
			{
				found = fromParent;
			}
		}
		if (found == null)
		{
			foreach (RecordReaderBase candidate in GetRecords())
			{
				if ((key == candidate.GetLength()))
				{
					found = candidate;
					break;
				}
			}
		}
		return found;
	}
	internal BitStreamReader GetHeader()
	{
		return headerReader;
	}
	internal RangeDecoder GetInflater()
	{
		return decoder;
	}
	internal BitDecoder GetFrames()
	{
		return bitDecoder;
	}
	internal BitGrid GetTrailerSection()
	{
		// Throws NullReferenceException if no FlagsBlock has been read, whereas GetTrailerBytes
		// returns null in that case.
		return flagsBlock.GetBuffer();
	}
	internal long GetPosition()
	{
		return (((long)(stream.Position)));
	}
	internal void SeekForward(long position)
	{
		// Only forward moves are allowed, and the relative Seek needs a seekable stream.
		if ((((long)(stream.Position)) > position))
		{
			throw new Exception(StringDecoder2.GetString(1581141901));
		}
		long offset = (((long)(position)) - stream.Position);
		stream.Seek(offset, SeekOrigin.Current);
	}
	private System.IO.Stream stream;
	private bool atEnd;
	private RecordReader3 parent;
	internal RangeDecoder.ContextBuffer BlockCodes;
	internal RangeDecoder.ContextBuffer LiteralCodes;
	internal RangeDecoder.ContextBuffer DistanceCodes;
	internal RangeDecoder.ContextBuffer CodeLengthCodes;
	internal RangeDecoder.ContextBuffer LengthCodes;
	internal RangeDecoder.ContextBuffer OffsetCodes;
	internal RangeDecoder.ContextBuffer BitBuffer;
	internal RangeDecoder.ContextBuffer Window;
	internal RangeDecoder.ContextBuffer PrevTable;
	internal RangeDecoder.ContextBuffer HeadTable;
	internal RangeDecoder.ContextBuffer OutputA;
	internal RangeDecoder.ContextBuffer OutputB;
	internal RangeDecoder.ContextBuffer OutputC;
	internal RangeDecoder.ContextBuffer OutputD;
	internal RangeDecoder.ContextBuffer LowBuffer;
	internal RangeDecoder.ContextBuffer HighBuffer;
	private BitStreamReader headerReader;
	private RangeDecoder decoder;
	private BitDecoder bitDecoder;
	private FlagsBlock flagsBlock;
	/// <summary>
	/// Every record read, FlagsBlocks included, in stream order.
	/// </summary>
	private System.Collections.Generic.List<RecordReaderBase> records = new System.Collections.Generic.List<RecordReaderBase>();
}
