/// <summary>
/// Tests an aaeg item and returns whether it matches.
/// </summary>
internal interface IPredicateFilter
{
    bool Matches(aaeg item);
}
