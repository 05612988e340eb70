/*
 * Mixes several unrelated helpers: radar-chart placement and filling, wrappers for encoded byte
 * and sequence values, a holder of certificate match criteria, a table-driven GCM field
 * multiplier, a chart record builder and a decimal pattern parser. In the chart path,
 * PlaceRadialLabels computes each point's polar position, draws lines or a filled area, and
 * returns label entries that DrawPlacedLabels later consumes. In the multiplier, Sign builds the
 * lookup tables that Verify reads, so Sign must run first. The remaining types share no state with
 * each other.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Cells;

internal struct TextPainter
{
    /// <summary>
    /// Walks the points clockwise or counter-clockwise from the top (angle π/2), one step of
    /// 2π/pointCount each. Every point's distance from the centre is its value scaled by radius
    /// over the axis span bskw() − bsla(). Example: radius 100, span 10 − 0, value 5 with bskq()
    /// false gives distance 50. With pointCount 4 the first point lands at (centerX, centerY − 50).
    /// With pointCount 0 the loop never runs, so nothing is drawn and an empty list is returned.
    /// Each returned entry is object[5] {seriesIndex, pointIndex, label PointF, labelAxis, radius
    /// as a boxed double}.
    /// </summary>
    internal static ArrayList PlaceRadialLabels(RenderContext canvas, ChartSeriesNode series, Rectangle bounds, int pointCount)
    {
        ChartTitle host = series.GetHost();
        ChartAxisScale labelAxis = ((series.aqgv() == AxisGroup.Primary) ? host.GetPrimaryAxis() : host.GetSecondaryAxis());
        ChartAxisScale valueAxis = ((series.aqgv() == AxisGroup.Primary) ? host.GetTitleAxis() : host.GetValueAxis());
        FormatConditionList seriesList = host.GetCanvas();
        ArrayList arrayList = new ArrayList();
        double centerX = (double)bounds.X + (double)bounds.Width / 2.0;
        double centerY = (double)bounds.Y + (double)bounds.Height / 2.0;
        // Only the width sets the radius, so the bounds are expected to be square or the polygon
        // is sized by width alone.
        double radius = (double)bounds.Width / 2.0;
        double angleStep = 6.2831853071795862 / (double)pointCount;
        int seriesIndex = series.aqes();
        double angle = 1.5707963267948966;
        ArrayList linePoints = new ArrayList();
        IndexList pointIndexes = new IndexList();
        ArrayList areaPoints = new ArrayList();
        DataPointCollection points = series.GetSeriesCollection();
        for (int i = 0; i < pointCount; i++)
        {
            ChartElement3 point = points.GetPointAt(i);
            if (point != null && !point.bcib())
            {
                // With bskq() true the value is measured down from bskw(), otherwise up from
                // bsla(). This keeps the distance non-negative when the axis is reversed.
                double value = (valueAxis.bskq() ? Math.Abs(valueAxis.bskw() - point.bcio()) : Math.Abs(point.bcio() - valueAxis.bsla()));
                double distance = (double)radius * value / (valueAxis.bskw() - valueAxis.bsla());
                double x = centerX + distance * Math.Cos(angle);
                // Subtracting the sine turns the maths angle into screen coordinates, where y
                // grows downward.
                double y = centerY - distance * Math.Sin(angle);
                PointF pointF = new PointF((float)x, (float)y);
                linePoints.Add(pointF);
                pointIndexes.lxu(i);
                areaPoints.Add(pointF);
                point.GetTextFormat().oma((float)x, (float)y);
                point.GetLabel2();
                SizeF sizeF = DataLabelRenderer.MeasureLabel(canvas, labelAxis, seriesList, seriesIndex, i, (int)radius, i);
                // Pushes the label outward past the point by half its width plus half its height,
                // so the label box clears the marker.
                double labelDistance = distance + (double)sizeF.Width / 2.0 + (double)sizeF.Height / 2.0;
                double labelX = centerX + labelDistance * Math.Cos(angle);
                double labelY = centerY - labelDistance * Math.Sin(angle);
                // Labels whose anchor falls on or outside the host's width and height are dropped.
                // The point itself is still drawn.
                if (labelX > 0.0 && labelY > 0.0 && labelX < (double)((ChartElement)host).Width && labelY < (double)((ChartElement)host).Height)
                {
                    arrayList.Add(new object[5]
                    {
                        seriesIndex,
                        i,
                        new PointF((float)labelX, (float)labelY),
                        labelAxis,
                        radius
                    });
                }
            }
            else
            {
                // A null in linePoints marks a gap in the outline. The filled area instead
                // collapses a missing point to the centre, so its polygon keeps one vertex per
                // point.
                linePoints.Add(null);
                pointIndexes.lxu(i);
                areaPoints.Add(new PointF((float)centerX, (float)centerY));
            }
            // On the last point, point 0 is appended again, at the starting angle, to close the
            // outline. Only linePoints gets it, so areaPoints keeps exactly pointCount entries.
            if (i == pointCount - 1)
            {
                ChartElement3 point = points.GetPointAt(0);
                if (point != null && !point.bcib())
                {
                    double firstValue = (valueAxis.bskq() ? Math.Abs(valueAxis.bskw() - point.bcio()) : Math.Abs(point.bcio() - valueAxis.bsla()));
                    double firstDistance = (double)radius * firstValue / (valueAxis.bskw() - valueAxis.bsla());
                    double firstX = centerX + firstDistance * Math.Cos(1.5707963267948966);
                    double firstY = centerY - firstDistance * Math.Sin(1.5707963267948966);
                    PointF pointF2 = new PointF((float)firstX, (float)firstY);
                    linePoints.Add(pointF2);
                    pointIndexes.lxu(0);
                }
                else
                {
                    linePoints.Add(null);
                    pointIndexes.lxu(0);
                }
            }
            // The label axis's bskq() flag picks the sweep direction. The closing point always
            // uses π/2, which matches point 0 in either direction.
            if (labelAxis.bskq())
            {
                angle += angleStep;
            }
            else
            {
                angle -= angleStep;
            }
        }
        if (series.aqgw() != ChartType2.RadarFilled)
        {
            ChartGeometry.DrawSeriesLines(canvas, series, linePoints, pointIndexes, bounds);
        }
        else
        {
            FillRadarArea(canvas, areaPoints, series);
        }
        return arrayList;
    }

    /// <summary>
    /// Consumes the entries built by PlaceRadialLabels in order: it attaches the data labels and
    /// then draws each one at its stored position.
    /// </summary>
    internal static void DrawPlacedLabels(RenderContext canvas, ChartTitle title, ArrayList labels, bool attachFlag)
    {
        for (int i = 0; i < labels.Count; i++)
        {
            object[] array = (object[])labels[i];
            int seriesIndex = (int)array[0];
            int pointIndex = (int)array[1];
            PointF pointF = (PointF)array[2];
            ChartAxisScale axis = (ChartAxisScale)array[3];
            // The radius was boxed as a double, so a plain (int) unbox would throw.
            // Convert.ToInt32 rounds it to the nearest integer, with ties to even.
            int size = Convert.ToInt32(array[4]);
            DataLabelRenderer.AttachDataLabels(title, seriesIndex, pointIndex, attachFlag);
            ChartGeometry.bpmx(canvas, axis, seriesIndex, pointIndex, pointF, size);
        }
    }

    /// <summary>
    /// Fewer than two points cannot form a polygon, so nothing is filled. Each data point is given
    /// a zero-size rectangle at its vertex before the polygon path is handed to the series' data
    /// labels and to aqev().
    /// </summary>
    private static void FillRadarArea(RenderContext canvas, IList points, ChartSeriesNode series)
    {
        if (points.Count <= 1)
        {
            return;
        }
        PointF[] array = new PointF[points.Count];
        DrawingUtils.ProcessPoints(array);
        for (int i = 0; i < points.Count; i++)
        {
            PointF pointF = (PointF)points[i];
            array[i] = pointF;
            ChartElement3 point = series.GetSeriesCollection().GetPointAt(i);
            if (point != null)
            {
                point.bcib(new RectangleF(pointF.X, pointF.Y, 0f, 0f));
            }
        }
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
        graphicsPath.AddPolygon(array);
        series.GetDataLabels().bxdv(graphicsPath);
        series.aqev().aohy(graphicsPath);
    }
}
/// <summary>
/// Holds an immutable byte payload and exposes it as records or descriptors with tag class 0 and
/// number 20, unless a tag class and number are given. Equality and hashing go by the bytes.
/// </summary>
internal sealed class OctetString : StringValueBase
{
    private readonly byte[] contents;

    public OctetString(string str)
    {
        if (str == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301958715));
        }
        contents = TextCodec2.ncl(str);
    }

    /// <summary>
    /// Passes checkClone true, so the caller's array goes through ArrayCopier.acrp before it is
    /// stored.
    /// </summary>
    public OctetString(byte[] bytes)
        : this(bytes, checkClone: true)
    {
    }

    internal OctetString(byte[] bytes, bool checkClone)
    {
        if (bytes == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301958862));
        }
        contents = (checkClone ? ArrayCopier.acrp(bytes) : bytes);
    }

    /// <summary>
    /// Null gives null, and an existing OctetString is returned as is. A non-BinaryObject stream
    /// whose Open() yields an OctetString is unwrapped. A byte[] is coerced through the factory,
    /// and an IOException from that is rethrown as an ArgumentException. Everything else, including
    /// a stream that opens to another type, ends in the final ArgumentException naming the type.
    /// </summary>
    public static OctetString FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (obj is OctetString result)
        {
            return result;
        }
        if (obj is IStreamBase streamBase)
        {
            if (!(obj is BinaryObject))
            {
                if ((object)streamBase.Open() is OctetString result2)
                {
                    return result2;
                }
            }
        }
        else if (obj is byte[] input)
        {
            try
            {
                return (OctetString)(object)OctetStringFactory.Instance.CoerceValue(input);
            }
            catch (IOException serializationException)
            {
                throw new ArgumentException(StringTable.xjd(-301958865), StringTable.xjd(-301958786), serializationException);
            }
        }
        throw new ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(obj), StringTable.xjd(-301958805));
    }

    public static OctetString FromStream(CellRangeExpression expression, bool isExplicit)
    {
        return (OctetString)(object)OctetStringFactory.Instance.CoerceExpression(expression, isExplicit);
    }

    /// <summary>
    /// Unlike FromObject, this returns null rather than throwing when the value is not an
    /// OctetString. Only a null argument throws.
    /// </summary>
    public static OctetString FromEncodable(WritableContent c)
    {
        if (c == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301958816));
        }
        if ((object)c is OctetString result)
        {
            return result;
        }
        return null;
    }

    public static OctetString FromBufferedStream(CellRangeExpression expression, bool isExplicit)
    {
        return (OctetString)(object)OctetStringFactory.Instance.RequireExpression(expression, isExplicit);
    }

    public override string GetDataString()
    {
        return TextCodec2.ncl(contents);
    }

    internal override IAppendable ResolveTemplate(int encoding)
    {
        return new ByteBlockRecord(0, 20, contents);
    }

    internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNo)
    {
        return new ByteBlockRecord(tagClass, tagNo, contents);
    }

    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 20, contents);
    }

    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNo)
    {
        return new ByteArrayValue(tagClass, tagNo, contents);
    }

    /// <summary>
    /// Callers get the result of ArrayCopier.acrp rather than the stored field.
    /// </summary>
    public byte[] GetOctets()
    {
        return ArrayCopier.acrp(contents);
    }

    protected override bool EqualsCore(BinaryObject obj)
    {
        if ((object)obj is OctetString other)
        {
            return ArrayCopier.acro(contents, other.contents);
        }
        return false;
    }

    protected override int GetHashCodeCore()
    {
        return ArrayCopier.acro(contents);
    }

    /// <summary>
    /// Stores the caller's array directly, so any later change to that array shows through this
    /// value.
    /// </summary>
    internal static OctetString FromBytesNoCopy(byte[] bytes)
    {
        return new OctetString(bytes, checkClone: false);
    }

    internal sealed class OctetStringFactory : ValueAdapter
    {
        internal static readonly ValueAdapter Instance = new OctetStringFactory();

        private OctetStringFactory()
            : base(typeof(OctetString), 20)
        {
        }
    }
}
/// <summary>
/// Holds optional match criteria: subject, date, policy, name constraint, serial number, and two
/// OID sets. Clone produces an independent criteria object.
/// </summary>
internal sealed class SheetHost : IMatchable<CertificateWrapper2>, System.ICloneable
{
    public SheetHost()
    {
    }

    /// <summary>
    /// Scalar and reference criteria are shared with the source. Both OID sets are rebuilt as new
    /// HashSets, so adding OIDs to a clone does not touch the original.
    /// </summary>
    private SheetHost(SheetHost c)
    {
        subject = c.subject;
        validDate = c.validDate;
        policy = c.policy;
        nameConstraint = c.nameConstraint;
        serialNumber = c.serialNumber;
        extensionOids = new System.Collections.Generic.HashSet<ByteBuffer7>(c.extensionOids);
        policyOids = new System.Collections.Generic.HashSet<ByteBuffer7>(c.policyOids);
    }

    public object Clone()
    {
        return new SheetHost(this);
    }

    public CertificateWrapper2 GetSubject() => subject;
    public void SetSubject(CertificateWrapper2 value) => subject = value;

    public System.Nullable<System.DateTime> GetValidDate() => validDate;
    public void SetValidDate(System.Nullable<System.DateTime> value) => validDate = value;

    public CertificateHolder GetPolicy() => policy;
    public void SetPolicy(CertificateHolder value) => policy = value;

    public CertificateCollection GetNameConstraint() => nameConstraint;
    public void SetNameConstraint(CertificateCollection value) => nameConstraint = value;

    public Org.BouncyCastle.Math.BigInteger GetSerialNumber() => serialNumber;
    public void SetSerialNumber(Org.BouncyCastle.Math.BigInteger value) => serialNumber = value;

    public void AddPolicyOid(ByteBuffer7 c)
    {
        policyOids.Add(c);
    }

    public void AddPolicyOidFromBytes(byte[] c)
    {
        AddPolicyOid(ByteBuffer7.boay((object)c));
    }

    public void SetPolicyOids(System.Collections.Generic.IEnumerable<object> c)
    {
        policyOids = ToOidSet(c);
    }

    public void AddExtensionOid(ByteBuffer7 c)
    {
        extensionOids.Add(c);
    }

    /// <summary>
    /// Unlike AddPolicyOidFromBytes, the bytes pass through BinaryObject.FromBytes before
    /// ByteBuffer7.boay.
    /// </summary>
    public void AddExtensionOidFromBytes(byte[] c)
    {
        AddExtensionOid(ByteBuffer7.boay((object)BinaryObject.FromBytes(c)));
    }

    public void SetExtensionOids(System.Collections.Generic.IEnumerable<object> c)
    {
        extensionOids = ToOidSet(c);
    }

    /// <summary>
    /// A null input gives an empty set rather than null. Items that ByteBuffer7 treats as equal
    /// collapse into one entry.
    /// </summary>
    private System.Collections.Generic.ISet<ByteBuffer7> ToOidSet(System.Collections.Generic.IEnumerable<object> c)
    {
        var result = new System.Collections.Generic.HashSet<ByteBuffer7>();

        if (c != null)
        {
            foreach (var item in c)
            {
                result.Add(ByteBuffer7.boay(item));
            }
        }

        return result;
    }

    /// <summary>
    /// Every field is hidden from the debugger's variable view.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CertificateWrapper2 subject;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Nullable<System.DateTime> validDate;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CertificateHolder policy;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CertificateCollection nameConstraint;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Org.BouncyCastle.Math.BigInteger serialNumber;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.ISet<ByteBuffer7> policyOids = new System.Collections.Generic.HashSet<ByteBuffer7>();

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.ISet<ByteBuffer7> extensionOids = new System.Collections.Generic.HashSet<ByteBuffer7>();
}
internal sealed class ChartItem2
{
    internal int Index;

    internal CellColor2 Color;
}
/// <summary>
/// The buffer holds 4 bytes plus 2 per character, so "AB" needs 8 bytes. text must not be null,
/// because its Length is read before any write.
/// </summary>
internal sealed class ChartRecord : RecordBase
{
    internal ChartRecord(string text)
    {
        syh = 562;
        syg = new byte[4 + text.Length * 2];
        int num = 0;
        num = BinaryRecordCodec.WriteNullableString(syg, num, text);
    }
}
/// <summary>
/// Multiplies a 16-byte block by a fixed key in GF(2^128), using two 256-entry tables of key
/// multiples. One table serves even-indexed bytes and the other odd-indexed bytes, so each step
/// consumes two bytes.
/// </summary>
internal sealed class TableGcmMultiplier : IStateHandler
{
	private byte[] hashKey;

	private StateCodec.KeyState[][] tables;

	public TableGcmMultiplier()
	{
	}

	public void Sign(byte[] ks)
	{
		// The first call allocates the table array. Later calls with a key equal to the current
		// one return early and keep the existing tables.
		if (tables == null) tables = new StateCodec.KeyState[2][];
		else if (ArrayCopier.acro(hashKey, ks)) return;

		hashKey = ArrayCopier.acrp(ks);

		for (int i = 0; i < 2; ++i)
		{
			tables[i] = new StateCodec.KeyState[256];
			StateCodec.KeyState[] array = tables[i];
			// Table 1 starts from table 0's base entry shifted by eight more bits, which makes it
			// cover the odd byte of each pair.
			if (i == 0) { StateCodec.LoadElement(hashKey, out array[1]); StateCodec.ShiftRight7(ref array[1]); }
			else StateCodec.ShiftRight8Into(ref tables[i - 1][1], out array[1]);
			// Fills the table by doubling and adding. Entry 2j is entry j times x, and entry 2j+1
			// adds the base entry, so entry 3 = entry 2 ^ entry 1. Entry 0 stays zero.
			for (int j = 1; j < 128; ++j) { StateCodec.MultiplyByX(ref array[j], out array[j << 1]); StateCodec.XorElements(ref array[j << 1], ref array[1], out array[(j << 1) + 1]); }
		}
	}

	/// <summary>
	/// Overwrites the block in place with the product. Sign must have been called first, or tables
	/// is null.
	/// </summary>
	public void Verify(byte[] bytes)
	{
		int b7, b6;
		StateCodec.KeyState[] array = tables[0];
		StateCodec.KeyState[] array2 = tables[1];
		b7 = bytes[15];
		b6 = bytes[14];
		ulong num = array[b6].High ^ array2[b7].High;
		ulong num2 = array[b6].Low ^ array2[b7].Low;
		// Runs seven times (i = 12, 10, …, 0), after bytes 14 and 15 were handled above. Each step
		// shifts the 128-bit accumulator right by 16 bits. The 16 bits leaving the High word are
		// folded back through shifts by 0, 1, 2 and 7, which is the reduction for x^128 + x^7 +
		// x^2 + x + 1.
		for (int i = 12; i >= 0; i -= 2)
		{
			b7 = bytes[i + 1];
			b6 = bytes[i];
			ulong num3 = num << 48;
			num = array[b6].High ^ array2[b7].High ^ (num >> 16 | num2 << 48);
			num2 = array[b6].Low ^ array2[b7].Low ^ num2 >> 16 ^ num3 ^ num3 >> 1 ^ num3 >> 2 ^ num3 >> 7;
		}
		StateCodec.WriteElement(num2, num, bytes);
	}
}
internal sealed class DigestInfo : WritableContent
{
	private readonly Asn1Collection sequence;

	private DigestInfo(Asn1Collection c)
	{
		sequence = c;
	}

	/// <summary>
	/// Null maps to null and an existing DigestInfo is reused. Anything else must convert through
	/// Asn1Collection.FromObject.
	/// </summary>
	public static DigestInfo Wrap(object obj)
	{
		if (obj == null) return null;
		DigestInfo result = obj as DigestInfo;
		if (result != null) return result;
		return new DigestInfo(Asn1Collection.FromObject(obj));
	}

	public static DigestInfo WrapStream(CellRangeExpression expression, bool isExplicit)
	{
		return new DigestInfo(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Uses FromStreamOptional instead of FromStream; otherwise it is identical to WrapStream.
	/// </summary>
	public static DigestInfo WrapStreamLazy(CellRangeExpression expression, bool isExplicit)
	{
		return new DigestInfo(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
internal abstract class AbstractBase3
{
	protected AbstractBase3()
	{
	}
}
internal sealed class DecimalFormatParser : NumberPatternFormatter
{
    /// <summary>
    /// When text is null, the pattern from par.alkq() is used. If the aikt() pre-pass rewrites the
    /// pattern into sb, that rewritten text replaces the input and sb is cleared so it can collect
    /// literals.
    /// </summary>
    internal DecimalFormatParser(FormatContext2 par, string text)
        : base(par)
    {
        if (text == null)
        {
            text = par.alkq();
        }

        LoadSymbols(par.alkr());
        char[] array = text.ToCharArray();
        int i;
        System.Text.StringBuilder sb = new System.Text.StringBuilder(array.Length);
        if (aikt(array, 0, array.Length, sb) && sb.Length > 0)
        {
            array = StringHelper.bfha(sb);
            sb.Length = 0;
        }

        i = 0;
        int length = array.Length;
        int start = 0;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(array.Length);
        ParseState2 state = new ParseState2(par, aikr, sb, stringBuilder);
        aikr.biij(-1);
        while (i < length)
        {
            // A negative return encodes a new literal start as −(index) − 1. A return of −6
            // resumes at 5 and marks 5 as the start.
            i = ParsePatternChar(array, i, length, start, state);
            if (i < 0)
            {
                i = -i - 1;
                start = i;
            }
        }

        // Any characters after the last marked start are kept as trailing literal text.
        if (start < length)
        {
            sb.Append(array, start, length - start);
        }

        // aikr.biik() is reset to −1 before the loop. If the parse never set it, the whole text is
        // flushed; otherwise the flush stops one past that position.
        if (aikr.biik() < 0)
        {
            state.Flush(true, state.GetFullText().Length);
        }
        else
        {
            state.Flush(false, aikr.biik() + 1);
        }

        Initialize(state, stringBuilder.ToString());
    }

    /// <summary>
    /// Values flagged by DoubleFormatter.stu() become 0. Everything else is rounded through
    /// DecimalRounder.buea using aikr.biii().
    /// </summary>
    protected override double SafeRound(double c)
    {
        if (DoubleFormatter.stu(c))
        {
            return 0;
        }

        return DecimalRounder.buea(c, aikr.biii(), true);
    }

    /// <summary>
    /// Only the first occurrence of asuy is recorded, in slot 1 of starts and lengths. The text is
    /// returned unchanged, and both arrays need at least two slots when a match exists.
    /// </summary>
    protected override char[] ReplaceLiterals(char[] text, int[] starts, int[] lengths)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == asuy)
            {
                starts[1] = i;
                lengths[1] = 1;
                break;
            }
        }

        return text;
    }
}
