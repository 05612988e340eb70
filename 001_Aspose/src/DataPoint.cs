/*
 * Holds the state of one chart series: its chart type and base type, axis group, name and order,
 * and range-checked numbers such as opacity, gap, scale and size. It also references formatting
 * objects, line sets, up and down bars, points and a trend line. Derived classes supply the line
 * and fill formats, rotation and default series count through the abstract members. The owning
 * collection gives the entry its index and hash code, and the chart group supplies the default
 * name. Dispose releases the owned formatting objects, points and collection items.
 */
using System;
using System.Diagnostics;

internal abstract class DataPoint : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool onSecondaryAxis;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool varyColors;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ChartType2 chartType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasSeriesLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasDropLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasHighLowLines;

    /// <summary>
    /// On by default; only SetShowNegative changes it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool showNegative = true;

    /// <summary>
    /// Backs IsSmooth and SetSmooth; SetSmooth also clears smoothIsDefault.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool useCustomSize;

    /// <summary>
    /// Stays true until SetSmooth is first called, so IsSmoothDefault separates an explicit
    /// setting, even false, from the untouched default.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool smoothIsDefault = true;

    /// <summary>
    /// The field default is 0, but the constructor sets 150; SetOpacity accepts only 0 to 500.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int opacity;

    /// <summary>
    /// Kept within -100 to 100 by SetBarGap.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int barGap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int angle;

    /// <summary>
    /// Starts at 75; SetScale accepts only 5 to 200.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int scale = 75;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasUpDownBars;

    /// <summary>
    /// Starts at 100; SetSizePercent caps it at 300 but sets no lower bound.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int sizePercent = 100;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasRadarAxisLabels;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BubbleSizeCode sizeCode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int bubbleScale;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasLeaderLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double scaleValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ChartType2 baseChartType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SeriesKind2 markerStyle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected ChartElement chartGroup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLabelBase dataPoints;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected aqk areaFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected aqk borderFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle border;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle axisLine;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineFormatBase lineFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected EffectStyle effectStyle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected string name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ItemCollectionBase pointList;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ItemCollection6 collectionItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle seriesLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle dropLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle highLowLines;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartElement2 upBars;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartElement2 downBars;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int holeSize = 50;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LineStyle leaderLines;

    /// <summary>
    /// Collection this entry belongs to. GetIndex and GetHashCode look the entry up in its inner
    /// list, so it must be set before either is called.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal DataPointCollectionBase owner;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected DrawingObject trendLine;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasShadow;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int plotIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int order;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Aspose.Cells.Charts.SeriesLayoutProperties layoutProperties;

    /// <summary>
    /// Returned as the IThemeCollection from GetThemeCollection; HasThemeItems checks its Count.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TextRenderer textRenderer = new TextRenderer();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ChartFormatSettings formatSettings;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ShadingOptions2 shadow;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int styleIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal System.Drawing.Size size = new System.Drawing.Size(0, 0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isFiltered;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float lineWidth;

    /// <summary>
    /// True until SetLineWidth is called. While true, GetLineWidth may return a type-based default
    /// instead of lineWidth.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool useDefaultLineWidth = true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private LabelMode labelMode = LabelMode.Automatic;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double offset;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] indexes;

    /// <summary>
    /// Set by Dispose3 so that a second Dispose, or the finalizer, does nothing further.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;

    /// <summary>
    /// Each derived class implements these four accessors and the default series count; this base
    /// class leaves them open.
    /// </summary>
    public abstract aqk GetLineFormatCore();

    public abstract aqk GetFillFormatCore();

    public abstract int GetRotation();

    public abstract void SetRotation(int value);

    internal abstract int GetDefaultSeriesCount();

    /// <summary>
    /// Stores the chart group, owner and chart type. It sets opacity to 150, overriding the field's
    /// zero default, and leaves leader lines off and no shadow.
    /// </summary>
    public DataPoint(ChartElement chart, DataPointCollectionBase collection, ChartType2 type)
    {
        chartGroup = chart;
        owner = collection;
        chartType = type;
        opacity = 150;
        hasLeaderLines = false;
        shadow = null;
    }

    public DrawingObject GetTrendLine()
    {
        return trendLine;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj is DataPoint)
        {
            DataPoint other = (DataPoint)obj;
            // Equality here is reference identity. Any object that is not a DataPoint compares
            // unequal.
            if ((object)this != obj)
            {
                return false;
            }

            if ((object)owner != other.owner)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds 1 to the entry's position in the owner's inner list, plus the owner's hash. An entry at
    /// position 0 hashes to the owner's hash plus 1, and moving the entry within the list changes
    /// the value.
    /// </summary>
    public override int GetHashCode()
    {
        return GetIndex() + 1 + owner.GetHashCode();
    }

    /// <summary>
    /// Linear IndexOf search of the owner's inner list, so the cost grows with the number of
    /// entries.
    /// </summary>
    internal int GetIndex()
    {
        return owner.GetInnerList().IndexOf(this);
    }

    internal ChartLabelBase GetDataLabelsCore()
    {
        return dataPoints;
    }

    public ChartLabelBase GetDataLabels()
    {
        return dataPoints;
    }

    internal LineStyle GetBorderCore()
    {
        return border;
    }

    public LineStyle GetBorder()
    {
        return border;
    }

    internal LineStyle secondaryAxis()
    {
        return axisLine;
    }

    public LineStyle GetAxisLine()
    {
        return axisLine;
    }

    public bool HasShadow()
    {
        return hasShadow;
    }

    public void SetHasShadow(bool value)
    {
        hasShadow = value;
    }

    public int GetPlotIndex()
    {
        return plotIndex;
    }

    public void SetPlotIndex(int value)
    {
        plotIndex = value;
    }

    public LineFormatBase GetLineFormat()
    {
        return lineFormat;
    }

    public EffectStyle GetEffectStyle()
    {
        return effectStyle;
    }

    public string GetSeriesName()
    {
        // With no name set, the result is the series prefix from the workbook's chart
        // globalization settings followed by order + 1. Order 0 gives the prefix followed by "1".
        if (name == null)
        {
            return chartGroup.GetTargetChart().Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings.GetSeriesName() + (GetOrder() + 1).ToString();
        }

        // A set name longer than 255 characters is returned cut to its first 255 characters; the
        // stored name is left whole.
        if (name.Length > 255)
        {
            return name.Substring(0, 255);
        }

        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    internal virtual string GetTitleText()
    {
        return name;
    }

    public int GetOrder()
    {
        return order;
    }

    public void SetOrder(int value)
    {
        order = value;
    }

    public IThemeCollection GetThemeCollection()
    {
        return textRenderer;
    }

    /// <summary>
    /// The result is what DrawingUtils.ContainsRightToLeft reports for the effective name, which is
    /// the generated default when no name has been set.
    /// </summary>
    public bool IsNamed()
    {
        return DrawingUtils.ContainsRightToLeft(GetSeriesName());
    }

    public Aspose.Cells.Charts.SeriesLayoutProperties GetLayoutProperties()
    {
        return layoutProperties;
    }

    public void SetLayoutProperties(Aspose.Cells.Charts.SeriesLayoutProperties value)
    {
        layoutProperties = value;
    }

    internal bool HasThemeItems()
    {
        return textRenderer.Count > 0;
    }

    public bool IsOnSecondaryAxis()
    {
        return onSecondaryAxis;
    }

    public void SetOnSecondaryAxis(bool value)
    {
        onSecondaryAxis = value;
    }

    public ItemCollectionBase GetPointList()
    {
        return pointList;
    }

    public bool IsVaryColors()
    {
        return varyColors;
    }

    public void SetVaryColors(bool value)
    {
        varyColors = value;
    }

    public ItemCollection6 GetCollectionItems()
    {
        return collectionItems;
    }

    internal ChartFormatSettings GetFormatSettings()
    {
        return formatSettings;
    }

    internal void SetFormatSettings(ChartFormatSettings value)
    {
        formatSettings = value;
    }

    public ChartType2 GetChartType()
    {
        return chartType;
    }

    public void SetChartType(ChartType2 value)
    {
        chartType = value;
    }

    public SeriesKind2 GetMarkerStyle()
    {
        return markerStyle;
    }

    public void SetMarkerStyle(SeriesKind2 value)
    {
        markerStyle = value;
    }

    /// <summary>
    /// True only for the Boolean, Error and Number values of SeriesKind2.
    /// </summary>
    internal bool IsValueKind()
    {
        if (markerStyle == SeriesKind2.Boolean || markerStyle == SeriesKind2.Error || markerStyle == SeriesKind2.Number)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads useCustomSize, the field that SetSmooth writes.
    /// </summary>
    public bool IsSmooth()
    {
        return useCustomSize;
    }

    public void SetSmooth(bool value)
    {
        useCustomSize = value;
        smoothIsDefault = false;
    }

    internal bool IsSmoothDefault()
    {
        return smoothIsDefault;
    }

    public int GetOpacity()
    {
        return opacity;
    }

    /// <summary>
    /// Values outside 0 to 500 are ignored without error and the old opacity stays. SetBarGap and
    /// SetScale treat values outside their ranges the same way.
    /// </summary>
    public void SetOpacity(int value)
    {
        if (value >= 0 && value <= 500)
        {
            opacity = value;
        }
    }

    public int GetBarGap()
    {
        return barGap;
    }

    public void SetBarGap(int value)
    {
        if (value >= -100 && value <= 100)
        {
            barGap = value;
        }
    }

    public bool HasSeriesLines()
    {
        return hasSeriesLines;
    }

    public void SetHasSeriesLines(bool value)
    {
        hasSeriesLines = value;
    }

    public bool HasDropLines()
    {
        return hasDropLines;
    }

    public void SetHasDropLines(bool value)
    {
        hasDropLines = value;
    }

    public bool HasHighLowLines()
    {
        return hasHighLowLines;
    }

    public void SetHasHighLowLines(bool value)
    {
        hasHighLowLines = value;
    }

    internal LineStyle GetDropLinesCore()
    {
        return dropLines;
    }

    public LineStyle GetDropLines()
    {
        return dropLines;
    }

    internal LineStyle GetHighLowLinesCore()
    {
        return highLowLines;
    }

    public LineStyle GetHighLowLines()
    {
        return highLowLines;
    }

    public bool ShowNegative()
    {
        return showNegative;
    }

    public void SetShowNegative(bool value)
    {
        showNegative = value;
    }

    internal LineStyle GetSeriesLinesCore()
    {
        return seriesLines;
    }

    public LineStyle GetSeriesLines()
    {
        return seriesLines;
    }

    public ChartElement2 GetUpBars()
    {
        return upBars;
    }

    public ChartElement2 GetDownBars()
    {
        return downBars;
    }

    public int GetAngle()
    {
        return angle;
    }

    /// <summary>
    /// The C# remainder keeps the sign of the dividend, so 370 becomes 10, -30 stays -30 and -370
    /// becomes -10. Negative angles are not moved into 0 to 359.
    /// </summary>
    public void SetAngle(int value)
    {
        angle = value % 360;
    }

    public int GetScale()
    {
        return scale;
    }

    public void SetScale(int value)
    {
        if (value >= 5 && value <= 200)
        {
            scale = value;
        }
    }

    public bool HasUpDownBars()
    {
        return hasUpDownBars;
    }

    public void SetHasUpDownBars(bool value)
    {
        hasUpDownBars = value;
    }

    internal LineStyle GetLeaderLinesCore()
    {
        return leaderLines;
    }

    public LineStyle GetLeaderLines()
    {
        return leaderLines;
    }

    public int GetSizePercent()
    {
        return sizePercent;
    }

    /// <summary>
    /// Values over 300 become 300, so 450 is stored as 300. Zero and negative values are stored as
    /// given.
    /// </summary>
    public void SetSizePercent(int value)
    {
        if (value > 300)
        {
            sizePercent = 300;
        }
        else
        {
            sizePercent = value;
        }
    }

    public bool HasRadarAxisLabels()
    {
        return hasRadarAxisLabels;
    }

    public void SetHasRadarAxisLabels(bool value)
    {
        hasRadarAxisLabels = value;
    }

    public BubbleSizeCode GetSizeCode()
    {
        return sizeCode;
    }

    public void SetSizeCode(BubbleSizeCode value)
    {
        sizeCode = value;
    }

    public int GetBubbleScale()
    {
        return bubbleScale;
    }

    public void SetBubbleScale(int value)
    {
        bubbleScale = value;
    }

    public bool HasLeaderLines()
    {
        return hasLeaderLines;
    }

    public void SetHasLeaderLines(bool value)
    {
        hasLeaderLines = value;
    }

    public double GetScaleValue()
    {
        return scaleValue;
    }

    public void SetScaleValue(double value)
    {
        scaleValue = value;
    }

    /// <summary>
    /// Replaces any earlier shadow with a new ShadingOptions2 filled from the effect. Size goes
    /// into offsetX and Distance into offsetY, and Blur and Color.Color fill the remaining fields.
    /// </summary>
    internal void SetShadow(Aspose.Cells.Drawing.ShadowEffect shadowEffect)
    {
        shadow = new ShadingOptions2();
        shadow.cajg = shadowEffect.cegg();
        shadow.offsetX = shadowEffect.Size;
        shadow.offsetY = shadowEffect.Distance;
        shadow.cajk = shadowEffect.Blur;
        shadow.tint = shadowEffect.Color.Color;
    }

    /// <summary>
    /// True when every point's GetBorderStyle() is CellValueCode.None. An empty point list also
    /// gives true, and a null list makes the foreach throw.
    /// </summary>
    public bool AllPointsHidden()
    {
        foreach (DrawingObject item in pointList)
        {
            if (item.GetBorderStyle() != CellValueCode.None)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same scan as AllPointsHidden but using GetFillMode: true only when every point's fill mode
    /// is CellValueCode.None, and true for an empty list.
    /// </summary>
    public bool AllPointsVisible()
    {
        foreach (DrawingObject item in pointList)
        {
            if (item.GetFillMode() != CellValueCode.None)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Passes the value straight to the point list's ResolveScaled; nothing is stored here.
    /// </summary>
    public void ApplyScale(double value)
    {
        GetPointList().ResolveScaled(value);
    }

    /// <summary>
    /// The axis group is not stored separately; it comes from the onSecondaryAxis flag.
    /// SetAxisGroup maps Secondary to true and every other value to false.
    /// </summary>
    internal AxisGroup GetAxisGroup()
    {
        if (IsOnSecondaryAxis())
        {
            return AxisGroup.Secondary;
        }

        return AxisGroup.Primary;
    }

    internal void SetAxisGroup(AxisGroup value)
    {
        if (value == AxisGroup.Secondary)
        {
            SetOnSecondaryAxis(value: true);
        }
        else
        {
            SetOnSecondaryAxis(value: false);
        }
    }

    internal ChartType2 GetBaseChartType()
    {
        return baseChartType;
    }

    internal void SetBaseChartType(ChartType2 value)
    {
        baseChartType = value;
    }

    /// <summary>
    /// Returns on the first type equal to GetChartType(); an empty array gives false.
    /// IsAnyBaseChartType does the same against baseChartType, which is set apart from chartType
    /// through SetBaseChartType.
    /// </summary>
    internal bool IsAnyChartType(ChartType2[] chartTypes)
    {
        foreach (ChartType2 type in chartTypes)
        {
            if (IsChartType(type))
            {
                return true;
            }
        }

        return false;
    }

    internal bool IsChartType(ChartType2 type)
    {
        if (GetChartType() == type)
        {
            return true;
        }

        return false;
    }

    internal bool IsAnyBaseChartType(ChartType2[] chartTypes)
    {
        foreach (ChartType2 type in chartTypes)
        {
            if (IsBaseChartType(type))
            {
                return true;
            }
        }

        return false;
    }

    internal bool IsBaseChartType(ChartType2 type)
    {
        if (baseChartType == type)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The range tests depend on the declared order of ChartType2. They take every member from Line
    /// through Line100PercentStackedWithDataMarkers and from Scatter through
    /// ScatterConnectedByLinesWithoutDataMarker, so a member inserted inside either range joins the
    /// set. Of the radar types, only Radar and RadarWithDataMarkers are included.
    /// </summary>
    internal bool IsLineLike()
    {
        ChartType2 type = GetChartType();
        if ((type >= ChartType2.Line && type <= ChartType2.Line100PercentStackedWithDataMarkers) || type == ChartType2.Radar || type == ChartType2.RadarWithDataMarkers || (type >= ChartType2.Scatter && type <= ChartType2.ScatterConnectedByLinesWithoutDataMarker))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same type set as IsLineLike. For those types the answer is bgxr() on the border;
    /// every other type gives false without reading the border.
    /// </summary>
    public bool HasVisibleLineBorder()
    {
        ChartType2 type = GetChartType();
        if ((type >= ChartType2.Line && type <= ChartType2.Line100PercentStackedWithDataMarkers) || type == ChartType2.Radar || type == ChartType2.RadarWithDataMarkers || (type >= ChartType2.Scatter && type <= ChartType2.ScatterConnectedByLinesWithoutDataMarker))
        {
            if (GetBorderCore().bgxr())
            {
                return true;
            }

            return false;
        }

        return false;
    }

    public int GetStyleIndex()
    {
        return styleIndex;
    }

    public void SetStyleIndex(int value)
    {
        styleIndex = value;
    }

    /// <summary>
    /// Matches only plain Column; stacked, 100% and 3D column types give false.
    /// </summary>
    internal bool IsColumn()
    {
        if (GetChartType() == ChartType2.Column)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plain stacked types only; the 100% stacked variants give false here and are matched by
    /// IsPercentStacked.
    /// </summary>
    internal bool IsStacked()
    {
        switch (GetChartType())
        {
            case ChartType2.AreaStacked:
            case ChartType2.Area3DStacked:
            case ChartType2.BarStacked:
            case ChartType2.Bar3DStacked:
            case ChartType2.ColumnStacked:
            case ChartType2.Column3DStacked:
            case ChartType2.ConeStacked:
            case ChartType2.ConicalBarStacked:
            case ChartType2.CylinderStacked:
            case ChartType2.CylindricalBarStacked:
            case ChartType2.LineStacked:
            case ChartType2.LineStackedWithDataMarkers:
            case ChartType2.PyramidStacked:
            case ChartType2.PyramidBarStacked:
                return true;
            default:
                return false;
        }
    }

    internal bool IsStackedLine()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.LineStacked || type == ChartType2.LineStackedWithDataMarkers)
        {
            return true;
        }

        return false;
    }

    internal bool IsStackedArea()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.AreaStacked || type == ChartType2.Area3DStacked)
        {
            return true;
        }

        return false;
    }

    internal bool IsPercentStacked()
    {
        switch (GetChartType())
        {
            case ChartType2.Area100PercentStacked:
            case ChartType2.Area3D100PercentStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3D100PercentStacked:
            case ChartType2.Cone100PercentStacked:
            case ChartType2.ConicalBar100PercentStacked:
            case ChartType2.Cylinder100PercentStacked:
            case ChartType2.CylindricalBar100PercentStacked:
            case ChartType2.Line100PercentStacked:
            case ChartType2.Line100PercentStackedWithDataMarkers:
            case ChartType2.Pyramid100PercentStacked:
            case ChartType2.PyramidBar100PercentStacked:
                return true;
            default:
                return false;
        }
    }

    internal bool IsPercentStackedArea()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.Area100PercentStacked || type == ChartType2.Area3D100PercentStacked)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Doughnut and DoughnutExploded, plus every ChartType2 member declared from Pie through
    /// PiePie.
    /// </summary>
    public bool IsPieLike()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.Doughnut || type == ChartType2.DoughnutExploded || (type >= ChartType2.Pie && type <= ChartType2.PiePie))
        {
            return true;
        }

        return false;
    }

    internal bool IsPie3D()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.Pie3D || type == ChartType2.Pie3DExploded)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Covers the range from Radar through RadarFilled, so unlike IsLineLike it includes the filled
    /// radar type.
    /// </summary>
    internal bool IsRadar()
    {
        ChartType2 type = GetChartType();
        if (type >= ChartType2.Radar && type <= ChartType2.RadarFilled)
        {
            return true;
        }

        return false;
    }

    public bool IsBubble()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.Bubble || type == ChartType2.Bubble3D)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Bubble types plus the same scatter range that IsLineLike uses.
    /// </summary>
    internal bool IsBubbleOrScatter()
    {
        ChartType2 type = GetChartType();
        if (type == ChartType2.Bubble || type == ChartType2.Bubble3D || (type >= ChartType2.Scatter && type <= ChartType2.ScatterConnectedByLinesWithoutDataMarker))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stops at the first point whose formatter reports HasContent; an empty point list gives
    /// false.
    /// </summary>
    internal bool HasVisiblePoints()
    {
        foreach (DrawingObject point in GetPointList())
        {
            if (point.GetFormatter().HasContent())
            {
                return true;
            }
        }

        return false;
    }

    public bool IsFiltered()
    {
        return isFiltered;
    }

    public void SetFiltered(bool value)
    {
        isFiltered = value;
    }

    /// <summary>
    /// Until SetLineWidth is called, exploded doughnut and exploded pie types (2D and 3D) report
    /// 25, and all other types report the stored lineWidth, 0 by default. After SetLineWidth(10),
    /// every type reports 10, including PieExploded.
    /// </summary>
    public float GetLineWidth()
    {
        if (useDefaultLineWidth)
        {
            ChartType2 type = chartType;
            if (type == ChartType2.DoughnutExploded || type == ChartType2.PieExploded || type == ChartType2.Pie3DExploded)
            {
                return 25f;
            }
        }

        return lineWidth;
    }

    public void SetLineWidth(float value)
    {
        lineWidth = value;
        useDefaultLineWidth = false;
    }

    public LabelMode GetLabelMode()
    {
        return labelMode;
    }

    public void SetLabelMode(LabelMode value)
    {
        labelMode = value;
    }

    public double GetOffset()
    {
        return offset;
    }

    public void SetOffset(double value)
    {
        offset = value;
    }

    public int[] GetIndexes()
    {
        return indexes;
    }

    public void SetIndexes(int[] value)
    {
        indexes = value;
    }

    /// <summary>
    /// True when every point's formatter reports HasOnlyValue; an empty list gives true.
    /// </summary>
    internal bool AllPointsLoaded()
    {
        foreach (DrawingObject point in pointList)
        {
            if (!point.GetFormatter().HasOnlyValue())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Every sub-object except the trend line is used without a null check. The line format,
    /// border, point list, data labels, bars, line sets and collection items must therefore all
    /// exist before this is called; the trend line is optional.
    /// </summary>
    internal void ResetState()
    {
        GetLineFormat().acpr();
        GetBorderCore().bgxs();
        GetPointList().RefreshItems();
        GetDataLabelsCore().ResetLayout();
        GetDownBars().aofn();
        GetDropLines().bgxs();
        GetUpBars().aofn();
        GetHighLowLinesCore().bgxs();
        GetSeriesLinesCore().bgxs();
        GetLeaderLinesCore().bgxs();
        GetCollectionItems().ResetAll();
        if (trendLine != null)
        {
            trendLine.ReleaseAll();
        }
    }

    /// <summary>
    /// Groups chart types by a count: 1 for area, bar, column, pie, doughnut and filled radar
    /// types; 2 for line and unfilled radar types; 3 for bubble and scatter types; 0 for cone,
    /// cylinder, pyramid, stock and surface types; and 100 for any other value.
    /// </summary>
    internal int GetPointCount()
    {
        switch (GetChartType())
        {
            case ChartType2.Area:
            case ChartType2.AreaStacked:
            case ChartType2.Area100PercentStacked:
            case ChartType2.Area3D:
            case ChartType2.Area3DStacked:
            case ChartType2.Area3D100PercentStacked:
            case ChartType2.Bar:
            case ChartType2.BarStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3DClustered:
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.Column:
            case ChartType2.ColumnStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3D:
            case ChartType2.Column3DClustered:
            case ChartType2.Column3DStacked:
            case ChartType2.Column3D100PercentStacked:
            case ChartType2.Doughnut:
            case ChartType2.DoughnutExploded:
            case ChartType2.Pie:
            case ChartType2.Pie3D:
            case ChartType2.PieBar:
            case ChartType2.PieExploded:
            case ChartType2.Pie3DExploded:
            case ChartType2.PiePie:
            case ChartType2.RadarFilled:
                return 1;
            case ChartType2.Line:
            case ChartType2.LineStacked:
            case ChartType2.Line100PercentStacked:
            case ChartType2.LineWithDataMarkers:
            case ChartType2.LineStackedWithDataMarkers:
            case ChartType2.Line100PercentStackedWithDataMarkers:
            case ChartType2.Line3D:
            case ChartType2.Radar:
            case ChartType2.RadarWithDataMarkers:
                return 2;
            case ChartType2.Bubble:
            case ChartType2.Bubble3D:
            case ChartType2.Scatter:
            case ChartType2.ScatterConnectedByCurvesWithDataMarker:
            case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
            case ChartType2.ScatterConnectedByLinesWithDataMarker:
            case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
                return 3;
            case ChartType2.Cone:
            case ChartType2.ConeStacked:
            case ChartType2.Cone100PercentStacked:
            case ChartType2.ConicalBar:
            case ChartType2.ConicalBarStacked:
            case ChartType2.ConicalBar100PercentStacked:
            case ChartType2.ConicalColumn3D:
            case ChartType2.Cylinder:
            case ChartType2.CylinderStacked:
            case ChartType2.Cylinder100PercentStacked:
            case ChartType2.CylindricalBar:
            case ChartType2.CylindricalBarStacked:
            case ChartType2.CylindricalBar100PercentStacked:
            case ChartType2.CylindricalColumn3D:
            case ChartType2.Pyramid:
            case ChartType2.PyramidStacked:
            case ChartType2.Pyramid100PercentStacked:
            case ChartType2.PyramidBar:
            case ChartType2.PyramidBarStacked:
            case ChartType2.PyramidBar100PercentStacked:
            case ChartType2.PyramidColumn3D:
            case ChartType2.StockHighLowClose:
            case ChartType2.StockOpenHighLowClose:
            case ChartType2.StockVolumeHighLowClose:
            case ChartType2.StockVolumeOpenHighLowClose:
            case ChartType2.Surface3D:
            case ChartType2.SurfaceWireframe3D:
            case ChartType2.SurfaceContour:
            case ChartType2.SurfaceContourWireframe:
                return 0;
            default:
                return 100;
        }
    }

    /// <summary>
    /// Runs only when Dispose was not called. With disposing false, Dispose3 touches no other
    /// object and only sets the disposed flag.
    /// </summary>
    ~DataPoint()
    {
        Dispose3(disposing: false);
    }

    /// <summary>
    /// Releases owned objects through Dispose3(true), then stops the finalizer from running for
    /// this entry.
    /// </summary>
    public void Dispose()
    {
        Dispose3(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The early return makes repeated calls do nothing. Managed sub-objects are released only when
    /// disposing is true, because during finalization they may already have been finalized. The
    /// disposed flag is set in both paths.
    /// </summary>
    [BoolFlag(true)]
    protected virtual void Dispose3(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            if (effectStyle != null)
            {
                effectStyle.Dispose();
            }

            if (lineFormat != null)
            {
                lineFormat.Dispose();
            }

            if (dataPoints != null)
            {
                dataPoints.Dispose();
            }

            if (upBars != null)
            {
                upBars.Dispose();
            }

            if (downBars != null)
            {
                downBars.Dispose();
            }

            // Each point here, and each collection item below, is disposed one by one. Null slots
            // are skipped, and the list objects themselves are left in place.
            if (pointList != null)
            {
                for (int i = 0; i < pointList.Count; i++)
                {
                    DrawingObject point = pointList[i];
                    if (point != null)
                    {
                        point.Dispose();
                    }
                }
            }

            if (trendLine != null)
            {
                trendLine.Dispose();
            }

            if (collectionItems != null)
            {
                for (int j = 0; j < collectionItems.Count; j++)
                {
                    CollectionItem item = collectionItems[j];
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }
            }
        }

        disposed = true;
    }
}
