/*
 * Abstract base for a chart element that keeps layout, text, legend, axis, fill and rendering
 * state in fields and exposes them through get and set pairs, a few of which range-check and
 * silently ignore values out of range. Width and Height are read from and written to the
 * TextFormat object, and EffectiveWidth and EffectiveHeight override them once a custom value is
 * set. RenderChildren passes the shared render context to each child and calls its Reset under a
 * translation by that child's offsets. ApplyLayouts copies sizes and positions from the two text
 * formats onto the target chart's chart area and plot area, so the target chart must be set first.
 * Disposal follows the dispose pattern, releasing owned parts and child elements only when called
 * through Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;

/// <summary>
/// Subclasses supply the layout factories, PreferredSize, Reset, SetSelected, GetSeriesCount,
/// SetIndex and RenderColors; Reset is the call RenderChildren makes on each child.
/// </summary>
internal abstract class ChartElement : IStateFlags, IDisposable
{
    protected ChartElement()
    {
    }

    /// <summary>
    /// The test and the result use different members of TextFormat: when aoeu() is exactly 0.0 the
    /// width reads as 1, otherwise aoen() is returned unchanged. Width, GetFreeWidth, ClampBounds
    /// and ApplyChartAreaLayout all read the width through this method.
    /// </summary>
    internal int GetWidthUnits()
    {
        if (this.TextFormat.aoeu() == 0.0)
        {
            return 1;
        }
        return this.TextFormat.aoen();
    }

    /// <summary>
    /// Same rule as GetWidthUnits for the vertical size: aoev() equal to 0.0 gives 1, any other
    /// value returns aoep().
    /// </summary>
    internal int GetHeightUnits()
    {
        if (this.TextFormat.aoev() == 0.0)
        {
            return 1;
        }
        return this.TextFormat.aoep();
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    public int Width
    {
        get
        {
            return this.GetWidthUnits();
        }
        set
        {
            // Any value below 1, including 0 and negatives, throws CellsException with InvalidData
            // before TextFormat is touched; a positive value is handed to TextFormat through aoeo.
            if (value < 1)
            {
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301181864));
            }
            this.TextFormat.aoeo(value);
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    public int Height
    {
        get
        {
            return this.GetHeightUnits();
        }
        set
        {
            // Rejects values below 1 the same way as Width; a positive value is handed to
            // TextFormat through aebt.
            if (value < 1)
            {
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301181528));
            }
            this.TextFormat.aebt(value);
        }
    }

    public int GetOffsetX()
    {
        return this.OffsetX;
    }

    public void SetOffsetX(int value)
    {
        this.OffsetX = value;
    }

    public int GetOffsetY()
    {
        return this.OffsetY;
    }

    public void SetOffsetY(int value)
    {
        this.OffsetY = value;
    }

    public AxisLayoutData GetTitle()
    {
        return this.Title;
    }

    public AxisLayoutData GetSubtitle()
    {
        return this.Subtitle;
    }

    public bool IsLegendVisible()
    {
        return this.HasLegend;
    }

    public void SetLegendVisible(bool value)
    {
        this.HasLegend = value;
    }

    public bool HasTitleFlag()
    {
        return this.HasTitle;
    }

    public void SetHasTitle(bool value)
    {
        this.HasTitle = value;
    }

    public bool HasDataLabelsFlag()
    {
        return this.HasDataLabels;
    }

    public void SetHasDataLabels(bool value)
    {
        this.HasDataLabels = value;
    }

    public ChartFillFormat GetFill()
    {
        return this.Fill;
    }

    internal abstract ChartLayout CreateLayout();

    internal abstract ChartLayout CreateSecondaryLayout();

    public DataPointCollectionBase GetPoints()
    {
        return this.Points;
    }

    public ChartElement2 GetTextFormat()
    {
        return this.TextFormat;
    }

    public ChartAxisCollection GetAxes()
    {
        return this.Axes;
    }

    public int GetMinWidth()
    {
        return this.MinWidth;
    }

    /// <summary>
    /// Values outside 20 to 2000 inclusive are dropped without an error, so SetMinWidth(10) leaves
    /// the old value in place.
    /// </summary>
    public void SetMinWidth(int value)
    {
        if (value >= 20 && value <= 2000)
        {
            this.MinWidth = value;
        }
    }

    /// <summary>
    /// The margin is kept in PaddingLeft; GetMargin and SetMargin are its only accessors here.
    /// </summary>
    public int GetMargin()
    {
        return this.PaddingLeft;
    }

    /// <summary>
    /// Accepts 0 to 500 inclusive; anything else is ignored and the stored value stays as it was.
    /// </summary>
    public void SetMargin(int value)
    {
        if (value >= 0 && value <= 500)
        {
            this.PaddingLeft = value;
        }
    }

    public int GetPaddingTop()
    {
        return this.PaddingTop;
    }

    /// <summary>
    /// An out-of-range value returns before anything changes; an accepted value is stored and then
    /// pushed to every data point.
    /// </summary>
    public void SetPaddingTop(int value)
    {
        if (value < 0 || value > 500)
        {
            return;
        }
        this.PaddingTop = value;
        // Points must be non-null here, and each item is cast to DataPoint before aqfa receives
        // the new value.
        foreach (object item in this.Points)
        {
            ((DataPoint)item).aqfa(value);
        }
    }

    public int GetSpacing()
    {
        return this.Spacing;
    }

    public void SetSpacing(int value)
    {
        this.Spacing = value;
    }

    public int GetGap()
    {
        return this.Gap;
    }

    /// <summary>
    /// Rotation is stored as given and reduced only on read; C# remainder keeps the sign, so 450
    /// reads as 90 and -90 stays -90.
    /// </summary>
    public int GetRotation()
    {
        return this.Rotation % 360;
    }

    public void SetGap(int value)
    {
        this.Gap = value;
    }

    public void SetRotation(int value)
    {
        this.Rotation = value;
    }

    public bool IsHiddenFlag()
    {
        return this.IsHidden2;
    }

    public void SetHiddenFlag(bool value)
    {
        this.IsHidden2 = value;
    }

    public bool IsSmoothFlag()
    {
        return this.IsSmooth;
    }

    public void SetSmooth(bool value)
    {
        this.IsSmooth = value;
    }

    public ManagedResource GetBorder()
    {
        return this.Border;
    }

    /// <summary>
    /// Returns true for exactly the ChartType2 values listed below and false for every other value,
    /// including values not defined in the enum.
    /// </summary>
    internal bool IsSpecialType()
    {
        switch (this.GetChartKind())
        {
        case (ChartType2)3:
        case (ChartType2)4:
        case (ChartType2)5:
        case (ChartType2)9:
        case (ChartType2)10:
        case (ChartType2)11:
        case (ChartType2)17:
        case (ChartType2)18:
        case (ChartType2)19:
        case (ChartType2)20:
        case (ChartType2)21:
        case (ChartType2)22:
        case (ChartType2)23:
        case (ChartType2)24:
        case (ChartType2)25:
        case (ChartType2)26:
        case (ChartType2)27:
        case (ChartType2)28:
        case (ChartType2)29:
        case (ChartType2)30:
        case (ChartType2)31:
        case (ChartType2)32:
        case (ChartType2)33:
        case (ChartType2)34:
        case (ChartType2)43:
        case (ChartType2)45:
        case (ChartType2)48:
        case (ChartType2)50:
        case (ChartType2)51:
        case (ChartType2)52:
        case (ChartType2)53:
        case (ChartType2)54:
        case (ChartType2)55:
        case (ChartType2)56:
        case (ChartType2)69:
        case (ChartType2)70:
        case (ChartType2)71:
        case (ChartType2)72:
            return true;
        default:
            return false;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    internal abstract Size PreferredSize { get; }

    [BoolFlag(true)]
    public abstract void Reset();

    /// <summary>
    /// For each child: save the graphics state, translate by the child's offsets, hand the child
    /// this element's render context, call its Reset, then restore the state. Restoring after each
    /// child keeps translations from adding up: a child at (10,20) followed by one at (5,5) puts
    /// the second at (5,5) from the parent, not at (15,25). Children must be non-null.
    /// </summary>
    [BoolFlag(true)]
    protected void RenderChildren()
    {
        for (int i = 0; i < this.GetChildren().Count; i++)
        {
            ChartElement child = this.Children[i];
            // The saved state is what RestoreState returns to after the child is done.
            GraphicsState gs = this.Mode().Save();
            Matrix matrix = new Matrix();
            matrix.Translate((float)child.GetOffsetX(), (float)child.GetOffsetY());
            this.Mode().MultiplyTransform(matrix);
            matrix.Dispose();
            // The child keeps this context after the loop, because SetMode stores it in the
            // child's Graphics field.
            child.SetMode(this.Mode());
            child.Reset();
            this.Mode().RestoreState(gs);
        }
    }

    public Font GetFont()
    {
        return this.TextFormat.aebt();
    }

    public Color GetTextColor()
    {
        return this.TextFormat.aebw();
    }

    [BoolFlag(true)]
    internal abstract void SetSelected(bool value);

    internal int GetLeft()
    {
        return this.left;
    }

    internal void SetLeft(int value)
    {
        this.left = value;
    }

    internal int GetTop()
    {
        return this.top;
    }

    internal void SetTop(int value)
    {
        this.top = value;
    }

    internal int GetOrder()
    {
        return this.order;
    }

    internal void SetOrder(int value)
    {
        this.order = value;
    }

    internal RectangleF GetBounds()
    {
        return this.bounds;
    }

    internal void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    internal float GetAngle()
    {
        return this.angle;
    }

    internal void SetAngle(float value)
    {
        this.angle = value;
    }

    /// <summary>
    /// Copies the rectangle to floats, moves it inside the element through ClampBounds, then rounds
    /// each field back with DrawingUtils.RoundToInt. Example: (-5, 10, 50, 40) in an element 100
    /// wide gives X 0 and keeps the size.
    /// </summary>
    public void ScaleRectangle(ref Rectangle rect)
    {
        RectangleF rectangleF = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        this.ClampBounds(ref rectangleF);
        rect.X = DrawingUtils.RoundToInt((double)rectangleF.X);
        rect.Y = DrawingUtils.RoundToInt((double)rectangleF.Y);
        rect.Width = DrawingUtils.RoundToInt((double)rectangleF.Width);
        rect.Height = DrawingUtils.RoundToInt((double)rectangleF.Height);
    }

    /// <summary>
    /// Moves the rectangle without resizing it: first negative X or Y becomes 0, then a right or
    /// bottom edge past Width or Height is pulled back to that edge. Example: Width 100, X 80,
    /// width 30 gives X 70. The edge checks run after the zero checks, so a rectangle 120 wide in
    /// that element ends with X at -20.
    /// </summary>
    public void ClampBounds(ref RectangleF rect)
    {
        if (rect.X < 0f)
        {
            rect.X = 0f;
        }
        if (rect.Y < 0f)
        {
            rect.Y = 0f;
        }
        // Width and Height here are the properties, so an element whose TextFormat reads zero
        // counts as 1 unit wide or high.
        if (rect.Right > this.Width)
        {
            rect.X = this.Width - rect.Width;
        }
        if (rect.Bottom > this.Height)
        {
            rect.Y = this.Height - rect.Height;
        }
    }

    internal bool IsClipped2()
    {
        return this.IsClipped;
    }

    public RenderContext Mode()
    {
        return this.Graphics;
    }

    public void SetMode(RenderContext value)
    {
        this.Graphics = value;
    }

    public ImageOrPrintOptions GetImageOptions()
    {
        return this.imageOptions;
    }

    public void SetImageOptions(ImageOrPrintOptions value)
    {
        this.imageOptions = value;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void Enable(bool value)
    {
        this.enabled = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void Lock(bool value)
    {
        this.locked = value;
    }

    public int Priority()
    {
        return (int)this.TextFormat.aoeh().bgxj();
    }

    /// <summary>
    /// Returns customWidth only after the setter has run at least once; before that it falls back
    /// to Width. The setter has no range check, unlike Width, and nothing in this class clears
    /// HasCustomWidth again.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    public int EffectiveWidth
    {
        get
        {
            if (this.HasCustomWidth)
            {
                return this.customWidth;
            }
            return this.Width;
        }
        set
        {
            this.customWidth = value;
            this.HasCustomWidth = true;
        }
    }

    /// <summary>
    /// Same scheme as EffectiveWidth, using customHeight and HasCustomHeight.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BoolFlag(true)]
    public int EffectiveHeight
    {
        get
        {
            if (this.HasCustomHeight)
            {
                return this.customHeight;
            }
            return this.Height;
        }
        set
        {
            this.customHeight = value;
            this.HasCustomHeight = true;
        }
    }

    /// <summary>
    /// Zero until a custom width is set; with Width 400 and a custom width of 300 it is 100, and it
    /// turns negative when the custom width is larger than Width.
    /// </summary>
    internal int GetFreeWidth()
    {
        return this.Width - this.EffectiveWidth;
    }

    internal int GetFreeHeight()
    {
        return this.Height - this.EffectiveHeight;
    }

    public PlotEmptyCellsType GetEmptyCellMode()
    {
        return this.emptyCellMode;
    }

    public void SetEmptyCellMode(PlotEmptyCellsType value)
    {
        this.emptyCellMode = value;
    }

    public bool IsPlotVisibleOnlyFlag()
    {
        return this.plotVisibleOnly;
    }

    public void SetPlotVisibleOnly(bool value)
    {
        this.plotVisibleOnly = value;
    }

    public bool GetShowBlanks()
    {
        return this.showBlanks;
    }

    public void SetShowBlanks(bool value)
    {
        this.showBlanks = value;
    }

    /// <summary>
    /// Always false; it does not read IsHidden2, which is reached through IsHiddenFlag.
    /// </summary>
    public bool IsHidden()
    {
        return false;
    }

    public Chart GetTargetChart()
    {
        return this.targetChart;
    }

    public void SetTargetChart(Chart value)
    {
        this.targetChart = value;
    }

    public bool GetShowDataTable()
    {
        return this.showDataTable;
    }

    public void SetShowDataTable(bool value)
    {
        this.showDataTable = value;
    }

    public bool IsStackedFlag()
    {
        return this.stacked;
    }

    public void SetStacked(bool value)
    {
        this.stacked = value;
    }

    public float GetZoomX()
    {
        return this.zoomX;
    }

    public void SetZoomX(float value)
    {
        this.zoomX = value;
    }

    public float GetZoomY()
    {
        return this.zoomY;
    }

    public void SetZoomY(float value)
    {
        this.zoomY = value;
    }

    public char GetSeparator()
    {
        return this.separator;
    }

    public void SetSeparator(char value)
    {
        this.separator = value;
    }

    public string GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public AxisLayoutData GetCaption()
    {
        return this.Caption;
    }

    public AxisLayoutData GetFootnote()
    {
        return this.Footnote;
    }

    public AxisLayoutData GetHeader()
    {
        return this.Header;
    }

    public ChartLegend GetLegend()
    {
        return this.Legend;
    }

    public ChartType2 GetChartKind()
    {
        return this.ChartKind;
    }

    public void SetChartKind(ChartType2 value)
    {
        this.ChartKind = value;
    }

    internal ChartFormatSettings GetFormatSettings()
    {
        return this.FormatSettings;
    }

    internal void SetFormatSettings(ChartFormatSettings value)
    {
        this.FormatSettings = value;
    }

    internal abstract int GetSeriesCount();

    internal abstract void SetIndex(int index);

    public ChartLayout GetLayout()
    {
        return this.Layout;
    }

    internal abstract void RenderColors(Color[] colors, ChartRenderContext context, int index, IList items);

    public ChartElement2 GetDefaultTextFormat()
    {
        return this.DefaultTextFormat;
    }

    public ChartFormat GetPrintSettings()
    {
        return this.PrintSettings;
    }

    public void SetPrintSettings(ChartFormat value)
    {
        this.PrintSettings = value;
    }

    public bool IsAutoSizedFlag()
    {
        return this.IsAutoSized;
    }

    internal List<ChartElement> GetChildren()
    {
        return this.Children;
    }

    public void SetAutoSized(bool value)
    {
        this.IsAutoSized = value;
    }

    public bool IsEnabledFlag()
    {
        return this.IsEnabled2;
    }

    public void SetEnabled(bool value)
    {
        this.IsEnabled2 = value;
    }

    public string GetTag()
    {
        return this.tag;
    }

    public void SetTag(string value)
    {
        this.tag = value;
    }

    public bool IsActiveFlag()
    {
        return this.isActive;
    }

    public void SetActive(bool value)
    {
        this.isActive = value;
    }

    /// <summary>
    /// Shrinks the rectangle inward by inset on all four sides when inset is positive; zero or
    /// negative returns it unchanged. Example: (0, 0, 100, 50) with inset 5 gives (5, 5, 90, 40).
    /// An inset over half the width or height leaves a negative size.
    /// </summary>
    protected RectangleF InflateBounds(RectangleF rect, float inset)
    {
        if (inset > 0f)
        {
            rect.X += inset;
            rect.Y += inset;
            rect.Width -= inset * 2f;
            rect.Height -= inset * 2f;
        }
        return rect;
    }

    /// <summary>
    /// The chart area is written before the plot area; both dereference targetChart, so
    /// SetTargetChart must have been called.
    /// </summary>
    internal void ApplyLayouts()
    {
        this.ApplyChartAreaLayout();
        this.ApplyPlotAreaLayout();
    }

    /// <summary>
    /// Because Width reads aoen() whenever aoeu() is nonzero, the width ratio is aoen()/aoen(),
    /// which is 1 for any nonzero aoen(); when aoeu() is 0 the divisor is 1 and the ratio equals
    /// aoen(). The height ratio follows the same rule with aoev() and aoep().
    /// </summary>
    private void ApplyChartAreaLayout()
    {
        this.targetChart.ChartArea.WidthRatioToChart = (float)this.GetTextFormat().aoen() / (float)this.Width;
        this.targetChart.ChartArea.HeightRatioToChart = (float)this.GetTextFormat().aoep() / (float)this.Height;
        this.targetChart.ChartArea.ccbb(this.GetTextFormat().aofh());
        this.targetChart.ChartArea.ccbc(this.GetTextFormat().aofi());
        // aoes() is passed to both ccaj and ccan, and aoet() to both ccak and ccao, so each pair
        // of chart-area settings receives the same value.
        this.targetChart.ChartArea.ccaj(this.GetTextFormat().aoes());
        this.targetChart.ChartArea.ccak(this.GetTextFormat().aoet());
        this.targetChart.ChartArea.ccan(this.GetTextFormat().aoes());
        this.targetChart.ChartArea.ccao(this.GetTextFormat().aoet());
    }

    /// <summary>
    /// Reads DefaultTextFormat rather than TextFormat and passes aoeu() and aoev() as they are,
    /// without dividing by the element size as the chart area does.
    /// </summary>
    private void ApplyPlotAreaLayout()
    {
        this.targetChart.PlotArea.ccam(this.GetDefaultTextFormat().aoeu());
        this.targetChart.PlotArea.ccal(this.GetDefaultTextFormat().aoev());
        this.targetChart.PlotArea.ccbb(this.GetDefaultTextFormat().aofh());
        this.targetChart.PlotArea.ccbc(this.GetDefaultTextFormat().aofi());
        this.targetChart.PlotArea.ccaj(this.GetDefaultTextFormat().aoes());
        this.targetChart.PlotArea.ccak(this.GetDefaultTextFormat().aoet());
        this.targetChart.PlotArea.ccan(this.GetDefaultTextFormat().aoes());
        this.targetChart.PlotArea.ccao(this.GetDefaultTextFormat().aoet());
    }

    /// <summary>
    /// With false, ReleaseResources touches no member objects and only marks the element as
    /// released.
    /// </summary>
    ~ChartElement()
    {
        this.ReleaseResources(false);
    }

    /// <summary>
    /// Releases the owned members, then stops the finalizer from running for this object.
    /// </summary>
    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag makes repeated calls do nothing. With disposing true, each non-null owned
    /// member is released in order, Axes through yue() rather than Dispose; then data points and
    /// children are disposed one by one, skipping null entries.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        if (disposing)
        {
            if (this.Legend != null)
            {
                this.Legend.Dispose();
            }
            if (this.DefaultTextFormat != null)
            {
                this.DefaultTextFormat.Dispose();
            }
            if (this.TextFormat != null)
            {
                this.TextFormat.Dispose();
            }
            if (this.Fill != null)
            {
                this.Fill.Dispose();
            }
            if (this.Axes != null)
            {
                this.Axes.yue();
            }
            if (this.Layout != null)
            {
                this.Layout.Dispose();
            }
            if (this.SecondaryLayout != null)
            {
                this.SecondaryLayout.Dispose();
            }
            if (this.TertiaryLayout != null)
            {
                this.TertiaryLayout.Dispose();
            }
            if (this.Border != null)
            {
                this.Border.Dispose();
            }
            if (this.Title != null)
            {
                this.Title.Dispose();
            }
            if (this.Subtitle != null)
            {
                this.Subtitle.Dispose();
            }
            if (this.Caption != null)
            {
                this.Caption.Dispose();
            }
            if (this.Footnote != null)
            {
                this.Footnote.Dispose();
            }
            if (this.Header != null)
            {
                this.Header.Dispose();
            }
            if (this.Points != null)
            {
                // Each entry is cast to DataPoint before the null check, the same cast
                // SetPaddingTop uses.
                for (int i = 0; i < this.Points.Count; i++)
                {
                    DataPoint point = (DataPoint)this.Points[i];
                    if (point != null)
                    {
                        point.Dispose();
                    }
                }
            }
            if (this.Children != null)
            {
                for (int j = 0; j < this.Children.Count; j++)
                {
                    ChartElement child = this.Children[j];
                    if (child != null)
                    {
                        child.Dispose();
                    }
                }
            }
        }
        // Set on both paths, so after either the finalizer or Dispose, later calls return at the
        // first check.
        this.disposed = true;
    }

    /// <summary>
    /// Render context used for drawing; Mode() returns it, and RenderChildren passes it on to each
    /// child through SetMode.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected RenderContext Graphics;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsEnabled2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected AxisLayoutData Title;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected AxisLayoutData Subtitle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected AxisLayoutData Caption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected AxisLayoutData Footnote;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PivotTableLayout Style;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLegend Legend;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartType2 ChartKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartFormatSettings FormatSettings;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected DataPointCollectionBase Points;

    /// <summary>
    /// Source of Width, Height, font, text colour, Priority and the chart-area layout; those
    /// members use it without a null check, so it must be assigned before they are called.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartElement2 TextFormat;

    /// <summary>
    /// Source of the plot-area values copied in ApplyPlotAreaLayout.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartElement2 DefaultTextFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartAxisCollection Axes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool HasLegend;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool HasTitle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool HasDataLabels;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartFillFormat Fill;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string tag;

    /// <summary>
    /// Child elements drawn by RenderChildren and disposed together with this element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected List<ChartElement> Children;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected AxisLayoutData Header;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int MinWidth;

    /// <summary>
    /// Backs GetMargin and SetMargin; SetMargin keeps it within 0 to 500.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int PaddingLeft;

    /// <summary>
    /// Changed only through SetPaddingTop, which also copies the new value to every data point.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int PaddingTop;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int Gap;

    /// <summary>
    /// Kept unreduced; GetRotation applies the modulo on read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int Rotation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int Spacing;

    /// <summary>
    /// Layout, SecondaryLayout and TertiaryLayout are each disposed with the element; only Layout
    /// has a getter in this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLayout Layout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLayout SecondaryLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLayout TertiaryLayout;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ManagedResource Border;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsSmooth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsHidden2;

    /// <summary>
    /// OffsetX and OffsetY are the translation a parent applies in RenderChildren before calling
    /// this element's Reset.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int OffsetX;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int OffsetY;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartFormat PrintSettings;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal SurfaceHolder Workbook;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsDirty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal AxisLayoutData ExtraLabel;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double ScaleX;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double ScaleY;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsScaled;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsAutoSized;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string description = StringTable.xjd(-301375009);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isActive = true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int left;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int top;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int order;

    /// <summary>
    /// Starts empty; nothing in this class changes it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Rectangle ClipBounds = Rectangle.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF bounds;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float angle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RowIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ColumnIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RowSpan;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ColumnSpan;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsClipped;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ImageOrPrintOptions imageOptions = new ImageOrPrintOptions();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool enabled;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool locked;

    /// <summary>
    /// customWidth and customHeight are read only while the matching HasCustomWidth or
    /// HasCustomHeight flag is true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int customWidth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int customHeight;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasCustomWidth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasCustomHeight;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PlotEmptyCellsType emptyCellMode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool plotVisibleOnly;

    /// <summary>
    /// Starts true, unlike the other flags, which keep the false default.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool showBlanks = true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Chart targetChart;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool showDataTable;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool stacked;

    /// <summary>
    /// zoomX and zoomY both start at 1 and can be set to any value, since their setters do no
    /// checking.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float zoomX = 1f;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float zoomY = 1f;

    /// <summary>
    /// Starts as a comma and can be replaced by any character through SetSeparator.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private char separator = ',';

    /// <summary>
    /// Guards ReleaseResources so that owned members are released at most once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;
}
