/// <summary>
/// Pair6 built with fixed arguments 5 and 12, plus a read-only double scale.
/// </summary>
internal sealed class ScaledValue : Pair6
{
    private double scale;
    public ScaledValue(double value) : base(5, 12)
    {
        scale = value;
    }

    public double GetScale()
    {
        return scale;
    }
}
