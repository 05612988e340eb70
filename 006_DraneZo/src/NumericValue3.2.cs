/// <summary>
/// Wraps a double, set once in the constructor, over a base built with 5 and 7.
/// </summary>
internal sealed class NumericValue3 : NameBase3
{
    private double value;

    public NumericValue3(double value) : base(5, 7)
    {
        this.value = value;
    }

    public double GetValue()
    {
        return value;
    }
}
