/// <summary>
/// Passes the ServiceHost to ResourceBase, then stores the given CacheOptions in cacheOptions.
/// </summary>
internal sealed class CacheWrapper : ResourceBase
{
	public CacheWrapper(ServiceHost docConstr, CacheOptions pageConstr) : base(docConstr)
	{
		this.cacheOptions = pageConstr;
	}
}
