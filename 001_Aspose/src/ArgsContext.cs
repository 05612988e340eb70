/*
 * Holds a point in time together with its text form, built either by parsing a string against
 * exact formats chosen by its shape, or from a DateTime converted to UTC. The moment and the text
 * are fixed at construction. The encoded bytes, descriptors, equality and hash are all derived
 * from them through ToBytes, so encoded and compared forms agree. Static From* helpers turn
 * objects, byte arrays, holders and expressions into instances; the byte-array and expression
 * paths go through the nested TimeStampFactory singleton. A small immutable ByteRecord type,
 * holding an array slice with flags, sits alongside.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

internal class ArgsContext : BinaryObject
{
	/// <summary>
	/// Text exactly as supplied, or the formatted UTC string when built from a DateTime; ToBytes
	/// writes it back except for encoding 3 on parsed input.
	/// </summary>
	private readonly string timeString;

	/// <summary>
	/// True only for the DateTime constructor, whose text is already Format output, so ToBytes
	/// never needs to reformat it.
	/// </summary>
	private readonly bool fromDateTime;

	private readonly DateTime time;

	/// <summary>
	/// Null text throws ArgumentNullException. Text that Parse rejects with a FormatException,
	/// including anything shorter than 10 characters, surfaces as an ArgumentException with the
	/// original exception as its inner exception.
	/// </summary>
	public ArgsContext(string text)
	{
		this.timeString = ((text != null) ? text : throw new ArgumentNullException(StringTable.Get(-301979448)));
		this.fromDateTime = false;
		try
		{
			this.time = ArgsContext.Parse(text);
		}
		catch (FormatException innerException)
		{
			throw new ArgumentException(StringTable.Get(-301979451), StringTable.Get(-301979624), innerException);
		}
	}

	public ArgsContext(DateTime value)
	{
		// Converting before storing and formatting means a Local input and its UTC equivalent give
		// identical text and compare equal.
		value = value.ToUniversalTime();
		this.time = value;
		this.timeString = ArgsContext.Format(value);
		this.fromDateTime = true;
	}

	/// <summary>
	/// Bytes are decoded as ASCII, then go through the same parsing and checks as the string
	/// constructor.
	/// </summary>
	internal ArgsContext(byte[] bytes) : this(Encoding.ASCII.GetString(bytes))
	{
	}

	/// <summary>
	/// Null yields null rather than an exception, and an existing instance is returned as is. A
	/// stream-like value that is not itself a BinaryObject is opened and accepted only if it opens
	/// to an instance. A byte array is coerced by the factory, with IOException rewrapped as
	/// ArgumentException. Every other case, including a stream-like BinaryObject or a stream whose
	/// content is another type, ends in an ArgumentException naming the value's type.
	/// </summary>
	public static ArgsContext FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		ArgsContext context = value as ArgsContext;
		if (context != null)
		{
			return context;
		}
		IStreamBase streamBase = value as IStreamBase;
		if (streamBase != null)
		{
			if (!(value is BinaryObject))
			{
				ArgsContext opened = (object)streamBase.Open() as ArgsContext;
				if (opened != null)
				{
					return opened;
				}
			}
		}
		else
		{
			byte[] bytes = value as byte[];
			if (bytes != null)
			{
				try
				{
					return (ArgsContext)ArgsContext.TimeStampFactory.Instance.CoerceValue(bytes);
				}
				catch (IOException ex)
				{
					throw new ArgumentException(StringTable.Get(-301979627), StringTable.Get(-301979554), ex);
				}
			}
		}
		throw new ArgumentException(StringTable.Get(-301979573) + StringHelpers.GetTypeName(value), StringTable.Get(-301979219));
	}

	public static ArgsContext FromBinary(CellRangeExpression expression, bool isExplicit)
	{
		return (ArgsContext)ArgsContext.TimeStampFactory.Instance.CoerceExpression(expression, isExplicit);
	}

	/// <summary>
	/// Unlike FromObject, a null holder throws, and a holder of any other type gives null instead
	/// of an exception.
	/// </summary>
	public static ArgsContext FromHolder(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301979238));
		}
		ArgsContext context = (object)content as ArgsContext;
		if (context != null)
		{
			return context;
		}
		return null;
	}

	public static ArgsContext FromBinaryUtc(CellRangeExpression expression, bool isExplicit)
	{
		return (ArgsContext)ArgsContext.TimeStampFactory.Instance.RequireExpression(expression, isExplicit);
	}

	public string GetText()
	{
		return this.timeString;
	}

	public DateTime GetMoment()
	{
		return this.time;
	}

	/// <summary>
	/// When encoding is 3 and the instance came from text, the moment is reformatted, so a comma
	/// fraction or a numeric offset is written in the single Format layout. Every other case
	/// returns the stored text unchanged.
	/// </summary>
	internal byte[] ToBytes(int encoding)
	{
		if (encoding == 3 && !this.fromDateTime)
		{
			return Encoding.ASCII.GetBytes(ArgsContext.Format(this.time));
		}
		return Encoding.ASCII.GetBytes(this.timeString);
	}

	/// <summary>
	/// Wraps the encoded bytes with tag class 0 and tag number 24; the Span overload lets the
	/// caller choose both tag values.
	/// </summary>
	internal override IAppendable ResolveTemplate(int encoding)
	{
		return new ByteBlockRecord(0, 24, this.ToBytes(encoding));
	}

	internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNumber)
	{
		return new ByteBlockRecord(tagClass, tagNumber, this.ToBytes(encoding));
	}

	/// <summary>
	/// Descriptors always use encoding 3, so they reflect the normalised moment, not the original
	/// spelling.
	/// </summary>
	internal sealed override ComparableEntry CreateDescriptor()
	{
		return new ByteArrayValue(0, 24, this.ToBytes(3));
	}

	internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNumber)
	{
		return new ByteArrayValue(tagClass, tagNumber, this.ToBytes(3));
	}

	/// <summary>
	/// Two instances parsed from differently written text that reach the same UTC moment are equal,
	/// because the encoding-3 bytes are compared; GetHashCodeCore hashes the same bytes to stay
	/// consistent.
	/// </summary>
	protected override bool EqualsCore(BinaryObject other)
	{
		ArgsContext context = other as ArgsContext;
		return context != null && ArrayCopier.AreEqual(this.ToBytes(3), context.ToBytes(3));
	}

	protected override int GetHashCodeCore()
	{
		return ArrayCopier.ComputeHashCode(this.ToBytes(3));
	}

	internal static ArgsContext FromBytes5(byte[] bytes)
	{
		return new ArgsContext(bytes);
	}

	/// <summary>
	/// Commas become periods first, so both fraction separators match. Text ending in the
	/// string-table suffix is read as UTC, with the format chosen by total length. Otherwise a sign
	/// is looked for: none means local time; a sign at length - 5 or at length - 3 selects one of
	/// two offset format sets by length. Any other sign position or unlisted length throws
	/// FormatException. For example, a 15-character string with a sign at index 10 takes the length
	/// - 5 branch, case 15.
	/// </summary>
	private static DateTime Parse(string text)
	{
		if (text.Length < 10)
		{
			throw new FormatException();
		}
		text = text.Replace(',', '.');
		if (StringHelpers.EndsWithText(text, StringTable.Get(-301237421)))
		{
			switch (text.Length)
			{
			case 11:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979241));
			case 13:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979260));
			case 15:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979153));
			case 17:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979184));
			case 18:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979329));
			case 19:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979355));
			case 20:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979390));
			case 21:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979282));
			case 22:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301979319));
			case 23:
				return ArgsContext.ParseUtc(text, StringTable.Get(-301977941));
			default:
				throw new FormatException();
			}
		}
		else
		{
			// Starting at index max(10, length - 5) means a '-' within the first ten characters is
			// never taken as an offset sign.
			int signIndex = ArgsContext.IndexOfSign(text, Math.Max(10, text.Length - 5));
			if (signIndex < 0)
			{
				switch (text.Length)
				{
				case 10:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977964));
				case 12:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977861));
				case 14:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977880));
				case 16:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977901));
				case 17:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977916));
				case 18:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301978068));
				case 19:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301978101));
				case 20:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977999));
				case 21:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301978018));
				case 22:
					return ArgsContext.ParseLocal(text, StringTable.Get(-301977670));
				default:
					throw new FormatException();
				}
			}
			else if (signIndex == text.Length - 5)
			{
				switch (text.Length)
				{
				case 15:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977691));
				case 17:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977719));
				case 19:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977613));
				case 21:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977637));
				case 22:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977663));
				case 23:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977810));
				case 24:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977846));
				case 25:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977739));
				case 26:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301977769));
				case 27:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978448));
				default:
					throw new FormatException();
				}
			}
			else
			{
				if (signIndex != text.Length - 3)
				{
					throw new FormatException();
				}
				switch (text.Length)
				{
				case 13:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978480));
				case 15:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978491));
				case 17:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978392));
				case 19:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978415));
				case 20:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978568));
				case 21:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978586));
				case 22:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978621));
				case 23:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978513));
				case 24:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978550));
				case 25:
					return ArgsContext.ParseUtcOffset(text, StringTable.Get(-301978188));
				default:
					throw new FormatException();
				}
			}
		}
	}

	private static int IndexOfSign(string text, int startIndex)
	{
		// A '+' after startIndex wins over a '-'; the '-' search runs only when no '+' is found,
		// and -1 means neither occurs.
		int index = StringHelpers.IndexOfCharFrom(text, '+', startIndex);
		if (index < 0)
		{
			index = StringHelpers.IndexOfCharFrom(text, '-', startIndex);
		}
		return index;
	}

	private static DateTime ParseLocal(string text, string format)
	{
		// AssumeLocal without AdjustToUniversal keeps the result in local time; Format converts it
		// to UTC later.
		return DateTime.ParseExact(text, format, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeLocal);
	}

	private static DateTime ParseUtcOffset(string text, string format)
	{
		// The offset written in the text is applied, so the returned value is in UTC.
		return DateTime.ParseExact(text, format, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AdjustToUniversal);
	}

	private static DateTime ParseUtc(string text, string format)
	{
		// Text without an offset is read as UTC and returned with UTC kind.
		return DateTime.ParseExact(text, format, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
	}

	private static string Format(DateTime value)
	{
		// Single output layout, used for DateTime-built instances and for encoding 3
		// normalisation.
		return value.ToUniversalTime().ToString(StringTable.Get(-301978219), DateTimeFormatInfo.InvariantInfo);
	}

	/// <summary>
	/// Singleton adapter registered with the ArgsContext type and the number 24; FromObject,
	/// FromBinary and FromBinaryUtc use it to turn bytes and expressions into instances.
	/// </summary>
	internal sealed class TimeStampFactory : ValueAdapter
	{
		private TimeStampFactory() : base(typeof(ArgsContext), 24)
		{
		}

		internal static readonly ValueAdapter Instance = new ArgsContext.TimeStampFactory();
	}
}

/// <summary>
/// Immutable view of Length bytes starting at Offset in Data, plus a flags value; the array
/// reference is stored as given.
/// </summary>
internal sealed class ByteRecord
{
	public ByteRecord(byte[] data, int offset, int length, short flags)
	{
		this.Data = data;
		this.Offset = offset;
		this.Length = length;
		this.Flags = flags;
	}

	public readonly byte[] Data;

	public readonly int Offset;

	public readonly int Length;

	public readonly short Flags;
}
