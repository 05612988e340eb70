/// <summary>
/// Pair6 built with the fixed values 1 and 19 that carries a QueryDefinition.
/// </summary>
internal sealed class QueryWrapper : Pair6
{
	private QueryDefinition query;

	public QueryWrapper(QueryDefinition query)
		: base(1, 19)
	{
		this.query = query;
	}

	public QueryDefinition GetQuery()
	{
		return this.query;
	}
}
