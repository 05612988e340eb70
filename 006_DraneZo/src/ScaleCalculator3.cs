internal sealed class ScaleCalculator3 : IMetricCalculator
{
    private ScaledCoordinate scale = ScaledCoordinate.FromValue(1.0);

    /// <summary>
    /// Returns the widest owner box times the scale, and 0 when there are no items. For example,
    /// widths 40 and 60 at scale 1.5 give 90.
    /// </summary>
    public double Measure(ComponentHost3 host)
    {
        double max = 0.0;
        foreach (IDocumentNode2 item in host.GetItems())
        {
            if (max < item.GetOwner().GetBox().GetWidth())
            {
                max = item.GetOwner().GetBox().GetWidth();
            }
        }
        return max * this.GetScale().GetValue();
    }

    /// <summary>
    /// Scales all three channels by the same factor into a new accumulator. The input point is not
    /// changed.
    /// </summary>
    public IPoint3Source Normalize(IPoint3Source point)
    {
        ColorAccumulator result = new ColorAccumulator();
        result.SetRedLevel(point.RedLevel() * this.GetScale().GetValue());
        result.SetGreenLevel(point.GreenLevel() * this.GetScale().GetValue());
        result.SetBlueLevel(point.BlueLevel() * this.GetScale().GetValue());
        return result;
    }

    public ScaledCoordinate GetScale()
    {
        return this.scale;
    }

    public void SetScale(ScaledCoordinate value)
    {
        this.scale = value;
    }
}
