/// <summary>
/// Pairs curve data with a scale value; both are set at construction and can be replaced through
/// the setters.
/// </summary>
internal sealed class RateEntry
{
private CurveData curve;
private double scale;
public RateEntry(CurveData style, double prev)
{
curve = style;
scale = prev;
}
public CurveData GetCurve()
{
return curve;
}
public void SetCurve(CurveData value)
{
curve = value;
}
public double GetScale()
{
return scale;
}
public void SetScale(double value)
{
scale = value;
}
}
