/*
 * Reads and writes one record body made of a border header, an integer count and four border
 * blocks. ReadContent creates and fills each part in stream order, and WriteContent writes them
 * back in the same order. The two methods must change together, or written records can no longer
 * be read.
 */
using System.IO;

internal sealed class StateRecord : RecordBase
{
	private ParagraphBorders header;

	private int count;

	private BorderSpec primaryBlock;

	private BorderSpec secondaryBlock;

	private BorderSpec tertiaryBlock;

	private BorderSpec quaternaryBlock;

	internal ParagraphBorders GetHeader()
	{
		return header;
	}

	internal void SetHeader(ParagraphBorders value)
	{
		header = value;
	}

	internal int GetCount()
	{
		return count;
	}

	internal void SetCount(int value)
	{
		count = value;
	}

	internal BorderSpec GetPrimaryBlock()
	{
		return primaryBlock;
	}

	internal void SetPrimaryBlock(BorderSpec value)
	{
		primaryBlock = value;
	}

	internal BorderSpec GetSecondaryBlock()
	{
		return secondaryBlock;
	}

	internal void SetSecondaryBlock(BorderSpec value)
	{
		secondaryBlock = value;
	}

	internal BorderSpec GetTertiaryBlock()
	{
		return tertiaryBlock;
	}

	internal void SetTertiaryBlock(BorderSpec value)
	{
		tertiaryBlock = value;
	}

	internal BorderSpec GetQuaternaryBlock()
	{
		return quaternaryBlock;
	}

	internal void SetQuaternaryBlock(BorderSpec value)
	{
		quaternaryBlock = value;
	}

	protected override void ReadContent(BinaryReader binaryReaderData)
	{
		SetHeader(new ParagraphBorders());
		GetHeader().Read(binaryReaderData);
		// The count is stored as a value of its own; exactly four blocks follow no matter what it
		// holds.
		SetCount(BinaryHelper.ReadInt(binaryReaderData));
		SetPrimaryBlock(new BorderSpec());
		GetPrimaryBlock().Read(binaryReaderData);
		SetSecondaryBlock(new BorderSpec());
		GetSecondaryBlock().Read(binaryReaderData);
		SetTertiaryBlock(new BorderSpec());
		GetTertiaryBlock().Read(binaryReaderData);
		SetQuaternaryBlock(new BorderSpec());
		GetQuaternaryBlock().Read(binaryReaderData);
	}

	protected override void WriteContent(BinaryWriter binaryWriterData)
	{
		// Every part must be set, by ReadContent or the setters, before writing, because each
		// getter's result is written without a null check.
		GetHeader().Write(binaryWriterData);
		BinaryHelper.WriteInt(binaryWriterData, GetCount());
		GetPrimaryBlock().Write(binaryWriterData);
		GetSecondaryBlock().Write(binaryWriterData);
		GetTertiaryBlock().Write(binaryWriterData);
		GetQuaternaryBlock().Write(binaryWriterData);
	}
}
