using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Drawing state for replaying metafile records. Cached derived objects (pen, brush, font measurer,
/// inverse transform) are rebuilt lazily after the state they depend on changes.
/// </summary>
internal sealed class ShapeContext
{
    
    private readonly ContentRenderer2 renderer;
    
    private DrawMode mode;
    
    private MapMode scaleMode;
    
    private ColorValue9 fillColor;
    
    private ColorValue9 lineColor;
    
    private FontWeight alignment;
    
    private int offset;
    
    private FillRule2 direction;
    
    private xql unit;
    
    private BackgroundMode style;
    
    private erh layoutKind;
    
    private aaea shapeKind;
    
    private mut strokeKind;
    
    private udc fillKind;
    
    private aaas gradientKind;
    
    private fdz pathKind;
    
    private int lineWidth;
    
    private int lineCount;
    
    private TransformMatrix4 transform;
    
    private TransformMatrix4 inverseTransform;
    
    private Region clipRegion;
    
    private PenDefinition penDefinition;
    
    private ShapeFillRecord fillRecord;
    
    private FontRecord2 fontRecord;
    
    private StrokeStyle5 pen;
    
    private ScaledSource layout;
    
    private TextFont measurer;
    
    private bool boundsSizeSet;
    
    private RectangleF bounds = RectangleF.Empty;
    
    private SizeF naturalSize = SizeF.Empty;
    
    internal ShapeContext(ContentRenderer2 renderer)
    {
        this.renderer = renderer;
        this.Initialize();
    }
    
    
    public SizeF MeasureString(string text)
    {
        SizeF size = this.GetMeasurer().GetTextSize(text);
        // Each character adds the extra spacing in offset, so a 5-character string with offset 2
        // is 10 units wider than the font alone measures.
        return new SizeF(size.Width + ((float)(text.Length * this.offset)), size.Height);
    }
    
    
    internal void ApplyItem(int index)
    {
        // The object at this index must exist; a null slot means a record selected an object that
        // was never created or was already removed.
        IPageIndex item = this.renderer.GetOperations()[index];
        if (item == null)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580865644), index, index));
        }
        
        switch (item.GetPageNode()) {
            case nof.Pen:
                this.penDefinition = ((PenDefinition)(item));
                // Dropping the cached pen forces GetPen to rebuild it from the new definition.
                this.pen = null;
                return ;
            case nof.Brush:
                this.fillRecord = ((ShapeFillRecord)(item));
                // The brush depends on the fill record, so the cached brush is discarded here.
                this.InvalidateLayout();
                return ;
            case nof.Font:
                this.fontRecord = ((FontRecord2)(item));
                // Cleared so GetMeasurer creates a font from the new record on next use.
                this.measurer = null;
                return ;
            case nof.Region:
            case nof.DeviceIndependentBitmap:
            case nof.ColorTransform:
                // These object kinds are accepted but leave the drawing state unchanged.
                return ;
            case nof.Palette:
            case nof.Bitmap:
            case nof.ColorSpace:
            case nof.ExtendedPen:
            case nof.Pattern:
            default:
                // Any object kind not listed above is rejected rather than ignored.
                throw new InvalidOperationException(StringDecoder2.GetString(1580865536));
        }
    }
    
    
    internal void SetLocation(PointF location)
    {
        // Only the origin moves; the size keeps whatever SetBoundsSize last stored.
        this.bounds = new RectangleF(location.X, location.Y, this.bounds.Width, this.bounds.Height);
    }
    
    
    internal void SetBoundsSize(SizeF size)
    {
        this.bounds = new RectangleF(this.bounds.X, this.bounds.Y, size.Width, size.Height);
        // Isotropic mapping uses the bounds size only after this flag is set.
        this.boundsSizeSet = true;
    }
    
    
    internal void SetNaturalSize(SizeF size)
    {
        // Stored squared, so isotropic mapping scales both axes equally.
        this.naturalSize = MakeSquare(size);
    }
    
    
    internal ShapeContext Clone()
    {
        // MemberwiseClone shares reference fields, so the mutable matrices and the clip region are
        // copied below to keep the copy independent of this state.
        ShapeContext copy = ((ShapeContext)(this.MemberwiseClone()));
        if (this.transform != null)
        {
            copy.transform = this.transform.ffsu();
        }
        
        if (this.inverseTransform != null)
        {
            copy.inverseTransform = this.inverseTransform.ffsu();
        }
        
        if (this.clipRegion != null)
        {
            copy.clipRegion = this.clipRegion.Clone();
        }
        
        return copy;
    }
    
    
    private float GetAlignmentOffsetX(SizeF size)
    {
        // Masks out the horizontal alignment bits: right shifts text left by its full width,
        // center by half, anything else by nothing.
        FontWeight horizontal = FontWeight.Center & this.alignment;
        if (horizontal == FontWeight.Right)
        {
            return size.Width;
        }
        
        if (horizontal == FontWeight.Center)
        {
            return size.Width / 2f;
        }
        
        return 0f;
    }
    
    
    private float GetAlignmentOffsetY(TextFont font)
    {
        // With no vertical bits set the reference point is the top, so text moves down by the
        // ascent; bottom moves it up by the descent; baseline needs no shift.
        FontWeight vertical = FontWeight.Baseline & this.alignment;
        if (vertical == 0)
        {
            return font.GetAscent();
        }
        
        if (vertical == FontWeight.Bottom)
        {
            return -font.GetDescent();
        }
        
        return 0f;
    }
    
    
    internal TransformMatrix4 BuildTransform(PointF[] points, SizeF size, TextFont font)
    {
        // Works on a copy so the stored transform is not changed by alignment shifts.
        TransformMatrix4 matrix = this.GetTransform().ffsu();
        // The vertical offset takes the sign of the y scale so alignment still points the right
        // way when the axis is flipped.
        matrix.ffsg(-this.GetAlignmentOffsetX(size), ((float)(Math.Sign(matrix.ffsz())))*this.GetAlignmentOffsetY(font), MatrixOrder.Prepend);
        float[] elements = matrix.ffrz();
        int[] signs = new int[4] {
                    Math.Sign(elements[0]),
                    Math.Sign(elements[3]),
                    Math.Sign(elements[4]),
                    Math.Sign(elements[5])};
        
        // Translation signs stay only on an axis whose scale is negative; otherwise they are
        // forced to 1. This removes mirroring from the matrix while the point's coordinates take
        // up the flip.
        signs[2] = signs[0] < 0 ? signs[2] : 1;
        signs[3] = signs[1] < 0 ? signs[3] : 1;
        points[0] = new PointF(signs[0]*points[0].X, signs[1]*points[0].Y);
        matrix = new TransformMatrix4(signs[0]*elements[0], elements[1], elements[2], signs[1]*elements[3], signs[2]*elements[4], signs[3]*elements[5]);
        // Prepends the font's rotation, with its direction following the sign of the point's y,
        // around the aligned origin.
        matrix.ffsm(-this.fontRecord.GetLineWidth()*Math.Sign(points[0].Y), new PointF(points[0].X, points[0].Y-this.GetAlignmentOffsetY(font)), MatrixOrder.Prepend);
        return matrix;
    }
    
    private void Initialize()
    {
        // Resets every field to the defaults a fresh drawing context starts with.
        this.bounds = PageBoxReader.fecd;
        this.mode = DrawMode.Opaque;
        this.scaleMode = MapMode.Anisotropic;
        this.fillColor = ColorValue9.White;
        this.lineColor = ColorValue9.Black;
        this.alignment = 0;
        this.offset = 0;
        this.direction = FillRule2.Alternate;
        this.unit = xql.BlackOnWhite;
        this.style = BackgroundMode.CopyPen;
        this.layoutKind = erh.Default;
        this.shapeKind = 0;
        this.strokeKind = mut.Compatible;
        this.fillKind = 0;
        this.gradientKind = 0;
        this.pathKind = 0;
        // A new pen has round caps and joins; a pen built later from a definition comes from
        // CreatePen instead.
        this.lineWidth = 4;
        this.lineCount = 1;
        this.transform = new TransformMatrix4();
        this.clipRegion = null;
        this.penDefinition = new PenDefinition();
        this.fillRecord = new ShapeFillRecord();
        this.fontRecord = new FontRecord2();
        this.pen = new StrokeStyle5(this.lineColor);
        this.pen.StartCap(LineCap.Round);
        this.pen.EndCap(LineCap.Round);
        this.pen.LineJoin(LineJoin.Round);
        this.layout = new SolidFillBrush(this.fillColor);
        // Starts with a 12-point regular font so text can be measured before any font record is
        // selected.
        this.measurer = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580728229), 12f, FontStyle.Regular);
        this.naturalSize = PageBoxReader.fece;
        this.boundsSizeSet = false;
    }
    
    
    private void InvalidateLayout()
    {
        // A hatched brush's background is the fill color in opaque mode and transparent otherwise,
        // so it must follow mode and color changes.
        if (this.fillRecord != null && this.fillRecord.Kind() == FillKind3.Hatched)
        {
            this.fillRecord.SecondaryColor(((this.GetMode() == DrawMode.Opaque) ? this.fillColor : ColorValue9.Transparent));
        }
        
        this.layout = null;
    }
    
    
    internal StrokeStyle5 GetPen()
    {
        // In this style nothing is stroked, so callers get null instead of a pen.
        if (this.style == BackgroundMode.Nop)
        {
            return null;
        }
        
        if (this.pen == null)
        {
            // The pen is built with the transparency-adjusted fill color from GetFillColor.
            this.pen = this.penDefinition.CreatePen(this.GetFillColor());
        }
        
        return this.pen;
    }
    
    
    internal ScaledSource GetLayout()
    {
        if (this.layout == null)
        {
            this.layout = this.fillRecord.CreateBrush(this.GetLayoutTransform());
        }
        
        return this.layout;
    }
    
    
    /// <summary>
    /// Builds a brush from the record at the index without changing the cached brush.
    /// </summary>
    internal ScaledSource GetLayoutAt(int index)
    {
        ShapeFillRecord record = ((ShapeFillRecord)(this.renderer.GetOperations()[index]));
        return record.CreateBrush(this.GetLayoutTransform());
    }
    
    
    private TransformMatrix4 GetLayoutTransform()
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        // On a pixel surface, brush patterns scale by resolution relative to 96; at 192 the factor
        // is 2.
        if (this.renderer.GetSurface().GetKind() == BoxKind.Pixels)
        {
            float scale = ((float)(this.renderer.GetSurface().GetUnitWidth()))/96f;
            matrix.ffsf(scale, scale, MatrixOrder.Prepend);
        }
        else
        {
            // Otherwise the current scale is undone, so patterns keep a fixed size whatever the
            // mapping.
            matrix.ffsf(1f/this.GetTransform().ffsw(), 1f/this.GetTransform().ffsz(), MatrixOrder.Prepend);
        }
        
        return matrix;
    }
    
    
    internal FontRecord2 GetPalette()
    {
        return this.fontRecord;
    }
    
    
    internal TextFont GetMeasurer()
    {
        if (this.measurer == null)
        {
            this.measurer = this.fontRecord.CreateFont();
        }
        
        return this.measurer;
    }
    
    
    internal RectangleF GetBounds()
    {
        return this.bounds;
    }
    
    
    internal ColorValue9 GetFillColor()
    {
        if (this.mode == DrawMode.Transparent)
        {
            // In transparent mode the same color is returned with alpha 0.
            return new ColorValue9(0, this.fillColor);
        }
        
        return this.fillColor;
    }
    
    
    internal void SetFillColor(ColorValue9 color)
    {
        this.fillColor = color;
        this.InvalidateLayout();
        this.pen = null;
    }
    
    
    internal DrawMode GetMode()
    {
        return this.mode;
    }
    
    
    internal void SetMode(DrawMode value)
    {
        this.mode = value;
        this.InvalidateLayout();
        this.pen = null;
    }
    
    
    internal ColorValue9 GetLineColor()
    {
        return this.lineColor;
    }
    
    
    internal void SetLineColor(ColorValue9 color)
    {
        this.lineColor = color;
    }
    
    
    internal FontWeight GetAlignment()
    {
        return this.alignment;
    }
    
    
    internal void SetAlignment(FontWeight value)
    {
        this.alignment = value;
    }
    
    
    internal MapMode GetScaleMode()
    {
        return this.scaleMode;
    }
    
    
    internal void SetScaleMode(MapMode value)
    {
        this.scaleMode = value;
        // A new mapping mode drops the natural size and the bounds-size flag, so isotropic scaling
        // waits until both are given again.
        this.naturalSize = PageBoxReader.fece;
        this.boundsSizeSet = false;
    }
    
    
    internal FillRule2 GetDirection()
    {
        return this.direction;
    }
    
    
    internal void SetDirection(FillRule2 value)
    {
        this.direction = value;
    }
    
    
    internal xql GetUnit()
    {
        return this.unit;
    }
    
    
    internal void SetUnit(xql value)
    {
        this.unit = value;
    }
    
    
    internal BackgroundMode GetStyle()
    {
        return this.style;
    }
    
    
    internal void SetStyle(BackgroundMode value)
    {
        // The pen is dropped only when the style actually changes, which keeps the cached pen
        // otherwise.
        if (value != this.style)
        {
            this.style = value;
            this.pen = null;
        }
    }
    
    
    internal erh GetLayoutKind()
    {
        return this.layoutKind;
    }
    
    
    internal void SetLayoutKind(erh value)
    {
        this.layoutKind = value;
    }
    
    
    internal int GetOffset()
    {
        return this.offset;
    }
    
    
    internal void SetOffset(int value)
    {
        this.offset = value;
    }
    
    
    internal aaea GetShapeKind()
    {
        return this.shapeKind;
    }
    
    
    internal void SetShapeKind(aaea value)
    {
        this.shapeKind = value;
    }
    
    
    internal mut GetStrokeKind()
    {
        return this.strokeKind;
    }
    
    
    internal void SetStrokeKind(mut value)
    {
        this.strokeKind = value;
    }
    
    
    internal udc GetFillKind()
    {
        return this.fillKind;
    }
    
    
    internal void SetFillKind(udc value)
    {
        this.fillKind = value;
    }
    
    
    internal aaas GetGradientKind()
    {
        return this.gradientKind;
    }
    
    
    internal void SetGradientKind(aaas value)
    {
        this.gradientKind = value;
    }
    
    
    internal int GetLineWidth()
    {
        return this.lineWidth;
    }
    
    
    internal void SetLineWidth(int value)
    {
        this.lineWidth = value;
    }
    
    
    internal fdz GetPathKind()
    {
        return this.pathKind;
    }
    
    
    internal void SetPathKind(fdz value)
    {
        this.pathKind = value;
    }
    
    
    internal int GetLineCount()
    {
        return this.lineCount;
    }
    
    
    internal void SetLineCount(int value)
    {
        this.lineCount = value;
    }
    
    
    private TransformMatrix4 GetInverseTransform()
    {
        if (this.inverseTransform == null)
        {
            this.UpdateInverseTransform();
        }
        
        return this.inverseTransform;
    }
    
    
    /// <summary>
    /// Maps logical units to output units. Fixed modes use a constant scale with a negated y scale,
    /// which flips y to grow downward.
    /// </summary>
    internal void UpdateInverseTransform()
    {
        float scaleX;
        float scaleY;
        this.inverseTransform = new TransformMatrix4();
        switch (this.scaleMode) {
            case MapMode.LoMetric:
                this.inverseTransform.ffsf(0.28346458f, -0.28346458f, MatrixOrder.Prepend);
                return ;
            case MapMode.HiMetric:
                this.inverseTransform.ffsf(0.028346457f, -0.028346457f, MatrixOrder.Prepend);
                return ;
            case MapMode.LoEnglish:
                this.inverseTransform.ffsf(0.71999997f, -0.71999997f, MatrixOrder.Prepend);
                return ;
            case MapMode.HiEnglish:
                this.inverseTransform.ffsf(0.072000004f, -0.072000004f, MatrixOrder.Prepend);
                return ;
            case MapMode.Twips:
                this.inverseTransform.ffsf(0.05f, -0.05f, MatrixOrder.Prepend);
                return ;
            case MapMode.Isotropic:
                // A zero-sized output area would make the scale factors meaningless, so it throws
                // before any division.
                this.CheckRendererBounds();
                if (this.boundsSizeSet)
                {
                    SizeF square = MakeSquare(this.bounds.Size);
                    // A zero logical extent gives a scale of 0 rather than a division by zero.
                    scaleX = ((square.Width == 0f) ? 0f : this.naturalSize.Width/square.Width);
                    scaleY = ((square.Height == 0f) ? 0f : this.naturalSize.Height/square.Height);
                    // The translation maps the logical origin to the output origin, and is
                    // prepended before the scale.
                    this.inverseTransform.ffsg((-this.GetBounds().X*scaleX)+this.renderer.GetBounds().X, (-this.GetBounds().Y*scaleY)+this.renderer.GetBounds().Y, MatrixOrder.Prepend);
                    this.inverseTransform.ffsf(scaleX, scaleY, MatrixOrder.Prepend);
                    return ;
                }
                
                // With no size set yet, isotropic falls back to the same scale as LoMetric.
                this.inverseTransform.ffsf(0.28346458f, -0.28346458f, MatrixOrder.Prepend);
                return ;
            case MapMode.Anisotropic:
                this.CheckRendererBounds();
                // Each axis scales on its own: an output width of 200 over a logical width of 100
                // gives scaleX 2.
                scaleX = ((this.bounds.Width == 0f) ? 0f : this.renderer.GetBounds().Width/this.bounds.Width);
                scaleY = ((this.bounds.Height == 0f) ? 0f : this.renderer.GetBounds().Height/this.bounds.Height);
                this.inverseTransform.ffsg((-this.GetBounds().X*scaleX)+this.renderer.GetBounds().X, (-this.GetBounds().Y*scaleY)+this.renderer.GetBounds().Y, MatrixOrder.Prepend);
                this.inverseTransform.ffsf(scaleX, scaleY, MatrixOrder.Prepend);
                return ;
            case MapMode.Text:
                // Text mode leaves the inverse transform as the identity.
                return ;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580865569));
        }
    }
    
    
    private void CheckRendererBounds()
    {
        if (this.renderer.GetBounds().Width == 0f)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580865733));
        }
        
        if (this.renderer.GetBounds().Height == 0f)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580865764));
        }
    }
    
    
    internal TransformMatrix4 GetTransform()
    {
        TransformMatrix4 result = this.GetInverseTransform().ffsu();
        // The world transform is applied first, then the mapping from logical to output units.
        result.ffsh(this.transform, MatrixOrder.Prepend);
        return result;
    }
    
    
    internal void SetTransform(TransformMatrix4 matrix)
    {
        this.transform = matrix;
    }
    
    
    internal void ApplyTransform(TransformMatrix4 matrix, kll mode)
    {
        switch (mode) {
            // Unknown modes leave the transform unchanged.
            default:
                return ;
            case kll.Identity:
                this.transform = new TransformMatrix4();
                return ;
            case kll.LeftMultiply:
                this.transform.ffsh(matrix, MatrixOrder.Prepend);
                return ;
            case kll.RightMultiply:
                this.transform.ffsh(matrix, MatrixOrder.Append);
                return ;
            case kll.Set:
                this.SetTransform(matrix);
                return ;
        }
    }
    
    
    private static SizeF MakeSquare(SizeF size)
    {
        // Uses the shorter side for both axes and keeps each sign: (-30, 20) becomes (-20, 20).
        float width = Math.Abs(size.Width);
        float height = Math.Abs(size.Height);
        float side = ((width<height) ? width : height);
        width = ((float)(Math.Sign(size.Width)))*side;
        height = ((float)(Math.Sign(size.Height)))*side;
        return new SizeF(width, height);
    }
    
    
    internal Region GetClipRegion()
    {
        if (this.clipRegion == null)
        {
            // Created on first request; HasClipRegion still tells apart a never-clipped context
            // once this has run.
            this.clipRegion = new Region();
        }
        
        return this.clipRegion;
    }
    
    
    internal void SetClipRegion(Region region)
    {
        this.clipRegion = region;
    }
    
    
    internal bool HasClipRegion()
    {
        return this.clipRegion != null;
    }
}
