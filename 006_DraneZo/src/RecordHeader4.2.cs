/*
 * Holds a header table of gain, offset, checksum, signature, flags, size, two dates, four bounds
 * and several small integers, with defaults set in the constructor. ReadFields reads these fields
 * in a fixed order and then passes on to the base class. WriteTo writes them in the same order to
 * a memory buffer only when the base reports the table as owned and gain is exactly 1. Otherwise
 * it falls back to the base serialization.
 */
using System;
using System.IO;

internal sealed class RecordHeader4 : SerializableBlock
{
	internal RecordHeader4(EngineContext context, FontFile2 font) : base(context, font)
	{
		// Right and bottom start as size cast to short, so both are 2048. Both dates take the
		// current local time.
		this.gain = 1f;
		this.flags = 0;
		this.offset = 0f;
		this.checksum = 0U;
		this.signature = 1594834165U;
		this.size = 2048U;
		this.createdAt = DateTime.Now;
		this.modifiedAt = DateTime.Now;
		this.left = 0;
		this.top = 0;
		this.right = (short)this.size;
		this.bottom = (short)this.size;
		this.stride = 0;
		this.depth = 6;
		this.ordinal = 0;
		this.step = 1;
		this.rank = 0;
	}

	public static string GetFormatName()
	{
		return StringTable5.Lookup(-844871654);
	}

	public float GetGain()
	{
		return this.gain;
	}

	public ushort GetFlags()
	{
		return this.flags;
	}

	internal void SetFlags(ushort value)
	{
		this.flags = value;
	}

	public float GetOffset()
	{
		return this.offset;
	}

	internal void SetOffset(float value)
	{
		this.offset = value;
	}

	/// <summary>
	/// Checksum, signature, the two dates and rank have no setters, so they change only through
	/// ReadFields.
	/// </summary>
	public uint GetChecksum()
	{
		return this.checksum;
	}

	public uint GetSignature()
	{
		return this.signature;
	}

	public uint GetSize3()
	{
		return this.size;
	}

	internal void SetSize(uint value)
	{
		this.size = value;
	}

	public DateTime GetCreatedAt()
	{
		return this.createdAt;
	}

	public DateTime GetModifiedAt()
	{
		return this.modifiedAt;
	}

	public short GetLeft()
	{
		return this.left;
	}

	internal void SetLeft(short value)
	{
		this.left = value;
	}

	public short GetTop()
	{
		return this.top;
	}

	internal void SetTop(short value)
	{
		this.top = value;
	}

	public short GetRight()
	{
		return this.right;
	}

	internal void SetRight(short value)
	{
		this.right = value;
	}

	public short GetBottom()
	{
		return this.bottom;
	}

	internal void SetBottom(short value)
	{
		this.bottom = value;
	}

	public ushort GetStride()
	{
		return this.stride;
	}

	internal void SetStride(ushort value)
	{
		this.stride = value;
	}

	public ushort GetDepth()
	{
		return this.depth;
	}

	internal void SetDepth(ushort value)
	{
		this.depth = value;
	}

	public short GetOrdinal()
	{
		return this.ordinal;
	}

	internal void SetOrdinal(short value)
	{
		this.ordinal = value;
	}

	public short GetStep()
	{
		return this.step;
	}

	internal void SetStep(short value)
	{
		this.step = value;
	}

	public short GetRank()
	{
		return this.rank;
	}

	internal override void ReadFields(BinaryInput input)
	{
		// The reads below must stay in the same order as the writes in WriteTo.
		input.fanu(base.GetDataLength());
		this.gain = input.faob();
		this.offset = input.faob();
		this.checksum = input.faom();
		this.signature = input.faom();
		this.flags = input.faol();
		// Size is read with the same call as the 16-bit fields.
		this.size = input.faol();
		this.createdAt = input.faoa(true);
		this.modifiedAt = input.faoa(true);
		this.left = input.faod();
		this.top = input.faod();
		this.right = input.faod();
		this.bottom = input.faod();
		this.stride = input.faol();
		this.depth = input.faol();
		this.ordinal = input.faoh();
		this.step = input.faoh();
		this.rank = input.faoh();
		base.ReadFields(input);
	}

	internal override void WriteTo(out byte[] data, out uint dataLength, out uint dataChecksum)
	{
		// DataLength is reset to 8 on every call, whichever path follows.
		this.DataLength = 8L;
		// Any gain other than exactly 1, or a table the base does not own, goes through the base
		// WriteTo instead.
		if (base.IsOwned() && this.gain == 1f)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (BinaryStreamWriter writer = new BinaryStreamWriter(memoryStream, true))
				{
					writer.WriteFixed(this.gain);
					writer.WriteFixed(this.offset);
					writer.WriteUInt32Value(this.checksum);
					writer.WriteUInt32Value(this.signature);
					writer.WriteUInt16(this.flags);
					// The cast keeps only the low 16 bits, so a size of 70000 set through SetSize
					// is written as 4464.
					writer.WriteUInt16((ushort)this.size);
					writer.WriteMacDate(this.createdAt);
					writer.WriteMacDate(this.modifiedAt);
					writer.WriteFWord(this.left);
					writer.WriteFWord(this.top);
					writer.WriteFWord(this.right);
					writer.WriteFWord(this.bottom);
					writer.WriteUInt16(this.stride);
					writer.WriteUInt16(this.depth);
					writer.WriteInt16(this.ordinal);
					writer.WriteInt16(this.step);
					writer.WriteInt16(this.rank);
					// The base fills all three out values from the memory stream. Returning inside
					// both using blocks still disposes the writer and then the stream.
					base.FinishSerialize(writer, memoryStream, out data, out dataLength, out dataChecksum);
					return;
				}
			}
		}
		base.WriteTo(out data, out dataLength, out dataChecksum);
	}

	private float gain;

	private ushort flags;

	private float offset;

	private uint checksum;

	private uint signature;

	private uint size;

	private DateTime createdAt;

	private DateTime modifiedAt;

	private short left;

	private short top;

	private short right;

	private short bottom;

	private ushort stride;

	private ushort depth;

	private short ordinal;

	private short step;

	private short rank;

	internal long DataLength;
}
