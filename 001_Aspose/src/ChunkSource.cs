/*
 * Parses a byte stream as ASN.1 BER-style tag-length-value objects, one object per ReadObject
 * call. ReadObjectWithTag reads the tag number and length that follow the first tag byte. A
 * negative length wraps the input in a LookaheadStream; otherwise a ByteSource2 is bounded by the
 * declared length. Either sub-stream is handed to a nested ChunkSource, which is picked by class
 * bits, the constructed bit and the tag number. Nested sources share the parent's scratch array
 * and never get a larger lengthLimit than their parent.
 */
using System;
using System.IO;

internal sealed class ChunkSource
{
	private readonly Stream input;

	private readonly int limit;

	private readonly int lengthLimit;

	private readonly byte[] tmpBuffers;

	public ChunkSource(Stream stream)
		: this(stream, ByteSource3.bmfw(stream))
	{
	}

	/// <summary>
	/// Reads through a read-only MemoryStream over the array, so lengthLimit equals the array
	/// length.
	/// </summary>
	public ChunkSource(byte[] encoding)
		: this(new MemoryStream(encoding, writable: false), encoding.Length)
	{
	}

	/// <summary>
	/// The int argument becomes lengthLimit, not limit; limit comes from ByteSource3.bmfw(), and a
	/// fresh 16-byte scratch array is allocated that nested sources will reuse.
	/// </summary>
	public ChunkSource(Stream stream, int limit)
		: this(stream, ByteSource3.bmfw(), limit, new byte[16])
	{
	}

	/// <summary>
	/// Throws ArgumentException when the stream cannot be read; the stream itself is only stored.
	/// </summary>
	private ChunkSource(Stream stream, int limit, int lengthLimit, byte[] tmpBuffers)
	{
		if (!stream.CanRead)
		{
			throw new ArgumentException(StringTable.xjd(-301978132), StringTable.xjd(-301980452));
		}
		input = stream;
		this.limit = limit;
		this.lengthLimit = lengthLimit;
		this.tmpBuffers = tmpBuffers;
	}

	/// <summary>
	/// Builds a child source over a sub-stream, passing limit through ByteSource3.bmfw and sharing
	/// the caller's scratch buffer.
	/// </summary>
	internal static ChunkSource CreateNested(Stream stream, int limit, int lengthLimit, byte[] tmpBuffers)
	{
		return new ChunkSource(stream, ByteSource3.bmfw(limit), lengthLimit, tmpBuffers);
	}

	public int GetMaxDefiniteLength()
	{
		return lengthLimit;
	}

	public IStreamBase ReadObject()
	{
		int num = input.ReadByte();
		if (num < 0)
		{
			return null;
		}
		return ReadObjectWithTag(num);
	}

	internal IStreamBase ReadObjectWithTag(int tagValue)
	{
		// Turns off pass-through on a LookaheadStream input before the tag number and length are
		// read from it.
		DisablePassThrough();
		int num = ByteSource3.bmfy(input, tagValue);
		int lengthFinal = ByteSource3.bmfy(input);
		// A negative length is only accepted with the constructed bit 0x20 set; the content is
		// then read through a LookaheadStream with no declared length.
		if (lengthFinal < 0)
		{
			if ((tagValue & 0x20) == 0)
			{
				throw new IOException(StringTable.xjd(-301980962));
			}
			ChunkSource sub = CreateNested(new LookaheadStream(input, lengthLimit), limit, lengthLimit, tmpBuffers);
			// Non-zero bits 0xC0 mark a non-universal class, which becomes an ObjectBase2;
			// universal tags go to CreateIndefiniteParser.
			int num2 = tagValue & 0xC0;
			if (num2 != 0)
			{
				return new ObjectBase2(num2, num, sub);
			}
			return sub.CreateIndefiniteParser(num);
		}
		// Example: a declared length of 5000 under a lengthLimit of 1000 gives the child a
		// lengthLimit of 1000, while the ByteSource2 still spans 5000 bytes.
		int num3 = System.Math.Min(lengthLimit, lengthFinal);
		ByteSource2 sub2 = new ByteSource2(input, lengthFinal, num3);
		// 0xE0 clear means universal class in primitive form, so the tag number picks a primitive
		// reader over the bounded bytes.
		if ((tagValue & 0xE0) == 0)
		{
			return CreatePrimitiveObject(num, sub2);
		}
		ChunkSource obj = CreateNested(sub2, limit, num3, tmpBuffers);
		// Tagged objects keep the constructed flag for later reading; universal constructed tags
		// are dispatched by CreateDefiniteParser.
		int num4 = tagValue & 0xC0;
		if (num4 != 0)
		{
			bool isConstructed = (tagValue & 0x20) != 0;
			return new TypeBase(num4, num, isConstructed, obj);
		}
		return obj.CreateDefiniteParser(num);
	}

	internal BinaryObject ReadTaggedPrimitive(int tagClass, int tagNo, bool isConstructed)
	{
		if (!isConstructed)
		{
			// Requires this source to sit over a ByteSource2, as definite-length children do; the
			// cast throws otherwise.
			byte[] value = ((ByteSource2)input).bkkv();
			return CellRangeExpression.CreateBinary(tagClass, tagNo, value);
		}
		Asn1Vector obj = ReadConstructedOctets();
		return CellRangeExpression.CreateArray(tagClass, tagNo, obj);
	}

