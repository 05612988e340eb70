/// <summary>
/// Accepts an item exactly when the filter returned by GetItemFilter accepts it.
/// </summary>
internal sealed class PredicateFilter : ArgumentFilterBase
{
    public override bool Matches(ProviderBase3 item)
    {
        return GetItemFilter().IsAccepted(item);
    }
}
