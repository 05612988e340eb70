/// <summary>
/// Pair6 built with the fixed base values 5 and 28, plus a weight fixed at construction.
/// </summary>
internal sealed class WeightedItem2 : Pair6
{
    private double weight;
    public WeightedItem2(double a) : base(5, 28)
    {
        weight = a;
    }
    public double GetWeight()
    {
        WeightedItem2 a = this;
        return a.weight;
    }
}