	internal BinaryObject ReadTaggedSegments(int tagClass, int tagNo)
	{
		Asn1Vector value = ReadConstructedOctets();
		return CellRangeExpression.CreateArrayValue(tagClass, tagNo, value);
	}

	internal IStreamBase CreateDefiniteParser(int tagNo)
	{
		// Any universal constructed tag number other than 3, 4, 8, 16 and 17 raises
		// FileFormatException.
		switch (tagNo)
		{
		case 3:
			return new SourceStreamProvider(this);
		case 8:
			return new ExternalParser(this);
		case 4:
			return new OctetStringParser(this);
		case 17:
			return new ReferenceAdapter(this);
		case 16:
			return new ExpressionWrapper3(this);
		default:
			throw new FileFormatException(StringTable.xjd(-301980471) + tagNo.ToString(StringTable.xjd(-301261523)));
		}
	}

	internal IStreamBase CreateIndefiniteParser(int tagNo)
	{
		// Accepts the same tag numbers as CreateDefiniteParser, but 16 and 17 map to their own
		// readers here.
		switch (tagNo)
		{
		case 3:
			return new SourceStreamProvider(this);
		case 8:
			return new ExternalParser(this);
		case 4:
			return new OctetStringParser(this);
		case 16:
			return new HandleProvider(this);
		case 17:
			return new IndefiniteSetParser(this);
		default:
			throw new FileFormatException(StringTable.xjd(-301980639) + tagNo.ToString(StringTable.xjd(-301261523)));
		}
	}

	internal IStreamBase ReadPrimitiveObject(int tagClass)
	{
		return CreatePrimitiveObject(tagClass, (ByteSource2)input);
	}

	internal IStreamBase CreatePrimitiveObject(int tagClass, ByteSource2 data)
	{
		// Switches on the tag number passed in. Numbers 8, 16 and 17 are refused in primitive
		// form; other numbers go to ByteSource3.bmfw, with argument, state and index exceptions
		// rethrown as FileFormatException.
		switch (tagClass)
		{
		case 3:
			return new HeaderStreamReader(data);
		case 8:
			throw new FileFormatException(StringTable.xjd(-301980552));
		case 4:
			return new PackageStreamSource(data);
		case 17:
			throw new FileFormatException(StringTable.xjd(-301980231));
		case 16:
			throw new FileFormatException(StringTable.xjd(-301980174));
		default:
			ByteSource3.bmfw(data.bkku(), data.yxn());
			IStreamBase result;
			try
			{
				result = ByteSource3.bmfw(tagClass, data, tmpBuffers);
			}
			catch (ArgumentException e)
			{
				throw new FileFormatException(StringTable.xjd(-301980930), e);
			}
			catch (InvalidOperationException e)
			{
				throw new FileFormatException(StringTable.xjd(-301980930), e);
			}
			catch (IndexOutOfRangeException e)
			{
				throw new FileFormatException(StringTable.xjd(-301980930), e);
			}
			return result;
		}
	}

	internal IStreamBase ReadExpectedTag(int expectedClass)
	{
		// Only values 0 to 30 are accepted. The read byte is compared with bit 0x20 cleared (-33
		// is ~0x20), so both 0x10 and 0x30 match an expected 16.
		if (expectedClass < 0 || expectedClass > 30)
		{
			throw new ArgumentException(StringTable.xjd(-301980361) + expectedClass.ToString(), StringTable.xjd(-301980406));
		}
		int num = input.ReadByte();
		if (num < 0)
		{
			return null;
		}
		if ((num & -33) != expectedClass)
		{
			throw new IOException(StringTable.xjd(-301980409) + num);
		}
		return ReadObjectWithTag(num);
	}

	internal OutputChunk ReadContextSpecific()
	{
		int num = input.ReadByte();
		if (num < 0)
		{
			return null;
		}
		// Only tags with a non-zero class in bits 0xC0 are accepted; end of input returns null
		// rather than throwing.
		int num2 = num & 0xC0;
		if (num2 == 0)
		{
			throw new FileFormatException(StringTable.xjd(-301980323));
		}
		return (OutputChunk)ReadObjectWithTag(num);
	}

	internal Asn1Vector ReadConstructedOctets()
	{
		// Reads sibling objects until the input ends and adds each opened value; an empty input
		// gives an empty vector.
		int num = input.ReadByte();
		if (num < 0)
		{
			return new Asn1Vector(0);
		}
		Asn1Vector obj = new Asn1Vector();
		do
		{
			IStreamBase o = ReadObjectWithTag(num);
			obj.aguv((WritableContent)o.Open());
		}
		while ((num = input.ReadByte()) >= 0);
		return obj;
	}

	private void DisablePassThrough()
	{
		LookaheadStream lookahead = input as LookaheadStream;
		if (lookahead != null)
		{
			lookahead.SetPassThrough(false);
		}
	}
}
