/// <summary>
/// Wraps one double value, built on Pair6 with the fixed arguments 5 and 13.
/// </summary>
internal sealed class RealOperand : Pair6
{
    private double value;

    public RealOperand(double value) : base(5, 13)
    {
        this.value = value;
    }

    public double GetValue()
    {
        return value;
    }
}
