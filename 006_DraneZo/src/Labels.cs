/*
 * Reads and writes a record made of a packed header followed by a block of records. Reading checks
 * a fixed signature first, then sizes the block from two header fields. Writing emits the header
 * twice: first as a placeholder, then again once the block's written size is known.
 */
using System;
using System.IO;

internal sealed class Labels : BinaryRecord10
{
	private RecordBlock _header;

	private PackedHeader3 _payload;

	public Labels()
	{
		SetPayload(new PackedHeader3());
	}

	internal RecordBlock GetHeader()
	{
		return this._header;
	}

	internal void SetHeader(RecordBlock value)
	{
		this._header = value;
	}

	internal PackedHeader3 GetPayload()
	{
		return this._payload;
	}

	internal void SetPayload(PackedHeader3 value)
	{
		this._payload = value;
	}

	public static RecordFilter CreateFileSignature()
	{
		RecordFilter filter = new RecordFilter();
		filter.SetSecondShort(3);
		filter.SetInt(61730);
		return filter;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		if (!RecordFilter.Matches(Labels.CreateFileSignature(), reader))
		{
			throw new FormatException(StringDecoder2.GetString(1579472755));
		}
		GetPayload().ReadFrom(reader);
		SetHeader(new RecordBlock((int)GetPayload().GetExtra(), (int)GetPayload().GetMid()));
		GetHeader().ReadFrom(reader);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		SetPayload(Labels.CreateFileSignature().Build());
		GetPayload().SetMid((short)GetHeader().GetRecords().Count);
		long position = writer.BaseStream.Position;
		GetPayload().WriteTo(writer);
		GetHeader().WriteTo(writer);
		long position2 = writer.BaseStream.Position;
		writer.BaseStream.Position = position;
		// Extra holds the bytes written after the first eight from the start. For example, a start
		// at 100 and an end at 160 gives 52.
		GetPayload().SetExtra(position2 - position - 8L);
		GetPayload().WriteTo(writer);
		writer.BaseStream.Position = position2;
	}
}
