/*
 * Holds a byte array for the BigIntegerValue base and, when built from BodyBlock segments, also
 * keeps those segments. The segment constructor flattens them with Concatenate before the base
 * sees the data. The kept array later lets CreateReader give tag 1 readers a ChunkedBinaryBlock
 * over the pieces instead of the flat copy. Create maps zero-length input to the shared Empty
 * instance, and the Wrap variants differ in whether null input throws or yields null.
 */
using System;

internal sealed partial class Bytes : BigIntegerValue
{
	/// <summary>
	/// Null when built from a flat array; CreateReader tests this to pick the reader type.
	/// </summary>
	private readonly BodyBlock[] segments;

	public Bytes(byte[] data) : this(data, (BodyBlock[])null)
	{
	}

	public Bytes(BodyBlock[] segments) : this(Concatenate(segments), segments)
	{
	}

	[Obsolete("Use version without segmentLimit (which is ignored anyway)")]
	public Bytes(byte[] data, int segmentLimit) : this(data)
	{
	}

	[Obsolete("Use version without segmentLimit (which is ignored anyway)")]
	public Bytes(BodyBlock[] segments, int segmentLimit) : this(segments)
	{
	}

	private Bytes(byte[] data, BodyBlock[] segments) : base(data)
	{
		this.segments = segments;
	}

	public static readonly Bytes Empty = new Bytes(BodyBlock.EmptyData);

	public static Bytes Wrap(byte[] data)
	{
		return CreateInstance(data ?? throw new ArgumentNullException(StringTable.GetString(-301975971)));
	}

	public static Bytes TryWrap(byte[] data)
	{
		if (data != null)
		{
			return CreateInstance(data);
		}
		return null;
	}

	public static Bytes WrapOrEmpty(byte[] data)
	{
		// Goes through Create, so a zero-length array yields the shared Empty instance.
		return Create(data ?? throw new ArgumentNullException(StringTable.GetString(-301975990)));
	}

	public static Bytes TryWrapOrEmpty(byte[] data)
	{
		if (data != null)
		{
			return Create(data);
		}
		return null;
	}

	/// <summary>
	/// With one segment its Data array itself is returned, not a copy; with two or more, the
	/// lengths are summed and each part is copied in order, so lengths 3 and 5 give an 8-byte array
	/// with the second part starting at offset 3.
	/// </summary>
	internal static byte[] Concatenate(BodyBlock[] segments)
	{
		int count = segments.Length;
		switch (count)
		{
			case 0:
				return BodyBlock.EmptyData;
			case 1:
				return segments[0].Data;
			default:
				int totalLength = 0;
				for (int i = 0; i < count; i++)
				{
					totalLength += segments[i].Data.Length;
				}
				byte[] result = new byte[totalLength];
				int offset = 0;
				for (int i = 0; i < count; i++)
				{
					byte[] part = segments[i].Data;
					Array.Copy(part, 0, result, offset, part.Length);
					offset += part.Length;
				}
				return result;
		}
	}

	internal static Bytes Create(byte[] data)
	{
		if (data.Length >= 1)
		{
			return new Bytes(data);
		}
		return Empty;
	}

	internal override IAppendable CreateReader(int tag)
	{
		if (tag != 1)
		{
			return base.CreateReader(tag);
		}
		// For tag 1 only, the reader follows how the bytes were supplied: a ByteBlockRecord over
		// Data when no segments were kept, else a ChunkedBinaryBlock over the bound segments.
		if (segments == null)
		{
			return new ByteBlockRecord(0, 4, Data);
		}
		return new ChunkedBinaryBlock(0, 4, ArrayConverter.BindAll(tag, segments));
	}

	internal override IAppendable CreateReader(int tag, int offset, int length)
	{
		if (tag != 1)
		{
			return base.CreateReader(tag, offset, length);
		}
		if (segments == null)
		{
			return new ByteBlockRecord(offset, length, Data);
		}
		return new ChunkedBinaryBlock(offset, length, ArrayConverter.BindAll(tag, segments));
	}
}
