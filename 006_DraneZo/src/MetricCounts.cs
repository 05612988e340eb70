/// <summary>
/// Counts are uint, so they cannot go negative and wrap on overflow in unchecked code.
/// </summary>
internal sealed class MetricCounts
{
    public string label;
    public uint countA;
    public uint countB;
    public uint countC;
}
