/// <summary>
/// Reads a fixed binary header and keeps its fields, exposing only the count afterwards.
/// </summary>
internal sealed class BinaryHeader2
{
	private ushort headerWord1;

	private ushort headerWord2;

	private ushort headerWord3;

	private uint headerLong1;

	private ushort count;

	private uint headerLong2;

	private ushort headerWord4;
	internal BinaryHeader2()
	{
	}
	/// <summary>
	/// Consumes 18 bytes in this fixed order; GetCount returns 0 until this runs.
	/// </summary>
	internal void ReadHeader(System.IO.BinaryReader reader)
	{
		this.headerWord1 = reader.ReadUInt16();
		this.headerWord2 = reader.ReadUInt16();
		this.headerWord3 = reader.ReadUInt16();
		this.headerLong1 = reader.ReadUInt32();
		this.count = reader.ReadUInt16();
		this.headerLong2 = reader.ReadUInt32();
		this.headerWord4 = reader.ReadUInt16();
	}
	internal int GetCount()
	{
		return this.count;
	}
}
