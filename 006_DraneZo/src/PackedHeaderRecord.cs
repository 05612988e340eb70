using System.IO;

internal sealed class PackedHeaderRecord : RecordBase
{
	private short dictionaryLimit;

	private long fileSizeLimit;

	private int graphicsMemoryLimit;

	private short reserved;

	internal short GetKind()
	{
		return dictionaryLimit;
	}

	internal void SetKind(short value)
	{
		dictionaryLimit = value;
	}

	internal long GetPayload()
	{
		return fileSizeLimit;
	}

	internal void SetPayload(long value)
	{
		fileSizeLimit = value;
	}

	internal int GetIndex()
	{
		return graphicsMemoryLimit;
	}

	internal void SetIndex(int value)
	{
		graphicsMemoryLimit = value;
	}

	internal short GetTag()
	{
		return reserved;
	}

	internal void SetTag(short value)
	{
		reserved = value;
	}

	/// <summary>
	/// The first value packs the tag in bits 0-3, the kind in bits 4-15 and the index from bit 16.
	/// For example, 0x00030125 gives tag 5, kind 18 and index 3. The second value is the payload.
	/// </summary>
	protected override void ReadContent(BinaryReader reader)
	{
		long dataLittleEndian = BinaryHelper.dyue(reader);
		SetTag((short)(dataLittleEndian & 15));
		SetKind((short)((dataLittleEndian >> 4) & 4095));
		SetIndex((int)(dataLittleEndian >> 16));
		SetPayload(BinaryHelper.dyue(reader));
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// The shifts run in int before widening. The tag must fit in 4 bits and the kind in 12
		// bits, or they overlap the next field.
		long num = GetIndex() << 16 | GetKind() << 4 | GetTag();
		BinaryHelper.dyuh(writer, num);
		BinaryHelper.dyuh(writer, GetPayload());
	}
}
