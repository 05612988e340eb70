/*
 * Mixed internal helpers for workbook export and rendering. They build a pivot field view record
 * as a byte payload and read and name 16-bit record codes. They hold a cell item whose encoded
 * length depends on flag bits, and write cached calculation arrays as an XML part. They draw two
 * shapes, a circle with a cross and a plaque with concave corners, and build an ASN.1 DER sequence
 * from three parts. They also define a binary elliptic curve of degree 571 and test codes against
 * ranges read from a stream with a binary search.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Pivot;

/// <summary>
/// Builds record 285 for one pivot field. The payload is a 20-byte header followed by up to three
/// optional strings. The strings are measured in the first pass and written in the same order in
/// the second.
/// </summary>
internal sealed class PivotViewFieldRecord : RecordBase {
    internal PivotViewFieldRecord(PivotField field) {
        RecordId = 285;
        PivotFieldState state;
        string text;
        // Starts at the 20 header bytes. Each present string adds 2 bytes per character plus 4
        // bytes of overhead, which must match what WriteEmptyableString writes or the array will
        // be too small. For example, a caption "Qty" adds 3*2+4 = 10, giving 30.
        int size = 20;
        state = field.FieldState;
        text = state.Caption;
        if (text != null) {
            size += text.Length * 2 + 4;
            // The presence flags are set on the shared field state while sizing, so they already
            // match the strings that are written after the header.
            state.SetFlag6(true);
        } else {
            state.SetFlag6(false);
        }
        text = state.SubtotalCaption;
        if (text != null) {
            size += text.Length * 2 + 4;
            state.SetFlag7(true);
        } else {
            state.SetFlag7(false);
        }
        text = state.FormatText;
        if (text != null) {
            size += text.Length * 2 + 4;
            state.SetFlag4(true);
        } else {
            state.SetFlag4(false);
        }
        // The buffer starts zeroed, so byte 0 only gains bits from the option flag and the axis
        // below.
        Payload = new byte[size];
        // The OR operations below keep bit 8 when it is set. For example, a row field with the
        // option flag gives 8|1 = 9, while a data field leaves the axis bits clear.
        if (field.HasOptionFlag) {
            Payload[0] = 8;
        }
        int offset;
        PivotFieldType fieldType = field.FieldType;
        switch (fieldType) {
            case PivotFieldType.Row:
                Payload[0] |= 1;
                break;
            case PivotFieldType.Column:
                Payload[0] |= 2;
                break;
            case PivotFieldType.Page:
                Payload[0] |= 4;
                break;
            case PivotFieldType.Data:
                break;
        }
        // Item count is cut to 16 bits and options to 8 bits, so larger values wrap when written.
        short itemCount = (short)state.ItemCount;
        byte options = (byte)state.Options;
        int extendedFlags = state.extendedFlagBits;
        // Header layout: byte 0 holds flags, bytes 1-2 the item count, byte 3 the options, 4-7 the
        // cache index, 8-11 the extended flags, 12-15 the auto-show count and 16-19 the auto-show
        // data field. BitConverter uses the host byte order.
        Array.Copy(BitConverter.GetBytes(itemCount), 0, Payload, 1, 2);
        Payload[3] = options;
        Array.Copy(BitConverter.GetBytes((int)field.FieldState.CacheIndex), 0, Payload, 4, 4);
        Array.Copy(BitConverter.GetBytes(extendedFlags), 0, Payload, 8, 4);
        // When extended flag 14 is clear, the auto-show slots hold 10 and -1 instead of the
        // state's values.
        if (state.IsExtFlag14()) {
            Array.Copy(BitConverter.GetBytes(state.AutoShowCount), 0, Payload, 12, 4);
            Array.Copy(BitConverter.GetBytes((int)state.AutoShowDataField), 0, Payload, 16, 4);
        } else {
            Array.Copy(BitConverter.GetBytes(10), 0, Payload, 12, 4);
            Array.Copy(BitConverter.GetBytes(-1), 0, Payload, 16, 4);
        }
        // The strings follow the header. Each write returns the next offset, and the order must
        // stay caption, subtotal caption, format text to match the sizing pass and the flags.
        offset = 20;
        text = state.Caption;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(Payload, offset, text);
        }
        text = state.SubtotalCaption;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(Payload, offset, text);
        }
        text = state.FormatText;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(Payload, offset, text);
        }
    }
}

/// <summary>
/// Wraps a channel in a single SinkStream. OpenStream hands out that same stream on every call, and
/// Result wraps the sink's target in a new ByteWriter on each call.
/// </summary>
internal sealed class ChannelStreamProvider : IStreamProvider2<Writer> {
    private readonly SinkStream sink;

    public ChannelStreamProvider(IBinaryChannel channel) {
        sink = new SinkStream(channel);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.IO.Stream OpenStream() {
        return sink;
    }

    public Writer Result() {
        return new ByteWriter(sink.GetTarget());
    }
}

/// <summary>
/// Draws an ellipse filled from the left handle and outlined from the right handle, with horizontal
/// and vertical lines through its centre, then the shape's text.
/// </summary>
internal sealed class CircleCrossShape : ShapeBase {
    internal CircleCrossShape(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, renderer) {
    }

    internal override void DrawCircleWithCross() {
        System.Drawing.PointF[] points;
        LinePen pen;
        System.Drawing.RectangleF bounds;
        System.Drawing.Drawing2D.GraphicsPath path;
        // Saving the state lets the anti-alias setting be undone at the end. Text is drawn before
        // the restore, so it is smoothed as well.
        System.Drawing.Drawing2D.GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
        bounds = new System.Drawing.RectangleF(Left, Top, RenderContext2.GetWidth(), RenderContext2.GetHeight());
        // The fill and the outline each depend on their own handle, so either one can be skipped
        // on its own.
        if (!RenderContext2.GetLeftHandle().IsNone()) {
            // The path has the same ellipse as the fill, so the brush is built for that shape. It
            // is disposed right after the fill.
            path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddEllipse(bounds);
            System.Drawing.Brush brush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path);
            GraphicsCanvas.FillEllipse(brush, bounds);
            path.Dispose();
        }
        if (!RenderContext2.GetRightHandle().IsNone()) {
            // These midpoints use X + Width/2 and Y + Height/2, so they land on the centre wherever
            // the bounds start. For example, bounds (10,10,20,20) give a centre X of 20.
            points = new System.Drawing.PointF[4] {
                new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height / 2f),
                new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y),
                new System.Drawing.PointF(bounds.Right, bounds.Y + bounds.Height / 2f),
                new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Bottom)
            };
            // points[0] to points[2] is the horizontal diameter and points[1] to points[3] the
            // vertical one.
            GraphicsCanvas.DrawEllipse(pen, bounds);
            GraphicsCanvas.DrawLine(pen, points[0], points[2]);
            GraphicsCanvas.DrawLine(pen, points[1], points[3]);
        }
        base.DrawText();
        GraphicsCanvas.RestoreState(state);
    }

    internal override void SetBounds(System.Drawing.RectangleF bounds) {
        // Before the base stores the bounds, they are replaced by the rectangle from
        // GetInscribedEllipseRect, so drawing and text use that reduced area.
        bounds = ShapeRenderer6.GetInscribedEllipseRect(bounds);
        base.SetBounds(bounds);
    }
}

internal sealed partial class TaggedSequenceContent : WritableContent {
    private readonly FunctionWrapper firstPart;
    private readonly TaggedContent secondPart;
    private readonly ByteBuffer4 thirdPart;

    /// <summary>
    /// Only the third part is required. The first and second may be null and are stored as given.
    /// </summary>
    public TaggedSequenceContent(FunctionWrapper first, TaggedContent second, ByteBuffer4 third) {
        if (third == null)
            throw new ArgumentNullException(StringTable.GetString(-301987119));
        this.firstPart = first;
        this.secondPart = second;
        this.thirdPart = third;
    }

    public static TaggedSequenceContent FromObject(object value) {
        if (value == null)
            return null;
        // An existing instance is returned as is. Any other value is parsed as an ASN.1 collection
        // and wrapped, and null yields null.
        if (value is TaggedSequenceContent content) return content;
        return new TaggedSequenceContent(Asn1Collection.FromObject(value));
    }

    public static TaggedSequenceContent FromSource(CellRangeExpression source, bool explicitTag) {
        return new TaggedSequenceContent(Asn1Collection.FromStream(source, explicitTag));
    }

    /// <summary>
    /// Differs from FromSource only in using FromStreamOptional to read the collection.
    /// </summary>
    public static TaggedSequenceContent FromSourceStrict(CellRangeExpression source, bool explicitTag) {
        return new TaggedSequenceContent(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public TaggedContent SecondPart() {
        return this.secondPart;
    }

    public FunctionWrapper FirstPart() {
        return this.firstPart;
    }

    public ByteBuffer4 ThirdPart() {
        return this.thirdPart;
    }

    /// <summary>
    /// Encodes as a DER sequence. The first part goes under tag number 0 and the second under tag
    /// number 1, both added with the flag set to true, and the third is added untagged. The order
    /// fixes the layout of the output.
    /// </summary>
    public override BinaryObject Open() {
        Asn1Vector vector = new Asn1Vector(3);
        vector.AddTagged(true, 0, this.firstPart);
        vector.AddTagged(true, 1, this.secondPart);
        vector.Add(this.thirdPart);
        return new DerSequence(vector);
    }
}

/// <summary>
/// Static helpers for 16-bit record codes made of a high byte and a low byte: composing them, fixed
/// record sizes, display names, subtypes, codec lookup and range tests.
/// </summary>
internal abstract class CodecHelper {
    protected CodecHelper() {
    }

    public static int GetCode(Codec codec) {
        if (codec == null) {
            throw new ArgumentNullException();
        }
        return Combine(codec.GetHighByte(), codec.GetLowByte());
    }

    /// <summary>
    /// Only the low 8 bits of each half are kept. For example, Combine(8, 4) gives 2052 (0x0804),
    /// and Combine(0x108, 4) gives 2052 too.
    /// </summary>
    public static int Combine(short high, short low) {
        return (high & 255) << 8 | low & 255;
    }

    /// <summary>
    /// Returns -1 when the code has no fixed size and a byte count otherwise. For example, 2052
    /// (0x0804) gives 4 and 1800 gives 7.
    /// </summary>
    public static int GetRecordSize(int code) {
        switch (code) {
            case 2055:
            case 2056:
            case 2308:
            case 2309:
            case 2310:
            case 2321:
            case 2322:
            case 2323:
            case 2324:
            case 2325:
            case 2326:
            case 2327:
            case 2328:
            case 2329:
            case 2330:
            case 2331:
            case 2332:
                return -1;
            case 2052:
            case 2057:
            case 2074:
                return 4;
            case 2053:
            case 2058:
            case 2075:
                return 5;
            case 2054:
            case 2059:
            case 2076:
                return 6;
            case 1800:
                return 7;
            // Any other code with high byte 8, such as 2060, gets -1. So does a code whose high
            // byte fails IsBasicCode. Other codes take their size from KeyLength.ForCode on the
            // high byte.
            default: {
                short high = GetHighByte(code);
                if (8 == high || !CodeTable2.IsBasicCode(high)) {
                    return -1;
                }
                return KeyLength.ForCode(high);
            }
        }
    }

    /// <summary>
    /// Size for a codec, computed from its combined code. A null codec throws from GetCode.
    /// </summary>
    public static int MeasureKey(Codec codec) {
        return GetRecordSize(GetCode(codec));
    }

    /// <summary>
    /// Codes not listed here all share the default name string.
    /// </summary>
    public static string GetName(int code) {
        switch (code) {
            case 513:
                return StringTable.GetString(-301649679);
            case 515:
                return StringTable.GetString(-301649692);
            case 1025:
                return StringTable.GetString(-301649717);
            case 1281:
                return StringTable.GetString(-301649860);
            case 1537:
                return StringTable.GetString(-301649883);
            case 1027:
                return StringTable.GetString(-301649906);
            case 1283:
                return StringTable.GetString(-301649815);
            case 1539:
                return StringTable.GetString(-301649836);
            case 2052:
                return StringTable.GetString(-301649286);
            case 2053:
                return StringTable.GetString(-301649312);
            case 2054:
                return StringTable.GetString(-301649330);
            case 2055:
                return StringTable.GetString(-301648972);
            case 2056:
                return StringTable.GetString(-301648986);
            case 2057:
                return StringTable.GetString(-301649006);
            case 2058:
                return StringTable.GetString(-301648903);
            case 2059:
                return StringTable.GetString(-301648928);
            case 2074:
                return StringTable.GetString(-301648945);
            case 2075:
                return StringTable.GetString(-301649113);
            case 2076:
                return StringTable.GetString(-301649025);
            case 1800:
                return StringTable.GetString(-301649481);
            case 2308:
                return StringTable.GetString(-301649498);
            case 2309:
                return StringTable.GetString(-301649520);
            case 2310:
                return StringTable.GetString(-301649534);
            case 2321:
                return StringTable.GetString(-301649412);
            case 2322:
                return StringTable.GetString(-301649435);
            case 2323:
                return StringTable.GetString(-301649458);
            case 2324:
                return StringTable.GetString(-301649609);
            case 2325:
                return StringTable.GetString(-301649640);
            case 2326:
                return StringTable.GetString(-301649663);
            case 2327:
                return StringTable.GetString(-301649558);
            case 2328:
                return StringTable.GetString(-301649582);
            case 2329:
                return StringTable.GetString(-301648198);
            case 2330:
                return StringTable.GetString(-301648222);
            case 2331:
                return StringTable.GetString(-301648246);
            case 2332:
                return StringTable.GetString(-301648142);
            default:
                return StringTable.GetString(-301438206);
        }
    }

    /// <summary>
    /// Only the seven listed codes have a subtype. All others return -1.
    /// </summary>
    public static int GetSubtype(int code) {
        switch (code) {
            case 2074:
                return 31;
            case 2075:
                return 32;
            case 2076:
                return 33;
            case 1027:
                return 23;
            case 1283:
                return 24;
            case 1539:
                return 25;
            case 1800:
                return 41;
            default:
                return -1;
        }
    }

    /// <summary>
    /// For 2052 (0x0804) this gives 8, and GetLowByte gives 4.
    /// </summary>
    public static short GetHighByte(int code) {
        return (short)(code >> 8 & 255);
    }

    public static short GetLowByte(int code) {
        return (short)(code & 255);
    }

    /// <summary>
    /// Listed codes map to shared predefined Codec values. Every other code, including 2052, is
    /// rebuilt with Codec.Create from its two bytes.
    /// </summary>
    public static Codec ToKey(int code) {
        switch (code) {
            case 2055:
                return Codec.Code2055;
            case 2056:
                return Codec.Code2056;
            case 2308:
                return Codec.Code2308;
            case 2309:
                return Codec.Code2309;
            case 2310:
                return Codec.Code2310;
            case 2321:
                return Codec.Code2321;
            case 2322:
                return Codec.Code2322;
            case 2323:
                return Codec.Code2323;
            case 2324:
                return Codec.Code2324;
            case 2325:
                return Codec.Code2325;
            case 2326:
                return Codec.Code2326;
            case 2327:
                return Codec.Code2327;
            case 2328:
                return Codec.Code2328;
            case 2329:
                return Codec.Code2329;
            case 2330:
                return Codec.Code2330;
            case 2331:
                return Codec.Code2331;
            case 2332:
                return Codec.Code2332;
            case 1800:
                return Codec.Code1800;
            default:
                return Codec.Create(GetHighByte(code), GetLowByte(code));
        }
    }

    /// <summary>
    /// Appends the uppercase hex form to the name. For example, 2052 becomes "804" between the two
    /// separator strings.
    /// </summary>
    public static string FormatCode(int code) {
        string hex = Convert.ToString(code, 16).ToUpperInvariant();
        return GetName(code) + StringTable.GetString(-301648166) + hex + StringTable.GetString(-301355198);
    }

    public static bool IsExtendedRange(int code) {
        // True only for codes 0xFE00 through 0xFFFF. Shifting by 9 leaves 127 for exactly that
        // 512-code block.
        return code >> 9 == 127;
    }

    /// <summary>
    /// The unsigned compare is true only for 2074 through 2076, because smaller codes wrap to large
    /// values. Any code whose low byte is 3, such as 515 or 1027, is also a data code.
    /// </summary>
    public static bool IsDataCode(int code) {
        if ((uint)(code - 2074) <= 2u) {
            return true;
        }
        return 3 == GetLowByte(code);
    }

    /// <summary>
    /// Same test as IsRangeCode: codes 2308 through 2310.
    /// </summary>
    public static bool IsBof(int code) {
        return IsRangeCode(code);
    }

    public static bool IsRangeCode(int code) {
        if ((uint)(code - 2308) <= 2u) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for 2052-2054 and 2057-2059, the same codes that get fixed sizes 4, 5 and 6 in
    /// GetRecordSize.
    /// </summary>
    public static bool IsStyleCode(int code) {
        if ((uint)(code - 2052) <= 2u || (uint)(code - 2057) <= 2u) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for the twelve codes 2321 through 2332.
    /// </summary>
    public static bool IsGroupCode(int code) {
        if ((uint)(code - 2321) <= 11u) {
            return true;
        }
        return false;
    }

    public static readonly int RecordCode2308 = 2308;
    public static readonly int RecordCode2309 = 2309;
    public static readonly int RecordCode2310 = 2310;
    public static readonly int RecordCode2321 = 2321;
    public static readonly int RecordCode2322 = 2322;
    public static readonly int RecordCode2323 = 2323;
    public static readonly int RecordCode2324 = 2324;
    public static readonly int RecordCode2325 = 2325;
    public static readonly int RecordCode2326 = 2326;
    public static readonly int RecordCode2327 = 2327;
    public static readonly int RecordCode2328 = 2328;
    public static readonly int RecordCode2329 = 2329;
    public static readonly int RecordCode2330 = 2330;
    public static readonly int RecordCode2331 = 2331;
    public static readonly int RecordCode2332 = 2332;
}

/// <summary>
/// Cell item with a flag bitmask and a value type. The flags decide its encoded byte length and how
/// a date value is checked.
/// </summary>
internal sealed class ParsedStyle : CellItem {
    /// <summary>
    /// Reset clears this mask, but valueType keeps its value.
    /// </summary>
    private RecordFlag flags;

    internal CellValueType valueType = CellValueType.IsNull;

    public ParsedStyle() {
    }

    internal override CellItem Clone() {
        ParsedStyle copy = new ParsedStyle();
        copy.CopyFrom(this);
        return copy;
    }

    /// <summary>
    /// Base state is copied first. The flags and value type are copied only when the source is also
    /// a ParsedStyle.
    /// </summary>
    internal override void CopyFrom(CellItem item) {
        base.CopyFrom(item);
        if (!(item is ParsedStyle)) {
            return;
        }
        ParsedStyle other = (ParsedStyle)item;
        flags = other.flags;
        valueType = other.valueType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override CellValueType ValueType() {
        return valueType;
    }

    /// <summary>
    /// 543 covers bits 0-4 and 9, 224 covers bits 5-7, and 256 is bit 8. Flags 1 give 14, flags
    /// 1|32 give 22 and flags 256 give 18. Flags 32 alone give 20, because bits 5-7 are only
    /// checked inside the first branch.
    /// </summary>
    public override int GetByteLength() {
        if ((flags & (RecordFlag)543) != 0) {
            if ((flags & (RecordFlag)224) != 0) {
                return 22;
            }
            return 14;
        }
        if ((flags & (RecordFlag)256) != 0) {
            return 18;
        }
        return 20;
    }

    internal override void Reset() {
        base.Reset();
        flags = (RecordFlag)0;
    }

    internal void AddFlag(RecordFlag flag) {
        flags |= flag;
    }

    public bool HasFlag(RecordFlag flag) {
        return (flags & flag) != 0;
    }

    /// <summary>
    /// A numeric value is valid only outside the 1904 system. A non-date value is always valid. A
    /// date must be in 1904 or later, or in 1900-1903 only when date1904 is false. For example,
    /// 1902 with date1904 true gives false.
    /// </summary>
    public bool IsValidDate(bool date1904) {
        if (valueType == CellValueType.IsNumeric) {
            return !date1904;
        }
        if (!HasFlag(RecordFlag.Date)) {
            return true;
        }
        // The cast throws if the Date flag is set but GetValue does not return a DateTime.
        DateTime date = (DateTime)GetValue();
        int year = date.Year;
        return year >= 1904 || !date1904 && year >= 1900;
    }
}

/// <summary>
/// Writes the workbook's cached calculation arrays as an XML part: a root with a count, one element
/// per array and one child element per cell, row by row.
/// </summary>
internal sealed class ArrayCachePartWriter : PartWriterBase {
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrayValueList arrays;

    internal ArrayCachePartWriter(ExportContext7 context) {
        arrays = context.Workbook.Worksheets.Data.Calculation.CachedArrays;
    }

    internal override void WriteTo(XmlStreamWriter writer) {
        writer.WriteDeclaration();
        writer.WriteSimpleElement(StringTable.GetString(-301114035));
        writer.WriteAttributeValue(StringTable.GetString(-301380479), StringTable.GetString(-301116739));
        // The count is written before any array element, so it reflects the list as it is at this
        // point.
        writer.WriteAttributeValue(StringTable.GetString(-301096491), NumberFormatter.Format(arrays.Count));
        foreach (CachedValue[,] array in arrays) {
            writer.WriteSimpleElement(StringTable.GetString(-301288514));
            // Upper index plus one gives the length of each dimension. Upper indexes 2 and 0 give
            // 3 rows and 1 column, and the column attribute is then left out.
            int rows = ArrayUtil.GetUpperIndex(array, 0) + 1;
            int columns = ArrayUtil.GetUpperIndex(array, 1) + 1;
            writer.WriteAttributeValue(StringTable.GetString(-301432573), NumberFormatter.Format(rows));
            if (columns != 1) {
                writer.WriteAttributeValue(StringTable.GetString(-301284523), NumberFormatter.Format(columns));
            }
            for (int row = 0; row < rows; row++) {
                for (int column = 0; column < columns; column++) {
                    writer.WriteSimpleElement(StringTable.GetString(-301452720));
                    CachedValue value = array[row, column];
                    // A non-zero category is written as a type attribute. For category zero, an
                    // extra namespaced attribute is written only when HasSurroundingWhitespace
                    // reports true for the text.
                    if (value.Category != 0) {
                        writer.WriteAttributeValue(StringTable.GetString(-301371552), TypedValue.FormatCategory(value.Category));
                    } else if (value.Category != DataCategory.String && EnumStringConverter.HasSurroundingWhitespace(value.Text)) {
                        writer.WriteAttributeWithNamespace(StringTable.GetString(-301121921), null, StringTable.GetString(-301121937));
                    }
                    writer.WriteText(value.Text);
                    // A full end element closes every cell, even one with empty text.
                    writer.WriteFullEndElement();
                }
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }
}

/// <summary>
/// Binary-field curve of degree 571 with reduction terms 2, 5 and 10, given both to the base
/// constructor and by GetK1 to GetK3. It supports only coordinate system 6.
/// </summary>
internal sealed class SecT571R1Curve : BinaryCurveBase {
    protected readonly CurvePoint3 infinityPoint;

    private static readonly FieldElement2[] unitElements = new FieldElement2[1] {
        new SecT571FieldElement(Org.BouncyCastle.Math.BigInteger.One)
    };

    /// <summary>
    /// Both this constant and the order are parsed from hex strings as positive big integers.
    /// </summary>
    internal static readonly SecT571FieldElement Generator = new SecT571FieldElement(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHex(StringTable.GetString(-301758376))));

    internal static readonly SecT571FieldElement NegatedGenerator = (SecT571FieldElement)Generator.Trace();

    public SecT571R1Curve()
        : base(571, 2, 5, 10) {
        // The point at infinity has null coordinates and is created once per curve instance.
        infinityPoint = new CurvePoint3(this, null, null);
        // A is the field element 1, B is the Generator constant and the cofactor is 2.
        // CoordinateSystem 6 is the only value IsSupportedCofactor accepts.
        this.A = CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
        this.B = Generator;
        this.Order = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHex(StringTable.GetString(-301758015)));
        this.Cofactor = Org.BouncyCastle.Math.BigInteger.Two;
        this.CoordinateSystem = 6;
    }

    protected override Curve CreateCurve() {
        return new SecT571R1Curve();
    }

    public override bool IsSupportedCofactor(int coordinateSystem) {
        if (coordinateSystem == 6) {
            return true;
        }
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IPoint InfinityPoint() {
        return infinityPoint;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetFieldSize() {
        return 571;
    }

    public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger value) {
        return new SecT571FieldElement(value);
    }

    protected internal override IPoint CreateRawPoint(FieldElement2 x, FieldElement2 y) {
        return new CurvePoint3(this, x, y);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs) {
        return new CurvePoint3(this, x, y, zs);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsKoblitz() {
        return false;
    }

    public int GetDegree() {
        return 571;
    }

    public bool IsTrinomial() {
        return false;
    }

    public int GetK1() {
        return 2;
    }

    public int GetK2() {
        return 5;
    }

    public int GetK3() {
        return 10;
    }

    /// <summary>
    /// Flattens each point's raw X and Y into 9 limbs each, so there are 18 ulongs per point. For
    /// count 3 the table has 54 entries, and point i starts at i*18. Each coordinate must be a
    /// SecT571FieldElement or the cast throws.
    /// </summary>
    public override ICurveMultiplier PrecomputeTable(IPoint[] points, int offset, int count) {
        ulong[] table = new ulong[count * 9 * 2];
        int position = 0;
        for (int index = 0; index < count; index++) {
            IPoint point = points[offset + index];
            NineLimbField.CopyAt(((SecT571FieldElement)point.GetRawX()).Limbs, 0, table, position);
            position += 9;
            NineLimbField.CopyAt(((SecT571FieldElement)point.GetRawY()).Limbs, 0, table, position);
            position += 9;
        }
        return new LookupTable(this, table, count);
    }

    /// <summary>
    /// Keeps the flat limb array, the owning curve and the number of points it holds.
    /// </summary>
    private sealed class LookupTable : IPointTable {
        private readonly SecT571R1Curve curve;

        private readonly ulong[] table;

        private readonly int size;

        internal LookupTable(SecT571R1Curve curve, ulong[] table, int size) {
            this.curve = curve;
            this.table = table;
            this.size = size;
        }
    }
}

/// <summary>
/// Set of inclusive code ranges read from a stream and tested with a binary search over ascending
/// starts.
/// </summary>
internal sealed class CodeRangeSet {
    private int[] starts;

    private int[] lengths;

    /// <summary>
    /// Layout: a 32-bit count, then a 24-bit start and an 8-bit length per range. The mask keeps
    /// each length within 0-255, and a negative count throws when the arrays are allocated.
    /// </summary>
    internal CodeRangeSet(LittleEndianReader reader) {
        int count = reader.ReadInt32Le();
        starts = new int[count];
        lengths = new int[count];
        for (int index = 0; index < count; index++) {
            starts[index] = reader.ReadInt24();
            lengths[index] = reader.ReadUInt8() & 255;
        }
    }

    /// <summary>
    /// Assumes starts are ascending and ranges do not overlap. A range covers start through
    /// start+length inclusive. For example, with start 100 and length 5, code 105 is found and 106
    /// is not, because 105 &lt; 106 moves the search right. An empty set returns false.
    /// </summary>
    internal bool Contains(int code) {
        int low = 0;
        int high = starts.Length - 1;
        while (low <= high) {
            int middle = low + (high - low) / 2;
            if (starts[middle] + lengths[middle] < code) {
                low = middle + 1;
            } else {
                if (starts[middle] <= code) {
                    return true;
                }
                high = middle - 1;
            }
        }
        return false;
    }
}

internal sealed class PlaqueShape : ShapeBase {
    internal PlaqueShape(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, renderer) {
    }

    internal override System.Drawing.Drawing2D.GraphicsPath CreateOutline(System.Drawing.RectangleF bounds) {
        System.Drawing.PointF[] points;
        float radius;
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        points = new System.Drawing.PointF[8];
        radius = 0f;
        // An adjustment scales the shorter side by its value divided by ShapeScale. Without one,
        // the radius is 13% of the height, so a height of 100 gives 13.
        if (RenderContext2.GetFrame().Adjustments.Count > 0) {
            radius = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
        } else {
            radius = bounds.Height * 0.13f;
        }
        // A radius of zero or less falls back to a plain rectangle.
        if (radius <= 0f) {
            path.AddRectangle(bounds);
            path.CloseFigure();
            return path;
        }
        System.Drawing.RectangleF arcRect;
        float diameter = radius * 2f;
        System.Drawing.SizeF arcSize = new System.Drawing.SizeF(diameter, diameter);
        // X and Y are replaced so the arc square of side 2r is centred on a corner at (OffsetX,
        // OffsetY). Width and height are kept, and the original position is dropped in favour of
        // the offsets.
        bounds.X = -radius + OffsetX;
        bounds.Y = -radius + OffsetY;
        arcRect = new System.Drawing.RectangleF(bounds.Location, arcSize);
        points[0] = new System.Drawing.PointF(radius + OffsetX, OffsetY);
        points[1] = new System.Drawing.PointF(bounds.Width - radius + OffsetX, OffsetY);
        points[2] = new System.Drawing.PointF(bounds.Width + OffsetX, radius + OffsetY);
        points[3] = new System.Drawing.PointF(bounds.Width + OffsetX, bounds.Height - radius + OffsetY);
        points[4] = new System.Drawing.PointF(bounds.Width - radius + OffsetX, bounds.Height + OffsetY);
        points[5] = new System.Drawing.PointF(radius + OffsetX, bounds.Height + OffsetY);
        points[6] = new System.Drawing.PointF(OffsetX, bounds.Height - radius + OffsetY);
        points[7] = new System.Drawing.PointF(OffsetX, radius + OffsetY);
        path.AddLine(points[6], points[7]);
        // Each arc sweeps -90 degrees around a corner, so the corners curve inward. Moving arcRect
        // to Right, Bottom and back to Left centres it on each of the other corners in turn.
        path.AddArc(arcRect, 90f, -90f);
        path.AddLine(points[0], points[1]);
        arcRect.X = bounds.Right;
        path.AddArc(arcRect, 180f, -90f);
        path.AddLine(points[2], points[3]);
        arcRect.Y = bounds.Bottom;
        path.AddArc(arcRect, 270f, -90f);
        path.AddLine(points[4], points[5]);
        arcRect.X = bounds.Left;
        path.AddArc(arcRect, 360f, -90f);
        // The path ends by repeating the first left edge. It is not closed with CloseFigure.
        path.AddLine(points[6], points[7]);
        return path;
    }
}

/// <summary>
/// ASN.1 integer whose text form is a fixed prefix followed by the value.
/// </summary>
internal sealed class NumberValue : Asn1Integer {
    public NumberValue(Org.BouncyCastle.Math.BigInteger value)
        : base(value) {
    }

    public Org.BouncyCastle.Math.BigInteger GetValue() {
        return GetIntegerValue();
    }

    public override string ToString() {
        return StringTable.GetString(-301728268) + (object)GetValue();
    }
}

/// <summary>
/// Ordered list of web query parameter values tied to one connection.
/// </summary>
internal sealed class WebQueryParameterCollection : CollectionBase<ParameterValue> {
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal WebQueryConnection connection;

    internal WebQueryParameterCollection(WebQueryConnection connection) {
        this.connection = connection;
    }

    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    public ParameterValue this[int index] {
        // Out-of-range reads return null instead of throwing. The setter does no check of its own.
        get {
            if (index < 0 || index >= base.InnerList.Count) {
                return null;
            }
            return base.InnerList[index];
        }
        set {
            base.InnerList[index] = value;
        }
    }

    /// <summary>
    /// Returns the new item's index, which is Count-1 after the add.
    /// </summary>
    internal int AddItem(ParameterValue item) {
        base.InnerList.Add(item);
        return base.Count - 1;
    }

    /// <summary>
    /// Appends a fresh copy of each source item after the existing ones, so later changes to the
    /// source items do not reach this collection.
    /// </summary>
    internal void AddAll(WebQueryParameterCollection source) {
        ParameterValue copy = null;
        for (int index = 0; index < source.Count; index++) {
            copy = new ParameterValue();
            copy.CopyFrom(source[index]);
            AddItem(copy);
        }
    }
}
