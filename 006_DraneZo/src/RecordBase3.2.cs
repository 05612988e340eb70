/*
 * Reads and writes a binary record made of a header held as the owner, a second 16-byte block, an
 * optional third 16-byte block, a short code and a payload block. The header kind chooses the
 * layout: kinds 1131 and 1763 carry the third block, and kinds 1130 and 1762 use a header size of
 * 17 instead of 33. Writing builds a fresh header and writes it once. After the payload is
 * written, it seeks back to rewrite the header with the real length, so the stream must be
 * seekable.
 */
using System;
using System.IO;

internal class RecordBase3 : StreamRecord
{
	public RecordBase3()
	{
		base.SetOwner(new PackedHeaderRecord());
	}

	public short GetCode()
	{
		return this.code;
	}

	public void SetCode(short value)
	{
		this.code = value;
	}

	public static ConfigBuilder CreateDefaultHeader()
	{
		ConfigBuilder configBuilder = new ConfigBuilder();
		configBuilder.dklr(0);
		configBuilder.dklk(1130);
		configBuilder.dklk(1131);
		configBuilder.dklk(1762);
		configBuilder.dklk(1763);
		configBuilder.dklq(61469);
		return configBuilder;
	}

	public virtual ConfigBuilder CreateHeader()
	{
		return RecordBase3.CreateDefaultHeader();
	}

	/// <summary>
	/// The header check runs first, then the owner header, the fixed blocks, the code and the
	/// remaining payload, in the order WriteFields writes them.
	/// </summary>
	protected override void ReadFields(BinaryReader reader)
	{
		this.ReadBody(reader);
		base.GetOwner().__ncc97784028a2a2ffc65b1930(reader);
		base.SetSecondBlock(reader.ReadBytes(16));
		if (this.ReadHeader())
		{
			base.SetThirdBlock(reader.ReadBytes(16));
		}
		this.SetCode(BinaryHelper.dyug(reader));
		// The payload length is the owner's payload minus the header size. A payload of 117 with
		// kind 1130 reads 117 - 17 = 100 bytes.
		base.SetFirstBlock(reader.ReadBytes((int)(base.GetOwner().GetPayload() - (long)this.GetHeaderSize())));
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		ConfigBuilder configBuilder = this.CreateHeader();
		configBuilder.dklo(this.GetFlagValue());
		base.SetOwner(configBuilder.dklt());
		// The start position is saved so the header can be written again once the payload length
		// is known.
		long position = writer.BaseStream.Position;
		base.GetOwner().__ne615c8d6406eccdde53b4a9c(writer);
		if (base.GetSecondBlock() != null)
		{
			writer.Write(base.GetSecondBlock());
		}
		if (base.GetThirdBlock() != null)
		{
			writer.Write(base.GetThirdBlock());
		}
		BinaryHelper.dyuj(writer, this.GetCode());
		long position2 = writer.BaseStream.Position;
		writer.Write(base.GetFirstBlock());
		long position3 = writer.BaseStream.Position;
		writer.BaseStream.Position = position;
		// The stored payload is the first block's byte count plus the header size, which is what
		// ReadFields subtracts back out.
		base.GetOwner().SetPayload(position3 - position2 + (long)this.GetHeaderSize());
		base.GetOwner().__ne615c8d6406eccdde53b4a9c(writer);
		// Returns to the end of the payload so the next write follows this record.
		writer.BaseStream.Position = position3;
	}

	protected override bool ReadHeader()
	{
		return base.GetOwner().GetKind() == 1131 || base.GetOwner().GetKind() == 1763;
	}

	protected virtual int GetHeaderSize()
	{
		return (base.GetOwner().GetKind() == 1130 || base.GetOwner().GetKind() == 1762) ? 17 : 33;
	}

	protected virtual short GetFlagValue()
	{
		return base.GetOwner().GetKind();
	}

	protected override void ReadBody(BinaryReader reader)
	{
		// Throws FormatException when the stream fails the check against the default header.
		if (!ConfigBuilder.dkls(RecordBase3.CreateDefaultHeader(), reader))
		{
			throw new FormatException(StringTable5.Lookup(-843759578));
		}
	}

	private short code;
}
