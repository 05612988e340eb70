/*
 * Holds the mutable drawing state of one surface behind a large set of virtual get and set
 * methods: points, sizes, scale and zoom factors, clip and view rectangles, pen, stroke, label
 * formats, the current paint renderer and a table of image tiles. Subclasses supply the abstract
 * text and translate calls. A few methods do real work: UpdateLayout derives corners and
 * ViewBounds from Location, Width, Height and the scales; DrawCurve moves StartPoint and EndPoint,
 * and UpdateScale then rescales relative values, renderer spacing and font sizes by the change in
 * span; AddFilter and RemoveFilter set zoom and DataBounds from a bounding box; and SetCharSpacing
 * picks the renderer by kind. Many setters clear CachedFill, which SetPen uses to bring back a pen
 * that was cleared earlier. The constructor needs a non-null context, and Layout must be set
 * through SetLayout before DrawCurve or UpdateScale runs, because UpdateScale dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// T0 is the item type of Source and Series, and T1 is the item type of Annotations; the class only
/// stores and hands out values of either type and never inspects them.
/// </summary>
internal abstract class ChartSeriesBase<T0, T1> : IGraphicsState4
{
    /// <summary>
    /// Assigned once by the constructor and never replaced afterwards. Initialize reads fonts from
    /// it, SetChannelCount reads the size of its blend, and the form branch of SetCharSpacing looks
    /// up images in its resources.
    /// </summary>
    IGraphicsContext3 Context;
    internal int ChannelCount;
    /// <summary>
    /// Source-space rectangle written by AddFilter and RemoveFilter from a bounding box, and zeroed
    /// by SetAntialiased(false).
    /// </summary>
    public RectangleF DataBounds;
    /// <summary>
    /// Computed only by UpdateLayout from Width, Height and the scales; SetMatrix uses it as the
    /// default clip and intersects any given clip with it.
    /// </summary>
    public RectangleF ViewBounds;
    /// <summary>
    /// StartPoint and EndPoint span the drawing area. GetBounds and GetOpacity read them, while
    /// DrawCurve, UpdateLayout and RemoveFilter move them.
    /// </summary>
    public PointF StartPoint;
    public PointF EndPoint;
    /// <summary>
    /// BottomLeft and TopRight are written only by UpdateLayout, from Location and the current
    /// size.
    /// </summary>
    public PointF BottomLeft;
    public PointF TopRight;
    internal RectangleF ClipBounds;
    internal T0 Source;
    internal LineStyle2 ValueRange;
    internal ValueSeries Axis;
    internal DefaultColorSource DefaultRenderer;
    internal Shape3 Renderer;
    /// <summary>
    /// Mode and Index are set together by SetTextPosition, and they choose the branch taken in
    /// ApplyLabelFormat.
    /// </summary>
    internal int Mode;
    internal int Index;
    internal PointF Offset;
    internal KernelSettings Fill;
    /// <summary>
    /// Holds a clone of the pen that SetPen replaced or cleared. SetStringFormat, SetBold,
    /// DrawCurve, SetValue, SetRotation, AddFilter and RemoveFilter all clear it, so after any of
    /// them SetPen has nothing left to restore.
    /// </summary>
    public KernelSettings CachedFill;
    internal ViewSettings Stroke;
    internal TextRun2 LabelFormat;
    internal TextRun2 AlternateLabelFormat;
    internal char Symbol;
    /// <summary>
    /// LastPoint is read and written through GetOrigin and SetOrigin; SetPen(null) copies it into
    /// PreviousPoint, and SetPen compares the two later.
    /// </summary>
    internal PointF LastPoint;
    public PointF PreviousPoint;
    /// <summary>
    /// OffsetX, OffsetY and HalfSpan are derived from the context size by SetChannelCount.
    /// </summary>
    internal float OffsetX;
    internal float OffsetY;
    internal float HalfSpan;
    protected internal TextLayout4 Layout;
    internal PointF Location;
    internal int Rotation;
    internal float ScaleX;
    internal float ScaleY;
    internal float ZoomX = 1F;
    internal float ZoomY = 1F;
    /// <summary>
    /// -1 marks an unset size. Width is accessed through GetAlpha and SetAlpha, Height through
    /// GetAngle and SetAngle, PreviousWidth through GetScale and SetScale, and PreviousHeight
    /// through GetOffset(float) and SetOffset(float).
    /// </summary>
    internal float Width = -1F;
    internal float Height = -1F;
    /// <summary>
    /// While a previous size stays at -1, UpdateLayout skips rescaling that axis.
    /// </summary>
    internal float PreviousWidth = -1F;
    internal float PreviousHeight = -1F;
    protected internal TransformMatrix4 Highlighter = new TransformMatrix4();
    /// <summary>
    /// Maps an index to the image tile that SetImageData built for it; the image branch of
    /// SetCharSpacing reads it.
    /// </summary>
    protected internal System.Collections.Generic.IDictionary<int, ImageTile> ItemRenderers = new Dictionary<int, ImageTile>();
    internal bool Enabled = true;
    internal bool RangeEnabled;
    internal bool ClearRequested;
    internal bool Changed;
    internal bool SymbolVisible;
    internal bool IsFilled;
    internal bool Inverted;
    /// <summary>
    /// Accessed through IsLocked and SetLocked; while it is true, ApplyRendererFlags leaves the
    /// paint untouched.
    /// </summary>
    protected internal bool IsVisible2 = true;
    protected internal bool Pending;
    /// <summary>
    /// Accessed through GetWeight and SetWeight. At the starting value of 252, ApplyRendererFlags
    /// makes no change to the paint.
    /// </summary>
    protected internal int Transparency = 252;
    internal ColorState2 Palette;
    protected internal System.Collections.Generic.IList<T1> Annotations;
    protected internal System.Collections.Generic.IList<T0> Series;

    [System.Runtime.CompilerServices.SpecialName]
    public abstract IStyleSetter GetSource();

    public abstract void ShowText(string text);

    public abstract void Translate(float dx, float dy);

    public abstract void EndText();

    /// <summary>
    /// Context is assigned before Initialize runs, because Initialize creates the label fonts
    /// through Context.GetFontState().
    /// </summary>
    public ChartSeriesBase(IGraphicsContext3 firstMarkItem)
    {
        Context = firstMarkItem;
        Initialize();
        KernelSettings.ResetProfiles();
    }

    /// <summary>
    /// Rebuilds the default renderer, axis, palette, stroke, label formats and the three
    /// collections. The constructor and Reset both call it, so Reset discards image tiles,
    /// annotations and series but keeps sizes, points, scales and zoom.
    /// </summary>
    private void Initialize()
    {
        DefaultRenderer = new DefaultColorSource();
        // Renderer starts as the very same object as DefaultRenderer; SetCharSpacing falls back to
        // this object when it finds no usable image.
        Renderer = DefaultRenderer;
        // One palette instance serves as the source of Axis and as the emitter of Palette, so both
        // start from the same colours.
        ItemSequence4 repeatStyle = new ColorPalette7();
        Axis = new ValueSeries(repeatStyle);
        Palette = new ColorState2(1);
        Palette.SetEmitter(repeatStyle);
        Offset = new PointF(0, 0);
        Stroke = new ViewSettings();
        LabelFormat = new TextRun2(Context.GetFontState().CreateFont(FontDefaults.DefaultFamily, FontDefaults.DefaultSize, FontDefaults.DefaultStyle));
        AlternateLabelFormat = new TextRun2(Context.GetFontState().CreateFont(FontDefaults.DefaultFamily, FontDefaults.DefaultSize, FontDefaults.DefaultStyle));

        // Both scales start at 0.070866145, the same constant that AddFilter and RemoveFilter
        // divide by. UpdateLayout multiplies them by size ratios.
        ScaleX = 0.070866145F;
        ScaleY = 0.070866145F;

        // Replaced here even though the field initializer already created a dictionary, so that
        // Reset also empties the image tiles.
        ItemRenderers = new Dictionary<int, ImageTile>();
        Annotations = new List<T1>();
        Series = new List<T0>();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsEnabled()
    {
        return this.Enabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual RectangleF GetBounds()
    {
        // Width and height can be negative. For example, StartPoint (0,100) and EndPoint (200,0),
        // which UpdateLayout sets when ChannelCount is 2 or more, give a rectangle at (0,100) with
        // width 200 and height -100.
        return new RectangleF(StartPoint.X, StartPoint.Y, EndPoint.X - StartPoint.X,
            EndPoint.Y - StartPoint.Y);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual RectangleF GetClipBounds()
    {
        return this.ClipBounds;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetClipBounds(RectangleF value)
    {
        this.ClipBounds = value;
    }

    public virtual T0 GetSource2()
    {
        return this.Source;
    }

    public virtual void SetSource(T0 value)
    {
        this.Source = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual ValueSeries GetFont()
    {
        // Reattaches the palette's current emitter on every read, so after SetColorSpace swaps
        // Palette the axis picks up the new emitter on the next call. A null Axis is returned as
        // it is.
        if (Axis != null)
        { 
            Axis.AttachSource(Palette.GetEmitter());
        }
        return this.Axis;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetFont(ValueSeries value)
    {
        this.Axis = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual Shape3 GetBrush()
    {
        return this.Renderer;
    }

    public virtual void SetRenderer(Shape3 value)
    {
        this.Renderer = value;
    }

    public virtual PointF GetOffsetPoint()
    {
        return this.Offset;
    }

    public virtual void SetOffset(PointF value)
    {
        this.Offset = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsLocked()
    {
        return this.IsVisible2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetLocked(bool value)
    {
        this.IsVisible2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetWeight()
    {
        return this.Transparency;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetWeight(int value)
    {
        this.Transparency = value;
    }

    public virtual int GetMode()
    {
        return this.Mode;
    }

    public virtual void SetMode(int value)
    {
        this.Mode = value;
    }

    public virtual int GetIndex()
    {
        return this.Index;
    }

    public virtual void SetIndex(int value)
    {
        this.Index = value;
    }

    /// <summary>
    /// Mode 0 and any unlisted mode share one branch. A nonzero Index adds an origin colour and a
    /// width taken from Axis at that index and turns on stroking. For example, Mode 1 with Index 0
    /// sets no anchor and gives kind None, while Mode 2 ignores Index and always fills with the
    /// renderer's style.
    /// </summary>
    protected internal virtual void ApplyLabelFormat(TextRun2 paint)
    {
        switch (Mode)
        {
            case 0:
            default:
                paint.SetAnchor(ResolveValue(Axis.GetActiveIndex()));
                if (Index != 0)
                {
                    paint.SetOrigin(ResolveValue(Index));
                    paint.SetWidth(Axis.GetValueWidth(Index));
                    paint.SetKind(FillStrokeKind.FillAndStroke);
                }
                else
                {
                    paint.SetKind(FillStrokeKind.Fill);
                }
                break;
            case 1:
                if (Index != 0)
                {
                    paint.SetOrigin(ResolveValue(Index));
                    paint.SetWidth(Axis.GetValueWidth(Index));
                    paint.SetKind(FillStrokeKind.Stroke);
                }
                else
                {
                    paint.SetKind(FillStrokeKind.None);
                }
                break;
            case 2:
                paint.SetAnchor(Renderer.CreateStyle());
                paint.SetKind(FillStrokeKind.Fill);
                break;
            case 3:
                paint.SetAnchor(Renderer.CreateStyle());
                if (Index != 0)
                {
                    paint.SetOrigin(ResolveValue(Index));
                    paint.SetWidth(Axis.GetValueWidth(Index));
                    paint.SetKind(FillStrokeKind.FillAndStroke);
                }
                else
                {
                    paint.SetKind(FillStrokeKind.Fill);
                }
                break;
        }
    }

    /// <summary>
    /// Returns the axis colour at the active index, the same value that ApplyLabelFormat uses as
    /// the anchor in mode 0.
    /// </summary>
    internal virtual ColorValue8 GetAxisValue()
    {
        return Axis.GetValueColor(Axis.GetActiveIndex());
    }

    protected internal ColorValue8 ResolveValue(int num)
    {
        return Axis.GetValueColor(num);
    }

    public void AssignFill(KernelSettings value)
    {
        this.Fill = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual KernelSettings GetPen()
    {
        return this.Fill;
    }

    /// <summary>
    /// Clearing the pen with null remembers the old pen in CachedFill and records LastPoint in
    /// PreviousPoint. A later value of kind 99, arriving while Fill is still null and LastPoint has
    /// not moved, restores a clone of the remembered pen instead of taking the value. If LastPoint
    /// has moved, the kind-99 value itself becomes the pen. Any other non-null value becomes the
    /// pen and drops the cache.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetPen(KernelSettings value)
    {
        if (this.Fill != null)
        {
            this.CachedFill = (KernelSettings)this.Fill.Clone();
        }
        else if (value == null || value.GetKind() != 99)
        {
            this.CachedFill = null;
        }

        if (value != null)
        {
            // The restore needs all three conditions. A kind-99 value after SetBold or DrawCurve
            // has cleared the cache therefore leaves Fill null.
            if (value.GetKind() == 99 && this.Fill == null
                && this.LastPoint.Equals(this.PreviousPoint))
            {
                if (this.CachedFill != null)
                    this.Fill = (KernelSettings)this.CachedFill.Clone();
               else
                    this.Fill = null;
            }
            else
            {
                this.Fill = value;
                this.CachedFill = null;
            }
        }
        else{
            this.Fill = null;
            // This is the snapshot that the LastPoint comparison above is made against.
            this.PreviousPoint = new PointF(this.LastPoint.X, this.LastPoint.Y);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual ViewSettings GetStringFormat()
    {
        return this.Stroke;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetStringFormat(ViewSettings value)
    {
        this.Stroke = value;
        // The remembered pen is dropped whenever the stroke changes.
        this.CachedFill = null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual char GetPadChar()
    {
        return this.Symbol;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetPadChar(char value)
    {
        this.Symbol = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual PointF GetOrigin()
    {
        return this.LastPoint;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetOrigin(PointF value)
    {
        this.LastPoint = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual PointF GetPosition()
    {
        return this.Location;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetPosition(PointF value)
    {
        this.Location = new PointF(value.X, value.Y);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetAlpha()
    {
        return this.Width;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetAlpha(float value)
    {
        this.Width = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetAngle()
    {
        return this.Height;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetAngle(float value)
    {
        this.Height = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetScale()
    {
        return this.PreviousWidth;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetScale(float value)
    {
        this.PreviousWidth = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetOffset()
    {
        return this.PreviousHeight;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetOffset(float value)
    {
        this.PreviousHeight = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetRotation()
    {
        return this.Rotation;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetOpacity()
    {
        // Returns what PageGeometry.ComputeDistanceAlongLine gives for the start and end
        // coordinates, passed as both X values and then both Y values. DrawCurve, UpdateScale,
        // SetValue and SetCharSpacing use the result as the reference span.
        return PageGeometry.ComputeDistanceAlongLine(StartPoint.X, EndPoint.X, StartPoint.Y, EndPoint.Y);
    }

    public virtual float GetZoomX()
    {
        return ZoomX;
    }

    public virtual void SetZoomX(float value)
    {
        this.ZoomX = value;
    }

    public virtual float GetZoomY()
    {
        return this.ZoomY;
    }

    public virtual void SetZoomY(float value)
    {
        this.ZoomY = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsAntialiased()
    {
        return this.RangeEnabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetAntialiased(bool value)
    {
        this.RangeEnabled = value;
        // Only turning the flag off has side effects: it undoes what AddFilter and RemoveFilter
        // set, clearing ValueRange, zeroing DataBounds and resetting both zooms to 1.
        if (!value)
        {
            ValueRange = null;
            DataBounds = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
            ZoomX = 1f;
            ZoomY = 1f;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsItalic()
    {
        return this.ClearRequested;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetItalic(bool value)
    {
        this.ClearRequested = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsStrikeout()
    {
        return this.Changed;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetStrikeout(bool value)
    {
        this.Changed = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsVisible()
    {
        return this.SymbolVisible;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetVisible(bool value)
    {
        this.SymbolVisible = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsBold()
    {
        return this.IsFilled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetBold(bool value)
    {
        this.IsFilled = value;
        this.CachedFill = null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool IsUnderline()
    {
        return this.Inverted;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetUnderline(bool value)
    {
        this.Inverted = value;
    }

    public virtual LineStyle2 GetValueRange()
    {
        return this.ValueRange;
    }

    public virtual void SetValueRange(LineStyle2 value)
    {
        this.ValueRange = value;
    }

    public virtual int GetChannelCount()
    {
        return this.ChannelCount;
    }

    public virtual ColorState2 GetColorSpace()
    {
        return Palette;
    }

    public virtual void SetColorSpace(ColorState2 value)
    {
        // A null value, or one equal to the current palette, is ignored. Otherwise the old
        // palette's state is copied into the new one before the new one replaces it.
        if (value != null && !value.Equals(Palette))
        {
            Palette.CopyStateTo(value);
            Palette = value;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IGraphicsContext3 GetZone()
    {
        return Context;
    }

    public virtual void Reset()
    {
        // LastPoint is cleared here because Initialize does not touch it.
        LastPoint = new PointF(0, 0);
        Initialize();
    }

    public virtual void ApplyTransform(bool isFixed, float[] pattern)
    {
        // Only the flag is stored, into the same field that SetBold sets, but unlike SetBold this
        // does not clear CachedFill. The pattern argument is not read.
        this.IsFilled = isFixed;
    }

    public virtual void ApplyTransform(float[] pattern)
    {

    }

    public virtual TextRun2 GetLabelFormat(bool isStrokePaint)
    {
        // True selects LabelFormat and false selects AlternateLabelFormat. EndGroup writes to the
        // same pair, and UpdateScale passes Enabled as the selector.
        return (isStrokePaint ? LabelFormat : AlternateLabelFormat);
    }

    public virtual void EndGroup(TextRun2 paint, bool isStrokePaint)
    {
        if (isStrokePaint)
        {
            LabelFormat = paint;
        }
        else
        {
            AlternateLabelFormat = paint;
        }
    }

    public virtual void Save()
    {
        // Save sets Enabled and BeginText clears it; this flag decides which label format
        // UpdateScale rescales.
        Enabled = true;
    }

    public virtual void BeginText()
    {
        Enabled = false;
    }

    public virtual void SetChannelCount(int wModeValue)
    {
        ChannelCount = wModeValue;
        // A count above 1 flips ScaleY to -1, and a lower count does not restore it. The count
        // also decides the vertical orientation that UpdateLayout uses.
        if (wModeValue > 1)
        {
            ScaleY = -1;
        }
        
        float textHeight = Context.GetBlend().GetSize().GetHeight();
        float textWidth = Context.GetBlend().GetSize().GetWidth();
        
        // Example: a size of 600 wide and 800 high gives HalfSpan 100, OffsetX 400 and OffsetY
        // -300.
        HalfSpan = Math.Abs(textWidth - textHeight) / 2F;
        OffsetX = textHeight / 2F;
        OffsetY = -textWidth / 2F;
    }

    public virtual IList<T0> GetSeries()
    {
        return Series;
    }

    public virtual void ClosePath()
    {
        // ClosePath empties the annotations, sets ClearRequested and clears Changed. StrokePath
        // then sets Changed, and FillPath clears ClearRequested.
        Annotations.Clear();
        ClearRequested = true;
        Changed = false;
    }

    public virtual void StrokePath()
    {
        this.Changed = true;
    }

    public virtual void FillPath()
    {
        this.ClearRequested = false;
    }

    public virtual void ShowGlyph(char c)
    {
        // ShowGlyph records the symbol and marks it visible, and NewPath hides it again without
        // clearing it.
        SymbolVisible = true;
        this.Symbol = c;
    }

    public virtual void NewPath()
    {
        SymbolVisible = false;
    }

    public virtual void DrawImage(bool isClosedFigure, ClipMode writer)
    {
    }

    public virtual void DrawLine(float x1, float y1, bool add, bool drop)
    {
    }

    public virtual void DrawArc(float x1, float y1, float x2, bool add)
    {
    }

    public virtual void LineTo(float x1, float y1)
    {
    }

    public virtual void DrawRectangle(float x0, float y0, float x1, float y1, bool add)
    {
    }

    public virtual void DrawRectangle(float x0, float y0, float x1, float y1, float x2, bool add)
    {
    }

    public virtual void DrawPolygon(float[] pts, bool moveTo)
    {
    }

    /// <summary>
    /// This method does not update PreviousWidth or PreviousHeight, so every call multiplies the
    /// scales by the ratio again. Example: ScaleX 2 with PreviousWidth 100 and Width 200 becomes 4.
    /// </summary>
    protected internal virtual void UpdateLayout()
    {
        if (PreviousWidth != -1)
        {
            ScaleX *= Width / PreviousWidth;
        }

        if (PreviousHeight != -1)
        {
            ScaleY *= Height / PreviousHeight;
        }

        BottomLeft = new PointF(Location.X, Location.Y + Height);
        TopRight = new PointF(Location.X + Width, Location.Y);
        // PointF.IsEmpty is true only at (0,0), so a start or end point placed there is treated as
        // unset and replaced.
        if (ChannelCount < 2)
        {
            if (StartPoint.IsEmpty)
            {
                StartPoint = new PointF(0f, 0f);
            }

            if (EndPoint.IsEmpty)
            {
                EndPoint = new PointF(Width, Height);
            }

            // With ChannelCount below 2 the view grows downward from the origin. Example: Width
            // 200, Height 100 and both scales at 2 give a view of (0,0,100,50).
            ViewBounds = new RectangleF(0f, 0f, Width / ScaleX, Height / ScaleY);
        }
        else
        {
            if (StartPoint.IsEmpty)
            {
                StartPoint = new PointF(0f, Height);
            }

            if (EndPoint.IsEmpty)
            {
                EndPoint = new PointF(Width, 0f);
            }

            // With ChannelCount of 2 or more the view starts at the bottom edge with a negative
            // height, matching the StartPoint (0,Height) and EndPoint (Width,0) set above.
            ViewBounds = new RectangleF(0f, Height / ScaleY, Width / ScaleX, -Height / ScaleY);
        }
    }

    /// <summary>
    /// Sets the start and end points, either as percentages of the size or as absolute values.
    /// </summary>
    /// <param name="value">
    /// The point values, or null to span the whole size.
    /// </param>
    /// <param name="percent">
    /// true - percentage values;<br/>
    /// false - absolute values;<br/>
    /// </param>
    public virtual void DrawCurve(float[] value, bool percent)
    {
        // Only counts below -1 stop the call; the points stay as they are.
        if (ChannelCount < -1)
        {
            return;
        }

        // The old span and bounds are captured before the points move, because UpdateScale needs
        // both to compute its ratios.
        float dFsize = GetOpacity();
        RectangleF oldRect = GetBounds();
        // Null resets the span to the whole size; otherwise at least two values are required and a
        // shorter array leaves everything unchanged.
        if (value == null)
        {
            StartPoint = new PointF(0f, 0f);
            EndPoint = new PointF(this.Width, this.Height);
        }
        else
        {
            if (value.Length < 2)
            {
                return;
            }

            // When fewer than four values are given, the end point keeps the old extent. Example:
            // from (0,0) to (100,50), the percent values [10,20] on a 200 by 100 size give start
            // (20,20) and end (120,70).
            var dx = this.EndPoint.X - this.StartPoint.X;
            var dy = this.EndPoint.Y - this.StartPoint.Y;
            if (percent)
            {
                // Percent values are relative to Width and Height. Example: 50 on a Width of 200
                // gives 100. The end point is read only when all four values are present.
                this.StartPoint.X = this.Width * value[0] / 100F;
                this.StartPoint.Y = this.Height * value[1] / 100F;
                if (value.Length > 3)
                {
                    this.EndPoint.X = this.Width * value[2] / 100F;
                    this.EndPoint.Y = this.Height * value[3] / 100F;
                }
                else
                {
                    this.EndPoint.X = this.StartPoint.X + dx;
                    this.EndPoint.Y = this.StartPoint.Y + dy;
                }
            }
            else
            {
                // Absolute values go through PageGeometry.ScaleByInverseFourteen before use; the
                // percent branch does not.
                StartPoint.X = PageGeometry.ScaleByInverseFourteen(value[0]);
                StartPoint.Y = PageGeometry.ScaleByInverseFourteen(value[1]);
                if (value.Length > 3)
                {
                    EndPoint.X = PageGeometry.ScaleByInverseFourteen(value[2]);
                    EndPoint.Y = PageGeometry.ScaleByInverseFourteen(value[3]);
                }
                else
                {
                    EndPoint.X = StartPoint.X + dx;
                    EndPoint.Y = StartPoint.Y + dy;
                }
            }
        }

        CachedFill = null;
        // Rescales relative values and fonts by the new span over the old one.
        UpdateScale(dFsize, oldRect);
    }

    /// <summary>
    /// Sets the clip bounds, limited to the view bounds.
    /// </summary>
    /// <param name="value">
    /// The bounds as x1, y1, x2, y2, or null to use the view bounds.
    /// </param>
    public virtual void SetMatrix(float[] value)
    {
        if (value == null)
        {
            // Null makes the clip a copy of the whole view.
            ClipBounds = new RectangleF(ViewBounds.X, ViewBounds.Y, ViewBounds.Width, ViewBounds.Height);
            return;
        }

        // Needs at least four values, read as x1, y1, x2, y2. RectangleF.Intersect leaves an empty
        // rectangle when the clip and the view do not overlap.
        ClipBounds = new RectangleF(value[0], value[1], value[2] - value[0], value[3] - value[1]);
        ClipBounds.Intersect(ViewBounds);
    }

    /// <summary>
    /// With a relative axis the value is a percent of the span: 5 on a span of 200 gives 10.
    /// Otherwise it is converted from millimetres to points. The symbol-width case uses 0.1 percent
    /// of the span or ValueSeries.DefaultFill in place of value.
    /// </summary>
    public virtual void SetValue(float value, int delimiter, bool isSymbolWidth)
    {
        float fontSize;
        if (!isSymbolWidth)
        {
            if (Axis.IsRelative())
            {
                fontSize = value * this.GetOpacity() / 100F;
            }
            else
            {
                fontSize = PageGeometry.MillimetersToPoints(value);
            }
        }
        else
        {
            if (Axis.IsRelative())
            {
                fontSize = 0.1F * this.GetOpacity() / 100F;
            }
            else
            {
                fontSize = ValueSeries.DefaultFill;
            }
        }

        // -1 applies the size to every axis entry; any other delimiter sets only that entry.
        if (delimiter == -1)
        {
            Axis.FillValues(fontSize);
        }
        else
        {
            Axis.SetValue(fontSize, delimiter);
        }

        // A spacing renderer takes the size as its thickness, except when delimiter is 0.
        if (Renderer is SpacingBase && delimiter != 0)
        {
            ((SpacingBase)Renderer).SetThickness(fontSize);
        }

        CachedFill = null;
    }

    /// <summary>
    /// Chooses the renderer by comparing paintValue with GlyphWidthTable entries. A value below 3
    /// gives a new DefaultColorSource, which is not the DefaultRenderer object. A value that
    /// matches no entry keeps the current renderer, but its style and position are still refreshed
    /// at the end.
    /// </summary>
    public virtual void SetCharSpacing(int paintValue, float value, float angle)
    {
        if (paintValue < 3)
        {
            Renderer = new DefaultColorSource();
        }
        else if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Linear) || paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Radial))
        {
            bool autoSize = false;
            float paintSize;
            // A zero or negative size means automatic sizing at one percent of the span, so a span
            // of 300 gives 3, and the renderer is marked locked. Otherwise the value is scaled by
            // ScaleX and the magnitude of ZoomX.
            if (value < 0f || value == 0f)
            {
                paintSize = GetOpacity() / 100f;
                autoSize = true;
            }
            else
            {
                paintSize = value * ScaleX * Math.Abs(ZoomX);
            }

            // Linear and radial renderers receive the active axis width divided by the magnitude
            // of ZoomX, so the width is stored in unzoomed units.
            if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Linear))
            {
                Renderer = new PointGeometry(paintSize, angle, Axis.GetValueWidth(Axis.GetActiveIndex()) / Math.Abs(ZoomX));
            }
            else
            {
                Renderer = new SpatialPoint(paintSize, angle, Axis.GetValueWidth(Axis.GetActiveIndex()) / Math.Abs(ZoomX));
            }

            Renderer.SetIsLocked(autoSize);
            // The locked and selected flags set here are what later make UpdateScale rescale this
            // renderer's spacing.
            Renderer.SetIsSelected(RangeEnabled);
        }
        else if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Pattern))
        {
            Renderer = PatternFactory.Create((int)value);
        }
        else if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Image))
        {
            ImageTile imgStore = null;
            // An image index is usable only if SetImageData stored it without marking it
            // compressed; a missing or compressed tile falls back to DefaultRenderer.
            if (ItemRenderers.ContainsKey((int)value))
            {
                imgStore = ItemRenderers[(int)value];
                if (imgStore.IsCompressed())
                {
                    Renderer = DefaultRenderer;
                }
                else
                {
                    Renderer = imgStore;
                }
            }
            else
            {
                Renderer = DefaultRenderer;
            }
        }
        else if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Shading))
        {
            Renderer = BlockCipherFactory.Create((int)value);
        }
        else if (paintValue == GlyphWidthTable.GetGlyphWidth(FillKind2.Form))
        {
            ImageTile imgStore = Context.GetResources().FindImage((int)value);
            if (imgStore != null)
            {
                Renderer = imgStore;
            }
            else
            {
                Renderer = DefaultRenderer;
            }
        }

        // Runs after every branch, so the chosen renderer always takes the active axis colour and
        // the current Offset.
        Renderer.Style = ResolveValue(Axis.GetActiveIndex());
        Renderer.SetPosition(new PointF(Offset.X, Offset.Y));
    }

    protected void ApplyRendererFlags(Shape3 paint)
    {
        // Nothing is changed while IsVisible2 is set. Otherwise any transparency other than 252
        // first makes the paint visible; 240 then hides it again, and 90 also enables it.
        if (this.IsVisible2)
        {
            return;
        }

        if (this.Transparency != 252)
        {
            paint.SetIsVisible(true);
            if (this.Transparency == 240)
            {
                paint.SetIsVisible(false);
            }
            else if (this.Transparency == 90)
            {
                paint.SetIsEnabled(true);
            }
        }
    }

    public virtual void SetImageData(int index, int width, int height, byte[] imageData)
    {
        ImageTile nipObject;
        // Index 1 with a negative size or no bytes only marks the tile compressed, creating the
        // tile if it is absent, so that SetCharSpacing falls back to DefaultRenderer for it.
        if (index == 1)
        {
            if (width < 0 || height < 0 || imageData == null || imageData.Length == 0)
            {
                nipObject = null;
                if (!ItemRenderers.ContainsKey(index))
                {
                    nipObject = new ImageTile(FillKind2.Image, index);
                    ItemRenderers.Add(index, nipObject);
                }
                else
                {
                    nipObject = ItemRenderers[index];
                }
                nipObject.SetCompressed(true);
                return;
            }
        }

        // The bit-packing step returns the bytes and a height, and the width is recomputed as
        // eight bits per byte divided by that height. Example: 32 bytes and height 8 give width
        // 32.
        object[] fillProperties = BitPacking.RepeatPattern(imageData, width, height);
        imageData = (byte[])fillProperties[0];
        height = (int)fillProperties[1];
        width = 8 * (imageData.Length) / height;

        nipObject = new ImageTile(FillKind2.Image, index, width, height, imageData);
        // Replaces any tile already stored under this index.
        ItemRenderers[index] = nipObject;
    }

    public virtual void MoveOffset(float x, float y)
    {
        // Offset is copied into the renderer only at the end of SetCharSpacing, so a move takes
        // effect on the renderer at the next SetCharSpacing call.
        Offset.X = x;
        Offset.Y = y;
    }

    public virtual void SetTextPosition(int strokePaint, int fillPaint)
    {
        Mode = strokePaint;
        Index = fillPaint;
    }

    public TextLayout4 GetClip()
    {
        return Layout;
    }

    internal void SetLayout(TextLayout4 value)
    {
        Layout = value;
    }

    public virtual void SetRotation(int value)
    {
        // Zero and any multiple of 90 pass, including negatives and values past 360 such as -90 or
        // 450; 45 throws.
        if (value != 0 && value % 90 != 0)
        {
            throw new ArgumentException("Rotation may only be multiple of 90." + value);
        }

        Rotation = value;
        CachedFill = null;
    }

    public virtual float GetScaleX()
    {
        return this.ScaleX;
    }

    public virtual void SetScaleX(float value)
    {
        this.ScaleX = value;
    }

    public virtual float GetScaleY()
    {
        return this.ScaleY;
    }

    public virtual void SetScaleY(float value)
    {
        this.ScaleY = value;
    }

    public virtual void AddFilter(LineStyle2 fontBBox)
    {
        // The box is read as [x0, x1, y0, y1]: entries 0 and 1 give the width and entries 2 and 3
        // give the height. Anything other than four entries is ignored.
        float[] bbox = fontBBox.GetBoundingBox();
        if (bbox == null || bbox.Length != 4)
        {
            return;
        }

        float width;
        float height;
        if (fontBBox.GetCap().Equals(SaveMode.Bounds))
        {
            // In bounds mode a box with no width or no height is ignored before any field changes.
            if (bbox[0] == bbox[1] || bbox[2] == bbox[3])
            {
                return;
            }

            width = Math.Abs(bbox[1] - bbox[0]);
            height = Math.Abs(bbox[3] - bbox[2]);
            ZoomX = (EndPoint.X - StartPoint.X) / 0.070866145F / width;
            ZoomY = (EndPoint.Y - StartPoint.Y) / 0.070866145F / height;
            DataBounds = new RectangleF(bbox[0], bbox[2], width, height);
        }
        else if (fontBBox.GetCap().Equals(SaveMode.Scaled))
        {
            // In scaled mode the zoom is taken straight from the box. Example: start (0,100), end
            // (200,0) and box [5,2,10,3] give zoom 2 and 3 and DataBounds (5,-290,400,300).
            ZoomX = bbox[1];
            ZoomY = bbox[3];
            float x = (EndPoint.X - StartPoint.X) * bbox[1];
            float y = (StartPoint.Y - EndPoint.Y) * bbox[3];
            DataBounds = new RectangleF(bbox[0], bbox[2] - y, x, y);
        }

        // ValueRange is set even when the cap matches neither mode; in that case zoom and
        // DataBounds keep their old values. AddFilter stores a clone, while RemoveFilter stores
        // the given object itself.
        ValueRange = (LineStyle2)fontBBox.Clone();
        RangeEnabled = true;
        CachedFill = null;
    }

    public virtual void RemoveFilter(LineStyle2 fontBBox)
    {
        float[] bbox = fontBBox.GetBoundingBox();
        if (bbox == null || bbox.Length != 4)
        {
            return;
        }

        // The tile width and height are read as percentages that decide where the fitted span sits
        // inside the spare room.
        float verticalWidth = fontBBox.GetTileWidth();
        float verticalHeight = fontBBox.GetTileHeight();

        float width = Math.Abs(bbox[1] - bbox[0]);
        float height = Math.Abs(bbox[3] - bbox[2]);
        if (width == 0 || height == 0)
        {
            return;
        }

        // Zoom is the box extent divided by 0.070866145 and by the bounding-box size. Example: an
        // extent of 7.0866145 over a width of 100 gives a zoom of 1. A zero-width or zero-height
        // box is ignored above, so this cannot divide by zero.
        ZoomX = (EndPoint.X - StartPoint.X) / 0.070866145F / width;
        ZoomY = (EndPoint.Y - StartPoint.Y) / 0.070866145F / height;

        float newHeight;
        float newWidth;
        // Both axes take the zoom with the smaller magnitude, and the other axis is shrunk to fit.
        // Example: span 200 by 100 with box [0,100,0,100] gives the smaller zoom on Y, so the new
        // width is 100; a tile width of 50 then moves the start X to 50 and the end X to 150.
        // Equal zooms take the second branch.
        if (Math.Abs(ZoomX) < Math.Abs(ZoomY))
        {
            ZoomY = ZoomX;
            newHeight = height * ZoomY * 0.070866145F;
            float y = (EndPoint.Y - StartPoint.Y - newHeight) * (verticalHeight / 100F);
            StartPoint.Y = StartPoint.Y + y;
            EndPoint.Y = StartPoint.Y + newHeight;
        }
        else
        {
            ZoomX = ZoomY;
            newWidth = width * ZoomY * 0.070866145F;
            float x = (EndPoint.X - StartPoint.X - newWidth) * (verticalWidth / 100F);
            StartPoint.X = StartPoint.X + x;
            EndPoint.X = StartPoint.X + newWidth;
        }

        DataBounds = new RectangleF(bbox[0], bbox[2], width, height);
        ValueRange = fontBBox;
        RangeEnabled = true;
        CachedFill = null;
    }

    public IList<T1> GetAnnotations()
    {
        return Annotations;
    }

    public void SetAnnotations(IList<T1> value)
    {
        this.Annotations = value;
    }

    public IList<T0> GetSeriesList()
    {
        return Series;
    }

    public void SetSeriesList(IList<T0> value)
    {
        Series = value;
    }

    /// <summary>
    /// Truncates the array to an even length.
    /// </summary>
    /// <param name="sourceArray">The coordinate values.</param>
    /// <returns>Returns an array holding whole coordinate pairs only.</returns>
    internal virtual float[] EvenLength(float[] sourceArray)
    {
        if (sourceArray.Length % 2 > 0)
        {
            int length = (sourceArray.Length / 2) * 2;
            float[] newPath = new float[length];
            Array.Copy(sourceArray, 0, newPath, 0, length);
            sourceArray = newPath;
        }

        return sourceArray;
    }

    public virtual float GetAngle(PointF p1, PointF p2)
    {
        float angle = 0f;
        // Maps the direction from p1 to p2 to 0, 90, 180 or 270. Points that match no branch, such
        // as p2 both right of and above p1 in coordinate value, or NaN coordinates, give 0.
        if (p2.X < p1.X && p2.Y > p1.Y)
        {
            angle = 90.0f;
        }
        else if (p2.X < p1.X && p2.Y == p1.Y)
        {
            angle = 180.0f;
        }
        else if (p2.X < p1.X && p2.Y < p1.Y)
        {
            angle = 180.0f;
        }
        else if (p2.X == p1.X && p2.Y < p1.Y)
        {
            angle = 180.0f;
        }
        else if (p2.X > p1.X && p2.Y < p1.Y)
        {
            angle = 270.0f;
        }
        else if (p2.X > p1.X && p2.Y == p1.Y)
        {
            angle = 0.0f;
        }
        else if (p2.X == p1.X && p2.Y > p1.Y)
        {
            angle = 0.0f;
        }
        else if (p2.X == p1.X && p2.Y == p1.Y)
        {
            return 0.0f;
        }

        return angle;
    }

    /// <summary>
    /// Needs Layout to be non-null. Relative axis values are scaled by the span ratio, and a
    /// spacing renderer's horizontal size is scaled only when it is locked or selected. When Layout
    /// has metrics and is fixed, the label font and the layout font are scaled by the height and
    /// width ratios of the bounds.
    /// </summary>
    public virtual void UpdateScale(float dFsize, RectangleF oldRectangleF)
    {
        // The ratio of the new span to the old one. When dFsize is 0 there is no old span, so the
        // ratio is 1 and nothing is rescaled.
        float sizeCoefficient = dFsize != 0 ? this.GetOpacity() / dFsize : 1F;
        if (Axis.IsRelative())
        {
            Axis.ScaleValues(sizeCoefficient); 
        }

        if (Renderer is SpacingBase)
        {
            if (Renderer.GetIsLocked() || Renderer.GetIsSelected())
            {
                float size = ((SpacingBase)Renderer).GetHorizontal() * sizeCoefficient;
                ((SpacingBase)Renderer).SetHorizontal(size);
            }
        }

        Layout.ApplyPercentVector();
        if (Layout.GetMetrics() != null && Layout.GetIsFixed())
        {
            RectangleF recF = this.GetBounds();
            // Example: old bounds 50 high and new bounds 100 high give dY 2, so a label font of
            // size 10 becomes 20.
            float dY = (float)(recF.Height / oldRectangleF.Height);
            float strokeWidth = this.GetLabelFormat(this.Enabled).GetFontSize() * dY;
            this.GetSource().SetScaleEnabled(strokeWidth, this.IsEnabled());

            recF = this.GetBounds();
            float dX = (float)(recF.Width / oldRectangleF.Width);
            // The layout font is scaled by the width ratio in the same way as the label font was
            // by the height ratio.
            float shadowOffset = Layout.GetFontSize() * dX;
            Layout.SetFontSize(shadowOffset);
        }
    }

    /// <summary>
    /// These accessors return the values that SetChannelCount computes.
    /// </summary>
    internal float GetOffsetX()
    {
        return this.OffsetX;
    }

    internal float GetOffsetY()
    {
        return this.OffsetY;
    }
}
