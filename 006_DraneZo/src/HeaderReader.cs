/*
 * Reads a fixed-layout binary header and exposes only its entry count.
 */
using System.IO;

internal sealed class HeaderReader
{
	/// <summary>
	/// Reads seven fields in declaration order, 18 bytes in all, in the reader's little-endian
	/// order. The reader must already be at the header start, and until this runs GetEntryCount
	/// returns 0.
	/// </summary>
	internal void ReadHeader(BinaryReader reader)
	{
		this.signature = reader.ReadUInt16();
		this.version = reader.ReadUInt16();
		this.flags = reader.ReadUInt16();
		this.headerLength = reader.ReadUInt32();
		this.entryCount = reader.ReadUInt16();
		this.dataOffset = reader.ReadUInt32();
		this.reserved = reader.ReadUInt16();
	}

	internal int GetEntryCount()
	{
		return (int)this.entryCount;
	}

	private ushort signature;

	private ushort version;

	private ushort flags;

	private uint headerLength;

	private ushort entryCount;

	private uint dataOffset;

	private ushort reserved;
}
