/// <summary>
/// A chart series element with a FillFormat3 of BrushKind 20, created from the parent element.
/// SelectDataPoints returns one of four host axes, chosen by whether the owner is on the secondary
/// axis and by isYDirection. ComputeStandardError divides the sample standard deviation of the
/// non-blank point values by the square root of their count. For example, if SampleStdDev gives 2
/// for three values, the result is 2/√3 ≈ 1.155.
/// </summary>
internal sealed class DataLabel : ChartSeriesElement
{
public DataLabel(ChartElement parent, DataPoint point) : base(point)
{
    fill = new FillFormat3(parent, (BrushKind)20);
}
internal ChartAxisScale SelectDataPoints()
{
    // With no owner there is no host, so no axis can be chosen.
    if (owner == null)
    {
        return null;
    }
    ChartTitle host = ((ChartSeriesNode)(object)owner).GetHost();
    // Secondary owners map Y to GetValueAxis and otherwise to GetSecondaryAxis. Primary owners map
    // Y to GetTitleAxis and otherwise to GetPrimaryAxis.
    if (owner.IsOnSecondaryAxis())
    {
        if (isYDirection)
        {
            return host.GetValueAxis();
        }
        return host.GetSecondaryAxis();
    }
    if (isYDirection)
    {
        return host.GetTitleAxis();
    }
    return host.GetPrimaryAxis();
}
private double[] CollectValues(DataPointCollection points, int count)
{
    int index;
    System.Collections.ArrayList values = new System.Collections.ArrayList();
    int position;
    ChartElement3 point;
    for (position = 0; position < count; position++)
    {
        point = points.GetPointAt(position);
        // Null and blank points are left out, so the result can be shorter than count, and the
        // standard error's divisor uses this shorter length.
        if (point != null && !point.IsBlank())
        {
            values.Add((object)point.GetNumericValue());
        }
    }
    double[] result = new double[values.Count];
    for (index = 0; index < values.Count; index++)
    {
        result[index] = (double)values[index];
    }
    return result;
}
internal double ComputeStandardError(DataPointCollection points, int count)
{
    double[] values = CollectValues(points, count);
    return Statistics.SampleStdDev(values, 0, values.Length) / System.Math.Sqrt((double)values.Length);
}
}
