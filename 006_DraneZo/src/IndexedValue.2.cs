/// <summary>
/// Mutable pair of an integer index and a double value.
/// </summary>
internal sealed class IndexedValue
{
    public int Index;
    public double Value;
}
