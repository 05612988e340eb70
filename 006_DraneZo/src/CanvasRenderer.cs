/*
 * Replays a WMF or EMF-family metafile onto a GraphicsRendererBase. CreateFor picks the concrete
 * subclass from the image class, and Begin prepares the handle table, drawing state and bounds
 * before calling the subclass's ExecuteCore. While running, the subclass uses the protected
 * helpers, which change the current TextMeasurer3 state, the handle table or the renderer. Save
 * and Restore push and pop state and bounds together, so each Save needs a matching Restore. After
 * ExecuteCore, Begin hands the isCommitted flag to the RenderResult2.
 */
using System;
using System.Collections.Generic;

internal abstract class CanvasRenderer
{
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    private System.Drawing.PointF position = System.Drawing.PointF.Empty;

    private SizeReader source;

    protected GraphicsRendererBase renderer;

    private TextMeasurer3 state;

    private System.Collections.Generic.Stack<TextMeasurer3> stateStack;

    private System.Collections.Generic.Stack<System.Drawing.RectangleF> boundsStack;

    private HandleTable handles;

    protected bool isCommitted;

    protected CanvasRenderer()
    {
    }

    /// <summary>
    /// Maps both WMF classes to kag and the three EMF classes to vm; any other class throws.
    /// </summary>
    internal static CanvasRenderer CreateFor(ImageClass imageClass)
    {
        ImageClass kind = imageClass;
        if (kind != ImageClass.Wmf && kind != ImageClass.WmfPlaceable)
        {
            switch (kind)
            {
                case ImageClass.Emf:
                case ImageClass.EmfPlus:
                case ImageClass.EmfPlusDual:
                    break;
                default:
                    throw new InvalidOperationException(StringTable5.Lookup(-844394207));
            }
            return new vm();
        }
        return new kag();
    }

    internal void Begin(SizeReader sizeReader, GraphicsRendererBase target)
    {
        this.Begin(sizeReader, target, new RenderResult2());
    }

