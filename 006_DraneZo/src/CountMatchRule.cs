/// <summary>
/// Matches when the counter equals the expected count, except that an expected count of zero
/// matches any positive count.
/// </summary>
internal sealed class CountMatchRule : FilterRule
{
    public override bool Matches(ValueContext bb)
    {
        if (this.GetExpectedCount() == 0)
        {
            return bb.GetCounter().GetCount() > this.GetExpectedCount();
        }
        return bb.GetCounter().GetCount() == this.GetExpectedCount();
    }
}
