/*
 * Reads a fixed block of header fields from a little-endian reader and writes the same fields back
 * in big-endian order. The constructor and WriteFields visit the fields in the same order: one
 * 4-byte unsigned value followed by sixteen 2-byte values, 36 bytes in all. A field added to one
 * of them must be added to the other at the same position. Only the checksum can change after
 * construction, through SetChecksum.
 */
using System.IO;

internal sealed class HmtxTable
{
	internal readonly uint Version;
	internal readonly short Revision;
	internal readonly short Adjustment;
	internal readonly short UnitsPerEm;
	internal readonly ushort Flags;
	internal readonly short MinX;
	internal readonly short MinY;
	internal readonly short MaxX;
	internal readonly short MaxY;
	internal readonly short MacStyle;
	internal readonly short LowestRecPpem;
	internal readonly short FontDirection;
	internal readonly short IndexToLocFormat;
	internal readonly short GlyphDataFormat;
	internal readonly short Reserved1;
	internal readonly short Reserved2;
	private ushort checksum;
	internal HmtxTable(LittleEndianReader reader)
	{
		Version = reader.ReadUInt32Le();
		Revision = reader.ReadInt16Le();
		Adjustment = reader.ReadInt16Le();
		UnitsPerEm = reader.ReadInt16Le();
		Flags = reader.ReadUInt16Le();
		MinX = reader.ReadInt16Le();
		MinY = reader.ReadInt16Le();
		MaxX = reader.ReadInt16Le();
		MaxY = reader.ReadInt16Le();
		MacStyle = reader.ReadInt16Le();
		LowestRecPpem = reader.ReadInt16Le();
		FontDirection = reader.ReadInt16Le();
		IndexToLocFormat = reader.ReadInt16Le();
		GlyphDataFormat = reader.ReadInt16Le();
		Reserved1 = reader.ReadInt16Le();
		Reserved2 = reader.ReadInt16Le();
		// The checksum is read last and is the only field that is not readonly.
		checksum = reader.ReadUInt16Le();
	}

	internal ushort GetChecksum()
	{
		return this.checksum;
	}

	internal void SetChecksum(ushort value)
	{
		this.checksum = value;
	}

	internal void WriteFields(BigEndianWriter writer)
	{
		writer.WriteUInt32(this.Version);
		writer.WriteInt16(this.Revision);
		writer.WriteInt16(this.Adjustment);
		writer.WriteInt16(this.UnitsPerEm);
		writer.WriteUInt16(this.Flags);
		writer.WriteInt16(this.MinX);
		writer.WriteInt16(this.MinY);
		writer.WriteInt16(this.MaxX);
		writer.WriteInt16(this.MaxY);
		writer.WriteInt16(this.MacStyle);
		writer.WriteInt16(this.LowestRecPpem);
		writer.WriteInt16(this.FontDirection);
		writer.WriteInt16(this.IndexToLocFormat);
		writer.WriteInt16(this.GlyphDataFormat);
		writer.WriteInt16(this.Reserved1);
		writer.WriteInt16(this.Reserved2);
		writer.WriteUInt16(this.checksum);
	}

	internal MemoryStream ToBytes()
	{
		MemoryStream stream = new MemoryStream();
		BigEndianWriter writer = new BigEndianWriter(stream);
		this.WriteFields(writer);
		// Flush pushes any buffered bytes into the stream before it is returned; this method does
		// not rewind the stream, so a reader must seek to the start first.
		writer.Flush();
		return stream;
	}
}
