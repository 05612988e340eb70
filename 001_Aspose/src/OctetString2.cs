/*
 * Represents a byte-string value built from ASCII text or raw bytes, written under class 0, tag 18
 * by default or under a class and tag the caller supplies. The static From methods convert loose
 * inputs, sending byte arrays and expressions through the single OctetStringFactory instance. The
 * reader and iterator factories all wrap the same contents array, and equality and hashing compare
 * those bytes.
 */
using System;
using System.IO;

internal sealed class OctetString2 : StringValueBase
{
	private readonly byte[] contents;

	public OctetString2(string value)
		: this(value, false)
	{
	}

	public OctetString2(string value, bool validate)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301958346));
		}
		// Validation is opt-in. The one-argument string constructor skips it, so any text is
		// accepted and encoded as ASCII.
		if (validate && !IsValidNumeric(value))
		{
			throw new ArgumentException(StringTable.GetString(-301963924), StringTable.GetString(-301958365));
		}
		contents = TextCodec2.GetAsciiBytes(value);
	}

	public OctetString2(byte[] value)
		: this(value, true)
	{
	}

	internal OctetString2(byte[] value, bool clone)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301958376));
		}
		// The public byte[] constructor always copies. The internal path with clone false keeps
		// the caller's array, so later changes to that array show through.
		contents = ((!clone) ? value : ArrayCopier.Clone(value));
	}

	public new static OctetString2 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is OctetString2 result)
		{
			return result;
		}
		if (obj is IStreamBase stream)
		{
			// A stream that is itself a BinaryObject, or that opens to some other type, falls
			// through to the ArgumentException at the end.
			if (!(obj is BinaryObject))
			{
				if (stream.Open() is OctetString2 result2)
				{
					return result2;
				}
			}
		}
		else if (obj is byte[] data)
		{
			try
			{
				return (OctetString2)OctetString2.OctetStringFactory.Instance.CoerceValue(data);
			}
			catch (IOException innerException)
			{
				throw new ArgumentException(StringTable.GetString(-301958379), StringTable.GetString(-301958312), innerException);
			}
		}
		throw new ArgumentException(StringTable.GetString(-301979573) + StringHelpers.GetTypeName(obj), StringTable.GetString(-301958315));
	}

	public new static OctetString2 FromInternal(CellRangeExpression expression, bool isExplicit)
	{
		return (OctetString2)OctetString2.OctetStringFactory.Instance.CoerceExpression(expression, isExplicit);
	}

	public static OctetString2 FromSource(WritableContent source)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301958334));
		}
		// Non-null content of another type yields null rather than an exception.
		return (OctetString2)((source is OctetString2) ? source : null);
	}

	public static OctetString2 FromLenient(CellRangeExpression expression, bool isExplicit)
	{
		return (OctetString2)OctetString2.OctetStringFactory.Instance.RequireExpression(expression, isExplicit);
	}

	public override string GetString()
	{
		return TextCodec2.GetAsciiString(contents);
	}

	public byte[] GetBytes()
	{
		// Returns a copy, so callers cannot alter the stored bytes.
		return ArrayCopier.Clone(contents);
	}

	internal override IAppendable CreateReader(int encoding)
	{
		return new ByteBlockRecord(0, 18, contents);
	}

	internal override IAppendable CreateRangeReader(int encoding, int tagClass, int tagNo)
	{
		return new ByteBlockRecord(tagClass, tagNo, contents);
	}

	internal sealed override ComparableEntry CreateIterator()
	{
		return new ByteArrayValue(0, 18, contents);
	}

	internal sealed override ComparableEntry CreateRangeIterator(int tagClass, int tagNo)
	{
		return new ByteArrayValue(tagClass, tagNo, contents);
	}

	protected override bool EqualsCore(BinaryObject obj)
	{
		return obj is OctetString2 other && ArrayCopier.AreEqual(contents, other.contents);
	}

	protected override int GetHashCodeCore()
	{
		return ArrayCopier.ComputeHashCode(contents);
	}

	public static bool IsValidNumeric(string value)
	{
		foreach (char ch in value)
		{
			// Only ASCII digits and space pass; the first test rejects non-ASCII digits that
			// char.IsDigit would accept. An empty string is valid.
			if (ch > '\u007f' || (ch != ' ' && !char.IsDigit(ch)))
			{
				return false;
			}
		}
		return true;
	}

	internal static bool IsValidNumericBytes(byte[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			byte b = data[i];
			// Subtracting 48 and casting to uint turns bytes below '0' into huge values, so one
			// compare covers 48 to 57: 47 gives 4294967295 and 58 gives 10. Space (32) is allowed
			// separately.
			if (b != 32 && (uint)(b - 48) > 9u)
			{
				return false;
			}
		}
		return true;
	}

	internal static OctetString2 FromBytesUnchecked(byte[] data)
	{
		return new OctetString2(data, false);
	}

	internal sealed class OctetStringFactory : ValueAdapter
	{
		internal static readonly ValueAdapter Instance = new OctetStringFactory();

		private OctetStringFactory()
			: base(typeof(OctetString2), 18)
		{
		}
	}
}
