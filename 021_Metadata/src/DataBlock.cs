/*
 * Describes a fixed eight-byte block tied to a tagged section entry, with no alignment
 * requirement. Its header size comes from that entry's offset, and it counts as holding data only
 * while its byte array is not null.
 */
using System.Runtime.CompilerServices;

internal sealed class DataBlock : AlignedBlock
{
	private byte[] data;

	private TagEntry header;

	public DataBlock(uint sectionOffset, TagEntry section)
		: base(sectionOffset)
	{
		SetHeader(section);
	}

	[SpecialName]
	public override ValueKind2 GetAlignment()
	{
		return ValueKind2.None;
	}

	[SpecialName]
	public override uint GetLength()
	{
		return 8u;
	}

	public byte[] Data()
	{
		return data;
	}

	public TagEntry Header()
	{
		return header;
	}

	private void SetHeader(TagEntry value)
	{
		header = value;
	}

	public uint HeaderSize()
	{
		return Header().Offset();
	}

	[SpecialName]
	public override bool HasData()
	{
		return Data() != null;
	}

	public override string ToString()
	{
		return string.Format(StringTable.GetTagName(-510299646), HeaderSize());
	}
}
