/// <summary>
/// Pairs a hac unit with a double amount, both set only in the constructor, and passes the fixed
/// values 2 and 1 to the Pair6 base.
/// </summary>
internal sealed class WeightedValue2 : Pair6
{
    private hac unit;

    private double amount;

    public WeightedValue2(hac unit, double amount) : base(2, 1)
    {
        this.unit = unit;
        this.amount = amount;
    }

    public hac GetUnit()
    {
        return unit;
    }

    public double GetAmount()
    {
        return amount;
    }
}
