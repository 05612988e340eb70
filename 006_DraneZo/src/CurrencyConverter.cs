/// <summary>
/// Supplies one scalar from the held OrdinalValue: Measure returns its FormatPercent value and
/// ignores the host, and Normalize rescales a point so that its blue level becomes that scalar.
/// </summary>
internal sealed class CurrencyConverter : IMetricCalculator
{
    private OrdinalValue source = new OrdinalValue();

    public CurrencyConverter()
    {
    }

    public double Measure(ComponentHost3 host)
    {
        return GetSource().FormatPercent();
    }

    public IPoint3Source Normalize(IPoint3Source point)
    {
        ColorAccumulator result = new ColorAccumulator();
        result.SetBlueLevel(GetSource().FormatPercent());
        // Red and green keep their proportion to blue: a source value of 0.5 over a blue level of
        // 0.25 gives a ratio of 2, so red 0.1 becomes 0.2.
        double ratio = result.BlueLevel() / point.BlueLevel();
        result.SetRedLevel(point.RedLevel() * ratio);
        result.SetGreenLevel(point.GreenLevel() * ratio);
        return result;
    }

    public OrdinalValue GetSource()
    {
        return this.source;
    }

    public void SetSource(OrdinalValue value)
    {
        this.source = value;
    }
}
