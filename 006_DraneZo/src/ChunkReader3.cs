/*
 * Peeks at the next record header to choose which container to create. SetLength maps the same two
 * record types to the next record in the chain.
 */
using System;
using System.IO;

internal sealed class ChunkReader3 : ChainedRecord
{
	public static ConfigBuilder ReadChunk(BinaryReader reader)
	{
		// At the end of the stream an empty builder is returned, and no header is read.
		if (reader.BaseStream.Position == reader.BaseStream.Length)
		{
			return ConfigBuilder.Empty();
		}
		PackedHeaderRecord header = new PackedHeaderRecord();
		header.Read(reader);
		// Steps the stream back eight bytes after reading the header, so the peek leaves the
		// position where the chosen container's reader expects it.
		reader.BaseStream.Position -= 8L;
		switch (header.GetIndex())
		{
			case 61444:
				return ShapeContainer.Create();
			case 61443:
				return GroupContainer.Create();
			default:
				return ConfigBuilder.Empty();
		}
	}

	protected override void SetLength(int recordType)
	{
		switch (recordType)
		{
			case 61444:
				SetNext(new ShapeContainer());
				return;
			case 61443:
				SetNext(new GroupContainer());
				return;
		}
		// Any other record type is a format error here, unlike ReadChunk, which falls back to an
		// empty builder.
		throw new FormatException(StringTable5.Lookup(-843756199));
	}
}
