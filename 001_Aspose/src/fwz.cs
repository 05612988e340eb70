/*
 * Holds several unrelated helpers: a fluent builder that encodes a DER sequence, a character
 * dispatcher for format strings, an XML writer for a revision-log collection, a fixed-layout
 * binary header reader, a star path builder, a packed byte-array cell row, and picture settings
 * applied to a picture. RecordBuffer carries most of the logic. It keeps cell entries after a
 * 10-byte header, and lookups walk them from the start, tracking the column as they go. SetValue
 * finds the slot with FindColumn, sizes the new entry, shifts the tail with ResizeEntry and then
 * writes the bytes.
 */
using System;
using System.Drawing;
using System.Text;
internal sealed class CipherBuilder
{
	private readonly Asn1Integer version;
	private readonly ByteBuffer7 primaryBuffer;
	private readonly ByteBuffer7 secondaryBuffer;
	private ArgsContext ivContext;
	private FunctionWrapper key;
	private BodyBlock header;
	private BodyBlock firstBlock;
	private BodyBlock secondBlock;
	private BodyBlock thirdBlock;
	private BodyBlock fourthBlock;
	private ExtensionA extension;
	private Asn1Collection extraItems;
	public CipherBuilder(int version, ByteBuffer7 primary, ByteBuffer7 secondary) : this(Asn1Integer.axft(version), primary, secondary)
	{
	}
	private CipherBuilder(Asn1Integer version, ByteBuffer7 primary, ByteBuffer7 secondary)
	{
		// Only these three parts are checked for null; every optional field may stay null until
		// Build.
		this.version = (version ?? throw new ArgumentNullException(StringTable.xjd(-301987031)));
		this.primaryBuffer = (primary ?? throw new ArgumentNullException(StringTable.xjd(-301987034)));
		this.secondaryBuffer = (secondary ?? throw new ArgumentNullException(StringTable.xjd(-301987053)));
	}
	public CipherBuilder SetIv(ArgsContext context)
	{
		this.ivContext = context;
		return this;
	}
	public CipherBuilder SetKey(FunctionWrapper value)
	{
		this.key = value;
		return this;
	}
	public CipherBuilder SetHeader(byte[] bytes)
	{
		// The byte overloads decode through BigIntegerValue.bbqy and cast the result, so a result
		// that is not a BodyBlock throws InvalidCastException.
		return this.SetHeaderBytes((BodyBlock)BigIntegerValue.bbqy(bytes));
	}
	public CipherBuilder SetHeaderBytes(BodyBlock block)
	{
		this.header = block;
		return this;
	}
	public CipherBuilder SetFirstBlock(byte[] bytes)
	{
		return this.SetFirstBlock((BodyBlock)BigIntegerValue.bbqy(bytes));
	}
	public CipherBuilder SetFirstBlock(BodyBlock block)
	{
		this.firstBlock = block;
		return this;
	}
	public CipherBuilder SetSecondBlock(byte[] bytes)
	{
		return this.SetSecondBlock((BodyBlock)BigIntegerValue.bbqy(bytes));
	}
	public CipherBuilder SetSecondBlock(BodyBlock block)
	{
		this.secondBlock = block;
		return this;
	}
	public CipherBuilder SetThirdBlock(byte[] bytes)
	{
		return this.SetThirdBlock((BodyBlock)BigIntegerValue.bbqy(bytes));
	}
	public CipherBuilder SetThirdBlock(BodyBlock block)
	{
		this.thirdBlock = block;
		return this;
	}
	public CipherBuilder SetFourthBlock(byte[] bytes)
	{
		return this.SetFourthBlock((BodyBlock)BigIntegerValue.bbqy(bytes));
	}
	public CipherBuilder SetFourthBlock(BodyBlock block)
	{
		this.fourthBlock = block;
		return this;
	}
	public CipherBuilder SetExtension(ExtensionA value)
	{
		this.extension = value;
		return this;
	}
	public CipherBuilder SetExtraItems(ExtraItem item)
	{
		// A single item is wrapped in a one-element DerSequence, so both convenience overloads end
		// in the Asn1Collection setter.
		return this.SetExtraItems(CipherBuilder.ToCollection(item));
	}
	public CipherBuilder SetExtraItems(ExtraItem[] items)
	{
		return this.SetExtraItems(CipherBuilder.ToCollection(items));
	}
	public CipherBuilder SetExtraItems(Asn1Collection items)
	{
		this.extraItems = items;
		return this;
	}
	private static Asn1Collection ToCollection(ExtraItem item)
	{
		return new DerSequence(item);
	}
	private static Asn1Collection ToCollection(ExtraItem[] items)
	{
		var emp = items;
		return DerSequence.btpq(emp);
	}
	public StreamHandle Build()
	{
		// Capacity 12 covers the three required items plus the nine tagged optional ones.
		Asn1Vector vector = new Asn1Vector(12);
		vector.aguv(new WritableContent[]
		{
			this.version,
			this.primaryBuffer,
			this.secondaryBuffer
		});
		// Optional fields follow the required ones in a fixed order with tag numbers 0 for the IV
		// context through 8 for the extra items; changing a number changes the encoded layout.
		vector.aguv(true, 0, this.ivContext);
		vector.aguv(true, 1, this.key);
		vector.aguv(true, 2, this.header);
		vector.aguv(true, 3, this.firstBlock);
		vector.aguv(true, 4, this.secondBlock);
		vector.aguv(true, 5, this.thirdBlock);
		vector.aguv(true, 6, this.fourthBlock);
		vector.aguv(true, 7, this.extension);
		vector.aguv(true, 8, this.extraItems);
		// Optional fields are cleared after encoding, so a second Build encodes only the version
		// and the two buffers unless the setters are called again; the readonly required fields
		// stay.
		this.ivContext = null;
		this.key = null;
		this.header = null;
		this.firstBlock = null;
		this.secondBlock = null;
		this.thirdBlock = null;
		this.fourthBlock = null;
		this.extension = null;
		this.extraItems = null;
		return StreamHandle.buwg(new DerSequence(vector));
	}
}
internal sealed class CipherChunk
{
	private readonly int offset;
	private readonly byte[] data;
	/// <summary>
	/// The array is stored by reference, so later changes by the caller show through GetData.
	/// </summary>
	public CipherChunk(int offset, byte[] data)
	{
		this.offset = offset;
		this.data = data;
	}
	public int GetOffset()
	{
		return this.offset;
	}
	public byte[] GetData()
	{
		return this.data;
	}
}
/// <summary>
/// Both dispatch methods look only at the character at start and return an outcome code; the
/// afterHourOrSecond flag carries over between teg calls, so teg's result depends on earlier calls
/// on the same instance.
/// </summary>
internal sealed class CharMatcher : BaseFormatter
{
	private bool afterHourOrSecond;
	public CharMatcher()
	{
	}
	/// <summary>
	/// Letter cases call uqe or uqf with a lowercase letter and a partner letter, then combine the
	/// result with a fixed code through ardj; D, S, Y and their lowercase forms go to uqh instead.
	/// </summary>
	public override int tef(char[] chars, int start, int end, int flags, StringBuilder output)
	{
		char ch = chars[start];
		int result;
		switch (ch)
		{
		case 'é':
			result = FormatOutcome.ardj(this.uqe(chars, start, end, 'é', 'y'), 285212672);
			return result;
		case 'H':
		case 'h':
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'h', 'M'), 301989888);
			return result;
		case 'N':
		case 'n':
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'n', 'd'), 318767104);
			return result;
		case 'ó':
			result = FormatOutcome.ardj(this.uqe(chars, start, end, 'ó', 'h'), 419430400);
			return result;
		case 'P':
		case 'p':
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'p', 'm'), 436207616);
			return result;
		case 'M':
		case 'm':
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'm', 's'), 452984832);
			return result;
		case 'D':
		case 'S':
		case 'Y':
		case 'd':
		case 's':
		case 'y':
			result = this.uqh(chars, start, end, flags, output);
			return result;
		default:
			// bbrx gives a position, so subtracting start turns it into a count, e.g. a result of
			// start + 3 yields a skip of 3.
			result = FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
			return result;
		}
	}
	/// <summary>
	/// Uses a different mapping from tef: D, H, Y, S and M are read through uqf or uqe, N and P go
	/// to uqh, and é and ó go to uqg.
	/// </summary>
	public override int teg(char[] chars, int start, int end, int flags, StringBuilder output)
	{
		char ch = chars[start];
		int result;
		switch (ch)
		{
		case 'D':
		case 'd':
		{
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'd', 'n'), 318767104);
			return result;
		}
		case 'H':
		case 'h':
		{
			// An hour letter sets the flag, and so does a second letter below; it changes how the
			// next M is read.
			this.afterHourOrSecond = true;
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'h', 'ó'), 419430400);
			return result;
		}
		case 'N':
		case 'P':
		case 'n':
		case 'p':
			result = this.uqh(chars, start, end, flags, output);
			return result;
		case 'Y':
		case 'y':
		{
			result = FormatOutcome.ardj(this.uqf(chars, start, end, 'y', 'é'), 285212672);
			return result;
		}
		case 'é':
		case 'ó':
			result = this.uqg(chars, start, end, flags, output);
			return result;
		default:
			switch (ch)
			{
			case 'M':
			case 'm':
			{
				// The flag is passed into uqe; when it was set and ardl accepts the outcome, it is
				// cleared, so only the first accepted M after h or s sees it.
				int outcome = this.uqe(chars, start, end, 'h', 'p', this.afterHourOrSecond);
				bool flag = this.afterHourOrSecond && FormatOutcome.ardl(outcome);
				if (flag)
				{
					this.afterHourOrSecond = false;
				}
				result = outcome;
				return result;
			}
			case 'S':
			case 's':
			{
				this.afterHourOrSecond = true;
				result = FormatOutcome.ardj(this.uqf(chars, start, end, 's', 'm'), 452984832);
				return result;
			}
			}
			result = FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
			return result;
		}
	}
}
internal sealed class RevisionLogWriter : PartWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Cells.Revisions.RevisionLogCollection revisionLogs;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;
	internal RevisionLogWriter(ExportContext7 context, Aspose.Cells.Revisions.RevisionLogCollection revisionLogs)
	{
		this.context = context;
		this.revisionLogs = revisionLogs;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal override int RecordType()
	{
		return 91;
	}
	/// <summary>
	/// Opens one element for the collection, writes attributes from the context and the base64 of
	/// chmw, then optional attributes, then one child element per revision log's header, and
	/// finally closes the element and flushes.
	/// </summary>
	internal override void WriteRecord(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301280915));
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), this.context.caor.abjl());
		writer.WriteEscapedAttribute(StringTable.xjd(-301104747), this.context.caor.abjk());
		writer.WriteEscapedAttribute(StringTable.xjd(-301123371), Base64Helper2.bvvb(this.revisionLogs.chmw));
		// Booleans are written only when they differ from the value the writer treats as default:
		// chmr, chmn, chms and chmo emit one constant when false, while chmm, chmq and chml emit
		// another when true.
		if (!this.revisionLogs.chmr)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116638), StringTable.xjd(-301355666));
		}
		if (this.revisionLogs.chmm)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301127935), StringTable.xjd(-301362082));
		}
		if (!this.revisionLogs.chmn)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116643), StringTable.xjd(-301355666));
		}
		if (!this.revisionLogs.chms)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116657), StringTable.xjd(-301355666));
		}
		if (!this.revisionLogs.chmo)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116558), StringTable.xjd(-301355666));
		}
		if (this.revisionLogs.chmq)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301333826), StringTable.xjd(-301362082));
		}
		// Integer attributes are likewise left out at their defaults: 30 for chmp, 0 for chmt and
		// 1 for chmu.
		if (this.revisionLogs.chmp != 30)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116582), EnumStringConverter.adba(this.revisionLogs.chmp));
		}
		if (this.revisionLogs.chml)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301116596), StringTable.xjd(-301362082));
		}
		if (this.revisionLogs.chmt != 0)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301117264), EnumStringConverter.adba(this.revisionLogs.chmt));
		}
		if (this.revisionLogs.chmu != 1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301424990), EnumStringConverter.adba(this.revisionLogs.chmu));
		}
		foreach (Aspose.Cells.Revisions.RevisionLog rev in this.revisionLogs)
		{
			Aspose.Cells.Revisions.RevisionHeader header = rev.chmi;
			this.WriteHeader(writer, header);
		}
		writer.WriteFullEndElement();
		writer.Flush();
	}
	private void WriteHeader(XmlStreamWriter writer, Aspose.Cells.Revisions.RevisionHeader header)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301241481));
		writer.WriteEscapedAttribute(StringTable.xjd(-301123371), Base64Helper2.bvvb(header.chlk));
		// The value is formatted with the invariant culture, so the output does not depend on the
		// machine's locale.
		writer.WriteEscapedAttribute(StringTable.xjd(-301353531), header.chlj.ToString(StringTable.xjd(-301118837), System.Globalization.CultureInfo.InvariantCulture));
		writer.WriteEscapedAttribute(StringTable.xjd(-301105037), header.chls);
		writer.WriteEscapedAttribute(StringTable.xjd(-301117273), EnumStringConverter.adba(header.chln));
		writer.WriteEscapedAttribute(StringTable.xjd(-301117290), header.chlo);
		if (header.chlm != 0)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301117305), EnumStringConverter.adba(header.chlm));
		}
		if (header.chll != 0)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301117198), EnumStringConverter.adba(header.chll));
		}
		// chlp is written whenever it is non-null, even when empty, which gives a container with a
		// count of 0; chlq below is skipped when it is empty.
		if (header.chlp != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301117203));
			writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(header.chlp.Length));
			int[] firstValues = header.chlp;
			for (int i = 0; i < firstValues.Length; i++)
			{
				int value = firstValues[i];
				writer.WriteSimpleElement(StringTable.xjd(-301130338));
				writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(value));
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		if (header.chlq != null && header.chlq.Length != 0)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301117220));
			writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(header.chlq.Length));
			int[] secondValues = header.chlq;
			for (int i = 0; i < secondValues.Length; i++)
			{
				int value2 = secondValues[i];
				writer.WriteSimpleElement(StringTable.xjd(-301117247));
				writer.WriteEscapedAttribute(StringTable.xjd(-301383331), EnumStringConverter.adba(value2));
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}
}
internal sealed class BinaryHeader
{
	internal readonly uint signature;
	internal readonly uint fileSize;
	internal readonly uint reserved1;
	internal readonly uint magic;
	internal readonly ushort majorVersion;
	internal readonly ushort minorVersion;
	internal readonly short flags1;
	internal readonly short flags2;
	internal readonly short flags3;
	internal readonly short flags4;
	internal readonly ushort checksum1;
	internal readonly ushort checksum2;
	internal readonly short reserved2;
	internal readonly short reserved3;
	internal readonly short reserved4;
	/// <summary>
	/// Reads fields in file order with little-endian helpers, 54 bytes in all: four uints (16), two
	/// ushorts (4), four skipped ints (16), four shorts (8), two ushorts (4) and three shorts (6).
	/// The reader must sit at the header start.
	/// </summary>
	internal BinaryHeader(LittleEndianReader reader)
	{
		this.signature = reader.ReadUInt32Le();
		this.fileSize = reader.ReadUInt32Le();
		this.reserved1 = reader.ReadUInt32Le();
		this.magic = reader.ReadUInt32Le();
		// The magic check comes before the version is read, so a mismatch throws
		// NotSupportedException after exactly 16 bytes have been consumed.
		if (this.magic != 1594834165u)
		{
			throw new NotSupportedException(StringTable.xjd(-301301733));
		}
		this.majorVersion = reader.ReadUInt16Le();
		this.minorVersion = reader.ReadUInt16Le();
		// These four values are read only to move the reader past 16 bytes.
		reader.ReadInt32Le();
		reader.ReadInt32Le();
		reader.ReadInt32Le();
		reader.ReadInt32Le();
		this.flags1 = reader.ReadInt16Le();
		this.flags2 = reader.ReadInt16Le();
		this.flags3 = reader.ReadInt16Le();
		this.flags4 = reader.ReadInt16Le();
		this.checksum1 = reader.ReadUInt16Le();
		this.checksum2 = reader.ReadUInt16Le();
		this.reserved2 = reader.ReadInt16Le();
		this.reserved3 = reader.ReadInt16Le();
		this.reserved4 = reader.ReadInt16Le();
	}
}
internal sealed class StarShape : ShapeBase
{
	internal StarShape(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
	{
	}
	/// <summary>
	/// Draws 24 spikes: outer points lie on the ellipse through the bounds every 15 degrees, inner
	/// points lie halfway between them on a smaller ellipse, and each step adds two lines, outer to
	/// inner to outer.
	/// </summary>
	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float innerRadius = 0f;
		// The inner radius is a length times an adjustment divided by ShapeScale, using the
		// frame's first adjust value when present and 38542 otherwise. The length is min(w, h)
		// when width > height and max(w, h) otherwise, which in both cases equals the height.
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				if (width > height)
				{
					innerRadius = Math.Min(width, height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				}
				else
				{
					innerRadius = Math.Max(width, height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				}
			}
			else if (width > height)
			{
				innerRadius = Math.Min(width, height) * 38542f / ShapeScale;
			}
			else
			{
				innerRadius = Math.Max(width, height) * 38542f / ShapeScale;
			}
		}
		else if (width > height)
		{
			innerRadius = Math.Min(width, height) * 38542f / ShapeScale;
		}
		else
		{
			innerRadius = Math.Max(width, height) * 38542f / ShapeScale;
		}
		// innerHeight works out to twice innerRadius, and innerWidth keeps the aspect ratio of the
		// bounds; e.g. height 100 and innerRadius 20 give inset 30 and innerHeight 40, and with
		// width 200 innerWidth becomes 80.
		float inset = bounds.Height / 2f - innerRadius;
		float innerHeight = height - 2f * inset;
		float innerWidth = innerHeight * width / height;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		PointF[] points = new PointF[3];
		// i runs from 0 to 23, so the last segment ends at angle 24 * 15 = 360.
		for (int i = 0; i < 24; i++)
		{
			// The casts through int truncate each coordinate to a whole number, and sine is
			// negated because System.Drawing y grows downward.
			points[0] = new PointF((float)(int)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.avmr((double)(i * 15))) * (double)width / 2.0), (float)(int)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.avmr((double)(i * 15))) * (double)height / 2.0));
			points[2] = new PointF((float)(int)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.avmr((double)((i + 1) * 15))) * (double)width / 2.0), (float)(int)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.avmr((double)((i + 1) * 15))) * (double)height / 2.0));
			points[1] = new PointF((float)(int)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.avmr(7.5 + (double)((float)i * 15f))) * (double)innerWidth / 2.0), (float)(int)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.avmr(7.5 + (double)((float)i * 15f))) * (double)innerHeight / 2.0));
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
		}
		return graphicsPath;
	}
}
/// <summary>
/// A row record kept in one growable byte array: bytes 0-3 hold the length minus 4, bytes 4-7 the
/// index, bytes 8-9 a 16-bit count, and entries start at byte 10. Each entry opens with a type
/// byte: its low three bits give the kind (0 empty, 1 double, 2 string, 3 error, 4 boolean), bit 3
/// marks a 2-byte column that follows, and the high nibble holds an error index or the boolean.
/// Entries without bit 3 take the previous column plus one.
/// </summary>
internal sealed class RecordBuffer
{
	internal byte[] data;
	internal RecordBuffer(int index)
	{
		// data[0] = 6 stores a length of 6 + 4 = 10, exactly where entries start, so a new record
		// reports no payload.
		this.data = new byte[80];
		this.data[0] = 6;
		Array.Copy(BitConverter.GetBytes(index), 0, this.data, 4, 4);
	}
	internal void CopyFrom(RecordBuffer source)
	{
		this.data = new byte[source.data.Length];
		Array.Copy(source.data, this.data, this.data.Length);
	}
	internal int GetIndex()
	{
		return BitConverter.ToInt32(this.data, 4);
	}
	internal int GetRecordCount()
	{
		return (int)BitConverter.ToUInt16(this.data, 8);
	}
	/// <summary>
	/// Copies the low two bytes of count in platform byte order into bytes 8-9, the field that
	/// GetRecordCount reads; values above 65535 lose their upper bits.
	/// </summary>
	internal void SetSize(int count)
	{
		Array.Copy(BitConverter.GetBytes(count), 0, this.data, 8, 2);
	}
	internal void IncrementRecordCount()
	{
		// Increments bytes 8-9 as a little-endian 16-bit value by hand: a low byte of 255 wraps to
		// 0 and carries into byte 9, so 0x00FF becomes 0x0100.
		if (this.data[8] == 255)
		{
			this.data[8] = 0;
			this.data[9] += 1;
			return;
		}
		this.data[8] += 1;
	}
	internal int GetLength()
	{
		// The stored int excludes its own four bytes, so 4 is added back here and subtracted in
		// SetLength.
		return BitConverter.ToInt32(this.data, 0) + 4;
	}
	internal void SetLength(int length)
	{
		Array.Copy(BitConverter.GetBytes(length - 4), 0, this.data, 0, 4);
	}
	internal bool HasPayload()
	{
		// Anything past byte 10 means at least one entry follows the header.
		return this.GetLength() > 10;
	}
	/// <summary>
	/// Looks only at the first entry and returns its explicit column number when bit 3 is set; an
	/// empty record or an implicit first column gives 0.
	/// </summary>
	internal int GetFlags()
	{
		if (!this.HasPayload())
		{
			return 0;
		}
		int position = 10;
		if ((this.data[position] & 8) != 0)
		{
			return (int)BitConverter.ToInt16(this.data, position + 1);
		}
		return 0;
	}
	/// <summary>
	/// column is not used, because the entry is decoded from offset alone. Kind 0 and unknown kinds
	/// give null, errors turn the high nibble back into a code through FromErrorIndex, and a
	/// boolean is true when any high-nibble bit is set.
	/// </summary>
	internal object GetValue(int column, int offset)
	{
		int headerSize = 1;
		if ((this.data[offset] & 8) != 0)
		{
			headerSize += 2;
		}
		object result = null;
		switch (this.data[offset] & 7)
		{
		case 0:
			break;
		case 1:
			result = BitConverter.ToDouble(this.data, offset + headerSize);
			break;
		case 2:
			result = StringCodec.acgy(this.data, offset + headerSize);
			break;
		case 3:
			result = RecordBuffer.FromErrorIndex((byte)((this.data[offset] & 240) >> 4));
			break;
		case 4:
			result = ((this.data[offset] & 240) != 0);
			break;
		}
		return result;
	}
	/// <summary>
	/// record.bwab holds the target column on entry and is updated on exit. An exact match returns
	/// its offset. Without findLast, the first entry past the target is returned and bwab moves to
	/// its column. With findLast, the last entry before the target is returned with its column, or
	/// -1 and -1 if there is none. Reaching the end without findLast sets bwab one past the last
	/// column seen and returns -1.
	/// </summary>
	internal int FindEntry(CellRecord4 record, int offset, short column, bool skipEmpty, bool findLast)
	{
		// A negative offset starts at the first entry with column -1. Otherwise the scan resumes
		// at offset, and column is lowered by one so that the implicit step below lands on that
		// entry's column again.
		if (offset < 0)
		{
			offset = 10;
			column = -1;
		}
		else
		{
			column -= 1;
		}
		int length = this.GetLength();
		short lastColumn = -1;
		int lastOffset = -1;
		int next = offset;
		while (offset < length)
		{
			next++;
			if ((this.data[offset] & 8) != 0)
			{
				column = BitConverter.ToInt16(this.data, offset + 1);
				if (findLast && (int)column > record.bwab)
				{
					record.bwab = (int)lastColumn;
					return lastOffset;
				}
				next += 2;
			}
			else
			{
				column += 1;
			}
			// This repeats the check for implicit columns, which were only incremented and so
			// missed the check inside the explicit-column branch.
			if (findLast && (int)column > record.bwab)
			{
				record.bwab = (int)lastColumn;
				return lastOffset;
			}
			switch (this.data[offset] & 7)
			{
			case 1:
			{
				if ((int)column == record.bwab)
				{
					return offset;
				}
				if (findLast)
				{
					lastOffset = offset;
					lastColumn = column;
				}
				else if ((int)column > record.bwab)
				{
					record.bwab = (int)column;
					return offset;
				}
				// next already counts the type byte and any column bytes; adding the payload puts
				// it on the following entry.
				next += 8;
				break;
			}
			case 2:
			{
				if ((int)column == record.bwab)
				{
					return offset;
				}
				if (findLast)
				{
					lastOffset = offset;
					lastColumn = column;
				}
				else if ((int)column > record.bwab)
				{
					record.bwab = (int)column;
					return offset;
				}
				// An empty string still carries its flag byte, giving 2 + 1 = 3 bytes. Otherwise a
				// flag of 0 means one byte per character, e.g. length 5 takes 2 + 1 + 5 = 8 bytes,
				// and any other flag means 2 + 1 + 10 = 13.
				ushort textLength = BitConverter.ToUInt16(this.data, next);
				if (textLength == 0)
				{
					next += 3;
				}
				else
				{
					next += 2;
					bool compressed = this.data[next] == 0;
					if (compressed)
					{
						next++;
						next += (int)textLength;
					}
					else
					{
						next++;
						next += (int)(textLength * 2);
					}
				}
				break;
			}
			case 3:
			case 4:
				if ((int)column == record.bwab)
				{
					return offset;
				}
				if (findLast)
				{
					lastOffset = offset;
					lastColumn = column;
				}
				else if ((int)column > record.bwab)
				{
					record.bwab = (int)column;
					return offset;
				}
				break;
			default:
				// Empty or unknown entries count as matches only when skipEmpty is false;
				// otherwise they only move the column forward.
				if (!skipEmpty)
				{
					if ((int)column == record.bwab)
					{
						return offset;
					}
					if (findLast)
					{
						lastColumn = column;
						lastOffset = offset;
					}
					else if ((int)column > record.bwab)
					{
						record.bwab = (int)column;
						return offset;
					}
				}
				break;
			}
			offset = next;
		}
		if (findLast)
		{
			record.bwab = (int)lastColumn;
			return lastOffset;
		}
		column += 1;
		record.bwab = (int)column;
		return -1;
	}
	/// <summary>
	/// Decodes the entry at offset into record and returns the offset after it. An implicit column
	/// becomes record.bwab + 1, so sequential reads need bwab to hold the previous entry's column.
	/// </summary>
	internal int ReadEntry(int offset, CellRecord4 record)
	{
		int result;
		if ((this.data[offset] & 8) != 0)
		{
			record.bwab = (int)BitConverter.ToInt16(this.data, offset + 1);
			result = this.ReadEntryValue(offset, offset + 3, record);
		}
		else
		{
			record.bwab++;
			result = this.ReadEntryValue(offset, offset + 1, record);
		}
		return result;
	}
	private int ReadEntryValue(int offset, int valueOffset, CellRecord4 record)
	{
		switch (this.data[offset] & 7)
		{
		case 1:
			record.bwad = ValueKind5.Number;
			record.bwae = BitConverter.ToDouble(this.data, valueOffset);
			return valueOffset + 8;
		case 2:
		{
			record.bwad = ValueKind5.String;
			int textLength = (int)BitConverter.ToUInt16(this.data, valueOffset);
			valueOffset += 2;
			if (textLength == 0)
			{
				valueOffset++;
				record.bwae = string.Empty;
			}
			else if (this.data[valueOffset] == 0)
			{
				byte[] unicodeBytes = new byte[textLength << 1];
				valueOffset++;
				for (int i = 0; i < textLength; i++)
				{
					unicodeBytes[i * 2] = this.data[valueOffset + i];
				}
				record.bwae = Encoding.Unicode.GetString(unicodeBytes, 0, textLength * 2);
				valueOffset += textLength;
			}
			else
			{
				valueOffset++;
				record.bwae = Encoding.Unicode.GetString(this.data, valueOffset, textLength << 1);
				valueOffset += textLength << 1;
			}
			break;
		}
		case 3:
			record.bwad = ValueKind5.Error;
			record.bwae = ValueConverter.ByteToObject(RecordBuffer.FromErrorIndex((byte)((this.data[offset] & 240) >> 4)));
			break;
		case 4:
			record.bwad = ValueKind5.Boolean;
			record.bwae = ((this.data[offset] & 240) != 0);
			break;
		default:
			record.bwad = ValueKind5.Null;
			record.bwae = null;
			break;
		}
		return valueOffset;
	}
	public RangeEnumerator CreateReader()
	{
		// Defaults to columns 0 through 16383.
		return new RangeEnumerator(this, 0, 16383);
	}
	public RangeEnumerator CreateReader(int firstColumn, int lastColumn)
	{
		return new RangeEnumerator(this, firstColumn, lastColumn);
	}
	/// <summary>
	/// Returns true with offset at the entry for column. Otherwise offset points at the first entry
	/// past column or at the end, where a new entry would go. implicitColumn copies a matched
	/// entry's form; past the end it is true when column directly follows the last one, e.g. column
	/// 0 in an empty record gives 0 - (-1) = 1. In the middle it compares the found entry's column
	/// with the previous one.
	/// </summary>
	internal bool FindColumn(int column, out int offset, out bool implicitColumn)
	{
		int position = 10;
		int length = this.GetLength();
		int current = -1;
		int previous = -1;
		offset = length;
		implicitColumn = false;
		while (position < length)
		{
			int size = this.StepEntry(position, ref current);
			if (current == column)
			{
				offset = position;
				implicitColumn = ((this.data[position] & 8) == 0);
				return true;
			}
			if (current > column)
			{
				offset = position;
				implicitColumn = (current - previous == 1);
				return false;
			}
			previous = current;
			position += size;
		}
		implicitColumn = (column - previous == 1);
		return false;
	}
	internal double[] GetDoubles(int firstColumn, int lastColumn)
	{
		int position = 10;
		int length = this.GetLength();
		int column = -1;
		// One slot per column in the range, and columns without a double stay 0.0. The scan breaks
		// at the first column past lastColumn, relying on entries being stored in column order.
		double[] values = new double[lastColumn - firstColumn + 1];
		while (position < length)
		{
			int size = this.StepEntry(position, ref column);
			if (column > lastColumn)
			{
				break;
			}
			if (column >= firstColumn)
			{
				object value = this.GetValue(column, position);
				bool flag = value is double;
				if (flag)
				{
					values[column - firstColumn] = (double)value;
				}
			}
			position += size;
		}
		return values;
	}
	internal object[] GetValues(int firstColumn, int lastColumn)
	{
		int position = 10;
		int length = this.GetLength();
		int column = -1;
		// Missing columns and empty entries stay null.
		object[] values = new object[lastColumn - firstColumn + 1];
		while (position < length)
		{
			int size = this.StepEntry(position, ref column);
			if (column > lastColumn)
			{
				break;
			}
			if (column >= firstColumn)
			{
				values[column - firstColumn] = this.GetValue(column, position);
			}
			position += size;
		}
		return values;
	}
	/// <summary>
	/// Overwrites the entry for column or inserts one where FindColumn points, resizing first and
	/// then writing the type byte, any explicit column and the payload. An insert also writes
	/// column into bytes 8-9 through SetSize.
	/// </summary>
	internal void SetValue(int column, TokenClass type, object value)
	{
		bool implicitColumn;
		int offset;
		int oldSize = 0;
		if (this.FindColumn(column, out offset, out implicitColumn))
		{
			oldSize = this.GetEntrySize(offset);
		}
		else
		{
			this.SetSize(column);
		}
		int newSize = this.ComputeEntrySize(implicitColumn, type, value);
		this.ResizeEntry(offset, oldSize, newSize);
		// The kind bits come straight from the TokenClass value, and GetValue and ReadEntryValue
		// later read them as the kind.
		this.data[offset] = (byte)type;
		int position = 1;
		if (!implicitColumn)
		{
			this.data[offset] = (byte)((int)this.data[offset] | 8);
			Array.Copy(BitConverter.GetBytes(column), 0, this.data, offset + position, 2);
			position += 2;
		}
		switch (type)
		{
		case TokenClass.Number:
			Array.Copy(BitConverter.GetBytes((double)value), 0, this.data, offset + position, 8);
			return;
		case TokenClass.String:
		{
			string text = (string)value;
			// The length is the character count. The flag is 1 when the encoded byte count differs
			// from it (two bytes per character) and 0 otherwise. If acha returns null, only the
			// length is written.
			Array.Copy(BitConverter.GetBytes(text.Length), 0, this.data, offset + position, 2);
			position += 2;
			byte[] bytes = StringCodec.acha(text);
			bool flag2 = bytes != null;
			if (flag2)
			{
				bool flag3 = bytes.Length != text.Length;
				if (flag3)
				{
					this.data[offset + position] = 1;
				}
				else
				{
					this.data[offset + position] = 0;
				}
				Array.Copy(bytes, 0, this.data, offset + position + 1, bytes.Length);
			}
			break;
		}
		case TokenClass.Error:
			// Keeps the low nibble (kind and column bit) and stores the error index in the high
			// nibble, e.g. code 15 maps to index 2 and ORs in 0x20.
			this.data[offset] = (byte)((int)this.data[offset] & 15);
			this.data[offset] = (byte)((int)this.data[offset] | (int)RecordBuffer.ToErrorIndex((byte)value) << 4);
			return;
		case TokenClass.Boolean:
		{
			bool flag4 = (bool)value;
			if (flag4)
			{
				// True sets bit 4, and false clears the whole high nibble.
				this.data[offset] = (byte)((int)this.data[offset] | 16);
				return;
			}
			this.data[offset] = (byte)((int)this.data[offset] & 15);
			return;
		}
		}
	}
	/// <summary>
	/// Returns the entry's size and moves column the same way FindEntry does. Example: a string
	/// with an explicit column, length 3 and flag 1 takes 1 + 2 + (3 + 3 * 2) = 12 bytes.
	/// </summary>
	internal int StepEntry(int offset, ref int column)
	{
		int size = 1;
		if ((this.data[offset] & 8) != 0)
		{
			column = (int)BitConverter.ToInt16(this.data, offset + size);
			size += 2;
		}
		else
		{
			column++;
		}
		switch (this.data[offset] & 7)
		{
		case 0:
			break;
		case 1:
			size += 8;
			break;
		case 2:
		{
			int textLength = (int)BitConverter.ToUInt16(this.data, offset + size);
			bool flag = this.data[offset + size + 2] == 1;
			if (flag)
			{
				textLength *= 2;
			}
			size += 3 + textLength;
			break;
		}
		case 3:
			break;
		case 4:
			break;
		}
		return size;
	}
	/// <summary>
	/// Same size rule as StepEntry, without a column counter.
	/// </summary>
	internal int GetEntrySize(int offset)
	{
		int size = 1;
		if ((this.data[offset] & 8) != 0)
		{
			size += 2;
		}
		switch (this.data[offset] & 7)
		{
		case 0:
			break;
		case 1:
			size += 8;
			break;
		case 2:
		{
			int textLength = (int)BitConverter.ToUInt16(this.data, offset + size);
			bool flag = this.data[offset + size + 2] == 1;
			if (flag)
			{
				textLength *= 2;
			}
			size += 3 + textLength;
			break;
		}
		case 3:
			break;
		case 4:
			break;
		}
		return size;
	}
	/// <summary>
	/// Must agree with GetEntrySize for the written entry, since ResizeEntry shifts the tail by
	/// their difference; e.g. a number with an explicit column takes 1 + 2 + 8 = 11 bytes.
	/// </summary>
	internal int ComputeEntrySize(bool implicitColumn, TokenClass type, object value)
	{
		int size = 1;
		bool flag = !implicitColumn;
		if (flag)
		{
			size += 2;
		}
		switch (type)
		{
		case TokenClass.Number:
			size += 8;
			break;
		case TokenClass.String:
		{
			byte[] bytes = StringCodec.acha((string)value);
			size += 3;
			bool flag2 = bytes != null;
			if (flag2)
			{
				size += bytes.Length;
			}
			break;
		}
		case TokenClass.Error:
			break;
		case TokenClass.Boolean:
			break;
		}
		return size;
	}
	/// <summary>
	/// Makes the oldSize-byte slot at offset newSize bytes long and writes the new length before
	/// moving any bytes. Growth beyond the array doubles it when that is enough and otherwise
	/// allocates exactly. Shrinking reallocates at half size when the new length is over 80 and
	/// under a third of the array, and otherwise shifts in place.
	/// </summary>
	internal void ResizeEntry(int offset, int oldSize, int newSize)
	{
		int delta = newSize - oldSize;
		bool flag = delta == 0;
		if (!flag)
		{
			int length = this.GetLength();
			int newLength = length + delta;
			Array.Copy(BitConverter.GetBytes(newLength - 4), 0, this.data, 0, 4);
			bool flag2 = newLength > this.data.Length;
			if (flag2)
			{
				// Example: with an 80-byte array, a new length of 90 gives 160 bytes, while 200
				// gives exactly 200.
				bool flag3 = newLength < this.data.Length * 2;
				if (flag3)
				{
					newLength = this.data.Length * 2;
				}
				byte[] grown = new byte[newLength];
				int tailStart = offset + oldSize;
				Array.Copy(this.data, 0, grown, 0, offset);
				bool flag4 = tailStart < length;
				if (flag4)
				{
					Array.Copy(this.data, tailStart, grown, offset + newSize, length - tailStart);
				}
				this.data = grown;
			}
			else
			{
				// Example: with a 600-byte array, a new length of 150 is under 200, so the array
				// becomes 300 bytes.
				bool flag5 = newLength > 80 && newLength < this.data.Length / 3;
				if (flag5)
				{
					newLength = this.data.Length / 2;
					byte[] shrunk = new byte[newLength];
					int tailStart2 = offset + oldSize;
					Array.Copy(this.data, 0, shrunk, 0, offset);
					bool flag6 = tailStart2 < length;
					if (flag6)
					{
						Array.Copy(this.data, tailStart2, shrunk, offset + newSize, length - tailStart2);
					}
					this.data = shrunk;
				}
				else
				{
					// Array.Copy handles overlapping ranges within one array, so the tail can move
					// left or right in place.
					Array.Copy(this.data, offset + oldSize, this.data, offset + newSize, length - (offset + oldSize));
				}
			}
		}
	}
	/// <summary>
	/// Packs error codes into indices 0-6 that fit the high nibble; unknown codes map to 0, the
	/// same as code 0. FromErrorIndex reverses it, with any index above 5 giving 42.
	/// </summary>
	internal static byte ToErrorIndex(byte errorCode)
	{
		byte result;
		switch (errorCode)
		{
		case 0:
			result = 0;
			break;
		case 7:
			result = 1;
			break;
		case 15:
			result = 2;
			break;
		case 23:
			result = 3;
			break;
		case 29:
			result = 4;
			break;
		case 36:
			result = 5;
			break;
		case 42:
			result = 6;
			break;
		default:
			result = 0;
			break;
		}
		return result;
	}
	internal static byte FromErrorIndex(byte index)
	{
		byte result;
		switch (index)
		{
		case 0:
			result = 0;
			break;
		case 1:
			result = 7;
			break;
		case 2:
			result = 15;
			break;
		case 3:
			result = 23;
			break;
		case 4:
			result = 29;
			break;
		case 5:
			result = 36;
			break;
		default:
			result = 42;
			break;
		}
		return result;
	}
}
internal sealed class PictureFormatSettings
{
	internal string name;
	internal string title;
	internal string style;
	internal string caption;
	internal bool relativeSize = true;
	internal bool lockAspectRatio = true;
	internal bool isGray;
	internal bool isBiLevel;
	internal double topCrop;
	internal double bottomCrop;
	internal double leftCrop;
	internal double rightCrop;
	/// <summary>
	/// Negative defaults act as unset markers: Apply uses contrast only above 0 and brightness only
	/// when it is not -2.
	/// </summary>
	internal double contrast = -1.0;
	internal double brightness = -2.0;
	public PictureFormatSettings()
	{
	}
	/// <summary>
	/// Applies the style first, then crops that are non-zero, contrast, brightness and the gray and
	/// bi-level flags when set, and finally, every time, size relativity and the aspect-ratio lock.
	/// </summary>
	internal void Apply(Aspose.Cells.Drawing.Picture picture, int dpi)
	{
		bool flag = this.style != null;
		if (flag)
		{
			PictureFormatSettings.ApplyStyle(this.style, picture, dpi);
		}
		bool flag2 = this.bottomCrop != 0.0;
		if (flag2)
		{
			picture.FormatPicture.BottomCrop = this.bottomCrop;
		}
		bool flag3 = this.leftCrop != 0.0;
		if (flag3)
		{
			picture.FormatPicture.LeftCrop = this.leftCrop;
		}
		bool flag4 = this.rightCrop != 0.0;
		if (flag4)
		{
			picture.FormatPicture.RightCrop = this.rightCrop;
		}
		bool flag5 = this.topCrop != 0.0;
		if (flag5)
		{
			picture.FormatPicture.TopCrop = this.topCrop;
		}
		bool flag6 = this.contrast > 0.0;
		if (flag6)
		{
			bool flag7 = this.contrast <= 1.0;
			if (flag7)
			{
				// Contrast up to 1.0 becomes an int, e.g. 0.6 gives 30. Above 1.0 the doubled
				// value goes to cdzi as 16.16 fixed point, e.g. 1.5 gives 3.0 and so 196608.
				picture.FormatPicture.Contrast = (int)(this.contrast * 50.0);
			}
			else
			{
				picture.FormatPicture.cdzi(this.ToFixedPoint((float)this.contrast * 2f));
			}
		}
		bool flag8 = this.brightness != -2.0;
		if (flag8)
		{
			// This is the same cdzi call used for large contrast, and it runs after it, e.g.
			// brightness 0.25 passes 50.0.
			picture.FormatPicture.cdzi(PictureFormatSettings.ScaleValue(this.brightness));
		}
		bool flag9 = this.isGray;
		if (flag9)
		{
			picture.FormatPicture.IsGray = this.isGray;
		}
		bool flag10 = this.isBiLevel;
		if (flag10)
		{
			picture.FormatPicture.IsBiLevel = this.isBiLevel;
		}
		picture.RelativeToOriginalPictureSize = this.relativeSize;
		picture.SetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.AspectRatio, this.lockAspectRatio);
	}
	/// <summary>
	/// The whole part goes into the upper 16 bits and the fraction times 65536 into the lower ones,
	/// e.g. 2.5 gives (2 &lt;&lt; 16) + 32768 = 163840.
	/// </summary>
	internal int ToFixedPoint(float value)
	{
		int whole = (int)value;
		return (whole << 16) + (int)((value - (float)whole) * 65536f);
	}
	/// <summary>
	/// Example: 0.25 gives 75.
	/// </summary>
	internal static double ToPercent(double value)
	{
		return (value + 0.5) * 100.0;
	}
	internal static double ScaleValue(double value)
	{
		return value * 200.0;
	}
	internal static double UnscaleValue(double value)
	{
		return value / 200.0;
	}
	/// <summary>
	/// Splits on ';' and then on ':'. A declaration that does not give exactly two parts is
	/// ignored, including a value that contains another ':'. Trimmed keys are compared
	/// case-sensitively with two fixed strings that set width or height, and any other key is
	/// skipped. Values are converted by ParseLength with a fixed unit string and dpi.
	/// </summary>
	internal static void ApplyStyle(string style, Aspose.Cells.Drawing.Shape shape, int dpi)
	{
		char[] separator = new char[]
		{
			';'
		};
		string[] declarations = style.Split(separator);
		for (int i = 0; i < declarations.Length; i++)
		{
			string declaration = declarations[i];
			char[] separator2 = new char[]
			{
				':'
			};
			string[] parts = declaration.Split(separator2);
			bool flag = parts.Length == 2;
			if (flag)
			{
				string key = parts[0].Trim();
				if (!(key == StringTable.xjd(-301208695)))
				{
					if (key == StringTable.xjd(-301208699))
					{
						shape.HeightInch = UnitConverter3.ParseLength(parts[1], StringTable.xjd(-301452304), dpi);
					}
				}
				else
				{
					shape.WidthInch = UnitConverter3.ParseLength(parts[1], StringTable.xjd(-301452304), dpi);
				}
			}
		}
	}
}
