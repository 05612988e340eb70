/*
 * Adapts a page surface to a renderer. MoveTo, LineTo, CurveTo and CloseFigure build one path in a
 * shared path builder. All but CurveTo also feed a dirty-region tracker with the same points.
 * SetFill, SetClip2 and ClosePath send the finished path to the renderer with fill and/or stroke
 * paints from the context, while SetStroke stores it in the element state with a clip; each then
 * resets the builder and tracker. SetPageSize picks a footer layout by depth, Flush ends the page
 * and advances a layer, and Dispose7 saves the document; apart from Dispose7, these need a
 * renderer set through SetRenderer first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Page)]
internal sealed class PageElement : DrawingSurfaceWrapper<PageElement.ElementState, HostWrapper>
{
    /// <summary>
    /// Bounds of the last bitmap after mapping through the context's content path; overwritten by
    /// every DrawBitmap call.
    /// </summary>
    private RectangleF _imageBounds;
    /// <summary>
    /// Set only through SetRenderer; Reset, SetPageSize, Flush and every path-finishing or drawing
    /// call dereference it, and only Dispose7 checks it for null.
    /// </summary>
    private IDrawingContext _renderer;

    private PlotSurface _plotSurface;
    private PageLayout2 _pageLayout;
    private DirtyRegionTracker _dirtyTracker;
    /// <summary>
    /// One builder shared by all path calls, so a path must be finished and reset before the next
    /// figure sequence starts.
    /// </summary>
    private readonly PathBuilder12 _pathBuilder = new PathBuilder12();

    public PageElement(HostWrapper host, ContentSource2 source) : base(host, source)
    {
    }

    public PageElement(HostWrapper host, string path) : base(host, path)
    {
    }

    public PageElement(HostWrapper host, Stream stream) : base(host, stream)
    {
    }

    protected override void OnReset()
    {
        base.OnReset();

        // Rebinds the fresh context to this element and replaces the tracker, so dirty points from
        // before the reset are dropped.
        GetContext().SetOwner(this);
        _dirtyTracker = new DirtyRegionTracker(this);
    }

    internal Stream GetContentStream()
    {
        return OpenStream();
    }

    internal IDrawingContext GetRenderer()
    {
        return _renderer;
    }

    internal void SetRenderer(IDrawingContext renderer)
    {
        _renderer = renderer;
    }

    public override void Reset()
    {
        // Pending renderer state is flushed before the base reset replaces the context it may
        // depend on.
        GetRenderer().FlushPendingState();
        base.Reset();
    }

    protected override string GetLabel()
    {
        return StringDecoder2.GetString(1580271800);
    }

    public override void SetPageSize(SizeF size)
    {
        base.SetPageSize(size);
        // Layout choice: depth 1 resolves the footer's default; otherwise a footer without an even
        // layout uses its default layout, and one with it alternates by depth, e.g. depth 4 takes
        // the even layout and depth 3 the odd one.
        PageLayout2 layout;
        if (GetDepth() == 1)
        {
            layout = ElementResolver2.ResolveDefault(_plotSurface.GetFooter());
        }
        else if (_plotSurface.GetFooter().GetEvenLayout() == null)
        {
            layout = _plotSurface.GetFooter().GetDefaultLayout();
        }
        else if (GetDepth() % 2 == 0)
        {
            layout = _plotSurface.GetFooter().GetEvenLayout();
        }
        else
        {
            layout = _plotSurface.GetFooter().GetOddLayout();
        }

        // The layout gets the page size converted per axis by Measurement.CreateHzmSixth, and is
        // kept in _pageLayout and rendered at once.
        layout.SetPageSize(new LineSegment2(Measurement.CreateHzmSixth(size.Width), Measurement.CreateHzmSixth(size.Height)));
        _pageLayout = layout;
        GetRenderer().RenderPage(_pageLayout);
    }

    public override void Flush()
    {
        // The page is ended before the renderer advances its layer, so the layer change falls
        // after this page's content.
        EndPage();
        GetRenderer().AdvanceLayer();
        base.Flush();
    }

    public override void Dispose7()
    {
        if (GetRenderer() != null)
        {
            GetRenderer().SaveDocument();
        }

        base.Dispose7();
    }

    public override bool Contains(Element6 element, RectangleF bounds)
    {
        // Every element is reported as inside the surface, whatever the bounds.
        return true;
    }

    public override void DrawElement(Element6 element)
    {
    }

    /// <summary>
    /// Traces the rectangle clockwise from its top-left corner through the same
    /// MoveTo/LineTo/CloseFigure calls, so the dirty tracker sees all four corners too.
    /// </summary>
    public override void AddRectangle(RectangleF rect)
    {
        MoveTo(new PointF(rect.X, rect.Y));
        LineTo(new PointF(rect.Right, rect.Y));
        LineTo(new PointF(rect.Right, rect.Bottom));
        LineTo(new PointF(rect.X, rect.Bottom));
        CloseFigure();
    }

    public override void SetStroke(FillRule3 fillRule)
    {

        // Instead of rendering, the finished path is stored as the context's text, and the clip is
        // narrowed by what was just drawn.
        GetContext().SetText(_pathBuilder.FinishPath());
        var clipRect = GetContext().GetClipRect();
        // Clip rule: with both a clip and a dirty region, their intersection; with only a clip,
        // the clip unchanged; with no clip, the dirty region itself, which may be null.
        if (clipRect != null)
        {
            var dirtyRegion = _dirtyTracker.GetDirtyRegion();
            if (dirtyRegion != null)
            {
                GetContext().SetClipRect(RectangleF.Intersect(clipRect.Value, dirtyRegion.Value));
            }
            else
            {
                GetContext().SetClipRect(clipRect);
            }

        }
        else
        {
            GetContext().SetClipRect(_dirtyTracker.GetDirtyRegion());
        }

        _pathBuilder.Reset();
        _dirtyTracker.ClearDirty();
    }


    public override void LineTo(PointF point)
    {
        _pathBuilder.LineTo(point);
        _dirtyTracker.LineTo(point);
    }

    public override void MoveTo(PointF point)
    {
        _pathBuilder.MoveTo(point);
        _dirtyTracker.BeginAt(point);
    }

    public override void CloseFigure()
    {
        _pathBuilder.Close();
        _dirtyTracker.ReturnToAnchor();
    }

    /// <summary>
    /// Curves reach only the path builder; the dirty tracker is not given their control or end
    /// points.
    /// </summary>
    public override void CurveTo(PointF control1, PointF control2, PointF end)
    {
        _pathBuilder.AddCurveTo(control1, control2, end);
    }

    public override void ClosePath()
    {
        // Stroke only: the path goes to the renderer with a null fill and the context's EndPoint
        // as stroke paint.
        var strokePaint = GetContext().EndPoint;
        GetRenderer().AddFilledPath(_pathBuilder.FinishPath(), null, strokePaint);
        _pathBuilder.Reset();
        _dirtyTracker.ClearDirty();
    }

    public override void SetClip2(FillRule3 fillRule)
    {
        // Fill and stroke together: StartPoint supplies the fill paint and EndPoint the stroke
        // paint.
        var fillPaint = GetContext().StartPoint;
        var strokePaint = GetContext().EndPoint;
        GetRenderer().AddFilledPath(_pathBuilder.FinishPath(), fillPaint, strokePaint);
        _pathBuilder.Reset();
        _dirtyTracker.ClearDirty();
    }

    public override void SetFill(FillRule3 fillRule)
    {
        // Fill only: StartPoint is the fill paint and the stroke is null; the fill rule argument
        // is not used here.
        var fillPaint = GetContext().StartPoint;
        GetRenderer().AddFilledPath(_pathBuilder.FinishPath(), fillPaint, null);
        _pathBuilder.Reset();
        _dirtyTracker.ClearDirty();
    }

    public override void DrawText(string text, PointF origin)
    {

        // Ascent and descent are taken for the current rotation; e.g. ascent 8 and descent 2 give
        // line height 10 and move an origin at y 100 up to y 92.
        var ascent = GetContext().Alignment.GetAscent(GetContext().Rotation);
        var descent = GetContext().Alignment.GetDescent(GetContext().Rotation);
        var lineHeight = ascent + descent;
        origin.Y -= ascent;
        var points = new PointF[] {origin};
        // The position is read back from this array after AddPoints, so whatever that call does to
        // the point carries into placement.
        GetContext().Content.AddPoints(points);

        // The alignment is cast through object to the metrics holder; any other alignment type
        // throws InvalidCastException here.
        var metrics = ((ValueHolder12<IFontMetrics>)(object)GetContext().Alignment).GetValue();
        var fontStyle = GetContext().Transform;
        var fontName = metrics.GetFontName();
        var rotation = GetContext().Rotation;
        var layout = new TextLayout6(fontName, rotation, fontStyle, GetContext().StartPoint, lineHeight);
        RegisterTextLayout(layout);

        var position = points[0];
        // Full-width left parentheses become ASCII '(' before measuring, so the advance and the
        // drawn label use the same text.
        var normalizedText = text.Replace('（', '(');
        var advance = metrics.GetAdvance(normalizedText, rotation);
        GetRenderer().AddLabelShape(normalizedText, layout, position, advance);
    }

    public override void DrawTextOutline(string text, PointF origin)
    {
    }

    public override void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds)
    {
        _imageBounds = GeometryHelper4.TransformBounds(bounds, GetContext().Content);
        GetRenderer().AddImageShape(data, format, _imageBounds, OptionalContext.Empty);
    }

    private void RegisterTextLayout(TextLayout6 layout)
    {
        // In measure-only hosts the layout is not loaded into the renderer; the label shape is
        // still added by DrawText.
        if (GetTarget().GetHost() == HostKind.MeasureOnly)
        {
            return;
        }

        GetRenderer().LoadImageResource(layout);
    }

    [Scope(ElementKind.Page)]
    public sealed class ElementState : global::ElementState
    {
        private string _text;
        private IPathBuilder4 _content;
        private PageElement _owner;

        private RectangleF? _clipRect;

        public override IPathBuilder4 Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// The first appended path is cloned so later edits to the caller's object don't reach this
        /// state; later paths are appended onto that clone.
        /// </summary>
        public override void AppendContent(IPathBuilder4 path)
        {
            if (Content == null)
            {
                Content = path.Clone();
                return;
            }

            Content.AppendPath(path);
        }

        public override global::ElementState DeepCopy()
        {
            // The copy gets its own Clone() of the content path rather than sharing the reference,
            // so appending to one doesn't change the other.
            var copy = (ElementState) base.DeepCopy();
            if (_content != null)
            {
                copy._content = _content.Clone();
            }

            return copy;
        }

        internal PageElement GetOwner7()
        {
            return _owner;
        }

        internal void SetOwner(PageElement owner)
        {
            _owner = owner;
        }

        internal string GetText()
        {
            return _text;
        }

        internal void SetText(string text)
        {
            _text = text;
        }

        internal RectangleF? GetClipRect()
        {
            return _clipRect;
        }

        internal void SetClipRect(RectangleF? clipRect)
        {
            _clipRect = clipRect;
        }

    }
}