    /// <summary>
    /// Everything Begin sets up, including handles, state, stacks and bounds, must exist before
    /// ExecuteCore runs, because the subclass reads them through the accessors below.
    /// </summary>
    internal void Begin(SizeReader sizeReader, GraphicsRendererBase target, RenderResult2 result)
    {
        this.source = sizeReader;
        this.renderer = target;
        // WMF handle tables start with gwyf() empty slots. EMF tables start with the stock
        // objects, and the bool passed to HandleTable differs between the two.
        switch (this.source.gwxt())
        {
            case ImageClass.Wmf:
            case ImageClass.WmfPlaceable:
                this.handles = new HandleTable(false);
                this.RegisterEmptyHandles();
                break;
            case ImageClass.Emf:
            case ImageClass.EmfPlus:
            case ImageClass.EmfPlusDual:
                this.handles = new HandleTable(true);
                this.RegisterStockObjects();
                break;
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-844394207));
        }
        this.state = new TextMeasurer3(this);
        this.stateStack = new Stack<TextMeasurer3>();
        this.boundsStack = new Stack<System.Drawing.RectangleF>();
        // Bounds start at the origin with the size from SizeReader.gwxp; SetLocation, SetSize and
        // ScaleBy replace parts of it later.
        this.bounds = new System.Drawing.RectangleF(System.Drawing.PointF.Empty, SizeReader.gwxp);
        // Only plain Wmf skips the flush; WmfPlaceable and every EMF class flush a non-null
        // renderer before replay.
        if (this.source.gwxt() != ImageClass.Wmf && this.renderer != null)
        {
            this.renderer.Flush();
        }
        this.ExecuteCore();
        // The flag is read only after ExecuteCore, so it reflects whatever the subclass set during
        // replay.
        result.emfh(this.IsRecording());
    }

    /// <summary>
    /// Fills one null slot per count reported by the source, so later WMF records can assign
    /// objects to those indices.
    /// </summary>
    private void RegisterEmptyHandles()
    {
        for (uint index = 0u; index < this.source.gwyf(); index += 1u)
        {
            this.handles.Register(null);
        }
    }

    /// <summary>
    /// Bounds and state are pushed together. The live state becomes the copy returned by dtsi(), so
    /// changes after Save leave the pushed state as it was.
    /// </summary>
    internal void Save()
    {
        this.boundsStack.Push(this.bounds);
        this.stateStack.Push(this.state);
        this.state = this.state.dtsi();
        this.renderer.Begin();
    }

    /// <summary>
    /// Undoes Save in reverse order. Calling it without a prior Save makes Stack.Pop throw
    /// InvalidOperationException.
    /// </summary>
    internal void Restore()
    {
        this.renderer.Reset();
        this.state = this.stateStack.Pop();
        this.bounds = this.boundsStack.Pop();
    }

    internal void SetLocation(System.Drawing.PointF location)
    {
        this.bounds = new System.Drawing.RectangleF(location.X, location.Y, this.bounds.Width, this.bounds.Height);
    }

    internal void SetSize(System.Drawing.SizeF size)
    {
        this.bounds = new System.Drawing.RectangleF(this.bounds.X, this.bounds.Y, size.Width, size.Height);
    }

    /// <summary>
    /// The colour gped produces a brush with FillMode4.Null instead of a coloured brush;
    /// AddStockPen treats gped the same way for pens.
    /// </summary>
    private void AddStockBrush(ColorValue6 color)
    {
        BrushRecord brush = new BrushRecord();
        if (color == ColorValue6.gped)
        {
            brush.SetMode(FillMode4.Null);
        }
        else
        {
            brush.SetForeColor(color);
        }
        this.handles.Register(brush);
    }

    private void AddStockPen(ColorValue6 color)
    {
        aaqn pen = new aaqn();
        if (color == ColorValue6.gped)
        {
            pen.gvfl(jdq.Null);
        }
        else
        {
            pen.gvfm(color);
        }
        this.handles.Register(pen);
    }

    private void AddStockFont(string faceName)
    {
        FontDescriptor2 font = new FontDescriptor2();
        font.SetFaceName(faceName);
        this.handles.Register(font);
    }

    private void AddStockPlaceholder()
    {
        CountedItem placeholder = new CountedItem();
        this.handles.Register(placeholder);
    }

    /// <summary>
    /// Registration order fixes each object's index in the handle table, so records that refer to
    /// stock objects by index depend on this sequence. Inserting or reordering entries shifts every
    /// later index.
    /// </summary>
    private void RegisterStockObjects()
    {
        this.AddStockBrush(ColorValue6.gpdy);
        this.AddStockBrush(new ColorValue6(192, 192, 192));
        this.AddStockBrush(ColorValue6.gpap);
        this.AddStockBrush(new ColorValue6(64, 64, 64));
        this.AddStockBrush(ColorValue6.goyz);
        this.AddStockBrush(ColorValue6.gped);
        this.AddStockPen(ColorValue6.gpdy);
        this.AddStockPen(ColorValue6.goyz);
        this.AddStockPen(ColorValue6.gped);
        this.AddStockPen(ColorValue6.gped);
        this.AddStockFont(StringTable5.Lookup(-844734840));
        this.AddStockFont(StringTable5.Lookup(-844734803));
        this.AddStockFont(StringTable5.Lookup(-844734840));
        this.AddStockFont(StringTable5.Lookup(-845080689));
        this.AddStockFont(StringTable5.Lookup(-844734840));
        // This slot holds a ykp object rather than a font, and it keeps the fonts on either side
        // at their positions.
        this.handles.Register(new ykp());
        this.AddStockFont(StringTable5.Lookup(-844734840));
        this.AddStockFont(StringTable5.Lookup(-844734840));
        this.AddStockPlaceholder();
        this.AddStockPlaceholder();
    }

    internal SizeReader GetSource()
    {
        return this.source;
    }

    internal TextMeasurer3 GetState()
    {
        return this.state;
    }

    internal System.Drawing.RectangleF GetBounds()
    {
        return this.bounds;
    }

    protected void ClipRect(System.Drawing.RectangleF rect)
    {
        this.renderer.ClipRect(this.ToDevice(rect));
    }

    protected void FillRect(System.Drawing.RectangleF rect)
    {
        this.renderer.ClipRegion(this.ToDevice(rect));
    }

    /// <summary>
    /// Before translating, the offset is scaled by the two factors dtug() reports, for example an
    /// offset of (5, 3) with factors 2 and 4 translates by (10, 12).
    /// </summary>
    protected void Translate(System.Drawing.SizeF offset)
    {
        this.GetState().dtuk().Translate(offset.Width * this.GetState().dtug().ceyr(), offset.Height * this.GetState().dtug().ceyu());
    }

    protected void SetStrokeColor(ColorValue6 color)
    {
        this.GetState().dtsw(color);
    }

    protected void SetFont(fdf font)
    {
        this.GetState().dtte(font);
        this.GetState().dtue();
    }

    protected void SetPoint(System.Drawing.PointF point)
    {
        this.GetState().dtsf(point);
        this.GetState().dtue();
    }

    protected void SetScale(System.Drawing.SizeF scale)
    {
        this.GetState().dtsg(scale);
        this.GetState().dtue();
    }

    protected void MoveAndCommit(System.Drawing.PointF location)
    {
        this.SetLocation(location);
        this.GetState().dtue();
    }

    protected void ResizeAndCommit(System.Drawing.SizeF size)
    {
        this.SetSize(size);
        this.GetState().dtue();
    }

    /// <summary>
    /// Adds the record to the handle table that Begin created, so this may only be called after
    /// Begin.
    /// </summary>
    protected void AddRecord(IAnimationTimer record)
    {
        this.GetRecorder().Register(record);
    }

    protected void SetWidth(int width)
    {
        this.GetState().dtse(width);
    }

    /// <summary>
    /// Despite the name, this removes the entry at index from the handle table.
    /// </summary>
    protected void AddIndex(int index)
    {
        this.GetRecorder().Unregister(index);
    }

    protected void SetTransform(rwc transform)
    {
        this.GetState().dtsy(transform);
    }

    protected void SetFillColor(ColorValue6 color)
    {
        this.GetState().dtta(color);
    }

    protected void SetPath(tpa path)
    {
        this.GetState().dttc(path);
    }

    protected void LineTo(System.Drawing.PointF point)
    {
        this.SetPosition(point);
        this.renderer.SetAntialias(false);
    }

    /// <summary>
    /// The renderer gets the point first, then the point becomes the stored current position that
    /// GetPosition returns.
    /// </summary>
    protected void StartPath(System.Drawing.PointF point)
    {
        this.renderer.__n7cbac6873ccd8182fdc1d518(point);
        this.SetPosition(point);
    }

    protected void AddRectangle(System.Drawing.RectangleF rect)
    {
        this.renderer.FillEllipse(rect);
    }

    internal System.Drawing.PointF GetPosition()
    {
        return this.position;
    }

    internal void SetPosition(System.Drawing.PointF point)
    {
        this.position = point;
    }

    internal HandleTable GetRecorder()
    {
        return this.handles;
    }

    /// <summary>
    /// Subclasses implement the record replay here; Begin calls it exactly once, after setup.
    /// </summary>
    [ElementTag(true)]
    protected abstract void ExecuteCore();

    /// <summary>
    /// Only Alternate and Winding map to a GDI+ FillMode; any other value throws with the mode
    /// placed into the formatted message.
    /// </summary>
    internal static System.Drawing.Drawing2D.FillMode ToFillMode(BrushBase2 mode)
    {
        BrushBase2 fillType = mode;
        if (fillType == BrushBase2.Alternate)
        {
            return System.Drawing.Drawing2D.FillMode.Alternate;
        }
        if (fillType == BrushBase2.Winding)
        {
            return System.Drawing.Drawing2D.FillMode.Winding;
        }
        throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844394044), mode));
    }

    /// <summary>
    /// Converts the two opposite corners through the dtug() transform and rebuilds the rectangle
    /// from them. For example, (10, 20, 30, 40) gives corners (10, 20) and (40, 60). If that
    /// transform doubles coordinates, they become (20, 40) and (80, 120), giving a rectangle at
    /// (20, 40) sized 60 by 80. A transform that flips an axis gives FromLTRB a negative width or
    /// height.
    /// </summary>
    private System.Drawing.RectangleF ToDevice(System.Drawing.RectangleF rect)
    {
        System.Drawing.PointF[] points = new System.Drawing.PointF[2];
        System.Drawing.PointF[] pts = points;
        points[0] = new System.Drawing.PointF(rect.X, rect.Y);
        points[1] = new System.Drawing.PointF(rect.X + rect.Width, rect.Y + rect.Height);
        this.GetState().dtug().cexx(pts);
        return System.Drawing.RectangleF.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
    }

    /// <summary>
    /// Unlike SetScale, this also replaces the bounds size with the same value before updating the
    /// state.
    /// </summary>
    protected void ScaleBy(System.Drawing.SizeF size)
    {
        this.SetSize(size);
        this.GetState().dtsh(size);
        this.GetState().dtue();
    }

    /// <summary>
    /// isCommitted is protected, so only subclasses can set it; CanvasRenderer itself only reads
    /// it.
    /// </summary>
    internal bool IsRecording()
    {
        return this.isCommitted;
    }
}
