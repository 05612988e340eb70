/// <summary>
/// Selector matcher that accepts every record without examining it.
/// </summary>
internal sealed class AcceptAllFilter : SelectorMatcher
{
    public override bool Matches(IDataRecord record)
    {
        return true;
    }
}
