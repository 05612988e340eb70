/// <summary>
/// Holds formatting for one source, which is a Series, ChartPoint or SeriesGroup3. It covers lazily
/// created area, line and marker formats, pie settings, a 3-D shape type and smoothed, border and
/// inverted values. GetChartType and GetChart look through the source's type, and an unrecognized
/// source gives Column and null. The first Get of a format creates it, and for a Series source
/// copies in the series group's default format. The public setters for smoothed, border and
/// inverted clear enabled, and the flags field records border (bit 1) and smoothed (bit 2) as
/// explicitly set.
/// </summary>
internal sealed class ErrorBarData
{
/// <summary>
/// CopyFrom copies this list shallowly: it builds a new list holding the same element references.
/// </summary>
internal System.Collections.ArrayList attachedItems;
/// <summary>
/// CopyFrom shares this array by reference rather than cloning it.
/// </summary>
internal byte[] rawData;
/// <summary>
/// Area, line and marker stay null until an Ensure method or CopyFrom creates them; the Peek
/// getters can return null.
/// </summary>
private Aspose.Cells.Drawing.Area area;
private Aspose.Cells.Drawing.Line line;
private Aspose.Cells.Charts.Marker marker;
private CountProvider pieSettings;
private bool smoothed;
private bool border;
internal bool isDefault;
[FieldFlag]
private object source;
/// <summary>
/// While false, GetShapeType derives the shape from the chart type and ignores the stored shapeType
/// for the 3-D families listed there.
/// </summary>
internal bool isShapeOverridden;
private Aspose.Cells.Charts.Bar3DShapeType shapeType;
/// <summary>
/// Bit 1 marks border as explicitly set and bit 2 marks smoothed; the remaining bits are preserved
/// by the bit setters.
/// </summary>
internal ushort flags;
private bool inverted;
/// <summary>
/// Starts true and is cleared by Detach and by SetSmoothed, SetBorder and SetInverted.
/// </summary>
private bool enabled = true;
internal ErrorBarData(object source)
{
    this.source = source;
}
/// <summary>
/// The owner argument is not used; this only clears enabled.
/// </summary>
internal void Detach(object owner)
{
    enabled = false;
}
internal bool GetEnabled()
{
    if (enabled)
    {
        return true;
    }
    return false;
}
internal void SetEnabled(bool value)
{
    enabled = value;
}
internal void ApplyEnabled(bool value)
{
    enabled = value;
}
/// <summary>
/// Checked in order Series, ChartPoint, SeriesGroup3. Any other source, including null, yields
/// Column.
/// </summary>
internal Aspose.Cells.Charts.ChartType GetChartType()
{
    if (source is Aspose.Cells.Charts.Series)
    {
        return ((Aspose.Cells.Charts.Series)source).Type;
    }
    if (source is Aspose.Cells.Charts.ChartPoint)
    {
        return ((Aspose.Cells.Charts.ChartPoint)source).GetChartType();
    }
    if (source is SeriesGroup3)
    {
        return ((SeriesGroup3)source).GetChartType();
    }
    return Aspose.Cells.Charts.ChartType.Column;
}
public Aspose.Cells.Charts.Bar3DShapeType GetShapeType()
{
    // Without an override, a Cylinder chart gives Cylinder whatever shapeType holds. Types outside
    // the listed 3-D families return the stored shapeType.
    if (!isShapeOverridden)
    {
        switch (GetChartType())
        {
        case Aspose.Cells.Charts.ChartType.Bar3DClustered:
        case Aspose.Cells.Charts.ChartType.Bar3DStacked:
        case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
        case Aspose.Cells.Charts.ChartType.Column3D:
        case Aspose.Cells.Charts.ChartType.Column3DClustered:
        case Aspose.Cells.Charts.ChartType.Column3DStacked:
        case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
            return Aspose.Cells.Charts.Bar3DShapeType.Box;
        case Aspose.Cells.Charts.ChartType.Cone:
        case Aspose.Cells.Charts.ChartType.ConeStacked:
        case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
        case Aspose.Cells.Charts.ChartType.ConicalBar:
        case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
        case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
        case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
            return Aspose.Cells.Charts.Bar3DShapeType.ConeToPoint;
        case Aspose.Cells.Charts.ChartType.Cylinder:
        case Aspose.Cells.Charts.ChartType.CylinderStacked:
        case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
        case Aspose.Cells.Charts.ChartType.CylindricalBar:
        case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
        case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
        case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
            return Aspose.Cells.Charts.Bar3DShapeType.Cylinder;
        case Aspose.Cells.Charts.ChartType.Pyramid:
        case Aspose.Cells.Charts.ChartType.PyramidStacked:
        case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
        case Aspose.Cells.Charts.ChartType.PyramidBar:
        case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
        case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
        case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
            return Aspose.Cells.Charts.Bar3DShapeType.PyramidToPoint;
        default:
            return shapeType;
        }
    }
    return shapeType;
}
public void SetShapeType(Aspose.Cells.Charts.Bar3DShapeType value)
{
    // The value is ignored unless ChartTypeHelper.IsShape3D accepts the current chart type;
    // ApplyShapeType skips this check.
    if (ChartTypeHelper.IsShape3D(GetChartType()))
    {
        isShapeOverridden = true;
        shapeType = value;
    }
}
internal void ApplyShapeType(Aspose.Cells.Charts.Bar3DShapeType value)
{
    isShapeOverridden = true;
    shapeType = value;
}
internal Aspose.Cells.Charts.Bar3DShapeType GetStoredShapeType()
{
    return shapeType;
}
internal void CopyFrom(ErrorBarData other, Aspose.Cells.CopyOptions options)
{
    flags = other.flags;
    border = other.border;
    smoothed = other.smoothed;
    inverted = other.inverted;
    shapeType = other.shapeType;
    isShapeOverridden = other.isShapeOverridden;
    enabled = other.enabled;
    isDefault = other.isDefault;
    if (other.area != null)
    {
        // Ensure first creates the format, possibly seeded from the group default, and the copy
        // from other then overwrites it. If other has no format, any existing one here is kept.
        EnsureArea();
        area.CopyFrom(other.area, options);
    }
    if (other.line != null)
    {
        EnsureLine();
        line.CopyFrom(other.line, options);
    }
    if (other.marker != null)
    {
        EnsureMarker();
        marker.CopyFrom(other.marker, options);
    }
    if (other.pieSettings != null)
    {
        // Always replaces any existing pie settings with a new instance bound to this object.
        pieSettings = new CountProvider(this);
        pieSettings.CopyFrom(other.pieSettings);
    }
    rawData = other.rawData;
    // When other has no items or an empty list, this object's list is left as it was.
    if (other.attachedItems != null && other.attachedItems.Count > 0)
    {
        attachedItems = new System.Collections.ArrayList();
        for (int index = 0; index < other.attachedItems.Count; index++)
        {
            attachedItems.Add(other.attachedItems[index]);
        }
    }
}
/// <summary>
/// Get methods create the format on demand. Peek methods never create one, which lets Ensure read
/// group defaults without forcing them into existence.
/// </summary>
internal Aspose.Cells.Drawing.Area GetAreaFormat()
{
    EnsureArea();
    return area;
}
internal Aspose.Cells.Drawing.Line GetLineFormat()
{
    EnsureLine();
    return line;
}
internal Aspose.Cells.Drawing.Line PeekLineFormat()
{
    return line;
}
internal Aspose.Cells.Drawing.Area PeekAreaFormat()
{
    return area;
}
internal CountProvider GetPieSettings()
{
    return pieSettings;
}
internal Aspose.Cells.Charts.Marker GetMarkerFormat()
{
    EnsureMarker();
    return marker;
}
internal Aspose.Cells.Charts.Marker PeekMarkerFormat()
{
    return marker;
}
internal CountProvider EnsurePieSettings()
{
    if (pieSettings == null)
    {
        pieSettings = new CountProvider(this);
    }
    return pieSettings;
}
internal bool GetSmoothed()
{
    return smoothed;
}
internal void SetSmoothed(bool value)
{
    smoothed = value;
    // Marks smoothed as explicitly set and clears enabled, unlike ApplyChartTypeDefaults, which
    // sets the same bit without touching enabled.
    flags |= 2;
    ApplyEnabled(false);
}
internal bool IsSmoothedSet()
{
    return (flags & 2) != 0;
}
internal void SetBit2(bool value)
{
    if (value)
    {
        flags |= 2;
        return;
    }
    // 65533 clears only bit 2: flags 3 becomes 1.
    flags &= 65533;
}
internal bool GetBorderFlag()
{
    return border;
}
internal void SetBorder(bool value)
{
    border = value;
    flags |= 1;
    ApplyEnabled(false);
}
internal bool IsBorderSet()
{
    return (flags & 1) != 0;
}
internal void SetBorderBit(bool value)
{
    if (value)
    {
        flags |= 1;
        return;
    }
    // 65534 clears only bit 1: flags 3 becomes 2.
    flags &= 65534;
}
internal bool GetInverted()
{
    return inverted;
}
internal void SetInverted(bool value)
{
    inverted = value;
    ApplyEnabled(false);
}
internal Aspose.Cells.Charts.Chart GetChart()
{
    if (source == null)
    {
        return null;
    }
    if (source is Aspose.Cells.Charts.ChartPoint)
    {
        // A point reaches its chart through its series and that series' collection.
        return ((Aspose.Cells.Charts.ChartPoint)source).GetSeries().GetSeriesCollection().GetChart();
    }
    if (source is Aspose.Cells.Charts.Series)
    {
        return ((Aspose.Cells.Charts.Series)source).GetSeriesCollection().GetChart();
    }
    if (source is SeriesGroup3)
    {
        return ((SeriesGroup3)source).GetOwner().GetChart();
    }
    return null;
}
private void EnsureArea()
{
    if (area == null)
    {
        // A new area is parented to this data. For a Series source it copies the group default's
        // area when that already exists, read through PeekAreaFormat so the default itself is not
        // created.
        area = new Aspose.Cells.Drawing.Area(GetChart(), this);
        if (source != null)
        {
            Aspose.Cells.Charts.Series series = source as Aspose.Cells.Charts.Series;
            if (series != null)
            {
                SeriesGroup3 group = series.GetSeriesGroup();
                if (group != null && group.GetDefaultData() != null)
                {
                    Aspose.Cells.Drawing.Area defaultArea = group.GetDefaultData().PeekAreaFormat();
                    if (defaultArea != null)
                    {
                        area.CopyFrom(defaultArea, (Aspose.Cells.CopyOptions)null);
                    }
                }
            }
        }
    }
}
private void EnsureLine()
{
    if (line == null)
    {
        line = new Aspose.Cells.Drawing.Line(GetChart(), this);
        if (source != null)
        {
            Aspose.Cells.Charts.Series series = source as Aspose.Cells.Charts.Series;
            if (series != null)
            {
                SeriesGroup3 group = series.GetSeriesGroup();
                if (group != null && group.GetDefaultData() != null)
                {
                    Aspose.Cells.Drawing.Line defaultLine = group.GetDefaultData().PeekLineFormat();
                    if (defaultLine != null)
                    {
                        line.CopyFrom(defaultLine, (Aspose.Cells.CopyOptions)null);
                    }
                }
            }
        }
    }
}
private void EnsureMarker()
{
    if (marker == null)
    {
        // Unlike area and line, the marker is built from the source rather than the chart.
        marker = new Aspose.Cells.Charts.Marker(source, this);
        if (source != null)
        {
            Aspose.Cells.Charts.Series series = source as Aspose.Cells.Charts.Series;
            if (series != null)
            {
                SeriesGroup3 group = series.GetSeriesGroup();
                if (group != null && group.GetDefaultData() != null)
                {
                    Aspose.Cells.Charts.Marker defaultMarker = group.GetDefaultData().PeekMarkerFormat();
                    if (defaultMarker != null)
                    {
                        marker.CopyFrom(defaultMarker, (Aspose.Cells.CopyOptions)null);
                    }
                }
            }
        }
    }
}
/// <summary>
/// Sets per-type defaults and leaves types not listed unchanged. For example, Scatter hides the
/// line and configures the marker, Bubble3D sets border plus bit 1 and creates line and area, and
/// Pie creates pie settings with value 0. Fields and bits are set directly, so enabled is not
/// cleared here.
/// </summary>
internal void ApplyChartTypeDefaults()
{
    Aspose.Cells.Charts.ChartType chartType = GetChartType();
    switch (chartType)
    {
    case Aspose.Cells.Charts.ChartType.Bubble:
    case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
        EnsureLine();
        GetMarkerFormat().ApplyChartType(GetChartType());
        return;
    case Aspose.Cells.Charts.ChartType.Bubble3D:
        border = true;
        SetBorderBit(true);
        EnsureLine();
        EnsureArea();
        GetMarkerFormat().ApplyChartType(GetChartType());
        return;
    case Aspose.Cells.Charts.ChartType.Line:
    case Aspose.Cells.Charts.ChartType.LineStacked:
    case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
    case Aspose.Cells.Charts.ChartType.Radar:
        GetMarkerFormat().ApplyChartType(GetChartType());
        return;
    case Aspose.Cells.Charts.ChartType.Scatter:
        GetLineFormat().IsVisible = false;
        GetMarkerFormat().ApplyChartType(GetChartType());
        return;
    case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
    case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
        smoothed = true;
        SetBit2(true);
        EnsureLine();
        GetMarkerFormat().ApplyChartType(GetChartType());
        return;
    case Aspose.Cells.Charts.ChartType.Doughnut:
    case Aspose.Cells.Charts.ChartType.DoughnutExploded:
    case Aspose.Cells.Charts.ChartType.PieExploded:
    case Aspose.Cells.Charts.ChartType.Pie3DExploded:
        // Replaces any existing pie settings with a new default instance.
        pieSettings = new CountProvider(this);
        return;
    case Aspose.Cells.Charts.ChartType.Pie:
        pieSettings = new CountProvider(this);
        pieSettings.SetValue(0);
        return;
    }
}
internal object GetSource()
{
    return source;
}
}
