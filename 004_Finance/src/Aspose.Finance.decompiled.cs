/*
 * Shared helpers for spreadsheet-style cell values, a loader pipeline, and byte streams. Number
 * and date comparison, numeric-text checks and value guessing feed formula evaluation and cell
 * parsing. Cell formatting is copied flag by flag between cells and styles. A length-prefixed
 * frame reader sits on a layered cipher, and a zlib-style stream object keeps input and output
 * cursors shared with whichever compression state it creates. Smaller pieces map value kinds, read
 * enum descriptions, enumerate row cells, create inline XBRL elements by local name, and parse
 * delimited number formats.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

internal sealed class NumberMath
{
	/// <summary>
	/// Entry k holds 10^-k for k from 0 to 30. AlmostEqual indexes it by a tolerance digit count
	/// and falls back to Math.Pow past the last entry.
	/// </summary>
	internal static double[] PowersOfTen;

	static NumberMath()
	{
		NumberMath.PowersOfTen = new double[31]
		{
			1.0,
			0.1,
			0.01,
			0.001,
			0.0001,
			1E-05,
			1E-06,
			1E-07,
			1E-08,
			1E-09,
			1E-10,
			1E-11,
			1E-12,
			1E-13,
			1E-14,
			1E-15,
			1E-16,
			1E-17,
			1E-18,
			1E-19,
			1E-20,
			1E-21,
			1E-22,
			1E-23,
			1E-24,
			1E-25,
			1E-26,
			1E-27,
			1E-28,
			1E-29,
			1E-30
		};
	}

	/// <summary>
	/// Compares two floating point numbers with precision.
	/// </summary>
	/// <param name="value1">The first number.</param>
	/// <param name="value2">The second number.</param>
	/// <returns>The result.</returns>
	internal static bool AlmostEqual(double value1, double value2)
	{
		// The tolerance scales with the size of value1, allowing about 14 significant digits. For
		// example, value1 = 1000 gives Log10 = 3, digits = 11 and a tolerance of 1e-11, so 1000
		// and 1000 + 1e-12 count as equal. The cast truncates toward zero, so value1 = 0.05 (Log10
		// ≈ -1.3) gives magnitude -1, digits 15 and a tolerance of 1e-15.
		double difference = Math.Abs(value1 - value2);
		// double.Epsilon is the smallest positive double, so only a zero difference passes this
		// test.
		if (difference < double.Epsilon)
		{
			return true;
		}
		if (difference < 0.0001)
		{
			int magnitude = (int)Math.Log10(Math.Abs(value1));
			int digits = 14 - magnitude;
			// digits is negative only when magnitude exceeds 14, that is when |value1| is at least
			// 1e15. Such values get no tolerance.
			if (digits >= 0)
			{
				if (digits >= NumberMath.PowersOfTen.Length)
				{
					return difference < Math.Pow(10.0, -digits);
				}
				return difference < NumberMath.PowersOfTen[digits];
			}
		}
		// Reached when the difference is 1e-4 or more, when the magnitude is too large, or when
		// the difference is NaN. Two equal infinities have a NaN difference, and this exact
		// comparison still reports them equal.
		return value1 == value2;
	}

	/// <summary>
	/// Negative powers take the reciprocal of the positive power, so Power(2, -3) = 1 / IntPower(2,
	/// 3) = 0.125. Fractional powers go to Math.Pow, and whole powers use the square-and-multiply
	/// loop in IntPower. Power(0, -1) becomes 1 / 0, which is positive infinity.
	/// </summary>
	public static double Power(double value, double power)
	{
		if (power < 0.0)
		{
			return 1.0 / NumberMath.Power(value, 0.0 - power);
		}
		int intPower = (int)power;
		if (power != (double)intPower)
		{
			return Math.Pow(value, power);
		}
		return NumberMath.IntPower(value, intPower);
	}

	/// <summary>
	/// Get the power of number.
	/// </summary>
	/// <param name="value">The number.</param>
	/// <param name="power">The power.The power must not be negative.</param>
	/// <returns>The result.</returns>
	public static double IntPower(double value, int power)
	{
		// A zero base returns 0 before the power is checked, so 0^0 yields 0 here rather than 1.
		if (value == 0.0)
		{
			return 0.0;
		}
		if (power == 0)
		{
			return 1.0;
		}
		// Square-and-multiply walks the bits of power from lowest to highest. For 3^5: bit 1 gives
		// result 3 and value 9; bit 0 leaves result at 3 and value becomes 81; bit 1 gives result
		// 243.
		double result = 1.0;
		while (power != 0)
		{
			int bit = power % 2;
			power /= 2;
			if (bit != 0)
			{
				result *= value;
			}
			value *= value;
		}
		return result;
	}

	/// <summary>
	/// Returns a FormulaErrorCode, the boolean true or the boolean false. An error on the left is
	/// returned in preference to one on the right. Doubles, dates and strings compare across types
	/// by turning dates into serial numbers in the session's date system.
	/// </summary>
	internal static object ValuesEqual(DocumentSession session, object left, object right)
	{
		if (left is FormulaErrorCode)
		{
			return left;
		}
		if (right is FormulaErrorCode)
		{
			return right;
		}
		// The outer switch picks a branch by the left operand's type. Mixed pairs are often
		// swapped so that the double branch does the actual work.
		TypeCode typeCode = Type.GetTypeCode(left.GetType());
		switch (typeCode)
		{
		case TypeCode.Double:
		{
			double number = (double)left;
			TypeCode typeCode2 = Type.GetTypeCode(right.GetType());
			switch (typeCode2)
			{
			case TypeCode.Double:
			{
				if (number == (double)right)
				{
					return true;
				}
				break;
			}
			case TypeCode.DateTime:
			{
				// Converting the date with the session's date system makes the comparison match
				// how the workbook numbers dates.
				double other = DateConverter.ToNumber((DateTime)right, session.GetContext().GetDateSystem());
				if (number == other)
				{
					return true;
				}
				break;
			}
			case TypeCode.String:
			{
				string text = (string)right;
				// A numeric string is parsed with double.Parse in the current culture. Any other
				// string is tried as a date, and a failed date parse is swallowed, so the result
				// is false.
				if (NumericText.IsNumber(text))
				{
					double other = double.Parse(text);
					if (number == other)
					{
						return true;
					}
				}
				else
				{
					try
					{
						DateTime dateTime = DateTime.Parse(text);
						double other = DateConverter.ToNumber(dateTime, session.GetContext().GetDateSystem());
						if (number == other)
						{
							return true;
						}
					}
					catch
					{
					}
				}
				break;
			}
			}
			break;
		}
		case TypeCode.DateTime:
		{
			TypeCode typeCode2 = Type.GetTypeCode(right.GetType());
			switch (typeCode2)
			{
			case TypeCode.Double:
				// Swapping the operands reuses the double-versus-date branch above.
				return NumberMath.ValuesEqual(session, right, left);
			case TypeCode.DateTime:
				if ((DateTime)left == (DateTime)right)
				{
					return true;
				}
				break;
			case TypeCode.String:
			{
				string text = (string)right;
				if (NumericText.IsNumber(text))
				{
					double other = double.Parse(text);
					// The recursion lands in the Double case of this branch, which swaps again
					// into the double branch. A date therefore equals a string holding its serial
					// number.
					return NumberMath.ValuesEqual(session, left, other);
				}
				try
				{
					DateTime dateTime = DateTime.Parse(text);
					if ((DateTime)left == dateTime)
					{
						return true;
					}
				}
				catch
				{
				}
				break;
			}
			}
			break;
		}
		case TypeCode.String:
		{
			TypeCode typeCode2 = Type.GetTypeCode(right.GetType());
			switch (typeCode2)
			{
			case TypeCode.Double:
			case TypeCode.DateTime:
				// Swapping makes a string-versus-number or string-versus-date comparison symmetric
				// with the reverse order.
				return NumberMath.ValuesEqual(session, right, left);
			case TypeCode.String:
			{
				string leftText = (string)left;
				string rightText = (string)right;
				// String == is ordinal and case-sensitive, so "abc" does not equal "ABC".
				return leftText == rightText;
			}
			}
			break;
		}
		case TypeCode.Boolean:
			// Booleans compare by their text. true equals the string "True" but not "TRUE", and it
			// does not equal the number 1.
			return left.ToString() == right.ToString();
		}
		// Every other combination returns false, including integer or decimal operands and a
		// double against a boolean.
		return false;
	}
}

internal sealed class ValueTypeMapper
{
	/// <summary>
	/// Default maps to Text just as Text does. defaultType is used only for kinds with no case
	/// here.
	/// </summary>
	internal static DataType MapValueType(CellValueKind valueKind, DataType defaultType)
	{
		CellValueKind kind = valueKind;
		switch (kind)
		{
		case CellValueKind.Default:
			return DataType.Text;
		case CellValueKind.Boolean:
			return DataType.Boolean;
		case CellValueKind.Duration:
			return DataType.Duration;
		case CellValueKind.Integer:
			return DataType.Integer;
		case CellValueKind.Double:
			return DataType.Double;
		case CellValueKind.Long:
			return DataType.Long;
		case CellValueKind.Float:
			return DataType.Float;
		case CellValueKind.Decimal:
			return DataType.Decimal;
		case CellValueKind.Uri:
			return DataType.Uri;
		case CellValueKind.Date:
			return DataType.Date;
		case CellValueKind.Text:
			return DataType.Text;
		case CellValueKind.Time:
			return DataType.Time;
		case CellValueKind.DateTime:
			return DataType.DateTime;
		default:
			return defaultType;
		}
	}
}

internal sealed class EnumDescriptions
{
	/// <summary>
	/// The private constructor keeps the class static-only.
	/// </summary>
	private EnumDescriptions()
	{
	}

	/// <summary>
	/// Returns the first DescriptionAttribute text on the enum member's field, or the member name
	/// when the member has none.
	/// </summary>
	internal static string GetDescription(Enum value)
	{
		FieldInfo field = value.GetType().GetField(value.ToString());
		DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
		if (attributes.Length > 0)
		{
			return attributes[0].Description;
		}
		return value.ToString();
	}
}

/// <summary>
/// Value holder of kind 9 whose content is an Array.
/// </summary>
internal sealed class ArrayValue : ValueBase
{
	private Array data;

	public ArrayValue()
		: base(9)
	{
	}

	public Array GetData()
	{
		return data;
	}

	public void SetData(Array value)
	{
		data = value;
	}

	public override object GetValue()
	{
		return this.GetData();
	}

	public override void SetValue(object value)
	{
		SetData((Array)value);
	}

	/// <summary>
	/// The clone receives the same Array reference, not a copy of its elements, so writes through
	/// either object are seen by both.
	/// </summary>
	public override ValueBase Clone()
	{
		ArrayValue copy = new ArrayValue();
		copy.SetData(data);
		copy.SetState(GetState());
		return copy;
	}

	/// <summary>
	/// Accepts a kind-7 ValueNode, whose ReadValue must return an Array, or another kind-9
	/// ArrayValue. Any other kind throws ArgumentOutOfRangeException. The state is copied first, so
	/// it has already changed when that exception is thrown.
	/// </summary>
	public override ValueBase CopyFrom(ValueBase other)
	{
		SetState(other.GetState());
		switch (other.GetKind())
		{
		case 7:
			SetData((Array)((ValueNode)other).ReadValue());
			break;
		case 9:
			SetData(((ArrayValue)other).GetData());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}

internal sealed class LengthThenOrdinalComparer : IComparer
{
	/// <summary>
	/// Shorter strings sort first, so "B" precedes "AA". Strings of equal length compare ordinally
	/// after upper-casing, so "ab" and "AB" compare as equal.
	/// </summary>
	int IComparer.Compare(object x, object y)
	{
		string text = x as string;
		string text2 = y as string;
		int result = text.Length.CompareTo(text2.Length);
		if (result == 0)
		{
			return string.CompareOrdinal(text.ToUpper(), text2.ToUpper());
		}
		return result;
	}
}

/// <summary>
/// Pairs a position with a ContextEntry. Each overload without an argument reads a field, and each
/// overload with an argument replaces it.
/// </summary>
internal sealed class IndexedItem
{
	private int index;

	private ContextEntry item;

	public IndexedItem(int index, ContextEntry item)
	{
		this.index = index;
		this.item = item;
	}

	public int Index()
	{
		return index;
	}

	public void Index(int value)
	{
		index = value;
	}

	public ContextEntry Item()
	{
		return item;
	}

	public void Item(ContextEntry value)
	{
		item = value;
	}
}

/// <summary>
/// Walks a row's cells by position. The cell count is read again on every call, so changes to the
/// row during enumeration move the end.
/// </summary>
internal sealed class CollectionEnumerator : IEnumerator
{
	private SheetRow row;

	private int position = -1;

	public object Current
	{
		get
		{
			// Current returns null rather than throwing before the first MoveNext, after the end,
			// and after Reset.
			if (position < 0 || position >= row.GetCellCount())
			{
				return null;
			}
			return row.GetCell(position);
		}
	}

	internal CollectionEnumerator(SheetRow row)
	{
		this.row = row;
		position = -1;
	}

	public bool MoveNext()
	{
		position++;
		return position < row.GetCellCount();
	}

	public void Reset()
	{
		position = -1;
	}
}

internal sealed class DocumentLoader
{
	private ArchiveSession archive;

	/// <summary>
	/// Both constructors check the session's sheet collection with ValidateActive before building
	/// the archive session. One supplies a stream and the other a path.
	/// </summary>
	internal DocumentLoader(DocumentSession session, Stream stream, string name, ColumnSettings settings)
	{
		SheetCollection items = session.GetItems();
		items.ValidateActive();
		archive = new ArchiveSession(session, null, name, stream, settings);
	}

	internal DocumentLoader(DocumentSession session, string path, string name, ColumnSettings settings)
	{
		SheetCollection items = session.GetItems();
		items.ValidateActive();
		archive = new ArchiveSession(session, path, name, null, settings);
	}

	internal void Run()
	{
		SummaryWriter summaryWriter = new SummaryWriter(archive);
		summaryWriter.Write();
		// With no selected entry only the summary is written and the rest of the export
		// is skipped.
		if (archive.selectedEntries.Count < 1)
		{
			return;
		}
		// The report and module dump are written only when more than one entry is selected. The
		// command writer is closed in finally even if the dump throws.
		if (archive.selectedEntries.Count > 1)
		{
			ReportWriter2 reportWriter = new ReportWriter2(archive);
			reportWriter.WriteReport();
			CommandWriter writer = null;
			try
			{
				writer = archive.GetIndexPath();
				ModuleDumper dumper = new ModuleDumper(archive);
				dumper.WriteModule(writer);
			}
			finally
			{
				writer?.Close();
			}
		}
		// Each selected entry is exported by its index in the selection.
		for (int i = 0; i < archive.selectedEntries.Count; i++)
		{
			SheetExporter exporter = new SheetExporter(archive, i);
			exporter.Export();
		}
		// Commands run after all exports and only when at least one entry was selected.
		CommandRunner runner = new CommandRunner(archive);
		runner.Execute();
	}
}

/// <summary>
/// Exception for parse failures. The protected constructor restores an instance from serialized
/// data.
/// </summary>
[Guid("ebc25cf6-9120-4283-b972-0e5520d00008")]
internal sealed class ParseException : ReportProcessingException
{
	public ParseException()
	{
	}

	public ParseException(string message)
		: base(message)
	{
	}

	protected ParseException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}

/// <summary>
/// Reads frames made of a 4-byte little-endian-read length prefix followed by a body. The whole
/// frame, prefix included, is passed through the cipher's Transform.
/// </summary>
internal sealed class LengthPrefixedStream : LayeredCipher
{
	public LengthPrefixedStream(byte[] key, long seed)
		: base(key, seed)
	{
	}

	public byte[] ReadFrame(CustomStream stream, DataBlock block)
	{
		// The 4-byte header is transformed on its own first, only to learn the payload length and
		// from it how many more bytes to read.
		byte[] header = new byte[4];
		ReadFully(stream, header, 0, header.Length);
		int length = LayeredCipher.ReadInt32(Transform(header, false), 0);
		if (length < 0)
		{
			throw new InvalidDataException();
		}
		// The padded length must at least cover the 4-byte header plus the payload, or the frame
		// is rejected as invalid data.
		int paddedLength = LayeredCipher.PaddedLength(length);
		if (paddedLength < 4 || paddedLength - 4 < length)
		{
			throw new InvalidDataException();
		}
		int count = paddedLength - 4;
		// The body buffer reserves its first 4 bytes, and the raw header is copied into them. The
		// frame is then transformed as one contiguous block, as it was written.
		byte[] frame = ReadFrameBody(stream, count);
		Buffer.BlockCopy(header, 0, frame, 0, 4);
		byte[] decoded = Transform(frame, false);
		// The decoded frame must hold the 4-byte prefix plus length bytes. Only the payload after
		// the prefix is returned.
		if (decoded == null || decoded.Length - 4 < length)
		{
			throw new InvalidDataException();
		}
		byte[] result = new byte[length];
		Buffer.BlockCopy(decoded, 4, result, 0, length);
		return result;
	}

	/// <summary>
	/// Decodes a complete frame already held in memory. The length prefix is read from the
	/// transformed bytes and must fit in what follows it.
	/// </summary>
	public byte[] Decode(byte[] data)
	{
		byte[] decoded = Transform(data, false);
		int length = LayeredCipher.ReadInt32(decoded, 0);
		if (length < 0 || length > decoded.Length - 4)
		{
			throw new InvalidDataException();
		}
		byte[] result = new byte[length];
		Buffer.BlockCopy(decoded, 4, result, 0, length);
		return result;
	}

	private static byte[] ReadFrameBody(CustomStream stream, int count)
	{
		// The stream starts with 4 zero bytes as the slot for the header, and writing begins after
		// them.
		MemoryStream body = new MemoryStream();
		body.SetLength(4);
		body.Position = 4;
		// Reads in chunks of at most 81920 bytes. A stream that ends before count bytes arrive
		// raises EndOfStreamException. A count of 0 skips the loop and returns just the 4-byte
		// slot.
		byte[] chunk = new byte[Math.Min(count, 81920)];
		int remaining = count;
		while (remaining > 0)
		{
			int read = stream.Read(chunk, 0, Math.Min(chunk.Length, remaining));
			if (read <= 0)
			{
				throw new EndOfStreamException();
			}
			body.Write(chunk, 0, read);
			remaining -= read;
		}
		return body.ToArray();
	}

	/// <summary>
	/// A null count means fill from offset to the end of the buffer. Reading stops when the stream
	/// returns zero bytes.
	/// </summary>
	private static void ReadFully(CustomStream stream, byte[] buffer, int offset, int? count)
	{
		int remaining = count ?? (buffer.Length - offset);
		int read;
		while ((read = stream.Read(buffer, offset, remaining)) > 0)
		{
			offset += read;
			remaining -= read;
		}
	}
}

[ClassInterface(ClassInterfaceType.AutoDispatch)]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
[ComVisible(true)]
internal sealed class ZlibStream
{
	/// <summary>
	/// Input side: bytes are taken from InputBuffer starting at NextIn, with AvailIn bytes left and
	/// TotalIn counting all bytes consumed.
	/// </summary>
	public byte[] InputBuffer = null;

	public int NextIn = 0;

	public int AvailIn = 0;

	public long TotalIn = 0L;

	/// <summary>
	/// Output side: bytes go into OutputBuffer at NextOut, with AvailOut bytes of room left and
	/// TotalOut counting all bytes produced.
	/// </summary>
	public byte[] OutputBuffer = null;

	public int NextOut = 0;

	public int AvailOut = 0;

	public long TotalOut = 0L;

	public string Message = null;

	/// <summary>
	/// At most one of State and Codec is created. Starting one while the other exists throws.
	/// </summary>
	internal DeflateState State = null;

	internal DecoderState Codec = null;

	/// <summary>
	/// Running checksum over the bytes consumed by Read when the state reports that it uses a
	/// checksum.
	/// </summary>
	internal uint Adler = 0u;

	public ByteSource Level = ByteSource.Default;

	public int WindowBits = 15;

	public CompressionSettings Dictionary = null;

	public ZlibStream()
	{
	}

	/// <summary>
	/// Compress creates a DeflateState with a header through InitializeRaw. Decompress creates a
	/// DecoderState with the current WindowBits. Any other mode, or a nonzero initialisation
	/// result, throws.
	/// </summary>
	public ZlibStream(Codec mode)
	{
		if (mode != global::Codec.Compress)
		{
			if (mode != global::Codec.Decompress)
			{
				throw new ReportFormatException(StringTable2.Get(1901461183));
			}
			if (InitializeDefault() != 0)
			{
				throw new ReportFormatException(StringTable2.Get(1901461144));
			}
		}
		else if (InitializeRaw() != 0)
		{
			throw new ReportFormatException(StringTable2.Get(1901461237));
		}
	}

	public int GetAdler()
	{
		// The unsigned checksum is cast to int, so values above int.MaxValue come back negative
		// under the default unchecked context.
		return (int)Adler;
	}

	public int InitializeDefault()
	{
		return Initialize(WindowBits);
	}

	public int Initialize(bool expectHeader)
	{
		return Initialize(WindowBits, expectHeader);
	}

	public int Initialize(int windowBits)
	{
		WindowBits = windowBits;
		return Initialize(windowBits, true);
	}

	/// <summary>
	/// Throws if a DeflateState exists. Otherwise it creates a fresh DecoderState and returns that
	/// state's initialisation code.
	/// </summary>
	public int Initialize(int windowBits, bool expectHeader)
	{
		WindowBits = windowBits;
		if (State != null)
		{
			throw new ReportFormatException(StringTable2.Get(1901461087));
		}
		Codec = new DecoderState(expectHeader);
		return Codec.Initialize(this, windowBits);
	}

	/// <summary>
	/// Deflate, EndCodec and FlushCodec all need a Codec. After EndCodec clears it, each of them
	/// throws until Codec is initialised again.
	/// </summary>
	public int Deflate(FlushMode flush)
	{
		if (Codec == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901461005));
		}
		return Codec.Process(flush);
	}

	public int EndCodec()
	{
		if (Codec == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901461005));
		}
		int result = Codec.End();
		Codec = null;
		return result;
	}

	public int FlushCodec()
	{
		if (Codec == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901461005));
		}
		return Codec.Sync();
	}

	public int InitializeRaw()
	{
		return StartDeflate(true);
	}

	public int Initialize(ByteSource level)
	{
		Level = level;
		return StartDeflate(true);
	}

	public int Initialize(ByteSource level, bool wantHeader)
	{
		Level = level;
		return StartDeflate(wantHeader);
	}

	public int Initialize(ByteSource level, int windowBits)
	{
		Level = level;
		WindowBits = windowBits;
		return StartDeflate(true);
	}

	public int Initialize(ByteSource level, int windowBits, bool wantHeader)
	{
		Level = level;
		WindowBits = windowBits;
		return StartDeflate(wantHeader);
	}

	/// <summary>
	/// The header flag is set before Initialize so that the state sees it when it starts. Level,
	/// WindowBits and Dictionary are read from this object's fields at this point.
	/// </summary>
	private int StartDeflate(bool wantHeader)
	{
		if (Codec != null)
		{
			throw new ReportFormatException(StringTable2.Get(1901461029));
		}
		State = new DeflateState();
		State.SetHeaderEnabled(wantHeader);
		return State.Initialize(this, Level, WindowBits, Dictionary);
	}

	/// <summary>
	/// Inflate, End, Finish and the parameter overload of Initialize all need a DeflateState. End
	/// only drops the state and always returns 0.
	/// </summary>
	public int Inflate(FlushMode flush)
	{
		if (State == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901460883));
		}
		return State.Process(flush);
	}

	public int End()
	{
		if (State == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901460883));
		}
		State = null;
		return 0;
	}

	public void Finish()
	{
		if (State == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901460883));
		}
		State.Finish();
	}

	public int Initialize(ByteSource level, CompressionSettings settings)
	{
		if (State == null)
		{
			throw new ReportFormatException(StringTable2.Get(1901460883));
		}
		return State.SetParameters(level, settings);
	}

	/// <summary>
	/// The dictionary goes to the Codec if one exists, otherwise to the State. With neither, it
	/// throws.
	/// </summary>
	public int Write(byte[] dictionary)
	{
		if (Codec != null)
		{
			return Codec.SetDictionary(dictionary);
		}
		if (State != null)
		{
			return State.SetDictionary(dictionary);
		}
		throw new ReportFormatException(StringTable2.Get(1901460875));
	}

	/// <summary>
	/// Moves as many pending bytes from the state as fit in the output. For example, with 10
	/// pending and AvailOut 4, 4 bytes are copied and 6 stay pending. Once the pending count
	/// reaches 0, NextPending returns to 0 so new pending data starts at the front of the buffer.
	/// </summary>
	internal void CopyPending()
	{
		int length = State.PendingCount;
		if (length > AvailOut)
		{
			length = AvailOut;
		}
		if (length != 0)
		{
			// The bounds are checked before BlockCopy so that a bad cursor raises this format
			// exception instead of an argument exception.
			if (State.Pending.Length <= State.NextPending || OutputBuffer.Length <= NextOut || State.Pending.Length < State.NextPending + length || OutputBuffer.Length < NextOut + length)
			{
				throw new ReportFormatException(string.Format(StringTable2.Get(1901460908), State.Pending.Length, State.PendingCount));
			}
			Buffer.BlockCopy(State.Pending, State.NextPending, OutputBuffer, NextOut, length);
			NextOut += length;
			State.NextPending += length;
			TotalOut += length;
			AvailOut -= length;
			State.PendingCount -= length;
			if (State.PendingCount == 0)
			{
				State.NextPending = 0;
			}
		}
	}

	/// <summary>
	/// Copies up to size bytes from the input cursor into buffer and advances the input counters.
	/// For example, AvailIn 100 and size 30 copy 30 bytes and leave 70. The checksum is updated
	/// over exactly the bytes consumed. A DeflateState must exist here.
	/// </summary>
	internal int Read(byte[] buffer, int start, int size)
	{
		int length = AvailIn;
		if (length > size)
		{
			length = size;
		}
		if (length == 0)
		{
			return 0;
		}
		AvailIn -= length;
		if (State.UsesChecksum())
		{
			Adler = ChecksumCalculator.Update(Adler, InputBuffer, NextIn, length);
		}
		Buffer.BlockCopy(InputBuffer, NextIn, buffer, start, length);
		NextIn += length;
		TotalIn += length;
		return length;
	}
}

internal sealed class NumericText
{
	/// <summary>
	/// Case-insensitive test of the input against a table pattern. ContainsMatch below searches
	/// with a different pattern and is case-sensitive.
	/// </summary>
	internal static bool MatchesPattern(string input)
	{
		return Regex.IsMatch(input, StringTable2.Get(1901521529), RegexOptions.IgnoreCase);
	}

	internal static bool ContainsMatch(string input)
	{
		if (Regex.Match(input, StringTable2.Get(1901521312)).Success)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks whether the input is a number.
	/// </summary>
	/// <param name="input">The input</param>
	/// <returns>The result, if the input a number then return true otherwise false.</returns>
	public static bool IsNumericText(string input)
	{
		if (input == null || input == string.Empty)
		{
			return false;
		}
		input = input.Trim();
		if (input.Length == 0)
		{
			return false;
		}
		int decimalCount = 0;
		int exponentCount = 0;
		bool result = false;
		char decimalSeparator = CultureHelper2.CurrentCulture().NumberFormat.NumberDecimalSeparator[0];
		for (int i = 0; i < input.Length; i++)
		{
			if (input[i] >= '0' && input[i] <= '9')
			{
				// A digit must appear somewhere, so strings built only of signs and separators
				// return false.
				result = true;
			}
			else
			{
				if (input[i] == decimalSeparator || input[i] == '.')
				{
					decimalCount++;
					if (decimalCount > 1 || input.Length == 1)
					{
						return false;
					}
					continue;
				}
				switch (input[i])
				{
				case '+':
				case '-':
					if (i != 0 || input.Length == 1)
					{
						return false;
					}
					break;
				case 'e':
				case 'E':
				{
					if (input.Length == 1 || i == 0 || i + 1 >= input.Length)
					{
						return false;
					}
					switch (input[i + 1])
					{
					default:
						return false;
					case '+':
					case '-':
						if (i + 2 >= input.Length || !char.IsDigit(input[i + 2]))
						{
							return false;
						}
						break;
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						break;
					}
					exponentCount++;
					if (exponentCount > 1)
					{
						return false;
					}
					// The exponent's next character, a digit or a sign, has been validated
					// already, so it is skipped.
					i++;
					break;
				}
				default:
					// Once a decimal point has been seen, any other character, a group separator
					// included, rejects the string.
					if (decimalCount != 0)
					{
						return false;
					}
					if (input[i] == CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0])
					{
						if (i + 3 >= input.Length)
						{
							return false;
						}
						for (int j = 0; j < 3; j++)
						{
							if (!char.IsDigit(input[i + 1 + j]))
							{
								return false;
							}
						}
						// The three digits after a group separator are skipped. They do not set
						// result, so ",123" still fails.
						i += 3;
						break;
					}
					return false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Checks whether the input is a normal number.
	/// </summary>
	/// <param name="input">The input</param>
	/// <returns> True if the input is normal number format, otherwise false.</returns>
	internal static bool IsNumber(string input)
	{
		if (input == null || input == string.Empty)
		{
			return false;
		}
		input = input.Trim();
		if (input.Length == 0)
		{
			return false;
		}
		int decimalCount = 0;
		int exponentCount = 0;
		bool result = false;
		char decimalSeparator = CultureHelper2.CurrentCulture().NumberFormat.NumberDecimalSeparator[0];
		_ = CultureHelper2.CurrentCulture().NumberFormat.NumberGroupSeparator[0];
		for (int i = 0; i < input.Length; i++)
		{
			if (input[i] >= '0' && input[i] <= '9')
			{
				result = true;
			}
			else
			{
				if (input[i] == decimalSeparator)
				{
					decimalCount++;
					if (decimalCount > 1 || input.Length == 1)
					{
						return false;
					}
					continue;
				}
				switch (input[i])
				{
				case '+':
				case '-':
					if (i != 0 || input.Length == 1)
					{
						return false;
					}
					break;
				case 'E':
					// The 'E' must follow at least one character and leave room for a sign and one
					// more character after it.
					if (input.Length == 1 || i == 0 || i > input.Length - 3)
					{
						return false;
					}
					if (input[i + 1] != '+' && input[i + 1] != '-')
					{
						return false;
					}
					exponentCount++;
					if (exponentCount > 1)
					{
						return false;
					}
					i++;
					break;
				default:
					if (input[i] != CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0])
					{
						return false;
					}
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copy range.
	/// </summary>
	/// <param name="source">The source range</param>
	/// <param name="destination">The range need be copied to.</param>
	/// <param name="flags">The flag identifies which items need be set.</param>
	internal static void CopyFormatting(Cell2 source, Cell2 destination, FlagSet2 flags)
	{
		// Option01 stands for copying everything. It is replaced by a set with options 02 and 09
		// and all of 18 through 28. Options 02 and 09 copy whole groups, so the per-item options
		// 03 to 08 and 10 to 17 are not needed.
		if (flags.GetOption01())
		{
			flags = new FlagSet2();
			flags.SetOption02(true);
			flags.SetOption09(true);
			flags.SetOption26(true);
			flags.SetOption28(true);
			flags.SetOption19(true);
			flags.SetOption21(true);
			flags.SetOption27(true);
			flags.SetOption18(true);
			flags.SetOption22(true);
			flags.SetOption24(true);
			flags.SetOption25(true);
			flags.SetOption20(true);
			flags.SetOption23(true);
		}
		// Option02 copies the whole Validation object. Otherwise options 03 to 08 each copy line
		// style and color for one edge: left, right, top, bottom, diagonal down and diagonal up.
		if (flags.GetOption02())
		{
			destination.Validation().CopyFrom(source.Validation());
		}
		else
		{
			if (flags.GetOption03())
			{
				destination.Validation()[BorderIndex.Left].Apply(source.Validation()[BorderIndex.Left].LineStyle());
				destination.Validation()[BorderIndex.Left].Apply(source.Validation()[BorderIndex.Left].GetColor());
			}
			if (flags.GetOption04())
			{
				destination.Validation()[BorderIndex.Right].Apply(source.Validation()[BorderIndex.Right].LineStyle());
				destination.Validation()[BorderIndex.Right].Apply(source.Validation()[BorderIndex.Right].GetColor());
			}
			if (flags.GetOption05())
			{
				destination.Validation()[BorderIndex.Top].Apply(source.Validation()[BorderIndex.Top].LineStyle());
				destination.Validation()[BorderIndex.Top].Apply(source.Validation()[BorderIndex.Top].GetColor());
			}
			if (flags.GetOption06())
			{
				destination.Validation()[BorderIndex.Bottom].Apply(source.Validation()[BorderIndex.Bottom].LineStyle());
				destination.Validation()[BorderIndex.Bottom].Apply(source.Validation()[BorderIndex.Bottom].GetColor());
			}
			if (flags.GetOption07())
			{
				destination.Validation()[BorderIndex.DiagonalDown].Apply(source.Validation()[BorderIndex.DiagonalDown].LineStyle());
				destination.Validation()[BorderIndex.DiagonalDown].Apply(source.Validation()[BorderIndex.DiagonalDown].GetColor());
			}
			if (flags.GetOption08())
			{
				destination.Validation()[BorderIndex.DiagonalUp].Apply(source.Validation()[BorderIndex.DiagonalUp].LineStyle());
				destination.Validation()[BorderIndex.DiagonalUp].Apply(source.Validation()[BorderIndex.DiagonalUp].GetColor());
			}
		}
		// Option09 copies all annotations at once. Otherwise options 10 to 17 copy single
		// annotation properties.
		if (flags.GetOption09())
		{
			destination.Annotations().CopyFrom(source.Annotations());
		}
		else
		{
			if (flags.GetOption13())
			{
				destination.Annotations().SetBold(source.Annotations().IsBold());
			}
			if (flags.GetOption12())
			{
				destination.Annotations().SetColor(source.Annotations().GetColor());
			}
			if (flags.GetOption14())
			{
				destination.Annotations().SetStrikethrough(source.Annotations().IsStrikethrough());
			}
			if (flags.GetOption11())
			{
				// The font name and the underline are set together in one call, so one option
				// carries both values.
				destination.Annotations().SetFontNameWithUnderline(source.Annotations().GetFontName(), source.Annotations().GetUnderline());
			}
			if (flags.GetOption17())
			{
				destination.Annotations().SetScriptMode(source.Annotations().GetScriptMode());
			}
			if (flags.GetOption10())
			{
				destination.Annotations().SetWidthChars(source.Annotations().GetWidthChars());
			}
			if (flags.GetOption16())
			{
				destination.Annotations().SetShadow(source.Annotations().IsShadow());
			}
			if (flags.GetOption15())
			{
				destination.Annotations().SetFamily(source.Annotations().GetFamily());
			}
		}
		if (flags.GetOption18())
		{
			// A source with a non-empty formula passes its formula. Only when the formula is null
			// or empty is the format code copied instead.
			if (source.GetFormula() == null || source.GetFormula() == string.Empty)
			{
				destination.SetFormatCode(source.GetFormatCode());
			}
			else
			{
				destination.SetFormula(source.GetFormula());
			}
		}
		if (flags.GetOption19())
		{
			destination.SetPatternType(source.GetPatternType());
		}
		if (flags.GetOption20())
		{
			destination.SetHorizontalAlign(source.GetHorizontalAlign());
		}
		if (flags.GetOption21())
		{
			destination.SetLevelRaw(source.GetLevel());
		}
		if (flags.GetOption22())
		{
			destination.SetRotation(source.GetRotation());
		}
		if (flags.GetOption23())
		{
			destination.SetShrinkToFit(source.IsShrinkToFit());
		}
		if (flags.GetOption24())
		{
			destination.SetItalic(source.IsItalic());
		}
		if (flags.GetOption25())
		{
			destination.SetIndentMode(source.GetIndentMode());
		}
		if (flags.GetOption26())
		{
			// Background, foreground and kind are copied together under the single option 26.
			destination.BackgroundColor(source.BackgroundColor());
			destination.ForegroundColor(source.ForegroundColor());
			destination.Kind(source.Kind());
		}
		if (flags.GetOption27())
		{
			destination.SetWrapped(source.IsWrapped());
		}
		if (flags.GetOption28())
		{
			destination.SetUnderlined(source.IsUnderlined());
		}
	}

	/// <summary>
	/// Copy style .
	/// </summary>
	/// <param name="source">Source range</param>
	/// <param name="style">The style which receives the values.</param>
	/// <param name="flags">The flag identifies which items need be set.</param>
	internal static void CopyFormattingTo(Cell2 source, CellStyle style, FlagSet2 flags)
	{
		if (flags.GetOption09() || flags.GetOption01())
		{
			style.CopyFrom(source.Annotations());
			return;
		}
		if (flags.GetOption13())
		{
			style.SetBold(source.Annotations().IsBold());
		}
		if (flags.GetOption12())
		{
			style.SetColor(source.Annotations().GetColor());
		}
		if (flags.GetOption14())
		{
			style.SetStrikethrough(source.Annotations().IsStrikethrough());
		}
		if (flags.GetOption11())
		{
			style.SetFontNameQuiet(source.Annotations().GetFontName());
		}
		if (flags.GetOption17())
		{
			style.SetScriptMode(source.Annotations().GetScriptMode());
		}
		if (flags.GetOption10())
		{
			style.SetWidthChars(source.Annotations().GetWidthChars());
		}
		if (flags.GetOption16())
		{
			style.SetShadow(source.Annotations().IsShadow());
		}
		if (flags.GetOption15())
		{
			style.SetFamily(source.Annotations().GetFamily());
		}
	}

	internal static void CheckRowIndex(int row)
	{
		// Indexes are zero-based, so rows run 0 to 1048575 (1,048,576 rows) and columns 0 to 16383
		// (16,384 columns).
		if (row < 0 || row > 1048575)
		{
			throw new ArgumentException(StringTable2.Get(1901521217));
		}
	}

	internal static void CheckColumnIndex(int column)
	{
		if (column < 0 || column > 16383)
		{
			throw new ArgumentException(StringTable2.Get(1901521272));
		}
	}

	internal static void CheckCellIndex(int row, int column)
	{
		if (row < 0 || row > 1048575)
		{
			throw new ArgumentException(StringTable2.Get(1901521217));
		}
		if (column < 0 || column > 16383)
		{
			throw new ArgumentException(StringTable2.Get(1901521272));
		}
	}

	internal static void CheckRangeIndex(int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		// The bounds are checked in order: first row, first column, last row, last column, each
		// with its own message. The last row and column may not come before the first ones.
		if (firstRow < 0 || firstRow > 1048575)
		{
			throw new ArgumentException(StringTable2.Get(1901521172));
		}
		if (firstColumn < 0 || firstColumn > 16383)
		{
			throw new ArgumentException(StringTable2.Get(1901521205));
		}
		if (lastRow < 0 || lastRow > 1048575 || lastRow < firstRow)
		{
			throw new ArgumentException(StringTable2.Get(1901521111));
		}
		if (lastColumn < 0 || lastColumn > 16383 || lastColumn < firstColumn)
		{
			throw new ArgumentException(StringTable2.Get(1901521138));
		}
	}

	/// <summary>
	/// Guess a value's type.
	/// </summary>
	/// <param name="value">The string value.</param>
	/// <returns>The object.</returns>
	internal static object ParseValue(string value)
	{
		if (IsNumericText(value))
		{
			return double.Parse(value);
		}
		string number = null;
		if (value.Length == 0)
		{
			return null;
		}
		// Empty input returns null before value[0] is read.
		switch (value[0])
		{
		// A leading full-width yen, dollar, full-width pound or euro sign is stripped, as is a
		// trailing euro sign. For example, "$12.50" gives 12.5 and "12€" gives 12.
		case '￥':
		case '$':
		case '￡':
		case '€':
			number = value.Substring(1);
			break;
		default:
			if (value[value.Length - 1] == '€')
			{
				number = value.Substring(0, value.Length - 1);
			}
			break;
		}
		if (number != null)
		{
			if (IsNumericText(number))
			{
				return double.Parse(number);
			}
		}
		// Only text matching the date pattern is parsed as a date. A parse failure returns null
		// instead of throwing.
		if (Regex.IsMatch(value, StringTable2.Get(1901521042), RegexOptions.IgnoreCase))
		{
			try
			{
				return DateTime.Parse(value).ToOADate();
			}
			catch
			{
				return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Checks whether the collection contains an item with the given name, ignoring case.
	/// </summary>
	/// <param name="collection">The collection.</param>
	/// <param name="name">The name</param>
	/// <returns>If the collection contains an item which its name is the giving name.</returns>
	internal static bool ContainsName(SheetCollection collection, string name)
	{
		// Both sides are upper-cased with the current culture before comparison, so "Sheet1"
		// matches "SHEET1".
		name = name.ToUpper();
		for (int i = 0; i < collection.Count; i++)
		{
			if (collection[i].GetName().ToUpper() == name)
			{
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// Pairs a long with a text label. Each overload without an argument reads a field, and each
/// overload with an argument replaces it.
/// </summary>
internal sealed class TaggedValue
{
	private long number = 0L;

	private string label = null;

	public TaggedValue()
	{
	}

	public long Number()
	{
		return number;
	}

	public void Number(long value)
	{
		number = value;
	}

	public string Label()
	{
		return label;
	}

	public void Label(string value)
	{
		label = value;
	}
}

internal sealed class CellStyleInfo
{
	internal string Prefix;

	internal string Suffix;

	internal int Rotation;

	internal bool Underlined;

	internal int Indent;

	internal bool Strike;

	internal AlignmentKind Alignment;

	internal DataKind Fill;

	internal DataKind Border;

	internal CellStyleInfo()
	{
		Prefix = null;
		Suffix = null;
		Rotation = 0;
		Underlined = false;
		Indent = 0;
		Strike = false;
	}

	/// <summary>
	/// Indent, Fill and Border are not compared, so two infos that differ only in those count as
	/// the same.
	/// </summary>
	internal bool SameAs(CellStyleInfo other)
	{
		return Prefix == other.Prefix && Suffix == other.Suffix && Underlined == other.Underlined && Strike == other.Strike && Rotation == other.Rotation && Alignment == other.Alignment;
	}

	internal static CellStyleInfo FromCell(Cell2 cell)
	{
		// A cell that is not itself modified takes its modified flag from the linked shared cell.
		// This happens only when the shared index lies strictly between 0 and the link count, so
		// index 0 is never followed.
		bool modified = cell.IsModified();
		if (!modified && cell.GetSharedIndex() > 0 && cell.GetSharedIndex() < cell.Sheet().GetLinks().Count)
		{
			Cell2 shared = cell.Sheet().GetLinks()[cell.GetSharedIndex()];
			modified = shared.IsModified();
		}
		// Returns null when neither the cell nor its shared cell is modified.
		if (modified)
		{
			CellStyleInfo info = new CellStyleInfo();
			if (cell.HasProperty(ChangeKind.Prefix))
			{
				info.Prefix = NumberFormatter.GetPrefix(cell.GetPatternType());
			}
			if (cell.HasProperty(ChangeKind.Suffix))
			{
				info.Suffix = NumberFormatter.GetSuffix(cell.GetHorizontalAlign());
			}
			int rotation = cell.GetRotation();
			if (rotation >= 0)
			{
				info.Rotation = rotation;
			}
			else
			{
				// Negative rotations map to 90 minus the value, so -45 becomes 135, while 0 to 90
				// stay as they are.
				info.Rotation = 90 - rotation;
			}
			// Underlined is filled from IsShrinkToFit and Strike from IsItalic, as the code reads
			// them.
			info.Underlined = cell.IsShrinkToFit();
			info.Indent = cell.GetLevel();
			info.Strike = cell.IsItalic();
			info.Alignment = cell.GetIndentMode();
			info.Fill = cell.GetPatternType();
			info.Border = cell.GetHorizontalAlign();
			return info;
		}
		return null;
	}
}

internal sealed class InlineXbrlElementFactory
{
	/// <summary>
	/// Maps an inline XBRL local name to its element class using exact, case-sensitive matches. Any
	/// other name gets a generic element that keeps the local name, with 0 as its last argument.
	/// </summary>
	public Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlElement Create(Aspose.Finance.Xbrl.Dom.Document document, string localName, string namespaceUri)
	{
		string text = localName;
		Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlElement result = null;
		if (text.Equals(XbrlNames.Continuation))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlContinuationElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Exclude))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlExcludeElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Footnote))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlFootnoteElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Fraction))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlFractionElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Header))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlHeaderElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.NonFraction))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlNonFractionElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.NonNumeric))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlNonNumericElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Tuple))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlTupleElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.References))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlReferencesElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Resources))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlResourcesElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Hidden))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlHiddenElement(document, namespaceUri);
		}
		else if (text.Equals(XbrlNames.Relationship))
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlRelationshipElement(document, namespaceUri);
		}
		else
		{
			result = new Aspose.Finance.Xbrl.Dom.Inline.InlineXbrlElement(document, text, namespaceUri, 0);
		}
		return result;
	}
}

internal sealed class DebugTrace
{
	/// <summary>
	/// Calls are kept only in builds that define DEBUG, and the body does nothing either way.
	/// </summary>
	[Conditional("DEBUG")]
	public static void Trace(string message)
	{
	}
}

internal sealed class DelimitedFieldParser : NumberFormatBase
{
	/// <summary>
	/// Decimal count taken from the parse state in ParseSection. ScaleValue relies on ParseSection
	/// having set it first.
	/// </summary>
	private int digits;

	/// <summary>
	/// Separator character read from the format settings. It is reloaded on Release so that a
	/// reused parser follows new settings.
	/// </summary>
	private char separator;

	internal DelimitedFieldParser(ColorParser parser, string format)
		: base(parser, format)
	{
		LoadSeparator(source.GetHost());
	}

	protected override double ScaleValue(double value)
	{
		// Zero returns at once. Any other value is rounded away from zero to the stored number of
		// decimals.
		if (value == 0.0)
		{
			return 0.0;
		}
		return DoubleMath.RoundAwayFromZero(value, digits);
	}

	protected override char[] ApplyPositions(char[] chars, int[] positions, int[] lengths)
	{
		// Records the first separator found in slot 1 of the arrays with length 1. If there is no
		// separator, the arrays are left unchanged.
		for (int i = 0; i < chars.Length; i++)
		{
			if (chars[i] == separator)
			{
				positions[1] = i;
				lengths[1] = 1;
				break;
			}
		}
		return chars;
	}

	protected override void ParseSection(char[] chars, int start, int end, ParseState2 state, SegmentWriter writer)
	{
		digits = state.GetDecimals();
		// A marker of -1 means no position was set. ParseToken returns the index of the next
		// token, and the loop runs until the section end.
		state.SetMarker(-1);
		while (start < end)
		{
			start = ParseToken(chars, start, end, state, writer);
		}
		// With no marker the group closes at the end of the output text. Otherwise it closes just
		// after the marked position.
		if (state.GetMarker() < 0)
		{
			writer.CloseGroup(true, writer.GetOutputText().Length);
		}
		else
		{
			writer.CloseGroup(false, state.GetMarker() + 1);
		}
	}

	private void LoadSeparator(FormatSettings settings)
	{
		separator = settings.GetFormatInfo().GetSeparator();
	}

	public override void Release(FormatSettings settings)
	{
		// The base settings are released first, then the separator is read from the new settings.
		base.Release(settings);
		LoadSeparator(settings);
	}
}
