/// <summary>
/// Runs a query over a QuerySource or a VectorBlock and returns an enumerable of IQueryResult.
/// </summary>
internal interface IQueryProvider
{
	System.Collections.Generic.IEnumerable<IQueryResult> Query(QuerySource source);

	System.Collections.Generic.IEnumerable<IQueryResult> Query(VectorBlock block);
}
