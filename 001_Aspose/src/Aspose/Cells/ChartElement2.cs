/*
 * Base class for a chart element's layout, holding position and size as fractions where 1.0 maps
 * to 4000 units, or to WidthLimit or HeightLimit pixels divided by the pixel scale. For the
 * PlotArea and InnerPlotArea kinds, the getters read special values: exactly 1.0 means the full
 * extent with zero offset, and above 1.0 means a 13-pixel inset on each side. Each setter stores
 * the raw value and clears the matching fixed flag, and the plot-area size adjustments apply only
 * once SizeFixed is false. Dispose releases the text font and the surface.
 */
using System;
using System.Diagnostics;
using System.Drawing;
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
internal abstract class ChartElement2 : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected ChartElement Context;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineFormatBase Surface;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle Painter;
    /// <summary>
    /// Width, Height, X and Y are fractions of the whole area; ToUnits and ToValue convert them to
    /// and from the 4000-unit integer scale.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected double Width;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected double Height;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected double X;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected double Y;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected double Margin;
    /// <summary>
    /// Pixel extents, used as the multiplier in the pixel getters and as the divisor in the
    /// plot-area inset formulas.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int WidthLimit;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int HeightLimit;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ElementKind2 Kind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected object Tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected System.Drawing.Font TextFont;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double Angle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected Font CellFont;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected SolidPen Data;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected System.Drawing.Color Fill;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double baseline;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool visible = true;
    /// <summary>
    /// All three fixed flags start true and are cleared by every matching setter; while SizeFixed
    /// stays true, the plot-area size getters return the raw Width and Height.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool XFixed = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool YFixed = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool SizeFixed = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Rectangle Outline = Rectangle.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool Enabled = true;
    /// <summary>
    /// IsEmpty checks its width and height right after Measure runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Rectangle Bounds = Rectangle.Empty;
    internal ChartElement2(ChartElement context, object tag)
    {
        Context = context;
        Bounds = Rectangle.Empty;
        Outline = Rectangle.Empty;
        Tag = tag;
        // Data starts as a new SolidPen, and GetStyle returns it as the element's IRenderOptions.
        Data = new SolidPen();
    }
    internal ChartElement GetContext()
    {
        return Context;
    }
    internal LineFormatBase GetSurface()
    {
        return Surface;
    }
    internal LineStyle GetPainter()
    {
        return Painter;
    }
    public virtual System.Drawing.Font GetFont()
    {
        return TextFont;
    }
    public virtual void SetFont(System.Drawing.Font font)
    {
        TextFont = font;
    }
    internal virtual System.Drawing.Font GetFontValue()
    {
        return TextFont;
    }
    internal void SetFontDirect(System.Drawing.Font font)
    {
        TextFont = font;
    }
    public virtual double GetAngle()
    {
        return Angle;
    }
    public virtual void SetAngle(double angle)
    {
        Angle = angle;
    }
    public Font GetCellFont()
    {
        return CellFont;
    }
    public void SetCellFont(Font font)
    {
        CellFont = font;
    }
    public virtual System.Drawing.Color GetColor()
    {
        return Fill;
    }
    public virtual void SetColor(System.Drawing.Color color)
    {
        Fill = color;
    }
    /// <summary>
    /// For plot areas, Width 1.0 gives 0, and Width above 1.0 gives the 13-pixel inset in units;
    /// for example, scale 1 and WidthLimit 520 give 13·4000/520 = 100. A negative X gives 0;
    /// otherwise X is converted.
    /// </summary>
    public virtual int GetXUnits()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (Width == 1.0)
            {
                return 0;
            }
            if (Width > 1.0)
            {
                return (int)(13.0 * GetPixelScale() * 4000.0 / (double)GetWidthLimit());
            }
            if (!(X < 0.0))
            {
                return ToUnits(X);
            }
            return 0;
        default:
            return ToUnits(X);
        }
    }
    public virtual void SetXUnits(int units)
    {
        X = ToValue(units);
        XFixed = false;
    }
    public virtual int GetYUnits()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (Height == 1.0)
            {
                return 0;
            }
            if (Height > 1.0)
            {
                return (int)(13.0 * GetPixelScale() * 4000.0 / (double)GetHeightLimit());
            }
            if (!(Y < 0.0))
            {
                return ToUnits(Y);
            }
            return 0;
        default:
            return ToUnits(Y);
        }
    }
    public virtual void SetYUnits(int units)
    {
        Y = ToValue(units);
        YFixed = false;
    }
    /// <summary>
    /// For plot areas with SizeFixed false, Width 1.0 gives 4000. Width or X above 1.0 gives 4000
    /// less two 13-pixel insets, 4000 − 200 = 3800 for scale 1 and limit 520. If Width plus the
    /// adjusted X runs past 1.0, the width is cut to end at the edge, so X 0.3 and Width 0.8 give
    /// 2800.
    /// </summary>
    public virtual int GetWidthUnits()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (!IsSizeFixed())
            {
                if (Width == 1.0)
                {
                    return 4000;
                }
                if (Width > 1.0 || X > 1.0)
                {
                    return 4000 - (int)(26.0 * GetPixelScale() * 4000.0 / (double)GetWidthLimit());
                }
                if (Width + GetXValue() > 1.0)
                {
                    return 4000 - ToUnits(GetXValue());
                }
            }
            return ToUnits(Width);
        default:
            return ToUnits(Width);
        }
    }
    public virtual void SetWidthUnits(int units)
    {
        Width = ToValue(units);
        SizeFixed = false;
    }
    public virtual int GetHeightUnits()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (!IsSizeFixed())
            {
                if (Height == 1.0)
                {
                    return 4000;
                }
                if (Height > 1.0 || Y > 1.0)
                {
                    return 4000 - (int)(26.0 * GetPixelScale() * 4000.0 / (double)GetHeightLimit());
                }
                if (Height + GetYValue() > 1.0)
                {
                    return 4000 - ToUnits(GetYValue());
                }
            }
            return ToUnits(Height);
        default:
            return ToUnits(Height);
        }
    }
    public virtual void SetHeightUnits(int units)
    {
        Height = ToValue(units);
        SizeFixed = false;
    }
    protected virtual int GetBaseUnits()
    {
        return 0;
    }
    internal void SetMarginUnits(int units)
    {
        Margin = ToValue(units);
    }
    /// <summary>
    /// Converts the raw fields, without the plot-area adjustments that GetXUnits and GetWidthUnits
    /// apply.
    /// </summary>
    public virtual Rectangle GetBoundsUnits()
    {
        return new Rectangle(ToUnits(X), ToUnits(Y), ToUnits(Width), ToUnits(Height));
    }
    /// <summary>
    /// Clears all three fixed flags at once, as SetRectangleF does.
    /// </summary>
    public virtual void SetBoundsUnits(Rectangle bounds)
    {
        X = ToValue(bounds.X);
        Y = ToValue(bounds.Y);
        Width = ToValue(bounds.Width);
        Height = ToValue(bounds.Height);
        XFixed = false;
        YFixed = false;
        SizeFixed = false;
    }
    /// <summary>
    /// Fraction counterpart of GetXUnits. The inset 13·scale/WidthLimit is exactly 13 pixels once
    /// GetXPixels multiplies by WidthLimit and divides by the scale; for example, it is 0.025 for
    /// scale 1 and limit 520.
    /// </summary>
    public virtual double GetXValue()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (Width == 1.0)
            {
                return 0.0;
            }
            if (Width > 1.0)
            {
                return 13.0 * GetPixelScale() / (double)GetWidthLimit();
            }
            if (!(X < 0.0))
            {
                return X;
            }
            return 0.0;
        default:
            return X;
        }
    }
    public virtual void SetXValue(double value)
    {
        X = value;
        XFixed = false;
    }
    public virtual double GetYValue()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (Height == 1.0)
            {
                return 0.0;
            }
            if (Height > 1.0)
            {
                return 13.0 * GetPixelScale() / (double)GetHeightLimit();
            }
            if (!(Y < 0.0))
            {
                return Y;
            }
            return 0.0;
        default:
            return Y;
        }
    }
    public virtual void SetYValue(double value)
    {
        Y = value;
        YFixed = false;
    }
    /// <summary>
    /// Mirrors GetWidthUnits in fractions; the inset case gives 1 − 26·scale/limit, which is 0.95
    /// for scale 1 and limit 520.
    /// </summary>
    public virtual double GetWidthValue()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (!IsSizeFixed())
            {
                if (Width == 1.0)
                {
                    return Width;
                }
                if (Width > 1.0 || X > 1.0)
                {
                    return 1.0 - 26.0 * GetPixelScale() / (double)GetWidthLimit();
                }
                if (Width + GetXValue() > 1.0)
                {
                    return 1.0 - GetXValue();
                }
            }
            return Width;
        default:
            return Width;
        }
    }
    public virtual void SetWidthValue(double value)
    {
        Width = value;
        SizeFixed = false;
    }
    public virtual double GetHeightValue()
    {
        switch (Kind)
        {
        case ElementKind2.PlotArea:
        case ElementKind2.InnerPlotArea:
            if (!IsSizeFixed())
            {
                if (Height == 1.0)
                {
                    return Height;
                }
                if (Height > 1.0 || Y > 1.0)
                {
                    return 1.0 - 26.0 * GetPixelScale() / (double)GetHeightLimit();
                }
                if (Height + GetYValue() > 1.0)
                {
                    return 1.0 - GetYValue();
                }
            }
            return Height;
        default:
            return Height;
        }
    }
    public virtual void SetHeightValue(double value)
    {
        Height = value;
        SizeFixed = false;
    }
    /// <summary>
    /// The base value 0 makes every pixel getter return 0 and turns the plot-area inset formulas
    /// into 0 unless a subclass overrides it.
    /// </summary>
    protected virtual double GetPixelScale()
    {
        return 0.0;
    }
    internal void SetMarginValue(double value)
    {
        Margin = value;
    }
    public virtual RectangleF GetRectangleF()
    {
        return new RectangleF((float)X, (float)Y, (float)Width, (float)Height);
    }
    public virtual void SetRectangleF(RectangleF rectangle)
    {
        X = rectangle.X;
        Y = rectangle.Y;
        Width = rectangle.Width;
        Height = rectangle.Height;
        XFixed = false;
        YFixed = false;
        SizeFixed = false;
    }
    [BoolFlag(true)]
    protected virtual int GetWidthLimit()
    {
        return WidthLimit;
    }
    internal void SetWidthLimit(int limit)
    {
        WidthLimit = limit;
    }
    internal void SetHeightLimit(int limit)
    {
        HeightLimit = limit;
    }
    [BoolFlag(true)]
    protected virtual int GetHeightLimit()
    {
        return HeightLimit;
    }
    public bool IsXFixed()
    {
        return XFixed;
    }
    public void SetXFixed(bool value)
    {
        XFixed = value;
    }
    public bool IsYFixed()
    {
        return YFixed;
    }
    public void SetYFixed(bool value)
    {
        YFixed = value;
    }
    public bool IsSizeFixed()
    {
        return SizeFixed;
    }
    public void SetSizeFixed(bool value)
    {
        SizeFixed = value;
    }
    public bool IsEnabled()
    {
        return Enabled;
    }
    public void SetEnabled(bool value)
    {
        Enabled = value;
    }
    public bool IsVisible()
    {
        return visible;
    }
    public void SetVisible(bool value)
    {
        visible = value;
    }
    public IRenderOptions GetStyle()
    {
        return Data;
    }
    /// <summary>
    /// Calls Measure first, then treats the element as empty unless Bounds has both a positive
    /// width and a positive height.
    /// </summary>
    internal bool IsEmpty()
    {
        Measure();
        if (Bounds.Width > 0 && Bounds.Height > 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Converts the adjusted fraction to pixels as value × limit ÷ scale, rounded; for example, 0.5
    /// with limit 520 and scale 1 gives 260. A zero scale returns 0 instead of dividing.
    /// </summary>
    internal int GetWidthPixels()
    {
        double scale = GetPixelScale();
        if (scale == 0.0)
        {
            return 0;
        }
        return DrawingUtils.RoundToInt(GetWidthValue() * (double)GetWidthLimit() / scale);
    }
    internal int GetHeightPixels()
    {
        double scale = GetPixelScale();
        if (scale == 0.0)
        {
            return 0;
        }
        return DrawingUtils.RoundToInt(GetHeightValue() * (double)GetHeightLimit() / scale);
    }
    internal int GetXPixels()
    {
        double scale = GetPixelScale();
        if (scale == 0.0)
        {
            return 0;
        }
        return DrawingUtils.RoundToInt(GetXValue() * (double)GetWidthLimit() / scale);
    }
    internal int GetYPixels()
    {
        double scale = GetPixelScale();
        if (scale == 0.0)
        {
            return 0;
        }
        return DrawingUtils.RoundToInt(GetYValue() * (double)GetHeightLimit() / scale);
    }
    internal Size GetPixelSize()
    {
        int width = GetWidthPixels();
        int height = GetHeightPixels();
        return new Size(width, height);
    }
    [BoolFlag(true)]
    internal virtual void Measure()
    {
    }
    [BoolFlag(true)]
    internal virtual void Arrange()
    {
    }
    /// <summary>
    /// Measures the font from GetFontValue through the context's call chain and rounds up to a
    /// whole number before returning it as a float.
    /// </summary>
    internal float GetFontHeight()
    {
        return DrawingUtils.CeilingToInt((double)GetContext().Mode().zld().szh(GetFontValue()));
    }
    /// <summary>
    /// Surface and Painter must be set before this runs. Fill is replaced by its
    /// GeometryHelpers.ToGrayscale form, so repeated calls apply the conversion again.
    /// </summary>
    internal void ResetState()
    {
        GetSurface().acpr();
        GetPainter().bgxs();
        Fill = GeometryHelpers.ToGrayscale(Fill);
    }
    internal object GetTag()
    {
        return Tag;
    }
    /// <summary>
    /// Returns Column unless the kind is DataLabel. In that case Tag must be a DataPoint or a
    /// DrawingObject, since any other type fails the cast and a null Tag reaches GetParentSheet on
    /// null.
    /// </summary>
    internal ChartType2 GetValueType()
    {
        ChartType2 result = ChartType2.Column;
        if (Kind == ElementKind2.DataLabel)
        {
            if (Tag is DataPoint)
            {
                result = ((DataPoint)Tag).aqgw();
            }
            else
            {
                result = ((DrawingObject)Tag).GetParentSheet().bpfw().aqgw();
            }
        }
        return result;
    }
    /// <summary>
    /// Rounds half up for non-negative values: 0.25 gives 1000, while 0.0001 gives 0.9 before
    /// truncation, so 0. Negative values truncate toward zero.
    /// </summary>
    protected int ToUnits(double value)
    {
        return (int)(value * 4000.0 + 0.5);
    }
    protected double ToValue(int units)
    {
        return (double)units / 4000.0;
    }
    internal double GetBaseline()
    {
        return baseline;
    }
    internal void SetBaseline(double value)
    {
        baseline = value;
    }
    /// <summary>
    /// The finalizer passes false, so the font and surface are released only through Dispose.
    /// </summary>
    ~ChartElement2()
    {
        DisposeManaged(disposing: false);
    }
    public void Dispose()
    {
        DisposeManaged(disposing: true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The disposed flag turns later calls into no-ops. When disposing, the font last given to
    /// SetFont or SetFontDirect and the Surface are both disposed, so the element owns them.
    /// Subclass overrides must call this base method for those objects to be released.
    /// </summary>
    protected virtual void DisposeManaged(bool disposing)
    {
        if (disposed)
        {
            return;
        }
        if (disposing)
        {
            if (TextFont != null)
            {
                TextFont.Dispose();
            }
            if (Surface != null)
            {
                Surface.Dispose();
            }
        }
        disposed = true;
    }
}
