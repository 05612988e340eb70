/// <summary>
/// Holds one double ratio, zero until SetRatio is called, behind a plain getter and setter.
/// </summary>
internal sealed class Ratio
{
    private double ratio;

    public double GetRatio()
    {
        return ratio;
    }

    public void SetRatio(double value)
    {
        ratio = value;
    }
}
