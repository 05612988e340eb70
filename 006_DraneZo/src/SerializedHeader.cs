/// <summary>
/// A plain record whose WriteTo emits every field in declaration order through a BinaryWriter,
/// which writes numbers little-endian. Arrays go out element by element and byte arrays as raw
/// bytes, with no length prefix, so a reader must know the sizes of Indices, Offsets, ExtraValues
/// and HeaderPayload ahead of time. Each of the four blocks writes its size and count, then its
/// data only when the count is nonzero, so with a zero count the data array may be null. The tail
/// has a size and count but no data. A null array anywhere else makes the write throw.
/// </summary>
internal sealed class SerializedHeader
{
	public uint Signature;

	public uint HeaderFlags;

	public uint HeaderVersion;

	public uint HeaderLength;

	public byte[] HeaderPayload;

	public byte Mode;

	public byte SubMode;

	public uint Offset;

	public ushort MajorVersion;

	public ushort MinorVersion;

	public uint[] Indices;

	public uint[] Offsets;

	public uint ExtraValue;

	public uint[] ExtraValues;

	public ushort FirstBlockSize;

	public ushort FirstBlockCount;

	public byte[] FirstBlockData;

	public ushort SecondBlockSize;

	public ushort SecondBlockCount;

	public byte[] SecondBlockData;

	public ushort ThirdBlockSize;

	public ushort ThirdBlockCount;

	public byte[] ThirdBlockData;

	public ushort FourthBlockSize;

	public ushort FourthBlockCount;

	public byte[] FourthBlockData;

	public ushort TailSize;

	public ushort TailCount;

	public void WriteTo(System.IO.BinaryWriter writer)
	{
		writer.Write(this.Signature);
		writer.Write(this.HeaderFlags);
		writer.Write(this.HeaderVersion);
		writer.Write(this.HeaderLength);
		writer.Write(this.HeaderPayload);
		writer.Write(this.Mode);
		writer.Write(this.SubMode);
		writer.Write(this.Offset);
		writer.Write(this.MajorVersion);
		writer.Write(this.MinorVersion);
		foreach (uint index in this.Indices)
			writer.Write(index);
		foreach (uint offset in this.Offsets)
			writer.Write(offset);
		writer.Write(this.ExtraValue);
		foreach (uint value in this.ExtraValues)
			writer.Write(value);
		writer.Write(this.FirstBlockSize);
		writer.Write(this.FirstBlockCount);
		if (this.FirstBlockCount != 0)
			writer.Write(this.FirstBlockData);
		writer.Write(this.SecondBlockSize);
		writer.Write(this.SecondBlockCount);
		if (this.SecondBlockCount != 0)
			writer.Write(this.SecondBlockData);
		writer.Write(this.ThirdBlockSize);
		writer.Write(this.ThirdBlockCount);
		if (this.ThirdBlockCount != 0)
			writer.Write(this.ThirdBlockData);
		writer.Write(this.FourthBlockSize);
		writer.Write(this.FourthBlockCount);
		if (this.FourthBlockCount != 0)
			writer.Write(this.FourthBlockData);
		writer.Write(this.TailSize);
		writer.Write(this.TailCount);
	}
}
