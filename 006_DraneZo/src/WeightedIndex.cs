/// <summary>
/// Mutable pairing of an integer index with a double weight.
/// </summary>
internal sealed class WeightedIndex
{
    public int Index;
    public double Weight;
}
