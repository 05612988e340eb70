/// <summary>
/// Decides whether a single filter item is accepted, returning true when it is.
/// </summary>
internal interface IFilter
{
    bool Accept(FilterItem item);
}
