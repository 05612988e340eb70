/// <summary>
/// Predicate deciding whether a filter item is accepted.
/// </summary>
interface IFilter {
    bool Accepts(FilterItem item);
}
