/*
 * Holds several unrelated types. The largest is a radial gradient brush over an elliptical shape:
 * it either builds a path-gradient shape description, or rasterizes itself into a bitmap covering
 * a given rectangle, repeating the ellipse outward for non-Pad spread modes. Next is a 128-byte
 * directory record with sibling and child links, read from and written to binary streams. The rest
 * are a video element exposing height and width attributes, a length-prefixed byte record, a
 * handler whose overrides do nothing, a forward cursor over a string list, and a factory that
 * builds version-checked page nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Stores an ellipse (center plus two radii), a focal point where the gradient starts, start and
/// end colors and a spread mode; stops come from the base class's runs.
/// </summary>
internal sealed class RadialGradientBrush : LayoutBase2
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PointF _center;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PointF _focalPoint;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private SpreadMode _wrapMode;
    private ColorValue9 _startColor;
    private ColorValue9 _endColor;
    private float _radiusX = 0f;
    private float _radiusY = 0f;

    /// <summary>
    /// Goes through the setters so the zero-radius and null-color checks apply at construction;
    /// spread mode starts as Pad.
    /// </summary>
    internal RadialGradientBrush(PointF center, PointF focalPoint, float radiusX, float radiusY, ColorValue9 startColor, ColorValue9 endColor) : base(BrushKind.RadialGradient)
    {
        SetCenter(center);
        SetFocalPoint(focalPoint);
        SetRadiusX(radiusX);
        SetRadiusY(radiusY);
        SetStartColor(startColor);
        SetEndColor(endColor);
        SetWrapMode(SpreadMode.Pad);
    }

    internal PointF GetCenter() { return _center; }

    internal void SetCenter(PointF value) { _center = value; }

    internal PointF GetFocalPoint() { return _focalPoint; }

    internal void SetFocalPoint(PointF value) { _focalPoint = value; }

    internal float GetRadiusX() { return _radiusX; }

    /// <summary>
    /// Only zero is rejected (and -0f, which equals 0f); negative radii are accepted.
    /// </summary>
    internal void SetRadiusX(float value)
    {
        if (value.Equals(0f))
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581224188));
        _radiusX = value;
    }

    internal float GetRadiusY() { return _radiusY; }

    internal void SetRadiusY(float value)
    {
        if (value.Equals(0f))
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581224177));
        _radiusY = value;
    }

    internal ColorValue9 GetStartColor() { return _startColor; }

    internal void SetStartColor(ColorValue9 value)
    {
        if (value == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581224074));
        _startColor = value;
    }

    internal ColorValue9 GetEndColor() { return _endColor; }

    internal void SetEndColor(ColorValue9 value)
    {
        if (value == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581224095));
        _endColor = value;
    }

    internal SpreadMode GetWrapMode2() { return _wrapMode; }

    internal void SetWrapMode(SpreadMode value) { _wrapMode = value; }

    /// <summary>
    /// The ellipse bounding box is center ± radii, and the focal point becomes the path gradient's
    /// center. Runs, heights, widths, transform and wrap mode come from the base accessors;
    /// GetWrapMode here is the base one, not GetWrapMode2, which returns _wrapMode.
    /// </summary>
    internal PathGradientSource BuildShape(float factor)
    {
        PointF center = GetCenter();
        GraphicsPath2 circle = GetCircle(new RectangleF(center.X - _radiusX, center.Y - _radiusY, 2f * _radiusX, 2f * _radiusY));
        PathGradientSource source = new PathGradientSource(circle, GetFocalPoint());
        source.SetRuns(GetRuns());
        source.SetHeights(GetHeights());
        source.SetWidths(GetWidths());
        source.SetTransform(GetTransform());
        source.SetWrapMode(GetWrapMode());
        // The shape gets this brush's scale multiplied by the caller's factor.
        source.SetScale(GetScale() * factor);
        return source;
    }

    /// <summary>
    /// Measures the anchor's bounds and rasterizes the gradient over that rectangle.
    /// </summary>
    internal ImageFill2 RenderImage(AnchorPoint anchor)
    {
        return RenderImage(new BoundsCalculator2().MeasureBounds(anchor.GetAnchor()));
    }

    /// <summary>
    /// Fills two parallel lists: shapes[k] is drawn with stops list[k]. Pad gives one ellipse with
    /// the original runs; any other mode gives one ellipse per scale factor, largest first, so the
    /// pattern repeats until the rectangle is covered.
    /// </summary>
    internal ImageFill2 RenderImage(RectangleF rect)
    {
        ImageFill2 image = null;
        IList<GraphicsPath2> shapes = new List<GraphicsPath2>();
        IList<LineStyle3[]> list = new List<LineStyle3[]>();
        PointF center = GetCenter();
        PointF focal = GetFocalPoint();
        if (GetWrapMode2() != SpreadMode.Pad)
        {
            // Index of the last run; the stops before it are rescaled for each nested ellipse.
            var maxColors = GetRuns().Length - 1;
            var points = new[] {
                new PointF(rect.Left, rect.Top),
                new PointF(rect.Left, rect.Bottom),
                new PointF(rect.Right, rect.Top),
                new PointF(rect.Right, rect.Bottom)
            };
            double max = 0;
            // For each rectangle corner, finds where the ray from the focal point to that corner
            // crosses the ellipse, then takes the ratio of the corner's distance to that
            // crossing's distance from the focal point. The largest ratio is the scale needed to
            // reach every corner.
            foreach (PointF point in points)
            {
                var newPoint = new PointF(float.NaN, float.NaN);
                // Puts the line through focal and corner, x = fx + (px-fx)(y-fy)/(py-fy), into
                // rx²ry² times the ellipse equation, which gives the quadratic A·y² + B·y + C = 0
                // built below.
                double slope = _radiusY * _radiusY * (point.X - focal.X) * (point.X - focal.X) / (point.Y - focal.Y) / (point.Y - focal.Y);
                double slope2 = _radiusY * _radiusY * (point.X - focal.X) / (point.Y - focal.Y);
                double _A = slope + _radiusX * _radiusX;
                double _B = -2 * slope * focal.Y + 2 * slope2 * (focal.X - center.X) - 2 * _radiusX * _radiusX * center.Y;
                double _C = slope * focal.Y * focal.Y + 2 * slope2 * focal.Y * (center.X - focal.X) + _radiusY * _radiusY * (focal.X - center.X) * (focal.X - center.X) + _radiusX * _radiusX * center.Y * center.Y - _radiusX * _radiusX * _radiusY * _radiusY;
                double _d = _B * _B - 4 * _A * _C;
                // A negative discriminant means no crossing; newPoint stays NaN and the corner is
                // skipped.
                if (_d >= 0)
                {
                    double y1 = (-_B + Math.Sqrt(_d)) / 2 / _A;
                    double x1 = (point.X - focal.X) * (y1 - focal.Y) / (point.Y - focal.Y) + focal.X;
                    if (_d > 0)
                    {
                        double y2 = (-_B - Math.Sqrt(_d)) / 2 / _A;
                        double x2 = (point.X - focal.X) * (y2 - focal.Y) / (point.Y - focal.Y) + focal.X;
                        // Of the two crossings, keeps the one nearer the corner, which lies on the
                        // side of the focal point the corner is on.
                        newPoint = Math.Sqrt((x1 - point.X) * (x1 - point.X) + (y1 - point.Y) * (y1 - point.Y)) < Math.Sqrt((x2 - point.X) * (x2 - point.X) + (y2 - point.Y) * (y2 - point.Y)) ? new PointF((float)x1, (float)y1) : new PointF((float)x2, (float)y2);
                    }
                    else
                    {
                        newPoint = new PointF((float)x1, (float)y1);
                    }
                }
                if (!float.IsNaN(newPoint.X))
                {
                    var l = Math.Sqrt((focal.X - newPoint.X) * (focal.X - newPoint.X) + (focal.Y - newPoint.Y) * (focal.Y - newPoint.Y));
                    if (l > 0)
                    {
                        // Example: circle of radius 10 with the focal point at its center, and a
                        // corner 25 away. The crossing lies 10 away, so the ratio is 2.5 and size
                        // becomes 3.
                        var l2 = Math.Sqrt((focal.X - point.X) * (focal.X - point.X) + (focal.Y - point.Y) * (focal.Y - point.Y)) / l;
                        max = Math.Max(l2, max);
                    }
                }
            }
            // Math.Max keeps size at least 1, so the branch below always runs.
            int size = Math.Max(1, (int)Math.Ceiling(max));
            // A ratio of 1 or less means the base ellipse already covers the rectangle, so only
            // the base ellipse is added.
            if (size >= 1)
            {
                for (int i = size; i >= 1; i--)
                {
                    // Equals focal + i·(center − focal), so ellipse i is the base ellipse scaled
                    // by i about the focal point. Example: center (0,0), focal (2,0), i=3 gives
                    // center (−4,0) with radii tripled.
                    var circleCenter = new PointF(center.X - (focal.X - center.X) * (i - 1), center.Y - (focal.Y - center.Y) * (i - 1));
                    GraphicsPath2 shape = GetCircle(new RectangleF(circleCenter.X - _radiusX * i, circleCenter.Y - _radiusY * i,
                        2f * _radiusX * i, 2f * _radiusY * i));
                    // Outer ellipses get one extra stop, so the array holds maxColors+1 entries
                    // for i=1 and maxColors+2 otherwise.
                    var count = i == 1 ? 0 : 1;
                    LineStyle3[] _colors = new LineStyle3[maxColors + 1 + count];
                    // Dividing every position by i squeezes the original stops into the first 1/i
                    // of the gradient.
                    for (int t = 0; t < maxColors; t++)
                    {
                        // Repeat, and odd rings in any other non-Pad mode, keep the run order.
                        // Even rings in those other modes take colors in reverse order while
                        // keeping the forward positions.
                        if (GetWrapMode2() == SpreadMode.Repeat || i % 2 == 1)
                        {
                            _colors[t] = new LineStyle3(GetRuns()[t].GetLineCap(), GetRuns()[t].GetLineWidth() / i);
                        }
                        else
                        {
                            _colors[t] = new LineStyle3(GetRuns()[maxColors - t].GetLineCap(), GetRuns()[t].GetLineWidth() / i);
                        }
                    }
                    // Closes the squeezed band at 1/i with the last run's color, or with the first
                    // run's color on mirrored rings.
                    if (i > 1)
                    {
                        if (GetWrapMode2() == SpreadMode.Repeat || i % 2 == 1)
                        {
                            _colors[_colors.Length - 2] = new LineStyle3(GetRuns()[maxColors].GetLineCap(), 1f / i);
                        }
                        else
                        {
                            _colors[_colors.Length - 2] = new LineStyle3(GetRuns()[0].GetLineCap(), 1f / i);
                        }
                    }
                    // The final stop of an outer ellipse is a color built from all-zero
                    // components; only the innermost ellipse ends on the last run's own color.
                    if (i > 1)
                    {
                        _colors[_colors.Length - 1] = new LineStyle3(ColorValue9.FromArgb(0, 0, 0, 0), GetRuns()[maxColors].GetLineWidth());
                    }
                    else
                    {
                        _colors[_colors.Length - 1] = new LineStyle3(GetRuns()[maxColors].GetLineCap(), GetRuns()[maxColors].GetLineWidth());
                    }
                    shapes.Add(shape);
                    list.Add(_colors);
                }
            }
        }
        else
        {
            shapes.Add(GetCircle(new RectangleF(center.X - _radiusX, center.Y - _radiusY,
                2f * _radiusX, 2f * _radiusY)));
            list.Add(GetRuns());
        }
        // The bitmap origin is the rectangle's top-left corner, so every path and brush below is
        // shifted by (−rect.X, −rect.Y).
        var bitmap = new ManagedImage((int)Math.Ceiling(rect.Width), (int)Math.Ceiling(rect.Height));
        using (var gr = new GraphicsContext2(bitmap))
        {
            // Pad paints everything outside the ellipse with the first run's color, using an
            // Exclude clip of the ellipse.
            if (GetWrapMode2() == SpreadMode.Pad)
            {
                var padPath = new PathRecorder3();
                shapes[0].Accept(padPath);
                padPath.GetPath().Transform(new Matrix(1, 0, 0, 1, -rect.X, -rect.Y));
                gr.GetGraphics().SetClip(padPath.GetPath(), CombineMode.Exclude);
                using (var padBrush = new SolidBrush(GetRuns()[0].GetLineCap().ToDrawingColor()))
                {
                    gr.GetGraphics().FillRectangle(padBrush, 0, 0, rect.Width, rect.Height);
                }
            }
            // Shapes are drawn outermost first. Each fill excludes the next, smaller shape, which
            // is painted by its own brush on the following pass.
            for (int i = 0; i < shapes.Count; i++)
            {
                var path = new PathRecorder3();
                shapes[i].Accept(path);
                using (var brush = new PathGradientBrush(path.GetPath()))
                {
                    brush.CenterPoint = GetFocalPoint();
                    var blend = new ColorBlend(list[i].Length);
                    for (int j = 0; j < list[i].Length; j++)
                    {
                        blend.Colors[j] = list[i][j].GetLineCap().ToDrawingColor();
                        blend.Positions[j] = list[i][j].GetLineWidth();
                    }
                    brush.InterpolationColors = blend;
                    // Drops the clip left by the Pad fill or the previous pass before setting this
                    // pass's exclusion.
                    gr.GetGraphics().ResetClip();
                    if (i < shapes.Count - 1)
                    {
                        var nextPath = new PathRecorder3();
                        shapes[i + 1].Accept(nextPath);
                        nextPath.GetPath().Transform(new Matrix(1, 0, 0, 1, -rect.X, -rect.Y));
                        gr.GetGraphics().SetClip(nextPath.GetPath(), CombineMode.Exclude);
                    }
                    // The gradient path and CenterPoint stay in untranslated coordinates; this
                    // transform moves them into bitmap space.
                    brush.Transform = new Matrix(1, 0, 0, 1, -rect.X, -rect.Y);
                    gr.GetGraphics().FillRectangle(brush, 0, 0, rect.Width, rect.Height);
                }
            }
            image = new ImageFill2(bitmap.GetBitmap());
            image.SetImageFormat(ImageFormat.Png);
            // Places the bitmap back at the rectangle's position; Clamp wrapping stops it from
            // tiling beyond those bounds.
            image.SetTransform(new TransformMatrix4(1f, 0f, 0f, 1f, rect.X, rect.Y));
            image.SetWrapMode(WrapMode.Clamp);
            image.SetScale(GetScale());
        }
        return image;
    }

    /// <summary>
    /// Builds a one-figure closed path from four cubic Bezier segments.
    /// </summary>
    private GraphicsPath2 GetCircle(RectangleF rect)
    {
        GraphicsPath2 path = new GraphicsPath2();
        ClosedPath figure = new ClosedPath();
        path.AddChild(figure);
        // Thirteen points: a start point plus three points (two controls and an end) for each of
        // the four segments.
        PointF[] points = new PointF[13];
        FillEllipseControlPoints(rect, points);
        figure.AddBeziers(points);
        return path;
    }

    /// <summary>
    /// The caller must pass an array of at least 13 points. The order starts at left-middle, then
    /// goes to top-middle, right-middle, bottom-middle and back to left-middle. Example: width 100
    /// gives control offsets of about 27.6 from the center, 0.552 of the 50 half-width.
    /// </summary>
    internal static void FillEllipseControlPoints(RectangleF rect, PointF[] arr)
    {
        // Kappa constant used in the Bezier curves is the distance from end points to control points
        // where each circular arc approximates 90 degrees. Each circle can be made with 4 Bezier curves
        // k = 4(sqrt(2)-1)/3 ~= 0.55228, halved to scale the full width and height
        SizeF k = new SizeF(rect.Width * 0.2761424f, rect.Height * 0.2761424f);

        PointF c = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);

        // Points 0 and 12 coincide at left-middle, so the figure closes exactly.
        arr[0].X = rect.Left;
        arr[1].X = rect.Left;
        arr[11].X = rect.Left;
        arr[12].X = rect.Left;
        arr[5].X = rect.Right;
        arr[6].X = rect.Right;
        arr[7].X = rect.Right;
        arr[2].X = c.X - k.Width;
        arr[10].X = c.X - k.Width;
        arr[4].X = c.X + k.Width;
        arr[8].X = c.X + k.Width;
        arr[3].X = c.X;
        arr[9].X = c.X;

        arr[2].Y = rect.Top;
        arr[3].Y = rect.Top;
        arr[4].Y = rect.Top;
        arr[8].Y = rect.Bottom;
        arr[9].Y = rect.Bottom;
        arr[10].Y = rect.Bottom;
        arr[7].Y = c.Y + k.Height;
        arr[11].Y = c.Y + k.Height;
        arr[1].Y = c.Y - k.Height;
        arr[5].Y = c.Y - k.Height;
        arr[0].Y = c.Y;
        arr[12].Y = c.Y;
        arr[6].Y = c.Y;
    }
}

/// <summary>
/// One 128-byte directory record. Sibling and child fields hold record indexes, and uint.MaxValue
/// stands for "none".
/// </summary>
internal sealed class DirectoryEntry
{
    internal System.String Name;
    internal EntryKind Kind;
    internal EntryFlags2 Flags;
    internal System.UInt32 LeftSibling;
    internal System.UInt32 RightSibling;
    internal System.UInt32 Child;
    internal System.Guid ClassId;
    internal System.UInt32 StateBits;
    internal System.Int64 CreationTime;
    internal System.Int64 ModifiedTime;
    internal System.UInt32 StartSector;
    internal System.Int64 Size;
    internal System.Boolean IsModified;

    /// <summary>
    /// Starts as an empty entry with no siblings or child and an empty class id.
    /// </summary>
    internal DirectoryEntry()
    {
        Kind = EntryKind.Empty;
        Flags = EntryFlags2.Black;
        LeftSibling = uint.MaxValue;
        RightSibling = uint.MaxValue;
        Child = uint.MaxValue;
        ClassId = Guid.Empty;
    }

    internal DirectoryEntry(System.String name, System.Boolean isRoot, Guid guid)
        : this()
    {
        Name = name;
        Kind = isRoot ? EntryKind.Root : EntryKind.Storage;
        ClassId = guid;
        // A root gets start sector 0xFFFFFFFF and any other storage gets 0.
        StartSector = (uint)(isRoot ? 0xFFFFFFFF : 0);
    }

    /// <summary>
    /// A stream entry starts with no assigned sector.
    /// </summary>
    internal DirectoryEntry(System.String name, EntryKind kind, long size)
        : this()
    {
        Name = name;
        Kind = kind;
        Size = size;
        StartSector = uint.MaxValue;
    }

    // read properties
    internal DirectoryEntry(System.IO.BinaryReader reader)
    {
        // Unlike the other constructors, this one does not chain to the default constructor. On an
        // early return, fields keep their zero values instead of uint.MaxValue.
        int startPosition = (int)reader.BaseStream.Position;
        byte[] nameBytes = reader.ReadBytes(64);
        // A truncated stream leaves the entry unfilled and the reader just past the bytes it got.
        if (nameBytes.Length < 64)
        {
            return;
        }
        int nameSize = reader.ReadUInt16();
        if (nameSize > 0)
        {
            if (nameSize > nameBytes.Length)
            {
                return;
            }
            // The stored size counts the 2-byte null terminator, so two bytes are dropped before
            // decoding UTF-16.
            Name = System.Text.Encoding.Unicode.GetString(nameBytes, 0, nameSize - 2);
        }
        else
        {
            Name = null;
        }
        Kind = (EntryKind)reader.ReadByte();
        // Empty entries skip the rest of the record by seeking to its 128-byte end.
        if (Kind == EntryKind.Empty)
        {
            reader.BaseStream.Position = (startPosition + 128);
            return;
        }
        Flags = (EntryFlags2)reader.ReadByte();
        LeftSibling = reader.ReadUInt32();
        RightSibling = reader.ReadUInt32();
        Child = reader.ReadUInt32();
        ClassId = new Guid(reader.ReadBytes(16));
        StateBits = reader.ReadUInt32();
        CreationTime = reader.ReadInt64();
        // The last 20 bytes (modified time, start sector, 32-bit size, reserved word) are read
        // only if available; otherwise those fields stay zero.
        if (UtilityHelpers.CanReadBytes(reader, 20))
        {
            ModifiedTime = reader.ReadInt64();
            StartSector = reader.ReadUInt32();
            Size = reader.ReadUInt32();
            reader.ReadInt32();
        }
    }

    // write properties
    internal void Write(System.IO.BinaryWriter writer)
    {
        // Unused bytes stay zero, which also supplies the null terminator after the name.
        byte[] nameBytes = new byte[64];
        int nameSizeWithNull;
        if (UtilityHelpers.HasLength(Name))
        {
            byte[] nameUnicodeBytes = System.Text.Encoding.Unicode.GetBytes(Name);
            // 62 bytes is 31 UTF-16 units, leaving two of the 64 bytes for the terminator.
            if (nameUnicodeBytes.Length > 62)
            {
                throw new System.InvalidOperationException(String.Format(StringDecoder2.GetString(1579633994), Name));
            }
            System.Array.Copy(nameUnicodeBytes, 0, nameBytes, 0, nameUnicodeBytes.Length);
            // A null or empty name writes length 0.
            nameSizeWithNull = nameUnicodeBytes.Length + 2;
        }
        else
        {
            nameSizeWithNull = 0;
        }
        writer.Write(nameBytes);
        writer.Write((ushort)nameSizeWithNull);
        writer.Write((byte)Kind);
        writer.Write((byte)Flags);
        writer.Write(LeftSibling);
        writer.Write(RightSibling);
        writer.Write(Child);
        writer.Write(ClassId.ToByteArray());
        writer.Write(StateBits);
        writer.Write(CreationTime);
        writer.Write(ModifiedTime);
        writer.Write(StartSector);
        writer.Write((uint)Size);
        // Writes a 4-byte zero, closing the record at 128 bytes: 64+2+1+1+12+16+4+8+8+4+4+4.
        writer.Write(0);
    }
}

[Scriptable]
[Tag("HTMLVideoElement")]
internal sealed class VideoElement : HtmlMediaElement
{
    [Tag("height")]
    internal UInt32 Height
    {
        get
        {
            // A missing, negative, fractional or non-numeric attribute reads as 0.
            if (uint.TryParse(Accessors.GetAttribute(this, Config2.CatalogKeys.CatalogKey018), out uint result))
                return result;

            return 0;
        }
        set
        {
            // Stored as a decimal string under the CatalogKey018 key.
            this.SetAttribute(Config2.CatalogKeys.CatalogKey018, value.ToString());
        }
    }

    [Tag("width")]
    internal UInt32 Width
    {
        get
        {
            // Same parsing rule as Height: anything that does not parse as a uint reads as 0.
            if (uint.TryParse(Accessors.GetAttribute(this, Config2.CatalogKeys.Width), out uint result))
                return result;

            return 0;
        }
        set
        {
            this.SetAttribute(Config2.CatalogKeys.Width, value.ToString());
        }
    }
}

/// <summary>
/// Holds a 16-bit count and a payload of twice that many bytes.
/// </summary>
internal sealed class ByteBlock2 : BinaryRecord10
{
    private int _length;
    private byte[] _data;

    internal int GetLength()
    {
        return _length;
    }

    internal void SetLength(int value)
    {
        this._length = value;
    }

    internal byte[] GetData()
    {
        return _data;
    }

    internal void SetData(byte[] value)
    {
        _data = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        SetLength(BinaryHelper.ReadUInt16(reader));
        // Reads GetLength()*2 bytes; at end of stream ReadBytes returns a shorter array.
        SetData(reader.ReadBytes(GetLength() * 2));
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // Writes the stored length and the data array as they are.
        BinaryHelper.WriteInt16(writer, GetLength());
        writer.Write(GetData());
    }
}

/// <summary>
/// Keeps name and target in base fields; the element callback and Finish do nothing.
/// </summary>
internal sealed class NullHandler3 : ModelBase
{
    public NullHandler3(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Finish()
    {
    }
}

/// <summary>
/// A forward cursor over a shared string list that can also delete the item it just returned.
/// </summary>
internal sealed class StringCursor2
{
    private int _index;

    private List<string> _items;

    internal List<string> GetItems()
    {
        return _items;
    }

    internal void SetItems(List<string> value)
    {
        _items = value;
    }

    /// <summary>
    /// Size of term list
    /// </summary>
    internal int GetCount()
    {
        // A cursor with no list attached reports 0.
        if (GetItems() == null)
            return 0;

        var result = GetItems().Count;
        return result;
    }

    /// <summary>
    /// Attaches the specified term list and starts at its beginning
    /// </summary>
    /// <param name="terms"></param>
    internal void Attach(List<string> terms)
    {
        // Resets the position before attaching, so a reused cursor restarts at the beginning.
        _index = 0;
        SetItems(terms);
    }

    /// <summary>
    /// Attaches the specified term list and starts at the specified index
    /// </summary>
    /// <param name="terms"></param>
    /// <param name="index"></param>
    internal void Attach(List<string> terms, int index)
    {
        // The index is not checked; Next returns null only when the index equals Count exactly.
        _index = index;
        SetItems(terms);
    }

    /// <summary>
    /// Returns the next term, or null when the end of the list is reached
    /// </summary>
    internal string Next()
    {
        // A list must be attached first.
        if (_index == GetItems().Count)
            return null;

        var result = _items[_index++];
        return result;
    }

    /// <summary>
    /// Removes the previously read term and decreases the index by 1
    /// </summary>
    internal void RemoveLast()
    {
        // Removes the item Next returned most recently and steps back, so the following Next
        // returns the item after it. Does nothing before the first read.
        if (_index == 0)
            return;

        _items.RemoveAt(--_index);
    }

    /// <summary>
    /// The clone shares the same list instance, so removals through either cursor are seen by both.
    /// </summary>
    internal StringCursor2 Clone()
    {
        var result = new StringCursor2();
        result.Attach(GetItems(), _index);
        return result;
    }
}

internal sealed class ElementFactory11 : BuilderBase, IElementFactory2
{
    public IPageTree CreateNode(DocumentSession2 session, ushort version, string name)
    {
        // Version 2 is handed to ThrowHelper.ThrowError9.
        var contentVersion = version;
        if (contentVersion == 2)
        {
            ThrowHelper.ThrowError9();
        }

        DocumentSession2 s = session;
        string n = name;
        // Every other version value builds a node tagged FormatVersion.Version1.
        IPageTree result = new RenderingOperation(FormatVersion.Version1, s, n);
        return result;
    }

    /// <summary>
    /// Each call returns a new instance, as do CreateFrame and CreateOutput.
    /// </summary>
    public ITextSerializer CreateLayout()
    {
        return new NodeSerializer();
    }

    public ITextSource CreateFrame()
    {
        return new TextSourceReader();
    }

    public IOutputContext CreateOutput()
    {
        return new StreamTextWriter2();
    }
}
