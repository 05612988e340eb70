/*
 * Presents a byte array, possibly null, as content; the stream, length and presence checks all
 * read the same stored array.
 */
using System;
using System.IO;

internal sealed class ByteArrayContent : ContentBase
{
	private readonly byte[] data;

	public ByteArrayContent(byte[] bytes) : this(bytes, ContentBase.DefaultKind)
	{
	}

	public ByteArrayContent(byte[] bytes, int kind) : base(kind)
	{
		data = bytes;
	}

	public byte[] GetData()
	{
		return data;
	}

	public override Stream OpenStream()
	{
		return new MemoryStream(GetData());
	}

	public override int GetLength()
	{
		// A null array reports length 0 rather than throwing.
		if (!HasData())
		{
			return 0;
		}
		return GetData().Length;
	}

	public override bool HasData()
	{
		return GetData() != null;
	}

	public override string ToString()
	{
		return StringTable.GetString(-301301373) + System.Convert.ToString(data) + StringTable.GetString(-301353972);
	}
}
