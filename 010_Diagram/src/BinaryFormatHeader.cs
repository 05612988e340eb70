/*
 * Holds the layout values read from a binary drawing header and picks which record-node reader
 * parses a block of data under that header. Subclasses answer the format questions, and
 * CreateReader checks them in a fixed order, so a header that answers true to several of them gets
 * the first match. The six fields are plain storage filled through the setters, and each reader
 * built here is handed this header.
 */
using Aspose.Diagram;

internal abstract class BinaryFormatHeader
{
	private int headerSize;

	private short majorVersion;

	private int startOffset;

	private int sectorSize;

	private int formatCode;

	private int sectorCount;

	public abstract int GetFormatVersion();

	public abstract bool IsLegacyFormat();

	public abstract bool IsCompressedFormat();

	public abstract bool IsStreamedFormat();

	public abstract bool IsBinaryFormat();

	protected BinaryFormatHeader()
	{
	}

	public int GetHeaderSize()
	{
		return headerSize;
	}

	public void SetHeaderSize(int value)
	{
		headerSize = value;
	}

	public short GetMajorVersion()
	{
		return majorVersion;
	}

	public void SetMajorVersion(short value)
	{
		majorVersion = value;
	}

	public int GetStartOffset()
	{
		return startOffset;
	}

	public void SetStartOffset(int value)
	{
		startOffset = value;
	}

	public int GetSectorSize()
	{
		return sectorSize;
	}

	public void SetSectorSize(int value)
	{
		sectorSize = value;
	}

	public int GetFormatCode()
	{
		return formatCode;
	}

	public void SetFormatCode(int value)
	{
		formatCode = value;
	}

	public int GetSectorCount()
	{
		return sectorCount;
	}

	public void SetSectorCount(int value)
	{
		sectorCount = value;
	}

	/// <summary>
	/// Format code 20 takes priority over every predicate. After that, compressed beats streamed
	/// and streamed beats legacy, and anything left falls to DefaultRecordNode. CoordinateRecord
	/// and DefaultRecordNode are the only readers built without the read context.
	/// </summary>
	public RecordNode CreateReader(byte[] data, ReadContext readContext)
	{
		if (GetFormatCode() == 20)
		{
			return new VersionedRecord(this, data, readContext);
		}
		if (IsCompressedFormat())
		{
			return new ShapeEntryList(this, data, readContext);
		}
		if (IsStreamedFormat())
		{
			return new RecordListParser(this, data, readContext);
		}
		if (IsLegacyFormat())
		{
			return new CoordinateRecord(this, data);
		}
		return new DefaultRecordNode(this, data);
	}
}
