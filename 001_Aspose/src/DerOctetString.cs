/*
 * Wraps a byte array as an octet-string value with content equality and a hex text form. The
 * public constructor copies the input and GetOctets hands out copies, so outside code cannot
 * change the stored bytes; FromBytesRaw skips the copy. FromObject and the stream helpers turn
 * objects, byte arrays and encoded expressions into instances through the nested factory. The
 * slice and segment methods expose the same bytes under tag class 0 and number 28, or under a tag
 * the caller chooses.
 */
using System;
using System.Text;

internal sealed class DerOctetString : StringValueBase
{
	/// <summary>
	/// Uppercase digits, so the hex form of 0xAB is "AB".
	/// </summary>
	private static readonly char[] hexDigits = new char[16]
	{
		'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
		'A', 'B', 'C', 'D', 'E', 'F'
	};

	private readonly byte[] octets;

	/// <summary>
	/// Copies the input so later changes to the caller's array do not affect this value.
	/// </summary>
	public DerOctetString(byte[] octets)
		: this(octets, clone: true)
	{
	}

	internal DerOctetString(byte[] octets, bool clone)
	{
		if (octets == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301958819));
		}
		// A null array is always rejected; the flag only decides whether the array is copied.
		this.octets = (clone ? ArrayCopier.acrp(octets) : octets);
	}

	/// <summary>
	/// Null gives null, an instance is returned as is, and a stream object that is not a
	/// BinaryObject is accepted when Open() yields an instance.
	/// </summary>
	public static DerOctetString FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		DerOctetString octetString = obj as DerOctetString;
		if (octetString != null)
		{
			return octetString;
		}
		if (obj is IStreamBase stream && !(obj is BinaryObject) && stream.Open() is DerOctetString result)
		{
			return result;
		}
		// Byte arrays are parsed as encoded data; a parse IOException becomes ArgumentException,
		// and any other type also throws ArgumentException naming the type.
		if (obj is byte[] bytes)
		{
			try
			{
				return (DerOctetString)OctetStringFactory.Instance.CoerceValue(bytes);
			}
			catch (System.IO.IOException ex)
			{
				throw new ArgumentException(StringTable.xjd(-301958838), StringTable.xjd(-301957485), ex);
			}
		}
		throw new ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(obj), StringTable.xjd(-301957496));
	}

	public static DerOctetString FromEncodedStream(CellRangeExpression expression, bool explicitly)
	{
		return (DerOctetString)OctetStringFactory.Instance.CoerceExpression(expression, explicitly);
	}

	/// <summary>
	/// Unlike FromObject, a null argument throws and any other content type returns null.
	/// </summary>
	public static DerOctetString FromAsn1(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301957499));
		}
		DerOctetString octetString = content as DerOctetString;
		if (octetString != null)
		{
			return octetString;
		}
		return null;
	}

	public static DerOctetString FromEncodedStreamLazy(CellRangeExpression expression, bool explicitly)
	{
		return (DerOctetString)OctetStringFactory.Instance.RequireExpression(expression, explicitly);
	}

	/// <summary>
	/// Writes a prefix from the string table, the length and then two hex digits per byte; for
	/// bytes 0x0A 0xFF the part after the prefix is "020AFF".
	/// </summary>
	public override string ToDerHexString()
	{
		int num = octets.Length;
		// Initial capacity: three characters plus two per length byte and per content byte.
		int num2 = 3 + 2 * (ArrayConverter.MeasureVarInt(num) + num);
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301957390), num2);
		AppendLength(stringBuilder, num);
		for (int i = 0; i < num; i++)
		{
			AppendHexByte(stringBuilder, octets[i]);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns a copy, so callers may modify it freely.
	/// </summary>
	public byte[] GetOctets()
	{
		return ArrayCopier.acrp(octets);
	}

	/// <summary>
	/// Both slice forms ignore the explicitness argument; the default tag is class 0, number 28,
	/// the number the factory registers.
	/// </summary>
	internal override IAppendable GetSlice(int explicitness)
	{
		return new ByteBlockRecord(0, 28, octets);
	}

	internal override IAppendable GetSliceRange(int explicitness, int tagClass, int tagNumber)
	{
		return new ByteBlockRecord(tagClass, tagNumber, octets);
	}

	internal sealed override ComparableEntry GetSegment()
	{
		return new ByteArrayValue(0, 28, octets);
	}

	internal sealed override ComparableEntry GetSegmentRange(int tagClass, int tagNumber)
	{
		return new ByteArrayValue(tagClass, tagNumber, octets);
	}

	/// <summary>
	/// Equal only to another DerOctetString with the same bytes; the hash is computed from the
	/// bytes as well, so equal values hash alike.
	/// </summary>
	protected override bool AsnEquals(BinaryObject other)
	{
		if (other is DerOctetString octetString)
		{
			return ArrayCopier.acro(octets, octetString.octets);
		}
		return false;
	}

	protected override int AsnHashCode()
	{
		return ArrayCopier.acro(octets);
	}

	/// <summary>
	/// Stores the caller's array without copying, so later changes to that array change this value.
	/// </summary>
	internal static DerOctetString FromBytesRaw(byte[] bytes)
	{
		return new DerOctetString(bytes, clone: false);
	}

	private static void AppendHexByte(StringBuilder builder, int value)
	{
		// High nibble first, then low nibble: 0x3C gives "3C".
		builder.Append(hexDigits[(value >> 4) & 0xF]);
		builder.Append(hexDigits[value & 0xF]);
	}

	/// <summary>
	/// Lengths below 128 take one byte; longer ones use a 0x80-or-count byte followed by the
	/// big-endian length bytes, so 300 gives "82012C".
	/// </summary>
	private static void AppendLength(StringBuilder builder, int length)
	{
		if (length < 128)
		{
			AppendHexByte(builder, length);
			return;
		}
		int i = 5;
		byte[] array = new byte[5];
		do
		{
			// Fills the array from the end backward, one byte per pass, until no bits are left;
			// five slots hold any int.
			array[--i] = (byte)length;
			length >>= 8;
		}
		while (length != 0);
		int num = array.Length - i;
		array[--i] = (byte)(0x80 | num);
		do
		{
			AppendHexByte(builder, array[i++]);
		}
		while (i < array.Length);
	}

	/// <summary>
	/// Single shared adapter bound to DerOctetString and tag number 28; the static helpers above go
	/// through it.
	/// </summary>
	internal sealed class OctetStringFactory : ValueAdapter
	{
		internal static readonly ValueAdapter Instance = new OctetStringFactory();

		private OctetStringFactory()
			: base(typeof(DerOctetString), 28)
		{
		}
	}
}
