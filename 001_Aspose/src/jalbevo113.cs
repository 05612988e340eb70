internal partial struct AxisRenderer
{
    /// <summary>
    /// Draws the major and then the minor tick marks along a straight run of alqx() units that
    /// starts at Point[0] and goes up or down from it. When i is above zero, it draws everything a
    /// second time with the run moved i units along X.
    /// </summary>
    private static void DrawGridLines(RenderContext context, int i, SheetComponentSet axis)
    {
        float x;
        System.Drawing.PointF[] Point;
        float y;
        bool flag;
        bool flag2;
        TickMarkType2 minorTickMark;
        AxisScale scale;
        bool flag3;
        bool flag4;
        ChartContext2 chart = axis.GetContainer();
        DefaultShapeFormat shapeFormat = chart.bldp();
        // Nothing is drawn when both the major (bskt) and minor (bskx) tick types are None, or
        // when the axis style's bgxr() flag is false.
        if (axis.bskt() == TickMarkType2.None && axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
        {
            return;
        }
        // Only Point[0] is used as the base point; the run's length comes from the chart's alqx().
        Point = AxisGeometry.adki(chart);
        do
        {
            System.Drawing.PointF point;
            System.Drawing.PointF point2;
            // bskq() flips the direction of the walk. When true it starts at the far end (Y minus
            // the length) and moves toward the base point; otherwise it starts at the base point
            // and moves toward the far end.
            if (axis.bskq())
            {
                point = new System.Drawing.PointF(Point[0].X, Point[0].Y - shapeFormat.alqx());
                point2 = new System.Drawing.PointF(Point[0].X, Point[0].Y);
            }
            else
            {
                point = new System.Drawing.PointF(Point[0].X, Point[0].Y);
                point2 = new System.Drawing.PointF(Point[0].X, Point[0].Y - shapeFormat.alqx());
            }
            scale = axis.bskk();
            flag = false;
            flag2 = false;
            // Inside sets only flag and Outside sets only flag2; Cross sets both. Any other value
            // leaves both false, so no major ticks are drawn.
            switch (axis.bskt())
            {
                case TickMarkType2.Inside:
                    flag = true;
                    break;
                case TickMarkType2.Outside:
                    flag2 = true;
                    break;
                case TickMarkType2.Cross:
                    flag = true;
                    flag2 = true;
                    break;
            }
            double num;
            // The run covers this many units. On a time scale with bskj() equal to zero it is the
            // number of date units from bsla() to bskw(), plus one. Otherwise it is the plain
            // difference bskw() minus bsla(), for example 10 minus 0 gives 10.
            if ((int)axis.bskj() == 0 && axis.bskl() == AxisKind.TimeScale)
            {
                num = DateDifference(scale, (int)axis.bskw(), (int)axis.bsla(), axis.GetContainer().ztr()) + 1;
            }
            else
            {
                num = axis.bskw() - axis.bsla();
            }
            // Units-to-length factor, signed by the direction of the walk. Example: point.Y 300,
            // point2.Y 100 and a span of 10 give a step factor of -20 per unit.
            float num2 = (float)((point2.Y - point.Y) / num);
            x = point.X;
            y = point.Y;
            // Keeps going while y lies between the two ends in either direction. The rounding
            // clauses also keep a tick whose y has drifted just past an end through float
            // build-up, so the end tick is not lost.
            while (point.Y <= y && y <= point2.Y || (point.Y >= y && y >= point2.Y) || (System.Math.Round((double)y) == System.Math.Round((double)point.Y) || System.Math.Round((double)y) == System.Math.Round((double)point2.Y)))
            {
                // An inside tick runs bsll() units to the right of the axis and an outside tick
                // runs the same length to the left; Cross draws both.
                if (flag)
                {
                    LineDrawer.uof(context, x, y, x + (float)axis.bsll(), y, axis.GetStyles());
                }
                if (flag2)
                {
                    LineDrawer.uof(context, x - (float)axis.bsll(), y, x, y, axis.GetStyles());
                }
                // Moves by one major unit. AddDateUnits adds bsku() units of kind bskv() to
                // bsla(), DateDifference turns that back into a unit count, and the count is
                // scaled by num2. With the factor -20 and a unit count of 2, y drops by 40 per
                // tick.
                y += num2 * (float)DateDifference(scale, AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), axis.GetContainer().ztr()), (int)axis.bsla(), axis.GetContainer().ztr());
            }
            // The minor pass works like the major pass, but uses bskx() for the tick type, bslm()
            // for the tick length and bsky()/bskz() for the step.
            flag3 = false;
            flag4 = false;
            minorTickMark = axis.bskx();
            switch (minorTickMark)
            {
                case TickMarkType2.Inside:
                    flag3 = true;
                    break;
                case TickMarkType2.Outside:
                    flag4 = true;
                    break;
                case TickMarkType2.Cross:
                    flag3 = true;
                    flag4 = true;
                    break;
            }
            // Starts again from the start point, because the major pass left x and y at its end.
            x = point.X;
            y = point.Y;
            while (point.Y <= y && y <= point2.Y || (point.Y >= y && y >= point2.Y) || (System.Math.Round((double)y) == System.Math.Round((double)point.Y) || System.Math.Round((double)y) == System.Math.Round((double)point2.Y)))
            {
                if (flag3)
                {
                    LineDrawer.uof(context, x, y, x + (float)axis.bslm(), y, axis.GetStyles());
                }
                if (flag4)
                {
                    LineDrawer.uof(context, x - (float)axis.bslm(), y, x, y, axis.GetStyles());
                }
                y += num2 * (float)DateDifference(scale, AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), axis.GetContainer().ztr()), (int)axis.bsla(), axis.GetContainer().ztr());
            }
            // i is set to zero after the shift, so the body runs at most twice. The second pass
            // reads the moved Point[0].X when it rebuilds point and point2.
            if (i <= 0)
            {
                break;
            }
            Point[0].X += i;
            i = 0;
        } while (true);
    }

    /// <summary>
    /// Places one label per category along the axis line from Point[0] to Point[1] and draws the
    /// axis line, plus a parallel copy when there is an offset. It then draws the angled ticks with
    /// the same offset.
    /// </summary>
    internal static void DrawAxis(RenderContext context, SheetComponentSet axis)
    {
        // The whole axis is skipped when the chart's aofg() flag is set.
        if (axis.GetContainer().bldk().aofg())
        {
            return;
        }
        ChartContext2 chart = axis.GetContainer();
        chart.bldp();
        System.Drawing.PointF[] Point = AxisGeometry.adkj(chart);
        SheetComponentSet valueAxis = chart.bldl();
        double num2 = valueAxis.Left();
        double num3 = valueAxis.Top();
        double num4 = valueAxis.Right();
        // flag is set when the value axis's bsla() equals its bskm(). It later blocks labels in
        // the branch where zss() is negative.
        bool flag = false;
        if (valueAxis.bsla() == valueAxis.bskm())
        {
            flag = true;
        }
        // When bskq() is true the numerator is num2 minus num4; otherwise it is num4 minus num3.
        if (valueAxis.bskq())
        {
            num4 = (double)num2 - num4;
        }
        else
        {
            num4 -= num3;
        }
        // Offset is the ratio of that numerator to (num2 minus num3), times the length alqx(), cut
        // to an int. Example: 2 over 10 with a length of 200 gives an offset of 40.
        int num5 = (int)(num4 / ((double)num2 - num3) * (double)chart.bldp().alqx());
        // A parallel copy of the axis line is drawn num5 units above the base line only when the
        // offset is not zero.
        if (num5 != 0)
        {
            LineDrawer.uof(context, Point[0].X, Point[0].Y - (float)num5, Point[1].X, Point[1].Y - (float)num5, axis.GetStyles());
        }
        // The base axis line itself is drawn only when zss() is zero or more.
        if (chart.zss() >= 0)
        {
            LineDrawer.uof(context, Point[0].X, Point[0].Y, Point[1].X, Point[1].Y, axis.GetStyles());
        }
        // NextToAxis labels move the working points up by the offset, so the label math below
        // follows the offset line.
        if (axis.bslb() == LabelPosition.NextToAxis)
        {
            Point[0].Y -= num5;
            Point[1].Y -= num5;
        }
        chart.bldj();
        StyleFontColor fontStyle = axis.GetSortState();
        chart.bldj().bqao();
        float num11 = axis.GetSortState().GetScaleFactor2();
        // Angle of the axis from horizontal, in radians, taken from the absolute slope. A vertical
        // axis would divide by zero, so it gets π/2 directly.
        double num12 = (Point[1].X == Point[0].X) ? 1.5707963267948966 : System.Math.Atan((double)System.Math.Abs((Point[0].Y - Point[1].Y) / (Point[1].X - Point[0].X)));
        // Example: rise 10 over run 10 gives atan(1), which is 45 degrees after rounding.
        int num13 = DrawingUtils.RoundToInt(180.0 * num12 / 3.141592653589793);
        bool flag2 = false;
        // Axes at or below HorizontalAngleThreshold degrees are treated as near horizontal. Their
        // labels are centered on the category rather than pushed to one side.
        if (num13 <= HorizontalAngleThreshold)
        {
            flag2 = true;
        }
        // Per-category step along the axis in X and Y. Each label is centered at i times the step
        // plus half a step, the midpoint of its slot.
        float num14 = (Point[1].X - Point[0].X) / (float)axis.bshk.Count;
        float num15 = (Point[1].Y - Point[0].Y) / (float)axis.bshk.Count;
        TextAlignment key = TextAlignment.Center;
        TextAlignment key2 = TextAlignment.Center;
        // bsjx() is given the category count before the loop fills bshl[i] for each index.
        axis.bsjx(axis.bshk.Count);
        for (int i = 0; i < axis.bshk.Count; i++)
        {
            int num16 = i;
            // With bskq() set, the categories are read in reverse: slot 0 gets the last value.
            if (axis.bskq())
            {
                num16 = axis.bshk.Count - 1 - i;
            }
            string text = string.Empty;
            object value = axis.bshk[num16];
            text = FormatAxisValue(axis, value);
            // The text is cached for every category before the skip test, so bshl holds all labels
            // even when some are not drawn.
            axis.bshl[i] = text;
            // Only indices that are a multiple of bslc() get a drawn label. An interval of 2 draws
            // categories 0, 2, 4 and skips the rest.
            if (axis.bslb() == LabelPosition.None || num16 % axis.bslc() != 0)
            {
                continue;
            }
            System.Drawing.RectangleF rectangleF = System.Drawing.RectangleF.Empty;
            key = TextAlignment.Center;
            key2 = TextAlignment.Center;
            // In this branch (zss() zero or more) labels go below or beside the axis line. In the
            // next branch they go above it.
            if (chart.zss() >= 0)
            {
                if (Point[0].Y == Point[1].Y)
                {
                    // Equal Y and a zero X step mean the axis has no length, so the label sits
                    // num11 to the right of the point, centered on it vertically.
                    if (num14 == 0f)
                    {
                        rectangleF.X = Point[0].X + num11;
                        rectangleF.Y = Point[0].Y - axis.bshp / 2f;
                        key2 = TextAlignment.Top;
                    }
                    else
                    {
                        // The label is centered under its category midpoint, with a gap of num11
                        // below the line.
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - axis.bsho / 2f;
                        rectangleF.Y = Point[0].Y + num11;
                        key2 = TextAlignment.Top;
                    }
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
                else if (flag2)
                {
                    rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - axis.bsho / 2f;
                    rectangleF.Y = Point[0].Y + (float)i * num15 + num15 / 2f;
                    rectangleF.Y += num11;
                    key2 = TextAlignment.Top;
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
                else
                {
                    // On a steep axis the label box moves sideways by half its height over
                    // tan(angle) plus the gap over sin(angle), so it clears the sloping line. At
                    // 90 degrees the first term goes to near zero and the shift is just num11.
                    float num17 = (float)((float)axis.bshp / 2f / System.Math.Tan(num12) + (double)num11 / System.Math.Sin(num12));
                    // The sign of each step picks the side of the line. On the left the box ends
                    // num17 before the midpoint and is right-aligned; on the right it starts num17
                    // after it and is left-aligned.
                    if (num14 > 0f && num15 > 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - num17 - (float)axis.bsho;
                        key = TextAlignment.Right;
                    }
                    else if (num14 < 0f && num15 > 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f + num17;
                        key = TextAlignment.Left;
                    }
                    else if (num14 < 0f && num15 < 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - num17 - (float)axis.bsho;
                        key = TextAlignment.Right;
                    }
                    else
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f + num17;
                        key = TextAlignment.Left;
                    }
                    // Vertically centered on the category midpoint along the sloped line.
                    rectangleF.Y = Point[0].Y + (float)i * num15 + num15 / 2f - axis.bshp / 2f;
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
            }
            else if (chart.zss() < 0 && !flag && axis.bslb() == LabelPosition.NextToAxis)
            {
                if (Point[0].Y == Point[1].Y)
                {
                    rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - axis.bsho / 2f;
                    // Above the axis: the box is lifted by its own height plus the gap num11.
                    rectangleF.Y = Point[0].Y - (float)axis.bshp - num11;
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
                else if (flag2)
                {
                    rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - axis.bsho / 2f;
                    rectangleF.Y = Point[0].Y + (float)i * num15 + num15 / 2f;
                    rectangleF.Y -= num11;
                    rectangleF.Y -= (float)axis.bshp;
                    key2 = TextAlignment.Bottom;
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
                else
                {
                    // Same sideways shift as the branch for zss() zero or more. The quadrant tests
                    // use the opposite Y sign because the labels sit on the other side of the
                    // line.
                    float num18 = (float)((float)axis.bshp / 2f / System.Math.Tan(num12) + (double)num11 / System.Math.Sin(num12));
                    if (num14 > 0f && num15 < 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - num18 - (float)axis.bsho;
                        key = TextAlignment.Right;
                    }
                    else if (num14 < 0f && num15 < 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f + num18;
                        key = TextAlignment.Left;
                    }
                    else if (num14 < 0f && num15 > 0f)
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f - (float)axis.bsho - num18;
                        key = TextAlignment.Right;
                    }
                    else
                    {
                        rectangleF.X = Point[0].X + (float)i * num14 + num14 / 2f + num18;
                        key = TextAlignment.Left;
                    }
                    rectangleF.Y = Point[0].Y + (float)i * num15 + num15 / 2f - axis.bshp / 2f;
                    rectangleF.Width = axis.bsho;
                    rectangleF.Height = axis.bshp;
                }
            }
            // Only a non-empty box with positive width and height is drawn, rounded to whole
            // pixels. Rotation, font and color all come from the axis's GetSortState() style.
            if (!rectangleF.IsEmpty && rectangleF.Width > 0f && rectangleF.Height > 0f)
            {
                DrawAlignedString(context, System.Drawing.Rectangle.Round(rectangleF), text, fontStyle.GetRotationAngle(), fontStyle.GetDrawingFont(), fontStyle.GetFontColor(), key, key2);
            }
        }
        // Ticks are drawn last, using the same offset num5 and the category count.
        DrawAngledTicks(context, axis, num5, axis.bshk.Count);
    }
}
internal sealed class RenderException : System.Exception
{
    public RenderException()
    {
    }
}
internal sealed class RecordHeader : RecordBase
{
    /// <summary>
    /// The header value depends on the two flags of the formula value. syh is 27 when either bhip
    /// or IsShared is set, and 20 when neither is.
    /// </summary>
    internal RecordHeader(FormulaValue3 value)
    {
        if (value.bhip || value.IsShared)
        {
            syh = 27;
        }
        else
        {
            syh = 20;
        }
        // The six-byte syg buffer exists only when one of the flags is set. Any later write to
        // syg[0] therefore happens only on that path.
        if (value.bhip || value.IsShared)
        {
            syg = new byte[6];
        }
        if (value.bhip)
        {
            syg[0] = 2;
        }
        // IsShared ORs bit 1 into the byte that bhip may have set to 2. With both flags the first
        // byte ends up as 3.
        if (value.IsShared)
        {
            byte[] array;
            int num = (array = syg)[0];
            byte b = (byte)(num | 1u);
            array[0] = b;
        }
    }
}
internal sealed class CipherContext : KeyPair2
{
    /// <summary>
    /// Round count kept beside the key, IV and length handed to the base type; Rounds() gives it
    /// back unchanged.
    /// </summary>
    private int rounds;

    public CipherContext(byte[] key, byte[] iv, int length, int roundCount)
        : base(key, iv, length)
    {
        rounds = roundCount;
    }

    public int Rounds()
    {
        return rounds;
    }
}
internal sealed class DrawingElement : ctj, Transformable
{
    private fjd layer;

    private System.Drawing.Drawing2D.Matrix transform;

    private FilledShape clip;

    private TextElement style;

    private PictureData outline;

    private System.Drawing.Text.TextRenderingHint textRenderingHint;

    /// <summary>
    /// Set only by SetTextRenderingHint, so a reader can tell an explicit hint from the default
    /// value of the field.
    /// </summary>
    internal bool hasTextRenderingHint;

    /// <summary>
    /// Starts as None; hasSmoothingMode stays false until SetSmoothingMode is called.
    /// </summary>
    private System.Drawing.Drawing2D.SmoothingMode smoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

    internal bool hasSmoothingMode;

    private bool flag;

    private LineStyle2 anchor;

    /// <summary>
    /// Visits this element between visitor.psc and visitor.psd, or skips it, depending on its
    /// layer. The visitor's bsnb table, keyed by the layer's axex(), supplies the layer to compare
    /// with.
    /// </summary>
    public override void Accept(ShapeVisitor visitor)
    {
        if (GetLayer() == null)
        {
            visitor.psc(this);
            base.Accept(visitor);
            visitor.psd(this);
            return;
        }
        fjd visibleLayer = (fjd)visitor.bsnb[GetLayer().axex()];
        // No layer at all, no matching entry in bsnb, or axev() returning true for that entry
        // means the element is visited normally.
        if (visibleLayer == null || GetLayer().axev(visibleLayer))
        {
            visitor.psc(this);
            base.Accept(visitor);
            visitor.psd(this);
            return;
        }
        // When axew() is false for the entry, the element and all its children are skipped, with
        // no psc/psd calls.
        if (!GetLayer().axew(visibleLayer))
        {
            return;
        }
        // While axez() is still zero, the count from axex(visibleLayer) is stored with axev. When
        // that count is above 1, the element is also added to the visitor's bsna list for the
        // layer; a missing list is tolerated through ?.
        if (GetLayer().axez() == 0)
        {
            int num = GetLayer().axex(visibleLayer);
            if (num > 1)
            {
                GetLayer().axev(num);
                System.Collections.ArrayList arrayList = (System.Collections.ArrayList)visitor.bsna[GetLayer().axex()];
                arrayList?.Add(this);
            }
            else
            {
                GetLayer().axev(1);
            }
        }
        visitor.psc(this);
        base.Accept(visitor);
        visitor.psd(this);
    }

    /// <summary>
    /// Only seven parent kinds are accepted: TextDecoration, FilledShape, DrawingElement,
    /// RenderRequest, TextAtPoint, PositionedLabel and TextElement. Any other parent returns false.
    /// </summary>
    protected override bool IsSupportedParent(IDrawable2 parent)
    {
        if (parent is TextDecoration)
        {
            return true;
        }
        if (parent is FilledShape)
        {
            return true;
        }
        if (parent is DrawingElement)
        {
            return true;
        }
        if (parent is RenderRequest)
        {
            return true;
        }
        if (parent is TextAtPoint)
        {
            return true;
        }
        if (parent is PositionedLabel)
        {
            return true;
        }
        if (parent is TextElement)
        {
            return true;
        }
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Drawing2D.Matrix GetTransform()
    {
        return transform;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTransform(System.Drawing.Drawing2D.Matrix value)
    {
        transform = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public FilledShape GetClip()
    {
        return clip;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetClip(FilledShape value)
    {
        clip = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSelectable()
    {
        return false;
    }

    public TextElement GetStyle()
    {
        return style;
    }

    public void SetStyle(TextElement value)
    {
        style = value;
    }

    public PictureData GetOutline()
    {
        return outline;
    }

    public void SetOutline(PictureData value)
    {
        outline = value;
    }

    public fjd GetLayer()
    {
        return layer;
    }

    public void SetLayer(fjd value)
    {
        layer = value;
    }

    public System.Drawing.Text.TextRenderingHint GetTextRenderingHint()
    {
        return textRenderingHint;
    }

    public void SetTextRenderingHint(System.Drawing.Text.TextRenderingHint value)
    {
        textRenderingHint = value;
        hasTextRenderingHint = true;
    }

    public System.Drawing.Drawing2D.SmoothingMode GetSmoothingMode()
    {
        return smoothingMode;
    }

    public void SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode value)
    {
        smoothingMode = value;
        hasSmoothingMode = true;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }

    public LineStyle2 GetAnchor()
    {
        return anchor;
    }

    public void SetAnchor(LineStyle2 value)
    {
        anchor = value;
    }

    /// <summary>
    /// Writes an opening line, then the six matrix elements when a transform is set, then the
    /// layer, then the clip wrapped in its own opening and closing lines. Each child follows in
    /// order, then a closing line.
    /// </summary>
    public override void WriteTo(System.IO.TextWriter writer)
    {
        writer.WriteLine(StringTable.xjd(-301240222));
        if (transform != null)
        {
            writer.WriteLine(StringTable.xjd(-301240240) + transform.Elements[0] + StringTable.xjd(-301353964) + transform.Elements[1] + StringTable.xjd(-301353964) + transform.Elements[2] + StringTable.xjd(-301353964) + transform.Elements[3] + StringTable.xjd(-301353964) + transform.Elements[4] + StringTable.xjd(-301353964) + transform.Elements[5] + StringTable.xjd(-301240255));
        }
        if (layer != null)
        {
            layer.axev(writer);
        }
        if (clip != null)
        {
            writer.WriteLine(StringTable.xjd(-301239887));
            clip.WriteTo(writer);
            writer.WriteLine(StringTable.xjd(-301239903));
        }
        foreach (IDrawable2 item in ahql())
        {
            item.WriteTo(writer);
        }
        writer.WriteLine(StringTable.xjd(-301239920));
    }
}
internal sealed class SignedContent : WritableContent
{
    private readonly BodyBlock content;

    private readonly ArgsContext certificates;

    private readonly ArgsOptions attributes;

    public SignedContent(BodyBlock body, ArgsContext certificateSet, ArgsOptions attributeSet)
    {
        // The body is required: a null body throws ArgumentNullException. The certificate and
        // attribute sets may be null.
        content = body ?? throw new System.ArgumentNullException(StringTable.xjd(-301989480));
        certificates = certificateSet;
        attributes = attributeSet;
    }

    public SignedContent(byte[] data)
        : this(data, null, null)
    {
    }

    public SignedContent(byte[] data, ArgsContext certificateSet, ArgsOptions attributeSet)
    {
        // Raw bytes are turned into the content block by BigIntegerValue.bbqx before storing.
        content = BigIntegerValue.bbqx(data);
        certificates = certificateSet;
        attributes = attributeSet;
    }

    /// <summary>
    /// Null gives null and an existing SignedContent comes back as is. Any other object is read as
    /// an ASN.1 collection and wrapped.
    /// </summary>
    public static SignedContent FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (obj is SignedContent result)
        {
            return result;
        }
        return new SignedContent(Asn1Collection.FromObject(obj));
    }

    /// <summary>
    /// The strict and lenient factories differ only in the stream reader: FromStream versus
    /// FromStreamOptional.
    /// </summary>
    public static SignedContent FromEncodedStrict(CellRangeExpression expression, bool explicitTag)
    {
        return new SignedContent(Asn1Collection.FromStream(expression, explicitTag));
    }

    public static SignedContent FromEncodedLenient(CellRangeExpression expression, bool explicitTag)
    {
        return new SignedContent(Asn1Collection.FromStreamOptional(expression, explicitTag));
    }

    public BodyBlock GetContent()
    {
        return content;
    }

    public ArgsContext GetCertificates()
    {
        return certificates;
    }

    public ArgsOptions GetAttributes()
    {
        return attributes;
    }

    /// <summary>
    /// Encodes as a DER sequence with room for three items. The content goes first, then the
    /// certificates and attributes are added together through agux.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.aguv(content);
        vector.agux(certificates, attributes);
        return new DerSequence(vector);
    }
}
internal sealed class StreamWrapper3 : ejv
{
    public StreamWrapper3(System.IO.Stream stream)
        : base(stream)
    {
    }

    public StreamWrapper3(System.IO.Stream stream, int bufferSize)
        : base(stream, bufferSize)
    {
    }

    /// <summary>
    /// Disposal goes through arug(disposing) in place of calling base.Dispose here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        arug(disposing);
    }
}
internal sealed class QueryTableRecordWriter : RecordWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Aspose.Cells.QueryTable queryTable;

    internal QueryTableRecordWriter(Aspose.Cells.QueryTable c)
    {
        queryTable = c;
    }

    /// <summary>
    /// Writes nothing unless cgwb is set. Otherwise it writes a record 37 with a fixed six-byte
    /// payload, then cgwb's own records, then a closing record 38.
    /// </summary>
    private void WriteConnectionRecords(System.IO.Stream stream)
    {
        if (queryTable.cgwb != null)
        {
            RecordBase header = new RecordBase(37);
            header.syg = new byte[6];
            header.syg[0] = 1;
            header.syg[2] = 5;
            header.syg[3] = 17;
            header.syg[5] = 128;
            header.syi(stream);
            queryTable.cgwb.syi(stream);
            RecordBase footer = new RecordBase(38);
            footer.syi(stream);
        }
    }

    /// <summary>
    /// Output order is: the entry, the connection block, the main query table record, an optional
    /// group of lists, and finally a closing record 448 that is always written.
    /// </summary>
    internal override void WriteRecords(ArchiveEntryStream stream)
    {
        StreamHelper.CreateEntry(tvg, stream);
        WriteConnectionRecords(stream);
        QueryTableRecord record = new QueryTableRecord(queryTable);
        record.syi(stream);
        // The list group and its closing record 450 appear only when cgwh or cgwi has at least one
        // item. Empty or null lists write nothing at all.
        if ((queryTable.cgwh != null && queryTable.cgwh.Count > 0) || (queryTable.cgwi != null && queryTable.cgwi.Count > 0))
        {
            QueryTableRecord2 record2 = new QueryTableRecord2(queryTable);
            record2.syi(stream);
            if (queryTable.cgwh != null && queryTable.cgwh.Count > 0)
            {
                // Each list starts with a header record (455 for cgwh, 451 for cgwi) carrying the
                // item count. Every item is followed by its own marker record (458 or 454), and
                // the list ends with 456 or 452.
                RecordBase.syi(455, queryTable.cgwh.Count, 4, stream);
                for (int i = 0; i < queryTable.cgwh.Count; i++)
                {
                    SerializedRecord serializedRecord = new SerializedRecord(queryTable.cgwh[i]);
                    serializedRecord.syi(stream);
                    RecordBase.syi(458, stream);
                }
                RecordBase.syi(456, stream);
            }
            if (queryTable.cgwi != null && queryTable.cgwi.Count > 0)
            {
                RecordBase.syi(451, queryTable.cgwi.Count, 4, stream);
                for (int j = 0; j < queryTable.cgwi.Count; j++)
                {
                    UnicodeStringRecord stringRecord = new UnicodeStringRecord(queryTable.cgwi[j]);
                    stringRecord.syi(stream);
                    RecordBase.syi(454, stream);
                }
                RecordBase.syi(452, stream);
            }
            RecordBase.syi(450, stream);
        }
        RecordBase.syi(448, stream);
    }
}
internal sealed class BlockTransformer
{
    /// <summary>
    /// Supplies the sizes used below: arvr is the byte length of one element, roundKeyLength the
    /// number of chains, wordCount and arvw the message and checksum digit counts, arvs the base w
    /// and arvt the bits per digit.
    /// </summary>
    private readonly CipherCore cipher;

    internal BlockTransformer(CipherCore core)
    {
        cipher = core;
    }

    /// <summary>
    /// For each chain, it derives a secret element with arwe under a state seeded 5, then runs the
    /// chain from position 0 up to w-1. It then compresses all end values at once with arwd under a
    /// state seeded 1 into output at outputOffset.
    /// </summary>
    internal void WriteBlocks(byte[] secretSeed, byte[] publicSeed, StateBlock address, byte[] output, int outputOffset)
    {
        int blockLength = cipher.arvr;
        StateBlock state = new StateBlock(address);
        // One buffer holds every chain's element back to back; chain i lives at byte offset
        // blockLength times i.
        byte[] array = new byte[cipher.roundKeyLength * blockLength];
        for (int i = 0; i < cipher.roundKeyLength; i++)
        {
            StateBlock chainState = new StateBlock(address);
            chainState.ResetWithSeed(5u);
            chainState.SetCounter(address.GetCounter());
            chainState.SetFlagsLow((uint)i);
            chainState.SetFlagsHigh(0u);
            cipher.arwe(chainState, secretSeed, array, blockLength * i);
            chainState.ResetWithSeed(0u);
            chainState.SetCounter(address.GetCounter());
            chainState.SetFlagsLow((uint)i);
            chainState.SetFlagsHigh(0u);
            ComputeChain(0u, (uint)cipher.arvs - 1u, publicSeed, chainState, array, blockLength * i);
        }
        state.ResetWithSeed(1u);
        state.SetCounter(address.GetCounter());
        cipher.arwd(state, array, output, outputOffset);
    }

    /// <summary>
    /// Steps a chain in place: each step writes its position into FlagsHigh and applies arwd to the
    /// element at offset. Example: w 16, start 3, steps 12 uses positions 3 to 14; 13 steps would
    /// go past 15 and throw.
    /// </summary>
    private void ComputeChain(uint start, uint steps, byte[] seed, StateBlock state, byte[] buffer, int offset)
    {
        if ((long)(start + steps) > cipher.arvs - 1)
        {
            throw new System.InvalidOperationException();
        }
        for (uint num = 0u; num < steps; num++)
        {
            state.SetFlagsHigh(start + num);
            cipher.arwd(state, buffer, offset);
        }
    }

    internal void WriteChunks(byte[] message, byte[] secretSeed, byte[] publicSeed, StateBlock address, byte[] output, int outputOffset)
    {
        StateBlock state = new StateBlock(address);
        int blockLength = cipher.arvr;
        int length = cipher.roundKeyLength;
        int length1 = cipher.wordCount;
        int length2 = cipher.arvw;
        int logW = cipher.arvt;
        uint num = (uint)cipher.arvs;
        uint[] array = new uint[length];
        // The message is split into wordCount base-w digits.
        UnpackBits(message, 0, num, array, 0, length1);
        uint num2 = 0u;
        // The checksum sums w-1 minus each digit, so lower digits give a larger checksum. Example:
        // w 16 and digits 2 and 15 give 13 plus 0, which is 13.
        for (int i = 0; i < length1; i++)
        {
            num2 += num - 1 - array[i];
        }
        // The checksum is shifted left so its digits end on a byte boundary. Example: three 4-bit
        // digits fill 12 bits, so it shifts by 8 minus 4, which is 4.
        if (logW % 8 != 0)
        {
            num2 <<= 8 - length2 * logW % 8;
        }
        // Number of bytes that hold the checksum digits, rounded up. 12 bits gives 2, so unpacking
        // starts at offset 4 minus 2 in the four-byte form from bujj.
        int value = (length2 * logW + 7) / 8;
        byte[] data = ByteConverter2.bujj(num2);
        UnpackBits(data, 4 - value, num, array, length1, length2);
        // Each chain's secret element is written straight into output and advanced array[j] steps
        // from position 0. The digit value alone sets how far each chain goes.
        for (int j = 0; j < length; j++)
        {
            state.ResetWithSeed(5u);
            state.SetCounter(address.GetCounter());
            state.SetFlagsLow((uint)j);
            state.SetFlagsHigh(0u);
            cipher.arwe(state, secretSeed, output, outputOffset + blockLength * j);
            state.ResetWithSeed(0u);
            state.SetCounter(address.GetCounter());
            state.SetFlagsLow((uint)j);
            state.SetFlagsHigh(0u);
            ComputeChain(0u, array[j], publicSeed, state, output, outputOffset + blockLength * j);
        }
    }

    /// <summary>
    /// Reads bytes high bit first and takes logW bits at a time, masked with w-1, loading a new
    /// byte whenever the bits in hand run out. Example: logW 4, w 16 and a byte 0xB5 give 11 then
    /// 5.
    /// </summary>
    internal void UnpackBits(byte[] input, int inputOffset, uint w, uint[] output, int outputOffset, int count)
    {
        int logW = cipher.arvt;
        int num = 0;
        int num2 = 0;
        for (int num3 = 0; num3 < count; num3++)
        {
            if (num2 == 0)
            {
                num = input[inputOffset++];
                num2 += 8;
            }
            num2 -= logW;
            output[outputOffset++] = (uint)((num >> num2) & (long)(w - 1u));
        }
    }

    /// <summary>
    /// Rebuilds the same digits and checksum as WriteChunks. Each signature element is then moved
    /// on from position array[j] by w-1 minus array[j] steps, so every chain ends at position w-1
    /// as in WriteBlocks. The ends are then compressed under a state seeded 1.
    /// </summary>
    internal void WriteRows(byte[] signature, int signatureOffset, byte[] message, byte[] publicSeed, StateBlock address, byte[] output, int outputOffset)
    {
        int blockLength = cipher.arvr;
        int length = cipher.roundKeyLength;
        int length1 = cipher.wordCount;
        int length2 = cipher.arvw;
        int logW = cipher.arvt;
        uint num = (uint)cipher.arvs;
        StateBlock state = new StateBlock(address);
        uint[] array = new uint[length];
        UnpackBits(message, 0, num, array, 0, length1);
        uint num2 = 0u;
        for (int i = 0; i < length1; i++)
        {
            num2 += num - 1 - array[i];
        }
        num2 <<= 8 - length2 * logW % 8;
        int value = (length2 * logW + 7) / 8;
        byte[] data = ByteConverter2.bujj(num2);
        UnpackBits(data, 4 - value, num, array, length1, length2);
        byte[] array2 = new byte[length * blockLength];
        for (int j = 0; j < length; j++)
        {
            // This writes FlagsLow straight into the caller's address, which ComputeChain then
            // also updates through FlagsHigh. The caller's address is changed after the call.
            address.SetFlagsLow((uint)j);
            int num3 = blockLength * j;
            // Each element is copied into a working buffer before it is chained, so the signature
            // array is left as it was.
            System.Array.Copy(signature, signatureOffset + num3, array2, num3, blockLength);
            ComputeChain(array[j], num - 1 - array[j], publicSeed, address, array2, num3);
        }
        state.ResetWithSeed(1u);
        state.SetCounter(address.GetCounter());
        cipher.arwd(state, array2, output, outputOffset);
    }
}
