/*
 * Gathers internal helpers for workbook export and rendering. These are a writer for a query table
 * XML part, point arithmetic for a binary elliptic curve whose elements are BinaryField233Element
 * word arrays, a settings holder, two shape geometry builders, key constant tables, border info
 * comparison, point byte encoding and a PDF dictionary writer. The exporter's ExportMode(stream)
 * creates an archive entry writer and passes it to WriteNodes, which picks one of two element
 * writers for each field. The curve point class stores X, an L value in the Y slot and a single Z,
 * and its Add, Twice and AddMixed call one another for special cases, while CurveBase encodes
 * normalized points. Both shape classes read adjust values from the render context's frame, fall
 * back to built-in proportions, and shift geometry by edgeX and edgeY.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;

/// <summary>
/// Writes one part at a fixed path from the field list of its export context; the context is stored
/// at construction and read on every export.
/// </summary>
internal sealed class XmlTreeExporter : RelationshipItem
{
    /// <summary>
    /// Supplies both the skip check in Owner.Options and the Fields list, so it must be set before
    /// ExportMode(stream) runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;
    internal XmlTreeExporter(ExportContext7 exportContext)
    {
        context = exportContext;
    }
    
    /// <summary>
    /// Returns the same constant for every instance; the value does not depend on the context or
    /// its fields.
    /// </summary>
    internal override int ExportMode()
    {
        return 99;
    }
    
    internal override void ExportMode(ArchiveEntryStream stream)
    {
        // When the owner's options report skipping, the method returns before any entry writer is
        // created, so nothing is written to the stream.
        if (context.Owner.Options.IsSkipped())
        {
            return;
        }

        // The entry path is a literal, so every call targets the same part name; the flag and the
        // label from ApplicationInfo are passed to the helper unchanged.
        XmlStreamWriter xmlWriter = StreamHelper.CreateEntryWriter("xl/queryTables/queryTable1.xml", stream, true, ApplicationInfo.GetFifthLabel());
        WriteNodes(xmlWriter, context.Fields);
        xmlWriter.Flush();
    }
    
    /// <summary>
    /// Emits a queryTable root in the SpreadsheetML main namespace and one child per field in list
    /// order. Enabled fields become queryTableField with id from Tooltip, disabled ones become
    /// queryTableRefresh with lastColumnId from Category, and both use Label as name. Example:
    /// fields [enabled A, disabled B] yield queryTableField then queryTableRefresh. An empty list
    /// yields an empty root.
    /// </summary>
    internal static void WriteNodes(XmlStreamWriter writer, List<LabelData> fields)
    {
        // Called before the root element is opened so the standalone setting is in place ahead of
        // any content.
        writer.WriteStandalone(true);
        writer.WriteSimpleElement("queryTable");
        writer.WriteAttributeWithNamespace("xmlns", null, "http://schemas.openxmlformats.org/spreadsheetml/2006/main");

        for (int i = 0; i < fields.Count; i++)
        {
            LabelData queryTableField = fields[i];

            if (queryTableField.IsEnabled)
            {
                WriteNameValue(writer, queryTableField.Tooltip, queryTableField.Label);
            }
            else
            {
                WriteBlockValue(writer, queryTableField.Category, queryTableField.Label);
            }
        }

        // Closes the queryTable root; each child was already closed by its own writer, so this end
        // matches the root opened above.
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Serializes queryTableField
    /// </summary>
    [BoolFlag(true)]
    internal static void WriteNameValue(XmlStreamWriter writer, string id, string name)
    {
        writer.WriteSimpleElement("queryTableField");
        writer.WriteAttributeWithNamespace("id", null, id);

        writer.WriteAttributeWithNamespace("name", null, name);

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Serializes queryTableRefresh
    /// </summary>
    [BoolFlag(true)]
    internal static void WriteBlockValue(XmlStreamWriter writer, string lastColumnId, string name)
    {
        writer.WriteSimpleElement("queryTableRefresh");
        writer.WriteEscapedAttribute("lastColumnId", lastColumnId);

        writer.WriteEscapedAttribute("name", name);

        writer.WriteFullEndElement();
    }
}


/// <summary>
/// Curve point whose Y slot holds the L value used by the formulas below and whose Z array has one
/// entry; a Z equal to one lets each operation skip multiplications by Z.
/// </summary>
internal sealed class BinaryCurvePoint4 : EcPointBase2
{
    internal BinaryCurvePoint4(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
    {
    }

    internal BinaryCurvePoint4(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
    {
    }

    /// <summary>
    /// Builds a point from the affine coordinates with no curve and no Z array.
    /// </summary>
    protected override IPoint Copy()
    {
        return new BinaryCurvePoint4(null, GetAffineX(), GetAffineY());
    }

    /// <summary>
    /// Derives a Y value from the stored X and L as (L + X)·X, divided by Z unless Z is one.
    /// Example: with Z one, X = x and L = l, the result is (l + x)·x. Infinity or a zero X returns
    /// the raw Y slot unchanged.
    /// </summary>
    public override FieldElement2 Halve() {
		FieldElement2 x = this.GetRawX();
		FieldElement2 y = this.GetRawY();
		if (this.IsInfinity() || x.IsZero()) {
			return y;
		}
		FieldElement2 result = y.Add(x).Multiply(x);
		FieldElement2 z = this.GetRawZ()[0];
		if (!z.IsOne()) {
			result = result.Divide(z);
		}
		return result;
	}

    /// <summary>
    /// Parity flag for compressed encoding: true when exactly one of the raw Y slot and X reports
    /// odd. A zero X always gives false.
    /// </summary>
    protected internal override bool IsCompressedYOdd()
    {
        FieldElement2 x = GetRawX();
        if (x.IsZero())
        {
            return false;
        }

        FieldElement2 y = GetRawY();
        return !(y.IsOdd() == x.IsOdd());
    }
    
    /// <summary>
    /// Adds two points by working mostly on raw word arrays through Sect233Field, with few element
    /// allocations. Both operands are cast to BinaryField233Element, so other must use that element
    /// type. Infinity on either side returns the other operand. Both X zero gives infinity, and X1
    /// zero alone swaps the operands so the X2-zero branch below handles it.
    /// </summary>
    public override IPoint Add(IPoint other)
    {
        if (IsInfinity())
        {
            return other;
        }
        if (other.IsInfinity())
        {
            return this;
        }
        var curve = GetCurve();
        BinaryField233Element x1 = (BinaryField233Element)GetRawX();
        BinaryField233Element x2 = (BinaryField233Element)other.GetRawX();
        if (x1.IsZero())
        {
            if (x2.IsZero())
            {
                return curve.GetInfinity();
            }
            return other.Add(this);
        }
        BinaryField233Element l1 = (BinaryField233Element)GetRawY();
        BinaryField233Element z1 = (BinaryField233Element)GetRawZ()[0];
        BinaryField233Element l2 = (BinaryField233Element)other.GetRawY();
        BinaryField233Element z2 = (BinaryField233Element)other.GetRawZ()[0];
        // extended is the double-width buffer that holds unreduced products; t1, t2 and t3 are
        // reduced-size temporaries that are later reused as outputs.
        var extended = ArrayUtil2.CreateExtended();
        var t1 = ArrayUtil2.Create();
        var t2 = ArrayUtil2.Create();
        var t3 = ArrayUtil2.Create();
        var z1IsOne = z1.IsOne();
        // Cross-multiplies by the other point's Z so both share a denominator: t1 = X2·Z1 and t2 =
        // L2·Z1, copied unchanged when Z1 is one.
        if (z1IsOne)
        {
            ArrayUtil2.Copy(x2.words, t1);
            ArrayUtil2.Copy(l2.words, t2);
        }
        else
        {
            Sect233Field.Multiply(x2.words, z1.words, t1);
            Sect233Field.Multiply(l2.words, z1.words, t2);
        }
        var z2IsOne = z2.IsOne();
        // Likewise t3 = X1·Z2 and extended = L1·Z2, copied when Z2 is one.
        if (z2IsOne)
        {
            ArrayUtil2.Copy(x1.words, t3);
            ArrayUtil2.Copy(l1.words, extended);
        }
        else
        {
            Sect233Field.Multiply(x1.words, z2.words, t3);
            Sect233Field.Multiply(l1.words, z2.words, extended);
        }
        // Afterwards t2 holds B = L1·Z2 + L2·Z1 and extended holds A = X1·Z2 + X2·Z1; addition in
        // this field is XOR, so the sum is also the difference.
        Sect233Field.XorInto(extended, t2);
        Sect233Field.Add(t3, t1, extended);
        // A zero means equal X. If B is also zero the points are equal and Twice handles them;
        // otherwise they are negatives and the sum is infinity.
        if (ArrayUtil2.IsZero(extended))
        {
            if (ArrayUtil2.IsZero(t2))
            {
                return Twice();
            }
            return curve.GetInfinity();
        }
        else
        {
            // When the other point has X zero, the code switches to element arithmetic on the
            // normalized self: lambda = (y1 + L2)/x1 and x3 = lambda² + lambda + x1.
            if (x2.IsZero())
            {
                IPoint normalized = Normalize();
                x1 = (BinaryField233Element)normalized.GetXCoord();
                FieldElement2 y1 = normalized.Halve();
                FieldElement2 y2 = l2;
                FieldElement2 sum = y1.Add(y2);
                FieldElement2 lambda = sum.Divide(x1);
                FieldElement2 x3 = lambda.Square().Add(lambda).Add(x1);
                // A zero x3 returns a point whose Y slot is the curve's infinity-point value, with
                // no Z array.
                if (x3.IsZero())
                {
                    return new BinaryCurvePoint4(curve, x3, curve.GetInfinityPoint());
                }
                // Computes y3 from lambda, x1 and x3, then builds Z through
                // curve.CreatePoint(One), so the result carries a unit Z.
                FieldElement2 y3 = lambda.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
                FieldElement2 z3 = curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
                return new BinaryCurvePoint4(curve, x3, y3, new FieldElement2[]
                {
                    z3
                });
            }
            // Buffers are reused in place: extended = A², t3 = X1·Z2·B, t1 = X2·Z1·B, and X3 =
            // t3·t1 is written back into t3.
            Sect233Field.Square(extended, extended);
            Sect233Field.Multiply(t3, t2, t3);
            Sect233Field.Multiply(t1, t2, t1);
            var x3Words = t3;
            Sect233Field.Multiply(x3Words, t1, x3Words);
            // A zero X3 returns a point with X zero and the curve's infinity-point value in the Y
            // slot, with no Z array.
            if (ArrayUtil2.IsZero(x3Words))
            {
                return new BinaryCurvePoint4(curve, new BinaryField233Element(x3Words), curve.GetInfinityPoint());
            }
            // Z3 = B·A², times Z2 when Z2 is not one. The Z1 factor is applied only after L3,
            // because the L3 step needs Z3 without it.
            var z3Words = t2;
            Sect233Field.Multiply(z3Words, extended, z3Words);
            if (!z2IsOne)
            {
                Sect233Field.Multiply(z3Words, z2.words, z3Words);
            }
            // L3 = (A² + X2·Z1·B)² + Z3·(L1 + Z1). It is accumulated unreduced in extended and
            // reduced once into the t1 buffer.
            var l3Words = t1;
            Sect233Field.XorInto(extended, l3Words);
            Sect233Field.SquareUnreduced(l3Words, extended);
            Sect233Field.Add(l1.words, z1.words, l3Words);
            Sect233Field.MultiplyAdd(z3Words, l3Words, extended);
            Sect233Field.Reduce(extended, l3Words);
            if (!z1IsOne)
            {
                Sect233Field.Multiply(z3Words, z1.words, z3Words);
            }
            return new BinaryCurvePoint4(curve, new BinaryField233Element(x3Words), new BinaryField233Element(l3Words), new FieldElement2[]
            {
                new BinaryField233Element(z3Words)
            });
        }
    }
    
    /// <summary>
    /// Doubles with one Z. T = L² + L·Z (L² + L when Z is one), X3 = T², Z3 = T·Z², and L3 =
    /// ((L+X)² + T + Z²)·(L+X)² + Z⁴ + X3 + Z3. Infinity returns itself, and a zero X gives
    /// infinity.
    /// </summary>
    public override IPoint Twice()
    {
        if (IsInfinity())
        {
            return this;
        }
        var curve = GetCurve();
        var x1 = GetRawX();
        if (x1.IsZero())
        {
            return curve.GetInfinity();
        }
        var l1 = GetRawY();
        var z1 = GetRawZ()[0];
        bool z1IsOne = z1.IsOne();
        // Z² and Z⁴ are computed only when Z is not one; with Z one both reuse z1, since 1² = 1.
        FieldElement2 z1Squared = z1IsOne ? z1 : z1.Square();
        FieldElement2 t;
        if (z1IsOne)
        {
            t = l1.Square().Add(l1);
        }
        else
        {
            t = l1.Add(z1).Multiply(l1);
        }
        // A zero T yields a point with X zero and the curve's infinity-point value in the Y slot.
        if (t.IsZero())
        {
            return new BinaryCurvePoint4(curve, t, curve.GetInfinityPoint());
        }
        FieldElement2 x3 = t.Square();
        FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Squared);
        FieldElement2 sumSquared = l1.Add(x1).Square();
        FieldElement2 z1Fourth = z1IsOne ? z1 : z1Squared.Square();
        FieldElement2 l3 = sumSquared.Add(t).Add(z1Squared).Multiply(sumSquared).Add(z1Fourth).Add(x3).Add(z3);
        return new BinaryCurvePoint4(curve, x3, l3, new FieldElement2[]
        {
            z3
        });
    }
    
    /// <summary>
    /// Computes this doubled plus other. Infinity returns other, an infinite other returns Twice(),
    /// and a zero X1 returns other. An other with X zero or a Z other than one falls back to
    /// Twice().Add(other), so the fast path needs an affine other.
    /// </summary>
    public override IPoint AddMixed(IPoint other)
    {
        if (IsInfinity())
        {
            return other;
        }
        if (other.IsInfinity())
        {
            return Twice();
        }
        var curve = GetCurve();
        FieldElement2 x1 = GetRawX();
        if (x1.IsZero())
        {
            return other;
        }
        FieldElement2 x2 = other.GetRawX();
        FieldElement2 z2 = other.GetRawZ()[0];
        if (x2.IsZero() || !z2.IsOne())
        {
            return Twice().Add(other);
        }
        FieldElement2 l1 = GetRawY();
        FieldElement2 z1 = GetRawZ()[0];
        FieldElement2 l2 = other.GetRawY();
        FieldElement2 x1Squared = x1.Square();
        FieldElement2 l1Squared = l1.Square();
        FieldElement2 z1Squared = z1.Square();
        FieldElement2 l1z1 = l1.Multiply(z1);
        FieldElement2 t = l1Squared.Add(l1z1);
        FieldElement2 l2Negated = l2.Negate();
        // a combines negated L2·Z1² + L1² with T and X1²·Z1² through MultiplyPlusProduct; b =
        // (X2·Z1² + T)².
        FieldElement2 a = l2Negated.Multiply(z1Squared).Add(l1Squared).MultiplyPlusProduct(t, x1Squared, z1Squared);
        FieldElement2 x2z1Squared = x2.Multiply(z1Squared);
        FieldElement2 b = x2z1Squared.Add(t).Square();
        // A zero b with a zero a falls back to doubling other; a zero b alone gives infinity; a
        // zero a alone gives a point with X zero.
        if (b.IsZero())
        {
            if (a.IsZero())
            {
                return other.Twice();
            }
            return curve.GetInfinity();
        }
        else if (a.IsZero())
        {
            return new BinaryCurvePoint4(curve, a, curve.GetInfinityPoint());
        }
        else
        {
            // X3 = a²·X2·Z1², Z3 = a·b·Z1², and L3 combines (a + b)² with T, negated L2 and Z3.
            FieldElement2 x3 = a.Square().Multiply(x2z1Squared);
            FieldElement2 z3 = a.Multiply(b).Multiply(z1Squared);
            FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Negated, z3);
            return new BinaryCurvePoint4(curve, x3, l3, new FieldElement2[]
            {
                z3
            });
        }
    }

    /// <summary>
    /// Negates by keeping X and Z and replacing L with L + Z; infinity and points with a zero X are
    /// returned as they are.
    /// </summary>
    public override IPoint Negate13() {
		if (this.IsInfinity()) {
			return this;
		}
		FieldElement2 x = this.GetRawX();
		if (x.IsZero()) {
			return this;
		}
		FieldElement2 l = this.GetRawY();
		FieldElement2 z = this.GetRawZ()[0];
		return new BinaryCurvePoint4(this.GetCurve(), x, l.Add(z), new FieldElement2[]
		{
			z
		});
	}
}


/// <summary>
/// Mutable holder whose getter and setter share a name and differ only by parameter. Initial state:
/// not hidden, index -1, empty text, a comma as default name.
/// </summary>
internal sealed class SvgOptions
{
    private bool isHidden = false;

    private string text;

    /// <summary>
    /// -1 is the initial value and stays until Index(int) assigns another.
    /// </summary>
    private int index = -1;

    private bool isSelected;
    private string defaultName = ",";
    private bool isFixed;
    private FormatRecord4 format;

    internal SvgOptions()
    {
        text = string.Empty;
    }

    /// <summary>
    /// Returns empty for both null and empty text, so callers never get null even after Text(null).
    /// </summary>
    internal string Text()
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        return text;
    }

    internal void Text(string value)
    {
        text = value;
    }

    internal int Index()
    {
        return index;
    }

    internal void Index(int value)
    {
        index = value;
    }

    internal bool IsHidden()
    {
        return isHidden;
    }

    internal void IsHidden(bool value)
    {
        isHidden = value;
    }

    internal bool IsSelected()
    {
        return isSelected;
    }

    internal void IsSelected(bool value)
    {
        isSelected = value;
    }

    internal string DefaultName()
    {
        return defaultName;
    }

    internal void DefaultName(string value)
    {
        defaultName = value;
    }

    internal bool IsFixed()
    {
        return isFixed;
    }

    internal void IsFixed(bool value)
    {
        isFixed = value;
    }

    internal FormatRecord4 Format()
    {
        return format;
    }

    internal void Format(FormatRecord4 value)
    {
        format = value;
    }

    internal bool HasFormat()
    {
        return format != 0;
    }

    /// <summary>
    /// Copies every field from source, including format by plain assignment; source must not be
    /// null.
    /// </summary>
    internal void CopyFrom(SvgOptions source)
    {
        text = source.text;
        index = source.index;
        isHidden = source.isHidden;
        isSelected = source.isSelected;
        defaultName = source.defaultName;
        isFixed = source.isFixed;
        format = source.format;
    }
}


/// <summary>
/// Builds two stacked horizontal bars between 13.5% and 86.5% of the width, centered vertically.
/// GetPath stores the outer box in bounds, so GetBounds reflects the last path built.
/// </summary>
internal sealed class BarSymbolShape : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF bounds;

    internal BarSymbolShape(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
        // Initial bounds come from the options rectangle at the given origin and are used until
        // GetPath replaces them.
        bounds = new RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override GraphicsPath GetPath(RectangleF rect)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        PointF[] array = new PointF[8];
        // Bar height and gap scale with the shorter side, so a wide shape keeps its bars in
        // proportion to its height.
        float minSide = Math.Min(rect.Width, rect.Height);
        float barHeight = 0f;
        float gap = 0f;
        // Needs at least two adjust values, both divided by ShapeScale; the fallback constants are
        // divided by the same scale.
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 1)
        {
            barHeight = minSide * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
            gap = minSide * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
        }
        else
        {
            barHeight = minSide * (24562f / ShapeScale);
            gap = minSide * (11760f / ShapeScale);
        }

        // Example: width 200 and edgeX 0 give left 27 and right 173.
        float left = 0.135f * rect.Width + edgeX;
        float right = 0.865f * rect.Width + edgeX;
        // A non-positive bar height with a nonzero gap draws two open lines gap apart and returns
        // early, leaving bounds unchanged.
        if (barHeight <= 0f && gap != 0f)
        {
            float lineTop = (rect.Height - gap) / 2f + edgeY;
            array[0] = new PointF(left, lineTop);
            array[1] = new PointF(right, lineTop);
            array[2] = new PointF(left, lineTop + gap);
            array[3] = new PointF(right, lineTop + gap);
            graphicsPath.AddLine(array[0], array[1]);
            graphicsPath.StartFigure();
            graphicsPath.AddLine(array[2], array[3]);
            graphicsPath.StartFigure();
            return graphicsPath;
        }

        // When both are zero, one centered line is traced out and back and closed; array[7] is set
        // to array[0], so the bounds get zero height.
        if (barHeight == 0f && gap == 0f)
        {
            array[0] = new PointF(left, rect.Height / 2f + edgeY);
            array[1] = new PointF(right, rect.Height / 2f + edgeY);
            array[7] = array[0];
            graphicsPath.AddLine(array[0], array[1]);
            graphicsPath.AddLine(array[1], array[0]);
            graphicsPath.CloseFigure();
        }
        else
        {
            // Centers a block 2·barHeight + gap tall. Example: height 100, barHeight 20 and gap 10
            // give top 25 (plus edgeY), bars at 25–45 and 55–75.
            float top = (rect.Height - 2f * barHeight - gap) / 2f + edgeY;
            array[0] = new PointF(left, top);
            array[1] = new PointF(right, top);
            array[2] = new PointF(right, top + barHeight);
            array[3] = new PointF(left, top + barHeight);
            array[4] = new PointF(left, top + barHeight + gap);
            array[5] = new PointF(right, top + barHeight + gap);
            array[6] = new PointF(right, top + barHeight + gap + barHeight);
            array[7] = new PointF(left, top + barHeight + gap + barHeight);
            graphicsPath.AddLine(array[0], array[1]);
            graphicsPath.AddLine(array[1], array[2]);
            graphicsPath.AddLine(array[2], array[3]);
            graphicsPath.AddLine(array[3], array[0]);
            graphicsPath.CloseFigure();
            graphicsPath.AddLine(array[4], array[5]);
            graphicsPath.AddLine(array[5], array[6]);
            graphicsPath.AddLine(array[6], array[7]);
            graphicsPath.AddLine(array[7], array[4]);
            graphicsPath.CloseFigure();
        }

        // Spans from the first bar's top-left corner to the bottom of the second bar.
        bounds = new RectangleF(array[0].X, array[0].Y, array[1].X - array[0].X, array[7].Y - array[0].Y);
        return graphicsPath;
    }

    internal override RectangleF GetBounds(RectangleF rect)
    {
        return bounds;
    }

    /// <summary>
    /// Returns six points in order: right side at the upper bar's midline, right side at the lower
    /// bar's midline, bottom center, then the left pair and top center. Here adjust values are used
    /// directly as fractions, not divided by a scale. Example: rect 0,0,200,100 gives barHeight
    /// 24.562, gap 11.76, inset 27, margin 19.558, and points (173,31.839), (173,68.161),
    /// (100,80.442), (27,68.161), (27,31.839), (100,19.558).
    /// </summary>
    internal static PointF[] HexagonPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float left = rect.Left;
        float top = rect.Top;
        float right = rect.Right;
        float bottom = rect.Bottom;
        float centerX = left + rect.Width / 2f;
        float width = rect.Width;
        float height = rect.Height;
        float minSide = Math.Min(width, height);
        float barHeight = minSide * 0.24562f;
        float gap = minSide * (11760f / 100000f);
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            barHeight = minSide * (float)geometry.ShapeAdjustValues[0].Value;
            gap = minSide * (float)geometry.ShapeAdjustValues[1].Value;
        }

        float inset = width * 0.135f;
        float margin = (height - barHeight * 2f - gap) / 2f;
        PointF[] array = new PointF[6];
        array[0] = new PointF(right - inset, top + margin + barHeight / 2f);
        array[1] = new PointF(array[0].X, bottom - margin - barHeight / 2f);
        array[2] = new PointF(centerX, bottom - margin);
        array[3] = new PointF(left + inset, array[1].Y);
        array[4] = new PointF(array[3].X, array[0].Y);
        array[5] = new PointF(centerX, top + margin);
        return array;
    }
}


/// <summary>
/// Static identifiers for shape properties, each a branch of RootKey. Static initializers run in
/// textual order, so RootKey must stay above the branches or they would branch from null.
/// </summary>
internal abstract class ResourceKeys
{
    protected ResourceKeys()
    {
    }

    #region Constants

    public static readonly ObjectIdentifier RootKey = new ObjectIdentifier("shape");

    public static readonly ObjectIdentifier Key01 = RootKey.Branch("line");

    public static readonly ObjectIdentifier Key02 = RootKey.Branch("borderColor");

    public static readonly ObjectIdentifier Key03 = RootKey.Branch("lineStyle");

    public static readonly ObjectIdentifier Key04 = RootKey.Branch("lineWeight");

    public static readonly ObjectIdentifier Key05 = RootKey.Branch("weight");

    public static readonly ObjectIdentifier Key06 = RootKey.Branch("visible");

    public static readonly ObjectIdentifier Key07 = RootKey.Branch("beginArrowheadLength");

    public static readonly ObjectIdentifier Key08 = RootKey.Branch("beginArrowheadStyle");

    public static readonly ObjectIdentifier Key09 = RootKey.Branch("beginArrowheadWidth");

    public static readonly ObjectIdentifier Key10 = RootKey.Branch("endArrowheadLength");

    public static readonly ObjectIdentifier Key11 = RootKey.Branch("endArrowheadStyle");

    public static readonly ObjectIdentifier Key12 = RootKey.Branch("endArrowheadWidth");

    public static readonly ObjectIdentifier Key13 = RootKey.Branch("sourceRow");

    public static readonly ObjectIdentifier Key14 = RootKey.Branch("fromColId");

    public static readonly ObjectIdentifier Key15 = RootKey.Branch("fromColOff");

    public static readonly ObjectIdentifier Key16 = RootKey.Branch("fromRowId");

    public static readonly ObjectIdentifier Key17 = RootKey.Branch("fromRowOff");

    public static readonly ObjectIdentifier Key18 = RootKey.Branch("toColId");

    public static readonly ObjectIdentifier Key19 = RootKey.Branch("toColOff");

    public static readonly ObjectIdentifier Key20 = RootKey.Branch("toRowId");

    public static readonly ObjectIdentifier Key21 = RootKey.Branch("toRowOff");

    public static readonly ObjectIdentifier Key22 = RootKey.Branch("textBox");

    public static readonly ObjectIdentifier Key23 = RootKey.Branch("dx");

    public static readonly ObjectIdentifier Key24 = RootKey.Branch("dy");

    public static readonly ObjectIdentifier Key25 = RootKey.Branch("linkedCell");

    public static readonly ObjectIdentifier Key26 = RootKey.Branch("movementType");

    public static readonly ObjectIdentifier Key27 = RootKey.Branch("moveWithCells");

    public static readonly ObjectIdentifier Key28 = RootKey.Branch("name");

    public static readonly ObjectIdentifier Key29 = RootKey.Branch("printObject");

    public static readonly ObjectIdentifier Key30 = RootKey.Branch("redMoveVerticesPoints");

    public static readonly ObjectIdentifier Key31 = RootKey.Branch("sizeWithCells");

    public static readonly ObjectIdentifier Key32 = RootKey.Branch("textHorizontalAlignment");

    public static readonly ObjectIdentifier Key33 = RootKey.Branch("textVerticalAlignment");

    public static readonly ObjectIdentifier Key34 = RootKey.Branch("upperLeftColumn");

    public static readonly ObjectIdentifier Key35 = RootKey.Branch("upperLeftColumnOffset");

    public static readonly ObjectIdentifier Key36 = RootKey.Branch("upperLeftRow");

    public static readonly ObjectIdentifier Key37 = RootKey.Branch("upperLeftRowOffset");

    public static readonly ObjectIdentifier Key38 = RootKey.Branch("WrapText");

    #endregion
}

/// <summary>
/// Snapshot of one border's color, style name and line style, built either from one side of a Style
/// or from a Border.
/// </summary>
internal sealed class FontSchemeDefinition
{
    /// <summary>
    /// Dash style of the border.
    /// </summary>
    internal string styleName;

    /// <summary>
    /// Border color.
    /// </summary>
    internal CellColor2 color;

    /// <summary>
    /// Kept alongside styleName, but AreEqual compares only color and styleName, not this field.
    /// </summary>
    internal Aspose.Cells.CellBorderType borderType;

    internal FontSchemeDefinition()
    {
        color = new CellColor2(false);
        borderType = Aspose.Cells.CellBorderType.None;
    }

    internal static FontSchemeDefinition FromStyle(Aspose.Cells.Style style, Aspose.Cells.BorderType type)
    {
        FontSchemeDefinition bdrInfo = new FontSchemeDefinition();
        // An automatic color is replaced with AutomaticIndex 64, so equal automatic borders
        // compare by the same stored index.
        bdrInfo.color.CopyFields(style.Borders[type].InternalColor);
        if (bdrInfo.color.IsAutomatic())
        {
            bdrInfo.color.SetColor(ColorType.AutomaticIndex, 64);
        }

        bdrInfo.styleName = EnumStringConverter.CellBorderTypeToString(style.Borders[type].LineStyle);
        bdrInfo.borderType = style.Borders[type].LineStyle;
        return bdrInfo;
    }

    internal static FontSchemeDefinition FromBorder(Aspose.Cells.Border border)
    {
        FontSchemeDefinition bdrInfo = new FontSchemeDefinition();
        bdrInfo.color.CopyFields(border.InternalColor);
        if (bdrInfo.color.IsAutomatic())
        {
            bdrInfo.color.SetColor(ColorType.AutomaticIndex, 64);
        }

        bdrInfo.styleName = EnumStringConverter.CellBorderTypeToString(border.LineStyle);
        bdrInfo.borderType = border.LineStyle;
        return bdrInfo;
    }

    /// <summary>
    /// Checks whether the two borders are equal.
    /// </summary>
    internal static bool AreEqual(FontSchemeDefinition preBdrInfo, FontSchemeDefinition nextBdrInfo)
    {
        if (preBdrInfo == null && nextBdrInfo == null)
        {
            return true;
        }

        if ((preBdrInfo != null) && (nextBdrInfo != null))
        {
            if (preBdrInfo.color.IsDifferentFrom(nextBdrInfo.color))
            {
                return false;
            }

            if (!preBdrInfo.styleName.Equals(nextBdrInfo.styleName))
            {
                return false;
            }

            return true;
        }

        return false;
    }
}


/// <summary>
/// Encodes points as a prefix byte plus field bytes: a lone 0 for infinity, 2 or 3 followed by X
/// when compressed, and 4 followed by X and Y otherwise.
/// </summary>
internal abstract class CurveBase : IPoint
{
    protected internal CurveBase(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
    {
    }

    protected internal CurveBase(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
    {
    }

    /// <returns>A byte encoding of this element, compressed if requested.</returns>
    public override byte[] Encode(bool compressed)
    {
        if (IsInfinity())
        {
            return new byte[1];
        }

        // The buffer is sized by GetEncodedLength so it matches exactly what EncodeInto writes.
        byte[] array = new byte[GetEncodedLength(compressed)];
        EncodeInto(compressed, array, 0);
        return array;
    }
    
    /// <summary>
    /// Example: with 30-byte field elements, compressed length is 31 and uncompressed is 61, taking
    /// Y's length from Halve().
    /// </summary>
    public override int GetEncodedLength(bool compressed)
    {
        if (IsInfinity())
        {
            return 1;
        }

        if (compressed)
        {
            return 1 + GetXCoord().GetByteLength();
        }

        return 1 + GetXCoord().GetByteLength() + Halve().GetByteLength();
    }

    public override void EncodeInto(bool compressed, byte[] buffer, int offset)
    {
        if (IsInfinity())
        {
            buffer[offset] = 0;
            return;
        }

        // Normalizes first so X and the Y from Halve are affine; the compressed prefix is 3 when
        // IsCompressedYOdd is true, else 2.
        var normalized = this.Normalize();
        FieldElement2 x = normalized.GetXCoord();
        FieldElement2 y = normalized.Halve();
        if (compressed)
        {
            buffer[offset] = (byte)(normalized.IsCompressedYOdd() ? 3 : 2);
            x.EncodeTo(buffer, offset + 1);
            return;
        }

        buffer[offset] = 4;
        x.EncodeTo(buffer, offset + 1);
        y.EncodeTo(buffer, offset + 1 + x.GetByteLength());
    }

    /// <summary>
    /// Delegates to the curve's multiplier, so the multiplication method depends on the curve.
    /// </summary>
    public override IPoint Multiply(Org.BouncyCastle.Math.BigInteger k)
    {
        return GetCurve().GetMultiplier().Multiply(this, k);
    }
}


/// <summary>
/// Writes a PDF object whose dictionary holds a state entry from GetLabel and showButton fixed to
/// "0"; BeginObject and EndObject must be paired with the same instance.
/// </summary>
internal abstract class IDrawable : FontMetricsBase
{
    internal abstract string GetLabel();

    internal IDrawable(BlockStore store) : base(store)
    {
    }
    
    public override void WriteXml(PdfWriter2 writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("state", GetLabel());
        writer.WriteEntry("showButton", "0");
        writer.EndDictionary();
        writer.EndObject(this);
    }
}


internal sealed class RoundedBarShape : ShapeBase
{
    internal RoundedBarShape(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
    }
    
    /// <summary>
    /// Saves the canvas state, enables antialiasing, fills, strokes, draws text, then restores; the
    /// restore must stay last so these settings don't carry over to later drawing.
    /// </summary>
    internal override void Draw()
    {
        var graphicsState = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        // The right handle supplies line settings and the left handle fill settings, as the
        // IsNoLine and IsNoFill checks below show.
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            var graphicsPath = new GraphicsPath();
            PointF[] array = new PointF[4];
            float radius = 0f;
            // radius = height × first adjust value / ShapeScale, or 24% of the height without
            // adjust values. Example: height 50 gives a default radius of 12.
            if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 0)
            {
                radius = RenderContext2.GetRectangle().Height * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
            }
            else
            {
                radius = RenderContext2.GetRectangle().Height * 0.24f;
            }

            // A non-positive radius reduces the path to the left and right vertical edges as
            // separate figures.
            if (radius <= 0f)
            {
                array[0] = new PointF(edgeX, edgeY);
                array[1] = new PointF(edgeX, RenderContext2.GetRectangle().Height + edgeY);
                array[2] = new PointF(RenderContext2.GetRectangle().Width + edgeX, edgeY);
                array[3] = new PointF(RenderContext2.GetRectangle().Width + edgeX, RenderContext2.GetRectangle().Height + edgeY);
                graphicsPath.AddLine(array[0], array[1]);
                graphicsPath.StartFigure();
                graphicsPath.AddLine(array[2], array[3]);
            }
            else
            {
                float diameter = radius * 2f;
                var sizeF = new SizeF(diameter, diameter);
                var location = new PointF(edgeX, edgeY);
                var rect = new RectangleF(location, sizeF);
                // The fill arcs are offset by edgeX and edgeY, like the outline arcs below.
                rect.X = RenderContext2.GetRectangle().Width - diameter + edgeX;
                // Arcs run from top-right through 270°, 0°, 90° and 180°, each sweeping 90°. GDI+
                // joins consecutive arcs in one figure with straight segments, so closing the
                // figure gives a rounded rectangle.
                graphicsPath.AddArc(rect, 270f, 90f);
                rect.Y = RenderContext2.GetRectangle().Height - diameter + edgeY;
                graphicsPath.AddArc(rect, 0f, 90f);
                rect.X = edgeX;
                graphicsPath.AddArc(rect, 90f, 90f);
                rect.Y = edgeY;
                graphicsPath.AddArc(rect, 180f, 90f);
                graphicsPath.CloseFigure();
            }

            Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
            GraphicsCanvas.FillPath(brush, graphicsPath);
        }

        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            var graphicsPath2 = new GraphicsPath();
            PointF[] array2 = new PointF[4];
            float outlineRadius = 0f;
            // The outline repeats the radius computation on its own, with the same adjust value
            // and fallback as the fill.
            if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 0)
            {
                outlineRadius = RenderContext2.GetRectangle().Height * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
            }
            else
            {
                outlineRadius = RenderContext2.GetRectangle().Height * 0.24f;
            }

            if (outlineRadius <= 0f)
            {
                array2[0] = new PointF(edgeX, edgeY);
                array2[1] = new PointF(edgeX, RenderContext2.GetRectangle().Height + edgeY);
                array2[2] = new PointF(RenderContext2.GetRectangle().Width + edgeX, edgeY);
                array2[3] = new PointF(RenderContext2.GetRectangle().Width + edgeX, RenderContext2.GetRectangle().Height + edgeY);
                graphicsPath2.AddLine(array2[0], array2[1]);
                graphicsPath2.StartFigure();
                graphicsPath2.AddLine(array2[2], array2[3]);
            }
            else
            {
                float outlineDiameter = outlineRadius * 2f;
                var sizeF2 = new SizeF(outlineDiameter, outlineDiameter);
                var location2 = new PointF(edgeX, edgeY);
                var rect2 = new RectangleF(location2, sizeF2);
                rect2.X = RenderContext2.GetRectangle().Width - outlineDiameter + edgeX;
                graphicsPath2.AddArc(rect2, 270f, 90f);
                rect2.Y = RenderContext2.GetRectangle().Height - outlineDiameter + edgeY;
                graphicsPath2.AddArc(rect2, 0f, 90f);
                // StartFigure after each pair of arcs limits the stroke to the right and left
                // curved sides; no top or bottom edge is drawn.
                graphicsPath2.StartFigure();
                rect2.X = edgeX;
                graphicsPath2.AddArc(rect2, 90f, 90f);
                rect2.Y = edgeY;
                graphicsPath2.AddArc(rect2, 180f, 90f);
                graphicsPath2.StartFigure();
            }

            GraphicsCanvas.DrawPath(pen, graphicsPath2);
        }

        // Text is drawn over the fill and outline while the saved state is still active.
        base.DrawText();
        GraphicsCanvas.RestoreState(graphicsState);
    }
}


internal abstract class ThemeKeys
{
    protected ThemeKeys()
    {
    }

    #region Constants

    /// <summary>
    /// RootKey comes from CipherFamily.Root, so it depends on that class's static state being
    /// initialized first.
    /// </summary>
    public static readonly ObjectIdentifier RootKey = CipherFamily.Root;

    /// <summary>
    /// Each theme key branches from RootKey, which textual order initializes before them.
    /// </summary>
    public static readonly ObjectIdentifier ThemeKey01 = RootKey.Branch("axisTitle");

    public static readonly ObjectIdentifier ThemeKey02 = RootKey.Branch("dataTable");

    public static readonly ObjectIdentifier ThemeKey03 = RootKey.Branch("tickMarks");

    public static readonly ObjectIdentifier ThemeKey04 = RootKey.Branch("tickLabelsPosition");

    public static readonly ObjectIdentifier ThemeKey05 = RootKey.Branch("majorUnitIsAuto");

    public static readonly ObjectIdentifier ThemeKey06 = RootKey.Branch("minorUnitIsAuto");

    public static readonly ObjectIdentifier ThemeKey07 = RootKey.Branch("maxIsAuto");

    public static readonly ObjectIdentifier ThemeKey08 = RootKey.Branch("minIsAuto");

    public static readonly ObjectIdentifier ThemeKey09 = RootKey.Branch("crossesAt");

    #endregion
}
