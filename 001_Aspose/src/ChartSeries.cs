/*
 * A series that, on construction, creates its renderers, element wrappers and point collections on
 * the chart context, colours the outline black, and then applies chart-type defaults such as
 * overlap, marker shape, smoothing and split. Most accessors cast inherited fields to the concrete
 * types created here, and the primary and secondary formats are made on first request.
 * GetDefaultSeriesCount maps the chart type to a group number, and SetRotation clamps the angle
 * into the range 10 to 90.
 */
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ChartSeries : DataPoint
{
    /// <summary>
    /// This plain flag is read and written only through GetHasFlag and SetHasFlag in this class.
    /// The attribute hides it from debugger variable views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool hasFlag;

    public ChartSeries(ChartContext2 c, SeriesCollection2 e, ChartType2 g) : base(c, e, g)
    {
        // dataPoints uses ElementKind2.DataPoints, while the two DiagramElement fields below use
        // Marker and Outline. The six ElementRenderer fields each get their own instance on the
        // same context.
        dataPoints = new ChartLabel(c, this, ElementKind2.DataPoints);
        lineRenderer = new ElementRenderer(c);
        fillRenderer = new ElementRenderer(c);
        areaDefaults = new AreaDefaults(c);
        renderContext = new RenderContext3(c, this);
        labelRenderer = new ElementRenderer(c);
        items = new ItemCollection8(c, this);
        pointList = new EntryCollection9(c, this);
        errorBarRenderer = new ElementRenderer(c);
        upBarRenderer = new ElementRenderer(c);
        downBarRenderer = new ElementRenderer(c);
        markerElement = new DiagramElement(c, this, ElementKind2.Marker);
        // Its geometry is coloured black right after creation, and ApplyChartTypeDefaults never
        // touches the outline, so every new series starts with a black outline.
        outlineElement = new DiagramElement(c, this, ElementKind2.Outline);
        ((DiagramElement)(object)outlineElement).GetGeometry().SetColor(Color.Black);
        // This call stays last because it reaches renderContext, lineRenderer and pointList, which
        // must already be assigned.
        ApplyChartTypeDefaults();
    }

    private void ApplyChartTypeDefaults()
    {
        ChartType2 pageSetup = GetChartType();
        // Types with no case here, such as Column or Pie, keep every setting as constructed.
        switch (pageSetup)
        {
            case ChartType2.BarStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.ColumnStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3DStacked:
            case ChartType2.Column3D100PercentStacked:
                // All stacked and percent-stacked bar and column types, both 2-D and 3-D, get
                // overlap 100. Clustered variants are not listed.
                SetOverlap(100);
                break;
            case ChartType2.Line:
            case ChartType2.LineStacked:
            case ChartType2.Line100PercentStacked:
            case ChartType2.Radar:
            case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
                // Line types and the markerless line scatter lose their markers.
                // LineWithDataMarkers is not listed, so it keeps the marker shape from
                // renderContext.
                GetSeriesLayout().SetMarkerShape(MarkerShape.None);
                break;
            case ChartType2.PiePie:
            case ChartType2.PieBar:
                // Only these two types get a ChartBuilder, bound to this series's pointList and
                // with split turned on. GetSeriesView returns this object.
                trendLine = new ChartBuilder(chartGroup);
                ((ChartBuilder)(object)trendLine).SetChart((EntryCollection9)(object)pointList);
                SetSplit(true);
                break;
            case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
                // The markerless curve scatter combines both settings: no marker shape and
                // smoothing on.
                GetSeriesLayout().SetMarkerShape(MarkerShape.None);
                SetSmooth(true);
                break;
            case ChartType2.Scatter:
                // Plain Scatter changes the line renderer's layout option to None instead of
                // touching markers.
                lineRenderer.SetLayoutOption(ChartLayoutOption.None);
                break;
            case ChartType2.ScatterConnectedByCurvesWithDataMarker:
                SetSmooth(true);
                break;
        }
    }

    /// <summary>
    /// Returns trendLine cast to ChartBuilder. ApplyChartTypeDefaults assigns it only for PiePie
    /// and PieBar.
    /// </summary>
    internal ChartBuilder GetSeriesView()
    {
        return (ChartBuilder)(object)trendLine;
    }

    internal ChartContext2 GetOwner()
    {
        return (ChartContext2)(object)chartGroup;
    }

    internal void SetOwner(ChartContext2 c)
    {
        chartGroup = c;
    }

    /// <summary>
    /// Creates the primary DataLabel4 on the first call and reuses it afterwards. GetFillFormatCore
    /// shares the same field, so both return the same instance.
    /// </summary>
    internal DataLabel4 GetPrimaryLine()
    {
        if (primaryFormat == null)
        {
            primaryFormat = new DataLabel4(chartGroup, this);
        }
        return (DataLabel4)(object)primaryFormat;
    }

    [SpecialName]
    public override ChartFormatBase GetFillFormatCore()
    {
        if (primaryFormat == null)
        {
            primaryFormat = new DataLabel4(chartGroup, this);
        }
        return primaryFormat;
    }

    /// <summary>
    /// Unlike the primary getter, every call here and in GetLineFormatCore sets the format
    /// invisible again, even when it is reused, so a visibility a caller turned on is undone by the
    /// next call.
    /// </summary>
    internal DataLabel4 GetSecondaryLine()
    {
        if (secondaryFormat == null)
        {
            secondaryFormat = new DataLabel4(chartGroup, this);
        }
        secondaryFormat.SetVisible(false);
        return (DataLabel4)(object)secondaryFormat;
    }

    [SpecialName]
    public override ChartFormatBase GetLineFormatCore()
    {
        if (secondaryFormat == null)
        {
            secondaryFormat = new DataLabel4(chartGroup, this);
        }
        secondaryFormat.SetVisible(false);
        return secondaryFormat;
    }

    internal AreaDefaults GetLineMetadata()
    {
        return (AreaDefaults)(object)areaDefaults;
    }

    internal RenderContext3 GetSeriesLayout()
    {
        return (RenderContext3)(object)renderContext;
    }

    /// <summary>
    /// Falls back to a name built from the index when none is set: index 0 gives Sheet1 and index 4
    /// gives Sheet5.
    /// </summary>
    internal override string GetTitleText()
    {
        if (name == null)
        {
            return "Sheet" + (GetIndex() + 1);
        }
        return name;
    }

    internal EntryCollection9 GetAxisSetting()
    {
        return (EntryCollection9)(object)pointList;
    }

    internal ItemCollection8 GetDataLabels()
    {
        return (ItemCollection8)(object)items;
    }

    internal DiagramElement GetMarkerStyle2()
    {
        return (DiagramElement)(object)markerElement;
    }

    internal DiagramElement GetOutlineStyle()
    {
        return (DiagramElement)(object)outlineElement;
    }

    [SpecialName]
    public override int GetRotation()
    {
        return rotation;
    }

    [SpecialName]
    public override void SetRotation(int c)
    {
        if (c < 10)
        {
            rotation = 10;
        }
        else if (c > 90)
        {
            rotation = 90;
        }
        else
        {
            rotation = c;
        }
    }

    internal SeriesCollection2 GetSeriesOptions()
    {
        return (SeriesCollection2)(object)owner;
    }

    internal void SetSeriesOptions(SeriesCollection2 c)
    {
        owner = c;
    }

    internal bool GetHasFlag()
    {
        return hasFlag;
    }

    internal void SetHasFlag(bool c)
    {
        hasFlag = c;
    }

    [SpecialName]
    internal override int GetDefaultSeriesCount()
    {
        switch (GetChartType())
        {
            case ChartType2.Doughnut:
            case ChartType2.DoughnutExploded:
            case ChartType2.Pie:
            case ChartType2.Pie3D:
            case ChartType2.PiePie:
            case ChartType2.PieExploded:
            case ChartType2.Pie3DExploded:
            case ChartType2.PieBar:
                return 1;
            case ChartType2.Area:
            case ChartType2.AreaStacked:
            case ChartType2.Area100PercentStacked:
            case ChartType2.Area3D:
            case ChartType2.Area3DStacked:
            case ChartType2.Area3D100PercentStacked:
                return 2;
            case ChartType2.RadarFilled:
                return 3;
            case ChartType2.Bar:
            case ChartType2.BarStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3DClustered:
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
                return 4;
            case ChartType2.Column:
            case ChartType2.ColumnStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3D:
            case ChartType2.Column3DClustered:
            case ChartType2.Column3DStacked:
            case ChartType2.Column3D100PercentStacked:
                return 5;
            case ChartType2.Line:
            case ChartType2.LineStacked:
            case ChartType2.Line100PercentStacked:
            // Line types with and without markers share 6 here, whereas ApplyChartTypeDefaults
            // treats only the markerless ones differently.
            case ChartType2.LineWithDataMarkers:
            case ChartType2.LineStackedWithDataMarkers:
            case ChartType2.Line100PercentStackedWithDataMarkers:
            case ChartType2.Line3D:
                return 6;
            case ChartType2.Scatter:
            case ChartType2.ScatterConnectedByCurvesWithDataMarker:
            case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
            case ChartType2.ScatterConnectedByLinesWithDataMarker:
            case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
                return 7;
            case ChartType2.Radar:
            case ChartType2.RadarWithDataMarkers:
                return 8;
            case ChartType2.Bubble:
            case ChartType2.Bubble3D:
                return 9;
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
            case ChartType2.SurfaceContour:
            case ChartType2.SurfaceContourWireframe:
            case ChartType2.SurfaceWireframe3D:
                // The cone, cylinder, pyramid, stock and surface families all share 10.
                return 10;
            default:
                return 100;
        }
    }
}
