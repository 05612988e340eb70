/*
 * Reads and writes a header followed by its records. Read first matches the stream against the
 * default version 15, type 61445 builder and throws FormatException on a mismatch.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordContainer
{
	private PackedHeaderRecord _header = new PackedHeaderRecord();

	private List<RecordEntry> _records = new List<RecordEntry>();

	public RecordContainer()
	{
	}

	public PackedHeaderRecord GetHeader()
	{
		return _header;
	}

	public void SetHeader(PackedHeaderRecord header)
	{
		_header = header;
	}

	public List<RecordEntry> GetRecords()
	{
		return _records;
	}

	public static ConfigBuilder CreateDefaultHeader()
	{
		ConfigBuilder builder = new ConfigBuilder();
		builder.SetVersion(15);
		builder.SetType(61445);
		return builder;
	}

	public void Read(BinaryReader reader)
	{
		if (!ConfigBuilder.ReadAndMatch(CreateDefaultHeader(), reader))
		{
			throw new FormatException(StringTable5.Lookup(-843756420));
		}
		GetHeader().Read(reader);
		// Records are appended to the existing list, so a second Read adds to the first.
		for (int i = 0; i < GetHeader().GetKind(); i++)
		{
			RecordEntry record = new RecordEntry();
			record.Read(reader);
			GetRecords().Add(record);
		}
	}

	public void Write(BinaryWriter writer)
	{
		SetHeader(CreateDefaultHeader().ToHeader());
		GetHeader().SetKind((short)GetRecords().Count);
		// The header is written once as a placeholder before the records. The stream then seeks
		// back to rewrite it with the payload size, which is the total bytes written minus 8, and
		// returns to the end. This needs a seekable stream and a header whose written size stays
		// the same.
		long start = writer.BaseStream.Position;
		GetHeader().Write(writer);
		foreach (RecordEntry record in GetRecords())
		{
			record.Write(writer);
		}
		long end = writer.BaseStream.Position;
		writer.BaseStream.Position = start;
		GetHeader().SetPayload(end - start - 8L);
		GetHeader().Write(writer);
		writer.BaseStream.Position = end;
	}
}
