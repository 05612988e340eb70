/// <summary>
/// Query node with a count, an emptiness check and a schema, which combines arrays of results by
/// CombineMode.
/// </summary>
internal interface IQueryNode
{
    int GetCount();

    IMetricsSource GetSchema();

    QueryResult Combine(QueryResult[] results, CombineMode mode);

    bool IsEmpty();
}
