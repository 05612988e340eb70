using System;
using System.IO;

internal class BinaryRecord5 : StreamRecord
{
	private InfoRecord subRecord;

	internal BinaryRecord5()
	{
		SetOwner(new PackedHeaderRecord());
		subRecord = new InfoRecord();
	}

	internal InfoRecord GetSubRecord()
	{
		return subRecord;
	}

	public static ConfigBuilder CreateDefaultHeader()
	{
		ConfigBuilder header = new ConfigBuilder();
		header.SetVersion(0);
		header.AddKind(980);
		header.AddKind(981);
		header.SetType(61466);
		return header;
	}

	protected virtual ConfigBuilder CreateHeader()
	{
		return CreateDefaultHeader();
	}

	/// <summary>
	/// Reads in the same order WriteContent writes. The third 16-byte block is present only for
	/// header kind 981.
	/// </summary>
	protected override void ReadContent(BinaryReader reader)
	{
		ReadBody(reader);
		GetOwner().Read(reader);
		SetSecondBlock(reader.ReadBytes(16));
		if (ReadHeader())
			SetThirdBlock(reader.ReadBytes(16));
		GetSubRecord().Read(reader);
		SetFirstBlock(reader.ReadBytes((int)(GetOwner().GetPayload() - GetHeaderSize())));
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		ConfigBuilder header = CreateHeader();
		header.SetKind(GetHeaderKind());
		SetOwner(header.Build());

		// The header is written once with a provisional payload, then rewritten in place after the
		// data length is known. This requires a seekable stream.
		long headerStart = writer.BaseStream.Position;
		GetOwner().Write(writer);
		if (GetSecondBlock() != null)
			writer.Write(GetSecondBlock());
		if (GetThirdBlock() != null)
			writer.Write(GetThirdBlock());
		GetSubRecord().Write(writer);

		long dataStart = writer.BaseStream.Position;
		writer.Write(GetFirstBlock());
		long dataEnd = writer.BaseStream.Position;

		writer.BaseStream.Position = headerStart;
		// Example: 100 data bytes give a payload of 150 for kind 980 and 166 for kind 981.
		GetOwner().SetPayload(dataEnd - dataStart + GetHeaderSize());
		GetOwner().Write(writer);
		writer.BaseStream.Position = dataEnd;
	}

	protected virtual short GetHeaderKind()
	{
		// Kind 981 only when both 16-byte blocks exist, since readers expect the third block only
		// for that kind.
		return (short)(GetSecondBlock() != null && GetThirdBlock() != null ? 981 : 980);
	}

	protected virtual int GetHeaderSize()
	{
		return GetOwner().GetKind() == 980 ? 50 : 66;
	}

	protected override bool ReadHeader()
	{
		return GetOwner().GetKind() == 981;
	}

	protected override void ReadBody(BinaryReader reader)
	{
		// Throws FormatException when the stream does not start with the expected header.
		if (!ConfigBuilder.Matches(CreateHeader(), reader))
			throw new FormatException(StringTable5.Lookup(-843759498));
	}
}
