/// <summary>
/// Sealed mutable holder for an integer count and a double total.
/// </summary>
internal sealed class MeasureData
{
    public int count;
    public double total;
}
