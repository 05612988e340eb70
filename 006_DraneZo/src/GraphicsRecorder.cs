/*
 * Records drawing calls as shape objects on a per-page ShapeNode, re-reading fill, stroke and
 * layout settings from the editor's current style row when they are needed. Each drawing method
 * opens a page if none is open, and GetSeries marks the page closed so that the next call opens a
 * fresh one. Path pieces collect in Annotations, StrokePath turns them into Segments, FillPath
 * groups the Segments into a NodeGroup held as the style's payload, and Clear styles that payload
 * and adds it to the page. Shape methods either queue into Segments (deferred) or style and emit
 * at once.
 */
using System.Drawing;

internal sealed class GraphicsRecorder : ShapeSketchTool, IGraphicsCanvas
{
    /// <summary>
    /// Most methods re-read this from CurrentRow first, so payloads and deferred items go to
    /// whichever row is current at the time of the call.
    /// </summary>
    private IStyleSheet style;

    /// <summary>
    /// True from BeginPage until GetSeries; drawing methods check it to open a page lazily.
    /// </summary>
    private bool pageStarted;

    /// <summary>
    /// Takes the style from the context itself and puts the pen at the origin; no page is opened
    /// here.
    /// </summary>
    public GraphicsRecorder(IGraphicsContext3 context) : base(context)
    {
        style = ((DocumentEditor)(object)context).CurrentRow();
        Layout = new GlyphLayout3(this);
        LastPoint = new PointF(0, 0);
    }

