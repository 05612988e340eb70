/// <summary>
/// Declares a predicate that decides whether a yvd item is accepted.
/// </summary>
internal interface IFilter
{
    bool Accept(yvd item);
}
