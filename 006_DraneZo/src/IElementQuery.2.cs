/// <summary>
/// Queries elements by IMutableText with a deep flag. A second overload also takes QueryOptions.
/// </summary>
internal interface IElementQuery
{
    QueryResult Query(IMutableText text, bool deep);
    QueryResult Query(IMutableText text, bool deep, QueryOptions options);
}