    /// <summary>
    /// Drops all pending path state, including the style's payload, and sets ClearRequested so that
    /// a following Clear runs FillPath first.
    /// </summary>
    public override void ClosePath()
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        Annotations.Clear();
        ClearRequested = true;
        Changed = false;
        Segments.Clear();
        ((ItemStateContainer)(object)style).WritePayload(null);
    }

    public override void StrokePath()
    {
        Changed = true;
        if (Annotations.Count < 1)
        {
            return;
        }

        PathShape shape = new PathShape();
        // Consecutive ColorSpaceBase items form one PathShape, and a Point3D closes that figure
        // and is added on its own. Items A, B, P, C therefore give [shape(A, B), P, shape(C)]. Any
        // other item type is dropped when Annotations is cleared.
        foreach (IEquatableClone item in Annotations)
        {
            if (item is ColorSpaceBase)
            {
                shape.GetItems().Add((ColorSpaceBase)(object)item);
            }
            else if (item is Point3D)
            {
                if (shape.GetItems().Count > 0)
                {
                    shape.CloseFigure();
                    Segments.Add((IGroupItem)shape);
                    shape = new PathShape();
                }

                Segments.Add((IGroupItem)(Point3D)(object)item);
            }
        }

        // The trailing figure is added without CloseFigure, unlike figures ended by a Point3D.
        if (shape.GetItems().Count > 0)
        {
            Segments.Add((IGroupItem)shape);
        }

        Annotations.Clear();
    }

    /// <summary>
    /// Clears ClearRequested, flushes the annotations through StrokePath, then moves all segments
    /// into one NodeGroup. The first group becomes the style payload, and later groups are nested
    /// under that payload until ClosePath clears it.
    /// </summary>
    public override void FillPath()
    {
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        ClearRequested = false;
        StrokePath();
        NodeGroup group = new NodeGroup();
        foreach (IGroupItem segment in Segments)
        {
            group.GetChildren().Add(segment);
        }

        Segments.Clear();
        if (group.GetChildren().Count > 0)
        {
            if (((ItemStateContainer)(object)style).ReadPayload() == null)
            {
                ((ItemStateContainer)(object)style).WritePayload(group);
            }
            else
            {
                ((ItemStateContainer)(object)style).ReadPayload().GetChildren().Add((IGroupItem)group);
            }
        }
    }

    /// <summary>
    /// Finishes any pending fill; then, if the style holds a payload with children, styles it and
    /// adds it to the page node. Deferred text items on the style only have their fill and stroke
    /// format refreshed.
    /// </summary>
    public void Clear()
    {
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        if (ClearRequested)
        {
            FillPath();
        }

        if (((ItemStateContainer)(object)style).ReadPayload() == null || ((ItemStateContainer)(object)style).ReadPayload().GetChildren().Count == 0)
        {
            return;
        }

        StoreHolder2 payload = ((ItemStateContainer)(object)style).ReadPayload();
        ApplyStyle(payload);
        Source.GetItems().Add((IEquatableClone)payload);
        if (((ItemStateContainer)(object)style).ReadItems().Count > 0)
        {
            foreach (TextBlockBuilder2 item in ((ItemStateContainer)(object)style).ReadItems())
            {
                ApplyLabelFormat(item.Font());
            }
        }
    }

    /// <summary>
    /// The layout scale is anchor.X times the layout's scale X, negated when anchor.Y is negative,
    /// and the font size is the run's size times anchor.Y times the layout's scale Y. For example,
    /// anchor (2, 12), layout scales of 1 and a run size of 1 give a layout scale of 2 and a font
    /// size of 12.
    /// </summary>
    public void DrawGlyphs(char[] text, int[] horizontalAdvances, int[] verticalAdvances, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        LabelFormat = GetZone().GetTextRun(true);
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        float x = default, y = default;
        int index;
        TextBlockBuilder2 glyph;
        PointF anchor = style.GetAnchor();
        if (anchor.Y < 0)
        {
            Layout.SetScale(-anchor.X * style.GetLayout().GetScaleX());
        }
        else
        {
            Layout.SetScale(anchor.X * style.GetLayout().GetScaleX());
        }

        Builder.SetFontSize(LabelFormat.GetFontSize() * anchor.Y * style.GetLayout().GetScaleY(), true);
        if (style.GetTransform() == RenderMode.Vertical)
        {
            Layout.SetWritingMode(3);
        }
        else
        {
            Layout.SetWritingMode(0);
        }

        var run = LabelFormat.Clone();
        x = LastPoint.X;
        y = LastPoint.Y;
        // Glyphs are placed one at a time only when the advance array for the current direction is
        // supplied; otherwise, and for any other RenderMode, the whole string is laid out in one
        // call.
        if (style.GetTransform() == RenderMode.Horizontal && horizontalAdvances != null ||
            style.GetTransform() == RenderMode.Vertical && verticalAdvances != null)
        {
            for (index = 0; index < text.Length; index++)
            {
                glyph = ((GlyphLayout3)(object)Layout).LayoutChar(text[index], x, y, run);
                if (glyph != null)
                {
                    glyph.SetRotation(Rotation + style.GetScale());
                    // Deferred glyphs are stored on the style row; others are formatted and
                    // attached to the page node immediately.
                    if (deferred)
                    {
                        ((ItemStateContainer)(object)style).ReadItems().Add(glyph);
                    }
                    else
                    {
                        ApplyLabelFormat(glyph.Font());
                        Source.GetAttachments().Add(glyph);
                    }

                    // The layout angle is set to the page rotation only while the pen advances,
                    // then restored. Vertical runs swap x and y and use the vertical advance times
                    // ScaleY. A null glyph leaves the pen where it is.
                    var angle = Layout.ReadAngle();
                    Layout.WriteAngle(Rotation);
                    PointF next;
                    if (style.GetTransform() == RenderMode.Vertical)
                    {
                        next = Layout.RotatePoint(y, x, verticalAdvances[index] * ScaleY, 0);
                    }
                    else
                    {
                        next = Layout.RotatePoint(x, y, horizontalAdvances[index] * ScaleX, 0);
                    }

                    x = next.X;
                    y = next.Y;
                    Layout.WriteAngle(angle);
                }
            }

            // The pen is saved after the loop; the whole-string branch takes it from the layout
            // cursor instead.
            LastPoint.X = x;
            LastPoint.Y = y;
        }
        else
        {
            System.Collections.Generic.IList<TextBlockBuilder2> glyphs = ((GlyphLayout3)(object)Layout).LayoutText(text, x, y, run);
            var savedAngle = Layout.ReadAngle();
            Layout.WriteAngle(Rotation);
            if (glyphs.Count > 0)
            {
                if (deferred)
                {
                    foreach (TextBlockBuilder2 item in glyphs)
                    {
                        // Here every glyph gets the layout's rotation, not the Rotation-plus-style
                        // offset used per glyph above.
                        item.SetRotation(style.GetLayout().GetRotation());
                        ((ItemStateContainer)(object)style).ReadItems().Add(item);
                    }
                }
                else
                {
                    foreach (TextBlockBuilder2 item in glyphs)
                    {
                        item.SetRotation(style.GetLayout().GetRotation());
                        ApplyLabelFormat(item.Font());
                        Source.GetAttachments().Add(item);
                    }
                }
            }

            Layout.WriteAngle(savedAngle);
            SyncPositionFromCursor();
        }
    }

    /// <summary>
    /// Adds an arc, or a quad when start equals end, to the pending annotations and moves the pen
    /// to end. The arc is centred on the bounds, so bounds (0, 0, 10, 20) give the centre (5, 10),
    /// and the radius runs from the centre to start. Both angles gain 180 when forward is false.
    /// </summary>
    public void DrawGradientRect(RectangleF bounds, PointF start, PointF end, bool forward)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        // This makes the next Clear run FillPath before it emits the content.
        if (!ClearRequested)
        {
            ClearRequested = true;
        }

        if (start.Equals(end))
        {
            // The quad takes Y + Height as its y value, whereas DrawOval passes bounds.Y.
            Annotations.Add(new FloatQuad(bounds.X, bounds.Y + bounds.Height, bounds.Width, bounds.Height));
            Changed = true;
        }
        else
        {
            PointF center = new PointF(bounds.X + (bounds.Width / 2), bounds.Y + (bounds.Height / 2));
            // A start or end exactly at the centre throws ArgumentException, and the same check
            // appears in FillGradientRect and DrawLine.
            if (center.Equals(start) || center.Equals(end))
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581192871));
            }

            float radius = PageGeometry.ComputeDistanceAlongLine(center.X, start.X, center.Y, start.Y);
            float startAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, start.X, start.Y);
            float endAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, end.X, end.Y);
            if (!forward)
            {
                startAngle += 180;
                endAngle += 180;
            }

            ArcSegment2 arc = new ArcSegment2(center.X, center.Y, radius, startAngle, endAngle);

            Annotations.Add(arc);
        }

        LastPoint.X = end.X;
        LastPoint.Y = end.Y;
    }

    /// <summary>
    /// LastPoint is divided by the scales for the base call and multiplied back afterwards; because
    /// ScaleY is negative, the y sign is flipped and then restored.
    /// </summary>
    public override void DrawPolygon(float[] points, bool closed)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        if (!ClearRequested)
        {
            ClearRequested = true;
        }

        LastPoint = new PointF(LastPoint.X / ScaleX, LastPoint.Y / ScaleY);
        base.DrawPolygon(points, closed);
        LastPoint = new PointF(LastPoint.X * ScaleX, LastPoint.Y * ScaleY);
    }

    /// <summary>
    /// Uses the same scaling around the base call as DrawPolygon; Inverted holds the argument only
    /// during that call, while IsFilled stays true.
    /// </summary>
    public void FillPolygon(float[] points, bool inverted)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        if (!ClearRequested)
        {
            ClearRequested = true;
        }

        bool savedInverted = Inverted;

        Inverted = inverted;
        IsFilled = true;
        LastPoint = new PointF(LastPoint.X / ScaleX, LastPoint.Y / ScaleY);
        base.ApplyTransform(points);
        LastPoint = new PointF(LastPoint.X * ScaleX, LastPoint.Y * ScaleY);
        Inverted = savedInverted;
    }

    /// <summary>
    /// Builds a closed chord shape, an arc plus a line from start to end, or a quad when start
    /// equals end. Deferred shapes are queued and move the pen to the bounds origin, and immediate
    /// ones are emitted at once.
    /// </summary>
    public void FillGradientRect(RectangleF bounds, PointF start, PointF end, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        float startAngle, endAngle;
        IGroupItem shape = null;
        if (start.Equals(end))
        {
            shape = new FloatQuad(bounds.X, bounds.Y + bounds.Height, bounds.Width, bounds.Height);
        }
        else
        {
            PointF center = new PointF(bounds.X + (bounds.Width / 2), bounds.Y + (bounds.Height / 2));
            if (center.Equals(start) || center.Equals(end))
            {
                throw new System.ArgumentException(StringDecoder2.GetString(1581192871));
            }

            float radius = PageGeometry.ComputeDistanceAlongLine(center.X, start.X, center.Y, start.Y);
            startAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, start.X, start.Y);
            endAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, end.X, end.Y);
            // A negative angle gets 360 added, and startAngle is raised by 360 when it is below
            // endAngle, so the arc runs from endAngle up to startAngle. For example, start 10 and
            // end 350 give an arc from 350 to 370.
            if (endAngle < 0)
            {
                endAngle += 360;
            }

            if (startAngle < 0)
            {
                startAngle += 360;
            }

            if (startAngle < endAngle)
            {
                startAngle += 360;
            }

            ArcSegment2 arc = new ArcSegment2(center.X, center.Y, radius, endAngle, startAngle);
            PathShape path = new PathShape();
            path.GetItems().Add(arc);
            LinePoint chord = new LinePoint(
                new float[] { start.X, start.Y, end.X, end.Y });
            path.GetItems().Add(chord);
            shape = path;
        }

        // Only the deferred path sets ClearRequested, because immediate shapes go straight to the
        // page without FillPath.
        if (deferred)
        {
            if (!ClearRequested)
            {
                ClearRequested = true;
            }

            QueueSegment(shape);
            LastPoint.X = bounds.X;
            LastPoint.Y = bounds.Y;
        }
        else
        {
            EmitShape(shape);
        }
    }

    /// <summary>
    /// Deferred calls here and in the rectangle, ellipse and wedge methods queue the shape but
    /// leave ClearRequested unchanged.
    /// </summary>
    public void DrawOval(RectangleF bounds, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        FloatQuad oval = new FloatQuad(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        if (deferred)
        {
            QueueSegment(oval);
            LastPoint.X = bounds.X;
            LastPoint.Y = bounds.Y;
        }
        else
        {
            EmitShape(oval);
        }
    }

    public void DrawRectangle(RectangleF bounds, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        AffineMatrix2 rectangle = new AffineMatrix2(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        if (deferred)
        {
            QueueSegment(rectangle);
            LastPoint.X = bounds.X;
            LastPoint.Y = bounds.Y;
        }
        else
        {
            EmitShape(rectangle);
        }
    }

    /// <summary>
    /// Same as DrawRectangle, except that offsetX and offsetY are stored on the shape.
    /// </summary>
    public void DrawEllipse(RectangleF bounds, float offsetX, float offsetY, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        AffineMatrix2 rectangle = new AffineMatrix2(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        rectangle.OffsetX = offsetX;
        rectangle.OffsetY = offsetY;
        if (deferred)
        {
            QueueSegment(rectangle);
            LastPoint.X = bounds.X;
            LastPoint.Y = bounds.Y;
        }
        else
        {
            EmitShape(rectangle);
        }
    }

    /// <summary>
    /// Builds a closed wedge: a line from the centre to end, an arc, then a line from start back to
    /// the centre. Without a quad shortcut, a start or end at the centre always throws.
    /// </summary>
    public void DrawLine(RectangleF bounds, PointF start, PointF end, bool deferred)
    {
        if (!pageStarted)
        {
            BeginPage(0);
        }

        float startAngle, endAngle;
        IGroupItem shape = null;

        PointF center = new PointF(bounds.X + (bounds.Width / 2), bounds.Y + (bounds.Height / 2));
        if (center.Equals(start) || center.Equals(end))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581192871));
        }

        float radius = PageGeometry.ComputeDistanceAlongLine(center.X, start.X, center.Y, start.Y);
        startAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, start.X, start.Y);
        endAngle = PageGeometry.ComputeAngleOffset(center.X, center.Y, end.X, end.Y);

        LinePoint toEnd =
            new LinePoint(
                new float[] { center.X, center.Y, end.X, end.Y });

        LinePoint fromStart =
            new LinePoint(
                new float[] { start.X, start.Y, center.X, center.Y });

        // Angles are normalized exactly as in FillGradientRect.
        if (endAngle < 0)
        {
            endAngle += 360;
        }

        if (startAngle < 0)
        {
            startAngle += 360;
        }

        if (startAngle < endAngle)
        {
            startAngle += 360;
        }

        ArcSegment2 arc = new ArcSegment2(center.X, center.Y, radius, endAngle, startAngle);
        PathShape path = new PathShape();

        path.GetItems().Add(toEnd);
        path.GetItems().Add(arc);
        path.GetItems().Add(fromStart);
        shape = path;
        if (deferred)
        {
            QueueSegment(shape);
            LastPoint.X = bounds.X;
            LastPoint.Y = bounds.Y;
        }
        else
        {
            EmitShape(shape);
        }
    }

    /// <summary>
    /// Replaces all earlier nodes with one new page node. Each scale is the blend opacity times the
    /// layout scale, with ScaleY negated, so opacity 1 and layout scale 2 give 2 and -2. The y
    /// translation adds Height to offset the negated axis.
    /// </summary>
    public override void BeginPage(int index)
    {
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        ScaleX = ((Canvas4)(object)GetZone().GetBlend()).GetOpacity2()
               * style.GetLayout().GetScaleX();
        ScaleY = -((Canvas4)(object)GetZone().GetBlend()).GetOpacity2()
               * style.GetLayout().GetScaleY();
        SetAlpha(
            GetZone().GetBlend().GetPath().GetWidth());

        SetAngle(
            GetZone().GetBlend().GetPath().GetHeight());

        Rotation = style.GetLayout().GetRotation();
        Nodes.Clear();
        ShapeNode node = new ShapeNode(Width, Height);
        node.GetTransform()
            .SetTranslateX(0 + (style.GetLayout().GetOrigin().X * ScaleX));
        node.GetTransform()
            .SetTranslateY(Height + (style.GetLayout().GetOrigin().Y * ScaleY));
        node.GetTransform().SetRotation(Rotation);
        node.GetTransform().SetScaleX(ScaleX);
        node.GetTransform().SetScaleY(ScaleY);
        // The owner's style is attached only when it has at least one primary or secondary entry.
        if (((ItemStateContainer)(object)style).ReadOwner() != null)
        {
            if (((ItemStateContainer)(object)style).ReadOwner().GetPrimaryEntries().Count > 0 || ((ItemStateContainer)(object)style).ReadOwner().GetSecondaryEntries().Count > 0)
            {
                node.SetStyle(((ItemStateContainer)(object)style).ReadOwner());
            }
        }

        Nodes.Add(node);
        Source = node;
        pageStarted = true;
    }

    /// <summary>
    /// The next drawing call will then open a new page.
    /// </summary>
    public override System.Collections.Generic.IList<ShapeNode> GetSeries()
    {
        pageStarted = false;
        return base.GetSeries();
    }

    /// <summary>
    /// Drops an empty shape and restarts the page, which re-reads the scales and transform from the
    /// current style row.
    /// </summary>
    public override void SetMatrix(float[] matrix)
    {
        RemoveEmptyShape();
        BeginPage(0);
    }

    public void ApplyTextFormat(TextRun2 run)
    {
        ApplyLabelFormat(run);
    }

    public bool IsVisible3()
    {
        return pageStarted;
    }

    /// <summary>
    /// The line width is spacing divided by |ZoomX|, so spacing 2 and ZoomX -4 give 0.5. Stroked
    /// starts false and becomes true only when the style has a stroke brush.
    /// </summary>
    protected internal void ApplyStyle(StoreHolder2 target)
    {
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        target.GetStore()
            .SetLineWidth(style.GetSpacing() / System.Math.Abs(ZoomX));
        target.GetStore().SetLineCap(style.GetShadow());
        target.GetStore().SetLineJoin(style.GetBorder());
        target.GetStore().SetLineStyle((int)style.GetLineStyle());
        target.GetStore().SetStroked(false);
        if (style.GetDashPattern() != null)
        {
            float[] dashes = style.GetDashPattern().GetScaled(1f, 1f);
            target.GetStore().SetDashArray(dashes);
        }

        if (style.GetFillBrush() != null)
        {
            target.GetStore().SetFilled(true);
            if (style.GetStrokeBrush() != null && Renderer != null)
            {
                Renderer.SetStrokeColor(style.GetStrokeBrush());
            }

            target.GetStore().SetFillBrush(style.GetFillBrush());
            // One StringDecoder2 string is set as the fill rule and is replaced by a second one
            // when the pen value is 0.
            target.GetStore().SetFillRule(StringDecoder2.GetString(1581188599));
            if ((int)style.GetPen() == 0)
            {
                target.GetStore().SetFillRule(StringDecoder2.GetString(1580457322));
            }
        }

        if (style.GetStrokeBrush() != null)
        {
            target.GetStore().SetStroked(true);
            target.GetStore().SetAnchor(style.GetStrokeBrush());
        }
    }

    /// <summary>
    /// The render kind follows the brushes the style has: fill only gives Fill, stroke only gives
    /// Stroke, both give FillStroke and neither gives None.
    /// </summary>
    protected internal override void ApplyLabelFormat(TextRun2 run)
    {
        style = ((DocumentEditor)(object)GetZone()).CurrentRow();
        run.SetAnchor(style.GetFillBrush());
        run.SetOrigin(style.GetStrokeBrush());
        if (style.GetFillBrush() != null && style.GetStrokeBrush() == null)
        {
            run.SetRenderKind(FillStrokeKind.Fill);
        }
        else if (style.GetFillBrush() == null && style.GetStrokeBrush() != null)
        {
            run.SetRenderKind(FillStrokeKind.Stroke);
        }
        else if (style.GetFillBrush() != null && style.GetStrokeBrush() != null)
        {
            run.SetRenderKind(FillStrokeKind.FillStroke);
        }
        else
        {
            run.SetRenderKind(FillStrokeKind.None);
        }

        // For example, font size 10, tilt 0.2 and ScaleX 1.5 give a skew of 3.
        if (style.GetTilt() != 0)
        {
            float skew = run.GetFontSize() * style.GetTilt() * ScaleX;
            run.SetSkew(skew);
        }
    }

    private void QueueSegment(IGroupItem segment)
    {
        Segments.Add(segment);
        Changed = true;
    }

    /// <summary>
    /// Pending annotations are cleared first, so an immediate shape discards path pieces not yet
    /// stroked.
    /// </summary>
    private void EmitShape(IGroupItem shape)
    {
        Annotations.Clear();
        ApplyStyle(shape);
        Source.GetItems().Add((IEquatableClone)shape);
    }
}
