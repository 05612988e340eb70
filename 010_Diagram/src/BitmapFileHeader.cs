/*
 * Reads and writes five header fields in a fixed order (2+4+2+2+4 = 14 bytes). Write casts to
 * signed types, which emits the same bytes as the unsigned values; the default signature stays
 * until Read replaces it.
 */
using System.IO;

internal sealed class BitmapFileHeader
{
	internal uint fileSize;
	internal ushort reserved1;
	internal ushort reserved2;
	internal uint pixelOffset;
	internal ushort signature = 19778;
	internal BitmapFileHeader()
	{
	}

	internal void Read(System.IO.BinaryReader e)
	{
		signature = e.ReadUInt16();
		fileSize = e.ReadUInt32();
		reserved1 = e.ReadUInt16();
		reserved2 = e.ReadUInt16();
		pixelOffset = e.ReadUInt32();
	}

	internal void Write(System.IO.BinaryWriter e)
	{
		e.Write((short)signature);
		e.Write((int)fileSize);
		e.Write((short)reserved1);
		e.Write((short)reserved2);
		e.Write((int)pixelOffset);
	}
}
