internal interface IQueryProvider
{
	/// <summary>
	/// Runs a query string and returns a QueryResult.
	/// </summary>
	QueryResult Query(string query);
}
