/// <summary>
/// Returns the Element2 array selected by a QueryFilter.
/// </summary>
internal interface IElementSelector
{
    Element2[] Select(QueryFilter filter);
}
