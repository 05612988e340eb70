/// <summary>
/// Answers every query with the same fixed string and the value 9, whatever name is asked.
/// </summary>
internal sealed class DefaultProvider : IQueryProvider
{
	public qys Query(string name)
	{
		return new qys(StringTable5.Lookup(-844999200), 9f);
	}
}
