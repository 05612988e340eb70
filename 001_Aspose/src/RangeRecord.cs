/// <summary>
/// Mutable holder for a min and max range, a label, and preset prefix and suffix strings.
/// </summary>
internal sealed class RangeRecord
{
    internal string Prefix = "2F2F23233B3B2B2B2E2E2D2D";

    internal double MinValue;

    internal double MaxValue;

    internal string Label;

    internal string Suffix = "5F5F40405D5D5C5C5A5A5E5E24242525";

    public RangeRecord()
    {
    }
}
