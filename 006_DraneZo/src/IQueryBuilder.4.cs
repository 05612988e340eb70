/// <summary>
/// Builds a query result from a source alone, with options, or with a scope and a name as well.
/// </summary>
internal interface IQueryBuilder
{
    QueryResult Build(QuerySource source);
    QueryResult Build(QuerySource source, QueryOptions options);
    QueryResult Build(QueryScope scope, string name, QuerySource source, QueryOptions options);
}
