/*
 * Renders a drawing sequence onto a System.Drawing Graphics supplied by a target that is chosen by
 * the configured output image kind. Path calls accumulate in one shared path builder, and
 * ClosePath, SetFill, SetStroke and SetClip2 each consume that path and then clear it. BeginPage
 * and EndPage save and restore the Graphics state on a stack, so they must be called in pairs. The
 * top frame carries the pen, brush, font and transform values, and its transform setter pushes the
 * matrix into Graphics. On the Unix platform, pen widths, font sizes and bitmap sizes are scaled
 * by the bitmap resolution measured in SetPageSize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

internal sealed class GraphicsRenderer3 : RenderSession<SequenceSession.IStyleRule, ServiceHost3>
{
    private StringFormat textFormat;
    private PrivateFontLoader fontLoader;
    /// <summary>
    /// Builds every brush for fills, strokes and text, and can be replaced through
    /// RendererAccessor.
    /// </summary>
    private Func<IPaint, System.Drawing.Brush> brushFactory;
    private IGraphicsFactory graphicsFactory;
    private float resolutionScaleX;
    private float resolutionScaleY;
    /// <summary>
    /// The resolution scale fields are set only on Unix in SetPageSize and are read only in Unix
    /// branches.
    /// </summary>
    private float resolutionScale;
    private RenderContextBase renderContext;
    internal RenderContextBase GetTarget()
    {
        return renderContext;
    }

    private void SetTarget(RenderContextBase value)
    {
        renderContext = value;
    }

    protected override SequenceSession.IStyleRule CreateFrame()
    {
        return new GraphicsRenderer3.RenderState();
    }

    /// <summary>
    /// One saved Graphics state per open BeginPage, popped by the matching EndPage.
    /// </summary>
    private readonly Stack<GraphicsState> savedStates = new Stack<GraphicsState>();
    private readonly PathBuilder10 pathBuilder = new PathBuilder10();
    public GraphicsRenderer3(ServiceHost3 host, ContentSource2 source) : base(host, source)
    {
        Initialize();
    }

    public GraphicsRenderer3(ServiceHost3 host, string path) : base(host, path)
    {
        Initialize();
    }

    public GraphicsRenderer3(ServiceHost3 host, Stream stream) : base(host, stream)
    {
        Initialize();
    }

    private void Initialize()
    {
        brushFactory = CreateBrush;
        // A typographic format that also measures trailing spaces, so single-glyph DrawString
        // calls add no default padding.
        textFormat = new StringFormat(StringFormat.GenericTypographic);
        textFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        // The target is created last because its constructors receive this renderer.
        SetTarget(CreateTarget());
    }

    private RenderContextBase CreateTarget()
    {
        // Raster formats and EMF share one exporter. TIFF uses its own exporter except on Unix,
        // and any other kind throws NotSupportedException.
        switch (GetConfig().GetHost())
        {
            case ImageFormatKind.Bmp:
            case ImageFormatKind.Jpeg:
            case ImageFormatKind.Png:
            case ImageFormatKind.Gif:
            case ImageFormatKind.Emf:
            {
                return new ImageExporter4(this);
            }
            case ImageFormatKind.Tiff:
            {
                if (CultureHelper.GetPlatform() == ParseFlag.Unix)
                {
                    return new ImageExporter4(this);
                }

                return new TiffExporter(this);
            }
            default:
            {
                throw new NotSupportedException();
            }
        }
    }

    public override void ResetFrames()
    {
        // The fresh top frame needs its owner, because RenderState reaches Graphics through
        // GetOwner() when its transform changes, and a null owner would throw there.
        base.ResetFrames();
        ((RenderState)PeekFrame()).SetOwner(this);
    }
    public override void Dispose7()
    {
        // Notifies the target first, then drops any saved states that were left unmatched.
        GetTarget().OnAfterRender();
        savedStates.Clear();
        base.Dispose7();
    }
    public override void Reset()
    {
        // Releases the private font loader and nulls it, so a second Reset or a later dispose
        // skips it.
        if (fontLoader != null)
        {
            fontLoader.Dispose15();
            fontLoader = null;
        }

        base.Reset();
    }
    public override void BeginPage()
    {
        // The saved state captures transform and clip, so the clip narrowing done by SetStroke
        // ends at the matching EndPage.
        savedStates.Push(Graphics().Save());
        base.BeginPage();
    }
    public override void EndPage()
    {
        // Stack.Pop throws InvalidOperationException if no BeginPage is still open.
        Graphics().Restore(savedStates.Pop());
        base.EndPage();
    }
    public override bool Contains(Element6 element, RectangleF bounds)
    {
        return true;
    }
    public override void DrawElement(Element6 element)
    {
    }
    public override void NewPath()
    {
        pathBuilder.BeginPath();
    }
    public override void MoveTo(PointF point)
    {
        pathBuilder.MoveTo(point);
    }
    public override void LineTo(PointF point)
    {
        pathBuilder.LineTo(point);
    }
    public override void AddRectangle(RectangleF rectangle)
    {
        pathBuilder.AddRectangle(rectangle);
    }
    public override void CurveTo(PointF control1, PointF control2, PointF end)
    {
        pathBuilder.CurveTo(control1, control2, end);
    }
    private Brush CreateBrush(IPaint paint)
    {
        return DrawingConverter.ToBrush(paint);
    }

    private Pen CreatePen()
    {
        Pen pen;
        // The stroke colour comes from the frame's EndPoint() paint, and fills use StartPoint().
        using (var strokeBrush = brushFactory(PeekFrame().EndPoint()))
        {
            pen = new Pen(strokeBrush);
        }
        // On Unix the width is divided by 0.75 and scaled by resolution; for example width 1.5
        // with resolutionScale 1 becomes 2.
        pen.Width = CultureHelper.GetPlatform() == ParseFlag.Unix ?
        PeekFrame().Width() / 0.75f * resolutionScale :
        PeekFrame().Width();
        pen.StartCap = DrawingConverter.ToLineCap(PeekFrame().Background());
        pen.EndCap = DrawingConverter.ToLineCap(PeekFrame().Background());
        pen.LineJoin = DrawingConverter.ToLineJoin(PeekFrame().Border());
        pen.MiterLimit = PeekFrame().Height();
        // GDI+ measures dash offsets and patterns in multiples of the pen width, so the frame's
        // absolute lengths are divided by it.
        pen.DashOffset = PeekFrame().Opacity() / pen.Width;
        pen.DashCap = DrawingConverter.ToDashCap(PeekFrame().Background());
        // A null or empty Weights() array gives a solid line.
        if (PeekFrame().Weights() != null && PeekFrame().Weights().Length != 0)
        {
            var dashes = PeekFrame().Weights() as IEnumerable<float>;
            if (pen.DashCap == DashCap.Round || pen.DashCap == DashCap.Triangle)
            {
                // Only round and triangle caps get the dash and gap adjustment. With width 2, the
                // lengths [3,2] become [5,0], and ToDashUnits then turns them into [2.5,1].
                dashes = dashes.Select(AdjustDashForCap);
            }

            pen.DashPattern = dashes.Select(ToDashUnits).ToArray();
            pen.DashStyle = DashStyle.Custom;
        }
        else
        {
            pen.DashStyle = DashStyle.Solid;
        }

        return pen;
    }

    public override void ClosePath()
    {
        // Strokes the accumulated path and then empties it for the next path.
        StrokePath();
        pathBuilder.Clear();
    }
    private void StrokePath()
    {
        using (var pen = CreatePen())
        {
            Graphics().DrawPath(pen, pathBuilder.GetPath());
        }
    }

    private void FillPath(FillRule3 rule)
    {
        using (var brush = brushFactory(PeekFrame().StartPoint()))
        {
            // The fill rule is written onto the shared path before filling, so the same path
            // object carries the mode.
            pathBuilder.GetPath().FillMode = DrawingConverter.ToFillMode(rule);
            Graphics().FillPath(brush, pathBuilder.GetPath());
        }
    }

    public override void SetFill(FillRule3 rule)
    {
        FillPath(rule);
        pathBuilder.Clear();
    }
    public override void SetStroke(FillRule3 rule)
    {
        // Instead of stroking, this intersects the current clip with the accumulated path; the
        // fill rule decides which areas are inside.
        pathBuilder.GetPath().FillMode = DrawingConverter.ToFillMode(rule);
        GraphicsPath path = pathBuilder.GetPath();
        if (CultureHelper.GetPlatform() == ParseFlag.Unix)
        {
            // On Unix the path is stretched so that its bounds cover whole pixels, with the left
            // and top edges pinned to the truncated coordinates.
            var width = (int)path.GetBounds().Width;
            var height = (int)path.GetBounds().Height;
            var x = (int)path.GetBounds().X;
            var y = (int)path.GetBounds().Y;
            var scaleX = 1f;
            var scaleY = 1f;
            if (width != path.GetBounds().Width)
            {
                // For example X=10.3 and Width=5.4 give x=10 and width=5. Since 0.3 is not greater
                // than 0.6, scaleX is 6/5.4 and the path spans 10 to 16. With X=10.8, 0.8 is
                // greater than 0.6, so scaleX is 7/5.4 and the span is 10 to 17.
                scaleX = path.GetBounds().X - x > (1f - (path.GetBounds().Width - width)) ?
                (width + 2) / path.GetBounds().Width :
                (width + 1) / path.GetBounds().Width;
            }
            else if (x != path.GetBounds().X)
            {
                // An integral width at a fractional X grows by one unit to cover the partial pixel
                // at each edge.
                scaleX = 1f + 1 / path.GetBounds().Width;
            }

            if (height != path.GetBounds().Height)
            {
                scaleY = path.GetBounds().Y - y > (1f - (path.GetBounds().Height - height)) ?
                (height + 2) / path.GetBounds().Height :
                (height + 1) / path.GetBounds().Height;
            }
            else if (y != path.GetBounds().Y)
            {
                scaleY = 1f + 1 / path.GetBounds().Height;
            }

            var matrix = new Matrix();
            matrix.Scale(scaleX, scaleY);
            path.Transform(matrix);
            matrix.Reset();
            // Scaling about the origin also moves the path, so the translation is computed from
            // the bounds after scaling.
            matrix.Translate(x - path.GetBounds().X, y - path.GetBounds().Y);
            path.Transform(matrix);
        }

        using (var clipRegion = new Region(path))
        {
            // Intersect mode means successive calls only narrow the clip until the state saved by
            // BeginPage is restored.
            Graphics().SetClip(clipRegion, CombineMode.Intersect);
        }
        pathBuilder.Clear();
    }
    public override void SetClip2(FillRule3 rule)
    {
        // Fills and then strokes the same path, and clears it only after both have read it.
        FillPath(rule);
        StrokePath();
        pathBuilder.Clear();
    }
    public override void DrawText(string text, PointF origin)
    {
        // The frame's Rotation() value serves as the font size here, and text below 0.1 is skipped
        // entirely.
        if (PeekFrame().Rotation() < 0.1f)
        {
            return;
        }

        // Moves the origin from the baseline up by the ascent, to the top-left point that
        // DrawString expects.
        origin.Y -= PeekFrame().Alignment().GetAscent(PeekFrame().Rotation());
        IFontMetrics fontEncoding;
        var fontSize = CultureHelper.GetPlatform() == ParseFlag.Unix ? PeekFrame().Rotation() * resolutionScale : PeekFrame().Rotation();
        fontEncoding = ((ValueHolder12<IFontMetrics>)PeekFrame().Alignment()).GetValue();
        var brush = brushFactory(PeekFrame().StartPoint());
        try
        {
            var font = FontResolver7.CreateFont(fontEncoding, fontSize, DrawingConverter.ToFontStyle(PeekFrame().Transform()), fontLoader);
            try
            {
                // Maps glyph outline coordinates to drawing units; for example size 12 with
                // GetLeft() 1000 gives 0.012.
                var scaleFactor = PeekFrame().Rotation() / fontEncoding.GetLeft();
                var cids = PeekFrame().Options().GetGlyphs();
                // A glyph counts as simple when its parent index equals its weight, it has no
                // children and its code lies outside 2304 to 2431. The second test is the exact
                // negation for every glyph, so a mixed list fails both.
                var isSimpleFont = cids.All(g => TextNode.NodeAccessors.GetParentIndexOf(g) == g.GetWeight() && TextNode.NodeAccessors.GetChildrenOf(g) == null && (TextNode.NodeAccessors.GetCodeOf(g) < 2304 || TextNode.NodeAccessors.GetCodeOf(g) > 2431));
                var isCompositeFont = cids.All(g => TextNode.NodeAccessors.GetParentIndexOf(g) != g.GetWeight() || TextNode.NodeAccessors.GetChildrenOf(g) != null || (TextNode.NodeAccessors.GetCodeOf(g) >= 2304 && TextNode.NodeAccessors.GetCodeOf(g) <= 2431));
                // On Unix, a font whose Height cannot be read forces every glyph down the outline
                // path.
                if (CultureHelper.GetPlatform() == ParseFlag.Unix)
                {
                    try
                    {
                        _ = font.Height;
                    }
                    catch
                    {
                        isCompositeFont = true;
                        isSimpleFont = false;
                    }
                }

                // An empty glyph list passes both tests, takes this branch and draws nothing.
                if (isSimpleFont || fontEncoding.IsSerif())
                {
                    for (int i0 = 0; i0 < cids.Count; i0++)
                    {
                        var c = cids[i0];
                        var cid = TextNode.NodeAccessors.GetCodeOf(c);
                        // Code 0x00a0 is not drawn but still advances the pen.
                        if (cid != 0x00a0)
                        {
                            Graphics().DrawString(CharacterClassifier.CodePointToString(cid), font, brush, origin, textFormat);
                        }

                        // Each glyph advances by the sum of its GetX() and GetY().
                        origin.X += c.GetX() + c.GetY();
                    }

                    return;
                }
                else if (isCompositeFont)
                {
                    // Draws glyph outlines under a saved state, so the scaling transform and its
                    // clip changes end at EndPage.
                    BeginPage();
                    var state = PeekFrame();
                    // Dividing the width by the scale factor keeps the stroke width unchanged once
                    // the glyph transform is applied.
                    state.Width(state.Width() / scaleFactor);
                    // The translation adds the ascent back, so the outline origin sits on the
                    // baseline.
                    var matrix = graphicsFactory.SetMatrix(scaleFactor, 0, 0, scaleFactor, origin.X, origin.Y + PeekFrame().Alignment().GetAscent(PeekFrame().Rotation()));
                    PeekFrame().ConcatTransform(matrix);
                    for (int i1 = 0; i1 < cids.Count; i1++)
                    {
                        var c = cids[i1];
                        var cid = TextNode.NodeAccessors.GetCodeOf(c);
                        if (cid != 0x00a0 && !CharClass.IsSpecial(cid))
                        {
                            var gid = c.GetWeight();
                            var glyphProcessor = new PathPointTracker(this);
                            // The outline is written through a PathPointTracker bound to this
                            // renderer, and SetFill then fills it with the nonzero rule and clears
                            // the path.
                            fontEncoding.GetGlyphPath((int)gid).WriteTo((IPathSink)glyphProcessor, 1f);
                            SetFill(FillRule3.NonZero);
                        }

                        // The advance is divided by the scale factor because the transform is
                        // already scaled; for example an advance of 6 at 0.012 becomes 500 outline
                        // units.
                        PeekFrame().ConcatTransform(graphicsFactory.SetMatrix(1f, 0, 0, 1f, (c.GetX() + c.GetY()) / scaleFactor, 0));
                        origin.X += c.GetX() + c.GetY();
                    }

                    EndPage();
                    return;
                }
                else
                {
                    for (int i2 = 0; i2 < cids.Count; i2++)
                    {
                        var c = cids[i2];
                        var cid = TextNode.NodeAccessors.GetCodeOf(c);
                        if (cid != 0x00a0)
                        {
                            // In mixed lists each glyph gets the same test as the composite case,
                            // but only for non-serif fonts and non-special codes; those glyphs are
                            // filled as outlines under their own saved state.
                            if (!fontEncoding.IsSerif() && !CharClass.IsSpecial(cid) &&
                                (TextNode.NodeAccessors.GetParentIndexOf(c) != c.GetWeight() || TextNode.NodeAccessors.GetChildrenOf(c) != null || (cid >= 2304 && cid <= 2431)))
                            {
                                BeginPage();
                                var gid = c.GetWeight();
                                var cmap = new PathPointTracker(this);
                                var state = PeekFrame();
                                state.Width(state.Width() / scaleFactor);
                                var matrix = graphicsFactory.SetMatrix(scaleFactor, 0, 0, scaleFactor, origin.X, origin.Y + PeekFrame().Alignment().GetAscent(PeekFrame().Rotation()));
                                PeekFrame().ConcatTransform(matrix);
                                fontEncoding.GetGlyphPath((int)gid).WriteTo((IPathSink)cmap, 1f);
                                SetFill(FillRule3.NonZero);
                                EndPage();
                            }
                            else
                            {
                                Graphics().DrawString(CharacterClassifier.CodePointToString(cid), font, brush, origin, textFormat);
                            }
                        }

                        origin.X += c.GetX() + c.GetY();
                    }

                    return;
                }
            }
            finally
            {
                // Font and brush are disposed on every exit, including the early returns.
                if (font != null)
                {
                    ((IDisposable)font).Dispose();
                }
            }
        }
        finally
        {
            if (brush != null)
            {
                ((IDisposable)brush).Dispose();
            }
        }
    }

    public override void DrawTextOutline(string text, PointF origin)
    {
    }
    public override void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF destination)
    {
        using (var image = Image.FromStream(new MemoryStream(data)))
        {
            var units = GraphicsUnit.Pixel;
            var bounds = image.GetBounds(ref units);
            if (CultureHelper.GetPlatform() == ParseFlag.Unix)
            {
                // On Unix the destination is scaled per axis by resolution and divided by 0.75,
                // like pen widths.
                destination.Width = (destination.Width * resolutionScaleX) / (0.75f);
                destination.Height = (destination.Height * resolutionScaleY) / 0.75f;
                // Upper-left, upper-right and lower-left corners, which is the parallelogram form
                // that DrawImage takes as points.
                var destPoints = new PointF[] { destination.Location, new PointF(destination.X + destination.Width, destination.Y), new PointF(destination.X, destination.Y + destination.Height) };
                Graphics().Transform.TransformPoints(destPoints);
                using (var imgAtts = new ImageAttributes())
                {
                    var cm = new float[][] { new float[] { 1, 0, 0, 0, 0 }, new float[] { 0, 1, 0, 0, 0 }, new float[] { 0, 0, 1, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } };
                    imgAtts.SetColorMatrix(new ColorMatrix(cm));
                    Graphics().DrawImage(image, destPoints, bounds, units, imgAtts);
                }
                return;
            }

            Graphics().DrawImage(image, destination, bounds, units);
        }
    }

    internal Stream GetStream3()
    {
        return GetStream();
    }

    public override string GetSourceName()
    {
        // Builds the name as "ImageType." followed by the lowercased kind name.
        return "ImageType." + KindConverter2.GetKindName(GetConfig().GetHost()).ToLowerInvariant();
    }

    internal override DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder CreateInitialState()
    {
        return GetTarget().BuildCache();
    }

    internal System.Drawing.Graphics Graphics()
    {
        return GetTarget().GetGraphics();
    }

    public override void SetPageSize(SizeF size)
    {
        // The base size is set first, and the canvas must exist before its bitmap resolution can
        // be read.
        base.SetPageSize(size);
        GetTarget().CreateCanvas(size);
        if (CultureHelper.GetPlatform() == ParseFlag.Unix)
        {
            // Divides the bitmap DPI by 96; a 300 DPI bitmap gives 3.125. The larger axis drives
            // pens and fonts.
            resolutionScaleX = GetTarget().GetBitmap().HorizontalResolution / 96f;
            resolutionScaleY = GetTarget().GetBitmap().VerticalResolution / 96f;
            resolutionScale = Math.Max(resolutionScaleX, resolutionScaleY);
        }

        Layouter.Arrange(graphicsFactory, this, size);
    }


    public override void Flush()
    {
        // The target is prepared before the base flush writes output.
        GetTarget().OnBeforeRender();
        base.Flush();
    }
    protected override void DisposeManaged(bool disposing)
    {
        if (disposing)
        {
            // Each resource is disposed and nulled, so a repeated call skips it.
            if (GetTarget() != null)
            {
                GetTarget().Dispose();
                SetTarget(null);
            }

            if (fontLoader != null)
            {
                fontLoader.Dispose15();
                fontLoader = null;
            }

            if (textFormat != null)
            {
                textFormat.Dispose();
                textFormat = null;
            }
        }

        base.DisposeManaged(disposing);
    }

    /// <summary>
    /// Even positions are dashes and grow by the pen width; odd positions are gaps and shrink by
    /// it, but not below zero.
    /// </summary>
    private float AdjustDashForCap(float length, int index)
    {
        if (index % 2 == 0)
        {
            return length + PeekFrame().Width();
        }

        return Math.Max(0f, length - PeekFrame().Width());
    }

    private float ToDashUnits(float length)
    {
        // A zero length maps to one pen width instead of zero. Otherwise, for example, 6 at width
        // 2 becomes 3.
        if (length == 0)
        {
            return 1;
        }

        return length / PeekFrame().Width();
    }

    /// <summary>
    /// Lets other code read or swap the brush factory, which affects fills, strokes and text, and
    /// read the target bitmap.
    /// </summary>
    internal static class RendererAccessor
    {
        public static Func<IPaint, System.Drawing.Brush> GetFontFactory(GraphicsRenderer3 renderer)
        {
            return renderer.brushFactory;
        }

        public static void SetFontFactory(GraphicsRenderer3 renderer, Func<IPaint, System.Drawing.Brush> factory)
        {
            renderer.brushFactory = factory;
        }

        public static System.Drawing.Bitmap GetBitmap(GraphicsRenderer3 renderer)
        {
            return renderer.GetTarget().GetBitmap();
        }
    }

    /// <summary>
    /// Frame state whose transform is kept in step with the owner's Graphics.Transform.
    /// </summary>
    internal sealed class RenderState : SequenceSession.IStyleRule
    {
        private IPathBuilder4 transform;
        private GraphicsRenderer3 owner;
        public override IPathBuilder4 Content()
        {
            return transform;
        }

        public override void Content(IPathBuilder4 value)
        {
            transform = value;
            // Before a canvas exists Graphics() may be null, in which case only the stored
            // transform changes.
            if (GetOwner().Graphics() != null)
            {
                GetOwner().Graphics().Transform = DrawingConverter.ToMatrix(value);
            }
        }

        public override void ConcatTransform(IPathBuilder4 matrix)
        {
            if (Content() != null)
            {
                // Appends to the existing transform and then pushes the combined result into
                // Graphics.
                Content().AppendPath(matrix);
                if (GetOwner().Graphics() != null)
                {
                    GetOwner().Graphics().Transform = DrawingConverter.ToMatrix(transform);
                }

                return;
            }

            // The first matrix is stored as a clone, so later appends change the frame's own
            // instance and not the caller's.
            Content(matrix.Clone());
        }

        internal GraphicsRenderer3 GetOwner()
        {
            return owner;
        }

        internal void SetOwner(GraphicsRenderer3 renderer)
        {
            owner = renderer;
        }

        public override ElementState DeepCopy()
        {
            var copy = (RenderState)base.DeepCopy();
            if (transform != null)
            {
                // Copies get their own transform clone, so appending in one frame leaves the other
                // unchanged.
                copy.transform = transform.Clone();
            }

            return copy;
        }
    }
}
