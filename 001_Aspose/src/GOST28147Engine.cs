/*
 * Holds several independent internal types that share no state. FixedPointNumber is an immutable
 * binary fixed-point value built on BigInteger. DrawableNode writes a name/value object through
 * PdfWriter2, and GradientShape renders a custom shape driven by three adjust values. ElementPair
 * encodes as a two-element DER sequence, and the remaining types are small record writers and
 * readers. Criteria checks a DataSource candidate against each criterion that has been set and
 * rejects it at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Org.BouncyCastle.Math;

/// <summary>
/// Represents the value number / 2^scale, where scale counts binary fraction digits. Every
/// operation returns a new instance and never changes this one.
/// </summary>
internal sealed class FixedPointNumber
{
    /// <summary>
    /// Holds the raw scaled integer. For example, 2.5 at scale 2 is stored as 10, because 10 / 4 =
    /// 2.5.
    /// </summary>
    private readonly BigInteger number;
    private readonly int scale;

    /// <summary>
    /// Takes a raw value that is already scaled. A negative scale is rejected because the value
    /// would have no meaning.
    /// </summary>
    public FixedPointNumber(BigInteger number, int scale)
    {
        if (scale < 0)
        {
            throw new ArgumentException(StringTable.Decode(-301851509));
        }
        this.number = number;
        this.scale = scale;
    }

    /// <summary>
    /// Converts a whole integer by shifting it into place. For example, value 3 at scale 4 becomes
    /// raw 48, which is 48 / 16 = 3.
    /// </summary>
    public static FixedPointNumber Create(BigInteger value, int scale)
    {
        return new FixedPointNumber(value.ShiftLeft(scale), scale);
    }

    /// <summary>
    /// Two-operand operations on FixedPointNumber values compare raw integers directly, so both
    /// sides must use the same scale. A mismatch throws instead of giving a wrong result.
    /// </summary>
    private void CheckScale(FixedPointNumber other)
    {
        if (scale != other.scale)
        {
            throw new ArgumentException(StringTable.Decode(-301851413));
        }
    }

    /// <summary>
    /// Changes the precision while keeping the value. For example, raising scale 2 to scale 4
    /// shifts raw 10 left by 2 to 40, and 40 / 16 is still 2.5.
    /// </summary>
    public FixedPointNumber WithScale(int newScale)
    {
        if (newScale < 0)
        {
            throw new ArgumentException(StringTable.Decode(-301851509));
        }
        if (newScale == scale)
        {
            // Returning the same instance is possible because instances are immutable.
            return this;
        }
        return new FixedPointNumber(number.ShiftLeft(newScale - scale), newScale);
    }

    public FixedPointNumber Add(FixedPointNumber other)
    {
        CheckScale(other);
        return new FixedPointNumber(number.Add(other.number), scale);
    }

    /// <summary>
    /// Scales the integer before adding. For example, raw 10 at scale 2 (2.5) plus 1 gives 10 + 4 =
    /// 14, which is 3.5.
    /// </summary>
    public FixedPointNumber Add(BigInteger value)
    {
        return new FixedPointNumber(number.Add(value.ShiftLeft(scale)), scale);
    }

    public FixedPointNumber Negate()
    {
        return new FixedPointNumber(number.Negate(), scale);
    }

    /// <summary>
    /// Implemented as adding the negation, so it inherits the scale check from Add.
    /// </summary>
    public FixedPointNumber Subtract(FixedPointNumber other)
    {
        return Add(other.Negate());
    }

    public FixedPointNumber Subtract(BigInteger value)
    {
        return new FixedPointNumber(number.Subtract(value.ShiftLeft(scale)), scale);
    }

    /// <summary>
    /// The raw product carries twice the scale and is not rescaled. For example, 2.5 * 2.5 at scale
    /// 2 gives raw 100 at scale 4, which is 6.25. Callers must use WithScale before combining the
    /// result with scale-2 values.
    /// </summary>
    public FixedPointNumber Multiply(FixedPointNumber other)
    {
        CheckScale(other);
        return new FixedPointNumber(number.Multiply(other.number), scale + scale);
    }

    /// <summary>
    /// An integer factor needs no scaling, so the scale stays the same.
    /// </summary>
    public FixedPointNumber Multiply(BigInteger value)
    {
        return new FixedPointNumber(number.Multiply(value), scale);
    }

    /// <summary>
    /// Shifts the dividend up by scale first so the quotient keeps the same scale. For example, at
    /// scale 2, 2.5 / 2.0 is (10 &lt;&lt; 2) / 8 = 5, which is 1.25. Remainder bits are dropped.
    /// </summary>
    public FixedPointNumber Divide(FixedPointNumber other)
    {
        CheckScale(other);
        return new FixedPointNumber(number.ShiftLeft(scale).Divide(other.number), scale);
    }

    /// <summary>
    /// Divides the raw value directly, so precision is lost to the scale. For example, raw 10 / 3 =
    /// 3 at scale 2 gives 0.75, not 0.833.
    /// </summary>
    public FixedPointNumber Divide(BigInteger value)
    {
        return new FixedPointNumber(number.Divide(value), scale);
    }

    /// <summary>
    /// Multiplies the value by 2^bits and leaves the scale unchanged.
    /// </summary>
    public FixedPointNumber ShiftLeft(int bits)
    {
        return new FixedPointNumber(number.ShiftLeft(bits), scale);
    }

    public int CompareTo(FixedPointNumber other)
    {
        CheckScale(other);
        return number.CompareTo(other.number);
    }

    /// <summary>
    /// Scales the integer so it can be compared with the raw value.
    /// </summary>
    public int CompareTo(BigInteger value)
    {
        return number.CompareTo(value.ShiftLeft(scale));
    }

    /// <summary>
    /// Drops the fraction bits with an arithmetic right shift, which rounds toward negative
    /// infinity. For example, raw -10 at scale 2 (-2.5) gives -3. ToString relies on this and
    /// adjusts for it.
    /// </summary>
    public BigInteger TruncateToInteger()
    {
        return number.ShiftRight(scale);
    }

    /// <summary>
    /// Adds one half, rebuilt at this scale, then floors, so halves round upward. For example, 2.5
    /// gives 3, and -2.5 (raw -10 + 2 = -8) gives -2.
    /// </summary>
    public BigInteger RoundToInteger()
    {
        FixedPointNumber oneHalf = new FixedPointNumber(BigInteger.One, 1);
        return Add(oneHalf.WithScale(scale)).TruncateToInteger();
    }

    public int ToInt()
    {
        return TruncateToInteger().IntValue();
    }

    public long ToLong()
    {
        return TruncateToInteger().LongValue();
    }

    public int GetScale()
    {
        return scale;
    }

    /// <summary>
    /// Writes the integer part in decimal, then exactly scale binary fraction digits. For example,
    /// 2.5 at scale 2 prints "2.10". A scale of 0 prints only the integer.
    /// </summary>
    public override string ToString()
    {
        if (scale == 0)
        {
            return number.ToString();
        }

        BigInteger integerPart = TruncateToInteger();
        // Computes the fraction as the raw value minus the floored integer part. Because of the
        // floor, this difference is never negative.
        BigInteger fraction = number.Subtract(integerPart.ShiftLeft(scale));
        // For negative values, replaces the fraction with its complement so the digits show the
        // magnitude. For example, with -2.5 (raw -10, floor -3), the fraction 2 becomes 4 - 2 = 2.
        if (number.SignValue() < 0)
        {
            fraction = BigInteger.One.ShiftLeft(scale).Subtract(fraction);
        }
        // Undoes the floor so the printed integer part is truncated toward zero. In the example
        // above, -3 becomes -2, and the output is "-2.10".
        if (integerPart.SignValue() == -1 && !fraction.Equals(BigInteger.Zero))
        {
            integerPart = integerPart.Add(BigInteger.One);
        }

        // A negative value with magnitude below one would otherwise lose its sign. For example,
        // -0.25 at scale 2 prints "-0.01".
        string integerText = (number.SignValue() < 0 && integerPart.SignValue() == 0) ? "-0" : integerPart.ToString();
        char[] fractionChars = new char[scale];
        string fractionBits = fraction.ToString(2);
        int bitCount = fractionBits.Length;
        // Left-pads with zeros so the fraction always has exactly scale digits. For example,
        // fraction 1 at scale 3 becomes "001".
        int padding = scale - bitCount;
        for (int i = 0; i < padding; i++)
        {
            fractionChars[i] = '0';
        }
        for (int i = 0; i < bitCount; i++)
        {
            fractionChars[padding + i] = fractionBits[i];
        }

        StringBuilder builder = new StringBuilder(integerText);
        builder.Append('.');
        builder.Append(fractionChars);
        return builder.ToString();
    }

    /// <summary>
    /// Compares raw value and scale together, so 2.5 at scale 2 does not equal 2.5 at scale 4.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        FixedPointNumber other = obj as FixedPointNumber;
        if (other == null)
        {
            return false;
        }
        return number.Equals(other.number) && scale == other.scale;
    }

    /// <summary>
    /// Combines the same two fields that Equals compares, so equal instances get equal hash codes.
    /// </summary>
    public override int GetHashCode()
    {
        return number.GetHashCode() ^ scale;
    }
}

/// <summary>
/// Base for objects that write a fixed set of entries plus a subtype name. Subclasses supply the
/// kind, the body entries, and optionally extra output after the object is closed.
/// </summary>
internal abstract class DrawableNode : FontMetricsBase
{
    private RectangleF rectangle;
    /// <summary>
    /// A value of -1 means no index is set. The index is written only when it is zero or more.
    /// </summary>
    private int linkIndex = -1;

    internal abstract ShapeKind5 GetKind();

    [BoolFlag(true)]
    internal abstract void WriteBody(PdfWriter2 writer);

    internal DrawableNode(BlockStore store, RectangleF rectangle) : base(store)
    {
        this.rectangle = rectangle;
    }

    [BoolFlag(true)]
    internal virtual void WriteExtra(PdfWriter2 writer)
    {
    }

    /// <summary>
    /// Object start, dictionary start, optional encryption setup, header entries, subclass body,
    /// then both end calls, in that order. WriteExtra runs only after EndObject, so anything it
    /// writes lands outside this object.
    /// </summary>
    public override void Write(PdfWriter2 writer)
    {
        writer.StartObject(this);
        writer.WriteStart();
        // Prepare and SetEncryption run before any entries are written. This way the settings are
        // in place for every value of this object.
        if (ApplicationInfo2.GetSettings() != null)
        {
            ApplicationInfo2.GetSettings().Prepare(this);
            writer.SetEncryption(ApplicationInfo2.GetSettings());
        }
        writer.WriteNameValue(StringTable.Decode(-301245151), StringTable.Decode(-301245155));
        // The subtype value is a decoded prefix joined with the name that GetSubtypeName picks for
        // the kind.
        writer.WriteNameValue(StringTable.Decode(-301245176), StringTable.Decode(-301357307) + GetSubtypeName(GetKind()));
        writer.WriteNameRectangle(StringTable.Decode(-301245063), rectangle);
        if (ApplicationInfo2.GetKeyStore().UseAnnotationFlags())
        {
            writer.WriteNameInt(StringTable.Decode(-301245067), 28);
        }
        // Both the key store switch and a set index, zero or more, are needed for this entry.
        if (ApplicationInfo2.GetKeyStore().UseStructParents() && linkIndex >= 0)
        {
            writer.WriteNameInt(StringTable.Decode(-301245076), linkIndex);
        }
        WriteBody(writer);
        writer.WriteEnd();
        writer.EndObject(this);
        WriteExtra(writer);
    }

    /// <summary>
    /// Only two kinds are supported. Any other kind throws an exception that includes the kind's
    /// name.
    /// </summary>
    [BoolFlag(true)]
    private static string GetSubtypeName(ShapeKind5 kind)
    {
        switch (kind)
        {
            case ShapeKind5.Link:
                return StringTable.Decode(-301245104);
            case ShapeKind5.FileAttachment:
                return StringTable.Decode(-301245107);
            default:
                throw new Exception(StringTable.Decode(-301247824) + kind.ToString());
        }
    }

    public int GetLinkIndex()
    {
        return linkIndex;
    }

    public void SetLinkIndex(int index)
    {
        linkIndex = index;
    }
}

/// <summary>
/// Draws a custom shape whose geometry comes from three adjust values and a fixed table of entries,
/// paths, and path definitions. It also offers a static routine that computes anchor points for a
/// rectangle.
/// </summary>
internal sealed class GradientShape : ShapeBase
{
    internal GradientShape(RenderContext canvas, float left, float top, ShapeOptions2 options)
        : base(canvas, left, top, (ShapeObject)options)
    {
    }

    internal override void Render()
    {
        // These defaults are used when the frame has no three adjust values to supply.
        long adjust1 = 25000L;
        long adjust2 = 50000L;
        long adjust3 = 25000L;
        var frame = RenderContext2.GetFrame();
        // Adjust values are read at indexes 0 to 2, so they are used only when the frame holds
        // at least three.
        if (frame != null && frame.AdjustValues.Count > 2)
        {
            adjust1 = Convert.ToInt64(frame.AdjustValues[0]);
            adjust2 = Convert.ToInt64(frame.AdjustValues[1]);
            adjust3 = Convert.ToInt64(frame.AdjustValues[2]);
        }

        // The three adjust values are passed as named dimensions. The large constants in the
        // tables are passed through to ShapeGeometry3 unchanged.
        ShapeGeometry3 geometry = new ShapeGeometry3(
            new Dimension[]
            {
                new Dimension(StringTable.Decode(-301429113), adjust1),
                new Dimension(StringTable.Decode(-301429015), adjust2),
                new Dimension(StringTable.Decode(-301176721), adjust3)
            },
            new ColorStop[]
            {
                new ColorStop(StringTable.Decode(-300964690), (BorderStyle)0, 50000L, -27273042329602L, -27273042329604L, false),
                new ColorStop(StringTable.Decode(-300964712), (BorderStyle)11, 0L, 27273042316902L, -27273042329612L, false),
                new ColorStop(StringTable.Decode(-300963206), (BorderStyle)11, 0L, 27273042316901L, 100000L, false),
                new ColorStop(StringTable.Decode(-301423263), (BorderStyle)0, -27273042329604L, -27273042329614L, 100000L, false),
                new ColorStop(StringTable.Decode(-300964713), (BorderStyle)0, -27273042329604L, -27273042329613L, 100000L, false),
                new ColorStop(StringTable.Decode(-300963529), (BorderStyle)2, -27273042329615L, -27273042329616L, 4L, false),
                new ColorStop(StringTable.Decode(-301106263), (BorderStyle)1, -27273042329654L, 0L, -27273042329617L, false),
                new ColorStop(StringTable.Decode(-300963463), (BorderStyle)0, -27273042329618L, 2L, 1L, false),
                new ColorStop(StringTable.Decode(-300963472), (BorderStyle)0, -27273042329619L, -27273042329619L, 1L, false),
                new ColorStop(StringTable.Decode(-300963507), (BorderStyle)0, -27273042329615L, -27273042329615L, 1L, false),
                new ColorStop(StringTable.Decode(-300963516), (BorderStyle)1, -27273042329620L, 0L, -27273042329621L, false),
                new ColorStop(StringTable.Decode(-300962126), (BorderStyle)14, -27273042329622L, 0L, 0L, false),
                new ColorStop(StringTable.Decode(-300962553), (BorderStyle)0, -27273042329623L, -27273042329603L, -27273042329619L, false),
                new ColorStop(StringTable.Decode(-300964722), (BorderStyle)0, 100000L, -27273042329624L, -27273042329604L, false),
                new ColorStop(StringTable.Decode(-300964616), (BorderStyle)11, 0L, 27273042316903L, -27273042329625L, false),
                new ColorStop(StringTable.Decode(-300964617), (BorderStyle)0, -27273042329604L, 27273042316903L, 100000L, false),
                new ColorStop(StringTable.Decode(-300964306), (BorderStyle)1, -27273042329618L, -27273042329615L, 0L, false),
                new ColorStop(StringTable.Decode(-300963538), (BorderStyle)0, -27273042329603L, -27273042329603L, 1L, false),
                new ColorStop(StringTable.Decode(-300963547), (BorderStyle)0, -27273042329627L, -27273042329627L, 1L, false),
                new ColorStop(StringTable.Decode(-300963556), (BorderStyle)1, -27273042329629L, 0L, -27273042329630L, false),
                new ColorStop(StringTable.Decode(-300963573), (BorderStyle)14, -27273042329631L, 0L, 0L, false),
                new ColorStop(StringTable.Decode(-301103179), (BorderStyle)0, -27273042329632L, -27273042329618L, -27273042329603L, false),
                new ColorStop(StringTable.Decode(-300964031), (BorderStyle)1, -27273042329618L, -27273042329633L, 0L, false),
                new ColorStop(StringTable.Decode(-300964626), (BorderStyle)1, -27273042329628L, -27273042329633L, 0L, false),
                new ColorStop(StringTable.Decode(-300963582), (BorderStyle)1, -27273042329616L, 0L, -27273042329615L, false),
                new ColorStop(StringTable.Decode(-300964635), (BorderStyle)0, -27273042329636L, 1L, 2L, false),
                new ColorStop(StringTable.Decode(-300964315), (BorderStyle)1, -27273042329634L, 0L, -27273042329637L, false),
                new ColorStop(StringTable.Decode(-300964644), (BorderStyle)1, -27273042329635L, -27273042329637L, 0L, false),
                new ColorStop(StringTable.Decode(-300964661), (BorderStyle)0, -27273042329616L, 1L, 2L, false),
                new ColorStop(StringTable.Decode(-300964671), (BorderStyle)1, -27273042329610L, 0L, -27273042329640L, false),
                new ColorStop(StringTable.Decode(-301288712), (BorderStyle)1, -27273042329609L, -27273042329627L, 0L, false),
                new ColorStop(StringTable.Decode(-301106293), (BorderStyle)5, -27273042329627L, -27273042329633L, 0L, false),
                new ColorStop(StringTable.Decode(-300964808), (BorderStyle)1, 0L, 0L, -27273042329643L, false),
                new ColorStop(StringTable.Decode(-300964821), (BorderStyle)1, -27273042329609L, -27273042329624L, 0L, false),
                new ColorStop(StringTable.Decode(-300964830), (BorderStyle)2, -27273042329618L, -27273042329628L, 2L, false),
                new ColorStop(StringTable.Decode(-300962139), (BorderStyle)0, -27273042329615L, 1L, 2L, false),
                new ColorStop(StringTable.Decode(-300964839), (BorderStyle)5, -27273042329624L, -27273042329647L, 0L, false),
                new ColorStop(StringTable.Decode(-300965818), (BorderStyle)1, -27273042329648L, 0L, -27273042329643L, false),
                new ColorStop(StringTable.Decode(-300964799), (BorderStyle)1, 0L, 0L, -27273042329649L, false),
                new ColorStop(StringTable.Decode(-300964776), (BorderStyle)1, -27273042329655L, 0L, -27273042329643L, false),
                new ColorStop(StringTable.Decode(-300964864), (BorderStyle)1, -27273042329643L, -27273042329648L, 0L, false),
                new ColorStop(StringTable.Decode(-300964843), (BorderStyle)1, -27273042329655L, 0L, -27273042329648L, false),
                new ColorStop(StringTable.Decode(-300962470), (BorderStyle)0, -27273042329602L, 1L, 2L, true),
                new ColorStop(StringTable.Decode(-300962492), (BorderStyle)0, -27273042329601L, 1L, 4L, true),
                new ColorStop(StringTable.Decode(-300965064), (BorderStyle)0, -27273042329601L, 3L, 4L, true),
                new ColorStop(StringTable.Decode(-300962482), (BorderStyle)0, -27273042329601L, 1L, 2L, true)
            },
            new ShapePath3[]
            {
                new ShapePath3(-27273042329641L, -27273042329609L, -27273042329656L),
                new ShapePath3(-27273042329638L, -27273042329642L, -27273042329656L),
                new ShapePath3(-27273042329647L, -27273042329609L, -27273042329656L),
                new ShapePath3(-27273042329646L, -27273042329611L, -27273042329655L),
                new ShapePath3(-27273042329639L, -27273042329642L, 0L)
            },
            new GradientPoint[]
            {
                new GradientPoint(false, 27273042316901L, 0L, -27273042329613L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329635L, -27273042329642L),
                new GradientPoint(false, 27273042316902L, 0L, -27273042329612L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329638L, -27273042329609L),
                new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316903L, 0L, -27273042329625L, -27273042329610L, -27273042329642L)
            },
            new PathDefinition[]
            {
                new PathDefinition(
                    new FormulaOperator[] { (FormulaOperator)1, (FormulaOperator)2, (FormulaOperator)2, (FormulaOperator)3, (FormulaOperator)3, (FormulaOperator)2, (FormulaOperator)0 },
                    new long[]
                    {
                        -27273042329641L, -27273042329609L, -27273042329639L, -27273042329642L,
                        -27273042329635L, -27273042329642L, -27273042329618L, -27273042329603L,
                        -27273042329651L, -27273042329652L, -27273042329618L, -27273042329603L,
                        -27273042329653L, -27273042329649L, -27273042329638L, -27273042329642L
                    },
                    0L, 0L, (ArcDirection)1, false, false),
                new PathDefinition(
                    new FormulaOperator[] { (FormulaOperator)1, (FormulaOperator)3, (FormulaOperator)2, (FormulaOperator)3, (FormulaOperator)0 },
                    new long[]
                    {
                        -27273042329618L, -27273042329611L, -27273042329618L, -27273042329603L,
                        -27273042329655L, -27273042329655L, -27273042329615L, -27273042329609L,
                        -27273042329618L, -27273042329603L, -27273042329657L, -5400000L
                    },
                    0L, 0L, (ArcDirection)5, false, false),
                new PathDefinition(
                    new FormulaOperator[] { (FormulaOperator)1, (FormulaOperator)3, (FormulaOperator)2, (FormulaOperator)2, (FormulaOperator)2, (FormulaOperator)2, (FormulaOperator)3, (FormulaOperator)2, (FormulaOperator)3, (FormulaOperator)2, (FormulaOperator)3 },
                    new long[]
                    {
                        -27273042329646L, -27273042329645L, -27273042329618L, -27273042329603L,
                        -27273042329653L, -27273042329649L, -27273042329638L, -27273042329642L,
                        -27273042329641L, -27273042329609L, -27273042329639L, -27273042329642L,
                        -27273042329635L, -27273042329642L, -27273042329618L, -27273042329603L,
                        -27273042329651L, -27273042329643L, -27273042329618L, -27273042329611L,
                        -27273042329618L, -27273042329603L, -27273042329655L, -27273042329655L,
                        -27273042329615L, -27273042329609L, -27273042329618L, -27273042329603L,
                        -27273042329657L, -5400000L
                    },
                    0L, 0L, (ArcDirection)0, true, false)
            },
            new BoundPair(-27273042329608L, -27273042329609L),
            new BoundPair(-27273042329610L, -27273042329611L));
        // The kind is set before GetPaths, which turns the definitions into paths for the bounds.
        geometry.SetKind(CustomKind.Custom);

        float left = OffsetX;
        float top = OffsetY;
        float width = RenderContext2.GetRectangle().Width;
        float height = RenderContext2.GetRectangle().Height;
        RectangleF bounds = new RectangleF(left, top, width, height);

        // The saved state is restored after the outline is drawn. This keeps the anti-alias
        // setting from leaking into later drawing.
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        GraphicsPath[] paths = geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        int pathCount = paths.Length;
        // With no paths, nothing is drawn.
        if (pathCount == 0)
        {
            return;
        }
        // Starts at the second-to-last path, so the last path is never filled or stroked here.
        // Walking backward paints path 0 last, on top. For example, with three paths the order is
        // 1, then 0.
        for (int i = pathCount - 2; i >= 0; i--)
        {
            // Fill is skipped when the fill handle reports no fill. Stroking is decided
            // separately.
            if (!RenderContext2.GetLeftHandle().IsNoFill())
            {
                Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), paths[i]);
                // Every path except path 0 gets a color transform made from GlowEffect2 before it
                // is filled. This sets those paths apart from the topmost one.
                if (i != 0)
                {
                    ShapeGeometry.ApplyColorTransform(brush, (ColorMapper)new GlowEffect2());
                }
                GraphicsCanvas.FillPath(brush, paths[i]);
                // A new brush is created for each path, so each one is disposed right after use.
                brush.Dispose();
            }
            if (!RenderContext2.GetRightHandle().IsNoLine())
            {
                GraphicsCanvas.DrawPath(pen, paths[i]);
            }
        }
        // The outline is drawn while the anti-alias setting is still active.
        base.DrawOutline();
        GraphicsCanvas.RestoreState(state);
    }

    /// <summary>
    /// Computes five points for a rectangle. Here the adjust values are fractions of the shorter
    /// side, defaulting to 0.25, 0.5, and 0.25, unlike the units Render uses. For example, with a
    /// 200x100 rectangle at the origin: size is 100, adjusts are 25, 50, and 25, halfDelta is 12.5,
    /// and radius is 81.25.
    /// </summary>
    internal static PointF[] ComputeShapePoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float left = rect.X;
        float top = rect.Y;
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;
        float width = rect.Width;
        float height = rect.Height;
        float size = Math.Min(width, height);

        float adjust1 = size * 0.25f;
        float adjust2 = size * 0.5f;
        float adjust3 = size * 0.25f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
        {
            adjust1 = size * (float)geometry.ShapeAdjustValues[0].Value;
            adjust2 = size * (float)geometry.ShapeAdjustValues[1].Value;
            adjust3 = size * (float)geometry.ShapeAdjustValues[2].Value;
        }

        float halfDelta = (adjust2 - adjust1) / 2f;
        float radius = (width - adjust1 - halfDelta) / 2f;

        PointF[] points = new PointF[5];
        // For the 200x100 example, this point is (175, 0).
        points[0] = new PointF(right - adjust2 / 2f, top);
        // For the example, sqrt(1 - 625/10000) is about 0.968, which gives about (147.4, 25). If
        // adjust3 is greater than height, the square root argument is negative and Math.Sqrt
        // returns NaN.
        points[1] = new PointF(right - adjust2 - radius + radius * (float)Math.Sqrt(1f - adjust3 * adjust3 / (height * height)), top + adjust3);
        // For the example, points 2, 3, and 4 are (12.5, 0), (93.75, 100), and about (197.4, 25).
        points[2] = new PointF(left + adjust1 / 2f, top);
        points[3] = new PointF(left + (width - halfDelta) / 2f, bottom);
        points[4] = new PointF(points[1].X + adjust2, points[1].Y);
        return points;
    }
}

internal sealed partial class ElementPair : WritableContent
{
    private readonly ValueWrapper source;
    private readonly GroupInfo target;

    /// <summary>
    /// Both members are required, and either null throws.
    /// </summary>
    public ElementPair(ValueWrapper source, GroupInfo target)
    {
        this.source = source ?? throw new ArgumentNullException(StringTable.Decode(-301973404));
        this.target = target ?? throw new ArgumentNullException(StringTable.Decode(-301973423));
    }

    /// <summary>
    /// A null input gives null, and an existing ElementPair is returned as is. Any other object is
    /// converted to an Asn1Collection and passed to the constructor that takes a collection.
    /// </summary>
    public static ElementPair FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        ElementPair pair = obj as ElementPair;
        if (pair != null)
        {
            return pair;
        }
        return new ElementPair(Asn1Collection.FromObject(obj));
    }

    public static ElementPair Wrap(CellRangeExpression expression, bool explicitly)
    {
        return new ElementPair(Asn1Collection.FromStream(expression, explicitly));
    }

    /// <summary>
    /// Differs from Wrap only in the factory it uses: Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static ElementPair WrapStrict(CellRangeExpression expression, bool explicitly)
    {
        return new ElementPair(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public GroupInfo GetTarget()
    {
        return target;
    }

    public ValueWrapper GetSource()
    {
        return source;
    }

    /// <summary>
    /// Returns the same member as GetSource.
    /// </summary>
    public ValueWrapper GetPrimary()
    {
        return source;
    }

    /// <summary>
    /// Encodes source first and target second. Any reader must expect that order.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(source, target);
    }
}

/// <summary>
/// Holds a minimum and maximum degree as bytes, so each ranges from 0 to 255. It never reports
/// itself as degenerate.
/// </summary>
internal sealed class Polynomial3 : PolynomialBase
{
    private readonly byte minDegree;
    private readonly byte maxDegree;

    public Polynomial3(ValueKind6 kind, byte minDegree, byte maxDegree) : base(kind)
    {
        this.minDegree = minDegree;
        this.maxDegree = maxDegree;
    }

    public Polynomial3(ValueKind6 kind, ValueKind6 first, ValueKind6 second, byte minDegree, byte maxDegree)
        : base(kind, first, second)
    {
        this.minDegree = minDegree;
        this.maxDegree = maxDegree;
    }

    public Polynomial3(ValueKind6 kind, ValueKind6[] first, ValueKind6[] second, byte minDegree, byte maxDegree)
        : base(kind, first, second)
    {
        this.minDegree = minDegree;
        this.maxDegree = maxDegree;
    }

    public override int MaxDegree
    {
        get { return maxDegree & 255; }
    }

    public override int MinDegree
    {
        get { return minDegree & 255; }
    }

    public override bool IsDegenerate
    {
        get { return false; }
    }
}

/// <summary>
/// Writes one pivot item per record under tag 178. The flags field packs four booleans into bits 1,
/// 2, 8, and 16.
/// </summary>
internal sealed class PivotItemListWriter : TaggedBlock
{
    internal PivotItemListWriter()
    {
        SetTag((short)178);
    }

    /// <summary>
    /// For example, an item that is hidden and missing gives 1 | 16 = 17. Bit 4 is never set.
    /// </summary>
    private short GetFlags(Aspose.Cells.Pivot.PivotItem item)
    {
        short flags = 0;
        if (item.GetHiddenFlag())
        {
            flags |= 1;
        }
        if (item.GetDetailHiddenFlag())
        {
            flags |= 2;
        }
        if (item.GetFormulaFlag())
        {
            flags |= 8;
        }
        if (item.GetMissingFlag())
        {
            flags |= 16;
        }
        return flags;
    }

    /// <summary>
    /// Reverses GetFlags, but it only sets flags to true and never clears them. Bits outside 1, 2,
    /// 8, and 16 are ignored.
    /// </summary>
    internal static void ApplyFlags(Aspose.Cells.Pivot.PivotItem item, short flags)
    {
        if ((flags & 1) != 0)
        {
            item.SetHiddenFlag(true);
        }
        if ((flags & 2) != 0)
        {
            item.SetDetailHiddenFlag(true);
        }
        if ((flags & 8) != 0)
        {
            item.SetFormulaFlag(true);
        }
        if ((flags & 16) != 0)
        {
            item.SetMissingFlag(true);
        }
    }

    internal void WriteItem(Aspose.Cells.Pivot.PivotItem item)
    {
        WriteRecord((short)item.ItemType, GetFlags(item), (ushort)item.CacheIndex, item.RawName);
    }

    /// <summary>
    /// Layout: bytes 0 to 1 hold the type, 2 to 3 the flags, 4 to 5 the cache index, and 6 to 7 the
    /// name length, followed by the encoded name. The size is 8 plus the encoded byte count of the
    /// name.
    /// </summary>
    internal void WriteRecord(short itemType, short flags, ushort cacheIndex, string name)
    {
        int offset = 0;
        SetSize((short)(8 + StringCodec.GetByteCount(name)));
        Data = new byte[GetSize()];
        Array.Copy(BitConverter.GetBytes(itemType), 0, Data, offset, 2);
        Array.Copy(BitConverter.GetBytes(flags), 0, Data, offset + 2, 2);
        Array.Copy(BitConverter.GetBytes(cacheIndex), 0, Data, offset + 4, 2);
        offset += 6;
        if (name == null)
        {
            // 0xFFFF in the length field marks a missing name, and nothing follows it.
            Data[offset++] = 255;
            Data[offset++] = 255;
            return;
        }
        // The length field stores the character count, while the record size uses the encoded byte
        // count.
        Array.Copy(BitConverter.GetBytes((ushort)name.Length), 0, Data, offset, 2);
        offset += 2;
        StringCodec.Write(Data, offset, name);
    }
}

internal sealed class LayoutRecord : SizedBlock
{
    internal LayoutRecord() : base(509, 11, 32, 32, 32)
    {
    }
}

internal sealed class ParsedMessage
{
    internal HeaderInfo header;
    internal PartRecord body;
    internal BlockList footer;
    internal Placeholder8 tags;
    internal ReservedMarkerA startPoint;
    internal ReservedMarkerA endPoint;
    internal Placeholder6 color;
    internal UnusedMarker style;
    internal PayloadMessage4 reference;
    internal ParsedMessage container;

    internal ParsedMessage()
    {
    }

    /// <summary>
    /// Enters a length-prefixed region and reads tags until a tag of kind 0 ends the message. Kinds
    /// 1, 2, and 7 are parsed, and all other kinds are skipped using their payload. If a tag
    /// repeats, the later value overwrites the earlier one.
    /// </summary>
    internal static ParsedMessage ReadFrom(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
        ParsedMessage message = new ParsedMessage();
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
                case 0:
                    return message;
                case 1:
                    message.header = HeaderInfo.Deserialize(reader);
                    continue;
                case 2:
                    message.body = PartRecord.ReadFrom(reader);
                    continue;
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 9:
                    reader.SkipField(token.Payload);
                    continue;
                case 7:
                    // When a reference is read, container is set to the message itself. A null
                    // reference leaves container as it was.
                    message.reference = PayloadMessage4.Read(reader);
                    if (message.reference == null)
                    {
                        continue;
                    }
                    message.container = message;
                    continue;
            }
            // Kinds not listed in the switch fall through to here and are skipped, the same as the
            // listed skip kinds.
            reader.SkipField(token.Payload);
        }
    }
}

internal sealed class ElementDecorator
{
    public ElementDecorator()
    {
    }

    /// <summary>
    /// When the attribute is present, its trimmed text is compared exactly, with case mattering,
    /// against a decoded constant. A match disables the drawable, and any other value enables it.
    /// An absent attribute leaves the drawable unchanged.
    /// </summary>
    public static void ApplyVisibility(IDrawable2 drawable, StyledNode node)
    {
        if (node.GetAttributes().ContainsKey(StringTable.Decode(-301255878)))
        {
            string value = node.GetAttributes()[StringTable.Decode(-301255878)].ToString().Trim();
            drawable.SetEnabled(!(StringTable.Decode(-301365065) == value));
        }
    }
}

internal partial class Criteria : IMatchable<DataSource>, ICloneable
{
    private byte[] subjectHash;
    private DataSource exactMatch;
    private DateTime? notBefore;
    private ISet<ObjectIdentifier> extendedKeyUsages;
    private bool isNegated;
    private ConfigDefaults issuerPattern;
    private bool[] requiredKeyUsage;
    private ISet<ObjectIdentifier> policies;
    private DateTime? validAt;
    private BigInteger serialNumber;
    private ConfigDefaults subjectPattern;
    private ISet<ByteBuffer7> attributes;
    private byte[] issuerHash;
    private ValueWrapper subjectName;
    private ObjectIdentifier extendedKeyUsage;
    /// <summary>
    /// A value of -1 means no check. A value of -2 requires the candidate to report -1. Values
    /// below -2 are rejected by SetPathLength.
    /// </summary>
    private int pathLength = -1;
    /// <summary>
    /// Decides how MatchesAttributes combines its results. When true, all listed attributes must be
    /// present. When false, any one of them is enough.
    /// </summary>
    private bool defaultMatch = true;

    public Criteria()
    {
    }

    /// <summary>
    /// Copies field by field. Arrays and sets are assigned directly, so the copy shares those
    /// instances with the original.
    /// </summary>
    public Criteria(Criteria other)
    {
        subjectHash = other.subjectHash;
        pathLength = other.pathLength;
        exactMatch = other.exactMatch;
        notBefore = other.notBefore;
        extendedKeyUsages = other.extendedKeyUsages;
        isNegated = other.isNegated;
        issuerPattern = other.issuerPattern;
        requiredKeyUsage = other.requiredKeyUsage;
        defaultMatch = other.defaultMatch;
        policies = other.policies;
        validAt = other.validAt;
        serialNumber = other.serialNumber;
        subjectPattern = other.subjectPattern;
        attributes = other.attributes;
        issuerHash = other.issuerHash;
        subjectName = other.subjectName;
        extendedKeyUsage = other.extendedKeyUsage;
    }

    public virtual object Clone()
    {
        return new Criteria(this);
    }

    public byte[] GetSubjectHash()
    {
        return ArrayCopier.Clone(subjectHash);
    }

    public void SetSubjectHash(byte[] value)
    {
        subjectHash = ArrayCopier.Clone(value);
    }

    public int GetPathLength()
    {
        return pathLength;
    }

    /// <summary>
    /// Passes the value through CheckPathLength, which rejects anything below -2.
    /// </summary>
    public void SetPathLength(int value)
    {
        pathLength = CheckPathLength(value);
    }

    public DataSource GetExactMatch()
    {
        return exactMatch;
    }

    public void SetExactMatch(DataSource value)
    {
        exactMatch = value;
    }

    public DateTime? GetNotBefore()
    {
        return notBefore;
    }

    public void SetNotBefore(DateTime? value)
    {
        notBefore = value;
    }

    public bool GetIsNegated()
    {
        return isNegated;
    }

    public void SetIsNegated(bool value)
    {
        isNegated = value;
    }

    public ConfigDefaults GetIssuerPattern()
    {
        return issuerPattern;
    }

    public void SetIssuerPattern(ConfigDefaults value)
    {
        issuerPattern = value;
    }

    public bool[] GetRequiredKeyUsage()
    {
        return ArrayCopier.Clone(requiredKeyUsage);
    }

    public void SetRequiredKeyUsage(bool[] value)
    {
        requiredKeyUsage = ArrayCopier.Clone(value);
    }

    public bool GetDefaultMatch()
    {
        return defaultMatch;
    }

    public void SetDefaultMatch(bool value)
    {
        defaultMatch = value;
    }

    public DateTime? GetValidAt()
    {
        return validAt;
    }

    public void SetValidAt(DateTime? value)
    {
        validAt = value;
    }

    public BigInteger GetSerialNumber()
    {
        return serialNumber;
    }

    public void SetSerialNumber(BigInteger value)
    {
        serialNumber = value;
    }

    public ConfigDefaults GetSubjectPattern()
    {
        return subjectPattern;
    }

    public void SetSubjectPattern(ConfigDefaults value)
    {
        subjectPattern = value;
    }

    public byte[] GetIssuerHash()
    {
        return ArrayCopier.Clone(issuerHash);
    }

    public void SetIssuerHash(byte[] value)
    {
        issuerHash = ArrayCopier.Clone(value);
    }

    public ValueWrapper GetSubjectName()
    {
        return subjectName;
    }

    public void SetSubjectName(ValueWrapper value)
    {
        subjectName = value;
    }

    public ObjectIdentifier GetExtendedKeyUsage()
    {
        return extendedKeyUsage;
    }

    public void SetExtendedKeyUsage(ObjectIdentifier value)
    {
        extendedKeyUsage = value;
    }

    /// <summary>
    /// Returns false for a null candidate. Otherwise the checks run in a fixed order and stop at
    /// the first failure. The issuer and subject hash checks always run, but they pass when no hash
    /// is set.
    /// </summary>
    public virtual bool Matches(DataSource candidate)
    {
        if (candidate == null)
        {
            return false;
        }
        if (exactMatch != null && !exactMatch.Equals(candidate))
        {
            return false;
        }
        if (serialNumber != null && !serialNumber.Equals(candidate.SerialNumber()))
        {
            return false;
        }
        // isNegated flips the flag passed to EqualsOrdered for both the issuer and subject
        // patterns.
        if (issuerPattern != null && !issuerPattern.EqualsOrdered(candidate.HashAlgorithm(), !isNegated))
        {
            return false;
        }
        if (subjectPattern != null && !subjectPattern.EqualsOrdered(candidate.SignatureAlgorithm(), !isNegated))
        {
            return false;
        }
        if (notBefore.HasValue && !candidate.IsValidAt(notBefore.Value))
        {
            return false;
        }
        if (subjectName != null && !subjectName.Equals(candidate.CertificateSet()))
        {
            return false;
        }
        if (pathLength != -1 && !MatchesPathLength(candidate))
        {
            return false;
        }
        if (requiredKeyUsage != null && !MatchesKeyUsage(candidate))
        {
            return false;
        }
        if (!ItemCollector.IsNullOrEmpty(extendedKeyUsages) && !MatchesExtendedKeyUsages(candidate))
        {
            return false;
        }
        if (!MatchesExtension(issuerHash, candidate, OrderedKeyMap.ConstantKey02))
        {
            return false;
        }
        if (!MatchesExtension(subjectHash, candidate, OrderedKeyMap.ConstantKey19))
        {
            return false;
        }
        if (validAt.HasValue && !MatchesValidAt(candidate))
        {
            return false;
        }
        if (extendedKeyUsage != null && !extendedKeyUsage.Equals(candidate.CertificateSet().Source()))
        {
            return false;
        }
        if (policies != null && !MatchesPolicies(candidate))
        {
            return false;
        }
        if (!ItemCollector.IsNullOrEmpty(attributes) && !MatchesAttributes(candidate))
        {
            return false;
        }
        return true;
    }

    protected internal int ComputeIssuerHashCode()
    {
        return ArrayCopier.HashCode(issuerHash);
    }

    protected internal bool IssuerPatternEquals(Criteria other)
    {
        return PatternsEqual(issuerPattern, other.issuerPattern);
    }

    protected internal bool SerialNumberEquals(Criteria other)
    {
        return object.Equals(serialNumber, other.serialNumber);
    }

    protected internal bool IssuerHashEquals(Criteria other)
    {
        return ArrayCopier.AreEqual(issuerHash, other.issuerHash);
    }

    /// <summary>
    /// For example, with pathLength 2, a constraint of 3 passes and a constraint of 1 fails. With
    /// pathLength -2, only a constraint of -1 passes.
    /// </summary>
    private bool MatchesPathLength(DataSource candidate)
    {
        int constraint = candidate.PathLengthConstraint();
        if (pathLength == -2)
        {
            return constraint == -1;
        }
        return constraint >= pathLength;
    }

    /// <summary>
    /// Passes when the candidate has no list or lists AnyExtendedKeyUsage. Otherwise every wanted
    /// usage must appear. For example, wanting {A, B} against the list [A] fails.
    /// </summary>
    private bool MatchesExtendedKeyUsages(DataSource candidate)
    {
        IList<ObjectIdentifier> usages = candidate.GetExtendedKeyUsageList();
        if (usages != null && !usages.Contains((ObjectIdentifier)IPolicyItem.AnyExtendedKeyUsage))
        {
            foreach (ObjectIdentifier usage in extendedKeyUsages)
            {
                if (!usages.Contains(usage))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Passes when the candidate has no flags. Otherwise every required true index must be true in
    /// the candidate. For example, required [false, true] against [true] fails because index 1 is
    /// past the candidate's length.
    /// </summary>
    private bool MatchesKeyUsage(DataSource candidate)
    {
        bool[] usage = candidate.UsageFlags();
        if (usage != null)
        {
            for (int i = 0; i < requiredKeyUsage.Length; i++)
            {
                if (requiredKeyUsage[i])
                {
                    if (i >= usage.Length || !usage[i])
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A candidate with no attribute collection never matches. With defaultMatch true, the first
    /// missing attribute returns false. With defaultMatch false, the first present attribute
    /// returns true. If no attribute differs from defaultMatch, defaultMatch is returned.
    /// </summary>
    private bool MatchesAttributes(DataSource candidate)
    {
        ElementCollection3 collection = candidate.UnsignedAttributes();
        if (collection == null)
        {
            return false;
        }
        ByteBuffer7[] items = collection.ToArray();
        foreach (ByteBuffer7 attribute in attributes)
        {
            bool found = Contains(items, attribute);
            if (found != defaultMatch)
            {
                return found;
            }
        }
        return defaultMatch;
    }

    private static int CheckPathLength(int value)
    {
        if (value < -2)
        {
            throw new ArgumentException(StringTable.Decode(-301635528), StringTable.Decode(-301635548));
        }
        return value;
    }

    /// <summary>
    /// Array.IndexOf compares items with Equals.
    /// </summary>
    private static bool Contains(ByteBuffer7[] items, ByteBuffer7 item)
    {
        return Array.IndexOf(items, item) >= 0;
    }

    /// <summary>
    /// Returns a new HashSet holding the same items, or null for a null set.
    /// </summary>
    private static ISet<T> CopySet<T>(ISet<T> set)
    {
        if (set != null)
        {
            return new HashSet<T>(set);
        }
        return null;
    }

    /// <summary>
    /// Two null patterns are equal, and null against a non-null pattern is unequal. Otherwise the
    /// comparison is ordered, with the flag set to true.
    /// </summary>
    private static bool PatternsEqual(ConfigDefaults first, ConfigDefaults second)
    {
        if (first != null)
        {
            return first.EqualsOrdered(second, true);
        }
        return second == null;
    }

    /// <summary>
    /// Passes when no value is expected. Fails when the candidate lacks the extension. Otherwise
    /// the expected bytes are compared with the extension's octets.
    /// </summary>
    private static bool MatchesExtension(byte[] expected, DataSource candidate, ObjectIdentifier extensionId)
    {
        if (expected == null)
        {
            return true;
        }
        BodyBlock extension = candidate.GetExtensionValue(extensionId);
        if (extension == null)
        {
            return false;
        }
        return ArrayCopier.AreEqual(expected, extension.GetOctets());
    }

    /// <summary>
    /// Returns true at the first item whose primary value is in wanted. An empty collection gives
    /// false.
    /// </summary>
    private static bool ContainsAnyPolicy(ISet<ObjectIdentifier> wanted, Asn1Collection collection)
    {
        foreach (WritableContent item in collection)
        {
            ValueReference reference = ValueReference.FromObject(item);
            if (wanted.Contains(reference.GetPrimary()))
            {
                return true;
            }
        }
        return false;
    }
}
