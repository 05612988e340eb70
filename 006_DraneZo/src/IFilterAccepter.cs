/// <summary>
/// Predicate that decides whether a FilterItem is accepted.
/// </summary>
internal interface IFilterAccepter {
bool Accept(FilterItem p0);
}
