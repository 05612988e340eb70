/// <summary>
/// Returns sequences of ConfigOptionsBase, found either by a QueryFilter or by a QueryRequest.
/// </summary>
internal interface IQueryProvider

{
	System.Collections.Generic.IEnumerable<ConfigOptionsBase> Find(QueryFilter filter);

	System.Collections.Generic.IEnumerable<ConfigOptionsBase> Query(QueryRequest request);

}
